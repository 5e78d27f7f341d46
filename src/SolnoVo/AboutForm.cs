/*
 * Shows the about box for the main form: the constructor sets the caption from the static
 * WindowTitle, keeps the MainForm it was given, and opens a resource manager over the
 * SolnoVo.ReleaseNotes resources. The two link handlers pass clicks straight back to that
 * MainForm, so the form has to be built with a live main form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;

namespace SolnoVo
{
	/// <summary>
	/// uses project resource file ReleaseNotes.rtf
	/// </summary>
	public partial class AboutForm : System.Windows.Forms.Form
	{
		public AboutForm(MainForm mainForm)
		{
			InitializeComponent();
			Text = WindowTitle;
			parentForm = mainForm;
			// Only the base name and assembly are bound here; a missing resource is reported when
			// a string is requested, not when the manager is created.
			release = new ResourceManager("SolnoVo.ReleaseNotes", Assembly.GetExecutingAssembly());
		}

		protected override void Dispose(bool disposing)
		{
			// components is null unless designer code assigns it, so the check comes before
			// disposing it, and the base class still releases the window either way.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void ImportProjectLink(object sender, System.EventArgs e)
		{
			// Uses the MainForm kept by the constructor; if a null one had been passed, this click
			// would throw.
			parentForm.ImportProject();
		}

		private void OpenProjectLink(object sender, System.EventArgs e)
		{
			parentForm.OpenProjectDialog();
		}


		/// <summary>
		/// WindowTitle
		/// </summary>
		public static string WindowTitle = "SolnoVo version 1.0.50615.1";
		
		/// <summary>
		/// ResourceManager
		/// </summary>
		private ResourceManager release;
		
		/// <summary>
		/// MainForm
		/// </summary>
		private MainForm parentForm;

		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.LinkLabel linkLabel1;
		private System.Windows.Forms.LinkLabel linkLabel2;
		private System.Windows.Forms.LinkLabel linkLabel3;
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.ComponentModel.Container components = null;
	}
}
