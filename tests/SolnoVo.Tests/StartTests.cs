/*
 * Drives the main window, the new-project wizard, the selection list and the ripple image viewer
 * through their controls, checking their visible state after each step. The main-window test loads
 * a sample project into the schema tree, selects a table and checks the property grid, icons,
 * template tree and console. It then points the template tree at a folder it cannot fully read.
 * The wizard test walks both pages forward and back, then finishes once with a bad location and
 * once with a good one.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using SolnoVo.DbSchema;
using Xunit;

namespace SolnoVo.Tests
{
	public class StartTests
	{
		/// <summary>
		/// Lets the test create a directory from raw bytes, which the string-based managed API
		/// cannot do; the libc import ties this test to platforms that provide it.
		/// </summary>
		[DllImport("libc")]
		static extern int mkdir(byte[] path, int mode);

		[Fact]
		public void MainWindowJoinsTreeGridConsoleAndTemplates()
		{
			using (MainForm form = new MainForm())
			{
				form.Show();
				Project project = Sample.Import();
				// After loading, the first node's first child's first child is expected to be the
				// group of tables.
				form.schema.Load(project);
				TreeNode tables = form.schema.Nodes[0].Nodes[0].Nodes[0];
				Assert.Equal("Tables", tables.Text);
				Item customer = (Item)tables.Nodes[0];
				// Selecting a node shows its underlying object in the grid; Assert.Same checks the
				// very table instance, not an equal copy.
				form.schema.SelectedNode = customer;
				Assert.Same(project.Database.Tables["Customer"], form.properties.SelectedObject);
				Assert.Equal(7, customer.Nodes[0].ImageIndex);  // the primary key's own icon
				Assert.Equal(6, customer.Nodes[1].ImageIndex);
				Assert.Equal("Templates", form.templateTree.Nodes[0].Text);
				Assert.NotEmpty(form.templateTree.Nodes[0].Nodes);
				form.console.WriteLine("first");
				form.console.WriteLine("second");
				// Each WriteLine ends with a CRLF pair, whatever the platform.
				Assert.Equal("first\r\nsecond\r\n", form.console.Text);

				// a subfolder that cannot be read (its name is not UTF-8) leaves the rest of the tree
				string folder = Path.Combine(Path.GetTempPath(), "solnovo-templates");
				Directory.CreateDirectory(folder);
				File.WriteAllText(Path.Combine(folder, "Entity.tpl"), "");
				// The path gets an explicit NUL terminator because the byte array goes to C as is.
				mkdir(Encoding.GetEncoding("iso-8859-1").GetBytes(Path.Combine(folder, "Sch\u00e9mas") + "\0"), Convert.ToInt32("755", 8));
				// At least one message box must be dismissed while the root path is set; the tree
				// is then still expected to list the readable file.
				Assert.True(Sample.CloseMessageBoxes(() => form.templateTree.SetRootPath(folder)) > 0);
				Assert.Contains("Entity.tpl", form.templateTree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
			}
		}

		[Fact]
		public void WizardEnablesNextOnlyWhenItsPageIsFilled()
		{
			string location = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "solnovo-wizard");
			using (SolnoVoWizard dialog = new SolnoVoWizard())
			{
				dialog.Show();
				WizardControl.Wizard wizard = Sample.Field<WizardControl.Wizard>(dialog, "wizard");
				Assert.False(wizard.NextButton.Enabled);
				dialog.databaseComboBox.Items.AddRange(new object[] { "sample_shop", "master" });
				dialog.databaseComboBox.SelectedIndex = 0;
				Assert.True(wizard.NextButton.Enabled);
				// The root namespace is derived from the database name: "sample_shop" becomes
				// "SampleShop".
				Assert.Equal("SampleShop", dialog.rootNamespaceBox.Text);
				dialog.serverBox.Text = "127.0.0.1";
				// Changing the server disables Next; selecting another database and then the first
				// again fills the page once more.
				Assert.False(wizard.NextButton.Enabled);
				dialog.databaseComboBox.SelectedIndex = 1;
				dialog.databaseComboBox.SelectedIndex = 0;
				wizard.NextButton.PerformClick();
				// The second page is the last, so Next becomes Finish and stays off until both
				// paths are filled.
				Assert.Equal("&Finish", wizard.NextButton.Text);
				Assert.False(wizard.NextButton.Enabled);
				dialog.locationBox.Text = location;
				Assert.False(wizard.NextButton.Enabled);
				dialog.outputPathBox.Text = System.IO.Path.Combine(location, "out");
				Assert.True(wizard.NextButton.Enabled);
				wizard.BackButton.PerformClick();
				Assert.Equal("&Next >", wizard.NextButton.Text);
				wizard.NextButton.PerformClick();
				// a location that cannot be created keeps the wizard open, with no project
				dialog.locationBox.Text = Path.Combine(typeof(StartTests).Assembly.Location, "project");
				Assert.True(Sample.CloseMessageBoxes(() => wizard.NextButton.PerformClick()) > 0);
				Assert.Equal(DialogResult.None, dialog.DialogResult);
				Assert.Null(dialog.WizardProject.Setting);
				dialog.locationBox.Text = location;
				wizard.NextButton.PerformClick();
				Assert.Equal(DialogResult.OK, dialog.DialogResult);
				// The project file is the location joined with the root namespace plus ".trproj".
				Assert.Equal(System.IO.Path.Combine(location, "SampleShop.trproj"), dialog.WizardProject.Setting.FilePath);
				Assert.Equal("sample_shop", dialog.WizardProject.Database.Name);
				Assert.Contains("Initial Catalog=sample_shop", dialog.WizardProject.Setting.ConnectionString);
			}
		}

		[Fact]
		public void AlphaViewReturnsTheItemsLeftSelected()
		{
			object[] items = { "Customer", "Product", "CustomerOrders" };
			using (AlphaView view = new AlphaView(items, new[] { "Customer", "Product", "CustomerOrders" }, new[] { "table", "table", "view" }))
			{
				view.Show();
				Assert.Equal(items, view.SelectedItems.ToArray());
				// Deselecting row 1, "Product", must drop it from SelectedItems.
				Sample.Field<ListBox>(view, "listBox").SetSelected(1, false);
				Assert.Equal(new object[] { "Customer", "CustomerOrders" }, view.SelectedItems.ToArray());
			}
		}

		[Fact]
		public void RippleChangesThePictureThenSettles()
		{
			Bitmap picture = new Bitmap(64, 48);
			for (int x = 0; x < 64; x++)
				for (int y = 0; y < 48; y++)
					picture.SetPixel(x, y, Color.FromArgb(x * 4, y * 5, (x ^ y) * 3));
			// The baseline is read from a separate copy before the viewer gets the picture.
			byte[] calm = Pixels(new Bitmap(picture));
			using (ImageViewer viewer = new ImageViewer(picture))
			{
				Assert.Equal(calm, Pixels(viewer.RenderFrame()));
				viewer.AddRipple(16, 12, 200);
				viewer.StepRipple();
				viewer.StepRipple();
				Assert.True(viewer.IsAnimating);
				Assert.NotEqual(calm, Pixels(viewer.RenderFrame()));
				// The 5000-step cap makes a ripple that never settles fail the next assertion
				// instead of looping forever.
				for (int step = 0; step < 5000 && viewer.IsAnimating; step++)
					viewer.StepRipple();
				Assert.False(viewer.IsAnimating);
				// Once settled, the frame must match the original picture pixel for pixel.
				Assert.Equal(calm, Pixels(viewer.RenderFrame()));
			}
		}

		/// <summary>
		/// Packs each pixel's ARGB value as four bytes, row by row, so whole frames compare with
		/// one assertion.
		/// </summary>
		static byte[] Pixels(Bitmap bitmap)
		{
			// For the 64 by 48 picture this is 12288 bytes.
			byte[] pixels = new byte[bitmap.Width * bitmap.Height * 4];
			for (int y = 0, i = 0; y < bitmap.Height; y++)
				for (int x = 0; x < bitmap.Width; x++, i += 4)
					BitConverter.GetBytes(bitmap.GetPixel(x, y).ToArgb()).CopyTo(pixels, i);
			return pixels;
		}
	}
}
