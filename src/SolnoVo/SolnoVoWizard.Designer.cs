using System;
using System.Drawing;
using System.Windows.Forms;
using SolnoVo.DbSchema;

namespace SolnoVo
{
	public partial class SolnoVoWizard
	{
		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.wizard = new WizardControl.Wizard();
			this.databasePage = new WizardControl.WizardPage();
			this.projectPage = new WizardControl.WizardPage();
			this.label1 = new System.Windows.Forms.Label();
			this.serverBox = new System.Windows.Forms.TextBox();
			this.integratedSecurityCheckBox = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.userNameBox = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.passwordBox = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.databaseComboBox = new System.Windows.Forms.ComboBox();
			this.textboxConnection = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.projectNameBox = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.rootNamespaceBox = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.locationBox = new System.Windows.Forms.TextBox();
			this.button1 = new System.Windows.Forms.Button();
			this.label8 = new System.Windows.Forms.Label();
			this.outputPathBox = new System.Windows.Forms.TextBox();
			this.button2 = new System.Windows.Forms.Button();
			this.label9 = new System.Windows.Forms.Label();
			this.languageComboBox = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// database page
			Place(this.databasePage, this.label1, "&Server:", this.serverBox, 16);
			this.integratedSecurityCheckBox.Location = new System.Drawing.Point(130, 44);
			this.integratedSecurityCheckBox.Size = new System.Drawing.Size(300, 22);
			this.integratedSecurityCheckBox.Name = "integratedSecurityCheckBox";
			this.integratedSecurityCheckBox.Text = "Use &Windows integrated security";
			this.databasePage.Controls.Add(this.integratedSecurityCheckBox);
			Place(this.databasePage, this.label2, "&User name:", this.userNameBox, 72);
			Place(this.databasePage, this.label3, "&Password:", this.passwordBox, 100);
			this.passwordBox.PasswordChar = '*';
			Place(this.databasePage, this.label4, "&Database:", this.databaseComboBox, 128);
			this.databaseComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.textboxConnection.Location = new System.Drawing.Point(16, 164);
			this.textboxConnection.Size = new System.Drawing.Size(494, 60);
			this.textboxConnection.Multiline = true;
			this.textboxConnection.ReadOnly = true;
			this.textboxConnection.Name = "textboxConnection";
			this.databasePage.Controls.Add(this.textboxConnection);
			this.databasePage.Name = "databasePage";
			// project page
			Place(this.projectPage, this.label5, "Project &name:", this.projectNameBox, 16);
			Place(this.projectPage, this.label6, "Root n&amespace:", this.rootNamespaceBox, 44);
			Place(this.projectPage, this.label7, "&Location:", this.locationBox, 72);
			this.locationBox.Width = 290;
			Place(this.projectPage, this.label8, "&Output path:", this.outputPathBox, 100);
			this.outputPathBox.Width = 290;
			Place(this.projectPage, this.label9, "Lan&guage:", this.languageComboBox, 128);
			this.languageComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.languageComboBox.Items.AddRange(new object[] { "C#", "VB.NET" });
			this.button1.Location = new System.Drawing.Point(430, 71);
			this.button1.Size = new System.Drawing.Size(80, 23);
			this.button1.Name = "button1";
			this.button1.Text = "&Browse...";
			this.button1.Click += new System.EventHandler(this.BrowseButton_Click);
			this.button2.Location = new System.Drawing.Point(430, 99);
			this.button2.Size = new System.Drawing.Size(80, 23);
			this.button2.Name = "button2";
			this.button2.Text = "B&rowse...";
			this.button2.Click += new System.EventHandler(this.OpenButton_Click);
			this.projectPage.Controls.Add(this.button1);
			this.projectPage.Controls.Add(this.button2);
			this.projectPage.Name = "projectPage";
			// events
			this.serverBox.TextChanged += new System.EventHandler(this.ConnectionField_TextChanged);
			this.userNameBox.TextChanged += new System.EventHandler(this.ConnectionField_TextChanged);
			this.passwordBox.TextChanged += new System.EventHandler(this.ConnectionField_TextChanged);
			this.serverBox.TextChanged += new System.EventHandler(this.ConnectionModified);
			this.userNameBox.TextChanged += new System.EventHandler(this.ConnectionModified);
			this.passwordBox.TextChanged += new System.EventHandler(this.ConnectionModified);
			this.integratedSecurityCheckBox.CheckedChanged += new System.EventHandler(this.ConnectionModified);
			this.integratedSecurityCheckBox.CheckedChanged += new System.EventHandler(this.integratedSecurityCheckBox_CheckedChanged);
			this.databaseComboBox.DropDown += new System.EventHandler(this.databaseComboBox_DropDown);
			this.databaseComboBox.SelectedIndexChanged += new System.EventHandler(this.databaseComboBox_SelectedIndexChanged);
			foreach (TextBox box in new TextBox[] { this.projectNameBox, this.rootNamespaceBox, this.locationBox, this.outputPathBox })
				box.TextChanged += new System.EventHandler(this.ProjectField_TextChanged);
			foreach (TextBox box in new TextBox[] { this.serverBox, this.userNameBox, this.projectNameBox, this.rootNamespaceBox, this.locationBox, this.outputPathBox })
				box.Leave += new System.EventHandler(this.TextBox_Leave);
			// wizard
			this.wizard.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizard.Name = "wizard";
			this.wizard.Pages.Add(this.databasePage);
			this.wizard.Pages.Add(this.projectPage);
			this.wizard.BeforeSwitchPages += new WizardControl.WizardPageEventHandler(this.wizard_BeforeSwitchPages);
			this.ClientSize = new System.Drawing.Size(530, 290);
			this.Controls.Add(this.wizard);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SolnoVoWizard";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Import Project";
			this.Load += new System.EventHandler(this.FormWizard_Load);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Puts a label and its field on a row of a page.
		/// </summary>
		private static void Place(Control page, Label label, string text, Control field, int top)
		{
			label.Location = new Point(16, top + 3);
			label.Size = new Size(110, 20);
			label.Text = text;
			field.Location = new Point(130, top);
			field.Size = new Size(380, 22);
			page.Controls.Add(label);
			page.Controls.Add(field);
		}
	}
}
