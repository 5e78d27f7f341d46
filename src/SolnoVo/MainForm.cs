using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using SolnoVo.DbSchema;

namespace SolnoVo
{
	/// <summary>
	/// The main window: the schema tree with its property grid, the template files,
	/// the status console and the commands that import, open, save and generate a project.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		Project project;
		ProjectStore store = new ProjectStore();

		internal Schema schema;
		internal ViewProperties properties;
		internal StatusConsole console;
		internal FileTreeView templateTree;
		MainMenu mainMenu;

		/// <summary>
		/// Creates the main window and joins its parts.
		/// </summary>
		public MainForm()
		{
			InitializeComponent();
			// The template tree is rooted at a folder under the program's folder, not under the
			// project.
			templateTree.SetRootPath(Path.Combine(BasePath, StringTable.Get("", 1345004635)));
		}

		/// <summary>
		/// The folder of SolnoVo.exe, which holds the Templates folder.
		/// </summary>
		public static string BasePath
		{
			get { return Path.GetDirectoryName(typeof(MainForm).Assembly.Location); }
		}

		/// <summary>
		/// Docked controls are laid out from the last added to the first. The bottom panel takes
		/// the full width first, then the left panel, and the template tree fills what is left.
		/// Changing the add order changes the layout.
		/// </summary>
		void InitializeComponent()
		{
			properties = new ViewProperties();
			schema = new Schema(properties);
			console = new StatusConsole();
			templateTree = new FileTreeView();

			Panel left = new Panel();
			left.Dock = DockStyle.Left;
			left.Width = 520;
			Panel grid = new Panel();
			grid.Dock = DockStyle.Bottom;
			grid.Height = 330;
			grid.Controls.Add(properties);
			Splitter gridSplitter = new Splitter();
			gridSplitter.Dock = DockStyle.Bottom;
			left.Controls.Add(schema);
			left.Controls.Add(gridSplitter);
			left.Controls.Add(grid);

			Panel bottom = new Panel();
			bottom.Dock = DockStyle.Bottom;
			bottom.Height = 160;
			bottom.Controls.Add(console);
			Splitter consoleSplitter = new Splitter();
			consoleSplitter.Dock = DockStyle.Bottom;
			Splitter leftSplitter = new Splitter();
			leftSplitter.Dock = DockStyle.Left;

			Controls.Add(templateTree);
			Controls.Add(leftSplitter);
			Controls.Add(left);
			Controls.Add(consoleSplitter);
			Controls.Add(bottom);

			mainMenu = new MainMenu();
			MenuItem file = mainMenu.MenuItems.Add("&File");
			file.MenuItems.Add(new MenuItem("&Import Project...", delegate { ImportProject(); }, Shortcut.CtrlI));
			file.MenuItems.Add(new MenuItem("&Open Project...", delegate { OpenProjectDialog(); }, Shortcut.CtrlO));
			file.MenuItems.Add(new MenuItem("&Save Project", delegate { SaveProject(); }, Shortcut.CtrlS));
			file.MenuItems.Add("-");
			file.MenuItems.Add(new MenuItem("E&xit", delegate { Close(); }));
			MenuItem projectMenu = mainMenu.MenuItems.Add("&Project");
			projectMenu.MenuItems.Add(new MenuItem("&Generate", delegate { Generate(); }, Shortcut.F5));
			MenuItem help = mainMenu.MenuItems.Add("&Help");
			help.MenuItems.Add(new MenuItem("&About SolnoVo...", delegate { new AboutForm(this).ShowDialog(this); }));
			Menu = mainMenu;

			Text = StringTable.Get("", 1888624401);
			ClientSize = new System.Drawing.Size(1000, 700);
			StartPosition = FormStartPosition.CenterScreen;
		}

		/// <summary>
		/// Shows a project in the tree.
		/// </summary>
		void ShowProject(Project shown)
		{
			project = shown;
			// The project is stored before the tree loads it, so Save and Generate act on the
			// project that is shown.
			schema.Load(project);
			Text = StringTable.Get("", 1888624401) + " - " + project.Setting.Name;
		}

		/// <summary>
		/// Imports a project from a database: the wizard, then the schema, then the tables and views to generate.
		/// </summary>
		public void ImportProject()
		{
			using (SolnoVoWizard wizard = new SolnoVoWizard())
			{
				if (wizard.ShowDialog(this) != DialogResult.OK)
					return;
				Project imported = wizard.WizardProject;
				try
				{
					Cursor = Cursors.WaitCursor;
					// Reads the tables and views of the database and reports progress to the
					// console. Any failure warns and returns, leaving the current project shown.
					store.PopulateDatabase(imported.Database, imported.Setting.ConnectionString, new ProgressHandler(console.WriteLine));
				}
				catch (Exception ex)
				{
					MessageBox.Show(this, ex.Message, StringTable.Get("", 1888624401), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				finally
				{
					// Runs on the early return as well, so the wait cursor never stays.
					Cursor = Cursors.Default;
				}
				ArrayList items = new ArrayList();
				ArrayList texts = new ArrayList();
				ArrayList names = new ArrayList();
				foreach (DbTable table in imported.Database.Tables)
				{
					items.Add(table);
					texts.Add(table.Name);
					names.Add(table.Owner + " table, " + table.Columns.Count + " columns");
				}
				foreach (DbView view in imported.Database.Views)
				{
					items.Add(view);
					texts.Add(view.Name);
					names.Add(view.Owner + " view, " + view.Columns.Count + " columns");
				}
				using (AlphaView alphaView = new AlphaView(items.ToArray(), (string[])texts.ToArray(typeof(string)), (string[])names.ToArray(typeof(string))))
				{
					if (alphaView.ShowDialog(this) == DialogResult.OK)
					{
						// Items the user did not tick are excluded. Cancelling leaves the flags as
						// the store set them.
						foreach (TableSchemaBase item in items)
							item.IsExcluded = !alphaView.SelectedItems.Contains(item);
					}
				}
				ShowProject(imported);
			}
		}

		/// <summary>
		/// Opens a project file chosen by the user.
		/// </summary>
		public void OpenProjectDialog()
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Filter = "SolnoVo projects (*.trproj)|*.trproj|All files (*.*)|*.*";
				if (dialog.ShowDialog(this) == DialogResult.OK)
					OpenProject(dialog.FileName);
			}
		}

		/// <summary>
		/// Opens a project file and shows it.
		/// </summary>
		public void OpenProject(string path)
		{
			try
			{
				Project opened = store.LoadProject(path);
				// Remembered so that Save writes back to the same file.
				opened.Setting.FilePath = path;
				ShowProject(opened);
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, StringTable.Get("", 1888624401), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Saves the project to its file.
		/// </summary>
		public void SaveProject()
		{
			// Nothing is saved before a project is imported or opened.
			if (project == null)
				return;
			store.CreateProjectDocument(project).Save(project.Setting.FilePath);
			console.WriteLine("Saved " + project.Setting.FilePath);
		}

		/// <summary>
		/// Generates the solution of the project from the templates.
		/// </summary>
		public void Generate()
		{
			if (project == null)
				return;
			try
			{
				// Errors go to the console rather than a dialog. Files written before the error
				// stay on disk.
				new ProjectGenerator().GenerateWithTemplates(BasePath, project, console);
			}
			catch (Exception ex)
			{
				console.WriteLine(ex.Message);
			}
		}
	}

	public static class Program
	{
		/// <summary>
		/// Shows the splash screen, then the main window.
		/// </summary>
		[STAThread]
		public static void Main()
		{
			// The splash stays up while the main form is built, which includes walking the
			// template folder.
			SplashLauncher.ShowSplash();
			MainForm mainForm = new MainForm();
			SplashLauncher.CloseSplash();
			Application.Run(mainForm);
		}
	}
}
