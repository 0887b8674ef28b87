/*
 * Fills the camera-setting drop-down lists from the camera object's tables and current status, and
 * turns a pick in one of those lists back into a setter call on pk_tether.dslr. The set...Tab
 * methods build the lists, and their item order is the index mapping that the click and selection
 * handlers compute with. A list must therefore match the EV step, ISO and exposure-mode state it
 * was built for. Each setting runs one cycle: a button click selects the entry for the current
 * value with the handler detached, shows the hidden combo box and opens its drop-down. Choosing an
 * entry converts the index back to a camera value, sends it, hides the box and detaches the
 * handler, while leaving the box only hides it.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Text;
using System.Resources;
using System.Security.Principal;
using Microsoft.Win32;

namespace PK_Tether
{
	public partial class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Chooses the ISO table by extended-ISO flag, ISO step setting and EV step size, then
		/// fills the mode, min and max pickers. The mode list holds "Manual" at index 0 and, except
		/// in bulb exposure mode, "Auto" at index 1. ISO mode handlers rely on index 0 meaning
		/// manual.
		/// </summary>
		private void setIsoTab()
		{
			// The _1ev table is used when isoSteps is 0. Otherwise the _1_3ev table is used when
			// evSteps is 1, and the _1_2ev table for any other evSteps value, in both the extended
			// and the normal range.
			if (1 == pk_tether.dslr.status.extendedIso) {
				if (pk_tether.dslr.status.isoSteps == 0) {
					isoTab = pk_tether.dslr.camera.isoExtendedTab_1ev;
				} else {
					if (pk_tether.dslr.status.evSteps == 1) {
						isoTab = pk_tether.dslr.camera.isoExtendedTab_1_3ev;
					} else {
						isoTab = pk_tether.dslr.camera.isoExtendedTab_1_2ev;
					}
				}
			} else {
				if (pk_tether.dslr.status.isoSteps == 0) {
					isoTab = pk_tether.dslr.camera.isoNormalTab_1ev;
				} else {
					if (pk_tether.dslr.status.evSteps == 1) {
						isoTab = pk_tether.dslr.camera.isoNormalTab_1_3ev;
					} else {
						isoTab = pk_tether.dslr.camera.isoNormalTab_1_2ev;
					}
				}
			}

			// All three lists are cleared first, so a repeated call replaces entries instead of
			// appending to them.
			comboBoxIsoMode.Items.Clear();
			comboBoxIsoMin.Items.Clear();
			comboBoxIsoMax.Items.Clear();
			comboBoxIsoMode.Items.Add("Manual");
			if (!(pk_tether.dslr.status.exposureMode == DslrControl.exposureModeValue.canon_shoot_modeBULB)){
				comboBoxIsoMode.Items.Add("Auto");
			}
			string isoString;
			for (int i = 0; i < isoTab.Length; i++) {
				isoString = isoTab[i].ToString();
				// With a nonzero isoManual, the min list holds every table entry and serves as the
				// manual ISO picker, while the max list stays empty.
				if (pk_tether.dslr.status.isoManual != 0) {
					comboBoxIsoMin.Items.Add(isoString);
				} else {
					// In auto ISO the min list offers values strictly below the current auto
					// maximum, and the max list offers values strictly above the current auto
					// minimum. For example, with limits 200 and 3200 the min list stops before
					// 3200 and the max list starts after 200.
					if (isoTab[i] < pk_tether.dslr.status.isoAutoMax) {
						comboBoxIsoMin.Items.Add(isoString);
					}
					if (isoTab[i] > pk_tether.dslr.status.isoAutoMin) {
						comboBoxIsoMax.Items.Add(isoString);
					}
				}

			}
		}

		/// <summary>
		/// Exposure compensation values are in tenths of an EV. For example, -7 displays as "- 0.7"
		/// and 13 displays as "1.3". The sign is written separately because integer division of a
		/// value between -1 and -9 yields 0 and would lose the minus sign.
		/// </summary>
		private void setExposureCompTab()
		{
			if (pk_tether.dslr.status.evSteps == 1) {
				exposureCompTab = pk_tether.dslr.camera.exposureCompTab_1_3ev;
			} else {
				exposureCompTab = pk_tether.dslr.camera.exposureCompTab_1_2ev;
			}

			// Combo positions equal table positions, which ButtonECClick and
			// ComboBoxECSelectedIndexChanged rely on to convert between them.
			comboBoxEv.Items.Clear();
			string evText;
			for (int i = 0; i < exposureCompTab.Length; i++) {
				if (exposureCompTab[i] < 0) {
					evText = "- " + Math.Abs(exposureCompTab[i] / 10) + "." + Math.Abs(exposureCompTab[i] % 10);
				} else {
					// For non-negative values the quotient and the remainder are both
					// non-negative, so 20 gives "2.0".
					evText = (exposureCompTab[i] / 10) + "." + Math.Abs(exposureCompTab[i] % 10);
				}
				comboBoxEv.Items.Add(evText);
			}
		}

		/// <summary>
		/// Asks the camera object for drive-mode names by position until it returns an empty name.
		/// Because the loop stops at the first empty name, combo position i corresponds to
		/// drive-mode index i, which ComboBoxDriveSelectedIndexChanged converts back with the same
		/// exposure mode. The modes offered depend on displayedStatus.exposureMode, so a list built
		/// for one exposure mode does not fit another.
		/// </summary>
		private void setDriveModeTab()
		{
			comboBoxDrive.Items.Clear();
			int driveModeIndex = 0;
			string valueString;
			do {
				int driveModeValue = pk_tether.dslr.camera.driveModeIndexToValue(driveModeIndex, displayedStatus.exposureMode);
				valueString = pk_tether.dslr.camera.driveMode(driveModeValue);
				if (valueString != "") {
					comboBoxDrive.Items.Add(valueString);
				}
				driveModeIndex++;
			} while (valueString != "");
		}

		/// <summary>
		/// The camera bracketing count offers only 3 or 5 frames. Step entries come from the first
		/// half of exposureCompTab and are shown as magnitudes with "+/- ", so setExposureCompTab
		/// must run first for the table to match the current EV step. With an odd table length, the
		/// integer division leaves out the middle entry.
		/// </summary>
		private void setBracketingTabs()
		{
			comboBoxBracketingCount.Items.Clear();
			comboBoxBracketingCount.Items.Add("3");
			comboBoxBracketingCount.Items.Add("5");

			comboBoxBracketingValue.Items.Clear();
			string bracketingText;
			for (int i = 0; i < exposureCompTab.Length / 2; i++) {
				bracketingText = "+/- " + Math.Abs(exposureCompTab[i] / 10) + "." + Math.Abs(exposureCompTab[i] % 10);
				comboBoxBracketingValue.Items.Add(bracketingText);
			}
		}

		private void setWbTabs()
		{
			comboBoxWB.Items.Clear();

			int wbIndex = 0;
			int wbValue;
			string wbString;
			do {
				// As with drive modes, the first empty name ends the loop, so combo positions
				// match the white-balance indices that ComboBoxWBSelectedIndexChanged passes to
				// whiteBalanceIndexToValue.
				wbValue = pk_tether.dslr.camera.whiteBalanceIndexToValue(wbIndex);
				wbString = pk_tether.dslr.camera.whiteBalance(wbValue);
				if (wbString != ""){
					comboBoxWB.Items.Add(wbString);
				}
				wbIndex++;
			} while (wbString != "");

			// Kelvin entries run upward from wbTempMin in wbTempStep steps while they stay within
			// wbTempMax. For example, a minimum of 2500, a step of 100 and a maximum of 2800 give
			// 2500, 2600, 2700 and 2800, and the loop ends when 2900 passes the maximum.
			// wbTempStep must be positive for the loop to end.
			comboBoxWbTemp.Items.Clear();
			wbIndex = 0;
			do {
				wbValue = wbTempMin + wbIndex * wbTempStep;
				if (wbValue <= wbTempMax)
					comboBoxWbTemp.Items.Add(wbValue.ToString());

				wbIndex++;
			} while (wbValue <= wbTempMax);

			// Both shift lists get 15 entries in the same order: seven steps counting down from 7,
			// the neutral zero entry at position 7, then seven steps counting up. The GM and BA
			// handlers use the stored adjustment directly as this position, so it must lie between
			// 0 and 14.
			comboBoxWbGM.Items.Clear();
			comboBoxWbBA.Items.Clear();
			for (int i = 7; i > 0; i--) {
				wbString = "M" + i.ToString();
				comboBoxWbGM.Items.Add(wbString);
				wbString = "B" + i.ToString();
				comboBoxWbBA.Items.Add(wbString);
			}
			wbString = "GM0";
			comboBoxWbGM.Items.Add(wbString);
			wbString = "BA0";
			comboBoxWbBA.Items.Add(wbString);
			for (int i = 1; i <= 7; i++) {
				wbString = "G" + i.ToString();
				comboBoxWbGM.Items.Add(wbString);
				wbString = "A" + i.ToString();
				comboBoxWbBA.Items.Add(wbString);
			}
		}

		/// <summary>
		/// The list holds images, not text. The mode name is checked only for the empty string that
		/// ends the loop, and flashModeImages is indexed by mode value, so it needs an image for
		/// every value the camera mapping returns. ComboBoxFlashModeDrawItem paints the images.
		/// </summary>
		private void setFlashModeTab()
		{
			comboBoxFlashMode.Items.Clear();

			int flashModeIndex = 0;
			int flashModeValue;
			string flashModeString;
			do {
				flashModeValue = pk_tether.dslr.camera.flashModeIndexToValue(flashModeIndex, displayedStatus.exposureMode);
				flashModeString = pk_tether.dslr.camera.flashMode(flashModeValue);
				if (flashModeString != "") {
					comboBoxFlashMode.Items.Add(flashModeImages[flashModeValue]);
				}
				flashModeIndex++;
			} while (flashModeString != "");

		}

		private void setFlashCompTab()
		{
			if (pk_tether.dslr.status.evSteps == 1) {
				flashCompTab = pk_tether.dslr.camera.flashCompTab_1_3ev;
			} else {
				flashCompTab = pk_tether.dslr.camera.flashCompTab_1_2ev;
			}

			comboBoxFlashComp.Items.Clear();
			string fc;
			for (int i = 0; i < flashCompTab.Length; i++) {
				fc = "";
				if (flashCompTab[i] < 0) {
					fc += "- ";
				}
				// Table values are divided by 256 and rounded to one decimal, so 128 gives "0.5"
				// and -128 gives "- 0.5". The sign is written separately because only the
				// magnitude is formatted.
				fc += Math.Abs(Math.Round(flashCompTab[i]/256.0, 1)).ToString("0.0");
				// ToString follows the current culture, which may use a comma as the decimal
				// separator. Replacing it keeps a point in every entry.
				fc = fc.Replace(",", ".");
				comboBoxFlashComp.Items.Add(fc);
			}
		}

		private void setSoftwareBracketingCountTab()
		{
			comboBoxSoftwareBracketingCount.Items.Clear();
			// Offers 3, 5 and 7 frames, and the selection below preselects 3.
			for (int i = 3; i <= 7; i += 2) {
				comboBoxSoftwareBracketingCount.Items.Add(i.ToString());
			}
			comboBoxSoftwareBracketingCount.SelectedIndex = 0;
		}

		private void setSoftwareBracketingStepTab()
		{
			// These texts are fixed instead of derived from exposureCompTab. An evSteps of 1 picks
			// the third-step list, and any other value picks the half-step list.
			string[] stepItemsThirdEv = new string[] { "+/- 0.3", "+/- 0.7", "+/- 1.0", "+/- 1.3", "+/- 1.7", "+/- 2.0", "+/- 2.3", "+/- 2.7", "+/- 3.0" };
			string[] stepItemsHalfEv = new string[] { "+/- 0.5", "+/- 1.0", "+/- 1.5", "+/- 2.0", "+/- 2.5", "+/- 3.0" };
			string[] stepItems;
			if (1 == pk_tether.dslr.status.evSteps) {
				stepItems = stepItemsThirdEv;
			} else {
				stepItems = stepItemsHalfEv;
			}
			comboBoxSoftwareBracketingStep.Items.Clear();
			for (int i = 0; i < stepItems.Length; i++) {
				comboBoxSoftwareBracketingStep.Items.Add(stepItems[i]);
			}
			comboBoxSoftwareBracketingStep.SelectedIndex = 0;
		}



		void ButtonAvClick(object sender, EventArgs e)
		{
			int index = 0;

			// The handler is detached before SelectedIndex is set, so showing the current aperture
			// does not send it back to the camera. It is re-attached only after the box is visible
			// and focused, and CB_SHOWDROPDOWN with a wParam of 1 then opens the list.
			comboBoxAv.SelectedIndexChanged -= this.ComboBoxAvSelectedIndexChanged;

			// The position is the count of lens apertures in the min-to-max range whose value lies
			// below the current aperture nom. This equals the aperture's place in the list when
			// the table is ascending.
			for (int i = lensApertureMinIndex; i <= lensApertureMaxIndex; i++) {
				if (lensApertureTab[i] < pk_tether.dslr.status.aperture.nom) {
					index++;
				}
			}

			comboBoxAv.SelectedIndex = index;
			comboBoxAv.Visible = true;
			comboBoxAv.Focus();
			comboBoxAv.SelectedIndexChanged += new System.EventHandler(ComboBoxAvSelectedIndexChanged);
			SendMessage(comboBoxAv.Handle, CB_SHOWDROPDOWN, new IntPtr(1), IntPtr.Zero);
		}

		void ComboBoxAvSelectedIndexChanged(object sender, EventArgs e)
		{
			DslrControl.valueNomDenom_t aper;
			// Combo position 0 corresponds to lensApertureMinIndex in the lens table, so that
			// offset is added back. The value goes out over a denominator of 10, so a table entry
			// of 56 means 5.6.
			aper.nom = lensApertureTab[comboBoxAv.SelectedIndex + lensApertureMinIndex];
			aper.denom = 10;
			DebugTrace("AvIndexChanged " + comboBoxAv.SelectedIndex.ToString() + " " + lensApertureMinIndex.ToString() + " " + aper.nom.ToString());
			pk_tether.dslr.setAv(aper);
			comboBoxAv.Visible = false;
			// The handler detaches itself after one pick, so later programmatic index changes send
			// nothing until the button is clicked again.
			comboBoxAv.SelectedIndexChanged -= this.ComboBoxAvSelectedIndexChanged;
		}

		void ComboBoxAvLeave(object sender, EventArgs e)
		{
			// Leaving only hides the box and sends nothing. If no pick was made the handler stays
			// attached, but the next click removes it before adding it again, so it is never
			// attached twice.
			comboBoxAv.Visible = false;
		}

		void ButtonTvClick(object sender, EventArgs e)
		{
			comboBoxTv.SelectedIndexChanged -= this.ComboBoxTvSelectedIndexChanged;
			comboBoxTv.SelectedIndex = getCurrentTvComboBoxIndex();
			comboBoxTv.Visible = true;
			comboBoxTv.Focus();
			comboBoxTv.SelectedIndexChanged += new System.EventHandler(ComboBoxTvSelectedIndexChanged);
			SendMessage(comboBoxTv.Handle, CB_SHOWDROPDOWN, new IntPtr(1), IntPtr.Zero);
		}

		/// <summary>
		/// Maps the camera's current shutter speed to a Tv combo index. Index 0 is never returned
		/// for a set speed outside bulb mode, because index 0 is reserved and treated as Bulb by
		/// setTvBaseOnTvComboBoxIndex. The list holds the shutterNomTab entries (in tenths of a
		/// second) first, then the 1/denom entries.
		/// </summary>
		int getCurrentTvComboBoxIndex()
		{
			int index = 0;
			int secondMultiplier = 10;
			// In bulb exposure mode this returns 0, the Bulb slot.
			if (DslrControl.exposureModeValue.canon_shoot_modeBULB != pk_tether.dslr.status.exposureMode) {
				// Speeds longer than 0.25 s are looked up in shutterNomTab and shorter ones in
				// shutterDenomTab. With a denominator of 1, whole seconds are scaled to tenths, so
				// 2/1 becomes 20. Any other denominator is taken to be tenths already.
				if ((float)pk_tether.dslr.status.shutterSpeed.nom / (float)pk_tether.dslr.status.shutterSpeed.denom > 0.25) {
					int shutterSpeedInTenth = pk_tether.dslr.status.shutterSpeed.nom;
					if (pk_tether.dslr.status.shutterSpeed.denom == 1) {
						shutterSpeedInTenth = shutterSpeedInTenth * secondMultiplier;
					}
					// Counts entries at or above the current speed. With the table ordered from
					// longest to shortest, this is the 1-based position that
					// setTvBaseOnTvComboBoxIndex reads back as shutterNomTab[index - 1].
					for (int i = 0; i < shutterNomTab.Length; i++) {
						if (shutterNomTab[i] >= shutterSpeedInTenth) {
							index = index + 1;
						}
					}
				} else {
					// Counts denominators up to the current one, for example up to 125 for 1/125
					// s. The result is then shifted past every shutterNomTab slot, so with an
					// ascending table index N + k stands for shutterDenomTab[k - 1], where N is
					// shutterNomTab.Length.
					for (int i = 0; i < shutterDenomTab.Length; i++) {
						if (shutterDenomTab[i] <= pk_tether.dslr.status.shutterSpeed.denom) {
							index = index + 1;
						}
					}
					index = index + shutterNomTab.Length;
				}
			}
			return index;
		}

		void ComboBoxTvSelectedIndexChanged(object sender, EventArgs e)
		{
			setTvBaseOnTvComboBoxIndex(comboBoxTv.SelectedIndex);
			comboBoxTv.Visible = false;
			comboBoxTv.SelectedIndexChanged -= this.ComboBoxTvSelectedIndexChanged;
		}

		/// <summary>
		/// Decodes the combined index. Indices 1 to N send shutterNomTab[index - 1] tenths of a
		/// second, and higher indices send 1/shutterDenomTab[index - N - 1], where N is
		/// shutterNomTab.Length. For example, index N + 1 sends 1/shutterDenomTab[0].
		/// </summary>
		void setTvBaseOnTvComboBoxIndex(int index)
		{
			DslrControl.valueNomDenom_t shut;
			if (0 == index) {
				MessageBox.Show(resources.GetString("MsgBulbSelectError"));
			} else {
				if (index <= shutterNomTab.Length) {
					shut.nom = shutterNomTab[index - 1];
					shut.denom = 10;
					pk_tether.dslr.setTv(shut);
				} else {
					shut.nom = 1;
					shut.denom = shutterDenomTab[index - shutterNomTab.Length - 1];
					pk_tether.dslr.setTv(shut);
				}
			}
		}

		void ComboBoxTvLeave(object sender, EventArgs e)
		{
			comboBoxTv.Visible = false;
		}

		void ButtonIsoModeClick(object sender, EventArgs e)
		{
			int modeIndex = 0;
			comboBoxIsoMode.SelectedIndexChanged -= this.ComboBoxIsoModeSelectedIndexChanged;
			// An isoManual of 0 means auto ISO, so the "Auto" entry at index 1 is preselected.
			if (0 == pk_tether.dslr.status.isoManual) {
				modeIndex = 1;
			}
			comboBoxIsoMode.SelectedIndex = modeIndex;
			comboBoxIsoMode.Visible = true;
			comboBoxIsoMode.Focus();
			comboBoxIsoMode.SelectedIndexChanged += new System.EventHandler(ComboBoxIsoModeSelectedIndexChanged);
			SendMessage(comboBoxIsoMode.Handle, CB_SHOWDROPDOWN, new IntPtr(1), IntPtr.Zero);
		}

		void ComboBoxIsoModeSelectedIndexChanged(object sender, EventArgs e)
		{
			int iso;
			int autoMin;
			int autoMax;

			// An ISO of 0 requests auto ISO, while picking Manual keeps the current status ISO as
			// the fixed value. The auto limits pass through unchanged in both cases.
			if (comboBoxIsoMode.SelectedIndex != 0) {
				iso = 0;
			} else {
				iso = pk_tether.dslr.status.iso;
			}
			autoMin = pk_tether.dslr.status.isoAutoMin;
			autoMax = pk_tether.dslr.status.isoAutoMax;
			pk_tether.dslr.setIso(iso, autoMin, autoMax);
			comboBoxIsoMode.Visible = false;
			comboBoxIsoMode.SelectedIndexChanged -= this.ComboBoxIsoModeSelectedIndexChanged;
		}

		void ComboBoxIsoModeLeave(object sender, EventArgs e)
		{
			comboBoxIsoMode.Visible = false;
		}

		void buttonIsoMinClick(object sender, EventArgs e)
		{
			int index = 0;
			comboBoxIsoMin.SelectedIndexChanged -= this.ComboBoxIsoMinSelectedIndexChanged;
			// The position is the count of isoTab values below the current auto minimum or manual
			// ISO, checked over as many entries as the list holds. When isoTab is ascending,
			// setIsoTab fills the min list from its start, so combo and table positions coincide.
			if (0 == pk_tether.dslr.status.isoManual) {
				for (int i = 0; i < comboBoxIsoMin.Items.Count; i++) {
					if (isoTab[i] < displayedStatus.isoAutoMin) {
						index++;
					}
				}
			} else {
				for (int i = 0; i < comboBoxIsoMin.Items.Count; i++) {
					if (isoTab[i] < displayedStatus.isoManual) {
						index++;
					}
				}
			}
			comboBoxIsoMin.SelectedIndex = index;
			comboBoxIsoMin.Visible = true;
			comboBoxIsoMin.Focus();
			comboBoxIsoMin.SelectedIndexChanged += new System.EventHandler(ComboBoxIsoMinSelectedIndexChanged);
			SendMessage(comboBoxIsoMin.Handle, CB_SHOWDROPDOWN, new IntPtr(1), IntPtr.Zero);
		}

		void ComboBoxIsoMinSelectedIndexChanged(object sender, EventArgs e)
		{
			int iso;
			int autoMin;
			int autoMax;

			if (0 == pk_tether.dslr.status.isoManual) {
				iso = 0;
				// The same list sets the auto minimum in auto ISO and the fixed ISO in manual. The
				// number is parsed back from the text that setIsoTab produced with ToString.
				autoMin = int.Parse(comboBoxIsoMin.SelectedItem.ToString());
				autoMax = pk_tether.dslr.status.isoAutoMax;
			} else {
				iso = int.Parse(comboBoxIsoMin.SelectedItem.ToString());
				autoMin = pk_tether.dslr.status.isoAutoMin;
				autoMax = pk_tether.dslr.status.isoAutoMax;
			}
			pk_tether.dslr.setIso(iso, autoMin, autoMax);
			comboBoxIsoMin.Visible = false;
			comboBoxIsoMin.SelectedIndexChanged -= this.ComboBoxIsoMinSelectedIndexChanged;
		}

		void ComboBoxIsoMinLeave(object sender, EventArgs e)
		{
			comboBoxIsoMin.Visible = false;
		}

		void buttonIsoMaxClick(object sender, EventArgs e)
		{
			comboBoxIsoMax.SelectedIndexChanged -= this.ComboBoxIsoMaxSelectedIndexChanged;
			// The entry is found by its text. If the current maximum is not in the list, IndexOf
			// returns -1 and nothing is selected.
			comboBoxIsoMax.SelectedIndex = comboBoxIsoMax.Items.IndexOf(pk_tether.dslr.status.isoAutoMax.ToString());
			comboBoxIsoMax.Visible = true;
			comboBoxIsoMax.Focus();
			comboBoxIsoMax.SelectedIndexChanged += new System.EventHandler(ComboBoxIsoMaxSelectedIndexChanged);
			SendMessage(comboBoxIsoMax.Handle, CB_SHOWDROPDOWN, new IntPtr(1), IntPtr.Zero);
		}

		void ComboBoxIsoMaxSelectedIndexChanged(object sender, EventArgs e)
		{
			int iso;
			int autoMin;
			int autoMax;
			int index = comboBoxIsoMode.SelectedIndex;
			// Reads the ISO mode box, whose SelectedIndex keeps the last mode shown. A nonzero
			// index means auto, so the picked text becomes the new auto maximum.
			if (comboBoxIsoMode.SelectedIndex != 0) {
				iso = 0;
				autoMin = pk_tether.dslr.status.isoAutoMin;
				autoMax = int.Parse((string)comboBoxIsoMax.SelectedItem);
			} else {
				iso = isoTab[index];
				autoMin = pk_tether.dslr.status.isoAutoMin;
				autoMax = pk_tether.dslr.status.isoAutoMax;
			}
			pk_tether.dslr.setIso(iso, autoMin, autoMax);
			comboBoxIsoMax.Visible = false;
			comboBoxIsoMax.SelectedIndexChanged -= this.ComboBoxIsoMaxSelectedIndexChanged;
		}

		void ComboBoxIsoMaxLeave(object sender, EventArgs e)
		{
			comboBoxIsoMax.Visible = false;
		}

		void ButtonECClick(object sender, EventArgs e)
		{
			int index = 0;
			comboBoxEv.SelectedIndexChanged -= this.ComboBoxECSelectedIndexChanged;
			// The scan stops at the first entry that is not below the current compensation, which
			// gives its position in an ascending table. The raw nom is compared, so the status is
			// taken to be in tenths like the table.
			for (int i = 0; i < exposureCompTab.Length; i++) {
				if (exposureCompTab[i] < pk_tether.dslr.status.exposureCompensation.nom) {
					index++;
				} else {
					break;
				}
			}
			comboBoxEv.SelectedIndex = index;
			comboBoxEv.Visible = true;
			comboBoxEv.Focus();
			comboBoxEv.SelectedIndexChanged += new System.EventHandler(ComboBoxECSelectedIndexChanged);
			SendMessage(comboBoxEv.Handle, CB_SHOWDROPDOWN, new IntPtr(1), IntPtr.Zero);
		}

		void ComboBoxECSelectedIndexChanged(object sender, EventArgs e)
		{
			DslrControl.valueNomDenom_t exp;
			// Table values are tenths of an EV, so an entry of 7 is sent as 7/10.
			exp.nom = exposureCompTab[comboBoxEv.SelectedIndex];
			exp.denom = 10;
			pk_tether.dslr.setExposureComp(exp);
			comboBoxEv.Visible = false;
			comboBoxEv.SelectedIndexChanged -= this.ComboBoxECSelectedIndexChanged;

		}

		void ComboBoxECLeave(object sender, EventArgs e)
		{
			comboBoxEv.Visible = false;
		}

		void ButtonFlashModeClick(object sender, EventArgs e)
		{
			comboBoxFlashMode.SelectedIndexChanged -= this.ComboBoxFlashModeSelectedIndexChanged;
			// The exposure mode passed here must match the one setFlashModeTab built the list
			// with, or positions shift.
			comboBoxFlashMode.SelectedIndex = pk_tether.dslr.camera.flashModeValueToIndex(pk_tether.dslr.status.flashMode, displayedStatus.exposureMode);
			comboBoxFlashMode.Visible = true;
			comboBoxFlashMode.Focus();
			comboBoxFlashMode.SelectedIndexChanged += new System.EventHandler(ComboBoxFlashModeSelectedIndexChanged);
			SendMessage(comboBoxFlashMode.Handle, CB_SHOWDROPDOWN, new IntPtr(1), IntPtr.Zero);
		}

		void ComboBoxFlashModeSelectedIndexChanged(object sender, EventArgs e)
		{
			int flashModeValue = pk_tether.dslr.camera.flashModeIndexToValue(comboBoxFlashMode.SelectedIndex, displayedStatus.exposureMode);
			pk_tether.dslr.setFlashMode(flashModeValue);
			comboBoxFlashMode.Visible = false;
			comboBoxFlashMode.SelectedIndexChanged -= this.ComboBoxFlashModeSelectedIndexChanged;
		}

		void ComboBoxFlashModeLeave(object sender, EventArgs e)
		{
			comboBoxFlashMode.Visible = false;
		}

		void ComboBoxFlashModeDrawItem(object sender, DrawItemEventArgs e)
		{
			e.DrawBackground();
			// Each item is the Image added by setFlashModeTab. It is centred across the box width
			// and drawn 2 pixels below the item's top edge.
			e.Graphics.DrawImage((Image)comboBoxFlashMode.Items[e.Index], e.Bounds.X + ((comboBoxFlashMode.Width - ((Image)comboBoxFlashMode.Items[e.Index]).Width) / 2), e.Bounds.Y + 2);
		}

		void ButtonFlashCompClick(object sender, EventArgs e)
		{
			int index = 0;
			comboBoxFlashComp.SelectedIndexChanged -= this.ComboBoxFlashCompSelectedIndexChanged;
			for (int i = 0; i < flashCompTab.Length; i++) {
				// Both sides are raw 1/256 EV units, so no conversion is needed for the
				// comparison.
				if (flashCompTab[i] < pk_tether.dslr.status.flashCompensation) {
					index++;
				} else {
					break;
				}
			}
			comboBoxFlashComp.SelectedIndex = index;
			comboBoxFlashComp.Visible = true;
			comboBoxFlashComp.Focus();
			comboBoxFlashComp.SelectedIndexChanged += new System.EventHandler(ComboBoxFlashCompSelectedIndexChanged);
			SendMessage(comboBoxFlashComp.Handle, CB_SHOWDROPDOWN, new IntPtr(1), IntPtr.Zero);
		}

		void ComboBoxFlashCompSelectedIndexChanged(object sender, EventArgs e)
		{
			DslrControl.valueNomDenom_t flashComp;
			// Converts 1/256 EV units to tenths: 128 / 256 = 0.5, times 10 gives 5, which is sent
			// as 5/10.
			flashComp.nom = (int)(Math.Round(flashCompTab[comboBoxFlashComp.SelectedIndex] / 256.0f, 1) * 10);
			flashComp.denom = 10;
			pk_tether.dslr.setFlashComp(flashComp);
			comboBoxFlashComp.Visible = false;
			comboBoxFlashComp.SelectedIndexChanged -= this.ComboBoxFlashCompSelectedIndexChanged;
		}

		void ComboBoxFlashCompLeave(object sender, EventArgs e)
		{
			comboBoxFlashComp.Visible = false;
		}

		void ButtonWBClick(object sender, EventArgs e)
		{
			this.comboBoxWB.SelectedIndexChanged -= this.ComboBoxWBSelectedIndexChanged;
			// whiteBalanceValueToIndex must return the same positions that setWbTabs built through
			// whiteBalanceIndexToValue.
			this.comboBoxWB.SelectedIndex = pk_tether.dslr.camera.whiteBalanceValueToIndex(pk_tether.dslr.status.whiteBalance);
			this.comboBoxWB.Visible = true;
			this.comboBoxWB.Focus();
			this.comboBoxWB.SelectedIndexChanged += new System.EventHandler(ComboBoxWBSelectedIndexChanged);
			SendMessage(this.comboBoxWB.Handle, CB_SHOWDROPDOWN, new IntPtr(1), IntPtr.Zero);
		}

		void ComboBoxWBSelectedIndexChanged(object sender, EventArgs e)
		{
			int wb = pk_tether.dslr.camera.whiteBalanceIndexToValue(this.comboBoxWB.SelectedIndex);
			// Only white balance values below 9, or the Kelvin modes, are sent. Other values show a
			// not-supported message.
			if (wb < 9) {
				pk_tether.dslr.setWB(wb);
			} else if (wb >= DslrControl.cameraCommonIndexValue.canon_common_index_whiteBalance_Kelvin && wb <= DslrControl.cameraCommonIndexValue.canon_common_index_whiteBalance_SetKelvin) {
				pk_tether.dslr.setWB(wb);
			} else {
				MessageBox.Show(resources.GetString("MsgNotSupported"));
			}
			this.comboBoxWB.Visible = false;
			this.comboBoxWB.SelectedIndexChanged -= this.ComboBoxWBSelectedIndexChanged;
		}

		void ComboBoxWBLeave(object sender, EventArgs e)
		{
			this.comboBoxWB.Visible = false;
		}

		void ButtonWbTempClick(object sender, EventArgs e)
		{
			comboBoxWbTemp.SelectedIndexChanged -= this.ComboBoxWbTempSelectedIndexChanged;
			// The position is (temperature - wbTempMin) / wbTempStep with truncating integer
			// division, capped at the last entry and floored at -1, which means no selection. For
			// example, 5550 with a minimum of 2500 and a step of 100 gives 30, the 5500 entry.
			comboBoxWbTemp.SelectedIndex = Math.Max(-1, Math.Min((pk_tether.dslr.status.whiteBalanceTemp - wbTempMin) / wbTempStep, comboBoxWbTemp.Items.Count - 1));
			comboBoxWbTemp.Visible = true;
			comboBoxWbTemp.Focus();
			comboBoxWbTemp.SelectedIndexChanged += new System.EventHandler(ComboBoxWbTempSelectedIndexChanged);
			SendMessage(comboBoxWbTemp.Handle, CB_SHOWDROPDOWN, new IntPtr(1), IntPtr.Zero);
		}

		void ComboBoxWbTempSelectedIndexChanged(object sender, EventArgs e)
		{
			// Reverses the position mapping, so position 30 with those numbers gives 5500.
			int temp = wbTempMin + comboBoxWbTemp.SelectedIndex * wbTempStep;
			// A temperature is applied only when the current white balance is a Kelvin mode.
			// In other modes the choice is ignored.
			if (pk_tether.dslr.status.whiteBalance >= DslrControl.cameraCommonIndexValue.canon_common_index_whiteBalance_Kelvin && pk_tether.dslr.status.whiteBalance <= DslrControl.cameraCommonIndexValue.canon_common_index_whiteBalance_SetKelvin) {
				pk_tether.dslr.setWBTemperature(pk_tether.dslr.status.whiteBalance, temp);
			}
			comboBoxWbTemp.Visible = false;
			comboBoxWbTemp.SelectedIndexChanged -= this.ComboBoxWbTempSelectedIndexChanged;
		}

		void ComboBoxWbTempLeave(object sender, EventArgs e)
		{
			comboBoxWbTemp.Visible = false;
		}

		void ButtonWbGMClick(object sender, EventArgs e)
		{
			comboBoxWbGM.SelectedIndexChanged -= this.ComboBoxWbGMSelectedIndexChanged;
			comboBoxWbGM.SelectedIndex = displayedStatus.whiteBalanceAdjGM;
			comboBoxWbGM.Visible = true;
			comboBoxWbGM.Focus();
			comboBoxWbGM.SelectedIndexChanged += new System.EventHandler(ComboBoxWbGMSelectedIndexChanged);
			SendMessage(comboBoxWbGM.Handle, CB_SHOWDROPDOWN, new IntPtr(1), IntPtr.Zero);
		}
		void ComboBoxWbGMSelectedIndexChanged(object sender, EventArgs e)
		{
			// Only the GM shift changes. The white balance mode and the BA shift are resent from
			// displayedStatus so setWBAdj receives all three values.
			int wb = displayedStatus.whiteBalance;
			int wbAdjGm = comboBoxWbGM.SelectedIndex;
			int wbAdjBa = displayedStatus.whiteBalanceAdjBA;
			pk_tether.dslr.setWBAdj(wb, wbAdjGm, wbAdjBa);
			comboBoxWbGM.Visible = false;
			comboBoxWbGM.SelectedIndexChanged -= this.ComboBoxWbGMSelectedIndexChanged;
		}

		void ComboBoxWbGMLeave(object sender, EventArgs e)
		{
			comboBoxWbGM.Visible = false;
		}

		void ButtonWbBAClick(object sender, EventArgs e)
		{
			comboBoxWbBA.SelectedIndexChanged -= this.ComboBoxWbBASelectedIndexChanged;
			comboBoxWbBA.SelectedIndex = displayedStatus.whiteBalanceAdjBA;
			comboBoxWbBA.Visible = true;
			comboBoxWbBA.Focus();
			comboBoxWbBA.SelectedIndexChanged += new System.EventHandler(ComboBoxWbBASelectedIndexChanged);
			SendMessage(comboBoxWbBA.Handle, CB_SHOWDROPDOWN, new IntPtr(1), IntPtr.Zero);		}

		void ComboBoxWbBASelectedIndexChanged(object sender, EventArgs e)
		{
			int wb = displayedStatus.whiteBalance;
			int wbAdjGm = displayedStatus.whiteBalanceAdjGM;
			// Mirrors the GM handler: the BA position is new and the mode and GM shift are kept.
			int wbAdjBa = comboBoxWbBA.SelectedIndex;
			pk_tether.dslr.setWBAdj(wb, wbAdjGm, wbAdjBa);
			comboBoxWbBA.Visible = false;
			comboBoxWbBA.SelectedIndexChanged -= this.ComboBoxWbBASelectedIndexChanged;
		}

		void ComboBoxWbBALeave(object sender, EventArgs e)
		{
			comboBoxWbBA.Visible = false;
		}

		void ButtonExposureModeClick(object sender, EventArgs e)
		{
			comboBoxUserExposureMode.SelectedIndexChanged -= this.ComboBoxUserExposureModeSelectedIndexChanged;
			// The position comes from the camera's mapping of the displayed exposure mode. The
			// picked position is later passed straight to setExposureMode as the mode value.
			comboBoxUserExposureMode.SelectedIndex = pk_tether.dslr.camera.getUserModeForExposure(displayedStatus.exposureMode);
			comboBoxUserExposureMode.Visible = true;
			comboBoxUserExposureMode.Focus();
			comboBoxUserExposureMode.SelectedIndexChanged += new System.EventHandler(ComboBoxUserExposureModeSelectedIndexChanged);
			SendMessage(comboBoxUserExposureMode.Handle, CB_SHOWDROPDOWN, new IntPtr(1), IntPtr.Zero);
		}

		void ComboBoxUserExposureModeSelectedIndexChanged(object sender, EventArgs e)
		{
			pk_tether.dslr.setExposureMode(comboBoxUserExposureMode.SelectedIndex);
			comboBoxUserExposureMode.Visible = false;
			comboBoxUserExposureMode.SelectedIndexChanged -= this.ComboBoxUserExposureModeSelectedIndexChanged;
		}

		void ComboBoxUserExposureModeLeave(object sender, EventArgs e)
		{
			comboBoxUserExposureMode.Visible = false;
		}

		void ButtonDriveModeClick(object sender, EventArgs e)
		{
			comboBoxDrive.SelectedIndexChanged -= this.ComboBoxDriveSelectedIndexChanged;
			// Uses displayedStatus for both drive mode and exposure mode, matching the list
			// setDriveModeTab built.
			comboBoxDrive.SelectedIndex = pk_tether.dslr.camera.driveModeValueToIndex(displayedStatus.driveMode, displayedStatus.exposureMode);
			comboBoxDrive.Visible = true;
			comboBoxDrive.Focus();
			comboBoxDrive.SelectedIndexChanged += new System.EventHandler(ComboBoxDriveSelectedIndexChanged);
			SendMessage(comboBoxDrive.Handle, CB_SHOWDROPDOWN, new IntPtr(1), IntPtr.Zero);
		}

		void ComboBoxDriveSelectedIndexChanged(object sender, EventArgs e)
		{
			int driveMode = pk_tether.dslr.camera.driveModeIndexToValue(comboBoxDrive.SelectedIndex, displayedStatus.exposureMode);
			// Drive values below 8 are sent as plain drive modes. Value 8 switches on bracketing
			// with a step of 20/10 = 2.0 EV and 3 frames, and any other value only shows a
			// not-supported message.
			if (driveMode < 8) {
				pk_tether.dslr.setDriveMode(driveMode);
			} else if (driveMode == 8) {
				DslrControl.valueNomDenom_t step;
				step.nom = 20;
				step.denom = 10;
				pk_tether.dslr.setBracketingMode(1, step, 3);
			} else {
				MessageBox.Show(resources.GetString("MsgNotSupported"));
			}
			comboBoxDrive.Visible = false;
			comboBoxDrive.SelectedIndexChanged -= this.ComboBoxDriveSelectedIndexChanged;
		}

		void ComboBoxDriveLeave(object sender, EventArgs e)
		{
			comboBoxDrive.Visible = false;
		}

		void buttonBracketingCountClick(object sender, EventArgs e)
		{
			comboBoxBracketingCount.SelectedIndexChanged -= this.ComboBoxBracketingCountSelectedIndexChanged;
			// The count is matched by its text against "3" and "5". Any other count gives -1 and
			// no selection.
			comboBoxBracketingCount.SelectedIndex = comboBoxBracketingCount.Items.IndexOf(pk_tether.dslr.status.bracketingCount.ToString());
			comboBoxBracketingCount.Visible = true;
			comboBoxBracketingCount.Focus();
			comboBoxBracketingCount.SelectedIndexChanged += new System.EventHandler(ComboBoxBracketingCountSelectedIndexChanged);
			SendMessage(comboBoxBracketingCount.Handle, CB_SHOWDROPDOWN, new IntPtr(1), IntPtr.Zero);
		}

		void ComboBoxBracketingCountSelectedIndexChanged(object sender, EventArgs e)
		{
			DslrControl.valueNomDenom_t step;
			// The current bracketing step is kept, read as tenths of an EV, and only the frame
			// count parsed from the entry text changes.
			step.nom = pk_tether.dslr.status.bracketingValue;
			step.denom = 10;
			pk_tether.dslr.setBracketingMode(1, step, int.Parse((string)comboBoxBracketingCount.SelectedItem));
			comboBoxBracketingCount.Visible = false;
			comboBoxBracketingCount.SelectedIndexChanged -= this.ComboBoxBracketingCountSelectedIndexChanged;
		}
	}
}
