{{~ comment = "//" ~}}
{{ include 'Header.tpl' }}
{{~ entity = Table.CodeName + Setting.BELClassNameSuffix ~}}
{{~ biz = Table.CodeName + Setting.BLLClassNameSuffix ~}}
using System;
using System.Windows.Forms;
using {{ Setting.RootNamespace }}.{{ Setting.BELNamespace }};
using {{ Setting.RootNamespace }}.{{ Setting.BLLNamespace }};

namespace {{ Setting.RootNamespace }}.{{ Setting.WinUINamespace }}
{
	/// <summary>
	/// Lists the rows of {{ Table.FullName | html.escape }}.
	/// </summary>
	public class {{ Table.CodeName }}ListForm : Form
	{
		private readonly {{ biz }} {{ Setting.BLLFieldName }} = new {{ biz }}();
		private readonly DataGridView grid = new DataGridView();
		private readonly FlowLayoutPanel buttons = new FlowLayoutPanel();

		public {{ Table.CodeName }}ListForm()
		{
			Text = "{{ Table.Name | string.replace '"' '\\"' }}";
			ClientSize = new System.Drawing.Size(640, 400);
			grid.Dock = DockStyle.Fill;
			grid.ReadOnly = true;
			grid.AllowUserToAddRows = false;
			grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			buttons.Dock = DockStyle.Bottom;
			buttons.Height = 36;
			{{~ if Table.GenerateInsertSP ~}}
			AddButton("&New", New_Click);
			{{~ end ~}}
			{{~ if Table.GenerateUpdateSP && Table.PrimaryKeysCount > 0 && (Table.UpdatableColumns | array.size) > 0 ~}}
			AddButton("&Edit", Edit_Click);
			{{~ end ~}}
			{{~ if Table.GenerateDeleteSP && Table.PrimaryKeysCount > 0 ~}}
			AddButton("&Delete", Delete_Click);
			{{~ end ~}}
			Controls.Add(grid);
			Controls.Add(buttons);
			Load += delegate { RefreshList(); };
		}

		private void AddButton(string text, EventHandler click)
		{
			Button button = new Button();
			button.Text = text;
			button.Click += click;
			buttons.Controls.Add(button);
		}

		private {{ entity }} Selected
		{
			get { return grid.CurrentRow == null ? null : ({{ entity }})grid.CurrentRow.DataBoundItem; }
		}

		private void RefreshList()
		{
			{{~ if Table.GenerateSelectAllSP ~}}
			grid.DataSource = {{ Setting.BLLFieldName }}.SelectAll();
			{{~ end ~}}
		}
		{{~ if Table.GenerateInsertSP ~}}

		private void New_Click(object sender, EventArgs e)
		{
			{{ entity }} item = new {{ entity }}();
			if (new {{ Table.CodeName }}EditForm(item).ShowDialog(this) == DialogResult.OK)
			{
				{{ Setting.BLLFieldName }}.Insert(item);
				RefreshList();
			}
		}
		{{~ end ~}}
		{{~ if Table.GenerateUpdateSP && Table.PrimaryKeysCount > 0 && (Table.UpdatableColumns | array.size) > 0 ~}}

		private void Edit_Click(object sender, EventArgs e)
		{
			if (Selected != null && new {{ Table.CodeName }}EditForm(Selected).ShowDialog(this) == DialogResult.OK)
				{{ Setting.BLLFieldName }}.Update(Selected);
			RefreshList();
		}
		{{~ end ~}}
		{{~ if Table.GenerateDeleteSP && Table.PrimaryKeysCount > 0 ~}}

		private void Delete_Click(object sender, EventArgs e)
		{
			if (Selected != null && MessageBox.Show(this, "Delete the selected row?", Text, MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				{{ Setting.BLLFieldName }}.Delete(Selected);
				RefreshList();
			}
		}
		{{~ end ~}}
	}
}
