using Xunit;

namespace PK_Tether.Tests
{
	public class ConnectionTests
	{
		[Fact]
		public void ConnectShowsModelLensAndStatus()
		{
			using (App app = App.Start())
			{
				Assert.Equal("Connected Pentax K-5 with", app.Text("labelCamera").Trim());
				Assert.Equal("PENTAX-F 50mm F1.4", app.Text("labelLens"));
				Assert.Equal("Program", app.Text("buttonExposureMode"));
				Assert.Equal("F: 5.6", app.Text("buttonAv"));
				Assert.Equal("1/125s", app.Text("buttonTv"));
				Assert.Equal("50mm", app.Text("labelFocalLength"));
			}
		}
	}
}
