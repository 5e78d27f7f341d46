{{~ comment = "//" ~}}
{{ include 'Header.tpl' }}
namespace {{ Project.Setting.RootNamespace }}.{{ Project.Setting.WinUINamespace }}
{
	partial class MainForm
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.FlowLayoutPanel buttonPanel;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.buttonPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.SuspendLayout();
			this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.buttonPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			{{~ for t in Project.Database.AvailableTables ~}}
			this.AddButton("{{ t.Name | string.replace '"' '\\"' }}", new System.EventHandler(this.{{ t.CodeName }}Button_Click));
			{{~ end ~}}
			{{~ for v in Project.Database.AvailableViews ~}}
			this.AddButton("{{ v.Name | string.replace '"' '\\"' }}", new System.EventHandler(this.{{ v.CodeName }}Button_Click));
			{{~ end ~}}
			this.ClientSize = new System.Drawing.Size(320, 480);
			this.Controls.Add(this.buttonPanel);
			this.Name = "MainForm";
			this.Text = "{{ Project.Setting.Name }}";
			this.ResumeLayout(false);
		}

		private void AddButton(string text, System.EventHandler click)
		{
			System.Windows.Forms.Button button = new System.Windows.Forms.Button();
			button.Text = text;
			button.Width = 280;
			button.Click += click;
			this.buttonPanel.Controls.Add(button);
		}
	}
}
