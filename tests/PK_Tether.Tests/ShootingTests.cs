/*
 * Covers releasing the shutter in many ways: the Shutter button, the space key, AF, continuous
 * drive, bulb in three button modes, periodic series, software bracketing, autostart at connect
 * and a TCP command, along with the checks that refuse a release. Shots adds helpers on App that
 * the other test classes use as well. Raise calls a protected Control event method, Press sends a
 * mouse down or up to the shutter button, Wait pauses, R reads resource strings, Thumbs lists
 * thumbnails, and Shoot releases and returns the single new thumbnail. Captions and messages are
 * compared with resource strings through R rather than with fixed text.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using Xunit;

namespace PK_Tether.Tests
{
	static class Shots
	{
		public static void Raise(object control, string method, EventArgs e)
		{
			// Calling OnClick, OnPaint or a mouse method directly raises the event as real input
			// would, with no focus or pointer needed. The lookup is on Control, but Invoke still
			// runs any override of the actual control.
			typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
		}

		public static void Press(this App app, bool down)
		{
			// The left button at (5,5) falls inside the button. Down and up are separate calls so
			// a test can hold the shutter for a while.
			Raise(app.Get<Button>("buttonShutter"), down ? "OnMouseDown" : "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
		}

		public static void Wait(this App app, int ms)
		{
			// A condition that never holds makes WaitFor use up the whole ms.
			app.WaitFor(() => false, ms);
		}

		public static string R(this App app, string key)
		{
			return app.Get<ResourceManager>("resources").GetString(key);
		}

		public static myPictureBox[] Thumbs(this App app)
		{
			// Order follows the browser panel, and the cast requires every child to be a
			// myPictureBox.
			return app.Get<FlowLayoutPanel>("flowLayoutPanelPictureBrowser").Controls.Cast<myPictureBox>().ToArray();
		}

		/// <summary>Releases (the Shutter button by default) and returns the one new thumbnail.</summary>
		public static myPictureBox Shoot(this App app, Action release = null)
		{
			// Shoot fails unless exactly one thumbnail was added. Settle before the count check
			// lets a late extra photo show up, and the new thumbnail is taken as the last one in
			// the panel.
			int n = app.Photos;
			(release ?? app.Shutter)();
			Assert.True(app.WaitFor(() => app.Photos > n), "no new picture");
			app.Settle();
			Assert.Equal(n + 1, app.Photos);
			return app.Thumbs().Last();
		}
	}

	public class ShootingTests
	{
		[Fact]
		public void ShutterSpaceAfAndGreenButton()
		{
			// debug: true fills listBoxDebug, where the shutter commands are checked below.
			using (App app = App.Start(App.Settings(debug: true)))
			{
				myPictureBox p = app.Shoot();
				Assert.Equal("F:5.6 : 1/125s", p.expParams);
				Assert.Same(p.Image, app.Get<PictureBox>("pictureBoxPhoto").Image);
				app.Shoot(() =>
				{
					// Space pressed and released on the form works as the shutter button.
					Shots.Raise(app.Form, "OnKeyDown", new KeyEventArgs(Keys.Space));
					Shots.Raise(app.Form, "OnKeyUp", new KeyEventArgs(Keys.Space));
				});
				app.Get<CheckBox>("checkBoxAfForShutter").Checked = true;
				app.Shoot();
				app.Click("buttonAf");
				app.Settle();
				// The AF button only focuses, so the count stays at the three photos taken.
				Assert.Equal(3, app.Photos);
				string[] log = app.Get<ListBox>("listBoxDebug").Items.Cast<string>().ToArray();
				// The debug log shows which shutter command each release sent.
				Assert.Contains(log, l => l.EndsWith("shutterButton focuseAndShutter"));
				Assert.Contains(log, l => l.EndsWith("shutterButton focuseOnly"));

				app.Pick("buttonAv", "comboBoxAv", "8.0");
				Assert.Equal("F: 8.0", app.Text("buttonAv"));
				app.Pick("buttonTv", "comboBoxTv", "1/500");
				Assert.Equal("F:8.0 : 1/500s", app.Shoot().expParams);
				app.Click("buttonGreen");
				app.Settle();
				// The green button resets exposure: the aperture goes back to 5.6 and ISO to auto.
				Assert.Equal("F: 5.6", app.Text("buttonAv"));
				Assert.StartsWith("ISO-A", app.Text("buttonIsoMode"));
			}
		}

		[Fact]
		public void ContinuousAndBulb()
		{
			using (App app = App.Start())
			{
				foreach (string drive in new[] { "Cont. Hi", "Cont. Lo", "Cont. remote" })
				{
					app.Pick("buttonDriveMode", "comboBoxDrive", drive);
					app.Press(true);
					// A one-second hold is expected to give at least three frames in each
					// continuous mode. All photos are deleted before the next mode.
					app.Wait(1000);
					app.Press(false);
					app.Settle();
					Assert.True(app.Photos >= 3, drive);
					app.Click("buttonDeleteAll");
					app.Settle();
				}
				app.Pick("buttonDriveMode", "comboBoxDrive", "Single");

				// Captions come from resources, so the assertions follow the program's own text.
				string shutter = app.R("StringShutter"), stop = app.R("StringShutterStopBulb");
				app.Pick("buttonExposureMode", "comboBoxUserExposureMode", "Bulb");
				myPictureBox p = app.Shoot(() =>
				{
					app.Press(true);
					// While the button is held in Bulb, it shows the stop caption.
					Assert.Equal(stop, app.Text("buttonShutter"));
					app.Wait(1200);
					app.Press(false);
				});
				// A hold of about 1.2 s is expected to be recorded as 1/1s.
				Assert.Equal("F:5.6 : 1/1s", p.expParams);
				Assert.Equal(shutter, app.Text("buttonShutter"));

				app.Get<RadioButton>("radioButtonShuttterButtonModeStartStop").Checked = true;
				p = app.Shoot(() =>
				{
					// In start/stop mode one click opens the shutter and a second one closes it.
					// After 2 s no new photo exists yet, and the exposure is recorded as 2/1s.
					app.Shutter();
					app.Wait(2000);
					Assert.Equal(1, app.Photos);
					Assert.Equal(stop, app.Text("buttonShutter"));
					app.Shutter();
				});
				Assert.Equal("F:5.6 : 2/1s", p.expParams);
				Assert.Equal(shutter, app.Text("buttonShutter"));

				app.Get<TextBox>("textBoxBulbTimeout").Text = "2";
				app.Get<RadioButton>("radioButtonShuttterButtonModeTimer").Checked = true;
				Label countdown = app.Get<Label>("labelShutterTimeout2");
				// Timer mode closes by itself after the 2 s set in textBoxBulbTimeout, with the
				// label counting down from 2s to 1s.
				p = app.Shoot(() =>
				{
					app.Shutter();
					Assert.True(countdown.Visible);
					Assert.Equal(app.R("StringShutterCloseTime") + "2s", countdown.Text);
					Assert.True(app.WaitFor(() => countdown.Text.EndsWith(" 1s")));
				});
				Assert.Equal("F:5.6 : 2/1s", p.expParams);
				Assert.False(countdown.Visible);
				Assert.Equal(shutter, app.Text("buttonShutter"));
			}
		}

		[Fact]
		public void PeriodicShootingStopsAtItsLimit()
		{
			using (App app = App.Start())
			{
				// Sets a period of 1 s with a limit of 2 photos.
				app.Get<CheckBox>("checkBoxPeriodicShootingEnable").Checked = true;
				app.Get<TextBox>("textBoxPeriodicShootingPeriod").Text = "1";
				app.Get<CheckBox>("checkBoxPeriodicShootingLimitEnable").Checked = true;
				app.Get<TextBox>("textBoxPeriodicShootingLimit").Text = "2";
				Label countdown = app.Get<Label>("labelShutterTimeout1");
				app.Shutter();
				Assert.Equal(app.R("StringShutterStopPeriodic"), app.Text("buttonShutter"));
				Assert.True(countdown.Visible);
				Assert.Equal(app.R("StringShutterOpenTime") + "1s", countdown.Text);
				// The series ends by itself after two photos, and the caption returns to the plain
				// shutter text.
				Assert.True(app.WaitFor(() => app.Photos == 2 && app.Text("buttonShutter") == app.R("StringShutter")));
				// Waiting a further 1.5 s, longer than the period, shows that no third photo
				// follows.
				app.Wait(1500);
				Assert.Equal(2, app.Photos);
				Assert.False(countdown.Visible);
				Assert.Equal(app.R("StringPhotoCount") + "2", app.Text("labelPeriodicShoutingCount"));
			}
		}

		[Fact]
		public void SoftwareBracketingTakesATvSeriesInM()
		{
			using (App app = App.Start())
			{
				app.Pick("buttonExposureMode", "comboBoxUserExposureMode", "Manual");
				app.Get<CheckBox>("checkBoxSoftwareBracketingEnable").Checked = true;
				app.Shutter();
				Assert.True(app.WaitFor(() => app.Photos == 3));
				app.Settle();
				// In M three shots are expected around the set 1/125s, one step each side, and Tv
				// is restored afterwards.
				Assert.Equal(new[] { "F:5.6 : 1/100s", "F:5.6 : 1/125s", "F:5.6 : 1/160s" }, app.Thumbs().Select(t => t.expParams));
				Assert.Equal("1/125s", app.Text("buttonTv"));
				Assert.Empty(app.Messages);

				// A new step or count stops a running series, as every other series setting does.
				app.Get<CheckBox>("checkBoxPeriodicShootingEnable").Checked = true;
				// A 60 s period keeps the series running while a combo is changed.
				app.Get<TextBox>("textBoxPeriodicShootingPeriod").Text = "60";
				foreach (string combo in new[] { "comboBoxSoftwareBracketingStep", "comboBoxSoftwareBracketingCount" })
				{
					app.Shutter();
					Assert.Equal(app.R("StringShutterStopPeriodic"), app.Text("buttonShutter"));
					app.Get<ComboBox>(combo).SelectedIndex = 1;
					Assert.Equal(app.R("StringShutter"), app.Text("buttonShutter"));
					// Index 0 is restored so the next round starts from the same settings.
					app.Get<ComboBox>(combo).SelectedIndex = 0;
				}
			}
		}

		[Fact]
		public void AutostartSavesAndAppliesAtConnect()
		{
			string saved;
			using (App app = App.Start())
			{
				app.Pick("buttonAv", "comboBoxAv", "8.0");
				app.Pick("buttonTv", "comboBoxTv", "1/250");
				app.Pick("buttonIsoMin", "comboBoxIsoMin", "400");
				app.Get<CheckBox>("checkBoxAutostartEnable").Checked = true;
				app.Get<CheckBox>("checkBoxPeriodicShootingEnable").Checked = true;
				app.Get<TextBox>("textBoxPeriodicShootingPeriod").Text = "60";
				app.Click("buttonAutostartSaveSettings");
				saved = File.ReadAllText("autostart.cfg").Trim();
				// The saved file holds the check boxes, the period and the picked aperture, Tv and
				// ISO values, one per line.
				Assert.Equal(new[] { "True", "True", "60", "False", "5", "5", "80", "10", "1", "250", "400", "100", "3200" },
					saved.Split('\n').Select(l => l.Trim()));
			}
			// Starting again with that text applies the values at connect and takes one photo.
			using (App app = App.Start(autostart: saved))
			{
				Assert.True(app.WaitFor(() => app.Photos == 1));
				app.Settle();
				Assert.Equal("F:8.0 : 1/250s", app.Thumbs()[0].expParams);
				Assert.Equal(400, pk_tether.dslr.status.isoManual);
				Assert.Equal("F: 8.0", app.Text("buttonAv"));
				Assert.Equal("1/250s", app.Text("buttonTv"));
			}
		}

		[Fact]
		public void TcpServerReleasesTheShutter()
		{
			using (App app = App.Start())
			{
				app.Click("enableTCPServerToolStripMenuItem");
				// ReceiveTimeout limits the ReadLine below to five seconds instead of letting it
				// wait for ever.
				using (TcpClient client = new TcpClient("127.0.0.1", TCPServer.port))
				{
					client.ReceiveTimeout = 5000;
					// AutoFlush sends the command line at once.
					new StreamWriter(client.GetStream()) { AutoFlush = true }.WriteLine("release");
					Assert.Equal("OK", new StreamReader(client.GetStream()).ReadLine());
				}
				Assert.True(app.WaitFor(() => app.Photos == 1));
				app.Click("enableTCPServerToolStripMenuItem");
				// Clicking the same menu item again is expected to close the listener, so a new
				// connection is refused.
				Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", TCPServer.port));
			}
		}

		[Fact] // periodic and bulb argument checks
		public void WrongPeriodicSettingsAreRefused()
		{
			using (App app = App.Start())
			{
				string wrong = app.R("StringWrongPeriodicShooting");
				app.Get<CheckBox>("checkBoxPeriodicShootingEnable").Checked = true;
				app.Get<TextBox>("textBoxPeriodicShootingPeriod").Text = "0";
				// Three attempts are refused in turn: a period of 0, then a period of 1 in Bulb,
				// then Bulb with the Timer button mode. Each message starts with the periodic
				// warning, and the last two add a bulb error.
				app.Shutter();
				app.Pick("buttonExposureMode", "comboBoxUserExposureMode", "Bulb");
				app.Get<TextBox>("textBoxPeriodicShootingPeriod").Text = "1";
				app.Shutter();
				app.Get<RadioButton>("radioButtonShuttterButtonModeTimer").Checked = true;
				app.Shutter();
				app.Settle();
				Assert.Equal(new[] { wrong, wrong + "\n" + app.R("StringBulbModeError"), wrong + "\n" + app.R("StringBulbTimeoutError") }, app.Messages);
				Assert.Equal(0, app.Photos);
				Assert.Equal(app.R("StringShutter"), app.Text("buttonShutter"));
			}
		}

		[Fact] // software bracketing only in M and within the Tv list
		public void SoftwareBracketingRefusals()
		{
			using (App app = App.Start())
			{
				CheckBox sw = app.Get<CheckBox>("checkBoxSoftwareBracketingEnable");
				sw.Checked = true;
				// Enabling outside M is undone at once with an error message.
				Assert.False(sw.Checked);
				Assert.Equal(new[] { app.R("MsgSwBracketingError") }, app.Messages);

				app.Pick("buttonExposureMode", "comboBoxUserExposureMode", "Manual");
				foreach (string tv in new[] { "30.0", "1/8000" })
				{
					app.Pick("buttonTv", "comboBoxTv", tv);
					sw.Checked = true;
					app.Messages.Clear();
					// At 30.0 and 1/8000 the release still gives one photo, yet bracketing is
					// switched off with the start error.
					app.Shoot();
					Assert.False(sw.Checked);
					Assert.Equal(new[] { app.R("MsgStartSwBracketingError") }, app.Messages);
				}

				sw.Checked = true;
				app.Pick("buttonExposureMode", "comboBoxUserExposureMode", "Program");
				app.Messages.Clear();
				// Leaving M with the box still checked gives the mode error at the next release.
				app.Shoot();
				Assert.False(sw.Checked);
				Assert.Equal(new[] { app.R("MsgSwBracketingError") }, app.Messages);
			}
		}

		[Fact] // getCurrentTvComboBoxIndex and setTvBaseOnTvComboBoxIndex are inverse, index 0 is Bulb
		public void TvIndexRoundTrip()
		{
			using (App app = App.Start())
			{
				app.Pick("buttonExposureMode", "comboBoxUserExposureMode", "Manual");
				int count = app.Get<ComboBox>("comboBoxTv").Items.Count;
				// Starts at 1 because index 0 is Bulb. Each index that is set must read back
				// within 3 s.
				for (int i = 1; i < count; i++)
				{
					app.Call("setTvBaseOnTvComboBoxIndex", i);
					Assert.True(app.WaitFor(() => (int)app.Call("getCurrentTvComboBoxIndex") == i, 3000), "index " + i);
				}
				app.Pick("buttonTv", "comboBoxTv", "Bulb");
				// Picking Bulb from the Tv list is refused with its own message.
				Assert.Equal(new[] { app.R("MsgBulbSelectError") }, app.Messages);
			}
		}

		[Fact] // no release while bufmask >= 127
		public void FullBuffersRefuseTheShutter()
		{
			using (App app = App.Start())
			{
				app.Pick("buttonDriveMode", "comboBoxDrive", "Cont. Lo");
				app.Press(true);
				// 127 has its low seven bits set, so the drive is held until at least that many
				// buffers are in use.
				Assert.True(app.WaitFor(() => pk_tether.dslr.status.bufmask >= 127));
				app.Press(false);
				app.Pick("buttonDriveMode", "comboBoxDrive", "Single");
				int mask = pk_tether.dslr.status.bufmask;
				// Each set bit of the mask is one photo: 127 is 1111111 in binary and gives 7
				// thumbnails.
				Assert.True(app.WaitFor(() => app.Photos == Convert.ToString(mask, 2).Count(c => c == '1')));
				app.Shutter();
				app.Settle();
				Assert.Equal(new[] { app.R("MsgBuffersError") }, app.Messages);
				// The refused release leaves both the mask and the photo count as they were.
				Assert.Equal(mask, pk_tether.dslr.status.bufmask);
				Assert.Equal(Convert.ToString(mask, 2).Count(c => c == '1'), app.Photos);

				// Neither a software bracketing series nor a bulb exposure starts either.
				app.Pick("buttonExposureMode", "comboBoxUserExposureMode", "Manual");
				app.Get<CheckBox>("checkBoxSoftwareBracketingEnable").Checked = true;
				app.Shutter();
				app.Get<CheckBox>("checkBoxSoftwareBracketingEnable").Checked = false;
				app.Pick("buttonExposureMode", "comboBoxUserExposureMode", "Bulb");
				app.Get<RadioButton>("radioButtonShuttterButtonModeTimer").Checked = true;
				app.Shutter();
				// No countdown appears and the caption stays the plain shutter text, as the bulb
				// release is refused.
				Assert.False(app.Get<Label>("labelShutterTimeout2").Visible);
				Assert.Equal(app.R("StringShutter"), app.Text("buttonShutter"));
				app.Wait(1500);
				// Three refusals in all: the single shot, the bracketing series and the bulb
				// exposure.
				Assert.Equal(3, app.Messages.Count(m => m == app.R("MsgBuffersError")));
				Assert.Equal(mask, pk_tether.dslr.status.bufmask);
			}
		}
	}
}
