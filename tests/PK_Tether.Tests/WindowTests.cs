/*
 * Tests that drive the main window of the app through the App harness. Each test starts the app
 * from settings text, clicks menu items and buttons by their field names, and waits for the
 * background camera traffic to finish. It then checks the panel layout, control texts, the camera
 * connection state in the static pk_tether.dslr, and the files the app writes: settings.cfg, saved
 * photos and debug.txt. Dialog fields are reached by reflection through F, and SetSaving is reused
 * wherever a test needs a known photo name or directory.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CameraStub;
using Xunit;

namespace PK_Tether.Tests
{
	public class WindowTests
	{
		/// <summary>
		/// Reads an instance field, public or non-public, by its name and casts it to T. A misspelt
		/// name makes GetField return null, so GetValue throws NullReferenceException; a field of
		/// another type throws InvalidCastException.
		/// </summary>
		internal static T F<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
		}

		// The photo saving settings dialog, filled in and confirmed as the user does.
		internal static void SetSaving(App app, string dir, string name, bool number, bool date, bool autosave)
		{
			app.Click("photoSavingSettingsToolStripMenuItem");
			Form dlg = app.Get<Form>("savingForm");
			// Checking Visible before and after confirms that the menu item opened the dialog and
			// that OK closed it.
			Assert.True(dlg.Visible);
			F<TextBox>(dlg, "textBoxPath").Text = dir;
			F<TextBox>(dlg, "textBoxFilenameBase").Text = name;
			F<CheckBox>(dlg, "checkBoxAddNumber").Checked = number;
			F<CheckBox>(dlg, "checkBoxAddDate").Checked = date;
			F<CheckBox>(dlg, "checkBoxAutosave").Checked = autosave;
			F<Button>(dlg, "buttonOk").PerformClick();
			Assert.False(dlg.Visible);
		}

		/// <summary>
		/// Returns the settings file the app writes in its own directory, one value per line; tests
		/// check the values by position.
		/// </summary>
		static string[] Cfg(App app)
		{
			return File.ReadAllLines(Path.Combine(app.Dir, "settings.cfg"));
		}

		[Fact] // start
		public void StartLaysOutPanelsReadsFilesAndConnects()
		{
			using (App app = App.Start(App.Settings(autosave: true), autostart: "False\nFalse\n3\nTrue\n4\n6\n56\n10\n1\n125\n200\n100\n3200"))
			{
				Control photo = app.Get<Control>("groupBoxPhoto"), settings = app.Get<Control>("groupBoxCurrentSettings"),
					ext = app.Get<Control>("groupBoxExtendedShooting"), browser = app.Get<Control>("groupBoxPhotoBrowser");
				Assert.True(app.Form.Visible && settings.Visible && ext.Visible && browser.Visible);
				Assert.False(app.Get<Control>("panelDebug").Visible);
				// The extended panel's right edge sits 18 pixels inside the form, and the panels
				// are 2 pixels apart. At the 1250 pixel width checked below, ext.Right is 1232.
				Assert.Equal(app.Form.Width - 18, ext.Right);
				Assert.Equal(ext.Left - 2, settings.Right);
				Assert.Equal(settings.Left - 2, photo.Width);
				Assert.Equal(photo.Bottom + 1, browser.Top);
				Assert.Equal(new Size(1250, 800), app.Form.Size);
				Assert.True(app.Get<CheckBox>("checkBoxAutosave").Checked);
				Assert.Equal("3", app.Text("textBoxPeriodicShootingPeriod"));
				Assert.Empty(app.Messages);
				Assert.True(app.Get<Thread>("comunicationThread").IsAlive);
				// Trim drops the whitespace around the label text, so only the words up to "with"
				// are compared.
				Assert.Equal("Connected Pentax K-5 with", app.Text("labelCamera").Trim());
			}
		}

		[Fact] // Disconnect / Connect button
		public void DisconnectAndConnectAgain()
		{
			using (App app = App.Start())
			{
				Assert.Equal("Disconnect", app.Text("buttonDisconnect"));
				app.Click("buttonDisconnect");
				// WaitFor polls its condition and returns whether it became true.
				Assert.True(app.WaitFor(() => app.Text("buttonDisconnect") == "Connect"));
				// The condition never holds, so this waits the full 1000 ms and lets the
				// disconnect finish before the status is read.
				app.WaitFor(() => false, 1000);
				Assert.False(pk_tether.dslr.status.connected);
				Assert.Equal("", app.Text("labelCamera"));
				Assert.False(app.Get<Button>("buttonShutter").Enabled);
				app.Click("buttonDisconnect");
				Assert.True(app.WaitFor(() => app.Text("buttonDisconnect") == "Disconnect" && app.Text("labelCamera") != ""));
				Assert.True(pk_tether.dslr.status.connected);
				Assert.Equal("Connected Pentax K-5 with", app.Text("labelCamera").Trim());
				Assert.True(app.Get<Button>("buttonShutter").Enabled);
			}
		}

		[Fact] // panels
		public void MenuShowsAndHidesPanelsAndLaysOutWindow()
		{
			using (App app = App.Start())
			{
				Control photo = app.Get<Control>("groupBoxPhoto"), settings = app.Get<Control>("groupBoxCurrentSettings"),
					ext = app.Get<Control>("groupBoxExtendedShooting"), browser = app.Get<Control>("groupBoxPhotoBrowser"), debug = app.Get<Control>("panelDebug");
				// The photo panel is expected to fill this size when it is alone; for a 1250x800
				// form that is 1232x735.
				Size full = new Size(app.Form.Width - 18, app.Form.Height - 65);
				app.Click("fullscreenPreviewToolStripMenuItem");
				Assert.False(settings.Visible || ext.Visible || browser.Visible || debug.Visible);
				Assert.Equal(full, photo.Size);
				// A second click turns fullscreen off and brings back the three panels, while the
				// debug panel stays hidden.
				app.Click("fullscreenPreviewToolStripMenuItem");
				Assert.True(settings.Visible && ext.Visible && browser.Visible);
				app.Click("settingsPanelVisibleToolStripMenuItem");
				Assert.False(settings.Visible);
				// With the settings panel hidden, the photo panel widens to 2 pixels short of the
				// extended panel.
				Assert.Equal(ext.Left - 2, photo.Width);
				app.Click("extendedShootingPanelVisibleToolStripMenuItem");
				app.Click("cameraBuffersPanelVisibleToolStripMenuItem");
				Assert.False(ext.Visible || browser.Visible);
				Assert.Equal(full, photo.Size);
				app.Click("debugPanelVisibleToolStripMenuItem");
				Assert.True(debug.Visible);
				Assert.Equal(full.Width, debug.Right);
				Assert.Equal(debug.Left - 2, photo.Width);
				// The window's minimum width follows the minimum widths of both visible panels
				// plus 20.
				Assert.Equal(photo.MinimumSize.Width + debug.MinimumSize.Width + 20, app.Form.MinimumSize.Width);
			}
		}

		[Fact] // photo saving settings dialog
		public void SavingDialogNamesTheNextSavedPhoto()
		{
			using (App app = App.Start())
			{
				string dir = Directory.CreateDirectory(Path.Combine(app.Dir, "out")).FullName;
				SetSaving(app, dir, "Shot", true, true, true);
				Assert.True(app.Get<CheckBox>("checkBoxAutosave").Checked);
				app.Shutter();
				// Photos == 0 after autosave shows the photo was also taken out of the camera's
				// buffers.
				Assert.True(app.WaitFor(() => Directory.GetFiles(dir).Length == 1 && app.Photos == 0));
				// The name is the base, a four-digit counter starting at 0000, eight date digits,
				// an underscore and six time digits.
				Assert.Matches(@"^Shot0000\d{8}_\d{6}\.jpg$", Path.GetFileName(Directory.GetFiles(dir)[0]));
			}
		}

		[Fact] // settings.cfg written on exit, read at start
		public void SettingsPersistAcrossRestart()
		{
			// The App is declared outside the using so its Dir can be read after disposal. Closing
			// it writes settings.cfg.
			App first;
			using (first = App.Start())
			{
				first.Click("settingsPanelVisibleToolStripMenuItem");
				first.Click("cameraBuffersPanelVisibleToolStripMenuItem");
				first.Form.Size = new Size(1200, 900);
				first.Get<CheckBox>("checkBoxAfForShutter").Checked = true;
				SetSaving(first, first.Dir, "Pic", true, false, true);
			}
			string[] cfg = Cfg(first);
			// The first eight lines hold the language, the save directory, the name base and the
			// number, date and autosave flags in the order of the dialog.
			Assert.Equal(new[] { "7", "en", "True", first.Dir, "Pic", "True", "False", "True" }, cfg.Take(8));
			// This block includes the window size set above.
			Assert.Equal(new[] { "Normal", "1200", "900", "False", "False", "False", "True" }, cfg.Skip(17).Take(7));
			// The saved lines are joined back into settings text for the second start.
			using (App app = App.Start(string.Join("\n", cfg)))
			{
				Assert.Equal(new Size(1200, 900), app.Form.Size);
				Assert.False(app.Get<Control>("groupBoxCurrentSettings").Visible || app.Get<Control>("groupBoxPhotoBrowser").Visible);
				Assert.True(app.Get<Control>("groupBoxExtendedShooting").Visible);
				Assert.True(app.Get<CheckBox>("checkBoxAfForShutter").Checked && app.Get<CheckBox>("checkBoxAutosave").Checked);
				// getFilenameBase combines the saved directory with the name base.
				Assert.Equal(Path.Combine(first.Dir, "Pic"), app.Get<SavingForm>("savingForm").getFilenameBase());
			}
		}

		[Fact] // language
		public void EachLanguageShowsItsMessageAndIsUsedAtNextStart()
		{
			// Each entry gets "ToolStripMenuItem" appended; the last three are named in their own
			// language.
			string[] items = { "languageEnglish", "languagePolski", "languageGerman", "languageJapanese", "languageRussian", "languageSpanish", "français", "italiano", "svensk" };
			string[] texts = { "The new language", "Nowy język", "Die neue Sprache", "新しい言語", "Новый язык", "El nuevo idioma", "La nouvelle langue", "La nuova lingua", "Det nya språket" };
			App first;
			using (first = App.Start())
			{
				for (int i = 0; i < items.Length; i++)
				{
					first.Click(items[i] + "ToolStripMenuItem");
					// Each pick adds exactly one message, written in the newly chosen language.
					Assert.Equal(i + 1, first.Messages.Count);
					Assert.StartsWith(texts[i], first.Messages[i]);
				}
				// A shot after all the switches checks that the camera still works.
				first.Shutter();
				Assert.True(first.WaitFor(() => first.Photos == 1), "no picture after the language picks");
			}
			// Swedish was the last pick, so its code is what gets stored.
			Assert.Equal("sv", Cfg(first)[1]);
			using (App app = App.Start(File.ReadAllText(Path.Combine(first.Dir, "settings.cfg"))))
			{
				Assert.Equal("Avtryckare", app.Text("buttonShutter"));
				Assert.Equal("Koppla från", app.Text("buttonDisconnect"));
				Assert.Equal("Om", app.Get<ToolStripMenuItem>("aboutToolStripMenuItem").Text);
			}
		}

		[Fact] // About dialog
		public void AboutShowsNameAndVersion()
		{
			using (App app = App.Start())
			{
				app.Click("aboutToolStripMenuItem");
				// Single fails if no About form or more than one is open.
				Form about = Application.OpenForms.Cast().Single(f => f is About);
				Assert.Equal("PK_Tether", F<Label>(about, "labelProductName").Text);
				Assert.Equal("Version 1.0.0.0", F<Label>(about, "labelVersion").Text);
				F<Button>(about, "buttonOk").PerformClick();
				Assert.DoesNotContain(about, Application.OpenForms.Cast());
			}
		}

		[Fact] // debug
		public void DebugPanelFileCameraModeTestCommandsAndTestPreview()
		{
			App app;
			using (app = App.Start(App.Settings(autosave: true, debug: true)))
			{
				Assert.True(app.Get<ToolStripMenuItem>("debugPanelVisibleToolStripMenuItem").Available);
				Assert.True(app.Get<Control>("panelDebug").Visible);
				ListBox list = app.Get<ListBox>("listBoxDebug");
				// The simulated camera behind dslr is read by reflection so its debug mode can be
				// checked directly.
				SimulatedCamera cam = F<SimulatedCamera>(pk_tether.dslr, "transport");
				app.Click("cameraDebugModeOnToolStripMenuItem");
				// Settle runs before each check of camera state, so the command has reached the
				// camera by then.
				app.Settle();
				Assert.True(cam.DebugMode);
				app.Click("cameraDebugModeOffToolStripMenuItem");
				app.Settle();
				Assert.False(cam.DebugMode);

				// With scrolling paused, new log entries must not move the selection, as checked
				// after the set command.
				app.Click("buttonDebugPauseScroll");
				int selected = list.SelectedIndex;
				// The values are paired by index with the text box suffixes; sending them changes
				// the Tv shown on buttonTv.
				string[] set = { "18", "16", "2", "1", "FA", "0", "0" }, boxes = { "Command1", "Command2", "DataSize", "Data1", "Data2", "Data3", "Data4" };
				for (int i = 0; i < set.Length; i++)
					app.Get<TextBox>("textBoxSetTest" + boxes[i]).Text = set[i];
				app.Click("buttonTestSet");
				app.Settle();
				Assert.Equal("1/250s", app.Text("buttonTv"));
				Assert.Equal(selected, list.SelectedIndex);
				app.Click("buttonDebugClear");
				Assert.Empty(list.Items);
				app.Get<TextBox>("textBoxSetTestCommand1").Text = "0";
				app.Get<TextBox>("textBoxSetTestCommand2").Text = "4";
				app.Click("buttonTestGet");
				app.Settle();
				// The get command logs the command bytes and the camera's reply bytes.
				Assert.Contains(list.Items.Cast<string>(), s => s.EndsWith("test [00 04] -> 00 01 2E 76 00 01 29 62"));
				Assert.Equal(list.Items.Count - 1, list.SelectedIndex);

				// Click surfaces a handler's exception wrapped in TargetInvocationException;
				// without test.jpg the Test handler throws FileNotFoundException.
				Assert.IsType<FileNotFoundException>(Assert.Throws<TargetInvocationException>(() => app.Click("buttonTest")).InnerException);
				app.Shutter();
				// Autosave writes to the working directory here, so the first photo is
				// IMG0000.jpg.
				Assert.True(app.WaitFor(() => File.Exists("IMG0000.jpg") && app.Photos == 0), "no picture after a Test preview without test.jpg");
				// The saved photo becomes test.jpg, so the next Test click finds a file.
				File.Copy("IMG0000.jpg", "test.jpg");
				app.Get<CheckBox>("checkBoxAutosave").Checked = false;
				app.Click("buttonTest");
				Assert.True(app.WaitFor(() => app.Photos == 1));
			}
			// debug.txt is read from the app directory after disposal, once the log is complete.
			string log = File.ReadAllText(Path.Combine(app.Dir, "debug.txt"));
			Assert.StartsWith("Version: ", log);
			Assert.Contains("debugOn", log);
			Assert.Contains("test [18 16] 1 FA", log);
		}

		[Fact] // exit
		public void ExitAsksWhilePhotosInBuffersThenDisconnectsAndSaves()
		{
			using (App app = App.Start())
			{
				app.Shutter();
				Assert.True(app.WaitFor(() => app.Photos == 1));
				// The stale file is removed so the checks below show whether closing writes a new
				// one.
				File.Delete("settings.cfg");
				// Answer is the reply given to the app's confirmation message.
				app.Answer = DialogResult.No;
				app.Form.Close();
				Assert.StartsWith("There are still photos", Assert.Single(app.Messages));
				// Answering No cancels the close: the form stays open, the camera stays connected
				// and no settings are written.
				Assert.True(app.Form.Visible && pk_tether.dslr.status.connected);
				Assert.False(File.Exists("settings.cfg"));
				app.Answer = DialogResult.Yes;
				app.Form.Close();
				// The second close asks again; Yes lets it disconnect the camera and write
				// settings.cfg.
				Assert.Equal(2, app.Messages.Count);
				Assert.False(app.Form.Visible || pk_tether.dslr.status.connected);
				Assert.True(File.Exists("settings.cfg"));
			}
		}
	}
}
