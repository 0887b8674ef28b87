/*
 * Starts the program with a given settings.cfg or autostart.cfg text and checks how it is read:
 * versions 6 and 7, a missing or unreadable file, autostart values applied at connect, and the
 * naming of saved photos. Each test compares the window's controls, the SavingForm answers and the
 * messages in App.Messages with what the file held. Values is the shared body of a settings file
 * after its version line. Version 7 adds a language line before that body and one more value after
 * it.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace PK_Tether.Tests
{
	public class SettingsTests
	{
		const string Values = "True\n$DIR\nOLD\nFalse\nFalse\nTrue\nFalse\nTrue\n7\nTrue\n3\n9\nFalse\nTrue\nFalse\nNormal\n1000\n900\nFalse\nFalse\nTrue\nTrue\nFalse\nTrue\nFalse";

		[Theory] // settings.cfg versions 6 (no language, no histogram) and 7
		[InlineData("6\n" + Values)]
		[InlineData("7\nen\n" + Values + "\nTrue")]
		public void Versions6And7AreRead(string cfg)
		{
			using (App app = App.Start(cfg))
			{
				Assert.Empty(app.Messages);
				SavingForm saving = app.Get<SavingForm>("savingForm");
				// The base name OLD comes back inside app.Dir.
				Assert.Equal(Path.Combine(app.Dir, "OLD"), saving.getFilenameBase());
				Assert.False(saving.isAddNumberChecked());
				Assert.True(app.Get<CheckBox>("checkBoxAfForShutter").Checked && app.Get<CheckBox>("checkBoxAutosave").Checked);
				// read as True, then cleared on purpose
				Assert.False(app.Get<CheckBox>("checkBoxPeriodicShootingEnable").Checked);
				Assert.Equal("7 True 3 9", app.Text("textBoxPeriodicShootingPeriod") + " " + app.Get<CheckBox>("checkBoxPeriodicShootingLimitEnable").Checked
					+ " " + app.Text("textBoxPeriodicShootingLimit") + " " + app.Text("textBoxBulbTimeout"));
				Assert.True(app.Get<RadioButton>("radioButtonShuttterButtonModeStartStop").Checked);
				Assert.Equal(new Size(1000, 900), app.Form.Size);
				Assert.False(app.Get<Control>("groupBoxCurrentSettings").Visible);
				Assert.True(app.Get<ToolStripMenuItem>("resetZoomWithNewPhotoToolStripMenuItem").Checked);
				// Only the version 7 text carries the histogram value, so only then is the box
				// expected to be checked.
				Assert.Equal(cfg[0] == '7', app.Get<CheckBox>("checkBoxHistogram").Checked);
			}
		}

		[Theory] // missing, unknown version, unreadable value: message and defaults
		[InlineData(null, "Configuration file not found.")]
		[InlineData("5\nen\nTrue", "Old version settings.cfg")]
		[InlineData("7\nen\nyes\n$DIR\nOLD", "Old version settings.cfg")]
		public void MissingOrBrokenFileShowsMessageAndUsesDefaults(string cfg, string message)
		{
			using (App app = App.Start(cfg))
			{
				// Assert.Single requires exactly one message, and StartsWith allows text after the
				// expected start. In the third case "yes" stands where True or False is read, and
				// the old-version message follows.
				Assert.StartsWith(message, Assert.Single(app.Messages));
				string name = app.Get<SavingForm>("savingForm").getFilenameBase();
				// Without a file the base name stays a bare IMG. With an unusable file it is
				// expected inside the program's own folder.
				Assert.Equal(cfg == null ? "IMG" : Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "IMG"), name);
				Assert.False(app.Get<CheckBox>("checkBoxAfForShutter").Checked || app.Get<CheckBox>("checkBoxAutosave").Checked);
				Assert.True(app.Get<Control>("groupBoxCurrentSettings").Visible && app.Get<Control>("groupBoxPhotoBrowser").Visible);
			}
		}

		[Fact] // autostart.cfg: check boxes, text boxes and the values applied at connect; saved back alike
		public void AutostartFileIsRead()
		{
			// Thirteen lines. The first six are checked against the controls, the aperture, Tv and
			// ISO values must be applied at connect, and saving must write the same text back.
			const string cfg = "True\nFalse\n3\nTrue\n4\n6\n80\n10\n1\n250\n400\n100\n1600";
			using (App app = App.Start(autostart: cfg))
			{
				Assert.True(app.Get<CheckBox>("checkBoxAutostartEnable").Checked && app.Get<CheckBox>("checkBoxPeriodicShootingLimitEnable").Checked);
				Assert.False(app.Get<CheckBox>("checkBoxPeriodicShootingEnable").Checked);
				Assert.Equal("3 4 6", app.Text("textBoxPeriodicShootingPeriod") + " " + app.Text("textBoxPeriodicShootingLimit") + " " + app.Text("textBoxBulbTimeout"));
				Assert.True(app.Get<RadioButton>("radioButtonShuttterButtonModeTimer").Checked);
				// Autostart takes one photo once the camera is connected.
				Assert.True(app.WaitFor(() => app.Photos == 1));
				Assert.Equal("F: 8.0", app.Text("buttonAv"));
				Assert.Equal("1/250s", app.Text("buttonTv"));
				Assert.Equal("400 100 1600", pk_tether.dslr.status.isoManual + " " + pk_tether.dslr.status.isoAutoMin + " " + pk_tether.dslr.status.isoAutoMax);
				app.Click("buttonAutostartSaveSettings");
				// The file is read from the working directory and must equal the input after
				// trimming.
				Assert.Equal(cfg, File.ReadAllText("autostart.cfg").Trim());
			}
			// A malformed file still lets the program start and connect.
			using (App app = App.Start(autostart: "False\nsometimes"))
				Assert.Equal(0, app.Photos);
		}

		[Fact] // getFilename: 4-digit counter, skips existing files (JPEG and RAW+JPEG), PC date without EXIF date
		public void NumberedNamesSkipExistingFiles()
		{
			using (App app = App.Start(App.Settings(autosave: true)))
			{
				// An existing IMG0000.jpg makes the counter move on to IMG0001.
				File.WriteAllText("IMG0000.jpg", "x");
				app.Shutter();
				Assert.True(app.WaitFor(() => File.Exists("IMG0001.jpg") && app.Photos == 0));
				app.Pick("buttonImageFormat", "comboBoxImageFormat", "RAW+");
				// In RAW+ both the .jpg and the .pef name must be free, so an existing IMG0002.jpg
				// pushes the pair to IMG0003, and the old file keeps its content.
				File.WriteAllText("IMG0002.jpg", "x");
				app.Shutter();
				Assert.True(app.WaitFor(() => File.Exists("IMG0003.pef") && File.Exists("IMG0003.jpg") && app.Photos == 0));
				Assert.Equal("x", File.ReadAllText("IMG0002.jpg"));
				WindowTests.SetSaving(app, app.Dir, "IMG", true, true, false);
				object[] args = { "", 5 };
				// getFilename is called through reflection with an empty name and 5. The name is
				// read back from args[0] and must put the PC date, time and a three-digit part
				// after the counter IMG0004.
				Assert.True((bool)app.Call("getFilename", args));
				Assert.Matches(@"IMG0004\d{8}_\d{6}_\d{3}$", (string)args[0]);
			}
		}

		[Fact] // getFilename without numbering: an existing file is kept, MsgFilenameSaveError
		public void ExistingNameWithoutNumberingIsRefused()
		{
			// Changing IMG\nTrue to IMG\nFalse turns off the value after the base name in the
			// settings text, which switches numbering off.
			using (App app = App.Start(App.Settings().Replace("IMG\nTrue", "IMG\nFalse")))
			{
				File.WriteAllText("IMG.jpg", "x");
				app.Shutter();
				Assert.True(app.WaitFor(() => app.Photos == 1));
				app.Click("buttonSavePhoto");
				// The save is refused with one message, the old file keeps its content, and the
				// photo stays in the browser.
				Assert.StartsWith("The photo was not saved", Assert.Single(app.Messages));
				app.Settle();
				Assert.Equal("x", File.ReadAllText("IMG.jpg"));
				Assert.Equal(1, app.Photos);
			}
		}
	}
}
