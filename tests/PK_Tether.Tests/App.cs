using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PK_Tether.Tests
{
	/// <summary>
	/// Starts the program as pk_tether.Main does, with the stand-in camera from stubs/, in a fresh
	/// working directory, and drives its window. Message boxes are answered and their texts kept.
	/// </summary>
	public sealed class App : IDisposable
	{
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

		public MainForm Form;
		public string Dir;
		public List<string> Messages = new List<string>();
		public DialogResult Answer = DialogResult.Yes;
		/// <summary>When set, a file dialog gets this name typed in and is accepted.</summary>
		public string FileName;
		System.Windows.Forms.Timer dialogCloser = new System.Windows.Forms.Timer();
		Form fileDialog;
		DateTime dialogOpened;

		/// <summary>
		/// A version 7 settings.cfg; the saving folder is the working directory.
		/// </summary>
		public static string Settings(string lang = "en", bool autosave = false, bool debug = false)
		{
			return "7\n" + lang + "\nFalse\n$DIR\nIMG\nTrue\nFalse\n" + autosave + "\nFalse\nFalse\n10\nFalse\n5\n5\nTrue\nFalse\nFalse\n"
				+ "Normal\n1250\n800\nFalse\nTrue\nTrue\nTrue\n" + debug + "\nFalse\nFalse\nFalse" + (debug ? "\ndebug" : "");
		}

		public static App Start(string settings = "", bool connect = true, string autostart = null)
		{
			if (settings == "")
				settings = Settings();
			App app = new App();
			app.Dir = Path.Combine(Path.GetTempPath(), "pk_tether_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(app.Dir);
			Directory.SetCurrentDirectory(app.Dir);
			if (settings != null)
				File.WriteAllText("settings.cfg", settings.Replace("$DIR", app.Dir) + "\n");
			if (autostart != null)
				File.WriteAllText("autostart.cfg", autostart + "\n");

			Environment.SetEnvironmentVariable("PK_TETHER_CAMERA", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CameraStub.dll"));
			app.dialogCloser.Interval = 50;
			app.dialogCloser.Tick += app.CloseDialogs;
			app.dialogCloser.Start();

			pk_tether.dslr = new DslrControl.Dslr();
			pk_tether.tcpServer = new TCPServer();
			app.Form = pk_tether.mainWindow = new MainForm();
			app.Form.Show();
			if (connect)
				Assert.True(app.WaitFor(() => pk_tether.dslr.status.connected && app.Text("labelCamera") != ""), "not connected");
			app.Settle();
			return app;
		}

		/// <summary>
		/// Closes every message box (and any other modal dialog) with Answer, keeping its text.
		/// </summary>
		void CloseDialogs(object sender, EventArgs e)
		{
			foreach (Form f in new List<Form>(Application.OpenForms.Cast()))
			{
				if (f.Modal && f.GetType().Name == "MessageBoxForm")
				{
					Messages.Add((string)f.GetType().GetField("msgbox_text", Any).GetValue(f));
					f.DialogResult = f.GetType().GetField("msgbox_buttons", Any).GetValue(f).ToString() == "YesNo" ? Answer : DialogResult.OK;
				}
				else if (f.Modal && FileName != null && f.GetType().Name == "DialogForm")
				{
					// Mono's FileDialog makes thumbnails of the pictures it lists on a thread of its own and
					// hangs when closed before that is done, so the dialog is answered half a second after it opens.
					if (fileDialog != f)
					{
						fileDialog = f;
						dialogOpened = DateTime.Now;
					}
					if (DateTime.Now < dialogOpened.AddMilliseconds(500))
						continue;
					// Mono's FileDialog: type the name and press its Save/Open button
					object dialog = f.GetType().GetField("owner", Any).GetValue(f);
					((Control)typeof(FileDialog).GetField("fileNameComboBox", Any).GetValue(dialog)).Text = FileName;
					typeof(FileDialog).GetMethod("OnClickOpenSaveButton", Any).Invoke(dialog, new object[] { null, EventArgs.Empty });
				}
			}
		}

		public bool WaitFor(Func<bool> condition, int ms = 10000)
		{
			DateTime end = DateTime.Now.AddMilliseconds(ms);
			while (DateTime.Now < end)
			{
				Application.DoEvents();
				if (condition())
					return true;
				Thread.Sleep(10);
			}
			return condition();
		}

		/// <summary>
		/// Lets the camera thread run its queue and the window take the new status.
		/// </summary>
		public void Settle()
		{
			WaitFor(() => false, 50);
			WaitFor(() => pk_tether.dslr.allCommandExecuted());
			WaitFor(() => false, 400);
		}

		public T Get<T>(string name)
		{
			return (T)typeof(MainForm).GetField(name, Any).GetValue(Form);
		}

		public string Text(string control)
		{
			return Get<Control>(control).Text;
		}

		public object Call(string method, params object[] args)
		{
			return typeof(MainForm).GetMethod(method, Any).Invoke(Form, args);
		}

		public void Click(string name)
		{
			object item = typeof(MainForm).GetField(name, Any).GetValue(Form);
			if (item is ToolStripMenuItem)
				((ToolStripMenuItem)item).PerformClick();
			else
				typeof(Control).GetMethod("OnClick", Any).Invoke(item, new object[] { EventArgs.Empty });
			Application.DoEvents();
		}

		/// <summary>
		/// Opens a drop-down with its button and picks the item, as the user does.
		/// </summary>
		public void Pick(string button, string combo, string item)
		{
			Click(button);
			ComboBox box = Get<ComboBox>(combo);
			Assert.True(box.Visible, combo + " not shown");
			int index = box.Items.IndexOf(item);
			Assert.True(index >= 0, item + " not in " + combo);
			box.SelectedIndex = index;
			Settle();
		}

		public void Shutter()
		{
			Button b = Get<Button>("buttonShutter");
			MouseEventArgs m = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
			typeof(Control).GetMethod("OnMouseDown", Any).Invoke(b, new object[] { m });
			typeof(Control).GetMethod("OnMouseUp", Any).Invoke(b, new object[] { m });
		}

		public int Photos
		{
			get { return Get<FlowLayoutPanel>("flowLayoutPanelPictureBrowser").Controls.Count; }
		}

		public void Dispose()
		{
			Answer = DialogResult.Yes;
			Form.Close();
			Application.DoEvents();
			dialogCloser.Stop();
			Directory.SetCurrentDirectory(Path.GetTempPath());
		}
	}

	static class FormsExtensions
	{
		public static IEnumerable<Form> Cast(this FormCollection forms)
		{
			foreach (Form f in forms)
				yield return f;
		}
	}
}
