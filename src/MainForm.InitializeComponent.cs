namespace PK_Tether {
    public partial class MainForm : System.Windows.Forms.Form {
        /// <summary>
        /// Settings combo boxes run one handler on both DropDownClosed and Leave.
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            
            this.groupBoxCurrentSettings = new System.Windows.Forms.GroupBox();
            this.checkBoxHistogram = new System.Windows.Forms.CheckBox();
            this.labelShutterTimeout1 = new System.Windows.Forms.Label();
            this.labelShutterTimeout2 = new System.Windows.Forms.Label();
            this.buttonSelectNext = new System.Windows.Forms.Button();
            this.buttonSelectPrev = new System.Windows.Forms.Button();
            this.comboBoxBracketingValue = new System.Windows.Forms.ComboBox();
            this.comboBoxBracketingCount = new System.Windows.Forms.ComboBox();
            this.comboBoxWbBA = new System.Windows.Forms.ComboBox();
            this.comboBoxWbGM = new System.Windows.Forms.ComboBox();
            this.comboBoxWbTemp = new System.Windows.Forms.ComboBox();
            this.comboBoxIsoMax = new System.Windows.Forms.ComboBox();
            this.comboBoxIsoMin = new System.Windows.Forms.ComboBox();
            this.buttonBracketingCount = new System.Windows.Forms.Button();
            this.buttonBracketingValue = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonIsoMax = new System.Windows.Forms.Button();
            this.buttonIsoMin = new System.Windows.Forms.Button();
            this.buttonWbBA = new System.Windows.Forms.Button();
            this.buttonWbGM = new System.Windows.Forms.Button();
            this.buttonWbTemp = new System.Windows.Forms.Button();
            this.buttonSaveAll = new System.Windows.Forms.Button();
            this.labelLens = new System.Windows.Forms.Label();
            this.buttonDeleteAll = new System.Windows.Forms.Button();
            this.comboBoxDrive = new System.Windows.Forms.ComboBox();
            this.buttonDeletePhoto = new System.Windows.Forms.Button();
            this.checkBoxAutosave = new System.Windows.Forms.CheckBox();
            this.labelFocalLength = new System.Windows.Forms.Label();
            this.buttonSavePhoto = new System.Windows.Forms.Button();
            this.labelCamera = new System.Windows.Forms.Label();
            this.buttonSaveAs = new System.Windows.Forms.Button();
            this.buttonDriveMode = new System.Windows.Forms.Button();
            this.comboBoxRawFormat = new System.Windows.Forms.ComboBox();
            this.trackBarZoom = new System.Windows.Forms.TrackBar();
            this.comboBoxFlashComp = new System.Windows.Forms.ComboBox();
            this.buttonFlashComp = new System.Windows.Forms.Button();
            this.buttonDisconnect = new System.Windows.Forms.Button();
            this.checkBoxAfForShutter = new System.Windows.Forms.CheckBox();
            this.comboBoxJpegQuality = new System.Windows.Forms.ComboBox();
            this.buttonJpegQuality = new System.Windows.Forms.Button();
            this.comboBoxJpegResolution = new System.Windows.Forms.ComboBox();
            this.buttonJpegResolution = new System.Windows.Forms.Button();
            this.buttonRawFormat = new System.Windows.Forms.Button();
            this.comboBoxImageFormat = new System.Windows.Forms.ComboBox();
            this.buttonImageFormat = new System.Windows.Forms.Button();
            this.comboBoxWB = new System.Windows.Forms.ComboBox();
            this.comboBoxFlashMode = new System.Windows.Forms.ComboBox();
            this.labelAFPoint = new System.Windows.Forms.Label();
            this.labelSR = new System.Windows.Forms.Label();
            this.comboBoxIsoMode = new System.Windows.Forms.ComboBox();
            this.labelFocusMode = new System.Windows.Forms.Label();
            this.buttonIsoMode = new System.Windows.Forms.Button();
            this.comboBoxUserExposureMode = new System.Windows.Forms.ComboBox();
            this.comboBoxEv = new System.Windows.Forms.ComboBox();
            this.comboBoxTv = new System.Windows.Forms.ComboBox();
            this.buttonAf = new System.Windows.Forms.Button();
            this.comboBoxAv = new System.Windows.Forms.ComboBox();
            this.labelAEMode = new System.Windows.Forms.Label();
            this.buttonGreen = new System.Windows.Forms.Button();
            this.buttonExposureMode = new System.Windows.Forms.Button();
            this.buttonFlashMode = new System.Windows.Forms.Button();
            this.buttonWB = new System.Windows.Forms.Button();
            this.buttonEv = new System.Windows.Forms.Button();
            this.buttonTv = new System.Windows.Forms.Button();
            this.buttonAv = new System.Windows.Forms.Button();
            this.buttonShutter = new System.Windows.Forms.Button();
            this.pictureBoxHistogram = new System.Windows.Forms.PictureBox();
            this.groupBoxExtendedShooting = new System.Windows.Forms.GroupBox();
            this.groupBoxAutostart = new System.Windows.Forms.GroupBox();
            this.buttonAutostartSaveSettings = new System.Windows.Forms.Button();
            this.checkBoxAutostartEnable = new System.Windows.Forms.CheckBox();
            this.groupBoxSoftwareBracketing = new System.Windows.Forms.GroupBox();
            this.comboBoxSoftwareBracketingStep = new System.Windows.Forms.ComboBox();
            this.labelSoftwareBracketingStep = new System.Windows.Forms.Label();
            this.labelSoftwareBracketingCount = new System.Windows.Forms.Label();
            this.comboBoxSoftwareBracketingCount = new System.Windows.Forms.ComboBox();
            this.checkBoxSoftwareBracketingEnable = new System.Windows.Forms.CheckBox();
            this.groupBoxBulbMode = new System.Windows.Forms.GroupBox();
            this.textBoxBulbTimeout = new System.Windows.Forms.TextBox();
            this.groupBoxShutterButtonMode = new System.Windows.Forms.GroupBox();
            this.radioButtonShuttterButtonModeTimer = new System.Windows.Forms.RadioButton();
            this.radioButtonShuttterButtonModeNormal = new System.Windows.Forms.RadioButton();
            this.radioButtonShuttterButtonModeStartStop = new System.Windows.Forms.RadioButton();
            this.labelTimeout1 = new System.Windows.Forms.Label();
            this.labelTimeout2 = new System.Windows.Forms.Label();
            this.groupBoxPeriodicShooting = new System.Windows.Forms.GroupBox();
            this.textBoxPeriodicShootingPeriod = new System.Windows.Forms.TextBox();
            this.labelPeriodicShoutingCount = new System.Windows.Forms.Label();
            this.checkBoxPeriodicShootingLimitEnable = new System.Windows.Forms.CheckBox();
            this.checkBoxPeriodicShootingEnable = new System.Windows.Forms.CheckBox();
            this.labelPeriod1 = new System.Windows.Forms.Label();
            this.labelPeriod2 = new System.Windows.Forms.Label();
            this.labelStop1 = new System.Windows.Forms.Label();
            this.labelStop2 = new System.Windows.Forms.Label();
            this.textBoxPeriodicShootingLimit = new System.Windows.Forms.TextBox();
            this.listBoxDebug = new System.Windows.Forms.ListBox();
            this.groupBoxDebug = new System.Windows.Forms.GroupBox();
            this.buttonDebugPauseScroll = new System.Windows.Forms.Button();
            this.buttonDebugClear = new System.Windows.Forms.Button();
            this.textBoxSetTestData1 = new System.Windows.Forms.TextBox();
            this.textBoxSetTestData2 = new System.Windows.Forms.TextBox();
            this.textBoxSetTestData3 = new System.Windows.Forms.TextBox();
            this.textBoxSetTestData4 = new System.Windows.Forms.TextBox();
            this.textBoxSetTestCommand1 = new System.Windows.Forms.TextBox();
            this.groupBoxSetTest = new System.Windows.Forms.GroupBox();
            this.buttonTest = new System.Windows.Forms.Button();
            this.buttonTestSet = new System.Windows.Forms.Button();
            this.buttonTestGet = new System.Windows.Forms.Button();
            this.checkBoxCmd09 = new System.Windows.Forms.CheckBox();
            this.textBoxSetTestCommand2 = new System.Windows.Forms.TextBox();
            this.textBoxSetTestDataSize = new System.Windows.Forms.TextBox();
            this.groupBoxPhoto = new System.Windows.Forms.GroupBox();
            this.panelPhoto = new System.Windows.Forms.Panel();
            this.progressBarSaving = new System.Windows.Forms.ProgressBar();
            this.pictureBoxPhoto = new System.Windows.Forms.PictureBox();
            this.panelDebug = new System.Windows.Forms.Panel();
            this.saveFileDialogCameraSettings = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialogCameraSettings = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialogProgramSettings = new System.Windows.Forms.SaveFileDialog();
            this.timerPeriodicShooting = new System.Windows.Forms.Timer(this.components);
            this.timerBulb = new System.Windows.Forms.Timer(this.components);
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.menuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.photoSavingSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetZoomWithNewPhotoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.disablePreviewWithAutosaveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fullscreenPreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsPanelVisibleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.extendedShootingPanelVisibleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cameraBuffersPanelVisibleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.debugPanelVisibleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.languageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.languageEnglishToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.languagePolskiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.languageGermanToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.languageJapaneseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.languageSpanishToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.françaisToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.italianoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.svenskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.currentPhotoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectNextPhotoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectPreviousToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.triggerShutterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.makeNegativeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.debugModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cameraDebugModeOnToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cameraDebugModeOffToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.enableTCPServerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveFileDialogSaveAs = new System.Windows.Forms.SaveFileDialog();
            this.flowLayoutPanelPictureBrowser = new System.Windows.Forms.FlowLayoutPanel();
            this.groupBoxPhotoBrowser = new System.Windows.Forms.GroupBox();
            this.timerBulbCountdown = new System.Windows.Forms.Timer(this.components);
            this.timerPeriodicCountdown = new System.Windows.Forms.Timer(this.components);
            this.languageRussianToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBoxCurrentSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarZoom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHistogram)).BeginInit();
            this.groupBoxExtendedShooting.SuspendLayout();
            this.groupBoxAutostart.SuspendLayout();
            this.groupBoxSoftwareBracketing.SuspendLayout();
            this.groupBoxBulbMode.SuspendLayout();
            this.groupBoxShutterButtonMode.SuspendLayout();
            this.groupBoxPeriodicShooting.SuspendLayout();
            this.groupBoxDebug.SuspendLayout();
            this.groupBoxSetTest.SuspendLayout();
            this.groupBoxPhoto.SuspendLayout();
            this.panelPhoto.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPhoto)).BeginInit();
            this.panelDebug.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.groupBoxPhotoBrowser.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxCurrentSettings
            // 
            resources.ApplyResources(this.groupBoxCurrentSettings, "groupBoxCurrentSettings");
            this.groupBoxCurrentSettings.Controls.Add(this.checkBoxHistogram);
            this.groupBoxCurrentSettings.Controls.Add(this.labelShutterTimeout1);
            this.groupBoxCurrentSettings.Controls.Add(this.labelShutterTimeout2);
            this.groupBoxCurrentSettings.Controls.Add(this.buttonSelectNext);
            this.groupBoxCurrentSettings.Controls.Add(this.buttonSelectPrev);
            this.groupBoxCurrentSettings.Controls.Add(this.comboBoxBracketingValue);
            this.groupBoxCurrentSettings.Controls.Add(this.comboBoxBracketingCount);
            this.groupBoxCurrentSettings.Controls.Add(this.comboBoxWbBA);
            this.groupBoxCurrentSettings.Controls.Add(this.comboBoxWbGM);
            this.groupBoxCurrentSettings.Controls.Add(this.comboBoxWbTemp);
            this.groupBoxCurrentSettings.Controls.Add(this.comboBoxIsoMax);
            this.groupBoxCurrentSettings.Controls.Add(this.comboBoxIsoMin);
            this.groupBoxCurrentSettings.Controls.Add(this.buttonBracketingCount);
            this.groupBoxCurrentSettings.Controls.Add(this.buttonBracketingValue);
            this.groupBoxCurrentSettings.Controls.Add(this.label1);
            this.groupBoxCurrentSettings.Controls.Add(this.buttonIsoMax);
            this.groupBoxCurrentSettings.Controls.Add(this.buttonIsoMin);
            this.groupBoxCurrentSettings.Controls.Add(this.buttonWbBA);
            this.groupBoxCurrentSettings.Controls.Add(this.buttonWbGM);
            this.groupBoxCurrentSettings.Controls.Add(this.buttonWbTemp);
            this.groupBoxCurrentSettings.Controls.Add(this.buttonSaveAll);
            this.groupBoxCurrentSettings.Controls.Add(this.labelLens);
            this.groupBoxCurrentSettings.Controls.Add(this.buttonDeleteAll);
            this.groupBoxCurrentSettings.Controls.Add(this.comboBoxDrive);
            this.groupBoxCurrentSettings.Controls.Add(this.buttonDeletePhoto);
            this.groupBoxCurrentSettings.Controls.Add(this.checkBoxAutosave);
            this.groupBoxCurrentSettings.Controls.Add(this.labelFocalLength);
            this.groupBoxCurrentSettings.Controls.Add(this.buttonSavePhoto);
            this.groupBoxCurrentSettings.Controls.Add(this.labelCamera);
            this.groupBoxCurrentSettings.Controls.Add(this.buttonSaveAs);
            this.groupBoxCurrentSettings.Controls.Add(this.buttonDriveMode);
            this.groupBoxCurrentSettings.Controls.Add(this.comboBoxRawFormat);
            this.groupBoxCurrentSettings.Controls.Add(this.trackBarZoom);
            this.groupBoxCurrentSettings.Controls.Add(this.comboBoxFlashComp);
            this.groupBoxCurrentSettings.Controls.Add(this.buttonFlashComp);
            this.groupBoxCurrentSettings.Controls.Add(this.buttonDisconnect);
            this.groupBoxCurrentSettings.Controls.Add(this.checkBoxAfForShutter);
            this.groupBoxCurrentSettings.Controls.Add(this.comboBoxJpegQuality);
            this.groupBoxCurrentSettings.Controls.Add(this.buttonJpegQuality);
            this.groupBoxCurrentSettings.Controls.Add(this.comboBoxJpegResolution);
            this.groupBoxCurrentSettings.Controls.Add(this.buttonJpegResolution);
            this.groupBoxCurrentSettings.Controls.Add(this.buttonRawFormat);
            this.groupBoxCurrentSettings.Controls.Add(this.comboBoxImageFormat);
            this.groupBoxCurrentSettings.Controls.Add(this.buttonImageFormat);
            this.groupBoxCurrentSettings.Controls.Add(this.comboBoxWB);
            this.groupBoxCurrentSettings.Controls.Add(this.comboBoxFlashMode);
            this.groupBoxCurrentSettings.Controls.Add(this.labelAFPoint);
            this.groupBoxCurrentSettings.Controls.Add(this.labelSR);
            this.groupBoxCurrentSettings.Controls.Add(this.comboBoxIsoMode);
            this.groupBoxCurrentSettings.Controls.Add(this.labelFocusMode);
            this.groupBoxCurrentSettings.Controls.Add(this.buttonIsoMode);
            this.groupBoxCurrentSettings.Controls.Add(this.comboBoxUserExposureMode);
            this.groupBoxCurrentSettings.Controls.Add(this.comboBoxEv);
            this.groupBoxCurrentSettings.Controls.Add(this.comboBoxTv);
            this.groupBoxCurrentSettings.Controls.Add(this.buttonAf);
            this.groupBoxCurrentSettings.Controls.Add(this.comboBoxAv);
            this.groupBoxCurrentSettings.Controls.Add(this.labelAEMode);
            this.groupBoxCurrentSettings.Controls.Add(this.buttonGreen);
            this.groupBoxCurrentSettings.Controls.Add(this.buttonExposureMode);
            this.groupBoxCurrentSettings.Controls.Add(this.buttonFlashMode);
            this.groupBoxCurrentSettings.Controls.Add(this.buttonWB);
            this.groupBoxCurrentSettings.Controls.Add(this.buttonEv);
            this.groupBoxCurrentSettings.Controls.Add(this.buttonTv);
            this.groupBoxCurrentSettings.Controls.Add(this.buttonAv);
            this.groupBoxCurrentSettings.Controls.Add(this.buttonShutter);
            this.groupBoxCurrentSettings.Name = "groupBoxCurrentSettings";
            this.groupBoxCurrentSettings.TabStop = false;
            // 
            // checkBoxHistogram
            // 
            resources.ApplyResources(this.checkBoxHistogram, "checkBoxHistogram");
            this.checkBoxHistogram.Name = "checkBoxHistogram";
            this.checkBoxHistogram.UseVisualStyleBackColor = true;
            this.checkBoxHistogram.CheckedChanged += new System.EventHandler(this.checkBoxHistogram_CheckedChanged);
            // 
            // labelShutterTimeout1
            // 
            resources.ApplyResources(this.labelShutterTimeout1, "labelShutterTimeout1");
            this.labelShutterTimeout1.Name = "labelShutterTimeout1";
            // 
            // labelShutterTimeout2
            // 
            resources.ApplyResources(this.labelShutterTimeout2, "labelShutterTimeout2");
            this.labelShutterTimeout2.Name = "labelShutterTimeout2";
            // 
            // buttonSelectNext
            // 
            this.buttonSelectNext.Image = global::PK_Tether.Properties.Resources.ButtonNext;
            resources.ApplyResources(this.buttonSelectNext, "buttonSelectNext");
            this.buttonSelectNext.Name = "buttonSelectNext";
            this.buttonSelectNext.UseVisualStyleBackColor = true;
            this.buttonSelectNext.Click += new System.EventHandler(this.ButtonSelectNextClick);
            // 
            // buttonSelectPrev
            // 
            this.buttonSelectPrev.Image = global::PK_Tether.Properties.Resources.ButtonPrev;
            resources.ApplyResources(this.buttonSelectPrev, "buttonSelectPrev");
            this.buttonSelectPrev.Name = "buttonSelectPrev";
            this.buttonSelectPrev.UseVisualStyleBackColor = true;
            this.buttonSelectPrev.Click += new System.EventHandler(this.ButtonSelectPrevClick);
            // 
            // comboBoxBracketingValue
            // 
            this.comboBoxBracketingValue.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.comboBoxBracketingValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBracketingValue.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxBracketingValue, "comboBoxBracketingValue");
            this.comboBoxBracketingValue.Name = "comboBoxBracketingValue";
            this.comboBoxBracketingValue.DropDownClosed += new System.EventHandler(this.ComboBoxBracketingValueLeave);
            this.comboBoxBracketingValue.Leave += new System.EventHandler(this.ComboBoxBracketingValueLeave);
            // 
            // comboBoxBracketingCount
            // 
            this.comboBoxBracketingCount.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.comboBoxBracketingCount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBracketingCount.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxBracketingCount, "comboBoxBracketingCount");
            this.comboBoxBracketingCount.Name = "comboBoxBracketingCount";
            this.comboBoxBracketingCount.DropDownClosed += new System.EventHandler(this.ComboBoxBracketingCountLeave);
            this.comboBoxBracketingCount.Leave += new System.EventHandler(this.ComboBoxBracketingCountLeave);
            // 
            // comboBoxWbBA
            // 
            this.comboBoxWbBA.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.comboBoxWbBA.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxWbBA.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxWbBA, "comboBoxWbBA");
            this.comboBoxWbBA.Name = "comboBoxWbBA";
            this.comboBoxWbBA.DropDownClosed += new System.EventHandler(this.ComboBoxWbBALeave);
            this.comboBoxWbBA.Leave += new System.EventHandler(this.ComboBoxWbBALeave);
            // 
            // comboBoxWbGM
            // 
            this.comboBoxWbGM.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.comboBoxWbGM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxWbGM.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxWbGM, "comboBoxWbGM");
            this.comboBoxWbGM.Name = "comboBoxWbGM";
            this.comboBoxWbGM.DropDownClosed += new System.EventHandler(this.ComboBoxWbGMLeave);
            this.comboBoxWbGM.Leave += new System.EventHandler(this.ComboBoxWbGMLeave);
            // 
            // comboBoxWbTemp
            // 
            this.comboBoxWbTemp.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.comboBoxWbTemp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxWbTemp.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxWbTemp, "comboBoxWbTemp");
            this.comboBoxWbTemp.Name = "comboBoxWbTemp";
            this.comboBoxWbTemp.DropDownClosed += new System.EventHandler(this.ComboBoxWbTempLeave);
            this.comboBoxWbTemp.Leave += new System.EventHandler(this.ComboBoxWbTempLeave);
            // 
            // comboBoxIsoMax
            // 
            this.comboBoxIsoMax.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.comboBoxIsoMax.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxIsoMax.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxIsoMax, "comboBoxIsoMax");
            this.comboBoxIsoMax.Name = "comboBoxIsoMax";
            this.comboBoxIsoMax.DropDownClosed += new System.EventHandler(this.ComboBoxIsoMaxLeave);
            this.comboBoxIsoMax.Leave += new System.EventHandler(this.ComboBoxIsoMaxLeave);
            // 
            // comboBoxIsoMin
            // 
            this.comboBoxIsoMin.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.comboBoxIsoMin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxIsoMin.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxIsoMin, "comboBoxIsoMin");
            this.comboBoxIsoMin.Name = "comboBoxIsoMin";
            this.comboBoxIsoMin.DropDownClosed += new System.EventHandler(this.ComboBoxIsoMinLeave);
            this.comboBoxIsoMin.Leave += new System.EventHandler(this.ComboBoxIsoMinLeave);
            // 
            // buttonBracketingCount
            // 
            resources.ApplyResources(this.buttonBracketingCount, "buttonBracketingCount");
            this.buttonBracketingCount.Name = "buttonBracketingCount";
            this.buttonBracketingCount.UseVisualStyleBackColor = true;
            this.buttonBracketingCount.Click += new System.EventHandler(this.buttonBracketingCountClick);
            // 
            // buttonBracketingValue
            // 
            resources.ApplyResources(this.buttonBracketingValue, "buttonBracketingValue");
            this.buttonBracketingValue.Name = "buttonBracketingValue";
            this.buttonBracketingValue.UseVisualStyleBackColor = true;
            this.buttonBracketingValue.Click += new System.EventHandler(this.buttonBracketingValueClick);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // buttonIsoMax
            // 
            resources.ApplyResources(this.buttonIsoMax, "buttonIsoMax");
            this.buttonIsoMax.Name = "buttonIsoMax";
            this.buttonIsoMax.UseVisualStyleBackColor = true;
            this.buttonIsoMax.Click += new System.EventHandler(this.buttonIsoMaxClick);
            // 
            // buttonIsoMin
            // 
            resources.ApplyResources(this.buttonIsoMin, "buttonIsoMin");
            this.buttonIsoMin.Name = "buttonIsoMin";
            this.buttonIsoMin.UseVisualStyleBackColor = true;
            this.buttonIsoMin.Click += new System.EventHandler(this.buttonIsoMinClick);
            // 
            // buttonWbBA
            // 
            resources.ApplyResources(this.buttonWbBA, "buttonWbBA");
            this.buttonWbBA.Name = "buttonWbBA";
            this.buttonWbBA.UseVisualStyleBackColor = true;
            this.buttonWbBA.Click += new System.EventHandler(this.ButtonWbBAClick);
            // 
            // buttonWbGM
            // 
            resources.ApplyResources(this.buttonWbGM, "buttonWbGM");
            this.buttonWbGM.Name = "buttonWbGM";
            this.buttonWbGM.UseVisualStyleBackColor = true;
            this.buttonWbGM.Click += new System.EventHandler(this.ButtonWbGMClick);
            // 
            // buttonWbTemp
            // 
            resources.ApplyResources(this.buttonWbTemp, "buttonWbTemp");
            this.buttonWbTemp.Name = "buttonWbTemp";
            this.buttonWbTemp.UseVisualStyleBackColor = true;
            this.buttonWbTemp.Click += new System.EventHandler(this.ButtonWbTempClick);
            // 
            // buttonSaveAll
            // 
            resources.ApplyResources(this.buttonSaveAll, "buttonSaveAll");
            this.buttonSaveAll.Name = "buttonSaveAll";
            this.buttonSaveAll.UseVisualStyleBackColor = true;
            this.buttonSaveAll.Click += new System.EventHandler(this.ButtonSaveAllClick);
            // 
            // labelLens
            // 
            resources.ApplyResources(this.labelLens, "labelLens");
            this.labelLens.Name = "labelLens";
            // 
            // buttonDeleteAll
            // 
            resources.ApplyResources(this.buttonDeleteAll, "buttonDeleteAll");
            this.buttonDeleteAll.Name = "buttonDeleteAll";
            this.buttonDeleteAll.UseVisualStyleBackColor = true;
            this.buttonDeleteAll.Click += new System.EventHandler(this.ButtonDeleteAllClick);
            // 
            // comboBoxDrive
            // 
            this.comboBoxDrive.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.comboBoxDrive.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDrive.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxDrive, "comboBoxDrive");
            this.comboBoxDrive.Name = "comboBoxDrive";
            this.comboBoxDrive.DropDownClosed += new System.EventHandler(this.ComboBoxDriveLeave);
            this.comboBoxDrive.Leave += new System.EventHandler(this.ComboBoxDriveLeave);
            // 
            // buttonDeletePhoto
            // 
            resources.ApplyResources(this.buttonDeletePhoto, "buttonDeletePhoto");
            this.buttonDeletePhoto.Name = "buttonDeletePhoto";
            this.buttonDeletePhoto.UseVisualStyleBackColor = true;
            this.buttonDeletePhoto.Click += new System.EventHandler(this.ButtonDeletePhotoClick);
            // 
            // checkBoxAutosave
            // 
            resources.ApplyResources(this.checkBoxAutosave, "checkBoxAutosave");
            this.checkBoxAutosave.Name = "checkBoxAutosave";
            this.checkBoxAutosave.UseVisualStyleBackColor = true;
            this.checkBoxAutosave.CheckedChanged += new System.EventHandler(this.CheckBoxAutosaveCheckedChanged);
            // 
            // labelFocalLength
            // 
            resources.ApplyResources(this.labelFocalLength, "labelFocalLength");
            this.labelFocalLength.Name = "labelFocalLength";
            // 
            // buttonSavePhoto
            // 
            resources.ApplyResources(this.buttonSavePhoto, "buttonSavePhoto");
            this.buttonSavePhoto.Name = "buttonSavePhoto";
            this.buttonSavePhoto.UseVisualStyleBackColor = true;
            this.buttonSavePhoto.Click += new System.EventHandler(this.ButtonSavePhotoClick);
            // 
            // labelCamera
            // 
            resources.ApplyResources(this.labelCamera, "labelCamera");
            this.labelCamera.Name = "labelCamera";
            // 
            // buttonSaveAs
            // 
            resources.ApplyResources(this.buttonSaveAs, "buttonSaveAs");
            this.buttonSaveAs.Name = "buttonSaveAs";
            this.buttonSaveAs.UseVisualStyleBackColor = true;
            this.buttonSaveAs.Click += new System.EventHandler(this.ButtonSaveAsClick);
            // 
            // buttonDriveMode
            // 
            resources.ApplyResources(this.buttonDriveMode, "buttonDriveMode");
            this.buttonDriveMode.Name = "buttonDriveMode";
            this.buttonDriveMode.UseVisualStyleBackColor = true;
            this.buttonDriveMode.Click += new System.EventHandler(this.ButtonDriveModeClick);
            // 
            // comboBoxRawFormat
            // 
            this.comboBoxRawFormat.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.comboBoxRawFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRawFormat.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxRawFormat, "comboBoxRawFormat");
            this.comboBoxRawFormat.Name = "comboBoxRawFormat";
            this.comboBoxRawFormat.DropDownClosed += new System.EventHandler(this.ComboBoxRawFormatLeave);
            this.comboBoxRawFormat.Leave += new System.EventHandler(this.ComboBoxRawFormatLeave);
            // 
            // trackBarZoom
            // 
            resources.ApplyResources(this.trackBarZoom, "trackBarZoom");
            this.trackBarZoom.Maximum = 5;
            this.trackBarZoom.Minimum = 1;
            this.trackBarZoom.Name = "trackBarZoom";
            this.trackBarZoom.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.trackBarZoom.Value = 1;
            this.trackBarZoom.ValueChanged += new System.EventHandler(this.TrackBarZoomValueChanged);
            // 
            // comboBoxFlashComp
            // 
            this.comboBoxFlashComp.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.comboBoxFlashComp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFlashComp.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxFlashComp, "comboBoxFlashComp");
            this.comboBoxFlashComp.Name = "comboBoxFlashComp";
            this.comboBoxFlashComp.DropDownClosed += new System.EventHandler(this.ComboBoxFlashCompLeave);
            this.comboBoxFlashComp.Leave += new System.EventHandler(this.ComboBoxFlashCompLeave);
            // 
            // buttonFlashComp
            // 
            this.buttonFlashComp.Image = global::PK_Tether.Properties.Resources.FlashComp;
            resources.ApplyResources(this.buttonFlashComp, "buttonFlashComp");
            this.buttonFlashComp.Name = "buttonFlashComp";
            this.buttonFlashComp.UseVisualStyleBackColor = true;
            this.buttonFlashComp.Click += new System.EventHandler(this.ButtonFlashCompClick);
            // 
            // buttonDisconnect
            // 
            resources.ApplyResources(this.buttonDisconnect, "buttonDisconnect");
            this.buttonDisconnect.Name = "buttonDisconnect";
            this.buttonDisconnect.UseVisualStyleBackColor = true;
            this.buttonDisconnect.Click += new System.EventHandler(this.ButtonDisconnectClick);
            // 
            // checkBoxAfForShutter
            // 
            resources.ApplyResources(this.checkBoxAfForShutter, "checkBoxAfForShutter");
            this.checkBoxAfForShutter.Name = "checkBoxAfForShutter";
            this.checkBoxAfForShutter.UseVisualStyleBackColor = true;
            // 
            // comboBoxJpegQuality
            // 
            this.comboBoxJpegQuality.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.comboBoxJpegQuality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxJpegQuality.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxJpegQuality, "comboBoxJpegQuality");
            this.comboBoxJpegQuality.Name = "comboBoxJpegQuality";
            this.comboBoxJpegQuality.DropDownClosed += new System.EventHandler(this.ComboBoxJpegQualityLeave);
            this.comboBoxJpegQuality.Leave += new System.EventHandler(this.ComboBoxJpegQualityLeave);
            // 
            // buttonJpegQuality
            // 
            resources.ApplyResources(this.buttonJpegQuality, "buttonJpegQuality");
            this.buttonJpegQuality.Name = "buttonJpegQuality";
            this.buttonJpegQuality.UseVisualStyleBackColor = true;
            this.buttonJpegQuality.Click += new System.EventHandler(this.ButtonJpegQualityClick);
            // 
            // comboBoxJpegResolution
            // 
            this.comboBoxJpegResolution.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.comboBoxJpegResolution.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxJpegResolution.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxJpegResolution, "comboBoxJpegResolution");
            this.comboBoxJpegResolution.Name = "comboBoxJpegResolution";
            this.comboBoxJpegResolution.DropDownClosed += new System.EventHandler(this.ComboBoxJpegResolutionLeave);
            this.comboBoxJpegResolution.Leave += new System.EventHandler(this.ComboBoxJpegResolutionLeave);
            // 
            // buttonJpegResolution
            // 
            resources.ApplyResources(this.buttonJpegResolution, "buttonJpegResolution");
            this.buttonJpegResolution.Name = "buttonJpegResolution";
            this.buttonJpegResolution.UseVisualStyleBackColor = true;
            this.buttonJpegResolution.Click += new System.EventHandler(this.ButtonJpegResolutionClick);
            // 
            // buttonRawFormat
            // 
            resources.ApplyResources(this.buttonRawFormat, "buttonRawFormat");
            this.buttonRawFormat.Name = "buttonRawFormat";
            this.buttonRawFormat.UseVisualStyleBackColor = true;
            this.buttonRawFormat.Click += new System.EventHandler(this.ButtonRawFormatClick);
            // 
            // comboBoxImageFormat
            // 
            this.comboBoxImageFormat.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.comboBoxImageFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxImageFormat.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxImageFormat, "comboBoxImageFormat");
            this.comboBoxImageFormat.Name = "comboBoxImageFormat";
            this.comboBoxImageFormat.DropDownClosed += new System.EventHandler(this.ComboBoxImageFormatLeave);
            this.comboBoxImageFormat.Leave += new System.EventHandler(this.ComboBoxImageFormatLeave);
            // 
            // buttonImageFormat
            // 
            resources.ApplyResources(this.buttonImageFormat, "buttonImageFormat");
            this.buttonImageFormat.Name = "buttonImageFormat";
            this.buttonImageFormat.UseVisualStyleBackColor = true;
            this.buttonImageFormat.Click += new System.EventHandler(this.ButtonImageFormatClick);
            // 
            // comboBoxWB
            // 
            this.comboBoxWB.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.comboBoxWB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxWB.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxWB, "comboBoxWB");
            this.comboBoxWB.Name = "comboBoxWB";
            this.comboBoxWB.DropDownClosed += new System.EventHandler(this.ComboBoxWBLeave);
            this.comboBoxWB.Leave += new System.EventHandler(this.ComboBoxWBLeave);
            // 
            // comboBoxFlashMode
            // 
            this.comboBoxFlashMode.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.comboBoxFlashMode.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxFlashMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFlashMode.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxFlashMode, "comboBoxFlashMode");
            this.comboBoxFlashMode.Name = "comboBoxFlashMode";
            this.comboBoxFlashMode.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ComboBoxFlashModeDrawItem);
            this.comboBoxFlashMode.DropDownClosed += new System.EventHandler(this.ComboBoxFlashModeLeave);
            this.comboBoxFlashMode.Leave += new System.EventHandler(this.ComboBoxFlashModeLeave);
            // 
            // labelAFPoint
            // 
            resources.ApplyResources(this.labelAFPoint, "labelAFPoint");
            this.labelAFPoint.Name = "labelAFPoint";
            // 
            // labelSR
            // 
            resources.ApplyResources(this.labelSR, "labelSR");
            this.labelSR.Name = "labelSR";
            // 
            // comboBoxIsoMode
            // 
            this.comboBoxIsoMode.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.comboBoxIsoMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxIsoMode.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxIsoMode, "comboBoxIsoMode");
            this.comboBoxIsoMode.Name = "comboBoxIsoMode";
            this.comboBoxIsoMode.DropDownClosed += new System.EventHandler(this.ComboBoxIsoModeLeave);
            this.comboBoxIsoMode.Leave += new System.EventHandler(this.ComboBoxIsoModeLeave);
            // 
            // labelFocusMode
            // 
            resources.ApplyResources(this.labelFocusMode, "labelFocusMode");
            this.labelFocusMode.Name = "labelFocusMode";
            // 
            // buttonIsoMode
            // 
            resources.ApplyResources(this.buttonIsoMode, "buttonIsoMode");
            this.buttonIsoMode.Name = "buttonIsoMode";
            this.buttonIsoMode.UseVisualStyleBackColor = true;
            this.buttonIsoMode.Click += new System.EventHandler(this.ButtonIsoModeClick);
            // 
            // comboBoxUserExposureMode
            // 
            this.comboBoxUserExposureMode.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.comboBoxUserExposureMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUserExposureMode.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxUserExposureMode, "comboBoxUserExposureMode");
            this.comboBoxUserExposureMode.Name = "comboBoxUserExposureMode";
            this.comboBoxUserExposureMode.DropDownClosed += new System.EventHandler(this.ComboBoxUserExposureModeLeave);
            this.comboBoxUserExposureMode.Leave += new System.EventHandler(this.ComboBoxUserExposureModeLeave);
            // 
            // comboBoxEv
            // 
            this.comboBoxEv.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.comboBoxEv.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEv.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxEv, "comboBoxEv");
            this.comboBoxEv.Name = "comboBoxEv";
            this.comboBoxEv.DropDownClosed += new System.EventHandler(this.ComboBoxECLeave);
            this.comboBoxEv.Leave += new System.EventHandler(this.ComboBoxECLeave);
            // 
            // comboBoxTv
            // 
            this.comboBoxTv.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.comboBoxTv.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTv.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxTv, "comboBoxTv");
            this.comboBoxTv.Name = "comboBoxTv";
            this.comboBoxTv.DropDownClosed += new System.EventHandler(this.ComboBoxTvLeave);
            this.comboBoxTv.Leave += new System.EventHandler(this.ComboBoxTvLeave);
            // 
            // buttonAf
            // 
            resources.ApplyResources(this.buttonAf, "buttonAf");
            this.buttonAf.Name = "buttonAf";
            this.buttonAf.UseVisualStyleBackColor = true;
            this.buttonAf.Click += new System.EventHandler(this.ButtonAfClick);
            // 
            // comboBoxAv
            // 
            this.comboBoxAv.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.comboBoxAv.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAv.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxAv, "comboBoxAv");
            this.comboBoxAv.Name = "comboBoxAv";
            this.comboBoxAv.DropDownClosed += new System.EventHandler(this.ComboBoxAvLeave);
            this.comboBoxAv.Leave += new System.EventHandler(this.ComboBoxAvLeave);
            // 
            // labelAEMode
            // 
            resources.ApplyResources(this.labelAEMode, "labelAEMode");
            this.labelAEMode.Name = "labelAEMode";
            // 
            // buttonGreen
            // 
            this.buttonGreen.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            resources.ApplyResources(this.buttonGreen, "buttonGreen");
            this.buttonGreen.Name = "buttonGreen";
            this.buttonGreen.UseVisualStyleBackColor = false;
            this.buttonGreen.Click += new System.EventHandler(this.ButtonGreenClick);
            // 
            // buttonExposureMode
            // 
            resources.ApplyResources(this.buttonExposureMode, "buttonExposureMode");
            this.buttonExposureMode.Name = "buttonExposureMode";
            this.buttonExposureMode.UseVisualStyleBackColor = true;
            this.buttonExposureMode.Click += new System.EventHandler(this.ButtonExposureModeClick);
            // 
            // buttonFlashMode
            // 
            resources.ApplyResources(this.buttonFlashMode, "buttonFlashMode");
            this.buttonFlashMode.Name = "buttonFlashMode";
            this.buttonFlashMode.UseVisualStyleBackColor = true;
            this.buttonFlashMode.Click += new System.EventHandler(this.ButtonFlashModeClick);
            // 
            // buttonWB
            // 
            resources.ApplyResources(this.buttonWB, "buttonWB");
            this.buttonWB.Name = "buttonWB";
            this.buttonWB.UseVisualStyleBackColor = true;
            this.buttonWB.Click += new System.EventHandler(this.ButtonWBClick);
            // 
            // buttonEv
            // 
            this.buttonEv.Image = global::PK_Tether.Properties.Resources.EvComp;
            resources.ApplyResources(this.buttonEv, "buttonEv");
            this.buttonEv.Name = "buttonEv";
            this.buttonEv.UseVisualStyleBackColor = true;
            this.buttonEv.Click += new System.EventHandler(this.ButtonECClick);
            // 
            // buttonTv
            // 
            resources.ApplyResources(this.buttonTv, "buttonTv");
            this.buttonTv.Name = "buttonTv";
            this.buttonTv.UseVisualStyleBackColor = true;
            this.buttonTv.Click += new System.EventHandler(this.ButtonTvClick);
            // 
            // buttonAv
            // 
            resources.ApplyResources(this.buttonAv, "buttonAv");
            this.buttonAv.Name = "buttonAv";
            this.buttonAv.UseVisualStyleBackColor = true;
            this.buttonAv.Click += new System.EventHandler(this.ButtonAvClick);
            // 
            // buttonShutter
            // 
            resources.ApplyResources(this.buttonShutter, "buttonShutter");
            this.buttonShutter.Name = "buttonShutter";
            this.buttonShutter.UseVisualStyleBackColor = true;
            this.buttonShutter.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ButtonShutterMouseDown);
            this.buttonShutter.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ButtonShutterMouseUp);
            // 
            // pictureBoxHistogram
            // 
            resources.ApplyResources(this.pictureBoxHistogram, "pictureBoxHistogram");
            this.pictureBoxHistogram.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxHistogram.Name = "pictureBoxHistogram";
            this.pictureBoxHistogram.TabStop = false;
            // 
            // groupBoxExtendedShooting
            // 
            resources.ApplyResources(this.groupBoxExtendedShooting, "groupBoxExtendedShooting");
            this.groupBoxExtendedShooting.Controls.Add(this.groupBoxAutostart);
            this.groupBoxExtendedShooting.Controls.Add(this.groupBoxSoftwareBracketing);
            this.groupBoxExtendedShooting.Controls.Add(this.groupBoxBulbMode);
            this.groupBoxExtendedShooting.Controls.Add(this.groupBoxPeriodicShooting);
            this.groupBoxExtendedShooting.Name = "groupBoxExtendedShooting";
            this.groupBoxExtendedShooting.TabStop = false;
            // 
            // groupBoxAutostart
            // 
            this.groupBoxAutostart.Controls.Add(this.buttonAutostartSaveSettings);
            this.groupBoxAutostart.Controls.Add(this.checkBoxAutostartEnable);
            resources.ApplyResources(this.groupBoxAutostart, "groupBoxAutostart");
            this.groupBoxAutostart.Name = "groupBoxAutostart";
            this.groupBoxAutostart.TabStop = false;
            // 
            // buttonAutostartSaveSettings
            // 
            resources.ApplyResources(this.buttonAutostartSaveSettings, "buttonAutostartSaveSettings");
            this.buttonAutostartSaveSettings.Name = "buttonAutostartSaveSettings";
            this.buttonAutostartSaveSettings.UseVisualStyleBackColor = true;
            this.buttonAutostartSaveSettings.Click += new System.EventHandler(this.buttonAutostartSaveSettings_Click);
            // 
            // checkBoxAutostartEnable
            // 
            resources.ApplyResources(this.checkBoxAutostartEnable, "checkBoxAutostartEnable");
            this.checkBoxAutostartEnable.Name = "checkBoxAutostartEnable";
            this.checkBoxAutostartEnable.UseVisualStyleBackColor = true;
            // 
            // groupBoxSoftwareBracketing
            // 
            this.groupBoxSoftwareBracketing.Controls.Add(this.comboBoxSoftwareBracketingStep);
            this.groupBoxSoftwareBracketing.Controls.Add(this.labelSoftwareBracketingStep);
            this.groupBoxSoftwareBracketing.Controls.Add(this.labelSoftwareBracketingCount);
            this.groupBoxSoftwareBracketing.Controls.Add(this.comboBoxSoftwareBracketingCount);
            this.groupBoxSoftwareBracketing.Controls.Add(this.checkBoxSoftwareBracketingEnable);
            resources.ApplyResources(this.groupBoxSoftwareBracketing, "groupBoxSoftwareBracketing");
            this.groupBoxSoftwareBracketing.Name = "groupBoxSoftwareBracketing";
            this.groupBoxSoftwareBracketing.TabStop = false;
            // 
            // comboBoxSoftwareBracketingStep
            // 
            this.comboBoxSoftwareBracketingStep.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.comboBoxSoftwareBracketingStep.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSoftwareBracketingStep.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxSoftwareBracketingStep, "comboBoxSoftwareBracketingStep");
            this.comboBoxSoftwareBracketingStep.Name = "comboBoxSoftwareBracketingStep";
            this.comboBoxSoftwareBracketingStep.SelectedIndexChanged += new System.EventHandler(this.ExtendedShuttingParamChanged);
            // 
            // labelSoftwareBracketingStep
            // 
            resources.ApplyResources(this.labelSoftwareBracketingStep, "labelSoftwareBracketingStep");
            this.labelSoftwareBracketingStep.Name = "labelSoftwareBracketingStep";
            // 
            // labelSoftwareBracketingCount
            // 
            resources.ApplyResources(this.labelSoftwareBracketingCount, "labelSoftwareBracketingCount");
            this.labelSoftwareBracketingCount.Name = "labelSoftwareBracketingCount";
            // 
            // comboBoxSoftwareBracketingCount
            // 
            this.comboBoxSoftwareBracketingCount.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.comboBoxSoftwareBracketingCount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSoftwareBracketingCount.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxSoftwareBracketingCount, "comboBoxSoftwareBracketingCount");
            this.comboBoxSoftwareBracketingCount.Name = "comboBoxSoftwareBracketingCount";
            this.comboBoxSoftwareBracketingCount.SelectedIndexChanged += new System.EventHandler(this.ExtendedShuttingParamChanged);
            // 
            // checkBoxSoftwareBracketingEnable
            // 
            resources.ApplyResources(this.checkBoxSoftwareBracketingEnable, "checkBoxSoftwareBracketingEnable");
            this.checkBoxSoftwareBracketingEnable.Name = "checkBoxSoftwareBracketingEnable";
            this.checkBoxSoftwareBracketingEnable.UseVisualStyleBackColor = true;
            this.checkBoxSoftwareBracketingEnable.CheckedChanged += new System.EventHandler(this.CheckBoxSoftwareBracketingEnableCheckedChanged);
            // 
            // groupBoxBulbMode
            // 
            this.groupBoxBulbMode.Controls.Add(this.textBoxBulbTimeout);
            this.groupBoxBulbMode.Controls.Add(this.groupBoxShutterButtonMode);
            this.groupBoxBulbMode.Controls.Add(this.labelTimeout1);
            this.groupBoxBulbMode.Controls.Add(this.labelTimeout2);
            resources.ApplyResources(this.groupBoxBulbMode, "groupBoxBulbMode");
            this.groupBoxBulbMode.Name = "groupBoxBulbMode";
            this.groupBoxBulbMode.TabStop = false;
            // 
            // textBoxBulbTimeout
            // 
            resources.ApplyResources(this.textBoxBulbTimeout, "textBoxBulbTimeout");
            this.textBoxBulbTimeout.Name = "textBoxBulbTimeout";
            this.textBoxBulbTimeout.TextChanged += new System.EventHandler(this.ExtendedShuttingParamChanged);
            // 
            // groupBoxShutterButtonMode
            // 
            this.groupBoxShutterButtonMode.Controls.Add(this.radioButtonShuttterButtonModeTimer);
            this.groupBoxShutterButtonMode.Controls.Add(this.radioButtonShuttterButtonModeNormal);
            this.groupBoxShutterButtonMode.Controls.Add(this.radioButtonShuttterButtonModeStartStop);
            resources.ApplyResources(this.groupBoxShutterButtonMode, "groupBoxShutterButtonMode");
            this.groupBoxShutterButtonMode.Name = "groupBoxShutterButtonMode";
            this.groupBoxShutterButtonMode.TabStop = false;
            // 
            // radioButtonShuttterButtonModeTimer
            // 
            resources.ApplyResources(this.radioButtonShuttterButtonModeTimer, "radioButtonShuttterButtonModeTimer");
            this.radioButtonShuttterButtonModeTimer.Name = "radioButtonShuttterButtonModeTimer";
            this.radioButtonShuttterButtonModeTimer.TabStop = true;
            this.radioButtonShuttterButtonModeTimer.UseVisualStyleBackColor = true;
            this.radioButtonShuttterButtonModeTimer.CheckedChanged += new System.EventHandler(this.ExtendedShuttingParamChanged);
            // 
            // radioButtonShuttterButtonModeNormal
            // 
            resources.ApplyResources(this.radioButtonShuttterButtonModeNormal, "radioButtonShuttterButtonModeNormal");
            this.radioButtonShuttterButtonModeNormal.Checked = true;
            this.radioButtonShuttterButtonModeNormal.Name = "radioButtonShuttterButtonModeNormal";
            this.radioButtonShuttterButtonModeNormal.TabStop = true;
            this.radioButtonShuttterButtonModeNormal.UseVisualStyleBackColor = true;
            this.radioButtonShuttterButtonModeNormal.CheckedChanged += new System.EventHandler(this.ExtendedShuttingParamChanged);
            // 
            // radioButtonShuttterButtonModeStartStop
            // 
            resources.ApplyResources(this.radioButtonShuttterButtonModeStartStop, "radioButtonShuttterButtonModeStartStop");
            this.radioButtonShuttterButtonModeStartStop.Name = "radioButtonShuttterButtonModeStartStop";
            this.radioButtonShuttterButtonModeStartStop.TabStop = true;
            this.radioButtonShuttterButtonModeStartStop.UseVisualStyleBackColor = true;
            this.radioButtonShuttterButtonModeStartStop.CheckedChanged += new System.EventHandler(this.ExtendedShuttingParamChanged);
            // 
            // labelTimeout1
            // 
            resources.ApplyResources(this.labelTimeout1, "labelTimeout1");
            this.labelTimeout1.Name = "labelTimeout1";
            // 
            // labelTimeout2
            // 
            resources.ApplyResources(this.labelTimeout2, "labelTimeout2");
            this.labelTimeout2.Name = "labelTimeout2";
            // 
            // groupBoxPeriodicShooting
            // 
            this.groupBoxPeriodicShooting.Controls.Add(this.textBoxPeriodicShootingPeriod);
            this.groupBoxPeriodicShooting.Controls.Add(this.labelPeriodicShoutingCount);
            this.groupBoxPeriodicShooting.Controls.Add(this.checkBoxPeriodicShootingLimitEnable);
            this.groupBoxPeriodicShooting.Controls.Add(this.checkBoxPeriodicShootingEnable);
            this.groupBoxPeriodicShooting.Controls.Add(this.labelPeriod1);
            this.groupBoxPeriodicShooting.Controls.Add(this.labelPeriod2);
            this.groupBoxPeriodicShooting.Controls.Add(this.labelStop1);
            this.groupBoxPeriodicShooting.Controls.Add(this.labelStop2);
            this.groupBoxPeriodicShooting.Controls.Add(this.textBoxPeriodicShootingLimit);
            resources.ApplyResources(this.groupBoxPeriodicShooting, "groupBoxPeriodicShooting");
            this.groupBoxPeriodicShooting.Name = "groupBoxPeriodicShooting";
            this.groupBoxPeriodicShooting.TabStop = false;
            // 
            // textBoxPeriodicShootingPeriod
            // 
            resources.ApplyResources(this.textBoxPeriodicShootingPeriod, "textBoxPeriodicShootingPeriod");
            this.textBoxPeriodicShootingPeriod.Name = "textBoxPeriodicShootingPeriod";
            this.textBoxPeriodicShootingPeriod.TextChanged += new System.EventHandler(this.ExtendedShuttingParamChanged);
            // 
            // labelPeriodicShoutingCount
            // 
            resources.ApplyResources(this.labelPeriodicShoutingCount, "labelPeriodicShoutingCount");
            this.labelPeriodicShoutingCount.Name = "labelPeriodicShoutingCount";
            // 
            // checkBoxPeriodicShootingLimitEnable
            // 
            resources.ApplyResources(this.checkBoxPeriodicShootingLimitEnable, "checkBoxPeriodicShootingLimitEnable");
            this.checkBoxPeriodicShootingLimitEnable.Name = "checkBoxPeriodicShootingLimitEnable";
            this.checkBoxPeriodicShootingLimitEnable.UseVisualStyleBackColor = true;
            this.checkBoxPeriodicShootingLimitEnable.CheckedChanged += new System.EventHandler(this.ExtendedShuttingParamChanged);
            // 
            // checkBoxPeriodicShootingEnable
            // 
            resources.ApplyResources(this.checkBoxPeriodicShootingEnable, "checkBoxPeriodicShootingEnable");
            this.checkBoxPeriodicShootingEnable.Name = "checkBoxPeriodicShootingEnable";
            this.checkBoxPeriodicShootingEnable.UseVisualStyleBackColor = true;
            this.checkBoxPeriodicShootingEnable.CheckedChanged += new System.EventHandler(this.CheckBoxPeriodicShootingEnableCheckedChanged);
            // 
            // labelPeriod1
            // 
            resources.ApplyResources(this.labelPeriod1, "labelPeriod1");
            this.labelPeriod1.Name = "labelPeriod1";
            // 
            // labelPeriod2
            // 
            resources.ApplyResources(this.labelPeriod2, "labelPeriod2");
            this.labelPeriod2.Name = "labelPeriod2";
            // 
            // labelStop1
            // 
            resources.ApplyResources(this.labelStop1, "labelStop1");
            this.labelStop1.Name = "labelStop1";
            // 
            // labelStop2
            // 
            resources.ApplyResources(this.labelStop2, "labelStop2");
            this.labelStop2.Name = "labelStop2";
            // 
            // textBoxPeriodicShootingLimit
            // 
            resources.ApplyResources(this.textBoxPeriodicShootingLimit, "textBoxPeriodicShootingLimit");
            this.textBoxPeriodicShootingLimit.Name = "textBoxPeriodicShootingLimit";
            this.textBoxPeriodicShootingLimit.TextChanged += new System.EventHandler(this.ExtendedShuttingParamChanged);
            // 
            // listBoxDebug
            // 
            resources.ApplyResources(this.listBoxDebug, "listBoxDebug");
            this.listBoxDebug.FormattingEnabled = true;
            this.listBoxDebug.Name = "listBoxDebug";
            // 
            // groupBoxDebug
            // 
            resources.ApplyResources(this.groupBoxDebug, "groupBoxDebug");
            this.groupBoxDebug.Controls.Add(this.listBoxDebug);
            this.groupBoxDebug.Controls.Add(this.buttonDebugPauseScroll);
            this.groupBoxDebug.Controls.Add(this.buttonDebugClear);
            this.groupBoxDebug.Name = "groupBoxDebug";
            this.groupBoxDebug.TabStop = false;
            // 
            // buttonDebugPauseScroll
            // 
            resources.ApplyResources(this.buttonDebugPauseScroll, "buttonDebugPauseScroll");
            this.buttonDebugPauseScroll.Name = "buttonDebugPauseScroll";
            this.buttonDebugPauseScroll.UseVisualStyleBackColor = true;
            this.buttonDebugPauseScroll.Click += new System.EventHandler(this.buttonDebugPauseScroll_Click);
            // 
            // buttonDebugClear
            // 
            resources.ApplyResources(this.buttonDebugClear, "buttonDebugClear");
            this.buttonDebugClear.Name = "buttonDebugClear";
            this.buttonDebugClear.UseVisualStyleBackColor = true;
            this.buttonDebugClear.Click += new System.EventHandler(this.ButtonDebugClearClick);
            // 
            // textBoxSetTestData1
            // 
            resources.ApplyResources(this.textBoxSetTestData1, "textBoxSetTestData1");
            this.textBoxSetTestData1.Name = "textBoxSetTestData1";
            // 
            // textBoxSetTestData2
            // 
            resources.ApplyResources(this.textBoxSetTestData2, "textBoxSetTestData2");
            this.textBoxSetTestData2.Name = "textBoxSetTestData2";
            // 
            // textBoxSetTestData3
            // 
            resources.ApplyResources(this.textBoxSetTestData3, "textBoxSetTestData3");
            this.textBoxSetTestData3.Name = "textBoxSetTestData3";
            // 
            // textBoxSetTestData4
            // 
            resources.ApplyResources(this.textBoxSetTestData4, "textBoxSetTestData4");
            this.textBoxSetTestData4.Name = "textBoxSetTestData4";
            // 
            // textBoxSetTestCommand1
            // 
            resources.ApplyResources(this.textBoxSetTestCommand1, "textBoxSetTestCommand1");
            this.textBoxSetTestCommand1.Name = "textBoxSetTestCommand1";
            // 
            // groupBoxSetTest
            // 
            resources.ApplyResources(this.groupBoxSetTest, "groupBoxSetTest");
            this.groupBoxSetTest.Controls.Add(this.buttonTest);
            this.groupBoxSetTest.Controls.Add(this.buttonTestSet);
            this.groupBoxSetTest.Controls.Add(this.buttonTestGet);
            this.groupBoxSetTest.Controls.Add(this.checkBoxCmd09);
            this.groupBoxSetTest.Controls.Add(this.textBoxSetTestCommand2);
            this.groupBoxSetTest.Controls.Add(this.textBoxSetTestDataSize);
            this.groupBoxSetTest.Controls.Add(this.textBoxSetTestCommand1);
            this.groupBoxSetTest.Controls.Add(this.textBoxSetTestData1);
            this.groupBoxSetTest.Controls.Add(this.textBoxSetTestData4);
            this.groupBoxSetTest.Controls.Add(this.textBoxSetTestData2);
            this.groupBoxSetTest.Controls.Add(this.textBoxSetTestData3);
            this.groupBoxSetTest.Name = "groupBoxSetTest";
            this.groupBoxSetTest.TabStop = false;
            // 
            // buttonTest
            // 
            resources.ApplyResources(this.buttonTest, "buttonTest");
            this.buttonTest.Name = "buttonTest";
            this.buttonTest.UseVisualStyleBackColor = true;
            this.buttonTest.Click += new System.EventHandler(this.ButtonTestClick);
            // 
            // buttonTestSet
            // 
            resources.ApplyResources(this.buttonTestSet, "buttonTestSet");
            this.buttonTestSet.Name = "buttonTestSet";
            this.buttonTestSet.UseVisualStyleBackColor = true;
            this.buttonTestSet.Click += new System.EventHandler(this.buttonTestSet_Click);
            // 
            // buttonTestGet
            // 
            resources.ApplyResources(this.buttonTestGet, "buttonTestGet");
            this.buttonTestGet.Name = "buttonTestGet";
            this.buttonTestGet.UseVisualStyleBackColor = true;
            this.buttonTestGet.Click += new System.EventHandler(this.buttonTestGet_Click);
            // 
            // checkBoxCmd09
            // 
            resources.ApplyResources(this.checkBoxCmd09, "checkBoxCmd09");
            this.checkBoxCmd09.Name = "checkBoxCmd09";
            this.checkBoxCmd09.UseVisualStyleBackColor = true;
            // 
            // textBoxSetTestCommand2
            // 
            resources.ApplyResources(this.textBoxSetTestCommand2, "textBoxSetTestCommand2");
            this.textBoxSetTestCommand2.Name = "textBoxSetTestCommand2";
            // 
            // textBoxSetTestDataSize
            // 
            resources.ApplyResources(this.textBoxSetTestDataSize, "textBoxSetTestDataSize");
            this.textBoxSetTestDataSize.Name = "textBoxSetTestDataSize";
            // 
            // groupBoxPhoto
            // 
            resources.ApplyResources(this.groupBoxPhoto, "groupBoxPhoto");
            this.groupBoxPhoto.Controls.Add(this.panelPhoto);
            this.groupBoxPhoto.Name = "groupBoxPhoto";
            this.groupBoxPhoto.TabStop = false;
            // 
            // panelPhoto
            // 
            resources.ApplyResources(this.panelPhoto, "panelPhoto");
            this.panelPhoto.Controls.Add(this.pictureBoxHistogram);
            this.panelPhoto.Controls.Add(this.progressBarSaving);
            this.panelPhoto.Controls.Add(this.pictureBoxPhoto);
            this.panelPhoto.Name = "panelPhoto";
            // 
            // progressBarSaving
            // 
            resources.ApplyResources(this.progressBarSaving, "progressBarSaving");
            this.progressBarSaving.MarqueeAnimationSpeed = 10;
            this.progressBarSaving.Name = "progressBarSaving";
            this.progressBarSaving.Step = 20;
            // 
            // pictureBoxPhoto
            // 
            this.pictureBoxPhoto.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.pictureBoxPhoto, "pictureBoxPhoto");
            this.pictureBoxPhoto.Name = "pictureBoxPhoto";
            this.pictureBoxPhoto.TabStop = false;
            this.pictureBoxPhoto.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PictureBoxPhotoMouseDown);
            this.pictureBoxPhoto.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PictureBoxPhotoMouseMove);
            // 
            // panelDebug
            // 
            resources.ApplyResources(this.panelDebug, "panelDebug");
            this.panelDebug.Controls.Add(this.groupBoxDebug);
            this.panelDebug.Controls.Add(this.groupBoxSetTest);
            this.panelDebug.Name = "panelDebug";
            // 
            // openFileDialogCameraSettings
            // 
            this.openFileDialogCameraSettings.FileName = "openFileDialog1";
            // 
            // timerPeriodicShooting
            // 
            this.timerPeriodicShooting.Tick += new System.EventHandler(this.timerPeriodicShooting_Tick);
            // 
            // timerBulb
            // 
            this.timerBulb.Tick += new System.EventHandler(this.timerBulb_Tick);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuToolStripMenuItem,
            this.currentPhotoToolStripMenuItem,
            this.debugModeToolStripMenuItem});
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Name = "menuStrip1";
            // 
            // menuToolStripMenuItem
            // 
            this.menuToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.photoSavingSettingsToolStripMenuItem,
            this.resetZoomWithNewPhotoToolStripMenuItem,
            this.disablePreviewWithAutosaveToolStripMenuItem,
            this.fullscreenPreviewToolStripMenuItem,
            this.settingsPanelVisibleToolStripMenuItem,
            this.extendedShootingPanelVisibleToolStripMenuItem,
            this.cameraBuffersPanelVisibleToolStripMenuItem,
            this.debugPanelVisibleToolStripMenuItem,
            this.languageToolStripMenuItem,
            this.aboutToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.menuToolStripMenuItem.Name = "menuToolStripMenuItem";
            resources.ApplyResources(this.menuToolStripMenuItem, "menuToolStripMenuItem");
            // 
            // photoSavingSettingsToolStripMenuItem
            // 
            this.photoSavingSettingsToolStripMenuItem.Name = "photoSavingSettingsToolStripMenuItem";
            resources.ApplyResources(this.photoSavingSettingsToolStripMenuItem, "photoSavingSettingsToolStripMenuItem");
            this.photoSavingSettingsToolStripMenuItem.Click += new System.EventHandler(this.PhotoSavingSettingsToolStripMenuItemClick);
            // 
            // resetZoomWithNewPhotoToolStripMenuItem
            // 
            this.resetZoomWithNewPhotoToolStripMenuItem.CheckOnClick = true;
            this.resetZoomWithNewPhotoToolStripMenuItem.Name = "resetZoomWithNewPhotoToolStripMenuItem";
            resources.ApplyResources(this.resetZoomWithNewPhotoToolStripMenuItem, "resetZoomWithNewPhotoToolStripMenuItem");
            this.resetZoomWithNewPhotoToolStripMenuItem.Click += new System.EventHandler(this.ResetZoomWithNewPhotoToolStripMenuItemClick);
            // 
            // disablePreviewWithAutosaveToolStripMenuItem
            // 
            this.disablePreviewWithAutosaveToolStripMenuItem.CheckOnClick = true;
            this.disablePreviewWithAutosaveToolStripMenuItem.Name = "disablePreviewWithAutosaveToolStripMenuItem";
            resources.ApplyResources(this.disablePreviewWithAutosaveToolStripMenuItem, "disablePreviewWithAutosaveToolStripMenuItem");
            this.disablePreviewWithAutosaveToolStripMenuItem.Click += new System.EventHandler(this.DisablePreviewWithAutosaveToolStripMenuItemClick);
            // 
            // fullscreenPreviewToolStripMenuItem
            // 
            this.fullscreenPreviewToolStripMenuItem.Name = "fullscreenPreviewToolStripMenuItem";
            resources.ApplyResources(this.fullscreenPreviewToolStripMenuItem, "fullscreenPreviewToolStripMenuItem");
            this.fullscreenPreviewToolStripMenuItem.Click += new System.EventHandler(this.fullscreenPreviewToolStripMenuItem_Click);
            // 
            // settingsPanelVisibleToolStripMenuItem
            // 
            this.settingsPanelVisibleToolStripMenuItem.Checked = true;
            this.settingsPanelVisibleToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.settingsPanelVisibleToolStripMenuItem.Name = "settingsPanelVisibleToolStripMenuItem";
            resources.ApplyResources(this.settingsPanelVisibleToolStripMenuItem, "settingsPanelVisibleToolStripMenuItem");
            this.settingsPanelVisibleToolStripMenuItem.Click += new System.EventHandler(this.settingsPanelVisibleToolStripMenuItem_Click);
            // 
            // extendedShootingPanelVisibleToolStripMenuItem
            // 
            this.extendedShootingPanelVisibleToolStripMenuItem.Checked = true;
            this.extendedShootingPanelVisibleToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.extendedShootingPanelVisibleToolStripMenuItem.Name = "extendedShootingPanelVisibleToolStripMenuItem";
            resources.ApplyResources(this.extendedShootingPanelVisibleToolStripMenuItem, "extendedShootingPanelVisibleToolStripMenuItem");
            this.extendedShootingPanelVisibleToolStripMenuItem.Click += new System.EventHandler(this.extendedShootingPanelVisibleToolStripMenuItem_Click);
            // 
            // cameraBuffersPanelVisibleToolStripMenuItem
            // 
            this.cameraBuffersPanelVisibleToolStripMenuItem.Checked = true;
            this.cameraBuffersPanelVisibleToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cameraBuffersPanelVisibleToolStripMenuItem.Name = "cameraBuffersPanelVisibleToolStripMenuItem";
            resources.ApplyResources(this.cameraBuffersPanelVisibleToolStripMenuItem, "cameraBuffersPanelVisibleToolStripMenuItem");
            this.cameraBuffersPanelVisibleToolStripMenuItem.Click += new System.EventHandler(this.cameraBuffersPanelVisibleToolStripMenuItem_Click);
            // 
            // debugPanelVisibleToolStripMenuItem
            // 
            this.debugPanelVisibleToolStripMenuItem.Name = "debugPanelVisibleToolStripMenuItem";
            resources.ApplyResources(this.debugPanelVisibleToolStripMenuItem, "debugPanelVisibleToolStripMenuItem");
            this.debugPanelVisibleToolStripMenuItem.Click += new System.EventHandler(this.DebugPanelVisibleToolStripMenuItemClick);
            // 
            // languageToolStripMenuItem
            // 
            this.languageToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.languageEnglishToolStripMenuItem,
            this.languagePolskiToolStripMenuItem,
            this.languageGermanToolStripMenuItem,
            this.languageJapaneseToolStripMenuItem,
            this.languageSpanishToolStripMenuItem,
            this.françaisToolStripMenuItem,
            this.italianoToolStripMenuItem,
            this.svenskToolStripMenuItem,
            this.languageRussianToolStripMenuItem});
            this.languageToolStripMenuItem.Name = "languageToolStripMenuItem";
            resources.ApplyResources(this.languageToolStripMenuItem, "languageToolStripMenuItem");
            // 
            // languageEnglishToolStripMenuItem
            // 
            this.languageEnglishToolStripMenuItem.Name = "languageEnglishToolStripMenuItem";
            resources.ApplyResources(this.languageEnglishToolStripMenuItem, "languageEnglishToolStripMenuItem");
            this.languageEnglishToolStripMenuItem.Click += new System.EventHandler(this.languageEnglishToolStripMenuItem_Click);
            // 
            // languagePolskiToolStripMenuItem
            // 
            this.languagePolskiToolStripMenuItem.Name = "languagePolskiToolStripMenuItem";
            resources.ApplyResources(this.languagePolskiToolStripMenuItem, "languagePolskiToolStripMenuItem");
            this.languagePolskiToolStripMenuItem.Click += new System.EventHandler(this.languagePolskiToolStripMenuItem_Click);
            // 
            // languageGermanToolStripMenuItem
            // 
            this.languageGermanToolStripMenuItem.Name = "languageGermanToolStripMenuItem";
            resources.ApplyResources(this.languageGermanToolStripMenuItem, "languageGermanToolStripMenuItem");
            this.languageGermanToolStripMenuItem.Click += new System.EventHandler(this.languageGermanToolStripMenuItem_Click);
            // 
            // languageJapaneseToolStripMenuItem
            // 
            this.languageJapaneseToolStripMenuItem.Name = "languageJapaneseToolStripMenuItem";
            resources.ApplyResources(this.languageJapaneseToolStripMenuItem, "languageJapaneseToolStripMenuItem");
            this.languageJapaneseToolStripMenuItem.Click += new System.EventHandler(this.languageJapaneseToolStripMenuItem_Click);
            // 
            // languageSpanishToolStripMenuItem
            // 
            this.languageSpanishToolStripMenuItem.Name = "languageSpanishToolStripMenuItem";
            resources.ApplyResources(this.languageSpanishToolStripMenuItem, "languageSpanishToolStripMenuItem");
            this.languageSpanishToolStripMenuItem.Click += new System.EventHandler(this.languageSpanishToolStripMenuItem_Click);
            // 
            // françaisToolStripMenuItem
            // 
            this.françaisToolStripMenuItem.Name = "françaisToolStripMenuItem";
            resources.ApplyResources(this.françaisToolStripMenuItem, "françaisToolStripMenuItem");
            this.françaisToolStripMenuItem.Click += new System.EventHandler(this.françaisToolStripMenuItem_Click);
            // 
            // italianoToolStripMenuItem
            // 
            this.italianoToolStripMenuItem.Name = "italianoToolStripMenuItem";
            resources.ApplyResources(this.italianoToolStripMenuItem, "italianoToolStripMenuItem");
            this.italianoToolStripMenuItem.Click += new System.EventHandler(this.italianoToolStripMenuItem_Click);
            // 
            // svenskToolStripMenuItem
            // 
            this.svenskToolStripMenuItem.Name = "svenskToolStripMenuItem";
            resources.ApplyResources(this.svenskToolStripMenuItem, "svenskToolStripMenuItem");
            this.svenskToolStripMenuItem.Click += new System.EventHandler(this.svenskToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.AboutToolStripMenuItemClick);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.ExitToolStripMenuItemClick);
            // 
            // currentPhotoToolStripMenuItem
            // 
            this.currentPhotoToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.selectNextPhotoToolStripMenuItem,
            this.selectPreviousToolStripMenuItem,
            this.triggerShutterToolStripMenuItem,
            this.makeNegativeToolStripMenuItem});
            this.currentPhotoToolStripMenuItem.Name = "currentPhotoToolStripMenuItem";
            resources.ApplyResources(this.currentPhotoToolStripMenuItem, "currentPhotoToolStripMenuItem");
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            resources.ApplyResources(this.saveToolStripMenuItem, "saveToolStripMenuItem");
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.ButtonSavePhotoClick);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            resources.ApplyResources(this.deleteToolStripMenuItem, "deleteToolStripMenuItem");
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.ButtonDeletePhotoClick);
            // 
            // selectNextPhotoToolStripMenuItem
            // 
            this.selectNextPhotoToolStripMenuItem.Name = "selectNextPhotoToolStripMenuItem";
            resources.ApplyResources(this.selectNextPhotoToolStripMenuItem, "selectNextPhotoToolStripMenuItem");
            this.selectNextPhotoToolStripMenuItem.Click += new System.EventHandler(this.ButtonSelectNextClick);
            // 
            // selectPreviousToolStripMenuItem
            // 
            this.selectPreviousToolStripMenuItem.Name = "selectPreviousToolStripMenuItem";
            resources.ApplyResources(this.selectPreviousToolStripMenuItem, "selectPreviousToolStripMenuItem");
            this.selectPreviousToolStripMenuItem.Click += new System.EventHandler(this.ButtonSelectPrevClick);
            // 
            // triggerShutterToolStripMenuItem
            // 
            this.triggerShutterToolStripMenuItem.Name = "triggerShutterToolStripMenuItem";
            resources.ApplyResources(this.triggerShutterToolStripMenuItem, "triggerShutterToolStripMenuItem");
            // 
            // makeNegativeToolStripMenuItem
            // 
            this.makeNegativeToolStripMenuItem.CheckOnClick = true;
            this.makeNegativeToolStripMenuItem.Name = "makeNegativeToolStripMenuItem";
            resources.ApplyResources(this.makeNegativeToolStripMenuItem, "makeNegativeToolStripMenuItem");
            this.makeNegativeToolStripMenuItem.CheckedChanged += new System.EventHandler(this.makeNegativeToolStripMenuItem_CheckedChanged);
            // 
            // debugModeToolStripMenuItem
            // 
            this.debugModeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cameraDebugModeOnToolStripMenuItem,
            this.cameraDebugModeOffToolStripMenuItem,
            this.enableTCPServerToolStripMenuItem});
            this.debugModeToolStripMenuItem.Name = "debugModeToolStripMenuItem";
            resources.ApplyResources(this.debugModeToolStripMenuItem, "debugModeToolStripMenuItem");
            // 
            // cameraDebugModeOnToolStripMenuItem
            // 
            this.cameraDebugModeOnToolStripMenuItem.Name = "cameraDebugModeOnToolStripMenuItem";
            resources.ApplyResources(this.cameraDebugModeOnToolStripMenuItem, "cameraDebugModeOnToolStripMenuItem");
            this.cameraDebugModeOnToolStripMenuItem.Click += new System.EventHandler(this.cameraDebugModeOnToolStripMenuItem_Click);
            // 
            // cameraDebugModeOffToolStripMenuItem
            // 
            this.cameraDebugModeOffToolStripMenuItem.Name = "cameraDebugModeOffToolStripMenuItem";
            resources.ApplyResources(this.cameraDebugModeOffToolStripMenuItem, "cameraDebugModeOffToolStripMenuItem");
            this.cameraDebugModeOffToolStripMenuItem.Click += new System.EventHandler(this.cameraDebugModeOffToolStripMenuItem_Click);
            // 
            // enableTCPServerToolStripMenuItem
            // 
            this.enableTCPServerToolStripMenuItem.CheckOnClick = true;
            this.enableTCPServerToolStripMenuItem.Name = "enableTCPServerToolStripMenuItem";
            resources.ApplyResources(this.enableTCPServerToolStripMenuItem, "enableTCPServerToolStripMenuItem");
            this.enableTCPServerToolStripMenuItem.Click += new System.EventHandler(this.enableTCPServerToolStripMenuItem_Click);
            // 
            // flowLayoutPanelPictureBrowser
            // 
            resources.ApplyResources(this.flowLayoutPanelPictureBrowser, "flowLayoutPanelPictureBrowser");
            this.flowLayoutPanelPictureBrowser.Name = "flowLayoutPanelPictureBrowser";
            // 
            // groupBoxPhotoBrowser
            // 
            resources.ApplyResources(this.groupBoxPhotoBrowser, "groupBoxPhotoBrowser");
            this.groupBoxPhotoBrowser.Controls.Add(this.flowLayoutPanelPictureBrowser);
            this.groupBoxPhotoBrowser.Name = "groupBoxPhotoBrowser";
            this.groupBoxPhotoBrowser.TabStop = false;
            // 
            // timerBulbCountdown
            // 
            this.timerBulbCountdown.Interval = 1000;
            this.timerBulbCountdown.Tick += new System.EventHandler(this.TimerBulbCountdownTick);
            // 
            // timerPeriodicCountdown
            // 
            this.timerPeriodicCountdown.Interval = 1000;
            this.timerPeriodicCountdown.Tick += new System.EventHandler(this.TimerPeriodicCountdownTick);
            // 
            // languageRussianToolStripMenuItem
            // 
            this.languageRussianToolStripMenuItem.Name = "languageRussianToolStripMenuItem";
            resources.ApplyResources(this.languageRussianToolStripMenuItem, "languageRussianToolStripMenuItem");
            this.languageRussianToolStripMenuItem.Click += new System.EventHandler(this.languageRussianToolStripMenuItem_Click);
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxExtendedShooting);
            this.Controls.Add(this.groupBoxPhotoBrowser);
            this.Controls.Add(this.groupBoxPhoto);
            this.Controls.Add(this.groupBoxCurrentSettings);
            this.Controls.Add(this.panelDebug);
            this.Controls.Add(this.menuStrip1);
            this.DoubleBuffered = true;
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.Activated += new System.EventHandler(this.MainFormActivated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainFormLoad);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainFormKeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainFormKeyUp);
            this.Resize += new System.EventHandler(this.MainFormResize);
            this.groupBoxCurrentSettings.ResumeLayout(false);
            this.groupBoxCurrentSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarZoom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHistogram)).EndInit();
            this.groupBoxExtendedShooting.ResumeLayout(false);
            this.groupBoxAutostart.ResumeLayout(false);
            this.groupBoxAutostart.PerformLayout();
            this.groupBoxSoftwareBracketing.ResumeLayout(false);
            this.groupBoxSoftwareBracketing.PerformLayout();
            this.groupBoxBulbMode.ResumeLayout(false);
            this.groupBoxBulbMode.PerformLayout();
            this.groupBoxShutterButtonMode.ResumeLayout(false);
            this.groupBoxShutterButtonMode.PerformLayout();
            this.groupBoxPeriodicShooting.ResumeLayout(false);
            this.groupBoxPeriodicShooting.PerformLayout();
            this.groupBoxDebug.ResumeLayout(false);
            this.groupBoxSetTest.ResumeLayout(false);
            this.groupBoxSetTest.PerformLayout();
            this.groupBoxPhoto.ResumeLayout(false);
            this.panelPhoto.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPhoto)).EndInit();
            this.panelDebug.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.groupBoxPhotoBrowser.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
