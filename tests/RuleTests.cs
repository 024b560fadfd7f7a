/*
 * Checks the rules the window's jobs rest on: Utilities' clamping, fitting and title text, Reg's
 * defaults and round trips, and, through a live window, how markers count in overlapping regions
 * and which statistics measuring reports. Each test clears stored settings first, so Reg gives its
 * defaults unless the test saves its own.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace TheCounter.Tests
{
	/// <summary>The rules the jobs rest on.</summary>
	public class RuleTests
	{
		public RuleTests()
		{
			Harness.ClearSettings();
		}

		[Fact]
		public void UtilitiesKeepRectanglesInsideFitImagesAndTitleThem()
		{
			Reg.saveUnit("um", 0.1m, 10);
			using (Bitmap image = new Bitmap(200, 100))
			{
				// Size is kept and the rectangle is pushed left until its right edge is at 200 − 2
				// = 198; a rectangle too big is cut to 198 by 98 at the origin, two pixels inside
				// the image.
				Assert.Equal(new Rectangle(98, 10, 100, 20), Utilities.checkBounds(image, new Rectangle(150, 10, 100, 20)));
				Assert.Equal(new Rectangle(0, 0, 198, 98), Utilities.checkBounds(image, new Rectangle(-5, -5, 300, 300)));
				// A factor of 0.1 makes 200 by 100 pixels 20.00 by 10.00 um and gives 1 / 0.1 =
				// 10.00 pixels per unit; the ruler does not appear.
				Assert.Equal("TheCounter: a.bmp [0.50X] [20.00x10.00 um] [10.00 pixels/um]", Utilities.showAttrib(0.5f, image, "a.bmp"));
			}
			// The tighter side governs, 400/800 in the first case and 400/400 in the second, and
			// each result sits a little under that exact ratio.
			Assert.Equal(0.498f, Utilities.fitImage(new Size(800, 600), new Size(400, 400)), 3);
			Assert.Equal(0.998f, Utilities.fitImage(new Size(300, 400), new Size(400, 400)), 3);
		}

		[Fact]
		public void RegGivesDefaultsWhenNothingIsStored()
		{
			Color white = Color.FromArgb(255, 255, 255);
			Assert.Equal(new Rectangle(0, 0, 100, 100), Reg.loadDefROI());
			Assert.Equal(white, Reg.loadROIColor());
			Assert.Equal(white, Reg.loadLabelColor());
			Reg.unit unit = Reg.loadUnit();
			Assert.Equal("Pixels", unit.name);
			Assert.Equal(1.0, unit.factor);
			Assert.Equal(10, unit.ruler);
			Reg.particleClass[] classes = Reg.loadClasses();
			Assert.Equal(6, classes.Length);
			Assert.Equal("Class5", classes[5].name);
			Assert.Equal(white, classes[5].color);
			Assert.Equal(new[] { 8, 127 }, Reg.loadLabelProps());
			Assert.Equal(new[] { 0, 16, 16 }, Reg.loadShape());
			Assert.True(Reg.loadTakeScreen());
			Assert.True(Reg.loadTabReset());
			Assert.Equal("TheCounter", Reg.loadHelp());
		}

		[Fact]
		public void FrameColourComesBackAsSaved()
		{
			Reg.saveLabelColor(Color.FromArgb(0, 0, 128));
			Assert.Equal(Color.FromArgb(0, 0, 128), Reg.loadLabelColor());
		}

		/// <summary>
		/// Two regions are made, and one is moved to (90,90) while the other stays at the origin.
		/// </summary>
		[Fact]
		public void AMarkerCountsInEachRegionItTouches()
		{
			MainForm form = Harness.Open(Harness.Image(Harness.Folder(), "first.bmp", 400, 300, Color.Gray));
			try
			{
				Harness.Click(form, "MenuItemRealClick");
				Harness.Click(form, "ButtonNewROIClick");
				Harness.Click(form, "ButtonNewROIClick");
				Harness.Mouse(form, MouseButtons.Right, 90, 90);
				((TabControl)Harness.Get(form, "tabControl1")).SelectedIndex = 1;
				Harness.Mouse(form, MouseButtons.Left, 10, 10);
				// The marker at (85,85) lies outside the region starting at (90,90), yet both
				// regions count it: a marker counts where it touches, and the total still counts
				// it once, giving 3.
				Harness.Mouse(form, MouseButtons.Left, 85, 85);
				Harness.Mouse(form, MouseButtons.Left, 150, 150);

				Assert.Equal(new[] { "Total:", "0003\tClass0", "", "ROI-1:", "0002\tClass0", "", "ROI-2:", "0002\tClass0", "" },
					Harness.Items(form, "listBoxCount"));
			}
			finally
			{
				Harness.Close(form);
			}
		}

		[Fact]
		public void MeasuringGivesMediansMeansAndPopulationDeviations()
		{
			MainForm form = Harness.Open(Harness.Stripes(Harness.Folder(), "stripes.bmp"));
			try
			{
				Harness.Click(form, "MenuItemRealClick");
				((TabControl)Harness.Get(form, "tabControl1")).SelectedIndex = 2;

				// 5 x 1 pixels, three of (50,60,70) and two of (10,20,30): an odd count.
				Harness.Outline(form, 10, 10, 15, 10, 15, 11, 10, 11);
				// Mean of 3 × 50 and 2 × 10 is 34; deviations 16 and −24 give (3 × 256 + 2 × 576)
				// / 5 = 384, whose root 19.6 shows as 019, where dividing by 4 would give 021; the
				// odd count makes the middle value, 50, the median.
				string[] items = Harness.Items(form, "listBoxMeasure");
				Assert.Equal(new[] { "Area\t: 5.00 Pixels^2", "Perimeter\t: 12.00 Pixels", "", "RGB-Color",
					"mean\t: 034-044-054", "s.d.\t: 019-019-019", "median\t: 050-060-070" }, new ArraySegment<string>(items, 19, 7));

				// A 20 by 20 square joins the 5 by 1 strip: areas 5 and 400 give mean and median
				// 202.50 and s.d. 197.50, perimeters 12 and 80 give 46.00 and 34.00, and the mean
				// colours 34 and 30 give 32.
				Harness.Outline(form, 10, 40, 30, 40, 30, 60, 10, 60);
				items = Harness.Items(form, "listBoxMeasure");
				Assert.Equal(new[] { " 032-042-052", "(mean of the mean)", "", "Area", "mean\t:202.50", "s.d.\t:197.50", "median\t:202.50", "",
					"Perimeter", "mean\t:46.00", "s.d.\t:34.00", "median\t:46.00" }, new ArraySegment<string>(items, 3, 12));

				// Areas 5, 400 and 900 give mean 435.00 and median 400.00, and their population
				// s.d. is the root of 402350 / 3, 366.22.
				Harness.Outline(form, 10, 100, 40, 100, 40, 130, 10, 130);
				items = Harness.Items(form, "listBoxMeasure");
				Assert.Equal(new[] { "mean\t:435.00", "s.d.\t:366.22", "median\t:400.00", "",
					"Perimeter", "mean\t:70.67", "s.d.\t:44.58", "median\t:80.00" }, new ArraySegment<string>(items, 7, 8));

				// Two points only: the right click goes on with the outline instead of measuring.
				Harness.Outline(form, 100, 100, 150, 100);
				Assert.Equal(items, Harness.Items(form, "listBoxMeasure"));
				Assert.False((bool)Harness.Get(form, "closed"));
			}
			finally
			{
				Harness.Close(form);
			}
		}
	}
}
