{{~ comment = "//" ~}}
{{ include 'Header.tpl' }}
{{~ biz = View.CodeName + Setting.BLLClassNameSuffix ~}}
using System.Windows.Forms;
using {{ Setting.RootNamespace }}.{{ Setting.BLLNamespace }};

namespace {{ Setting.RootNamespace }}.{{ Setting.WinUINamespace }}
{
	/// <summary>
	/// Shows the rows of {{ View.FullName | html.escape }}.
	/// </summary>
	public class {{ View.CodeName }}ViewForm : Form
	{
		private readonly {{ biz }} {{ Setting.BLLFieldName }} = new {{ biz }}();

		public {{ View.CodeName }}ViewForm()
		{
			Text = "{{ View.Name | string.replace '"' '\\"' }}";
			ClientSize = new System.Drawing.Size(640, 400);
			DataGridView grid = new DataGridView();
			grid.Dock = DockStyle.Fill;
			grid.ReadOnly = true;
			Controls.Add(grid);
			{{~ if View.GenerateSelectAllSP ~}}
			Load += delegate { grid.DataSource = {{ Setting.BLLFieldName }}.SelectAll(); };
			{{~ end ~}}
		}
	}
}
