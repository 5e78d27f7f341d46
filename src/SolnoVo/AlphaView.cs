/*
 * Shows a dialog that lists the given items in an owner-drawn, multi-select list box, with each
 * row drawing a bold text line above a regular name line. The constructor works out the row
 * heights in advance. MeasureItem reads those heights, and DrawItem reads them along with
 * textItems and nameItems by row index, so both string arrays need at least as many entries as
 * items. Every item starts selected, and Select All selects every row again. OK closes the dialog
 * with DialogResult.OK, and SelectedItems gives the caller a copy of the current selection.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace SolnoVo
{
	public class AlphaView : System.Windows.Forms.Form
	{
		#region member variables

		string[] nameItems;
		string[] textItems;
		int[] nameHeights;
        int[] textHeights;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.ListBox listBox;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.ComponentModel.IContainer components;
		
		#endregion

		#region Windows Forms designer generated code

		/// <summary>
		/// Lists the items, each with its text in bold above its name, all of them selected.
		/// </summary>
		public AlphaView(object[] items, string[] textItems, string[] nameItems)
		{
			InitializeComponent();
			this.textItems = textItems;
			this.nameItems = nameItems;
			// MeasureItem indexes these arrays, so they are sized and filled before any item
			// reaches the list box.
			nameHeights = new int[items.Length];
			textHeights = new int[items.Length];
			for (int i = 0; i < items.Length; i++)
			{
				// Every row gets the same two heights: the bold line height plus 2 above and the
				// regular line height plus 4 below. For example, if both fonts are 13 pixels high,
				// each row is 15 + 17 = 32 pixels.
				textHeights[i] = new Font(Font, FontStyle.Bold).Height + 2;
				nameHeights[i] = Font.Height + 4;
			}
			listBox.Items.AddRange(items);
			for (int i = 0; i < items.Length; i++)
				listBox.SetSelected(i, true);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.label1 = new System.Windows.Forms.Label();
			this.listBox = new System.Windows.Forms.ListBox();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			this.label1.Location = new System.Drawing.Point(12, 9);
			this.label1.Size = new System.Drawing.Size(360, 20);
			this.label1.Text = "Select the tables and views to generate:";
			this.listBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.listBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.listBox.Location = new System.Drawing.Point(12, 32);
			this.listBox.Name = "listBox";
			this.listBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.listBox.Size = new System.Drawing.Size(360, 300);
			this.listBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listBox_DrawItem);
			this.listBox.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.listBox_MeasureItem);
			this.toolTip1.SetToolTip(this.listBox, "Ctrl+click selects or unselects an item");
			this.button3.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.button3.Location = new System.Drawing.Point(12, 342);
			this.button3.Size = new System.Drawing.Size(80, 25);
			this.button3.Text = "Select &All";
			this.button3.Click += delegate { for (int i = 0; i < listBox.Items.Count; i++) listBox.SetSelected(i, true); };
			this.button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button1.Location = new System.Drawing.Point(206, 342);
			this.button1.Size = new System.Drawing.Size(80, 25);
			this.button1.Text = "OK";
			this.button1.Click += new System.EventHandler(this.Button1_Click);
			this.button2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button2.Location = new System.Drawing.Point(292, 342);
			this.button2.Size = new System.Drawing.Size(80, 25);
			this.button2.Text = "Cancel";
			this.AcceptButton = this.button1;
			this.CancelButton = this.button2;
			this.ClientSize = new System.Drawing.Size(384, 377);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.label1, this.listBox, this.button3, this.button1, this.button2 });
			this.Name = "AlphaView";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Tables and Views";
			this.ResumeLayout(false);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion
		
		#region DialogControl events
		
		private void Button1_Click(object sender, EventArgs e)
		{
			Close();
		}

		#endregion
		
		#region DialogControl properties

		public System.Collections.ArrayList SelectedItems
		{
			get
			{
				// The ArrayList constructor copies the selected items, so later changes to the
				// list box do not change the returned list.
				return new System.Collections.ArrayList(listBox.SelectedItems);
			}
		}

		#endregion

        #region owner draw

		private void listBox_DrawItem(object sender, DrawItemEventArgs e)
		{
			e.DrawBackground();

			// Index is -1 when the list box paints with no item, for example when it is empty and
			// has focus, so only the background is drawn then.
			if (e.Index >= 0 
				&& e.Bounds.Width > 0)
			{
				// The name is drawn below the text line, moved down by that row's text height, so
				// the two strings stack inside the height MeasureItem reserved.
				e.Graphics.DrawString(nameItems[e.Index], 
					Font, 
					Brushes.Black, 
					new RectangleF(new Point(e.Bounds.Location.X, 
                        e.Bounds.Location.Y + textHeights[e.Index]), 
					new Size(e.Bounds.Width, nameHeights[e.Index])));

				using (Font boldFont = new Font(Font, FontStyle.Bold))
					e.Graphics.DrawString(textItems[e.Index], 
						boldFont, 
						Brushes.Black, 
						new RectangleF(e.Bounds.Location, 
						new Size(e.Bounds.Width, textHeights[e.Index])));
				
				e.DrawFocusRectangle();
			}
		}

		private void listBox_MeasureItem(object sender, MeasureItemEventArgs e)
		{
			// The row height is the sum of both lines, matching the two rectangles DrawItem lays
			// out.
			e.ItemHeight = nameHeights[e.Index] + textHeights[e.Index];
		}
        #endregion
    }
}
