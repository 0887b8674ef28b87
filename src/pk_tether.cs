using System;
using System.Reflection;
using System.Windows.Forms;

namespace PK_Tether
{
	/// <summary>
	/// Program start: creates the camera controller and the TCP server, then runs the main window.
	/// </summary>
	public static class pk_tether
	{
		public static string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
		public static DslrControl.Dslr dslr;
		public static MainForm mainWindow;
		public static TCPServer tcpServer;

		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			// MainForm's constructor subscribes to dslr's events, so dslr comes first.
			dslr = new DslrControl.Dslr();
			tcpServer = new TCPServer();
			mainWindow = new MainForm();
			Application.Run(mainWindow);
		}
	}
}
