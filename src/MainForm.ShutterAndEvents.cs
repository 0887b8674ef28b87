/*
 * MainForm.ShutterAndEvents.cs
 *
 * Principal class of the program
 * Handling with camera and user interface
 *
 */
using System;
using System.Drawing;
using System.IO;
using System.Media;
using System.Windows.Forms;
using System.Resources;
using System.Globalization;
using System.Threading;
using DslrControl;

namespace PK_Tether
{
	public partial class MainForm : Form
	{
		/// <summary>
		/// saves photo from camera buffer,
		/// event handler
		/// called from PTP receiver thread
		/// </summary>
		/// <param name="bufNo"></param>
		void savePhoto(int bufNo)
		{
			// Builds the output name once without an extension, then writes the buffer under it
			// one or two times, depending on the camera's image format.
			String filename = "";
			Boolean filenameFree;
			// The format is read again here, separately from getFilename, so both methods see the
			// same status value only if the receiver does not change it between the two reads.
			int fmt = pk_tether.dslr.status.imageFormat;
			int ftype = 0;

			// filenameFree is true only when every file the current format will produce is absent
			// on disk under the returned base name.
			filenameFree = getFilename(ref filename,bufNo);

			DebugTrace("filename: " + filename + " " + filenameFree.ToString());

			if(filenameFree == true)
			{
				// In the "Both" format this block and the raw block below both run, saving the
				// same buffer twice with different image types and extensions.
				if((fmt==imageFormatValue.canon_shoot_imageFormatJpeg)
					|| (fmt==imageFormatValue.canon_shoot_imageFormatBoth))
				{
					ftype = pk_tether.dslr.getImageTypeJpeg();
					pk_tether.dslr.saveBuffer(bufNo,ftype,filename + ".jpg");
				}

				if((fmt==imageFormatValue.canon_shoot_imageFormatRaw)
					|| (fmt==imageFormatValue.canon_shoot_imageFormatBoth))
				{
					ftype = pk_tether.dslr.getImageTypeRaw();
					// A raw image type of 0 selects the .pef extension, and any other value
					// selects .dng. getFilename applies the same rule, so the existence check and
					// the saved file agree.
					if(0 == ftype)
					{
						pk_tether.dslr.saveBuffer(bufNo,ftype,filename + ".pef");
					}
					else
					{
						pk_tether.dslr.saveBuffer(bufNo,ftype,filename + ".dng");
					}

				}
			}
			else
			{
				// When no free name is found, nothing is written for this buffer and the user is
				// only notified.
				MessageBox.Show(resources.GetString("MsgFilenameSaveError"));
			}
		} // savePhoto()

		/// <summary>
		/// creates filename for photo
		/// </summary>
		/// <param name="filename"></param>
		/// <returns></returns>
		Boolean getFilename(ref String filename, int bufNo)
		{
			// Starts from the base text on the saving form, to which an optional counter and an
			// optional date are appended on each attempt.
			String resultBase = savingForm.getFilenameBase();
			String jpgExt = ".jpg";
			String rawExt;
			int fmt = pk_tether.dslr.status.imageFormat;
			Boolean result = true;
			Boolean repeat;

			// Must use the same raw-type rule as savePhoto, otherwise the existence check would
			// test a different extension from the file actually written.
			if(0 == pk_tether.dslr.getImageTypeRaw())
			{
				rawExt = ".pef";
			}
			else
			{
				rawExt = ".dng";
			}


			// The loop retries only when numbering is on and the counter is still below 9999.
			// Example: savedPhotoNumber 12 becomes 13 and gives "base0013"; if base0013.jpg
			// exists, the next pass tries "base0014". Without numbering there is a single pass,
			// and an existing file makes the result false.
			do
			{
				filename = resultBase;
				repeat = false;

				if(true == savingForm.isAddNumberChecked())
				{
					// savedPhotoNumber is form state shared across calls and rises on every
					// attempt, including successful ones, so numbers are never reused within a
					// session.
					savedPhotoNumber++;
					filename = filename + savedPhotoNumber.ToString("D4");
					// After the counter reaches 9999, the name is tested once with no retry; at
					// 10000, "D4" yields five digits.
					if(savedPhotoNumber<9999)
					{
						repeat=true;	// number < 9999 repeat if file exists other cases break
					}
				}

				if(true == savingForm.isAddDateChecked())
				{
					// Uses the date text stored for this buffer's browser entry, so bufNo must
					// index a valid entry in photoBrowserPhotos.
					if("" != photoBrowserPhotos[bufNo].dateAndTime)
					{
						filename = filename + photoBrowserPhotos[bufNo].dateAndTime;
					}
					else
					{

						//Samsung not returned date -> using PC date
						// example:
						// 20110906_163620_030
						// yyyymmdd_hhmmss_ccc
						filename = filename + DateTime.Now.Year.ToString();
						// Each part is zero-padded so the generated text always has the fixed
						// width shown in the example above.
						filename = filename + DateTime.Now.Month.ToString("D2");
						filename = filename + DateTime.Now.Day.ToString("D2") + "_";
						filename = filename + DateTime.Now.Hour.ToString("D2");
						filename = filename + DateTime.Now.Minute.ToString("D2");
						filename = filename + DateTime.Now.Second.ToString("D2") + "_";
						filename = filename + DateTime.Now.Millisecond.ToString("D3");
					}
				}

				// With JPEG or "Both" formats, the JPEG name decides the result first.
				if((fmt==imageFormatValue.canon_shoot_imageFormatJpeg)
					|| (fmt==imageFormatValue.canon_shoot_imageFormatBoth))
				{
					result = !File.Exists(filename + jpgExt);
				}

				// For raw only, the fmt==Raw term ignores the JPEG result, so the name is free
				// when the raw file is absent. For "Both", the earlier JPEG result is ANDed in.
				if((fmt==imageFormatValue.canon_shoot_imageFormatRaw)
					|| (fmt==imageFormatValue.canon_shoot_imageFormatBoth))
				{
					// With raw plus jpeg both files must be free.
					result = (fmt == imageFormatValue.canon_shoot_imageFormatRaw || result) && !File.Exists(filename + rawExt);
				}

			} while(repeat && !result);

			// Returns false when the last tried name still collides; the filename argument then
			// holds that colliding name.
			return result;
		} // getFilename();

		/// <summary>
		/// adds text to debug window
		/// event handler
		/// called from PTP receiver thread
		/// </summary>
		/// <param name="debugMsg"></param>
		void DebugTrace(String debugMsg)
		{
			// Runs on the UI thread via BeginInvoke when called from the receiver thread.
			// DebugMessageWriter writes debug.txt and the debug list.
			MethodInvoker action = new DebugMessageWriter { Owner = this, debugMsg = debugMsg }.WriteDebugMessage;
		
			// On the UI thread the writer runs at once and synchronously. From another thread
			// BeginInvoke queues it without waiting, so the receiver thread is not held up by the
			// UI.
			if(InvokeRequired)
			{
				BeginInvoke(action);
			}
			else
				action();
		} // DebugTrace()

		/// <summary>
		/// event handler
		/// called from PTP receiver thread
		/// </summary>
		/// <param name="err"></param>
		void UnhandledException(Exception err)
		{
			// Shows message, source and stack trace, numbered 1 to 3, in a single message box.
			MessageBox.Show("1 " + err.Message + "\n\r2 " + err.Source + "\n\r3 " + err.StackTrace);
		} // UnhandledException()

		void ConnectionStatusChanged()
		{
			// All label, control and timer changes are collected in this delegate so they run on
			// the UI thread through the InvokeRequired check below.
			MethodInvoker action = delegate
			{
				// On connect, builds the status text from the brand, the camera name and the lens
				// name, then refreshes the combo boxes for the new camera.
				if(pk_tether.dslr.status.connected)
				{
					// method throws exception 0x2004 invalid parameter 
					// sometime, but I don't know why only read again
					pk_tether.dslr.camera.readExtendedIsoStatus(ref pk_tether.dslr.status);

					stringConnectionStatus = resources.GetString("StringConnected ");

					
					// isGX10 decides only the brand word put in front of the camera name.
					if(pk_tether.dslr.camera.isGX10())
					{
						stringConnectionStatus += "Samsung ";
					}
					else
					{
						stringConnectionStatus += "Pentax ";
					}

					stringConnectionStatus += pk_tether.dslr.camera.cameraName;
					stringConnectionStatus += resources.GetString("StringWith");

					// The lens is looked up from its two IDs; an empty name falls back to the
					// localized "unknown lens" text.
					stringLens = pk_tether.dslr.lenses.getLensName(pk_tether.dslr.status.lensID1,pk_tether.dslr.status.lensID2);
					if("" == stringLens)
					{
						stringLens = resources.GetString("StringUnknownLens");
					}

					setComboboxesItems();

					// Autostart queues Av, Tv and ISO, polls every 50 ms on the UI thread until
					// the camera reports every command executed, and only then presses and
					// releases the shutter. This way the first shot uses the new settings.
					if(checkBoxAutostartEnable.Checked)
					{
						DebugTrace("Autostart set");

						pk_tether.dslr.setAv(autostartAperture);

						pk_tether.dslr.setTv(autostartShutterSpeed);

						pk_tether.dslr.setIso(autostartIsoManual, autostartIsoMin,autostartIsoMax);

						while(!pk_tether.dslr.allCommandExecuted())
						{
							Thread.Sleep(50);
						}

						// Passing nulls works because the mouse handlers read neither sender nor
						// the event arguments.
						ButtonShutterMouseDown(null,null);
						ButtonShutterMouseUp(null,null);
					}

				} // connected
				else
				{
					// On disconnect, clears the labels, thumbnails and preview, and stops all four
					// shooting timers. Resetting the button text to the idle shutter text returns
					// ButtonShutterMouseDown to its start state for the next connection.
					stringConnectionStatus = "";
					stringLens = "";

					flowLayoutPanelPictureBrowser.Controls.Clear();
					pictureBoxPhoto.Image = null;

					timerPeriodicShooting.Stop();
					timerPeriodicCountdown.Stop();
					timerBulb.Stop();
					timerBulbCountdown.Stop();

					labelShutterTimeout1.Visible = false;
					labelShutterTimeout2.Visible = false;

					buttonShutter.Text = resources.GetString("StringShutter");
				}
				// Both branches end by refreshing button visibility and the camera and lens label
				// from the values set above.
				setButtonsVisability();
				buildCameraAndLensLabel();
			};

			if(InvokeRequired)
			{
				BeginInvoke(action);
			}
			else
				action();
		} // ConnectionStatusChanged()



		void UpdateSavingProgres(int value)
		{
			// Shows the progress in percent on progressBarSaving. BeginInvoke is used
			// unconditionally, so the form handle must already exist.
			MethodInvoker action = new ProgressUpdateState { Owner = this, value = value }.UpdateSavingProgress;
			BeginInvoke(action);
		}

		/// <summary>
		/// Like the other receiver-thread handlers, the work is queued with BeginInvoke so controls
		/// are touched only on the UI thread.
		/// </summary>
		void PhotoSaved(int bufNo)
		{
			MethodInvoker action = delegate
			{
				// The saved photo leaves the camera's buffer and the browser.
				new BufferRemover { Owner = this, bufNo = bufNo }.RemoveSavedPhoto();

				// In "Cont. Hi" drive mode, each saved photo triggers the next release, so
				// shooting continues as buffers are freed.
				if("Cont. Hi" == buttonDriveMode.Text)
				{
					handleShutterRelease();
				}
			};
			BeginInvoke(action);
		}

		private void buttonTestSet_Click(object sender, EventArgs e)
		{
			commandTestDataT cmd;

			cmd = new commandTestDataT();
			// Every field is parsed as hexadecimal text; empty or non-hex input makes Int32.Parse
			// throw a FormatException here.
			cmd.cmd1 = Int32.Parse(textBoxSetTestCommand1.Text,NumberStyles.HexNumber);
			cmd.cmd2 = Int32.Parse(textBoxSetTestCommand2.Text,NumberStyles.HexNumber);
			cmd.dataCnt = Int32.Parse(textBoxSetTestDataSize.Text,NumberStyles.HexNumber);
			cmd.data1 = Int32.Parse(textBoxSetTestData1.Text,NumberStyles.HexNumber);
			cmd.data2 = Int32.Parse(textBoxSetTestData2.Text,NumberStyles.HexNumber);
			cmd.data3 = Int32.Parse(textBoxSetTestData3.Text,NumberStyles.HexNumber);
			cmd.data4 = Int32.Parse(textBoxSetTestData4.Text,NumberStyles.HexNumber);

			pk_tether.dslr.commandTestSet(ref cmd);
		}

		private void buttonTestGet_Click(object sender, EventArgs e)
		{
			commandTestDataT cmd;

			cmd = new commandTestDataT();
			cmd.cmd1 = Int32.Parse(textBoxSetTestCommand1.Text,NumberStyles.HexNumber);
			cmd.cmd2 = Int32.Parse(textBoxSetTestCommand2.Text,NumberStyles.HexNumber);
			// The get request carries only the two command words, with a data count of 0.
			cmd.dataCnt = 0;

			pk_tether.dslr.commandTestGet(ref cmd);
		}

		/// <summary>
		/// The shutter button's text serves as the state: the idle text starts a shot or series,
		/// the periodic-stop text ends periodic shooting, and the bulb-stop text closes an open
		/// bulb exposure.
		/// </summary>
		void ButtonShutterMouseDown(object sender, MouseEventArgs e)
		{
			int firstTvIndex;
			int lastTvIndex;
			Boolean releaseShutter = true;

			// Starting from idle resets the periodic shot counter and its label to 0.
			if(resources.GetString("StringShutter") == buttonShutter.Text)
			{
				periodicShootsCounter = 0;
				labelPeriodicShoutingCount.Text = resources.GetString("StringPhotoCount") + '0';

				if(checkBoxPeriodicShootingEnable.Checked)
				{
					// Periodic bulb shooting needs the timer mode and a bulb time no longer than the
					// period, otherwise the shutter would still be open when the next shot is due.
					if(exposureModeValue.canon_shoot_modeBULB == pk_tether.dslr.status.exposureMode)
					{
						if(false == radioButtonShuttterButtonModeTimer.Checked)
						{
							MessageBox.Show(resources.GetString("StringWrongPeriodicShooting") + '\n' + resources.GetString("StringBulbModeError") );
							releaseShutter = false;
						}
						else if(Int32.Parse(textBoxBulbTimeout.Text) > Int32.Parse(textBoxPeriodicShootingPeriod.Text))
						{
							MessageBox.Show(resources.GetString("StringWrongPeriodicShooting") + '\n' + resources.GetString("StringBulbTimeoutError") );
							releaseShutter = false;
						}
					}

					if(releaseShutter)
					{
						// The period is given in seconds. Example: 30 sets the timer interval to
						// 30000 ms and the countdown to 30. The first shot is still taken at once
						// by handleShutterRelease, because releaseShutter stays true.
						if(Int32.Parse(textBoxPeriodicShootingPeriod.Text) > 0)
						{
							periodicCountdownCnt = Int32.Parse(textBoxPeriodicShootingPeriod.Text);
							timerPeriodicShooting.Interval = periodicCountdownCnt*1000;
							timerPeriodicShooting.Start();
							timerPeriodicCountdown.Start();

							labelShutterTimeout1.Text = resources.GetString("StringShutterOpenTime") + periodicCountdownCnt.ToString() + "s";
							labelShutterTimeout1.Visible = true;

							buttonShutter.Text = resources.GetString("StringShutterStopPeriodic");
						}
						else
						{
							MessageBox.Show(resources.GetString("StringWrongPeriodicShooting"));
							releaseShutter = false;
						}

					}
				} // if(checkBoxPeriodicShootingEnable.Checked)
				else
				{
					// A single bulb shot switches the button to its bulb-stop text, so the next
					// press closes the shutter.
					if(exposureModeValue.canon_shoot_modeBULB == pk_tether.dslr.status.exposureMode)
					{
						buttonShutter.Text = resources.GetString("StringShutterStopBulb");
					}
				}
			} // if(resources.GetString("StringShutter") == buttonShutter.Text)
			else if(resources.GetString("StringShutterStopPeriodic") == buttonShutter.Text)
			{
				// Stopping periodic shooting takes no photo; the timers stop and the button
				// returns to idle.
				timerPeriodicShooting.Stop();
				timerPeriodicCountdown.Stop();

				labelShutterTimeout1.Visible = false;

				buttonShutter.Text = resources.GetString("StringShutter");

				releaseShutter = false;
			}
			else if(resources.GetString("StringShutterStopBulb") == buttonShutter.Text)
			{
				// Closes the bulb exposure and its timers without taking a new photo.
				pk_tether.dslr.shutterBulb(false);

				timerBulb.Stop();
				timerBulbCountdown.Stop();

				labelShutterTimeout2.Visible = false;

				buttonShutter.Text = resources.GetString("StringShutter");

				releaseShutter = false;
			}
			else
			{
				// Any other button text is treated as an unknown state and takes no photo.
				releaseShutter = false;
			}

			// Continuous mode is switched on for every press, including stop presses;
			// ButtonShutterMouseUp switches it off again.
			if(("Cont. Hi" == buttonDriveMode.Text)
				|| ("Cont. Lo" == buttonDriveMode.Text)
				|| ("Cont. remote" == buttonDriveMode.Text))
			{
				pk_tether.dslr.shutterContinuous(true);
			}

			// Bracketing is checked before release, so a series that cannot be set up falls back
			// to a single normal shot: releaseShutter is unchanged, and the checkbox is cleared.
			if(checkBoxSoftwareBracketingEnable.Checked)
			{
				// Software bracketing changes only Tv, so it is allowed only in manual exposure
				// mode.
				if(exposureModeValue.canon_shoot_modeMANUAL == pk_tether.dslr.status.exposureMode)
				{
					// The original Tv index is saved so handleShutterRelease can restore it after
					// the series.
					softwareBracketingOrgTvComboBoxIndex = getCurrentTvComboBoxIndex();
					// The series spans step times count combo entries on each side of the current
					// Tv. Example: current index 20, step index 0 (step 1), count index 1 (count
					// 2) gives firstTvIndex = 18 and lastTvIndex = 22. Requiring firstTvIndex > 0 keeps
					// the series off index 0, which holds the "Bulb" entry.
					firstTvIndex = softwareBracketingOrgTvComboBoxIndex - (comboBoxSoftwareBracketingStep.SelectedIndex+1)*(comboBoxSoftwareBracketingCount.SelectedIndex+1);
					lastTvIndex = softwareBracketingOrgTvComboBoxIndex + (comboBoxSoftwareBracketingStep.SelectedIndex+1)*(comboBoxSoftwareBracketingCount.SelectedIndex+1);
					// lastTvIndex must also be a valid combo index, or the last step of the series
					// would select past the end of comboBoxTv.
					if((firstTvIndex>0) && (lastTvIndex<comboBoxTv.Items.Count))
					{
						softwareBracketingIndex = firstTvIndex;
					}
					else
					{
						checkBoxSoftwareBracketingEnable.Checked = false;
						MessageBox.Show(resources.GetString("MsgStartSwBracketingError"));
					}
				}
				else
				{
					checkBoxSoftwareBracketingEnable.Checked = false;
					MessageBox.Show(resources.GetString("MsgSwBracketingError"));
				}
			}

			if(releaseShutter)
			{
				handleShutterRelease();
			}
		} // ButtonShutterMouseDown


		/// <summary>
		/// shootCount is the number of shutter presses sent in this call. It is 0 when the buffers
		/// are full, and the later blocks check it to skip their work.
		/// </summary>
		void handleShutterRelease()
		{
			int shootCount = 1;

			// check free buffer
			if(!(pk_tether.dslr.status.bufmask < 127))
			{
				// avoid loosing photo from camera
				MessageBox.Show(resources.GetString("MsgBuffersError"));
				StopExtendedShutting();
				shootCount = 0;
			}

			// In bulb mode the shutter is opened here. Timer mode also starts the close countdown,
			// for example a timeout of 10 gives a 10000 ms timer. In normal mode
			// ButtonShutterMouseUp closes it.
			if(0 != shootCount && exposureModeValue.canon_shoot_modeBULB == pk_tether.dslr.status.exposureMode)
			{
				if(radioButtonShuttterButtonModeTimer.Checked)
				{
					bulbCountdownCnt = Int32.Parse(textBoxBulbTimeout.Text);
					timerBulb.Interval = bulbCountdownCnt*1000;
					timerBulb.Start();
					timerBulbCountdown.Start();

					labelShutterTimeout2.Text = resources.GetString("StringShutterCloseTime") + bulbCountdownCnt.ToString() + "s";
					labelShutterTimeout2.Visible = true;
				}
				pk_tether.dslr.shutterBulb(true);
			}


			// With camera bracketing on, the camera's bracket count is used. Otherwise software
			// bracketing takes 1 + 2·count shots, for example count index 1 gives 5 shots.
			if(0 != shootCount && checkBoxSoftwareBracketingEnable.Checked)
			{
				if(bracketingValue_t.canon_common_bracket_Off != pk_tether.dslr.status.bracketingMode)
				{
					shootCount = pk_tether.dslr.status.bracketingCount;
				}
				else if(checkBoxSoftwareBracketingEnable.Checked)
				{
					shootCount = 1 + 2 * (comboBoxSoftwareBracketingCount.SelectedIndex+1);
				}
			}

			// Each software-bracketing pass sets Tv from the current index and then advances it by
			// the step. Example: start 18 with step 1 gives Tv indexes 18, 19, 20, 21 and 22,
			// which ends exactly at lastTvIndex.
			for(int i = 0; i < shootCount; ++i)
			{
				if(checkBoxSoftwareBracketingEnable.Checked)
				{
					setTvBaseOnTvComboBoxIndex(softwareBracketingIndex);
					softwareBracketingIndex = softwareBracketingIndex + (comboBoxSoftwareBracketingStep.SelectedIndex+1);
				}

				// The AF checkbox decides whether each press also focuses.
				if(checkBoxAfForShutter.Checked)
				{
					pk_tether.dslr.shutterButton(shutterFunction.focuseAndShutter);
				}
				else
				{
					pk_tether.dslr.shutterButton(shutterFunction.shutterOnly);
				}
			}

			// Restores the Tv from before the series so the next manual shot is not left at the
			// last bracket value.
			if(checkBoxSoftwareBracketingEnable.Checked)
			{
				setTvBaseOnTvComboBoxIndex(softwareBracketingOrgTvComboBoxIndex);
			}


			// The periodic counter rises once per release call, not once per bracketed frame.
			if(0 != shootCount && checkBoxPeriodicShootingEnable.Checked)
			{
				periodicShootsCounter++;
				// Reaching the limit stops the timers. In bulb mode the button keeps its bulb-stop
				// text because the exposure just opened is still running.
				if(checkBoxPeriodicShootingLimitEnable.Checked && (periodicShootsCounter >= Int32.Parse(textBoxPeriodicShootingLimit.Text)))
				{
					timerPeriodicShooting.Stop();
					timerPeriodicCountdown.Stop();
					labelShutterTimeout1.Visible = false;

					if(exposureModeValue.canon_shoot_modeBULB != pk_tether.dslr.status.exposureMode)
					{
						buttonShutter.Text = resources.GetString("StringShutter");
					}
				}
				else
				{
					// Otherwise the countdown is reset to the full period for the next shot.
					periodicCountdownCnt = Int32.Parse(textBoxPeriodicShootingPeriod.Text);
					labelShutterTimeout1.Text = resources.GetString("StringShutterOpenTime") + periodicCountdownCnt.ToString() + "s";
					timerPeriodicCountdown.Start();
				}
			}


		} // handleShutterRelease

		void ButtonShutterMouseUp(object sender, MouseEventArgs e)
		{
			// In normal button mode a bulb exposure lasts as long as the mouse button is held;
			// releasing it closes the shutter.
			if(exposureModeValue.canon_shoot_modeBULB == pk_tether.dslr.status.exposureMode)
			{
				if(radioButtonShuttterButtonModeNormal.Checked)
				{

					pk_tether.dslr.shutterBulb(false);

					buttonShutter.Text = resources.GetString("StringShutter"); 

				}
			}

			// Ends the continuous burst started in ButtonShutterMouseDown.
			if(("Cont. Hi" == buttonDriveMode.Text)
				|| ("Cont. Lo" == buttonDriveMode.Text)
				|| ("Cont. remote" == buttonDriveMode.Text))
			{
				pk_tether.dslr.shutterContinuous(false);
			}

		} // ButtonShutterMouseUp()

		/// <summary>
		/// Returns the shutter to idle from any periodic or bulb state; handleShutterRelease uses
		/// it when the buffers are full.
		/// </summary>
		void StopExtendedShutting()
		{
			buttonShutter.Text = resources.GetString("StringShutter");
			timerPeriodicShooting.Stop();
			timerPeriodicCountdown.Stop();
			labelShutterTimeout1.Visible = false;


			// The bulb close command and the bulb timers are handled only when the camera is in
			// bulb mode.
			if(exposureModeValue.canon_shoot_modeBULB == pk_tether.dslr.status.exposureMode)
			{
					pk_tether.dslr.shutterBulb(false);

					timerBulb.Stop();
					timerBulbCountdown.Stop();
					labelShutterTimeout2.Visible = false;
			}
		} // StopExtendedShutting

		void ShutterReleased()
		{
			MethodInvoker action = delegate
			{
				// Shows the periodic shot counter maintained by handleShutterRelease.
				labelPeriodicShoutingCount.Text = resources.GetString("StringPhotoCount") + periodicShootsCounter.ToString();
			};
			BeginInvoke(action);
		} // ShutterReleased


		void ButtonDebugClearClick(object sender, EventArgs e)
		{
			listBoxDebug.Items.Clear();
			listBoxDebug.Refresh();
			// Clearing the list also turns autoscroll back on after a pause.
			debugAutoscroll = true;
		} // ButtonDebugClearClick

		void buttonDebugPauseScroll_Click(object sender, EventArgs e)
		{
			debugAutoscroll = false;
		}


		void ButtonAfClick(Object sender, EventArgs e)
		{
			pk_tether.dslr.shutterButton(shutterFunction.focuseOnly);
		}


		void ButtonGreenClick(Object sender, EventArgs e)
		{
			pk_tether.dslr.greenButton();
		}


		/// <summary>
		/// saving options menu
		/// </summary>
		void PhotoSavingSettingsToolStripMenuItemClick(object sender, EventArgs e)
		{
			pk_tether.mainWindow.savingForm.Show();
		}

		/// <summary>
		/// update saving settings e.g. autosave
		/// </summary>
		void UpdateSavingSettings()
		{
			checkBoxAutosave.Checked =	savingForm.isAutosaveChecked();
		}

		/// <summary>
		/// save dialog for saving camera settings to file
		/// </summary>
		void SaveCameraSettingsToolStripMenuItemClick(object sender, EventArgs e)
		{
			saveFileDialogCameraSettings.ShowDialog();
		} // SaveCameraSettingsToolStripMenuItemClick

		void ResetZoomWithNewPhotoToolStripMenuItemClick(object sender, EventArgs e)
		{

		} // ResetZoomWithNewPhotoToolStripMenuItemClick

		void DisablePreviewWithAutosaveToolStripMenuItemClick(object sender, EventArgs e)
		{
			// The preview is disabled only when both this menu item and autosave are checked;
			// every other combination re-enables it.
			if(disablePreviewWithAutosaveToolStripMenuItem.Checked && checkBoxAutosave.Checked)
			{
				pk_tether.dslr.disablePreview(true);
			}
			else
			{
				pk_tether.dslr.disablePreview(false);
			}
		} // DisablePreviewWithAutosaveToolStripMenuItemClick

		void fullscreenPreviewToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Each panel menu item flips its own check state and then relays out the whole form,
			// which reads all the check states together.
			if(CheckState.Checked == fullscreenPreviewToolStripMenuItem.CheckState)
			{
				fullscreenPreviewToolStripMenuItem.CheckState = CheckState.Unchecked;
			}
			else
			{
				fullscreenPreviewToolStripMenuItem.CheckState = CheckState.Checked;
			}
			correctFormSizeAndPanelPosition();
		} // fullscreenPreviewToolStripMenuItem_Click()

		void extendedShootingPanelVisibleToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if(CheckState.Checked == extendedShootingPanelVisibleToolStripMenuItem.CheckState)
			{
				extendedShootingPanelVisibleToolStripMenuItem.CheckState = CheckState.Unchecked;
			}
			else
			{
				extendedShootingPanelVisibleToolStripMenuItem.CheckState = CheckState.Checked;
			}
			correctFormSizeAndPanelPosition();
		} // extendedShootingPanelVisibleToolStripMenuItem_Click

		void settingsPanelVisibleToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if(CheckState.Checked == settingsPanelVisibleToolStripMenuItem.CheckState)
			{
				settingsPanelVisibleToolStripMenuItem.CheckState = CheckState.Unchecked;
			}
			else
			{
				settingsPanelVisibleToolStripMenuItem.CheckState = CheckState.Checked;
			}
			correctFormSizeAndPanelPosition();
		} // settingsPanelVisibleToolStripMenuItem_Click


		void cameraBuffersPanelVisibleToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if(CheckState.Checked == cameraBuffersPanelVisibleToolStripMenuItem.CheckState)
			{
				cameraBuffersPanelVisibleToolStripMenuItem.CheckState = CheckState.Unchecked;
			}
			else
			{
				cameraBuffersPanelVisibleToolStripMenuItem.CheckState = CheckState.Checked;
			}
			correctFormSizeAndPanelPosition();
		} // cameraBuffersPanelVisibleToolStripMenuItem_Click()

		void DebugPanelVisibleToolStripMenuItemClick(object sender, EventArgs e)
		{
			if(CheckState.Checked == debugPanelVisibleToolStripMenuItem.CheckState)
			{
				debugPanelVisibleToolStripMenuItem.CheckState = CheckState.Unchecked;
			}
			else
			{
				debugPanelVisibleToolStripMenuItem.CheckState = CheckState.Checked;
			}
			correctFormSizeAndPanelPosition();
		} // DebugPanelVisibleToolStripMenuItemClick

		/// <summary>
		/// About dialog 
		/// </summary>
		void AboutToolStripMenuItemClick(object sender, EventArgs e)
		{
			About aboutDialog = new About();
			aboutDialog.Show();
		}

		void ExitToolStripMenuItemClick(object sender, EventArgs e)
		{
			this.Close();
		}

		void correctFormSizeAndPanelPosition()
		{

			// Fullscreen preview hides the browser and all side panels, whatever their own menu
			// items say.
			if(CheckState.Checked == fullscreenPreviewToolStripMenuItem.CheckState)
			{
				groupBoxCurrentSettings.Visible = false;
				groupBoxPhotoBrowser.Visible = false;
				groupBoxExtendedShooting.Visible = false;
				panelDebug.Visible = false;
			}
			else
			{
				if(CheckState.Checked == settingsPanelVisibleToolStripMenuItem.CheckState)
				{
					groupBoxCurrentSettings.Visible = true;
				}
				else
				{
					groupBoxCurrentSettings.Visible = false;
				}

				if(CheckState.Checked == cameraBuffersPanelVisibleToolStripMenuItem.CheckState)
				{
					groupBoxPhotoBrowser.Visible = true;
				}
				else
				{
					groupBoxPhotoBrowser.Visible = false;
				}

				if(CheckState.Checked == extendedShootingPanelVisibleToolStripMenuItem.CheckState)
				{
					groupBoxExtendedShooting.Visible = true;
				}
				else
				{
					groupBoxExtendedShooting.Visible = false;
				}

				if(CheckState.Checked == debugPanelVisibleToolStripMenuItem.CheckState)
				{
					panelDebug.Visible = true;
				}
				else
				{
					panelDebug.Visible = false;
				}

			}

			// Right and bottom anchors are dropped and left anchors added while the layout is
			// computed, so that changing MinimumSize, which can resize the form, does not also
			// move or stretch the panels. They are restored at the end.
			groupBoxPhoto.Anchor -= AnchorStyles.Bottom;
			groupBoxPhoto.Anchor -= AnchorStyles.Right;
			groupBoxPhotoBrowser.Anchor -= AnchorStyles.Bottom;
			groupBoxPhotoBrowser.Anchor -= AnchorStyles.Right;
			groupBoxCurrentSettings.Anchor -= AnchorStyles.Bottom;
			groupBoxCurrentSettings.Anchor |= AnchorStyles.Left;
			groupBoxCurrentSettings.Anchor -= AnchorStyles.Right;
			groupBoxExtendedShooting.Anchor -= AnchorStyles.Bottom;
			groupBoxExtendedShooting.Anchor |= AnchorStyles.Left;
			groupBoxExtendedShooting.Anchor -= AnchorStyles.Right;
			panelDebug.Anchor -= AnchorStyles.Bottom;
			panelDebug.Anchor |= AnchorStyles.Left;
			panelDebug.Anchor -= AnchorStyles.Right;

			// Minimum width is the photo's width plus each visible side panel and a 2-pixel gap;
			// minimum height is the larger of photo plus browser and any panel. Example: photo
			// 400×300, browser height 100 and settings 200×350 give 602×400, then 620×464 after
			// the border allowances.
			Size minimumFormSize = new Size(groupBoxPhoto.MinimumSize.Width,groupBoxPhoto.MinimumSize.Height);
			if(groupBoxPhotoBrowser.Visible)
			{
				minimumFormSize.Height += groupBoxPhotoBrowser.MinimumSize.Height;
			}

			if(groupBoxCurrentSettings.Visible)
			{
				if(minimumFormSize.Height < groupBoxCurrentSettings.MinimumSize.Height)
				{
					minimumFormSize.Height = groupBoxCurrentSettings.MinimumSize.Height;
				}
				minimumFormSize.Width += groupBoxCurrentSettings.MinimumSize.Width + 2;
			}


			if(groupBoxExtendedShooting.Visible)
			{
				if(minimumFormSize.Height < groupBoxExtendedShooting.MinimumSize.Height)
				{
					minimumFormSize.Height = groupBoxExtendedShooting.MinimumSize.Height;
				}
				minimumFormSize.Width += groupBoxExtendedShooting.MinimumSize.Width + 2;
			}

			if(panelDebug.Visible)
			{
				if(minimumFormSize.Height < panelDebug.MinimumSize.Height)
				{
					minimumFormSize.Height = panelDebug.MinimumSize.Height;
				}
				minimumFormSize.Width += panelDebug.MinimumSize.Width + 2;
			}

			minimumFormSize.Width += 18; // window border
			minimumFormSize.Height += 64; // window border, menu

			MinimumSize = minimumFormSize;

			// Side panels are placed right to left from the right edge at y 24: the debug panel
			// outermost, then extended shooting, then settings, each 2 pixels apart.
			Point position = new Point(this.Width - 18,24);

			if(panelDebug.Visible)
			{
				position.X -= panelDebug.Size.Width;
				panelDebug.Location = position;
				position.X -= 2;
			}

			if(groupBoxExtendedShooting.Visible)
			{
				position.X -= groupBoxExtendedShooting.Size.Width;
				groupBoxExtendedShooting.Location = position;
				position.X -= 2;
			}

			if(groupBoxCurrentSettings.Visible)
			{
				position.X -= groupBoxCurrentSettings.Size.Width;
				groupBoxCurrentSettings.Location = position;
				position.X -= 2;
			}

			// The photo gets the width left of the panels. When the browser is visible, the
			// photo's height leaves room for the browser, which is placed just below it at x 0.
			if(groupBoxPhotoBrowser.Visible)
			{
				Size newSize = new Size();
				newSize.Width = position.X;
				newSize.Height = this.Height - groupBoxPhotoBrowser.Size.Height - 65;
				groupBoxPhoto.Size = newSize;

				newSize.Height = groupBoxPhotoBrowser.Size.Height;
				groupBoxPhotoBrowser.Size = newSize;

				position.X = 0;
				position.Y = groupBoxPhoto.Location.Y + groupBoxPhoto.Size.Height + 1;

				groupBoxPhotoBrowser.Location = position;
				
			}
			else
			{
				Size newSize = new Size();
				newSize.Width = position.X;
				newSize.Height = this.Height - 65;
				groupBoxPhoto.Size = newSize;
			}	


		
			// Once restored, the photo and browser stretch with the form, while the side panels,
			// anchored right and not left, move with its right edge.
			groupBoxPhoto.Anchor |= AnchorStyles.Right;
			groupBoxPhoto.Anchor |= AnchorStyles.Bottom;

			groupBoxPhotoBrowser.Anchor |= AnchorStyles.Right;
			groupBoxPhotoBrowser.Anchor |= AnchorStyles.Bottom;

			groupBoxCurrentSettings.Anchor |= AnchorStyles.Right;
			groupBoxCurrentSettings.Anchor -= AnchorStyles.Left;
			groupBoxCurrentSettings.Anchor |= AnchorStyles.Bottom;

			groupBoxExtendedShooting.Anchor |= AnchorStyles.Right;
			groupBoxExtendedShooting.Anchor -= AnchorStyles.Left;
			groupBoxExtendedShooting.Anchor |= AnchorStyles.Bottom;

			panelDebug.Anchor |= AnchorStyles.Right;
			panelDebug.Anchor -= AnchorStyles.Left;
			panelDebug.Anchor |= AnchorStyles.Bottom;


			UpdatePhotoView();
		}

		void setLensApertureTab()
		{
			// Aperture values are in tenths: for example 56 is shown as "5.6" and 35 as "3.5".
			int minA, maxA;
			int i;
			String itemText;

			minA = pk_tether.dslr.status.lensMinAperture.nom;
			maxA = pk_tether.dslr.status.lensMaxAperture.nom;


			// evSteps 0 selects the half-stop table, and any other value selects the third-stop
			// table.
			if(0 == pk_tether.dslr.status.evSteps) // 1/2
			{
				lensApertureTab = pk_tether.dslr.camera.apertureNomTab_1_2ev;
			}
			else // 1/3
			{
				lensApertureTab = pk_tether.dslr.camera.apertureNomTab_1_3ev;
			}

			lensApertureMinIndex = 0;
			lensApertureMaxIndex = 0;

			comboBoxAv.Items.Clear();

			// Only table entries within the lens's min and max, inclusive, are listed. The min and
			// max index fields record the first and last matching table positions, and both stay 0
			// when no entry matches.
			for(i = 0; i<lensApertureTab.Length; ++i)
			{
				if((lensApertureTab[i]>=minA) && (lensApertureTab[i]<= maxA))
				{
					itemText = (lensApertureTab[i]/10) + "." + (lensApertureTab[i]%10);
					comboBoxAv.Items.Add(itemText);
					// The first match is the one that just made the list one item long.
					if(1 == comboBoxAv.Items.Count)
					{
						lensApertureMinIndex = i;
					}
					lensApertureMaxIndex = i;
				}
			}

		} // setLensApertureTab

		void setShutterTab()
		{
			int i;
			String itemText;

			// Here only evSteps 1 selects third stops and every other value gives half stops, so
			// combo index 0 is "Bulb" and index i is nominal entry i-1, followed by the "1/"
			// denominator entries.
			if(1 == pk_tether.dslr.status.evSteps) // 1/3
			{
				shutterNomTab = pk_tether.dslr.camera.shutterNomTab_1_3ev;
				shutterDenomTab = pk_tether.dslr.camera.shutterDenomTab_1_3ev;
			}
			else // 1/2
			{
				shutterNomTab = pk_tether.dslr.camera.shutterNomTab_1_2ev;
				shutterDenomTab = pk_tether.dslr.camera.shutterDenomTab_1_2ev;
			}

			comboBoxTv.Items.Clear();
			comboBoxTv.Items.Add("Bulb");
			for(i = 0; i<shutterNomTab.Length; ++i)
			{
				// Long times are stored in tenths, so 300 is shown as "30.0" and 13 as "1.3".
				itemText = (shutterNomTab[i]/10) + "." + (shutterNomTab[i])%10;
				comboBoxTv.Items.Add(itemText);
			}
			for(i = 0; i<shutterDenomTab.Length; ++i)
			{
				itemText = "1/" + shutterDenomTab[i];
				comboBoxTv.Items.Add(itemText);
			}

		} // setShutterTab()

	} // public partial class MainForm : Form
} // namespace PK_Tether
