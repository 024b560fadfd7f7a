/*
 * End-to-end tests that open real image files in the main window and drive it through Harness,
 * calling its private click, key and mouse handlers by reflection and then reading its controls,
 * list boxes, title and the files it writes. xUnit makes a new instance for each test, so the
 * constructor clears stored settings first and Dispose closes whichever window the test left in
 * the field. Tests that need stored settings save them through Reg before Harness.Open, because
 * the window reads them as it opens. Expected texts follow from one-colour images or from the
 * striped image, whose column colours are known.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace TheCounter.Tests
{
	/// <summary>One test for each job, through the real main window.</summary>
	public class JobTests : IDisposable
	{
		/// <summary>
		/// Set by each test; the settings test closes one window and assigns a second, and only
		/// that last one is closed in Dispose.
		/// </summary>
		private MainForm form;
		/// <summary>
		/// A new folder per test instance under the temp path, so the images and the result files
		/// written beside them never meet another test's files.
		/// </summary>
		private string dir = Harness.Folder();

		public JobTests()
		{
			Harness.ClearSettings();
		}

		public void Dispose()
		{
			Harness.Close(this.form);
		}

		/// <summary>
		/// Reads a private field or property of the window by name; the cast throws if the member
		/// has another type.
		/// </summary>
		private T Control<T>(string name)
		{
			return (T)Harness.Get(this.form, name);
		}

		[Fact]
		public void StartOpensTheChosenImageWithTheStoredSettings()
		{
			// Saved before the window exists, so the asserts below show they are read when it
			// opens.
			Reg.particleClass[] classes = Reg.loadClasses();
			classes[0].name = "Cells";
			Reg.saveClasses(classes);
			Reg.saveLabelProps(new int[] { 12, 200 });
			// These come back as the rectangle choice with width 30 and height 20; the defaults
			// are 0, 16, 16.
			Reg.saveShape(new int[] { 1, 30, 20 });
			this.form = Harness.Open(Harness.Image(this.dir, "first.bmp", 400, 300, Color.Gray));

			Assert.StartsWith("TheCounter: ", this.form.Text);
			Assert.Contains("first.bmp [", this.form.Text);
			// The zoom value before X is left unchecked; with the default unit of one per pixel
			// the sizes equal the pixel dimensions.
			Assert.Contains("X] [400.00x300.00 Pixels] [1.00 pixels/Pixels]", this.form.Text);
			Assert.Equal(new Size(400, 300), Control<PictureBox>("pictureBox1").Image.Size);
			Assert.Equal("Cells", Control<TextBox>("textBoxClass1").Text);
			Assert.Equal(12, Control<NumericUpDown>("numericUpDownFrameSize").Value);
			Assert.Equal(200, Control<NumericUpDown>("numericUpDownFrameAlpha").Value);
			Assert.True(Control<RadioButton>("radioButtonRectangle").Checked);
			Assert.Equal(30, Control<NumericUpDown>("numericUpDownShpWidth").Value);
			Assert.Equal(20, Control<NumericUpDown>("numericUpDownShpHeight").Value);
		}

		[Fact]
		public void NextAndPreviousWrapAroundAndSkipAnUnreadableFile()
		{
			string unreadable = Path.Combine(this.dir, "broken.bmp");
			File.WriteAllText(unreadable, "not an image");
			string first = Harness.Image(this.dir, "a.bmp", 400, 300, Color.Gray);
			this.form = Harness.Open(first, unreadable, Harness.Image(this.dir, "c.bmp", 200, 100, Color.Gray));
			string warning = null;

			// Files are a.bmp, the unreadable one, then c.bmp: Next from the first meets the
			// unreadable file, a window titled Error comes up, and the window moves on to c.bmp.
			Harness.WhileModal(() => Harness.Click(this.form, "MenuItemNextClick"), shown => warning = shown.Text);
			Assert.Equal("Error", warning);
			Assert.Contains("c.bmp [", this.form.Text);
			// Next from the last file wraps round to the first, and Previous from the first wraps
			// to the last.
			Harness.Click(this.form, "MenuItemNextClick");
			Assert.Contains("a.bmp [", this.form.Text);
			Harness.Click(this.form, "MenuItemPreviousClick");
			Assert.Contains("c.bmp [", this.form.Text);
			// Going back from c.bmp meets the unreadable file again; the empty act leaves
			// WhileModal to close the warning.
			Harness.WhileModal(() => Harness.Click(this.form, "MenuItemPreviousClick"), shown => { });
			Assert.Contains("a.bmp [", this.form.Text);

			// File > Open: Cancel keeps the image and its place; chosen files restart at the first.
			Harness.Click(this.form, "MenuItemPreviousClick");
			// Previous has just moved to c.bmp, so Cancel is seen to keep it, and Next still goes
			// to a.bmp, the next in the old list.
			Harness.OpenAgain(this.form, null);
			Assert.Contains("c.bmp [", this.form.Text);
			Harness.Click(this.form, "MenuItemNextClick");
			Assert.Contains("a.bmp [", this.form.Text);
			Harness.Click(this.form, "MenuItemPreviousClick");
			// Choosing only a.bmp replaces the list with one file, so Next afterwards stays on it.
			Harness.OpenAgain(this.form, first);
			Assert.Contains("a.bmp [", this.form.Text);
			Assert.Equal(new Size(400, 300), Control<PictureBox>("pictureBox1").Image.Size);
			Harness.Click(this.form, "MenuItemNextClick");
			Assert.Contains("a.bmp [", this.form.Text);

			// Files of which none loads: the dialog comes again until one is chosen that does.
			warning = null;
			// The Open dialog, the Error window and the Open dialog again come up in turn; the
			// acts are handed to them in that order.
			Harness.WhileModal(() => Harness.Click(this.form, "MenuItemOpenClick"), Harness.Choose(this.form, unreadable), shown => warning = shown.Text, Harness.Choose(this.form, first));
			Assert.Equal("Error", warning);
			Assert.Contains("a.bmp [", this.form.Text);
		}

		[Fact]
		public void ZoomChangesThePictureSizeAndTheTitle()
		{
			this.form = Harness.Open(Harness.Image(this.dir, "first.bmp", 400, 300, Color.Gray));
			PictureBox picture = Control<PictureBox>("pictureBox1");

			Harness.Click(this.form, "MenuItemRealClick");
			Assert.Equal(new Size(400, 300), picture.Size);
			Assert.Contains("first.bmp [1.00X] [400.00x300.00 Pixels]", this.form.Text);
			// 404 by 303 is 1.01 times 400 by 300, matching the 1.01X in the title.
			Harness.Click(this.form, "MenuItemZoomInClick");
			Assert.Equal(new Size(404, 303), picture.Size);
			Assert.Contains("[1.01X]", this.form.Text);
			// 399 by 299 rather than 400 by 300: zooming out does not exactly undo zooming in.
			Harness.Click(this.form, "MenuItemZoomOutClick");
			Assert.Equal(new Size(399, 299), picture.Size);
			Harness.Click(this.form, "MenuItemFitClick");
			// The expected size comes from the same fitImage call on panel2's size, truncated to
			// whole pixels by the int casts.
			float fit = Utilities.fitImage(new Size(400, 300), Control<Panel>("panel2").Size);
			Assert.Equal(new Size((int)(fit * 400), (int)(fit * 300)), picture.Size);
			Assert.Contains("[" + fit.ToString("0.00") + "X]", this.form.Text);
		}

		[Fact]
		public void RegionsOfInterestAreAddedMovedResizedDrawnAndRemoved()
		{
			this.form = Harness.Open(Harness.Image(this.dir, "first.bmp", 400, 300, Color.Gray));
			ArrayList regions = Control<ArrayList>("rOIs");
			Harness.Click(this.form, "MenuItemRealClick");

			Harness.Click(this.form, "ButtonNewROIClick");
			// A new region is 100 by 100 pixels and takes the next number.
			Assert.Equal(new[] { "ROI-1 [100.00X100.00Pixels]" }, Harness.Items(this.form, "listBoxROIs"));
			// After these two keys the region is (1,1,101,100), and its list entry shows the new
			// width.
			Harness.Call(this.form, "MainFormKeyPress", this.form, new KeyPressEventArgs('*'));
			Harness.Call(this.form, "MainFormKeyPress", this.form, new KeyPressEventArgs('3'));
			Assert.Equal(new Rectangle(1, 1, 101, 100), ((MainForm.regionOfInterest)regions[0]).rect);
			Assert.Equal(new[] { "ROI-1 [101.00X100.00Pixels]" }, Harness.Items(this.form, "listBoxROIs"));
			// A right click moves the region's corner to the clicked point and keeps its size.
			Harness.Mouse(this.form, MouseButtons.Right, 50, 60);
			Assert.Equal(new Rectangle(50, 60, 101, 100), ((MainForm.regionOfInterest)regions[0]).rect);

			// Both drags give the rectangle spanned by press and release whichever way the drag
			// goes: from (300,250) to (200,150) gives 100 by 100 at (200,150), and from (10,20) to
			// (40,60) gives 40−10 = 30 by 60−20 = 40.
			Harness.Drag(this.form, MouseButtons.Left, 300, 250, 200, 150);
			Assert.Equal(new Rectangle(200, 150, 100, 100), ((MainForm.regionOfInterest)regions[0]).rect);
			Harness.Drag(this.form, MouseButtons.Left, 10, 20, 40, 60);
			Assert.Equal(new Rectangle(10, 20, 30, 40), ((MainForm.regionOfInterest)regions[0]).rect);

			Harness.Click(this.form, "ButtonRemoveROIClick");
			Assert.Empty(Harness.Items(this.form, "listBoxROIs"));
		}

		[Fact]
		public void CountsMarkersPerClassAndRegionAndWritesThemOnDone()
		{
			string first = Harness.Image(this.dir, "first.bmp", 400, 300, Color.Gray);
			string second = Harness.Image(this.dir, "second.gif", 400, 300, Color.Gray, null, System.Drawing.Imaging.ImageFormat.Gif);
			this.form = Harness.Open(first, second);
			Harness.Click(this.form, "MenuItemRealClick");
			Harness.Click(this.form, "ButtonNewROIClick");
			Control<TabControl>("tabControl1").SelectedIndex = 1;

			Harness.Mouse(this.form, MouseButtons.Left, 50, 50);
			Control<RadioButton>("radioButtonClass3").Checked = true;
			Harness.Mouse(this.form, MouseButtons.Left, 200, 200);
			Harness.Mouse(this.form, MouseButtons.Left, 300, 250);
			// Two markers were placed at (300,250) and only one is counted, so the right click
			// there takes one away. radioButtonClass3 is listed as Class2, the default name of the
			// third class.
			Harness.Mouse(this.form, MouseButtons.Right, 300, 250);
			// Only classes with a marker appear, and a listed class shows 0000 in a region where
			// it has none; only the marker at (50,50) lies in the new 100 by 100 region.
			string[] results = { "Total:", "0001\tClass0", "0001\tClass2", "", "ROI-1:", "0001\tClass0", "0000\tClass2", "" };
			Assert.Equal(results, Harness.Items(this.form, "listBoxCount"));

			Harness.Click(this.form, "ButtonDoneClick");
			// Done writes the title line first and the count list from index 4 on, to a text file
			// named after the image, saves a marked-up .count.bmp copy, then opens the next image
			// with an empty list.
			string[] written = File.ReadAllLines(first + ".count.txt");
			Assert.Equal("Particle counting results for " + first, written[0]);
			Assert.Equal(results, new ArraySegment<string>(written, 4, results.Length));
			Assert.True(File.Exists(first + ".count.bmp"));
			Assert.Contains("second.gif [", this.form.Text);
			Assert.Empty(Harness.Items(this.form, "listBoxCount"));

			// A palette image gets its marked-up copy too.
			Harness.Click(this.form, "ButtonDoneClick");
			Assert.True(File.Exists(second + ".count.bmp"));
			Assert.Contains("first.bmp [", this.form.Text);
		}

		[Fact]
		public void AnOutlineClosedByRightClickIsMeasuredAndWrittenOnDone()
		{
			string image = Harness.Stripes(this.dir, "stripes.bmp");
			this.form = Harness.Open(image);
			Harness.Click(this.form, "MenuItemRealClick");
			Control<TabControl>("tabControl1").SelectedIndex = 2;

			// A 20 by 20 square over columns 10 to 29: area 400, perimeter 80, 200 pixels of each
			// stripe colour, so the mean is 30-40-50, each channel lies 20 from it (s.d. 20), and
			// the even count puts the median midway, at 30-40-50.
			Harness.Outline(this.form, 10, 10, 30, 10, 30, 30, 10, 30);
			string[] item = { "{", "ITEM-001:", "Area\t: 400.00 Pixels^2", "Perimeter\t: 80.00 Pixels", "", "RGB-Color",
				"mean\t: 030-040-050", "s.d.\t: 020-020-020", "median\t: 030-040-050", "}" };
			Assert.Equal(item, new ArraySegment<string>(Harness.Items(this.form, "listBoxMeasure"), 17, item.Length));

			// Done writes the title line and, from index 21, the same item as the list, then
			// empties the list.
			Harness.Click(this.form, "ButtonDone2Click");
			string[] written = File.ReadAllLines(image + ".measure.txt");
			Assert.Equal("Particle measurement results for " + image, written[0]);
			Assert.Equal(item, new ArraySegment<string>(written, 21, item.Length));
			Assert.Empty(Harness.Items(this.form, "listBoxMeasure"));
		}

		[Fact]
		public void SampledShapesGiveTheirColourAndAreRemovedAndRenumbered()
		{
			// A 2 by 2 rectangle, so every sample inside the image covers one even and one odd
			// column.
			Reg.saveShape(new int[] { 1, 2, 2 });
			string image = Harness.Stripes(this.dir, "stripes.bmp");
			this.form = Harness.Open(image);
			Harness.Click(this.form, "MenuItemRealClick");
			Control<TabControl>("tabControl1").SelectedIndex = 3;

			Harness.Mouse(this.form, MouseButtons.Left, 101, 101);
			string error = null;
			// WhileModal finds no window to hand over, so error stays null: a shape partly off the
			// image is sampled, not refused.
			Harness.WhileModal(() => Harness.Mouse(this.form, MouseButtons.Left, 0, 0), shown => error = shown.Text);
			Assert.Null(error);
			string[] shape = { "{", "SHAPE-001:", "RGB-Color", "mean\t: 030-040-050", "s.d.\t: 020-020-020", "median\t: 030-040-050", "}" };
			Assert.Equal(shape, new ArraySegment<string>(Harness.Items(this.form, "listBoxColor"), 7, shape.Length));
			// The shape at the corner runs off the image and samples the one pixel inside it.
			string[] corner = { "{", "SHAPE-002:", "RGB-Color", "mean\t: 050-060-070", "s.d.\t: 000-000-000", "median\t: 050-060-070", "}" };
			Assert.Equal(corner, new ArraySegment<string>(Harness.Items(this.form, "listBoxColor"), 15, corner.Length));

			// One shape is left and it is listed as SHAPE-001, so removing one renumbers the rest
			// rather than leaving a gap.
			Harness.Mouse(this.form, MouseButtons.Right, 101, 101);
			string[] left = Harness.Items(this.form, "listBoxColor");
			Assert.Contains("SHAPE-001:", left);
			Assert.DoesNotContain("SHAPE-002:", left);

			Harness.Click(this.form, "ButtonDone3Click");
			string[] written = File.ReadAllLines(image + ".color.txt");
			Assert.Equal("Shape color measurement results for " + image, written[0]);
			// The colour file holds the title line, then the list as it stood after removal, from
			// index 4.
			Assert.Equal(left, new ArraySegment<string>(written, 4, left.Length));
		}

		[Fact]
		public void SetUnitSavesTheUnitAndSizesAreShownInIt()
		{
			this.form = Harness.Open(Harness.Image(this.dir, "first.bmp", 400, 300, Color.Gray));
			Harness.Click(this.form, "ButtonNewROIClick");

			Harness.WhileModal(() => Harness.Click(this.form, "MenuItemUnitClick"), shown =>
			{
				((TextBox)Harness.Get(shown, "textBoxUnitName")).Text = "mm";
				((NumericUpDown)Harness.Get(shown, "numericUpDownFactor")).Value = 0.5m;
				((NumericUpDown)Harness.Get(shown, "numericUpDownRuler")).Value = 20;
				((Button)Harness.Get(shown, "buttonOK")).PerformClick();
			});
			// OK stores the unit, ruler included.
			Assert.Equal(20, Reg.loadUnit().ruler);
			// Sizes scale by the factor, 100 × 0.5 = 50.00; the title shows 400 × 0.5 by 300 × 0.5
			// and 1 / 0.5 = 2.00 pixels per unit.
			Assert.Equal(new[] { "ROI-1 [50.00X50.00mm]" }, Harness.Items(this.form, "listBoxROIs"));
			this.form.Refresh();
			Assert.Contains("[200.00x150.00 mm] [2.00 pixels/mm]", this.form.Text);
		}

		[Fact]
		public void SettingsChangedInTheWindowComeBackOnTheNextStart()
		{
			string image = Harness.Image(this.dir, "first.bmp", 400, 300, Color.Gray);
			this.form = Harness.Open(image);
			Control<TextBox>("textBoxClass2").Text = "Debris";
			Control<TextBox>("textBoxClass2").ForeColor = Color.FromArgb(200, 10, 20);
			Control<ColorDialog>("colorDialog1").Color = Color.FromArgb(1, 2, 3);
			Control<ColorDialog>("colorDialog3").Color = Color.FromArgb(0, 0, 128);
			// Both options start on by default, so one click each turns them off.
			Harness.Click(this.form, "MenuItemScreenShotClick");
			Harness.Click(this.form, "MenuItemTabResetClick");
			// The window is closed and opened again, so the values below can only come from what
			// was stored.
			Harness.Close(this.form);

			this.form = Harness.Open(image);
			Assert.Equal("Debris", Control<TextBox>("textBoxClass2").Text);
			Assert.Equal(Color.FromArgb(200, 10, 20), Control<TextBox>("textBoxClass2").ForeColor);
			Assert.Equal(Color.FromArgb(1, 2, 3), Control<ColorDialog>("colorDialog1").Color);
			Assert.Equal(Color.FromArgb(0, 0, 128), Control<ColorDialog>("colorDialog3").Color);
			Assert.False(Control<MenuItem>("menuItemScreenShot").Checked);
			Assert.False(Control<MenuItem>("menuItemTabReset").Checked);
		}

		[Fact]
		public void AboutAndLicenseShowTheCopyrightAndCloseOnOk()
		{
			this.form = Harness.Open(Harness.Image(this.dir, "first.bmp", 400, 300, Color.Gray));
			foreach (string menu in new[] { "About", "License" })
			{
				string shown = "";
				DialogResult result = DialogResult.None;
				// The menu name picks the handler, MenuItemAboutClick or MenuItemLicenseClick.
				Harness.WhileModal(() => Harness.Click(this.form, "MenuItem" + menu + "Click"), window =>
				{
					shown = window.Text;
					foreach (System.Windows.Forms.Control part in window.Controls)
					{
						shown += "|" + part.Text;
					}
					((Button)window.AcceptButton).PerformClick();
					result = window.DialogResult;
				});
				Assert.StartsWith(menu + "|", shown);
				Assert.Contains("Copyright 2004/05 Sample Author", shown);
				Assert.Equal(DialogResult.OK, result);
			}
		}
	}
}
