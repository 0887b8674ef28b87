/*
 * Checks that each camera-settings button of the main window, once one of its drop-down items is
 * picked, changes the matching field of the camera status and shows the new value on the button.
 * Every test starts its own App, goes through an enabled button with Pick, then reads the status
 * through S and the button text through App.Text. Some steps open a drop-down with a click alone
 * to see which item is preselected from the current setting. Others check that a button stays
 * disabled until a mode that needs it is chosen.
 */
using System.Drawing;
using System.Windows.Forms;
using DslrControl;
using Xunit;

namespace PK_Tether.Tests
{
	public class CameraSettingsTests
	{
		/// <summary>
		/// Reads pk_tether.dslr.status again on every access, so each assertion sees the status as
		/// it stands after the Pick before it.
		/// </summary>
		static status_t S { get { return pk_tether.dslr.status; } }

		// A user can only open an enabled button's drop-down.
		static void Pick(App app, string button, string combo, string item)
		{
			// The message names the button, so a failure tells which control was still disabled
			// when the test reached it.
			Assert.True(app.Get<Control>(button).Enabled, button + " disabled");
			app.Pick(button, combo, item);
		}

		// Exposure mode, aperture, shutter speed, ISO auto with min and max, manual ISO, exposure compensation.
		[Fact]
		public void ExposureSettings()
		{
			using (App app = App.Start())
			{
				// The status field is checked as the raw value the test expects, and Trim drops
				// any spaces around the value shown on the button.
				Pick(app, "buttonEv", "comboBoxEv", "1.3");
				Assert.Equal(13, S.exposureCompensation.nom);
				Assert.Equal("1.3", app.Text("buttonEv").Trim());
				Pick(app, "buttonTv", "comboBoxTv", "1/250");
				Assert.Equal(250, S.shutterSpeed.denom);
				Assert.Equal("1/250s", app.Text("buttonTv"));
				Pick(app, "buttonIsoMode", "comboBoxIsoMode", "Auto");
				Pick(app, "buttonIsoMin", "comboBoxIsoMin", "200");
				// A click alone opens the drop-down without choosing anything, so SelectedItem
				// shows which ISO maximum is preselected before any pick.
				app.Click("buttonIsoMax");
				Assert.Equal("3200", app.Get<ComboBox>("comboBoxIsoMax").SelectedItem);
				Pick(app, "buttonIsoMax", "comboBoxIsoMax", "6400");
				// In auto mode the manual ISO reads 0, while the two limits hold the picked
				// values.
				Assert.Equal(new[] { 0, 200, 6400 }, new[] { S.isoManual, S.isoAutoMin, S.isoAutoMax });
				Assert.StartsWith("ISO-A ", app.Text("buttonIsoMode"));
				Assert.Equal("200 6400", app.Text("buttonIsoMin") + " " + app.Text("buttonIsoMax"));
				Pick(app, "buttonIsoMode", "comboBoxIsoMode", "Manual");
				// Once the mode is Manual, the same minimum drop-down sets the manual ISO instead
				// of the auto minimum.
				Pick(app, "buttonIsoMin", "comboBoxIsoMin", "800");
				Assert.Equal(800, S.isoManual);
				Assert.Equal("ISO Manual 800", app.Text("buttonIsoMode") + " " + app.Text("buttonIsoMin"));
				Pick(app, "buttonExposureMode", "comboBoxUserExposureMode", "Manual");
				Assert.Equal(8, S.exposureMode);
				Assert.Equal("Manual", app.Text("buttonExposureMode"));
				Pick(app, "buttonAv", "comboBoxAv", "8.0");
				// Comparing nom*10/denom with 80 checks f/8.0 whatever scale the fraction uses:
				// 8/1 and 80/10 both give 80 in integer arithmetic.
				Assert.Equal(80, S.aperture.nom * 10 / S.aperture.denom);
				Assert.Equal("F: 8.0", app.Text("buttonAv"));
			}
		}

		// Flash mode (its drop-down holds pictures) and flash compensation.
		[Fact]
		public void FlashSettings()
		{
			using (App app = App.Start())
			{
				app.Click("buttonFlashMode");
				// The flash drop-down holds pictures, not text, so the item is chosen by index and
				// Settle is called before the status is read. Index 2 is expected to give flash
				// mode 5 and to put picture 5 of flashModeImages on the button.
				app.Get<ComboBox>("comboBoxFlashMode").SelectedIndex = 2;
				app.Settle();
				Assert.Equal(5, S.flashMode);
				Assert.Same(app.Get<Image[]>("flashModeImages")[5], app.Get<Button>("buttonFlashMode").Image);
				Pick(app, "buttonFlashComp", "comboBoxFlashComp", "- 0.7");
				Assert.Equal(-179, S.flashCompensation);
				Assert.Equal("- 0.7", app.Text("buttonFlashComp").Trim());
			}
		}

		// White balance, colour temperature of a Kelvin mode, GM and BA adjustments.
		[Fact]
		public void WhiteBalanceSettings()
		{
			using (App app = App.Start())
			{
				// The colour-temperature button starts disabled and becomes usable after a Kelvin
				// mode such as Temp 1 is chosen.
				Assert.False(app.Get<Control>("buttonWbTemp").Enabled);
				Pick(app, "buttonWB", "comboBoxWB", "Temp 1");
				Assert.Equal(12, S.whiteBalance);
				Assert.Equal("Temp 1", app.Text("buttonWB"));
				app.Click("buttonWbTemp");
				// The temperature drop-down opens on 5500 before anything is picked.
				Assert.Equal("5500", app.Get<ComboBox>("comboBoxWbTemp").SelectedItem);
				Pick(app, "buttonWbTemp", "comboBoxWbTemp", "6500");
				Assert.Equal(6500, S.whiteBalanceTemp);
				Assert.Equal("6500", app.Text("buttonWbTemp"));
				Pick(app, "buttonWbGM", "comboBoxWbGM", "G2");
				Pick(app, "buttonWbBA", "comboBoxWbBA", "B3");
				Assert.Equal(new[] { 12, 9, 4 }, new[] { S.whiteBalance, S.whiteBalanceAdjGM, S.whiteBalanceAdjBA });
				Assert.Equal("G 2 B 3", app.Text("buttonWbGM") + " " + app.Text("buttonWbBA"));
			}
		}

		// Drive mode (here in the green mode's shorter list) and the camera's bracketing with count and value.
		[Fact]
		public void DriveAndBracketing()
		{
			using (App app = App.Start())
			{
				// Green mode offers a shorter drive list, and Timer 2s is picked from it. The mode
				// then goes back to Program before Bracketing is picked.
				Pick(app, "buttonExposureMode", "comboBoxUserExposureMode", "Green");
				Pick(app, "buttonDriveMode", "comboBoxDrive", "Timer 2s");
				Assert.Equal(3, S.driveMode);
				Assert.Equal("Timer 2s", app.Text("buttonDriveMode"));
				Pick(app, "buttonExposureMode", "comboBoxUserExposureMode", "Program");
				Pick(app, "buttonDriveMode", "comboBoxDrive", "Bracketing");
				Assert.Equal(1, S.bracketingMode);
				Assert.Equal("Bracketing", app.Text("buttonDriveMode"));
				app.Click("buttonBracketingCount");
				// Count and value drop-downs open on 3 and +/- 2.0 before they are changed.
				Assert.Equal("3", app.Get<ComboBox>("comboBoxBracketingCount").SelectedItem);
				Pick(app, "buttonBracketingCount", "comboBoxBracketingCount", "5");
				app.Click("buttonBracketingValue");
				Assert.Equal("+/- 2.0", app.Get<ComboBox>("comboBoxBracketingValue").SelectedItem);
				Pick(app, "buttonBracketingValue", "comboBoxBracketingValue", "+/- 0.7");
				Assert.Equal(new[] { 1, 5, 7 }, new[] { S.bracketingMode, S.bracketingCount, S.bracketingValue });
				Assert.Equal("5 +/- 0.7", app.Text("buttonBracketingCount") + " " + app.Text("buttonBracketingValue"));
			}
		}

		// Image format, raw format, JPEG resolution and JPEG quality.
		[Fact]
		public void ImageFormatSettings()
		{
			using (App app = App.Start())
			{
				// Raw format is disabled in the starting image format and is picked only after
				// RAW+ has been chosen.
				Assert.False(app.Get<Control>("buttonRawFormat").Enabled);
				Pick(app, "buttonImageFormat", "comboBoxImageFormat", "RAW+");
				Pick(app, "buttonRawFormat", "comboBoxRawFormat", "DNG");
				Pick(app, "buttonJpegResolution", "comboBoxJpegResolution", "10M");
				Pick(app, "buttonJpegQuality", "comboBoxJpegQuality", "* *");
				Assert.Equal(new[] { 2, 1, 1, 1 }, new[] { S.imageFormat, S.rawFormat, S.jpegResolution, S.jpegQuality });
				Assert.Equal("RAW+ DNG 10M * *", app.Text("buttonImageFormat") + " " + app.Text("buttonRawFormat") + " "
					+ app.Text("buttonJpegResolution") + " " + app.Text("buttonJpegQuality"));
			}
		}
	}
}
