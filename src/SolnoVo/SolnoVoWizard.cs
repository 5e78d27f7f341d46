/*
 * Collects what a new project needs over two wizard pages, a database page and a project page, and
 * turns it into the Project exposed by WizardProject. The connection string box is rebuilt from
 * the server, database and credential fields. The database list is queried again through master on
 * drop-down, but only after ConnectionModified has set modifiedFlag. Each page enables Next from
 * its own checks. SetProject is attached to the Next button at load and acts only when the button
 * reads &Finish, creating the folders and filling wizardProject.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using WizardControl;
using SolnoVo.DbSchema;

namespace SolnoVo
{
	public partial class SolnoVoWizard : System.Windows.Forms.Form
	{
        /// <summary>
        /// Created in the constructor; Setting and Database are assigned to it only on a successful
        /// Finish in SetProject.
        /// </summary>
        private SolnoVo.DbSchema.Project wizardProject;

        private WizardControl.Wizard wizard;
        private WizardControl.WizardPage databasePage;
        private WizardControl.WizardPage projectPage;
        private System.Windows.Forms.TextBox textboxConnection;
        private System.Windows.Forms.CheckBox integratedSecurityCheckBox;
        public System.Windows.Forms.ComboBox databaseComboBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        public System.Windows.Forms.TextBox passwordBox;
        public System.Windows.Forms.TextBox serverBox;
        private System.Windows.Forms.Label label4;
        public System.Windows.Forms.TextBox userNameBox;
        private System.Windows.Forms.Button button1;
        public System.Windows.Forms.TextBox outputPathBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button button2;
        public System.Windows.Forms.TextBox rootNamespaceBox;
        private System.Windows.Forms.Label label6;
        public System.Windows.Forms.ComboBox languageComboBox;
        private System.Windows.Forms.Label label7;
        public System.Windows.Forms.TextBox locationBox;
        public System.Windows.Forms.TextBox projectNameBox;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;

        public SolnoVo.DbSchema.Project WizardProject
        {
          get { return wizardProject; }
        }

        public SolnoVoWizard()
		{
			InitializeComponent();
            wizardProject = new SolnoVo.DbSchema.Project();
        }

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        private void databaseComboBox_DropDown(object sender, EventArgs e)
        {
            // The query is skipped while the connection fields are unchanged since the last
            // successful fill, so opening the list again does not reconnect. modifiedFlag starts
            // true, so the first drop-down always queries.
            if (!modifiedFlag)
                return;
            try
            {
                DataAccess dataAccess;
                // The list is read through the master database whatever is typed in the database
                // box, so it can be filled before any database is chosen.
                if (integratedSecurityCheckBox.Checked)
                    dataAccess = new DataAccess(
                        new ConnectionStringBuilder(serverBox.Text.Trim(), "master"));
                else
                    dataAccess = new DataAccess(
                        new ConnectionStringBuilder(serverBox.Text.Trim(), "master",
                            userNameBox.Text.Trim(), passwordBox.Text.Trim()));
                // The list is cleared before SelectDatabases runs; if that call throws, the list
                // stays empty and modifiedFlag stays true, so the next drop-down tries again.
                databaseComboBox.Items.Clear();
                DataTable table = dataAccess.SelectDatabases();
                foreach (DataRow row in table.Rows)
                    databaseComboBox.Items.Add(row["DATABASE_NAME"].ToString());
                modifiedFlag = false;
            }
            catch (Exception ex)
            {
                // On failure Next is turned off so the user cannot move on, and only the exception
                // message is shown.
                wizard.EnableNextButton(false);
                MessageBox.Show(ex.Message, "SolnoVo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

		private void integratedSecurityCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// Integrated security does not use the user name or password, so both boxes are
			// disabled. Next stays off until a database is picked again, because selecting one
			// turns it back on.
			userNameBox.Enabled = (!integratedSecurityCheckBox.Checked);
			passwordBox.Enabled = (!integratedSecurityCheckBox.Checked);
			AssignConnectionString();
            wizard.EnableNextButton(false);
        }

		/// <summary>
		/// Any edit to a connection field turns Next off until a database is selected again in
		/// databaseComboBox_SelectedIndexChanged.
		/// </summary>
		private void ConnectionField_TextChanged(object sender, EventArgs e)
		{
			AssignConnectionString();
			wizard.EnableNextButton(false);
		}

		private void ProjectField_TextChanged(object sender, EventArgs e)
		{
			// All four fields must be non-blank after trimming, the same rule
			// wizard_BeforeSwitchPages applies when the project page is entered.
			if (projectNameBox.Text.Trim() != string.Empty &&
				rootNamespaceBox.Text.Trim() != string.Empty &&
				locationBox.Text.Trim() != string.Empty &&
				outputPathBox.Text.Trim() != string.Empty)
			{
				wizard.EnableNextButton(true);
				return;
			}
			wizard.EnableNextButton(false);
		}

		private void TextBox_Leave(object sender, EventArgs e)
		{
			TextBox textBox = (TextBox)sender;
			// Trims the text of whichever text box raised the event when focus leaves it.
			textBox.Text = textBox.Text.Trim();
		}
		
        private void AssignConnectionString()
		{
			// The database box text is used as typed, so the connection string follows whatever is
			// in that box even if it is not one of the listed names.
			if (integratedSecurityCheckBox.Checked)
				textboxConnection.Text = 
					ConnectionStringBuilder.ConnectionString(
					serverBox.Text.Trim(), 
					databaseComboBox.Text
					);
			else
				textboxConnection.Text = 
					ConnectionStringBuilder.ConnectionString(
					serverBox.Text.Trim(), 
					databaseComboBox.Text, 
					userNameBox.Text.Trim(),
					passwordBox.Text
					);
		}
		
		private void databaseComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// With no items loaded, typed text does not fill the names or turn on Next, but the
			// connection string is still rebuilt below.
			if (databaseComboBox.Items.Count > 0)
			{
				// The project name starts as a copy of the code name made from the database name;
				// after that the two boxes are edited separately.
				rootNamespaceBox.Text = 
					SolnoVo.DbSchema.SchemaBase.GetCodeName(databaseComboBox.Text);
				projectNameBox.Text = rootNamespaceBox.Text;
				wizard.EnableNextButton(true);
			}
			AssignConnectionString();
		}

		private void BrowseButton_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog folderBrowser = new FolderBrowserDialog();
			folderBrowser.Description = 
				"Choose output or existing project directory:";

			if (folderBrowser.ShowDialog() == DialogResult.OK)
			{
				locationBox.Text = folderBrowser.SelectedPath;

				// The output path is filled only if it is blank, and it always ends with a
				// directory separator: D:\Work becomes D:\Work\, while D:\ stays as it is.
				if (outputPathBox.Text.Trim() == string.Empty)
				{
					if (
						folderBrowser.SelectedPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
						outputPathBox.Text = 
							folderBrowser.SelectedPath;
					else
						outputPathBox.Text = 
							folderBrowser.SelectedPath + Path.DirectorySeparatorChar;
				}
			}
			// The dialog is disposed after it returns, whether or not the user confirmed a folder.
			folderBrowser.Dispose();
		}

		private void OpenButton_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog folderBrowser = new FolderBrowserDialog();
			folderBrowser.Description = 
				"Choose output or existing project directory:";

			if (folderBrowser.ShowDialog() == DialogResult.OK)
				outputPathBox.Text = folderBrowser.SelectedPath;
			folderBrowser.Dispose();
		}

		private void ConnectionModified(object sender, EventArgs e)
		{
			// Only marks the database list as out of date; the query itself waits for the next
			// drop-down.
			modifiedFlag = true;
		}

        private void wizard_BeforeSwitchPages(object sender,
                                        WizardPageEventArgs e)
        {
            // Back is hidden at load and shown again on any page switch.
            wizard.BackButton.Visible = true;
            // Pages are compared by reference. The database page turns Next on only when an item
            // is selected in the list, so typed text alone is not enough.
            if (e.Page == databasePage)
            {
                if (databaseComboBox.SelectedIndex < 0)
                    wizard.EnableNextButton(false);
                else
                    wizard.EnableNextButton(true);
                return;
            }
            if (e.Page == projectPage)
            {
                if (projectNameBox.Text.Trim() != string.Empty &&
                    rootNamespaceBox.Text.Trim() != string.Empty &&
                    locationBox.Text.Trim() != string.Empty &&
                    outputPathBox.Text.Trim() != string.Empty)
                {
                    wizard.EnableNextButton(true);
                    return;
                }
                wizard.EnableNextButton(false);
            }
        }
				
		private void FormWizard_Load(object sender, EventArgs e)
		{
			// Pressing Escape on the form triggers the wizard's own Cancel button.
			CancelButton = 
				wizard.CancelButton;

			// SetProject casts this index straight to eDotNetLanguage, so the list order has to
			// match the enum values, and index 0 maps to the value 0.
			languageComboBox.SelectedIndex = 0;
			AssignConnectionString();
			wizard.BackButton.Visible = false;

			// Attached when the form loads, so SetProject runs on every Next click and decides by
			// the button text whether to act.
			wizard.NextButton.Click += 
				new EventHandler(SetProject);
		}
		
		private void SetProject(object sender, System.EventArgs e)
		{
			// Finish is detected only by the button caption, including the & access key, so a
			// different caption means no project is built.
			if (wizard.NextButton.Text == 
				"&Finish")
			{
				ProjectSetting projectSetting = 
					new ProjectSetting();

                projectSetting.ConnectionString = textboxConnection.Text;
                projectSetting.Name = projectNameBox.Text.Trim();
                // A new GUID in the hyphenated D format, 32 hex digits in five groups, converted
                // to upper case.
                projectSetting.Guid = Guid.NewGuid().ToString("D").ToUpper();
                projectSetting.OutputPath = outputPathBox.Text.Trim();
                projectSetting.DotNetLanguage = (eDotNetLanguage)languageComboBox.SelectedIndex;
                projectSetting.RootNamespace = rootNamespaceBox.Text.Trim();

				// The project file goes into the untrimmed location box path and is named after
				// the project; for example, the name Sales and the location D:\Work give
				// D:\Work\Sales.trproj.
				projectSetting.FilePath = 
					Path.Combine(locationBox.Text,
					projectSetting.Name + 
					".trproj");

                try
                {
                    // Both folders are created if they are missing. On any failure the user is
                    // warned, Next is turned off, and wizardProject keeps its earlier Setting and
                    // Database.
                    if (!Directory.Exists(locationBox.Text))
                        Directory.CreateDirectory(locationBox.Text);
                    if (!Directory.Exists(projectSetting.OutputPath))
                        Directory.CreateDirectory(projectSetting.OutputPath);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "SolnoVo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    wizard.EnableNextButton(false);
                    return;
                }

                // Setting and Database are assigned only after both folders exist.
                wizardProject.Setting = projectSetting;
				// The database is named from the combo box text and tagged with the provider
				// string SQLSERVER.
				wizardProject.Database = 
					new SolnoVo.DbSchema.Database(
					databaseComboBox.Text, 
					"SQLSERVER");

                wizard.FinishCloseText = "Close";
			}
		}
        
        #region member variables
        
        private bool modifiedFlag = true;

        private System.ComponentModel.Container components = null;
        #endregion
    }
}
