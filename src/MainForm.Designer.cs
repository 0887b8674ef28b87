namespace PK_Tether
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;

    public partial class MainForm : System.Windows.Forms.Form
    {
        const int CB_SHOWDROPDOWN = 0x14f;
        System.Globalization.CultureInfo language;
        System.Resources.ResourceManager resources = new System.Resources.ResourceManager("PK_Tether.Properties.Resources",System.Reflection.Assembly.GetExecutingAssembly());
        string languageString = string.Empty;
        int photoSelected = -1;
        int savedPhotoNumber = -1;
        int wbTempMin = 2500;
        int wbTempMax = 10000;
        int wbTempStep = 100;
        System.IO.FileStream debugFile;
        System.IO.StreamWriter debugFileStream;
        SavingForm savingForm;
        bool isDebugEnable = false;
        bool debugAutoscroll = true;
        int periodicShootsCounter = 0;
        int periodicCountdownCnt = 0;
        int bulbCountdownCnt = 0;
        DslrControl.valueNomDenom_t autostartAperture;
        DslrControl.valueNomDenom_t autostartShutterSpeed;
        int autostartIsoManual;
        int autostartIsoMin;
        int autostartIsoMax;
        int[] lensApertureTab;
        int lensApertureMinIndex;
        int lensApertureMaxIndex;
        int[] shutterNomTab;
        int[] shutterDenomTab;
        int[] isoTab;
        int[] exposureCompTab;
        int[] flashCompTab;
        int softwareBracketingOrgTvComboBoxIndex = 0;
        int softwareBracketingIndex = 0;
        string stringConnectionStatus = "";
        string stringLens = "";
        System.Threading.Thread comunicationThread;
        System.Drawing.Image[] flashModeImages = new System.Drawing.Image[10];
        System.Drawing.Point lastPosition;
        public myPictureBox[] photoBrowserPhotos = new myPictureBox[32]{new myPictureBox(),
                                                                        new myPictureBox(),
                                                                        new myPictureBox(),
                                                                        new myPictureBox(),
                                                                        new myPictureBox(),
                                                                        new myPictureBox(),
                                                                        new myPictureBox(),
                                                                        new myPictureBox(),
                                                                        new myPictureBox(),
                                                                        new myPictureBox(),
                                                                        new myPictureBox(),
                                                                        new myPictureBox(),
                                                                        new myPictureBox(),
                                                                        new myPictureBox(),
                                                                        new myPictureBox(),
                                                                        new myPictureBox(),
                                                                        new myPictureBox(),
                                                                        new myPictureBox(),
                                                                        new myPictureBox(),
                                                                        new myPictureBox(),
                                                                        new myPictureBox(),
                                                                        new myPictureBox(),
                                                                        new myPictureBox(),
                                                                        new myPictureBox(),
                                                                        new myPictureBox(),
                                                                        new myPictureBox(),
                                                                        new myPictureBox(),
                                                                        new myPictureBox(),
                                                                        new myPictureBox(),
                                                                        new myPictureBox(),
                                                                        new myPictureBox(),
                                                                        new myPictureBox()
                                                                        };
        int testPreviewBufNo = 0;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Timer timerPeriodicCountdown;
        private System.Windows.Forms.Timer timerBulbCountdown;
        private System.Windows.Forms.Label labelShutterTimeout2;
        private System.Windows.Forms.Label labelShutterTimeout1;
        private ToolStripMenuItem disablePreviewWithAutosaveToolStripMenuItem;
        private ToolStripMenuItem selectPreviousToolStripMenuItem;
        private ToolStripMenuItem selectNextPhotoToolStripMenuItem;
        private Button buttonSelectPrev;
        private Button buttonSelectNext;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripMenuItem currentPhotoToolStripMenuItem;
        private Button buttonTest;
        private CheckBox checkBoxPeriodicShootingLimitEnable;
        private Label labelPeriodicShoutingCount;
        private ToolStripMenuItem resetZoomWithNewPhotoToolStripMenuItem;
        private CheckBox checkBoxSoftwareBracketingEnable;
        private ComboBox comboBoxSoftwareBracketingCount;
        private ComboBox comboBoxSoftwareBracketingStep;
        private Label labelSoftwareBracketingCount;
        private Label labelSoftwareBracketingStep;
        private ProgressBar progressBarSaving;
        private Button buttonIsoMin;
        private Button buttonIsoMax;
        private Label label1;
        private Button buttonBracketingValue;
        private Button buttonWbBA;
        private Button buttonWbGM;
        private Button buttonWbTemp;
        private GroupBox groupBoxPhotoBrowser;
        private FlowLayoutPanel flowLayoutPanelPictureBrowser;
        private Label labelLens;
        private Label labelCamera;
        private Button buttonSaveAll;
        private Button buttonAf;
        private Label labelFocalLength;
        private Button buttonFlashComp;
        private TrackBar trackBarZoom;
        private Panel panelPhoto;
        private Button buttonDisconnect;
        private ComboBox comboBoxUserExposureMode;
        private Button buttonTestGet;
        private CheckBox checkBoxAfForShutter;
        private Button buttonDeleteAll;
        private CheckBox checkBoxCmd09;
        private TextBox textBoxSetTestCommand2;
        private Label labelAFPoint;
        private TextBox textBoxSetTestCommand1;
        private Button buttonExposureMode;
        private TextBox textBoxSetTestDataSize;
        private ComboBox comboBoxEv;
        private Button buttonEv;
        private ComboBox comboBoxImageFormat;
        private ComboBox comboBoxJpegQuality;
        private ComboBox comboBoxJpegResolution;
        private ComboBox comboBoxRawFormat;
        private Button buttonJpegQuality;
        private Button buttonJpegResolution;
        private Button buttonImageFormat;
        private Button buttonRawFormat;
        private Timer timerBulb;
        private ComboBox comboBoxFlashComp;
        private ComboBox comboBoxFlashMode;
        private ComboBox comboBoxWB;
        private ComboBox comboBoxDrive;
        private ComboBox comboBoxTv;
        private ComboBox comboBoxIsoMode;
        private Label labelAEMode;
        private Timer timerPeriodicShooting;
        private Button buttonSaveAs;
        private Button buttonDeletePhoto;
        private Button buttonSavePhoto;
        private Button buttonTv;
        private Button buttonIsoMode;
        private Button buttonWB;
        private Button buttonFlashMode;
        private Button buttonDriveMode;
        private ComboBox comboBoxAv;
        private Button buttonAv;
        private Label labelSR;
        private Label labelFocusMode;
        private Panel panelDebug;
        private SaveFileDialog saveFileDialogProgramSettings;
        private OpenFileDialog openFileDialogCameraSettings;
        private SaveFileDialog saveFileDialogCameraSettings;
        private GroupBox groupBoxCurrentSettings;
        private TextBox textBoxSetTestData4;
        private TextBox textBoxSetTestData3;
        private TextBox textBoxSetTestData2;
        private TextBox textBoxSetTestData1;
        private GroupBox groupBoxSetTest;
        private GroupBox groupBoxPhoto;
        private Button buttonDebugClear;
        private GroupBox groupBoxDebug;
        private ListBox listBoxDebug;
        private Button buttonGreen;
        private PictureBox pictureBoxPhoto;
        private Button buttonShutter;
        private CheckBox checkBoxAutosave;
        private Button buttonTestSet;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem menuToolStripMenuItem;
        private ToolStripMenuItem photoSavingSettingsToolStripMenuItem;
        private ToolStripMenuItem debugPanelVisibleToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private SaveFileDialog saveFileDialogSaveAs;
        private Button buttonBracketingCount;
        private ComboBox comboBoxIsoMax;
        private ComboBox comboBoxIsoMin;
        private ComboBox comboBoxBracketingValue;
        private ComboBox comboBoxBracketingCount;
        private ComboBox comboBoxWbBA;
        private ComboBox comboBoxWbGM;
        private ComboBox comboBoxWbTemp;
        private GroupBox groupBoxExtendedShooting;
        private ToolStripMenuItem fullscreenPreviewToolStripMenuItem;
        private ToolStripMenuItem extendedShootingPanelVisibleToolStripMenuItem;
        private ToolStripMenuItem settingsPanelVisibleToolStripMenuItem;
        private ToolStripMenuItem cameraBuffersPanelVisibleToolStripMenuItem;
        private Label labelStop1;
        private Label labelStop2;
        private TextBox textBoxPeriodicShootingLimit;
        private TextBox textBoxPeriodicShootingPeriod;
        private Label labelPeriod1;
        private GroupBox groupBoxPeriodicShooting;
        private Label labelPeriod2;
        private GroupBox groupBoxBulbMode;
        private Label labelTimeout1;
        private TextBox textBoxBulbTimeout;
        private Label labelTimeout2;
        private GroupBox groupBoxShutterButtonMode;
        private RadioButton radioButtonShuttterButtonModeTimer;
        private RadioButton radioButtonShuttterButtonModeNormal;
        private RadioButton radioButtonShuttterButtonModeStartStop;
        private GroupBox groupBoxSoftwareBracketing;
        private CheckBox checkBoxPeriodicShootingEnable;
        private Button buttonDebugPauseScroll;
        private ToolStripMenuItem debugModeToolStripMenuItem;
        private ToolStripMenuItem cameraDebugModeOnToolStripMenuItem;
        private ToolStripMenuItem cameraDebugModeOffToolStripMenuItem;
        private ToolStripMenuItem languageToolStripMenuItem;
        private ToolStripMenuItem languageEnglishToolStripMenuItem;
        private ToolStripMenuItem languagePolskiToolStripMenuItem;
        private ToolStripMenuItem languageGermanToolStripMenuItem;
        private ToolStripMenuItem languageJapaneseToolStripMenuItem;
        private ToolStripMenuItem languageSpanishToolStripMenuItem;
        private PictureBox pictureBoxHistogram;
        private CheckBox checkBoxHistogram;
        private ToolStripMenuItem françaisToolStripMenuItem;
        private GroupBox groupBoxAutostart;
        private Button buttonAutostartSaveSettings;
        private CheckBox checkBoxAutostartEnable;
        private ToolStripMenuItem triggerShutterToolStripMenuItem;
        private ToolStripMenuItem makeNegativeToolStripMenuItem;
        private ToolStripMenuItem italianoToolStripMenuItem;
        private ToolStripMenuItem enableTCPServerToolStripMenuItem;
        private ToolStripMenuItem svenskToolStripMenuItem;
        private ToolStripMenuItem languageRussianToolStripMenuItem;

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        public MainForm()
        {
            checkLanguage();

            InitializeComponent();

            pk_tether.dslr.debugEventWithTimestamp += new DslrControl.stringEventHandler(DebugTrace);
            pk_tether.dslr.unhandledException += new DslrControl.exceptionEventHandler(UnhandledException);
            pk_tether.dslr.newStatusFullReceived += new DslrControl.simpleEventHandler(NewStatusFullReceived);
            pk_tether.dslr.connectionStatusChanged += new DslrControl.simpleEventHandler(ConnectionStatusChanged);
            pk_tether.dslr.shutterReleased += new DslrControl.simpleEventHandler(ShutterReleased);
            pk_tether.dslr.newPhotoMade += new DslrControl.intEventHandler(NewPhotoMade);
            pk_tether.dslr.updateSavingProgres += new DslrControl.intEventHandler(UpdateSavingProgres);
            pk_tether.dslr.photoSaved += new DslrControl.intEventHandler(PhotoSaved);

            displayedStatusClear();

            flashModeImages[0] = ((System.Drawing.Image)(resources.GetObject("FlashManual")));
            flashModeImages[1] = ((System.Drawing.Image)(resources.GetObject("FlashManualRedeye")));
            flashModeImages[2] = ((System.Drawing.Image)(resources.GetObject("FlashManualSlow")));
            flashModeImages[3] = ((System.Drawing.Image)(resources.GetObject("FlashManualSlowRedeye")));
            flashModeImages[4] = ((System.Drawing.Image)(resources.GetObject("FlashManualSlowRear")));
            flashModeImages[5] = ((System.Drawing.Image)(resources.GetObject("FlashAuto")));
            flashModeImages[6] = ((System.Drawing.Image)(resources.GetObject("FlashAutoRedeye")));
            flashModeImages[7] = ((System.Drawing.Image)(resources.GetObject("FlashManualRear")));
            flashModeImages[8] = ((System.Drawing.Image)(resources.GetObject("FlashManualWireless")));
            flashModeImages[9] = ((System.Drawing.Image)(resources.GetObject("FlashManual")));

            for(int i=0;i<photoBrowserPhotos.Length;i++)
            {
                photoBrowserPhotos[i].Click+=photoBrowserPhotoClick;
            }

        }

        private void MainFormLoad(object sender, System.EventArgs e)
        {
            savingForm = new SavingForm();
            savingForm.saveingSettingUpdated += new SavingForm.simpleEventHandler(UpdateSavingSettings);


            loadConfig();
            loadAutostart();
            correctFormSizeAndPanelPosition();
            this.buttonShutter.Text = this.resources.GetString("StringShutter");
            this.labelPeriodicShoutingCount.Text = this.resources.GetString("StringPhotoCount") + '0';

            if (isDebugEnable == true)
            {
                debugPanelVisibleToolStripMenuItem.Visible = true;
                debugPanelVisibleToolStripMenuItem.Enabled = true;
                debugFile = new System.IO.FileStream("debug.txt", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                debugFileStream = new System.IO.StreamWriter(debugFile);
                debugFileStream.WriteLine("Version: " + pk_tether.version);
            }
            else
            {
                debugPanelVisibleToolStripMenuItem.Visible = false;
            }
            
                        
            comunicationThread = new System.Threading.Thread(pk_tether.dslr.comunicationTask);
            comunicationThread.IsBackground = true;
            // Started once the window handle is complete; under Mono Load runs before that and
            // InvokeRequired would be false on the communication thread.
            BeginInvoke(new System.Windows.Forms.MethodInvoker(comunicationThread.Start));

            setButtonsVisability();
        }

        private void MainForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            bool exitCancel = false;
            if (flowLayoutPanelPictureBrowser.Controls.Count != 0)
            {
                if (System.Windows.Forms.DialogResult.No == System.Windows.Forms.MessageBox.Show(resources.GetString("MsgExitWithPhotoInBuffers"), "Confirm", System.Windows.Forms.MessageBoxButtons.YesNo))
                {
                    exitCancel = true;
                }
            }
            if (exitCancel)
            {
                e.Cancel = exitCancel;
            }
            else
            {
                for (int i = 100; (pk_tether.dslr.status.connected) && (i > 0); i--)
                {
                    pk_tether.dslr.connectionCmd(false);
                    System.Threading.Thread.Sleep(20);
                }
                if (pk_tether.dslr.status.connected)
                    comunicationThread.Abort();

                pk_tether.tcpServer.TCPServerStop();

                if (isDebugEnable == true)
                {
                    debugFileStream.Close();
                    debugFile.Close();
                }
                saveConfig();
            }
        }

        private void MainFormActivated(object sender, System.EventArgs e)
        {
        }

        private void loadAutostart()
        {
            if (System.IO.File.Exists("autostart.cfg"))
            {
                System.IO.FileStream settingsFile = new System.IO.FileStream("autostart.cfg", System.IO.FileMode.Open, System.IO.FileAccess.Read);
                try
                {
                    if (settingsFile.Length > 0)
                    {
                        System.IO.StreamReader settingsFileStream = new System.IO.StreamReader(settingsFile);
                        checkBoxAutostartEnable.Checked = Boolean.Parse(settingsFileStream.ReadLine());
                        checkBoxPeriodicShootingEnable.Checked = Boolean.Parse(settingsFileStream.ReadLine());
                        textBoxPeriodicShootingPeriod.Text = settingsFileStream.ReadLine();
                        checkBoxPeriodicShootingLimitEnable.Checked = Boolean.Parse(settingsFileStream.ReadLine());
                        textBoxPeriodicShootingLimit.Text = settingsFileStream.ReadLine();
                        textBoxBulbTimeout.Text = settingsFileStream.ReadLine();
                        radioButtonShuttterButtonModeNormal.Checked = false;
                        radioButtonShuttterButtonModeStartStop.Checked = false;
                        radioButtonShuttterButtonModeTimer.Checked = true;
                        autostartAperture.nom = int.Parse(settingsFileStream.ReadLine());
                        autostartAperture.denom = int.Parse(settingsFileStream.ReadLine());
                        autostartShutterSpeed.nom =int.Parse(settingsFileStream.ReadLine());
                        autostartShutterSpeed.denom = int.Parse(settingsFileStream.ReadLine());
                        autostartIsoManual =int.Parse(settingsFileStream.ReadLine());
                        autostartIsoMin = int.Parse(settingsFileStream.ReadLine());
                        autostartIsoMax = int.Parse(settingsFileStream.ReadLine());
                        settingsFileStream.Close();

                    }
                }
                catch
                {
                    // A truncated or malformed file leaves the values read so far; the rest keep
                    // their defaults.
                }
                finally
                {
                    settingsFile.Close();
                }
            }

        }

        private void loadConfig()
        {
            if (System.IO.File.Exists("settings.cfg"))
            {
                System.IO.FileStream settingsFile = new System.IO.FileStream("settings.cfg", System.IO.FileMode.Open, System.IO.FileAccess.Read);
                System.IO.StreamReader settingsFileStream = new System.IO.StreamReader(settingsFile);
                parseConfig(settingsFileStream);
                settingsFileStream.Close();
                settingsFile.Close();
            }
            else
            {
                this.Size = new System.Drawing.Size(800, 500);
                System.Windows.Forms.MessageBox.Show("Configuration file not found.\nDefault configuration will be used");
            }
        }

        private void parseConfig(System.IO.StreamReader settingsFileStream)
        {

            string s;
            string saveingPath = "";
            string saveingFilenameBase = "";
            bool saveingTemporaryNumber = true;
            bool saveingConvertToDng = false;
            bool saveingSaveAutomatically = false;
            bool saveingDeleteRawAfterConversion = false;
            try
            {
                s = settingsFileStream.ReadLine();
                switch (s)
                {
                    case "6":

                        this.checkBoxAfForShutter.Checked = Boolean.Parse(settingsFileStream.ReadLine());
                        saveingPath = settingsFileStream.ReadLine();
                        saveingFilenameBase = settingsFileStream.ReadLine();
                        saveingTemporaryNumber = Boolean.Parse(settingsFileStream.ReadLine());
                        saveingConvertToDng = Boolean.Parse(settingsFileStream.ReadLine());
                        saveingSaveAutomatically = Boolean.Parse(settingsFileStream.ReadLine());
                        saveingDeleteRawAfterConversion = Boolean.Parse(settingsFileStream.ReadLine());

                        savingForm.setSaveingsConfig(saveingPath, saveingFilenameBase, saveingTemporaryNumber, saveingConvertToDng, saveingSaveAutomatically, saveingDeleteRawAfterConversion);
                        this.checkBoxAutosave.Checked = saveingSaveAutomatically;

                        this.checkBoxPeriodicShootingEnable.Checked = Boolean.Parse(settingsFileStream.ReadLine());
                        this.checkBoxPeriodicShootingEnable.Checked = false;
                        this.textBoxPeriodicShootingPeriod.Text = settingsFileStream.ReadLine();
                        this.checkBoxPeriodicShootingLimitEnable.Checked = Boolean.Parse(settingsFileStream.ReadLine());
                        this.textBoxPeriodicShootingLimit.Text = settingsFileStream.ReadLine();
                        this.textBoxBulbTimeout.Text = settingsFileStream.ReadLine();
                        this.radioButtonShuttterButtonModeNormal.Checked = Boolean.Parse(settingsFileStream.ReadLine());
                        this.radioButtonShuttterButtonModeStartStop.Checked = Boolean.Parse(settingsFileStream.ReadLine());
                        this.radioButtonShuttterButtonModeTimer.Checked = Boolean.Parse(settingsFileStream.ReadLine());

                        this.WindowState = (System.Windows.Forms.FormWindowState)Enum.Parse(typeof(System.Windows.Forms.FormWindowState), settingsFileStream.ReadLine());
                        this.Size = new System.Drawing.Size(int.Parse(settingsFileStream.ReadLine()), int.Parse(settingsFileStream.ReadLine()));

                        this.fullscreenPreviewToolStripMenuItem.Checked = Boolean.Parse(settingsFileStream.ReadLine());
                        this.settingsPanelVisibleToolStripMenuItem.Checked = Boolean.Parse(settingsFileStream.ReadLine());
                        this.cameraBuffersPanelVisibleToolStripMenuItem.Checked = Boolean.Parse(settingsFileStream.ReadLine());
                        this.extendedShootingPanelVisibleToolStripMenuItem.Checked = Boolean.Parse(settingsFileStream.ReadLine());
                        this.debugPanelVisibleToolStripMenuItem.Checked = Boolean.Parse(settingsFileStream.ReadLine());
                        this.resetZoomWithNewPhotoToolStripMenuItem.Checked = Boolean.Parse(settingsFileStream.ReadLine());
                        this.disablePreviewWithAutosaveToolStripMenuItem.Checked = Boolean.Parse(settingsFileStream.ReadLine());

                        if (this.checkBoxAutosave.Checked && disablePreviewWithAutosaveToolStripMenuItem.Checked) { pk_tether.dslr.disablePreview(true); }
                        
                        if ("debug" == settingsFileStream.ReadLine())
                        {
                            isDebugEnable = true;
                        }
                        if (this.isDebugEnable == false) debugPanelVisibleToolStripMenuItem.Checked = false;

                        break;
                    case "7":
                        settingsFileStream.ReadLine();
                        this.checkBoxAfForShutter.Checked = Boolean.Parse(settingsFileStream.ReadLine());
                        saveingPath = settingsFileStream.ReadLine();
                        saveingFilenameBase = settingsFileStream.ReadLine();
                        saveingTemporaryNumber = Boolean.Parse(settingsFileStream.ReadLine());
                        saveingConvertToDng = Boolean.Parse(settingsFileStream.ReadLine());
                        saveingSaveAutomatically = Boolean.Parse(settingsFileStream.ReadLine());
                        saveingDeleteRawAfterConversion = Boolean.Parse(settingsFileStream.ReadLine());

                        savingForm.setSaveingsConfig(saveingPath, saveingFilenameBase, saveingTemporaryNumber, saveingConvertToDng, saveingSaveAutomatically, saveingDeleteRawAfterConversion);
                        this.checkBoxAutosave.Checked = saveingSaveAutomatically;

                        this.checkBoxPeriodicShootingEnable.Checked = Boolean.Parse(settingsFileStream.ReadLine());
                        this.checkBoxPeriodicShootingEnable.Checked = false;
                        this.textBoxPeriodicShootingPeriod.Text = settingsFileStream.ReadLine();
                        this.checkBoxPeriodicShootingLimitEnable.Checked = Boolean.Parse(settingsFileStream.ReadLine());
                        this.textBoxPeriodicShootingLimit.Text = settingsFileStream.ReadLine();
                        this.textBoxBulbTimeout.Text = settingsFileStream.ReadLine();
                        this.radioButtonShuttterButtonModeNormal.Checked = Boolean.Parse(settingsFileStream.ReadLine());
                        this.radioButtonShuttterButtonModeStartStop.Checked = Boolean.Parse(settingsFileStream.ReadLine());
                        this.radioButtonShuttterButtonModeTimer.Checked = Boolean.Parse(settingsFileStream.ReadLine());

                        this.WindowState = (System.Windows.Forms.FormWindowState)Enum.Parse(typeof(System.Windows.Forms.FormWindowState), settingsFileStream.ReadLine());
                        this.Size = new System.Drawing.Size(int.Parse(settingsFileStream.ReadLine()), int.Parse(settingsFileStream.ReadLine()));

                        this.fullscreenPreviewToolStripMenuItem.Checked = Boolean.Parse(settingsFileStream.ReadLine());
                        this.settingsPanelVisibleToolStripMenuItem.Checked = Boolean.Parse(settingsFileStream.ReadLine());
                        this.cameraBuffersPanelVisibleToolStripMenuItem.Checked = Boolean.Parse(settingsFileStream.ReadLine());
                        this.extendedShootingPanelVisibleToolStripMenuItem.Checked = Boolean.Parse(settingsFileStream.ReadLine());
                        this.debugPanelVisibleToolStripMenuItem.Checked = Boolean.Parse(settingsFileStream.ReadLine());
                        this.resetZoomWithNewPhotoToolStripMenuItem.Checked = Boolean.Parse(settingsFileStream.ReadLine());
                        this.disablePreviewWithAutosaveToolStripMenuItem.Checked = Boolean.Parse(settingsFileStream.ReadLine());

                        this.checkBoxHistogram.Checked = Boolean.Parse(settingsFileStream.ReadLine());


                        if (this.checkBoxAutosave.Checked && disablePreviewWithAutosaveToolStripMenuItem.Checked) { pk_tether.dslr.disablePreview(true); }

                        if ("debug" == settingsFileStream.ReadLine())
                        {
                            isDebugEnable = true;
                        }
                        if (this.isDebugEnable == false) debugPanelVisibleToolStripMenuItem.Checked = false;
                        break;
                    default:
                        this.Size = new System.Drawing.Size(800, 500);
                        throw new Exception();
                }
            }
            catch { System.Windows.Forms.MessageBox.Show("Old version settings.cfg file or\nproblem with reading settings.cfg file.\nDefault configuration will be used"); }
            savingForm.getSaveingsConfig(ref saveingPath, ref saveingFilenameBase, ref saveingTemporaryNumber, ref saveingConvertToDng, ref saveingSaveAutomatically, ref saveingDeleteRawAfterConversion);

            if ("" == saveingPath)
            {
                saveingPath = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
            }
            savingForm.setSaveingsConfig(saveingPath, saveingFilenameBase, saveingTemporaryNumber, saveingConvertToDng, saveingSaveAutomatically, saveingDeleteRawAfterConversion);

            string i = savingForm.getFilenameBase();
        }

        private void checkLanguage()
        {
            if (System.IO.File.Exists("settings.cfg"))
            {
                System.IO.FileStream settingsFile = new System.IO.FileStream("settings.cfg", System.IO.FileMode.Open, System.IO.FileAccess.Read);
                System.IO.StreamReader settingsFileStream = new System.IO.StreamReader(settingsFile);
                string lang;
                settingsFileStream.ReadLine();
                lang = settingsFileStream.ReadLine();
                if (("en" == lang) || ("pl" == lang) || ("de" == lang) || ("ja" == lang) || ("ru" == lang)|| ("es" == lang)|| ("fr" == lang)|| ("it" == lang) || ("sv" == lang))
                {
                    languageString = lang;
                }
                settingsFileStream.Close();
                settingsFile.Close();
            }
            language = new System.Globalization.CultureInfo(languageString);
            System.Threading.Thread.CurrentThread.CurrentUICulture = language;
        }

        private void saveConfig()
        {
            int configVersion = 7;
            string saveingPath = "";
            string saveingFilenameBase = "";
            bool saveingTemporaryNumber = false;
            bool saveingConvertToDng = false;
            bool saveingSaveAutomatically = false;
            bool saveingDeleteRawAfterConversion = false;
            try
            {
                System.IO.FileStream settingsFile = new System.IO.FileStream("settings.cfg", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                System.IO.StreamWriter settingsFileStream = new System.IO.StreamWriter(settingsFile);
                settingsFileStream.WriteLine(configVersion.ToString());
                settingsFileStream.WriteLine(languageString);
                settingsFileStream.WriteLine(checkBoxAfForShutter.Checked.ToString());
                savingForm.getSaveingsConfig(ref saveingPath, ref saveingFilenameBase, ref saveingTemporaryNumber, ref saveingConvertToDng, ref saveingSaveAutomatically, ref saveingDeleteRawAfterConversion);
                settingsFileStream.WriteLine(saveingPath);
                settingsFileStream.WriteLine(saveingFilenameBase);
                settingsFileStream.WriteLine(saveingTemporaryNumber.ToString());
                settingsFileStream.WriteLine(saveingConvertToDng.ToString());
                settingsFileStream.WriteLine(saveingSaveAutomatically.ToString());
                settingsFileStream.WriteLine(saveingDeleteRawAfterConversion.ToString());
                settingsFileStream.WriteLine(checkBoxPeriodicShootingEnable.Checked.ToString());
                settingsFileStream.WriteLine(textBoxPeriodicShootingPeriod.Text);
                settingsFileStream.WriteLine(checkBoxPeriodicShootingLimitEnable.Checked.ToString());
                settingsFileStream.WriteLine(textBoxPeriodicShootingLimit.Text);
                settingsFileStream.WriteLine(textBoxBulbTimeout.Text);
                settingsFileStream.WriteLine(radioButtonShuttterButtonModeNormal.Checked.ToString());
                settingsFileStream.WriteLine(radioButtonShuttterButtonModeStartStop.Checked.ToString());
                settingsFileStream.WriteLine(radioButtonShuttterButtonModeTimer.Checked.ToString());
                settingsFileStream.WriteLine(this.WindowState.ToString());
                settingsFileStream.WriteLine(this.Width.ToString());
                settingsFileStream.WriteLine(this.Height.ToString());
                settingsFileStream.WriteLine(fullscreenPreviewToolStripMenuItem.Checked.ToString());
                settingsFileStream.WriteLine(settingsPanelVisibleToolStripMenuItem.Checked.ToString());
                settingsFileStream.WriteLine(cameraBuffersPanelVisibleToolStripMenuItem.Checked.ToString());
                settingsFileStream.WriteLine(extendedShootingPanelVisibleToolStripMenuItem.Checked.ToString());
                settingsFileStream.WriteLine(debugPanelVisibleToolStripMenuItem.Checked.ToString());
                settingsFileStream.WriteLine(resetZoomWithNewPhotoToolStripMenuItem.Checked.ToString());
                settingsFileStream.WriteLine(disablePreviewWithAutosaveToolStripMenuItem.Checked.ToString());
                settingsFileStream.WriteLine(checkBoxHistogram.Checked.ToString());
                if (isDebugEnable == true)
                {
                    settingsFileStream.WriteLine("debug");
                }
                settingsFileStream.Close();
                settingsFile.Close();
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show(resources.GetString("MsgSaveSettingsError"));
            }
        }
    }
}
