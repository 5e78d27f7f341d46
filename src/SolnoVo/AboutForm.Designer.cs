using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;

namespace SolnoVo
{
	public partial class AboutForm
	{
		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.panel1 = new SolnoVo.ImageViewer(PlaceholderPicture());
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.linkLabel2 = new System.Windows.Forms.LinkLabel();
			this.linkLabel3 = new System.Windows.Forms.LinkLabel();
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.pictureBox1.Location = new System.Drawing.Point(12, 12);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(32, 32);
			this.pictureBox1.TabStop = false;
			this.panel1.Location = new System.Drawing.Point(12, 56);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(240, 160);
			this.label1.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
			this.label1.Location = new System.Drawing.Point(56, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(400, 18);
			this.label1.Text = WindowTitle;
			this.label2.Location = new System.Drawing.Point(56, 32);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(400, 18);
			this.label2.Text = "Generates layered C# and VB.NET solutions from SQL Server databases.";
			this.linkLabel1.Location = new System.Drawing.Point(268, 60);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(200, 18);
			this.linkLabel1.TabIndex = 0;
			this.linkLabel1.Text = "Import a project from a database";
			this.linkLabel1.Click += new System.EventHandler(this.ImportProjectLink);
			this.linkLabel2.Location = new System.Drawing.Point(268, 84);
			this.linkLabel2.Name = "linkLabel2";
			this.linkLabel2.Size = new System.Drawing.Size(200, 18);
			this.linkLabel2.TabIndex = 1;
			this.linkLabel2.Text = "Open an existing project";
			this.linkLabel2.Click += new System.EventHandler(this.OpenProjectLink);
			this.linkLabel3.Location = new System.Drawing.Point(268, 108);
			this.linkLabel3.Name = "linkLabel3";
			this.linkLabel3.Size = new System.Drawing.Size(200, 18);
			this.linkLabel3.TabIndex = 2;
			this.linkLabel3.Text = "Release notes:";
			this.linkLabel3.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.columnHeader1.Text = "Version";
			this.columnHeader1.Width = 90;
			this.columnHeader2.Text = "Notes";
			this.columnHeader2.Width = 360;
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnHeader1, this.columnHeader2 });
			this.listView1.Location = new System.Drawing.Point(12, 228);
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(456, 130);
			this.listView1.TabIndex = 3;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button1.Location = new System.Drawing.Point(312, 370);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 25);
			this.button1.TabIndex = 4;
			this.button1.Text = "OK";
			this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button2.Location = new System.Drawing.Point(393, 370);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(75, 25);
			this.button2.TabIndex = 5;
			this.button2.Text = "Close";
			this.AcceptButton = this.button1;
			this.CancelButton = this.button2;
			this.ClientSize = new System.Drawing.Size(480, 405);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.pictureBox1, this.panel1, this.label1, this.label2, this.linkLabel1,
				this.linkLabel2, this.linkLabel3, this.listView1, this.button1, this.button2 });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Load += new System.EventHandler(this.AboutForm_Load);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Lists the release notes, one row a version.
		/// </summary>
		private void AboutForm_Load(object sender, System.EventArgs e)
		{
			ArrayList versions = new ArrayList();
			foreach (DictionaryEntry entry in release.GetResourceSet(CultureInfo.InvariantCulture, true, true))
				versions.Add(entry.Key);
			versions.Sort();
			versions.Reverse();
			foreach (string version in versions)
				listView1.Items.Add(new ListViewItem(new string[] { version, release.GetString(version) }));
		}

		/// <summary>
		/// The placeholder art of the picture.
		/// </summary>
		private static Bitmap PlaceholderPicture()
		{
			Bitmap picture = new Bitmap(240, 160);
			using (Graphics graphics = Graphics.FromImage(picture))
			using (LinearGradientBrush brush = new LinearGradientBrush(new Rectangle(0, 0, 240, 160), Color.SteelBlue, Color.White, 60f))
			{
				graphics.FillRectangle(brush, 0, 0, 240, 160);
				for (int x = 0; x < 240; x += 20)
					graphics.DrawLine(Pens.White, x, 0, x, 160);
				graphics.DrawString("SolnoVo", new Font(FontFamily.GenericSansSerif, 24, FontStyle.Bold), Brushes.Navy, 40, 60);
			}
			return picture;
		}
	}
}
