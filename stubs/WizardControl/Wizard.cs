// Stand-in for the outside WizardControl library: a small working wizard with pages
// and Back/Next/Cancel buttons, holding only the members that SolnoVo calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace WizardControl
{
	/// <summary>One page of a wizard.</summary>
	public class WizardPage : Panel
	{
		public WizardPage()
		{
			Dock = DockStyle.Fill;
		}
	}

	/// <summary>Names the page that is about to be shown.</summary>
	public class WizardPageEventArgs : EventArgs
	{
		public WizardPageEventArgs(WizardPage page)
		{
			Page = page;
		}

		public WizardPage Page { get; private set; }
	}

	public delegate void WizardPageEventHandler(object sender, WizardPageEventArgs e);

	/// <summary>Shows its pages one at a time, with Back, Next (Finish on the last page) and Cancel.</summary>
	public class Wizard : UserControl
	{
		const string NextText = "&Next >";
		const string FinishText = "&Finish";
		readonly List<WizardPage> pages = new List<WizardPage>();
		readonly Panel buttonPanel = new Panel();
		int current = -1;

		public Button BackButton { get; private set; }
		public Button NextButton { get; private set; }
		public Button CancelButton { get; private set; }

		/// <summary>Raised before a page is shown; e.Page is that page.</summary>
		public event WizardPageEventHandler BeforeSwitchPages;

		public Wizard()
		{
			BackButton = new Button { Text = "< &Back", Enabled = false };
			NextButton = new NextWizardButton(this) { Text = NextText, Enabled = false };
			CancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
			buttonPanel.Dock = DockStyle.Bottom;
			buttonPanel.Height = 40;
			foreach (Button button in new[] { CancelButton, NextButton, BackButton })
			{
				button.Size = new Size(80, 25);
				button.Anchor = AnchorStyles.Top | AnchorStyles.Right;
				buttonPanel.Controls.Add(button);
			}
			buttonPanel.Resize += delegate
			{
				CancelButton.Location = new Point(buttonPanel.Width - 90, 8);
				NextButton.Location = new Point(buttonPanel.Width - 180, 8);
				BackButton.Location = new Point(buttonPanel.Width - 265, 8);
			};
			Controls.Add(buttonPanel);
			BackButton.Click += delegate { ShowPage(current - 1); };
		}

		/// <summary>The pages, in their order.</summary>
		public List<WizardPage> Pages
		{
			get { return pages; }
		}

		/// <summary>The text the cancel button shows once the wizard is finished.</summary>
		public string FinishCloseText
		{
			get { return CancelButton.Text; }
			set { CancelButton.Text = value; }
		}

		public void EnableNextButton(bool enable)
		{
			NextButton.Enabled = enable;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (current < 0 && pages.Count > 0)
				ShowPage(0);
		}

		/// <summary>
		/// The Next button moves on after its Click handlers have run, so that they see the page they were on;
		/// a Finish that they disabled does not finish.
		/// </summary>
		class NextWizardButton : Button
		{
			readonly Wizard wizard;

			public NextWizardButton(Wizard wizard)
			{
				this.wizard = wizard;
			}

			protected override void OnClick(EventArgs e)
			{
				base.OnClick(e);
				wizard.Next();
			}
		}

		void Next()
		{
			if (NextButton.Text == FinishText)
			{
				if (!NextButton.Enabled)
					return;
				Form form = FindForm();
				if (form != null)
					form.DialogResult = DialogResult.OK;
				return;
			}
			ShowPage(current + 1);
		}

		void ShowPage(int index)
		{
			if (index < 0 || index >= pages.Count)
				return;
			if (BeforeSwitchPages != null)
				BeforeSwitchPages(this, new WizardPageEventArgs(pages[index]));
			if (current >= 0)
				Controls.Remove(pages[current]);
			current = index;
			Controls.Add(pages[index]);
			pages[index].BringToFront();
			BackButton.Enabled = index > 0;
			NextButton.Text = index == pages.Count - 1 ? FinishText : NextText;
		}
	}
}
