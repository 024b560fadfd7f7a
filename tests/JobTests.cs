using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace TheCounter.Tests
{
	public class JobTests
	{
		public JobTests()
		{
			Harness.ClearSettings();
		}

		[Fact]
		public void OpensTheChosenImageAndShowsItsSizeInTheTitle()
		{
			string file = Harness.Image(Harness.Folder(), "first.bmp", 400, 300, Color.Gray);
			MainForm form = Harness.Open(file);
			try
			{
				Assert.StartsWith("TheCounter: ", form.Text);
				Assert.Contains("first.bmp [", form.Text);
				Assert.Contains("X] [400.00x300.00 Pixels] [1.00 pixels/Pixels]", form.Text);
				Assert.Equal(new Size(400, 300), ((PictureBox)Harness.Get(form, "pictureBox1")).Image.Size);
			}
			finally
			{
				Harness.Close(form);
			}
		}

		[Fact]
		public void RegionsOfInterestAreAddedMovedResizedDrawnAndRemoved()
		{
			MainForm form = Harness.Open(Harness.Image(Harness.Folder(), "first.bmp", 400, 300, Color.Gray));
			try
			{
				ArrayList regions = (ArrayList)Harness.Get(form, "rOIs");
				Harness.Click(form, "MenuItemRealClick");
				Harness.Click(form, "ButtonNewROIClick");
				Assert.Equal(new[] { "ROI-1 [100.00X100.00Pixels]" }, Harness.Items(form, "listBoxROIs"));
				Harness.Call(form, "MainFormKeyPress", form, new KeyPressEventArgs('*'));
				Harness.Call(form, "MainFormKeyPress", form, new KeyPressEventArgs('3'));
				Assert.Equal(new Rectangle(1, 1, 101, 100), ((MainForm.regionOfInterest)regions[0]).rect);
				Assert.Equal(new[] { "ROI-1 [101.00X100.00Pixels]" }, Harness.Items(form, "listBoxROIs"));
				Harness.Mouse(form, MouseButtons.Right, 50, 60);
				Assert.Equal(new Rectangle(50, 60, 101, 100), ((MainForm.regionOfInterest)regions[0]).rect);

				Harness.Drag(form, MouseButtons.Left, 300, 250, 200, 150);
				Assert.Equal(new Rectangle(200, 150, 100, 100), ((MainForm.regionOfInterest)regions[0]).rect);
				Harness.Drag(form, MouseButtons.Left, 10, 20, 40, 60);
				Assert.Equal(new Rectangle(10, 20, 30, 40), ((MainForm.regionOfInterest)regions[0]).rect);

				Harness.Click(form, "ButtonRemoveROIClick");
				Assert.Empty(Harness.Items(form, "listBoxROIs"));
			}
			finally
			{
				Harness.Close(form);
			}
		}

		[Fact]
		public void CountsMarkersPerClassAndRegionAndWritesThemOnDone()
		{
			string dir = Harness.Folder();
			string first = Harness.Image(dir, "first.bmp", 400, 300, Color.Gray);
			MainForm form = Harness.Open(first, Harness.Image(dir, "second.bmp", 400, 300, Color.Gray));
			try
			{
				Harness.Click(form, "MenuItemRealClick");
				Harness.Click(form, "ButtonNewROIClick");
				((TabControl)Harness.Get(form, "tabControl1")).SelectedIndex = 1;
				Harness.Mouse(form, MouseButtons.Left, 50, 50);
				((RadioButton)Harness.Get(form, "radioButtonClass3")).Checked = true;
				Harness.Mouse(form, MouseButtons.Left, 200, 200);
				Harness.Mouse(form, MouseButtons.Left, 300, 250);
				Harness.Mouse(form, MouseButtons.Right, 300, 250);
				string[] results = { "Total:", "0001\tClass0", "0001\tClass2", "", "ROI-1:", "0001\tClass0", "0000\tClass2", "" };
				Assert.Equal(results, Harness.Items(form, "listBoxCount"));

				Harness.Click(form, "ButtonDoneClick");
				string[] written = File.ReadAllLines(first + ".count.txt");
				Assert.Equal("Particle counting results for " + first, written[0]);
				Assert.Equal(results, new System.ArraySegment<string>(written, 4, results.Length));
				Assert.True(File.Exists(first + ".count.bmp"));
				Assert.Contains("second.bmp [", form.Text);
				Assert.Empty(Harness.Items(form, "listBoxCount"));
			}
			finally
			{
				Harness.Close(form);
			}
		}
	}
}
