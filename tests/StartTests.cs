using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace TheCounter.Tests
{
	public class StartTests
	{
		public StartTests()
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
	}
}
