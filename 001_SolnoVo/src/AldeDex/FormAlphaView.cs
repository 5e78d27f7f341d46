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
		int[] margins;
        int[] xMargins;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.ListBox listBox;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.ComponentModel.IContainer components;
		
		#endregion

		#region Windows Forms designer generated code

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
				return new System.Collections.ArrayList(listBox.SelectedItems);
			}
		}

		#endregion

        #region owner draw

		private void listBox_DrawItem(object sender, DrawItemEventArgs e)
		{
			e.DrawBackground();

			if (e.Index >= 0 
				&& e.Bounds.Width > 0)
			{
				e.Graphics.DrawString(nameItems[e.Index], 
					Font, 
					Brushes.Black, 
					new RectangleF(new Point(e.Bounds.Location.X, 
                        e.Bounds.Location.Y + xMargins[e.Index]), 
					new Size(e.Bounds.Width, margins[e.Index])));

				e.Graphics.DrawString(textItems[e.Index], 
					new Font(Font, FontStyle.Bold), 
					Brushes.Black, 
					new RectangleF(e.Bounds.Location, 
					new Size(e.Bounds.Width, xMargins[e.Index])));
				
				e.DrawFocusRectangle();
			}
		}

		private void listBox_MeasureItem(object sender, MeasureItemEventArgs e)
		{
			e.ItemHeight = margins[e.Index] + xMargins[e.Index];
		}
        #endregion
    }
}
