{{~ comment = "//" ~}}
{{ include 'Header.tpl' }}
using System;
using System.Windows.Forms;

namespace {{ Project.Setting.RootNamespace }}.{{ Project.Setting.WinUINamespace }}
{
	/// <summary>
	/// Opens the form of each table and view.
	/// </summary>
	public partial class MainForm : Form
	{
		public MainForm()
		{
			InitializeComponent();
		}
		{{~ for t in Project.Database.AvailableTables ~}}

		private void {{ t.CodeName }}Button_Click(object sender, EventArgs e)
		{
			new {{ t.CodeName }}ListForm().Show(this);
		}
		{{~ end ~}}
		{{~ for v in Project.Database.AvailableViews ~}}

		private void {{ v.CodeName }}Button_Click(object sender, EventArgs e)
		{
			new {{ v.CodeName }}ViewForm().Show(this);
		}
		{{~ end ~}}
	}
}
