/*
 * Keeps the main window in step with the tethered camera and saves a few of its settings to a
 * file. The communication thread calls NewStatusFullReceived, which uses BeginInvoke to queue its
 * work onto the form thread. That work locks pk_tether.dslr.statusSemaphore, compares the cached
 * displayedStatus field by field with the shared pk_tether.dslr.status, and redraws only the
 * controls whose values changed. When a change affects which controls apply, it calls
 * setButtonsVisability, which enables controls by exposure mode, image format and camera model, or
 * calls disableAllButtons when the camera is disconnected. displayedStatusClear resets the cache
 * so that the next status pass redraws everything.
 */
using System;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;

namespace PK_Tether
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Writes thirteen lines to autostart.cfg in a fixed order: six come from the autostart,
        /// periodic-shooting and bulb controls, and seven come from the camera's current aperture,
        /// shutter speed and ISO settings. Whatever reads this file must expect the same lines in
        /// the same order. If a line is added, removed or moved here, the reader has to change with
        /// it.
        /// </summary>
        private void saveAutostart()
        {
            // The guard reads the cached displayedStatus, not the live pk_tether.dslr.status that
            // setButtonsVisability checks. If the flag is false, nothing is written and any
            // existing file stays as it was.
            if(displayedStatus.connected)
            {
                // FileMode.Create truncates an existing file or creates a new one. The relative
                // name resolves against the process's current working directory.
                FileStream    fs  = new FileStream("autostart.cfg", FileMode.Create, FileAccess.Write);
                StreamWriter  sw  = new StreamWriter(fs);

                // Booleans are written with bool.ToString, so the lines read "True" or "False".
                sw.WriteLine(checkBoxAutostartEnable.Checked.ToString());
                sw.WriteLine(checkBoxPeriodicShootingEnable.Checked.ToString());
                // The period, limit and bulb timeout are written exactly as the text boxes hold
                // them. This method does not parse or range-check them.
                sw.WriteLine(textBoxPeriodicShootingPeriod.Text);
                sw.WriteLine(checkBoxPeriodicShootingLimitEnable.Checked.ToString());
                sw.WriteLine(textBoxPeriodicShootingLimit.Text);
                sw.WriteLine(textBoxBulbTimeout.Text);
                // Aperture and shutter speed are fractions, so each one takes two lines: numerator
                // first, then denominator. For example, f/5.6 is written as 56 and 10.
                sw.WriteLine(pk_tether.dslr.status.aperture.nom);
                sw.WriteLine(pk_tether.dslr.status.aperture.denom);
                sw.WriteLine(pk_tether.dslr.status.shutterSpeed.nom);
                sw.WriteLine(pk_tether.dslr.status.shutterSpeed.denom);
                // The three ISO lines are written one after another: the manual flag first, then
                // the auto-ISO minimum and maximum.
                sw.WriteLine(pk_tether.dslr.status.isoManual);
                sw.WriteLine(pk_tether.dslr.status.isoAutoMin);
                sw.WriteLine(pk_tether.dslr.status.isoAutoMax);

                // Closing the writer flushes its buffer into the stream. Closing fs after that
                // leaves no buffered data unwritten.
                sw.Close();
                fs.Close();
            }
        }

        /// <summary>
        /// Recomputes the Enabled state, and the connect/disconnect caption, of every control from
        /// the live pk_tether.dslr.status. NewStatusFullReceived calls it while holding
        /// statusSemaphore. Each rule is a plain if/else that sets both outcomes, so calling this
        /// method again after any status change always gives a consistent result. While
        /// disconnected, it delegates to disableAllButtons and only decides the state of
        /// buttonDisconnect.
        /// </summary>
        private void setButtonsVisability()
        {
            if (pk_tether.dslr.status.connected == true)
            {
                buttonDisconnect.Text = resources.GetString("StringDisconnect");
                buttonDisconnect.Enabled = true;

                // Aperture can be set only in AV, TAV, MANUAL, BULB and P modes, and only when
                // lensID1 is above 1. A mode such as TV fails the first part, so the button is
                // disabled whatever lens is fitted.
                if ((DslrControl.exposureModeValue.canon_shoot_modeAV     == pk_tether.dslr.status.exposureMode ||
                    DslrControl.exposureModeValue.canon_shoot_modeTAV     == pk_tether.dslr.status.exposureMode ||
                    DslrControl.exposureModeValue.canon_shoot_modeMANUAL  == pk_tether.dslr.status.exposureMode ||
                    DslrControl.exposureModeValue.canon_shoot_modeBULB    == pk_tether.dslr.status.exposureMode ||
                    DslrControl.exposureModeValue.canon_shoot_modeP       == pk_tether.dslr.status.exposureMode) &&
                    pk_tether.dslr.status.lensID1 > 1)
                {
                    buttonAv.Enabled = true;
                }
                else
                {
                    buttonAv.Enabled = false;
                }

                // Shutter speed can be set in TV, TAV, MANUAL and P modes. BULB is not in this
                // list, so Tv stays disabled in bulb mode. The K-3 camera name disables it in
                // every mode.
                if ((DslrControl.exposureModeValue.canon_shoot_modeTV     == pk_tether.dslr.status.exposureMode ||
                    DslrControl.exposureModeValue.canon_shoot_modeTAV     == pk_tether.dslr.status.exposureMode ||
                    DslrControl.exposureModeValue.canon_shoot_modeMANUAL  == pk_tether.dslr.status.exposureMode ||
                    DslrControl.exposureModeValue.canon_shoot_modeP       == pk_tether.dslr.status.exposureMode) &&
                    pk_tether.dslr.camera.cameraName != "K-3")
                {
                    buttonTv.Enabled = true;
                }
                else
                {
                    buttonTv.Enabled = false;
                }

                // The ISO controls are disabled in three cases: TAV mode, GREEN mode on a camera
                // whose greenModeFunctions returns 0 or less, and a camera named K-3. Otherwise
                // they are enabled.
                if (DslrControl.exposureModeValue.canon_shoot_modeTAV != pk_tether.dslr.status.exposureMode &&
                    (DslrControl.exposureModeValue.canon_shoot_modeGREEN != pk_tether.dslr.status.exposureMode ||
                    pk_tether.dslr.camera.greenModeFunctions() > 0) &&
                    pk_tether.dslr.camera.cameraName != "K-3")
                {
                    buttonIsoMode.Enabled = true;
                    buttonIsoMin.Enabled = true;

                    // isoManual equal to 0 means auto ISO, which has a minimum-to-maximum range,
                    // so the maximum button applies. In manual ISO only one value is shown, on
                    // buttonIsoMin.
                    if (pk_tether.dslr.status.isoManual == 0)
                    {
                        buttonIsoMax.Enabled = true;
                    }
                    else
                    {
                        buttonIsoMax.Enabled = false;
                    }
                }
                else
                {
                    buttonIsoMode.Enabled = false;
                    buttonIsoMin.Enabled = false;
                    buttonIsoMax.Enabled = false;
                }

                // Exposure compensation is disabled in MANUAL mode. There, NewStatusFullReceived
                // shows the meter reading on the same button instead. In GREEN mode, it follows
                // the same greenModeFunctions rule as ISO.
                if ((DslrControl.exposureModeValue.canon_shoot_modeMANUAL != pk_tether.dslr.status.exposureMode) &&
                    (DslrControl.exposureModeValue.canon_shoot_modeGREEN != pk_tether.dslr.status.exposureMode ||
                    pk_tether.dslr.camera.greenModeFunctions() > 0))
                {
                    buttonEv.Enabled = true;
                }
                else
                {
                    buttonEv.Enabled = false;
                }

                // Image format, RAW format and JPEG settings are all blocked in GREEN mode unless
                // the camera reports green-mode functions.
                if (DslrControl.exposureModeValue.canon_shoot_modeGREEN != pk_tether.dslr.status.exposureMode ||
                    pk_tether.dslr.camera.greenModeFunctions() > 0)
                {
                    buttonImageFormat.Enabled = true;

                    // The sub-buttons follow the stored format. JPEG enables resolution and
                    // quality, RAW enables the RAW format button, and Both enables all three.
                    if (DslrControl.imageFormatValue.canon_shoot_imageFormatJpeg == pk_tether.dslr.status.imageFormat)
                    {
                        buttonRawFormat.Enabled = false;
                        buttonJpegResolution.Enabled = true;
                        buttonJpegQuality.Enabled = true;
                    }
                    else if (DslrControl.imageFormatValue.canon_shoot_imageFormatRaw == pk_tether.dslr.status.imageFormat)
                    {
                        buttonRawFormat.Enabled = true;
                        buttonJpegResolution.Enabled = false;
                        buttonJpegQuality.Enabled = false;
                    }
                    else if (DslrControl.imageFormatValue.canon_shoot_imageFormatBoth == pk_tether.dslr.status.imageFormat)
                    {
                        buttonJpegResolution.Enabled = true;
                        buttonJpegQuality.Enabled = true;
                        buttonRawFormat.Enabled = true;
                    }
                    else
                    {
                        // Any imageFormat value outside the three known ones disables all three
                        // sub-buttons.
                        buttonJpegResolution.Enabled = false;
                        buttonJpegQuality.Enabled = false;
                        buttonRawFormat.Enabled = false;
                    }
                }
                else
                {
                    buttonJpegResolution.Enabled = false;
                    buttonJpegQuality.Enabled = false;
                    buttonRawFormat.Enabled = false;
                }

                // The exposure-mode button is enabled only while status.userMode is above 0.
                if (pk_tether.dslr.status.userMode > 0)
                {
                    buttonExposureMode.Enabled = true;
                }
                else
                {
                    buttonExposureMode.Enabled = false;
                }

                // White balance and its adjustments are locked in GREEN mode.
                // NewStatusFullReceived also forces the WB caption to Auto in that mode.
                if (!(DslrControl.exposureModeValue.canon_shoot_modeGREEN == pk_tether.dslr.status.exposureMode))
                {
                    buttonWB.Enabled = true;

                    // The colour-temperature button applies only when the white-balance index lies
                    // between the Kelvin and SetKelvin indexes. Both ends are included.
                    if ((pk_tether.dslr.status.whiteBalance >= DslrControl.cameraCommonIndexValue.canon_common_index_whiteBalance_Kelvin)
                    && (pk_tether.dslr.status.whiteBalance <= DslrControl.cameraCommonIndexValue.canon_common_index_whiteBalance_SetKelvin))
                    {
                        buttonWbTemp.Enabled = true;
                    }
                    else
                    {
                        buttonWbTemp.Enabled = false;
                    }
                    buttonWbGM.Enabled = true;
                    buttonWbBA.Enabled = true;
                }
                else
                {
                    buttonWB.Enabled = false;
                    buttonWbTemp.Enabled = false;
                    buttonWbGM.Enabled = false;
                    buttonWbBA.Enabled = false;
                }

                // The drive mode is always settable while connected. The bracketing count and
                // value apply only while bracketing is not Off.
                buttonDriveMode.Enabled = true;
                if (pk_tether.dslr.status.bracketingMode != DslrControl.bracketingValue_t.canon_common_bracket_Off)
                {
                    buttonBracketingCount.Enabled = true;
                    buttonBracketingValue.Enabled = true;
                }
                else
                {
                    buttonBracketingCount.Enabled = false;
                    buttonBracketingValue.Enabled = false;
                }
                buttonFlashMode.Enabled = true;
                // Flash compensation follows the same GREEN-mode rule as ISO and EV. The flash
                // mode button stays enabled in every mode.
                if (DslrControl.exposureModeValue.canon_shoot_modeGREEN != pk_tether.dslr.status.exposureMode ||
                    pk_tether.dslr.camera.greenModeFunctions() > 0)
                {
                    buttonFlashComp.Enabled = true;
                }
                else
                {
                    buttonFlashComp.Enabled = false;
                }
                // Shutter, green button, saving and deleting photos are enabled whenever the
                // camera is connected, whether or not any photo has been taken.
                buttonGreen.Enabled = true;
                buttonShutter.Enabled = true;
                buttonSaveAs.Enabled = true;
                buttonSavePhoto.Enabled = true;
                buttonSaveAll.Enabled = true;
                buttonDeletePhoto.Enabled = true;
                buttonDeleteAll.Enabled = true;
                saveToolStripMenuItem.Enabled = true;
                deleteToolStripMenuItem.Enabled = true;

                // Stepping between photos needs at least two entries in the browser panel. With
                // zero or one control, next and previous are disabled.
                if (flowLayoutPanelPictureBrowser.Controls.Count > 1)
                {
                    buttonSelectNext.Enabled = true;
                    buttonSelectPrev.Enabled = true;
                    selectNextPhotoToolStripMenuItem.Enabled = true;
                    selectPreviousToolStripMenuItem.Enabled = true;
                }
                else
                {
                    buttonSelectNext.Enabled = false;
                    buttonSelectPrev.Enabled = false;
                    selectNextPhotoToolStripMenuItem.Enabled = false;
                    selectPreviousToolStripMenuItem.Enabled = false;
                }

                // Focus mode Off disables both the AF button and the AF-before-shutter option.
                if (pk_tether.dslr.status.focusMode != DslrControl.sdkValue.canon_sdk_value_Off)
                {
                    checkBoxAfForShutter.Enabled = true;
                    buttonAf.Enabled = true;
                }
                else
                {
                    checkBoxAfForShutter.Enabled = false;
                    buttonAf.Enabled = false;
                }

                checkBoxAutosave.Enabled = true;

                groupBoxPeriodicShooting.Enabled = true;
                // The period, limit checkbox and limit text box depend only on the enable
                // checkbox. The group itself stays enabled so that checkbox can still be clicked.
                if (checkBoxPeriodicShootingEnable.Checked == true)
                {
                    textBoxPeriodicShootingPeriod.Enabled = true;
                    checkBoxPeriodicShootingLimitEnable.Enabled = true;
                    textBoxPeriodicShootingLimit.Enabled = true;
                }
                else
                {
                    textBoxPeriodicShootingPeriod.Enabled = false;
                    checkBoxPeriodicShootingLimitEnable.Enabled = false;
                    textBoxPeriodicShootingLimit.Enabled = false;
                }

                groupBoxBulbMode.Enabled = true;
                // The bulb timeout and shutter-button modes apply only in BULB exposure mode. The
                // group stays enabled in the other modes.
                if (DslrControl.exposureModeValue.canon_shoot_modeBULB == pk_tether.dslr.status.exposureMode)
                {
                    textBoxBulbTimeout.Enabled = true;
                    radioButtonShuttterButtonModeNormal.Enabled = true;
                    radioButtonShuttterButtonModeStartStop.Enabled = true;
                    radioButtonShuttterButtonModeTimer.Enabled = true;
                }
                else
                {
                    textBoxBulbTimeout.Enabled = false;
                    radioButtonShuttterButtonModeNormal.Enabled = false;
                    radioButtonShuttterButtonModeStartStop.Enabled = false;
                    radioButtonShuttterButtonModeTimer.Enabled = false;
                }

                groupBoxSoftwareBracketing.Enabled = true;
                // The step and count lists depend only on the software-bracketing enable checkbox.
                if (checkBoxSoftwareBracketingEnable.Checked == true)
                {
                    comboBoxSoftwareBracketingStep.Enabled = true;
                    comboBoxSoftwareBracketingCount.Enabled = true;
                }
                else
                {
                    comboBoxSoftwareBracketingStep.Enabled = false;
                    comboBoxSoftwareBracketingCount.Enabled = false;
                }

                groupBoxAutostart.Enabled = true;
                checkBoxAutostartEnable.Enabled = true;
                buttonAutostartSaveSettings.Enabled = true;

                cameraDebugModeOnToolStripMenuItem.Enabled = true;
                cameraDebugModeOffToolStripMenuItem.Enabled = true;
            }
            else
            {
                // Disconnected: everything is disabled first, then buttonDisconnect is
                // re-evaluated. disableAllButtons disables it too, so the branches below must set
                // both its text and its Enabled state.
                disableAllButtons();

                // If the program dropped the link itself, the button becomes an enabled Connect
                // button. Otherwise it shows Disconnect but stays disabled, because there is
                // nothing to reconnect from the form.
                if (pk_tether.dslr.status.disconnectedFromProgram == true)
                {
                    buttonDisconnect.Text = resources.GetString("StringConnect");
                    buttonDisconnect.Enabled = true;
                }
                else
                {
                    buttonDisconnect.Text = resources.GetString("StringDisconnect");
                    buttonDisconnect.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Disables every camera-dependent control, including buttonDisconnect and the group boxes
        /// with their inner controls. It changes no captions. setButtonsVisability calls it for the
        /// disconnected state and then decides buttonDisconnect separately.
        /// </summary>
        private void disableAllButtons()
        {
                buttonAv.Enabled = false;
                buttonTv.Enabled = false;
                buttonIsoMode.Enabled = false;
                buttonIsoMin.Enabled = false;
                buttonIsoMax.Enabled = false;
                buttonEv.Enabled = false;
                buttonFlashMode.Enabled = false;
                buttonFlashComp.Enabled = false;
                buttonWB.Enabled = false;
                buttonWbTemp.Enabled = false;
                buttonWbGM.Enabled = false;
                buttonWbBA.Enabled = false;
                buttonExposureMode.Enabled = false;
                buttonDriveMode.Enabled = false;
                buttonBracketingCount.Enabled = false;
                buttonBracketingValue.Enabled = false;
                buttonImageFormat.Enabled = false;
                buttonRawFormat.Enabled = false;
                buttonJpegResolution.Enabled = false;
                buttonJpegQuality.Enabled = false;
                buttonAf.Enabled = false;
                buttonGreen.Enabled = false;
                buttonShutter.Enabled = false;
                buttonSaveAs.Enabled = false;
                buttonSavePhoto.Enabled = false;
                buttonSaveAll.Enabled = false;
                buttonDeletePhoto.Enabled = false;
                buttonDeleteAll.Enabled = false;
                checkBoxAfForShutter.Enabled = false;
                checkBoxAutosave.Enabled = false;
                buttonDisconnect.Enabled = false;
                buttonSelectNext.Enabled = false;
                buttonSelectPrev.Enabled = false;
                saveToolStripMenuItem.Enabled = false;
                deleteToolStripMenuItem.Enabled = false;
                selectNextPhotoToolStripMenuItem.Enabled = false;
                selectPreviousToolStripMenuItem.Enabled = false;

                groupBoxPeriodicShooting.Enabled = false;
                textBoxPeriodicShootingPeriod.Enabled = false;
                checkBoxPeriodicShootingLimitEnable.Enabled = false;
                textBoxPeriodicShootingLimit.Enabled = false;

                groupBoxBulbMode.Enabled = false;
                textBoxBulbTimeout.Enabled = false;
                radioButtonShuttterButtonModeNormal.Enabled = false;
                radioButtonShuttterButtonModeStartStop.Enabled = false;
                radioButtonShuttterButtonModeTimer.Enabled = false;

                groupBoxSoftwareBracketing.Enabled = false;
                comboBoxSoftwareBracketingStep.Enabled = false;
                comboBoxSoftwareBracketingCount.Enabled = false;

                groupBoxAutostart.Enabled = false;
                checkBoxAutostartEnable.Enabled = false;
                buttonAutostartSaveSettings.Enabled = false;

                cameraDebugModeOnToolStripMenuItem.Enabled = false;
                cameraDebugModeOffToolStripMenuItem.Enabled = false;
        }

        /// <summary>
        /// Rebuilds every drop-down list from the current camera. The set*Tab helpers handle the
        /// value lists, and the loops below fill the user-exposure-mode and format lists. Each list
        /// is cleared before it is filled, so calling this again leaves no duplicates.
        /// </summary>
        private void setComboboxesItems()
        {
            setLensApertureTab();
            setShutterTab();
            setIsoTab();
            setDriveModeTab();
            setFlashModeTab();
            setFlashCompTab();
            setWbTabs();
            setSoftwareBracketingCountTab();
            setSoftwareBracketingStepTab();

            // Walks DslrControl.userExposureMode from 0 upwards, adding each value's name until
            // the name "userExposureModeMax" appears. That terminating name is never added to the
            // list.
            comboBoxUserExposureMode.Items.Clear();
            int p = 0;
            string tmp;
            do
            {
                tmp = ((DslrControl.userExposureMode)p).ToString();
                if (tmp != "userExposureModeMax")
                {
                    comboBoxUserExposureMode.Items.Add(tmp);
                }
                p++;
            }
            while (tmp != "userExposureModeMax");

            comboBoxImageFormat.Items.Clear();
            p = 0;
            do
            {
                // The camera object is asked for format names at index 0, 1, 2, and so on. The
                // list ends at the first index that returns an empty string, so an item's position
                // in the list equals the index the camera uses. The RAW, resolution and quality
                // loops below use the same pattern.
                tmp = pk_tether.dslr.camera.imageFromat(p);
                if (tmp != "")
                {
                    comboBoxImageFormat.Items.Add(tmp);
                }
                p++;
            }
            while (tmp != "");

            comboBoxRawFormat.Items.Clear();
            p = 0;
            do
            {
                tmp = pk_tether.dslr.camera.rawFromat(p);
                if (tmp != "")
                {
                    comboBoxRawFormat.Items.Add(tmp);
                }
                p++;
            }
            while (tmp != "");

            comboBoxJpegResolution.Items.Clear();
            p = 0;
            do
            {
                tmp = pk_tether.dslr.camera.jpegResolution(p);
                if (tmp != "")
                {
                    comboBoxJpegResolution.Items.Add(tmp);
                }
                p++;
            }
            while (tmp != "");

            comboBoxJpegQuality.Items.Clear();
            p = 0;
            do
            {
                tmp = pk_tether.dslr.camera.jpegQuality(p);
                if (tmp != "")
                {
                    comboBoxJpegQuality.Items.Add(tmp);
                }
                p++;
            }
            while (tmp != "");
        }

        /// <summary>
        /// Copies the prepared connection-status and lens strings into their labels. The strings
        /// are built elsewhere.
        /// </summary>
        private void buildCameraAndLensLabel()
        {
            labelCamera.Text = stringConnectionStatus;
            labelLens.Text = stringLens;
        }

        /// <summary>
        /// Fills displayedStatus with all-one bytes, so each signed integer field reads -1. The
        /// next NewStatusFullReceived pass compares these values with the camera's. Every field the
        /// camera reports with a different value then counts as changed and has its control
        /// redrawn.
        /// </summary>
        private void displayedStatusClear()
        {
            // The buffer is sized with the marshalled layout of status_t, which keeps the byte
            // fill and PtrToStructure consistent with each other.
            int structSize = Marshal.SizeOf(typeof(DslrControl.status_t));
            IntPtr ptr = Marshal.AllocHGlobal(structSize);
            for (int i = 0; i < structSize; i++)
            {
                Marshal.WriteByte(ptr, i, 0xFF); 
            }
            // This PtrToStructure overload fills an existing object. displayedStatus therefore has
            // to be a class instance with a defined layout, not a struct copy. The unmanaged
            // buffer is freed straight after it has been copied.
            Marshal.PtrToStructure(ptr, displayedStatus);
            Marshal.FreeHGlobal(ptr);
        }

        /// <summary>
        /// Runs on the form thread through BeginInvoke, so the communication thread that raises it
        /// never waits for the UI. For each status field, or group of related fields, it compares
        /// the cached displayedStatus with the shared status, copies the new value into the cache,
        /// and rewrites only that control's text or image. needSetVis records changes that affect
        /// which controls are enabled.
        /// </summary>
        private void NewStatusFullReceived()
        {
            MethodInvoker invoker = delegate
            {
                // Only the exposure mode, white balance, drive or bracketing, focus mode and image
                // format blocks set this flag. Other changes only redraw captions.
                bool needSetVis = false;

                // Waits up to 5000 ms for the communication thread to release the status. On
                // timeout, nothing is copied or redrawn and only a trace is written, so the cache
                // keeps its old values and the next notification catches up.
                if (pk_tether.dslr.statusSemaphore.WaitOne(5000, false))
                {
                    // A mode change rebuilds the mode-dependent value lists.
                    if (displayedStatus.exposureMode != pk_tether.dslr.status.exposureMode)
                    {
                        displayedStatus.exposureMode = pk_tether.dslr.status.exposureMode;
                        buttonExposureMode.Text = ((DslrControl.exposureMode)displayedStatus.exposureMode).ToString();
                        setIsoTab();
                        setDriveModeTab();
                        setFlashModeTab();
                        needSetVis = true;
                        // Setting the EV meter and white-balance cache fields to 0xFF makes them
                        // differ from the camera, in normal cases. The EV and WB blocks later in
                        // this same pass then redraw their captions, which depend on whether the
                        // mode is MANUAL or GREEN.
                        displayedStatus.exposureMeterForManualMode = 0xFF;
                        displayedStatus.whiteBalance = 0xFF;
                    }
                    // Only the numerators of the lens's aperture limits are compared and cached. A
                    // change in either limit rebuilds the aperture list.
                    if ((displayedStatus.lensMaxAperture.nom != pk_tether.dslr.status.lensMaxAperture.nom) ||
                        (displayedStatus.lensMinAperture.nom != pk_tether.dslr.status.lensMinAperture.nom))
                    {
                        displayedStatus.lensMaxAperture.nom = pk_tether.dslr.status.lensMaxAperture.nom;
                        displayedStatus.lensMinAperture.nom = pk_tether.dslr.status.lensMinAperture.nom;
                        setLensApertureTab();
                    }
                    // Aperture is a fraction, nom over denom. When the denominator is 0 the cache
                    // is still updated but the caption is left as it was.
                    if ((displayedStatus.aperture.denom != pk_tether.dslr.status.aperture.denom) ||
                        (displayedStatus.aperture.nom != pk_tether.dslr.status.aperture.nom))
                    {
                        displayedStatus.aperture = pk_tether.dslr.status.aperture;
                        if (displayedStatus.aperture.denom != 0)
                        {
                            buttonAv.Text = "F: ";
                            // The whole part comes from integer division and the decimal from the
                            // remainder. For example, nom 56 and denom 10 give 56 / 10 = 5 and 56
                            // % 10 = 6, so the caption reads "F: 5.6".
                            buttonAv.Text += displayedStatus.aperture.nom / displayedStatus.aperture.denom;
                            buttonAv.Text += ".";
                            buttonAv.Text += displayedStatus.aperture.nom % displayedStatus.aperture.denom;
                        }
                    }
                    // The caption is cleared first. In BULB mode it shows only "Bulb". A zero
                    // numerator or denominator outside BULB leaves it empty.
                    if ((displayedStatus.shutterSpeed.denom != pk_tether.dslr.status.shutterSpeed.denom) ||
                        (displayedStatus.shutterSpeed.nom != pk_tether.dslr.status.shutterSpeed.nom))
                    {
                        displayedStatus.shutterSpeed = pk_tether.dslr.status.shutterSpeed;
                        buttonTv.Text = "";

                        if (DslrControl.exposureModeValue.canon_shoot_modeBULB == pk_tether.dslr.status.exposureMode)
                        {
                            buttonTv.Text += "Bulb";
                        }
                        else
                        {
                            if ((displayedStatus.shutterSpeed.nom != 0) &&
                                (displayedStatus.shutterSpeed.denom != 0))
                            {
                                // A numerator of 1 over a larger denominator is shown as a
                                // reciprocal. For example, 1 and 250 give "1/250s". A value of 1
                                // over 1 falls to the else branch and gives "1s".
                                if ((displayedStatus.shutterSpeed.nom == 1)
                                    && (displayedStatus.shutterSpeed.denom != 1))
                                {
                                    buttonTv.Text += "1/";
                                    buttonTv.Text += displayedStatus.shutterSpeed.denom;
                                }
                                else
                                {
                                    // Other fractions show the whole seconds, plus a decimal only
                                    // when there is a remainder. For example, 25 over 10 gives
                                    // "2.5s", and 30 over 1 gives "30s".
                                    buttonTv.Text += displayedStatus.shutterSpeed.nom / displayedStatus.shutterSpeed.denom;

                                    if ((displayedStatus.shutterSpeed.nom % displayedStatus.shutterSpeed.denom) != 0)
                                    {
                                        buttonTv.Text += ".";
                                        buttonTv.Text += displayedStatus.shutterSpeed.nom % displayedStatus.shutterSpeed.denom;
                                    }
                                }

                                buttonTv.Text += "s";
                            }
                        }
                    }
                    // Any change in the current ISO, the manual flag or the auto range redraws all
                    // three ISO buttons.
                    if ((displayedStatus.iso != pk_tether.dslr.status.iso) ||
                        (displayedStatus.isoManual != pk_tether.dslr.status.isoManual) ||
                        (displayedStatus.isoAutoMin != pk_tether.dslr.status.isoAutoMin) ||
                        (displayedStatus.isoAutoMax != pk_tether.dslr.status.isoAutoMax))
                    {
                        displayedStatus.iso = pk_tether.dslr.status.iso;
                        displayedStatus.isoManual = pk_tether.dslr.status.isoManual;
                        displayedStatus.isoAutoMin = pk_tether.dslr.status.isoAutoMin;
                        displayedStatus.isoAutoMax = pk_tether.dslr.status.isoAutoMax;

                        // In auto ISO the mode button shows the current value, and the min and max
                        // buttons show the range. In manual ISO the min button shows the fixed
                        // value and max is blanked and disabled. This Enabled write happens even
                        // when setButtonsVisability does not run on this pass.
                        if (pk_tether.dslr.status.isoManual == 0)
                        {
                            buttonIsoMode.Text = "ISO-A ";
                            buttonIsoMode.Text += displayedStatus.iso.ToString();
                            buttonIsoMin.Text = displayedStatus.isoAutoMin.ToString();
                            buttonIsoMax.Text = displayedStatus.isoAutoMax.ToString();
                            buttonIsoMax.Enabled = true;
                        }
                        else
                        {
                            buttonIsoMode.Text = "ISO Manual";
                            buttonIsoMin.Text = displayedStatus.iso.ToString();
                            buttonIsoMax.Text = "";
                            buttonIsoMax.Enabled = false;
                        }
                        setIsoTab();
                    }
                    // The EV button shows exposure compensation, except in MANUAL mode, where it
                    // shows the meter deviation in tenths.
                    if ((displayedStatus.exposureCompensation.nom != pk_tether.dslr.status.exposureCompensation.nom) ||
                        (displayedStatus.exposureCompensation.denom != pk_tether.dslr.status.exposureCompensation.denom) ||
                        (displayedStatus.exposureMeterForManualMode != pk_tether.dslr.status.exposureMeterForManualMode))
                    {
                        displayedStatus.exposureCompensation.nom = pk_tether.dslr.status.exposureCompensation.nom;
                        displayedStatus.exposureCompensation.denom = pk_tether.dslr.status.exposureCompensation.denom;
                        displayedStatus.exposureMeterForManualMode = pk_tether.dslr.status.exposureMeterForManualMode;
                        int evNom, evDenom;

                        if (!(DslrControl.exposureModeValue.canon_shoot_modeMANUAL == displayedStatus.exposureMode))
                        {
                            evNom = displayedStatus.exposureCompensation.nom;
                            evDenom = displayedStatus.exposureCompensation.denom;
                        }
                        else
                        {
                            // The manual meter value is read as tenths of a stop. For example, -7
                            // becomes -7 over 10.
                            evNom = displayedStatus.exposureMeterForManualMode;
                            evDenom = 10;
                        }

                        // The sign is written separately because the integer parts below lose it.
                        // C# division truncates toward zero, so -7 / 10 is 0, and the remainder
                        // keeps the dividend's sign.
                        if (evNom < 0)
                        {
                            buttonEv.Text = " - ";
                        }
                        else
                        {
                            buttonEv.Text = "   ";
                        }

                        // Math.Abs on both parts makes the digits positive. For example, -7 over
                        // 10 gives " - 0.7", and 13 over 10 gives "   1.3".
                        buttonEv.Text += Math.Abs(evNom / evDenom);
                        buttonEv.Text += ".";
                        buttonEv.Text += Math.Abs(evNom % evDenom);
                    }
                    if (displayedStatus.flashMode != pk_tether.dslr.status.flashMode)
                    {
                        displayedStatus.flashMode = pk_tether.dslr.status.flashMode;
                        buttonFlashMode.Text = "";
                        // The flash mode value is used directly as an index into flashModeImages,
                        // so it must lie within that array. The caption is cleared because the
                        // image replaces it.
                        buttonFlashMode.Image = flashModeImages[displayedStatus.flashMode];
                    }
                    if (displayedStatus.flashCompensation != pk_tether.dslr.status.flashCompensation)
                    {
                        displayedStatus.flashCompensation = pk_tether.dslr.status.flashCompensation;
                        if (displayedStatus.flashCompensation < 0)
                        {
                            buttonFlashComp.Text = " - ";
                        }
                        else
                        {
                            buttonFlashComp.Text = "   ";
                        }
                        // Flash compensation is stored as 256 steps per stop. It is divided by
                        // 256, rounded to one decimal and written without a sign. For example,
                        // -384 becomes -1.5, and the caption reads " - 1.5".
                        buttonFlashComp.Text += Math.Abs(Math.Round((displayedStatus.flashCompensation / 256.0f), 1)).ToString("0.0");
                        // ToString("0.0") uses the current culture, which can produce a comma. The
                        // comma is swapped for a dot so the caption looks the same on every
                        // locale.
                        buttonFlashComp.Text = buttonFlashComp.Text.Replace(",", ".");
                    }
                    if ((displayedStatus.whiteBalance != pk_tether.dslr.status.whiteBalance) ||
                        (displayedStatus.whiteBalanceAdjBA != pk_tether.dslr.status.whiteBalanceAdjBA) ||
                        (displayedStatus.whiteBalanceAdjGM != pk_tether.dslr.status.whiteBalanceAdjGM))
                    {
                        displayedStatus.whiteBalance = pk_tether.dslr.status.whiteBalance;
                        displayedStatus.whiteBalanceAdjBA = pk_tether.dslr.status.whiteBalanceAdjBA;
                        displayedStatus.whiteBalanceAdjGM = pk_tether.dslr.status.whiteBalanceAdjGM;

                        // In GREEN mode the caption always shows the Auto white-balance name,
                        // whatever index the camera reports.
                        if (DslrControl.exposureModeValue.canon_shoot_modeGREEN == pk_tether.dslr.status.exposureMode)
                        {
                            buttonWB.Text = pk_tether.dslr.camera.whiteBalance(DslrControl.cameraCommonIndexValue.canon_common_index_whiteBalance_Auto);
                        }
                        else
                        {
                            buttonWB.Text = pk_tether.dslr.camera.whiteBalance(displayedStatus.whiteBalance);
                        }

                        // The blue-amber shift is stored with 7 as its centre. Values below 7 are
                        // blue and values above are amber. For example, 4 gives "B 3", 10 gives "A
                        // 3", and 7 gives "BA0".
                        if (displayedStatus.whiteBalanceAdjBA < 7)
                        {
                            buttonWbBA.Text = "B " + ((displayedStatus.whiteBalanceAdjBA - 7) * -1).ToString();
                        }
                        else if (displayedStatus.whiteBalanceAdjBA > 7)
                        {
                            buttonWbBA.Text = "A " + (displayedStatus.whiteBalanceAdjBA - 7).ToString();
                        }
                        else
                        {
                            buttonWbBA.Text = "BA0";
                        }

                        // The magenta-green shift uses the same centre of 7. Below is magenta and
                        // above is green. For example, 5 gives "M 2".
                        if (displayedStatus.whiteBalanceAdjGM < 7)
                        {
                            buttonWbGM.Text = "M " + ((displayedStatus.whiteBalanceAdjGM - 7) * -1).ToString();
                        }
                        else if (displayedStatus.whiteBalanceAdjGM > 7)
                        {
                            buttonWbGM.Text = "G " + (displayedStatus.whiteBalanceAdjGM - 7).ToString();
                        }
                        else
                        {
                            buttonWbGM.Text = "GM0";
                        }

                        // A white-balance change can move the index into or out of the Kelvin
                        // range, which decides whether buttonWbTemp is enabled.
                        needSetVis = true;
                    }
                    if (displayedStatus.whiteBalanceTemp != pk_tether.dslr.status.whiteBalanceTemp)
                    {
                        displayedStatus.whiteBalanceTemp = pk_tether.dslr.status.whiteBalanceTemp;
                        buttonWbTemp.Text = displayedStatus.whiteBalanceTemp.ToString();
                    }
                    // AF point values with no matching image, the default case, clear the label's
                    // image instead of leaving the previous one.
                    if (displayedStatus.afPoint != pk_tether.dslr.status.afPoint)
                    {
                        displayedStatus.afPoint = pk_tether.dslr.status.afPoint;

                        switch (displayedStatus.afPoint)
                        {
                            case DslrControl.focusPointValue.canon_sdk_focus_point_auto_selection_multi:
                                labelAFPoint.Image = ((System.Drawing.Image)(resources.GetObject("AFPointsAuto")));
                                break;

                            case DslrControl.focusPointValue.canon_sdk_focus_point_manual_selection_multi:
                                labelAFPoint.Image = ((System.Drawing.Image)(resources.GetObject("AFPointsSelected")));
                                break;

                            case DslrControl.focusPointValue.canon_sdk_focus_point_center:
                                labelAFPoint.Image = ((System.Drawing.Image)(resources.GetObject("AFPointsCenter")));
                                break;

                            case DslrControl.focusPointValue.canon_sdk_focus_point_auto_selection11:
                                labelAFPoint.Image = ((System.Drawing.Image)(resources.GetObject("AFPointsAuto11")));
                                break;

                            default:
                                labelAFPoint.Image = null;
                                break;
                        }
                    }
                    if (displayedStatus.driveMode != pk_tether.dslr.status.driveMode ||
                        displayedStatus.bracketingMode != pk_tether.dslr.status.bracketingMode)
                    {
                        displayedStatus.driveMode = pk_tether.dslr.status.driveMode;
                        displayedStatus.bracketingMode = pk_tether.dslr.status.bracketingMode;

                        // While bracketing is on, a single-shot drive mode shows the camera's
                        // drive-mode string at index 8. Any other drive mode leaves the caption
                        // unchanged. With bracketing off, the caption is looked up from the drive
                        // mode itself.
                        if (pk_tether.dslr.status.bracketingMode != DslrControl.bracketingValue_t.canon_common_bracket_Off)
                        {
                            if (DslrControl.driveValue_t.canon_drive_single == displayedStatus.driveMode)
                            {
                                buttonDriveMode.Text = pk_tether.dslr.camera.driveMode(8);
                            }
                        }
                        else
                        {
                            buttonDriveMode.Text = pk_tether.dslr.camera.driveMode(displayedStatus.driveMode);
                        }

                        // Bracketing on or off changes whether the count and value buttons are
                        // enabled.
                        needSetVis = true;
                    }
                    if (displayedStatus.bracketingCount != pk_tether.dslr.status.bracketingCount)
                    {
                        displayedStatus.bracketingCount = pk_tether.dslr.status.bracketingCount;
                        buttonBracketingCount.Text = displayedStatus.bracketingCount.ToString();
                    }
                    // The bracketing value is in tenths of a stop. For example, 7 gives "+/- 0.7",
                    // and 13 gives "+/- 1.3". Math.Abs drops any sign, because the caption already
                    // shows both directions.
                    if (displayedStatus.bracketingValue != pk_tether.dslr.status.bracketingValue)
                    {
                        displayedStatus.bracketingValue = pk_tether.dslr.status.bracketingValue;
                        buttonBracketingValue.Text = "+/- ";
                        buttonBracketingValue.Text += Math.Abs(displayedStatus.bracketingValue / 10);
                        buttonBracketingValue.Text += ".";
                        buttonBracketingValue.Text += Math.Abs(displayedStatus.bracketingValue % 10);
                    }
                    if ((displayedStatus.focalLength.nom != pk_tether.dslr.status.focalLength.nom) ||
                        (displayedStatus.focalLength.denom != pk_tether.dslr.status.focalLength.denom))
                    {
                        displayedStatus.focalLength.nom = pk_tether.dslr.status.focalLength.nom;
                        displayedStatus.focalLength.denom = pk_tether.dslr.status.focalLength.denom;
                        // Integer division drops any fractional millimetres. A lens without focal
                        // data reports denominator 0 and gets no text.
                        labelFocalLength.Text = 0 == displayedStatus.focalLength.denom ? "" : (displayedStatus.focalLength.nom / displayedStatus.focalLength.denom).ToString() + "mm";
                    }
                    // The exposure lock and focused states are only cached. No control shows them
                    // here.
                    if (displayedStatus.exposureLock != pk_tether.dslr.status.exposureLock)
                    {
                        displayedStatus.exposureLock = pk_tether.dslr.status.exposureLock;
                    }
                    // Values without a matching metering image clear the label.
                    if (displayedStatus.AEMode != pk_tether.dslr.status.AEMode)
                    {
                        displayedStatus.AEMode = pk_tether.dslr.status.AEMode;
                        switch (displayedStatus.AEMode)
                        {
                            case DslrControl.AEModeSelectValue.canon_sdk_ae_mode_select_multi:
                                labelAEMode.Image = ((System.Drawing.Image)(resources.GetObject("ExpMeterMulti")));
                                break;

                            case DslrControl.AEModeSelectValue.canon_sdk_ae_mode_select_center_weight:
                                labelAEMode.Image = ((System.Drawing.Image)(resources.GetObject("ExpMeterCenterWeight")));
                                break;

                            case DslrControl.AEModeSelectValue.canon_sdk_ae_mode_select_spot:
                                labelAEMode.Image = ((System.Drawing.Image)(resources.GetObject("ExpMeterSpot")));
                                break;

                            default:
                                labelAEMode.Image = null;
                                break;
                        }
                    }
                    // A focus-mode change can turn Off on or off, which decides whether the AF
                    // controls are enabled.
                    if (displayedStatus.focusMode != pk_tether.dslr.status.focusMode)
                    {
                        displayedStatus.focusMode = pk_tether.dslr.status.focusMode;
                        labelFocusMode.Text = pk_tether.dslr.camera.focusMode(displayedStatus.focusMode);
                        needSetVis = true;
                    }
                    // The stored format value is passed straight to the camera's name lookup, the
                    // same lookup that fills comboBoxImageFormat. A change also switches which RAW
                    // and JPEG sub-buttons apply.
                    if (displayedStatus.imageFormat != pk_tether.dslr.status.imageFormat)
                    {
                        displayedStatus.imageFormat = pk_tether.dslr.status.imageFormat;
                        buttonImageFormat.Text = pk_tether.dslr.camera.imageFromat(displayedStatus.imageFormat);
                        needSetVis = true;
                    }
                    if (displayedStatus.jpegResolution != pk_tether.dslr.status.jpegResolution)
                    {
                        displayedStatus.jpegResolution = pk_tether.dslr.status.jpegResolution;
                        buttonJpegResolution.Text = pk_tether.dslr.camera.jpegResolution(displayedStatus.jpegResolution);
                    }
                    if (displayedStatus.jpegQuality != pk_tether.dslr.status.jpegQuality)
                    {
                        displayedStatus.jpegQuality = pk_tether.dslr.status.jpegQuality;
                        // The raw quality value goes through correctJpegQuality, with 0 as its
                        // second argument, before the name lookup. The cache keeps the uncorrected
                        // value, so later comparisons are against the camera's own number.
                        int correctedValue = pk_tether.dslr.camera.correctJpegQuality(displayedStatus.jpegQuality, 0);
                        buttonJpegQuality.Text = pk_tether.dslr.camera.jpegQuality(correctedValue);
                    }
                    if (displayedStatus.rawFormat != pk_tether.dslr.status.rawFormat)
                    {
                        displayedStatus.rawFormat = pk_tether.dslr.status.rawFormat;
                        buttonRawFormat.Text = pk_tether.dslr.camera.rawFromat(displayedStatus.rawFormat);
                    }
                    if (displayedStatus.focused != pk_tether.dslr.status.focused)
                    {
                        displayedStatus.focused = pk_tether.dslr.status.focused;
                    }
                    // This block repeats the lens-limit check from earlier in the pass. Because
                    // the cache was already updated above, it normally finds no difference.
                    if ((displayedStatus.lensMaxAperture.nom != pk_tether.dslr.status.lensMaxAperture.nom) ||
                        (displayedStatus.lensMinAperture.nom != pk_tether.dslr.status.lensMinAperture.nom))
                    {
                        displayedStatus.lensMaxAperture.nom = pk_tether.dslr.status.lensMaxAperture.nom;
                        displayedStatus.lensMinAperture.nom = pk_tether.dslr.status.lensMinAperture.nom;
                        setLensApertureTab();
                    }
                    // The exposure step size changes the values in every stepped list, so all
                    // step-dependent lists are rebuilt together.
                    if (displayedStatus.evSteps != pk_tether.dslr.status.evSteps)
                    {
                        displayedStatus.evSteps = pk_tether.dslr.status.evSteps;
                        setLensApertureTab();
                        setShutterTab();
                        setIsoTab();
                        setExposureCompTab();
                        setBracketingTabs();
                        setFlashCompTab();
                    }

                    // setButtonsVisability reads pk_tether.dslr.status again, so the semaphore is
                    // released only after it.
                    if (needSetVis == true)
                    {
                        setButtonsVisability();
                    }
                    // The semaphore is released only on the success path. The timeout branch never
                    // took it.
                    pk_tether.dslr.statusSemaphore.Release();
                }
                else
                {
                    DebugTrace("NewStatusFullReceived waitOne timeout");
                }
            };
            // BeginInvoke queues the delegate and returns without waiting for it to run.
            this.BeginInvoke(invoker);
        }

        /// <summary>
        /// Called from the communication thread. PhotoLoader shows the photo in the browser and the
        /// main view on the form thread, then saves it to disk as well if autosave is on.
        /// </summary>
        private void NewPhotoMade(int photoNo)
        {
            MethodInvoker invoker = delegate
            {
                // photoNo is captured by the delegate, so the loader gets the number that was
                // passed to this call even though it runs later on the form thread.
                new PhotoLoader { Owner = this, photoNo = photoNo }.ShowPhoto();
            };
            this.BeginInvoke(invoker);
        }

        /// <summary>
        /// Handles a click on a thumbnail in the photo browser. It walks the whole thumbnail array,
        /// which resets every background to light grey, marks the clicked one black and stores its
        /// index in photoSelected. The cast assumes the sender is a myPictureBox.
        /// </summary>
        private void photoBrowserPhotoClick(object sender, EventArgs e)
        {
            myPictureBox clickedPhoto = (myPictureBox)sender;
            for (int p = 0; p < photoBrowserPhotos.Length; p++)
            {
                photoBrowserPhotos[p].BackColor = Color.LightGray;
                if (clickedPhoto == photoBrowserPhotos[p])
                {
                    // If the sender is not in photoBrowserPhotos, photoSelected keeps its previous
                    // value. All thumbnails stay grey, but updateMainPhoto still shows the earlier
                    // selection.
                    photoSelected = p;
                    photoBrowserPhotos[photoSelected].BackColor = Color.Black;
                }
            }
            updateMainPhoto(photoSelected);
        }
    }
}
