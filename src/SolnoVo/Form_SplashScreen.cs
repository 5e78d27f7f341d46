/*
 * Shows a borderless, topmost splash image that fades in and out on a 30 ms timer. Each tick
 * raises Opacity by 0.05 until it reaches 1, which takes about 20 ticks, and then the form waits
 * until IsClosing is set. After that, each tick lowers Opacity by 0.08, and once it reaches zero
 * the timer stops and the form closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SolnoVo
{
	internal class Form_SplashScreen : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Timer splashTimer;

		private System.Windows.Forms.PictureBox pictureBox1;

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Written through IsClosing, which SplashLauncher calls from a different thread than the
		/// one running the timer.
		/// </summary>
		private bool _StopTimer = false;
		
		public Form_SplashScreen()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form_SplashScreen));
			this.splashTimer = new System.Windows.Forms.Timer(this.components);
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			this.splashTimer.Enabled = true;
			this.splashTimer.Interval = 30;
			this.splashTimer.Tick += new System.EventHandler(this.splashTimer_Tick);
			this.pictureBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.BackgroundImage")));
			this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(457, 338);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(457, 338);
			this.Controls.Add(this.pictureBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "pictureBox1";
			this.Opacity = 0;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "RapidTool";
			this.TopMost = true;
			this.ResumeLayout(false);
		}
		#endregion

		private void splashTimer_Tick(object sender, EventArgs e)
		{
			/* Because it is modal (ShowDialog()) when we start this splash screen
			 * this handler completes the initial fade-in effect, but when we leave
			 * the Tick handler the next event (timer interval) is when we see the
			 * fade-out. */
			if (Opacity < 1 && !_StopTimer)
				Opacity += .05;
			else if (_StopTimer)
			{
				// Lowering by 0.08 can go below zero, but the Form setter clamps Opacity to 0, so
				// the next tick reaches the close branch.
				if (Opacity > 0)
					Opacity -= .08;
				else
				{
					splashTimer.Enabled = false;

					Close();
				}
			}
		}
		
		public bool IsClosing
		{
			get
			{
				lock (this)
				{
					return _StopTimer;
				}
			}
			set
			{
				lock (this)
				{
					_StopTimer = value;
				}
			}
		}
	}
}
