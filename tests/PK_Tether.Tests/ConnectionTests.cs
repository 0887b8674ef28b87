/*
 * Connects to the camera through App.Start and checks what the main window shows from the first
 * status: model, lens, exposure values, settings buttons, and the flash, AF-point and AE pictures.
 * It then sets a private field on the Dslr object's transport through reflection and waits for the
 * white-balance button to follow that change. Last, it disconnects, sends a status with a zero
 * focal-length denominator through NewStatusFullReceived, and checks the focal-length label and
 * the status semaphore.
 */
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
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
				// ISO, EV and flash compensation are joined without separators, so the spaces
				// expected there come from the buttons' own text.
				Assert.Equal("ISO Manual 200   0.0   0.0", app.Text("buttonIsoMode") + " " + app.Text("buttonIsoMin") + app.Text("buttonEv") + app.Text("buttonFlashComp"));
				Assert.Equal("AWB Single JPEG 16M * * * * PEF AF.S", string.Join(" ", new[] { "buttonWB", "buttonDriveMode", "buttonImageFormat",
					"buttonJpegResolution", "buttonJpegQuality", "buttonRawFormat", "labelFocusMode" }.Select(app.Text)));
				Assert.Same(app.Get<Image[]>("flashModeImages")[0], app.Get<Button>("buttonFlashMode").Image);
				Assert.True(app.Get<Label>("labelAFPoint").Image != null && app.Get<Label>("labelAEMode").Image != null);
				// A change made on the camera shows up.
				object camera = typeof(DslrControl.Dslr).GetField("transport", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(pk_tether.dslr);
				camera.GetType().GetField("whiteBalance", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(camera, 3);
				// WaitFor polls, because the new value reaches the window only with a later status
				// update.
				Assert.True(app.WaitFor(() => app.Text("buttonWB") == "Cloudy"));
				// A lens without focal data (denominator 0) leaves the label empty and the status free.
				app.Click("buttonDisconnect");
				Assert.True(app.WaitFor(() => app.Text("buttonDisconnect") == "Connect"));
				pk_tether.dslr.status.focalLength.denom = 0;
				app.Call("NewStatusFullReceived");
				app.Settle();
				Assert.Equal("", app.Text("labelFocalLength"));
				// WaitOne(0) returns at once and is true only when the semaphore can be taken. The
				// Release right after gives back the count this check took, so later code is not
				// blocked.
				Assert.True(pk_tether.dslr.statusSemaphore.WaitOne(0));
				pk_tether.dslr.statusSemaphore.Release();
			}
		}
	}
}
