using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace SolnoVo {
	/// <summary>
	/// Class provides a simple textbox to display various status messages
	/// to the user.
	/// </summary>
	/// <remarks>
	/// The class is rigged to scroll to caret so new messages appear as they 
	/// are appended.
	/// </remarks>
	public class StatusConsole : TextBox {
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Creates a new instance of this control
		/// </summary>
		public StatusConsole() {
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Private initialization.
		/// </summary>
		void InitializeComponent() {
			this.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Multiline = true;
			this.ReadOnly = true;
			this.BackColor = System.Drawing.Color.White;
			this.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
		}
		
		/// <summary>
		/// Appends a new line to the contents of the text box.
		/// Automatically scrolls to the caret to show new text.
		/// </summary>
		public void WriteLine(string newText) {
			this.Text = this.Text + newText + StringTable.Get("", 217683633);
			// Caret at the end with an empty selection, so ScrollToCaret brings the newest line
			// into view.
			SelectionStart = base.Text.Length;
			SelectionLength = 0;
			ScrollToCaret();
			// Lets the box repaint when this is called during long work on the UI thread; other
			// queued input runs too, so handlers may re-enter here.
			System.Windows.Forms.Application.DoEvents();
		} // end method

	}
}
