using System.Drawing;
using Xunit;

namespace TheCounter.Tests
{
	public class RuleTests
	{
		public RuleTests()
		{
			Harness.ClearSettings();
		}

		[Fact]
		public void FrameColourComesBackAsSaved()
		{
			Reg.saveLabelColor(Color.FromArgb(0, 0, 128));
			Assert.Equal(Color.FromArgb(0, 0, 128), Reg.loadLabelColor());
		}
	}
}
