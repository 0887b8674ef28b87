/*
 * SavingForm.cs
 *
 * Photo saving settings: folder, file name base, numbering, date and autosave
 *
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace PK_Tether
{
	public class SavingForm : Form
	{
		public delegate void simpleEventHandler();

		/// <summary>
		/// raised when OK takes the values shown in the form
		/// </summary>
		public event simpleEventHandler saveingSettingUpdated;

		// stored values, the getters return these and not the controls
		string path = "";
		string filenameBase = "IMG";
		bool addNumber = true;
		bool addDate = false;
		bool saveAutomatically = false;
		// no controls for these, they are kept for the settings file
		bool convertToDng = false;
		bool deleteRawAfterConversion = false;

		private Label labelPath;
		private TextBox textBoxPath;
		private Button buttonBrowse;
		private Label labelFilenameBase;
		private TextBox textBoxFilenameBase;
		private CheckBox checkBoxAddNumber;
		private CheckBox checkBoxAddDate;
		private CheckBox checkBoxAutosave;
		private Button buttonOk;
		private Button buttonCancel;
		private FolderBrowserDialog folderBrowserDialog;

		public SavingForm()
		{
			InitializeComponent();
			// Runs after InitializeComponent, because the controls must exist first.
			showStoredValues();
		}

		private void InitializeComponent()
		{
			this.labelPath = new System.Windows.Forms.Label();
			this.textBoxPath = new System.Windows.Forms.TextBox();
			this.buttonBrowse = new System.Windows.Forms.Button();
			this.labelFilenameBase = new System.Windows.Forms.Label();
			this.textBoxFilenameBase = new System.Windows.Forms.TextBox();
			this.checkBoxAddNumber = new System.Windows.Forms.CheckBox();
			this.checkBoxAddDate = new System.Windows.Forms.CheckBox();
			this.checkBoxAutosave = new System.Windows.Forms.CheckBox();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.SuspendLayout();
			//
			// labelPath
			//
			this.labelPath.AutoSize = true;
			this.labelPath.Location = new System.Drawing.Point(12, 15);
			this.labelPath.Name = "labelPath";
			this.labelPath.Size = new System.Drawing.Size(39, 13);
			this.labelPath.TabIndex = 0;
			this.labelPath.Text = "Folder:";
			//
			// textBoxPath
			//
			this.textBoxPath.Location = new System.Drawing.Point(110, 12);
			this.textBoxPath.Name = "textBoxPath";
			this.textBoxPath.Size = new System.Drawing.Size(250, 20);
			this.textBoxPath.TabIndex = 1;
			//
			// buttonBrowse
			//
			this.buttonBrowse.Location = new System.Drawing.Point(366, 10);
			this.buttonBrowse.Name = "buttonBrowse";
			this.buttonBrowse.Size = new System.Drawing.Size(75, 23);
			this.buttonBrowse.TabIndex = 2;
			this.buttonBrowse.Text = "Browse...";
			this.buttonBrowse.UseVisualStyleBackColor = true;
			this.buttonBrowse.Click += new System.EventHandler(this.ButtonBrowseClick);
			//
			// labelFilenameBase
			//
			this.labelFilenameBase.AutoSize = true;
			this.labelFilenameBase.Location = new System.Drawing.Point(12, 45);
			this.labelFilenameBase.Name = "labelFilenameBase";
			this.labelFilenameBase.Size = new System.Drawing.Size(78, 13);
			this.labelFilenameBase.TabIndex = 3;
			this.labelFilenameBase.Text = "File name base:";
			//
			// textBoxFilenameBase
			//
			this.textBoxFilenameBase.Location = new System.Drawing.Point(110, 42);
			this.textBoxFilenameBase.Name = "textBoxFilenameBase";
			this.textBoxFilenameBase.Size = new System.Drawing.Size(150, 20);
			this.textBoxFilenameBase.TabIndex = 4;
			//
			// checkBoxAddNumber
			//
			this.checkBoxAddNumber.AutoSize = true;
			this.checkBoxAddNumber.Location = new System.Drawing.Point(110, 72);
			this.checkBoxAddNumber.Name = "checkBoxAddNumber";
			this.checkBoxAddNumber.Size = new System.Drawing.Size(84, 17);
			this.checkBoxAddNumber.TabIndex = 5;
			this.checkBoxAddNumber.Text = "Add number";
			this.checkBoxAddNumber.UseVisualStyleBackColor = true;
			//
			// checkBoxAddDate
			//
			this.checkBoxAddDate.AutoSize = true;
			this.checkBoxAddDate.Location = new System.Drawing.Point(110, 95);
			this.checkBoxAddDate.Name = "checkBoxAddDate";
			this.checkBoxAddDate.Size = new System.Drawing.Size(70, 17);
			this.checkBoxAddDate.TabIndex = 6;
			this.checkBoxAddDate.Text = "Add date";
			this.checkBoxAddDate.UseVisualStyleBackColor = true;
			//
			// checkBoxAutosave
			//
			this.checkBoxAutosave.AutoSize = true;
			this.checkBoxAutosave.Location = new System.Drawing.Point(110, 118);
			this.checkBoxAutosave.Name = "checkBoxAutosave";
			this.checkBoxAutosave.Size = new System.Drawing.Size(117, 17);
			this.checkBoxAutosave.TabIndex = 7;
			this.checkBoxAutosave.Text = "Save automatically";
			this.checkBoxAutosave.UseVisualStyleBackColor = true;
			//
			// buttonOk
			//
			this.buttonOk.Location = new System.Drawing.Point(285, 150);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(75, 23);
			this.buttonOk.TabIndex = 8;
			this.buttonOk.Text = "OK";
			this.buttonOk.UseVisualStyleBackColor = true;
			this.buttonOk.Click += new System.EventHandler(this.ButtonOkClick);
			//
			// buttonCancel
			//
			this.buttonCancel.Location = new System.Drawing.Point(366, 150);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 9;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.ButtonCancelClick);
			//
			// folderBrowserDialog
			//
			this.folderBrowserDialog.ShowNewFolderButton = true;
			//
			// SavingForm
			//
			this.AcceptButton = this.buttonOk;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(453, 185);
			this.Controls.Add(this.labelPath);
			this.Controls.Add(this.textBoxPath);
			this.Controls.Add(this.buttonBrowse);
			this.Controls.Add(this.labelFilenameBase);
			this.Controls.Add(this.textBoxFilenameBase);
			this.Controls.Add(this.checkBoxAddNumber);
			this.Controls.Add(this.checkBoxAddDate);
			this.Controls.Add(this.checkBoxAutosave);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SavingForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Photo saving settings";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SavingFormFormClosing);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// folder joined with the file name base, the caller appends number, date and extension
		/// </summary>
		public string getFilenameBase()
		{
			// For example "C:\Photos" and "IMG" give "C:\Photos\IMG"; an empty path gives just
			// "IMG".
			return Path.Combine(path, filenameBase);
		}

		public bool isAddNumberChecked()
		{
			return addNumber;
		}

		public bool isAddDateChecked()
		{
			return addDate;
		}

		public bool isAutosaveChecked()
		{
			return saveAutomatically;
		}

		/// <summary>
		/// set from the main window's autosave check box, so no event is raised
		/// </summary>
		public void setAutosaveChecked(bool value)
		{
			saveAutomatically = value;
			checkBoxAutosave.Checked = value;
		}

		public void setSaveingsConfig(string path, string filenameBase, bool temporaryNumber, bool convertToDng, bool saveAutomatically, bool deleteRawAfterConversion)
		{
			// Null becomes "" so Path.Combine in getFilenameBase gets no null argument.
			this.path = (null == path) ? "" : path;
			this.filenameBase = (null == filenameBase) ? "" : filenameBase;
			this.addNumber = temporaryNumber;
			this.convertToDng = convertToDng;
			this.saveAutomatically = saveAutomatically;
			this.deleteRawAfterConversion = deleteRawAfterConversion;
			showStoredValues();
		}

		public void getSaveingsConfig(ref string path, ref string filenameBase, ref bool temporaryNumber, ref bool convertToDng, ref bool saveAutomatically, ref bool deleteRawAfterConversion)
		{
			path = this.path;
			filenameBase = this.filenameBase;
			temporaryNumber = this.addNumber;
			convertToDng = this.convertToDng;
			saveAutomatically = this.saveAutomatically;
			deleteRawAfterConversion = this.deleteRawAfterConversion;
		}

		/// <summary>
		/// puts the stored values into the controls
		/// </summary>
		void showStoredValues()
		{
			textBoxPath.Text = path;
			textBoxFilenameBase.Text = filenameBase;
			checkBoxAddNumber.Checked = addNumber;
			checkBoxAddDate.Checked = addDate;
			checkBoxAutosave.Checked = saveAutomatically;
		}

		void ButtonBrowseClick(object sender, EventArgs e)
		{
			// A folder that does not exist is not preset; the dialog then starts from its last
			// selection.
			if(Directory.Exists(textBoxPath.Text))
			{
				folderBrowserDialog.SelectedPath = textBoxPath.Text;
			}
			if(DialogResult.OK == folderBrowserDialog.ShowDialog(this))
			{
				textBoxPath.Text = folderBrowserDialog.SelectedPath;
			}
		}

		void ButtonOkClick(object sender, EventArgs e)
		{
			path = textBoxPath.Text;
			filenameBase = textBoxFilenameBase.Text;
			addNumber = checkBoxAddNumber.Checked;
			addDate = checkBoxAddDate.Checked;
			saveAutomatically = checkBoxAutosave.Checked;

			// The stored values are updated before the event, so handlers that read the getters
			// see the new settings. The event is null when nobody subscribed.
			if(null != saveingSettingUpdated)
			{
				saveingSettingUpdated();
			}
			Hide();
		}

		void ButtonCancelClick(object sender, EventArgs e)
		{
			// Edits made in the controls are thrown away, so the next show starts from the stored
			// values.
			showStoredValues();
			Hide();
		}

		/// <summary>
		/// the X only hides the form, so the menu can show it again
		/// </summary>
		void SavingFormFormClosing(object sender, FormClosingEventArgs e)
		{
			if(CloseReason.UserClosing == e.CloseReason)
			{
				e.Cancel = true;
				showStoredValues();
				Hide();
			}
		}
	}
}
