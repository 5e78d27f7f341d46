using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SolnoVo.DbSchema;

namespace SolnoVo.Tests
{
	/// <summary>
	/// The sample database of stubs/SqlServer, as the README starts it, and small helpers.
	/// </summary>
	static class Sample
	{
		/// <summary>
		/// These must match the login and database that the stubs/SqlServer setup creates.
		/// </summary>
		public const string Server = "127.0.0.1";
		public const string User = "sample";
		public const string Password = "Sample#2026";
		public const string Database = "SampleShop";

		public static string ConnectionString
		{
			get { return ConnectionStringBuilder.ConnectionString(Server, Database, User, Password); }
		}

		/// <summary>
		/// Imports the sample database as the wizard and MainForm.ImportProject do.
		/// </summary>
		public static Project Import()
		{
			Project project = new Project();
			project.Setting = new ProjectSetting();
			project.Setting.Name = Database;
			// A fixed Guid keeps saved project documents the same from one run to the next.
			project.Setting.Guid = "8C1F3B6E-9E05-4E55-A0D4-2B4B6B0F8E11";
			project.Setting.ConnectionString = ConnectionString;
			project.Setting.RootNamespace = Database;
			project.Database = new SolnoVo.DbSchema.Database(Database, "SQLSERVER");
			// Progress reports are ignored.
			new ProjectStore().PopulateDatabase(project.Database, ConnectionString, delegate { });
			return project;
		}

		public static T Field<T>(object owner, string name)
		{
			// Public and non-public instance fields are both found. A wrong name makes GetField
			// return null, and the call then throws.
			return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
		}

		public static void Call(object owner, string name, params object[] arguments)
		{
			// Only non-public instance methods are searched; a public method would not be found.
			owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, arguments);
		}

		/// <summary>
		/// Runs an action, closing each message box that it shows; returns how many were closed.
		/// </summary>
		public static int CloseMessageBoxes(Action action)
		{
			int closed = 0;
			// This Windows Forms timer ticks through the message loop, and a modal box runs its
			// own loop. The ticks therefore still fire while action is blocked inside that box.
			using (Timer timer = new Timer())
			{
				timer.Interval = 100;
				timer.Tick += delegate
				{
					// ToArray takes a snapshot, because closing a form changes OpenForms while it
					// is being enumerated. Every modal form is closed, not only message boxes.
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
					{
						box.Close();
						closed++;
					}
				};
				timer.Start();
				action();
			}
			return closed;
		}
	}
}
