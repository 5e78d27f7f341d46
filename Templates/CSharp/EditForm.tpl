{{~ comment = "//" ~}}
{{ include 'Header.tpl' }}
{{~ entity = Table.CodeName + Setting.BELClassNameSuffix ~}}
using System.Windows.Forms;
using {{ Setting.RootNamespace }}.{{ Setting.BELNamespace }};

namespace {{ Setting.RootNamespace }}.{{ Setting.WinUINamespace }}
{
	/// <summary>
	/// Edits a row of {{ Table.FullName | html.escape }}.
	/// </summary>
	public class {{ Table.CodeName }}EditForm : Form
	{
		public {{ Table.CodeName }}EditForm({{ entity }} item)
		{
			Text = "{{ Table.Name | string.replace '"' '\\"' }}";
			ClientSize = new System.Drawing.Size(420, 360);
			PropertyGrid properties = new PropertyGrid();
			properties.Dock = DockStyle.Fill;
			properties.SelectedObject = item;
			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.Dock = DockStyle.Bottom;
			buttons.Height = 36;
			buttons.FlowDirection = FlowDirection.RightToLeft;
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			buttons.Controls.Add(cancel);
			buttons.Controls.Add(ok);
			AcceptButton = ok;
			CancelButton = cancel;
			Controls.Add(properties);
			Controls.Add(buttons);
		}
	}
}
