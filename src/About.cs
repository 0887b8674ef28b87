/*
 * About.cs
 *
 * About dialog: program name and version
 *
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace PK_Tether
{
	public class About : Form
	{
		private Label labelProductName;
		private Label labelVersion;
		private Button buttonOk;

		public About()
		{
			InitializeComponent();
			// Replaces the designer's title and product label text with the assembly name, so
			// renaming the assembly changes both.
			string name = Assembly.GetExecutingAssembly().GetName().Name;
			this.Text = "About " + name;
			this.labelProductName.Text = name;
			this.labelVersion.Text = "Version " + pk_tether.version;
		}

		private void InitializeComponent()
		{
			this.labelProductName = new System.Windows.Forms.Label();
			this.labelVersion = new System.Windows.Forms.Label();
			this.buttonOk = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			// labelProductName
			//
			this.labelProductName.Font = new System.Drawing.Font(System.Drawing.SystemFonts.MessageBoxFont.FontFamily, 12F, System.Drawing.FontStyle.Bold);
			this.labelProductName.Location = new System.Drawing.Point(12, 15);
			this.labelProductName.Name = "labelProductName";
			this.labelProductName.Size = new System.Drawing.Size(236, 25);
			this.labelProductName.TabIndex = 0;
			this.labelProductName.Text = "PK_Tether";
			this.labelProductName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			// labelVersion
			//
			this.labelVersion.Location = new System.Drawing.Point(12, 45);
			this.labelVersion.Name = "labelVersion";
			this.labelVersion.Size = new System.Drawing.Size(236, 20);
			this.labelVersion.TabIndex = 1;
			this.labelVersion.Text = "Version";
			this.labelVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			// buttonOk
			//
			this.buttonOk.Location = new System.Drawing.Point(92, 78);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(75, 23);
			this.buttonOk.TabIndex = 2;
			this.buttonOk.Text = "OK";
			this.buttonOk.UseVisualStyleBackColor = true;
			this.buttonOk.Click += new System.EventHandler(this.ButtonOkClick);
			//
			// About
			//
			this.AcceptButton = this.buttonOk;
			this.CancelButton = this.buttonOk;
			this.ClientSize = new System.Drawing.Size(260, 113);
			this.Controls.Add(this.labelProductName);
			this.Controls.Add(this.labelVersion);
			this.Controls.Add(this.buttonOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "About";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "About";
			this.ResumeLayout(false);
		}

		void ButtonOkClick(object sender, EventArgs e)
		{
			Close();
		}
	}
}
