/*
 * Event handlers for the photo side of the main window: choosing camera image settings from pop-up
 * lists, saving and deleting photos held in the camera's numbered buffers, stepping through
 * thumbnails, zooming, panning and recolouring the main photo, and ending timed, bulb and periodic
 * exposures. photoSelected holds the chosen buffer number, with -1 meaning none, and indexes
 * photoBrowserPhotos; bit n of status.bufmask marks buffer n as holding a photo. Browsing order
 * comes from the thumbnails' positions in flowLayoutPanelPictureBrowser, not from buffer numbers.
 * Every setting list follows one cycle: the button detaches the list's handler, preselects the
 * current value, shows the list and reattaches the handler; the first user choice sends one
 * command and detaches it again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;
using System.Resources;
using System.Security;
using System.Security.Permissions;
using System.Net.Sockets;

#pragma warning disable 1591

namespace PK_Tether
{
	public partial class MainForm : Form
	{
        #region bracketingCount
        /// <summary>
        /// Hides the list when focus leaves without a choice; the change handler can stay attached,
        /// which is why each opening button detaches it first so it is never attached twice.
        /// </summary>
        void ComboBoxBracketingCountLeave(object sender, EventArgs e) {
            comboBoxBracketingCount.Visible = false;
        }
        #endregion //bracketingCount
        #region buttonBracketingValue
        /// <summary>
        /// The handler is detached first so the programmatic preselection below sends nothing to
        /// the camera, and reattached only after the list shows the camera's current value.
        /// </summary>
        void buttonBracketingValueClick(object sender, EventArgs e) {
            comboBoxBracketingValue.SelectedIndexChanged -= this.ComboBoxBracketingValueSelectedIndexChanged;
            // The table is searched for the negated current bracketing value within only its first
            // Items.Count entries; a miss gives -1, which leaves the list with no selection.
            comboBoxBracketingValue.SelectedIndex = Array.IndexOf(exposureCompTab, -pk_tether.dslr.status.bracketingValue, 0, comboBoxBracketingValue.Items.Count);
            comboBoxBracketingValue.Visible = true;
            comboBoxBracketingValue.Focus();
            comboBoxBracketingValue.SelectedIndexChanged += this.ComboBoxBracketingValueSelectedIndexChanged;
            // Sending CB_SHOWDROPDOWN with a wParam of 1 opens the list at once, so one click on
            // the button shows the choices.
            SendMessage(comboBoxBracketingValue.Handle, CB_SHOWDROPDOWN, new IntPtr(1), IntPtr.Zero);
        }
        /// <summary>
        /// The table entry's sign is dropped and sent as a fraction over 10: an entry of -7 becomes
        /// the step 7/10. The count is at least 3, so a camera count of 0 is sent as 3 and a count
        /// of 5 stays 5.
        /// </summary>
        void ComboBoxBracketingValueSelectedIndexChanged(object sender, EventArgs e) {
            DslrControl.valueNomDenom_t step;
            step.nom = Math.Abs(exposureCompTab[comboBoxBracketingValue.SelectedIndex]);
            step.denom = 10;
            pk_tether.dslr.setBracketingMode(1, step, Math.Max(3, pk_tether.dslr.status.bracketingCount));
            comboBoxBracketingValue.Visible = false;
            // Self-detaching makes the command go out once per opening; later index changes before
            // the next button click send nothing.
            comboBoxBracketingValue.SelectedIndexChanged -= this.ComboBoxBracketingValueSelectedIndexChanged;
        }
        void ComboBoxBracketingValueLeave(object sender, EventArgs e) {
            comboBoxBracketingValue.Visible = false;
        }
        #endregion //buttonBracketingValue
        #region imageFormat
        void ButtonImageFormatClick(object sender, EventArgs e) {
            comboBoxImageFormat.SelectedIndexChanged -= this.ComboBoxImageFormatSelectedIndexChanged;
            // The displayed status value is used directly as the list index, so the list items
            // must be in the same order as the camera's format codes.
            comboBoxImageFormat.SelectedIndex = displayedStatus.imageFormat;
            comboBoxImageFormat.Visible = true;
            comboBoxImageFormat.Focus();
            comboBoxImageFormat.SelectedIndexChanged += this.ComboBoxImageFormatSelectedIndexChanged;
            SendMessage(comboBoxImageFormat.Handle, CB_SHOWDROPDOWN, new IntPtr(1), IntPtr.Zero);
        }
        void ComboBoxImageFormatSelectedIndexChanged(object sender, EventArgs e) {
            // The chosen index goes to the camera as the format value, with no conversion.
            pk_tether.dslr.setImageFormat(comboBoxImageFormat.SelectedIndex);
            comboBoxImageFormat.SelectedIndexChanged -= this.ComboBoxImageFormatSelectedIndexChanged;
            comboBoxImageFormat.Visible = false;
        }
        void ComboBoxImageFormatLeave(object sender, EventArgs e) {
            comboBoxImageFormat.Visible = false;
        }
        #endregion //imageFormat
        #region rawFormat
        void ButtonRawFormatClick(object sender, EventArgs e) {
            comboBoxRawFormat.SelectedIndexChanged -= this.ComboBoxRawFormatSelectedIndexChanged;
            // The list index and the camera's raw format value are treated as the same number,
            // both here and in the handler below.
            comboBoxRawFormat.SelectedIndex = displayedStatus.rawFormat;
            comboBoxRawFormat.Visible = true;
            comboBoxRawFormat.Focus();
            comboBoxRawFormat.SelectedIndexChanged += this.ComboBoxRawFormatSelectedIndexChanged;
            SendMessage(comboBoxRawFormat.Handle, CB_SHOWDROPDOWN, new IntPtr(1), IntPtr.Zero);
        }
        void ComboBoxRawFormatSelectedIndexChanged(object sender, EventArgs e) {
            // Only one command is sent per opening, because the handler detaches itself right
            // after this call.
            pk_tether.dslr.setRawFormat(comboBoxRawFormat.SelectedIndex);
            comboBoxRawFormat.SelectedIndexChanged -= this.ComboBoxRawFormatSelectedIndexChanged;
            comboBoxRawFormat.Visible = false;
        }
        void ComboBoxRawFormatLeave(object sender, EventArgs e) {
            comboBoxRawFormat.Visible = false;
        }
        #endregion //rawFormat
        #region jpegResolution
        void ButtonJpegResolutionClick(object sender, EventArgs e) {
            comboBoxJpegResolution.SelectedIndexChanged -= new EventHandler(this.ComboBoxJpegResolutionSelectedIndexChanged);
            // The list index and the camera's resolution value are used as the same number in both
            // directions.
            comboBoxJpegResolution.SelectedIndex = displayedStatus.jpegResolution;
            comboBoxJpegResolution.Visible = true;
            comboBoxJpegResolution.Focus();
            comboBoxJpegResolution.SelectedIndexChanged += this.ComboBoxJpegResolutionSelectedIndexChanged;
            SendMessage(comboBoxJpegResolution.Handle, CB_SHOWDROPDOWN, new IntPtr(1), IntPtr.Zero);
        }
        void ComboBoxJpegResolutionSelectedIndexChanged(object sender, EventArgs e) {
            pk_tether.dslr.setJpegResolution(comboBoxJpegResolution.SelectedIndex);
            comboBoxJpegResolution.SelectedIndexChanged -= this.ComboBoxJpegResolutionSelectedIndexChanged;
            comboBoxJpegResolution.Visible = false;
        }
        void ComboBoxJpegResolutionLeave(object sender, EventArgs e) {
            comboBoxJpegResolution.Visible = false;
        }
        #endregion //jpegResolution
        #region jpegQuality
        void ButtonJpegQualityClick(object sender, EventArgs e) {
            comboBoxJpegQuality.SelectedIndexChanged -= this.ComboBoxJpegQualitySelectedIndexChanged;
            // The status value is not used as an index directly: it first passes through the
            // camera object's correctJpegQuality with 0, and the handler below passes the chosen
            // index back through it with 1 before sending.
            int correctedQuality = pk_tether.dslr.camera.correctJpegQuality(displayedStatus.jpegQuality, 0);
            comboBoxJpegQuality.SelectedIndex = correctedQuality;
            comboBoxJpegQuality.Visible = true;
            comboBoxJpegQuality.Focus();
            comboBoxJpegQuality.SelectedIndexChanged += this.ComboBoxJpegQualitySelectedIndexChanged;
            SendMessage(comboBoxJpegQuality.Handle, CB_SHOWDROPDOWN, new IntPtr(1), IntPtr.Zero);
        }
        void ComboBoxJpegQualitySelectedIndexChanged(object sender, EventArgs e) {
            // The index is converted with the direction opposite to the one used when the list was
            // filled, so the camera receives its own quality value.
            int correctedQuality = pk_tether.dslr.camera.correctJpegQuality(comboBoxJpegQuality.SelectedIndex, 1);
            pk_tether.dslr.setJpegQuality(correctedQuality);
            comboBoxJpegQuality.SelectedIndexChanged -= this.ComboBoxJpegQualitySelectedIndexChanged;
            comboBoxJpegQuality.Visible = false;
        }
        void ComboBoxJpegQualityLeave(object sender, EventArgs e) {
            comboBoxJpegQuality.Visible = false;
        }
        #endregion //jpegQuality
        #region saveAs
        void ButtonSavePhotoClick(object sender, EventArgs e) {
            // A photo is saved only if one is selected and its buffer bit is set: photoSelected 3
            // needs bit 8 in bufmask, so a mask of 8 passes and a mask of 4 shows the prompt.
            if(photoSelected != -1 && (pk_tether.dslr.status.bufmask & (1 << photoSelected)) > 0) {
                savePhoto(photoSelected);
            } else {
                MessageBox.Show(resources.GetString("StringSelectPhoto"));
            }
            // The selection is cleared on both paths, so each save needs the user to pick a photo
            // again.
            photoSelected = -1;
        }
        /// <summary>
        /// Shows a save dialog fitted to the camera's current image format and writes the selected
        /// buffer to the chosen path, as one JPEG, one raw file or both.
        /// </summary>
        void ButtonSaveAsClick(object sender, EventArgs e) {
            if(photoSelected != -1 && (pk_tether.dslr.status.bufmask & (1 << photoSelected)) > 0) {
                DialogResult result;
                // Filter and default extension are reset on every call because the same dialog
                // object is shared by all three format branches.
                if(DslrControl.imageFormatValue.canon_shoot_imageFormatJpeg == pk_tether.dslr.status.imageFormat) {
                    saveFileDialogSaveAs.DefaultExt = ".jpg";
                    saveFileDialogSaveAs.AddExtension = true;
                    saveFileDialogSaveAs.Filter = "JPEG (*.jpg)|*.jpg | All files (*.*)|*.*";
                    result = saveFileDialogSaveAs.ShowDialog();
                    if(result == DialogResult.OK) {
                        pk_tether.dslr.saveBuffer(photoSelected, pk_tether.dslr.getImageTypeJpeg(), saveFileDialogSaveAs.FileName);
                    }
                } else if(DslrControl.imageFormatValue.canon_shoot_imageFormatRaw == pk_tether.dslr.status.imageFormat) {
                    // A raw type of 0 is written as PEF; any other value is written as DNG.
                    if(0 == pk_tether.dslr.getImageTypeRaw()) { // pef
                        saveFileDialogSaveAs.DefaultExt = ".pef";
                        saveFileDialogSaveAs.AddExtension = true;
                        saveFileDialogSaveAs.Filter = "Pentax RAW Format (*.pef)|*.pef | All files (*.*)|*.*";
                    } else { // dng
                        saveFileDialogSaveAs.DefaultExt = ".dng";
                        saveFileDialogSaveAs.AddExtension = true;
                        saveFileDialogSaveAs.Filter = "Adobe RAW Format (*.dng)|*.dng | All files (*.*)|*.*";
                    }
                    result = saveFileDialogSaveAs.ShowDialog();
                    if(result == DialogResult.OK) {
                        pk_tether.dslr.saveBuffer(photoSelected, pk_tether.dslr.getImageTypeRaw(), saveFileDialogSaveAs.FileName);
                    }
                } else { // raw + jpeg
                    // In the raw plus JPEG case the dialog adds no extension; both extensions are
                    // appended below to the same base name.
                    saveFileDialogSaveAs.DefaultExt = "";
                    saveFileDialogSaveAs.AddExtension = false;
                    saveFileDialogSaveAs.Filter = "RAW + JPEG |*.pef;*.dng;*.jpg | All files (*.*)|*.*";
                    result = saveFileDialogSaveAs.ShowDialog();
                    if(result == DialogResult.OK) {
                        string extension;
                        if(0 == pk_tether.dslr.getImageTypeRaw()) { // pef
                            extension = ".pef";
                        } else { // dng
                            extension = ".dng";
                        }
                        // Two files come from one buffer: a base name of shot gives shot.pef or
                        // shot.dng for the raw type and shot.jpg for the JPEG type.
                        pk_tether.dslr.saveBuffer(photoSelected, pk_tether.dslr.getImageTypeRaw(), saveFileDialogSaveAs.FileName + extension);
                        extension = ".jpg";
                        pk_tether.dslr.saveBuffer(photoSelected, pk_tether.dslr.getImageTypeJpeg(), saveFileDialogSaveAs.FileName + extension);
                    }
                }
            } else {
                MessageBox.Show(resources.GetString("StringSelectPhoto"));
            }
            photoSelected = -1;
        }
        #endregion //saveAs

        #region saveAll
        /// <summary>
        /// Saves every buffer whose bit is set in a copy of bufmask taken once, so later changes to
        /// the status do not affect this pass.
        /// </summary>
        void ButtonSaveAllClick(object sender, EventArgs e) {
            int cnt;
            int mask = pk_tether.dslr.status.bufmask;

            // Exactly 32 passes test bit 0 and shift right, so every bit of the int is visited; a
            // mask of 5 (binary 101) saves buffers 0 and 2.
            for(cnt = 0; cnt < 32; cnt++) {
                if((mask & 1) != 0) {
                    savePhoto(cnt);
                }
                mask >>= 1;
            }
            photoSelected = -1;
        }
        #endregion //saveAll
        #region deletePhoto
        /// <summary>
        /// Deletes the selected buffer in the camera, moves the selection to the next thumbnail or
        /// clears the view, and then removes the deleted thumbnail.
        /// </summary>
        void ButtonDeletePhotoClick(object sender, EventArgs e) {
            if(photoSelected != -1) {
                int delNo = photoSelected; // store buffer number, because selecting the next photo changes photoSelected
                pk_tether.dslr.deleteBuffer(delNo);

                // More than one thumbnail means there is a neighbour to move to; the deleted
                // thumbnail is still in the panel here.
                if(flowLayoutPanelPictureBrowser.Controls.Count > 1) {
                    // The next photo is found from the deleted thumbnail's position, so removing
                    // it must wait until after this call.
                    ButtonSelectNextClick(null, null);
                    // A count of 2 means one photo is left after removal, so stepping between
                    // photos is switched off.
                    if(2 == flowLayoutPanelPictureBrowser.Controls.Count) {  // Only one thumbnail is left besides the deleted one.
                        buttonSelectNext.Enabled = false;
                        buttonSelectPrev.Enabled = false;
                    }
                } else {
                    pictureBoxPhoto.Image = null;
                    photoSelected = -1;
                }
                
                // Runs last for the reasons above; the thumbnail control stays in
                // photoBrowserPhotos and is only removed from the panel.
                clearPictureBox(delNo);
            } else {
                MessageBox.Show(resources.GetString("StringSelectPhoto"));
            }
        }
        #endregion //deletePhoto
        #region deleteAll
        /// <summary>
        /// Clears the camera buffers, all thumbnails in the panel, the main view and the selection
        /// in one step.
        /// </summary>
        void ButtonDeleteAllClick(object sender, EventArgs e) {
            pk_tether.dslr.deleteAllBuffers();
            flowLayoutPanelPictureBrowser.Controls.Clear();
            pictureBoxPhoto.Image = null;
            photoSelected = -1;
        }
        #endregion
        #region selectPrevAndNext
        /// <summary>
        /// With a photo selected, the target is the panel position before it, wrapping from the
        /// first to the last: with 4 thumbnails, position 0 goes to 3. With none selected, the
        /// target is position 0.
        /// </summary>
        void ButtonSelectPrevClick(object sender, EventArgs e) {
            int selectedPhotoPosInFlow = 0;
            if(photoSelected != -1) {
                // The old thumbnail loses its black highlight before the selection moves.
                photoBrowserPhotos[photoSelected].BackColor = Color.LightGray;
                selectedPhotoPosInFlow = flowLayoutPanelPictureBrowser.Controls.GetChildIndex(photoBrowserPhotos[photoSelected]);
                if(selectedPhotoPosInFlow > 0) {
                    selectedPhotoPosInFlow = selectedPhotoPosInFlow - 1;
                } else {
                    selectedPhotoPosInFlow = flowLayoutPanelPictureBrowser.Controls.Count - 1;
                }
            }
            // Maps the panel position back to a buffer number by testing every thumbnail; the
            // Contains test comes first because GetChildIndex throws for a control that is not in
            // the panel.
            for(int j = 0; j < photoBrowserPhotos.Length; j++) {
                if(flowLayoutPanelPictureBrowser.Controls.Contains(photoBrowserPhotos[j]) && selectedPhotoPosInFlow == flowLayoutPanelPictureBrowser.Controls.GetChildIndex(photoBrowserPhotos[j])) {
                    photoSelected = j;
                }
            }
            photoBrowserPhotos[photoSelected].BackColor = Color.Black; 
            updateMainPhoto(photoSelected);
        }
        /// <summary>
        /// Mirror of the previous handler: the target is the next panel position, wrapping from the
        /// last to 0, so with 4 thumbnails position 3 goes to 0.
        /// </summary>
        void ButtonSelectNextClick(object sender, EventArgs e) {
            int selectedPhotoPosInFlow = 0;
            if(photoSelected != -1) {
                photoBrowserPhotos[photoSelected].BackColor = Color.LightGray;
                selectedPhotoPosInFlow = flowLayoutPanelPictureBrowser.Controls.GetChildIndex(photoBrowserPhotos[photoSelected]);
                if(selectedPhotoPosInFlow < flowLayoutPanelPictureBrowser.Controls.Count - 1) {
                    selectedPhotoPosInFlow = selectedPhotoPosInFlow + 1;
                } else {
                    selectedPhotoPosInFlow = 0;
                }
            }
            // Same position-to-buffer lookup as above; thumbnails removed from the panel are
            // skipped.
            for(int j = 0; j < photoBrowserPhotos.Length; j++) {
                if(flowLayoutPanelPictureBrowser.Controls.Contains(photoBrowserPhotos[j]) && selectedPhotoPosInFlow == flowLayoutPanelPictureBrowser.Controls.GetChildIndex(photoBrowserPhotos[j])) {
                    photoSelected = j;
                }
            }
            // Highlights the new thumbnail and loads it into the main view with the current
            // negative and zoom settings.
            photoBrowserPhotos[photoSelected].BackColor = Color.Black;
            updateMainPhoto(photoSelected);
        }
        #endregion //selectPrevAndNext

        #region checkBoxAutosave
        /// <summary>
        /// The saving form is told the autosave state first; the preview is then turned off only
        /// while both autosave and the menu option are checked, and turned back on in every other
        /// case.
        /// </summary>
        void CheckBoxAutosaveCheckedChanged(object sender, EventArgs e) {
            savingForm.setAutosaveChecked(checkBoxAutosave.Checked);
            if(disablePreviewWithAutosaveToolStripMenuItem.Checked && checkBoxAutosave.Checked) {
                pk_tether.dslr.disablePreview(true);
            } else {
                pk_tether.dslr.disablePreview(false);
            }
        }
        #endregion //checkBoxAutosave
        #region pictureBoxPhoto
        /// <summary>
        /// Records the press point in panel coordinates by adding the scroll offset, which WinForms
        /// reports as negative, to the position inside the picture.
        /// </summary>
        void PictureBoxPhotoMouseDown(object sender, MouseEventArgs e) {
            if(e.Button == MouseButtons.Left) {
                lastPosition.X = e.X + panelPhoto.AutoScrollPosition.X;
                lastPosition.Y = e.Y + panelPhoto.AutoScrollPosition.Y;
            }
        }
        /// <summary>
        /// Drag-to-pan: the change in cursor position is taken from the scroll offset, so the image
        /// follows the mouse.
        /// </summary>
        void PictureBoxPhotoMouseMove(object sender, MouseEventArgs e) {
            Point autoScrollPosition;
            Point newPosition;
            if(e.Button == MouseButtons.Left) {
                autoScrollPosition = panelPhoto.AutoScrollPosition;
                newPosition = lastPosition;
                // Adding the scroll offset keeps the coordinates steady while the picture box
                // moves under the cursor. With the scroll at -100, a press at 50 gives -50; a move
                // to 40 gives -60, so the offset becomes -110 and is set as 110, shifting the
                // image 10 pixels left.
                newPosition.X = e.X + panelPhoto.AutoScrollPosition.X;
                newPosition.Y = e.Y + panelPhoto.AutoScrollPosition.Y;
                // Each axis is moved only when the picture is larger than the panel in that
                // direction.
                if(pictureBoxPhoto.Size.Width > panelPhoto.Size.Width) {
                    autoScrollPosition.X -= (lastPosition.X - newPosition.X);
                    // The getter returns negative values but the setter takes positive ones, hence
                    // the sign flip.
                    autoScrollPosition.X *= -1;
                }
                if(pictureBoxPhoto.Size.Height > panelPhoto.Size.Height) {
                    autoScrollPosition.Y -= (lastPosition.Y - newPosition.Y);
                    autoScrollPosition.Y *= -1;
                }
                panelPhoto.AutoScrollPosition = autoScrollPosition;
                // Storing the new point makes each move event apply only the change since the last
                // event.
                lastPosition.X = newPosition.X;
                lastPosition.Y = newPosition.Y;
            }
        }
        #endregion //pictureBoxPhoto
        #region trackBarZoom
        void TrackBarZoomValueChanged(object sender, EventArgs e) {
            UpdatePhotoView();
        }
        #endregion //trackBarZoom
        #region Update Photo View
        /// <summary>
        /// Fits the photo to the panel at zoom 1, scales it by the zoom value, and keeps the view
        /// centred on the same part of the picture; it also rebuilds the histogram when that is
        /// shown.
        /// </summary>
        private void UpdatePhotoView()
        {
            float w, h;
            float ratio;

            // The histogram is cleared first so a null image means out of date; the histogram
            // checkbox handler relies on this to know when to rebuild it.
            pictureBoxHistogram.Image = null;
            if (pictureBoxPhoto.Image != null)
            {
                // calculate view value
                w = (float)pictureBoxPhoto.Image.Size.Width / (float)panelPhoto.Size.Width;
                h = (float)pictureBoxPhoto.Image.Size.Height / (float)panelPhoto.Size.Height;
                // The larger of the two ratios fits the whole photo inside the panel: a 4000x3000
                // photo in an 800x600 panel gives 5, and zoom 2 turns that into 2.5, for a size of
                // 1600x1200.
                if (w > h)
                {
                    ratio = w;
                }
                else
                {
                    ratio = h;
                }
                ratio = ratio / (float)trackBarZoom.Value;

                // scale photo
                Size newSize = pictureBoxPhoto.Image.Size;
                newSize.Width = (int)((float)newSize.Width / ratio);
                newSize.Height = (int)((float)newSize.Height / ratio);
                // center photo
                Point newLocation = pictureBoxPhoto.Location;
                Point newPosition = new Point(0, 0); // panel scroll position
                // A photo narrower than the panel is centred by its location and needs no
                // scrolling.
                if (newSize.Width <= panelPhoto.Size.Width)
                {
                    newLocation.X = (panelPhoto.Size.Width - newSize.Width) / 2;
                    newPosition.X = 0;
                }
                else
                {
                    // For a wider photo, the point at the panel's centre is found in the old
                    // picture, scaled to the new width, and turned into a scroll offset. An old
                    // width of 800 at location 0 in an 800 panel has its centre at 400; at a new
                    // width of 1600 that becomes 800, minus 400 gives a scroll of 400.
                    newLocation.X = 0 - pictureBoxPhoto.Location.X + panelPhoto.Size.Width / 2;
                    newLocation.X = (int)((float)newLocation.X * ((float)newSize.Width / (float)pictureBoxPhoto.Size.Width));
                    newLocation.X = newLocation.X - panelPhoto.Size.Width / 2;
                    newLocation.X *= -1;
                    newPosition.X = 0 - newLocation.X;
                    newLocation.X = 0;
                }
                if (newSize.Height <= panelPhoto.Size.Height)
                {
                    newLocation.Y = (panelPhoto.Size.Height - newSize.Height) / 2;
                    newPosition.Y = 0;
                    pictureBoxPhoto.Location = newLocation;
                }
                else if (pictureBoxPhoto.Size.Height <= panelPhoto.Size.Height)
                {
                    newLocation.Y = 0;
                    newPosition.Y = (newSize.Height - panelPhoto.Size.Height) / 2;
                }
                else
                {
                    newLocation.Y = 0 - pictureBoxPhoto.Location.Y + panelPhoto.Size.Height / 2;
                    newLocation.Y = (int)((float)newLocation.Y * ((float)newSize.Height / (float)pictureBoxPhoto.Size.Height));
                    newLocation.Y = newLocation.Y - panelPhoto.Size.Height / 2;
                    newLocation.Y *= -1;
                    newPosition.Y = 0 - newLocation.Y;
                    newLocation.Y = 0;
                }
                // set new value
                pictureBoxPhoto.Location = new Point(0, 0);
                panelPhoto.AutoScrollPosition = new Point(0, 0);
                pictureBoxPhoto.Size = newSize;
                pictureBoxPhoto.Location = newLocation;
                panelPhoto.AutoScrollPosition = newPosition;

                if (checkBoxHistogram.Checked)
                {
                    pictureBoxHistogram.Image = getHistogram(pictureBoxPhoto.Image);
                }
            }
        }
        #endregion //UpdatePhotoView
        #region Clear PhotoBrowser and mainPhoto
        /// <summary>
        /// Resets the thumbnail's image and texts and removes it from the panel; the control object
        /// stays in photoBrowserPhotos under the same buffer number.
        /// </summary>
        private void clearPictureBox(int photoNumber) {
            photoBrowserPhotos[photoNumber].Image = null;
            photoBrowserPhotos[photoNumber].dateAndTime = "";
            photoBrowserPhotos[photoNumber].expParams = "";

            flowLayoutPanelPictureBrowser.Controls.Remove(photoBrowserPhotos[photoNumber]);
        }
        /// <summary>
        /// The main view either shares the thumbnail's image or shows an inverted copy made by
        /// makeNegative; the zoom reset, when its menu option is checked, happens before the view
        /// is rebuilt.
        /// </summary>
        private void updateMainPhoto(int photoNumber) {
            if(makeNegativeToolStripMenuItem.Checked) {
                pictureBoxPhoto.Image = makeNegative(photoBrowserPhotos[photoNumber].Image);
            } else {
                pictureBoxPhoto.Image = photoBrowserPhotos[photoNumber].Image;
            }
            if(resetZoomWithNewPhotoToolStripMenuItem.Checked) {
                trackBarZoom.Value = 1;
            }
            UpdatePhotoView();
        }
        #endregion //Clear PhotoBrowser and mainPhoto
        #region timerPeriodicShooting
        /// <summary>
        /// Each periodic interval stops the on-screen countdown and then fires the shutter through
        /// the same path as the shutter button.
        /// </summary>
        void timerPeriodicShooting_Tick(object sender, EventArgs e) {
            timerPeriodicCountdown.Stop();
            handleShutterRelease();
        }
        void TimerPeriodicCountdownTick(object sender, EventArgs e) {
            // Counts down one second per tick and shows the time left on the label.
            periodicCountdownCnt--;
            labelShutterTimeout1.Text = resources.GetString("StringShutterOpenTime") + periodicCountdownCnt.ToString() + "s";
        }
        #endregion //timerPeriodicShooting
        #region TimerBulb
        /// <summary>
        /// Ends a bulb exposure: both timers stop, the countdown label hides and the shutter is
        /// closed.
        /// </summary>
        void timerBulb_Tick(object sender, EventArgs e) {
            timerBulb.Stop();
            timerBulbCountdown.Stop();
            labelShutterTimeout2.Visible = false;
            pk_tether.dslr.shutterBulb(false);
            // The button keeps its running text while more periodic shots are due. Because of
            // short-circuit evaluation, the limit text is parsed only when periodic shooting and
            // its limit are both enabled.
            if(!checkBoxPeriodicShootingEnable.Checked || (checkBoxPeriodicShootingLimitEnable.Checked && periodicShootsCounter >= Int32.Parse(textBoxPeriodicShootingLimit.Text))) { //no periodic shooting
                buttonShutter.Text = resources.GetString("StringShutter");
            }
        }
        void TimerBulbCountdownTick(object sender, EventArgs e) {
            bulbCountdownCnt--;
            labelShutterTimeout2.Text = resources.GetString("StringShutterCloseTime") + bulbCountdownCnt.ToString() + "s";
        }
        #endregion //TimerBulb
        #region buttonDisconnect
        void ButtonDisconnectClick(object sender, EventArgs e) {
            // The same button toggles the link: it reconnects when the program disconnected it and
            // disconnects otherwise.
            if(pk_tether.dslr.status.disconnectedFromProgram) {
                pk_tether.dslr.connectionCmd(true);
            }
            else {
                pk_tether.dslr.connectionCmd(false);
            }
        }
        #endregion //buttonDisconnect

        #region Main Form
        // resizing
        void MainFormResize(object sender, EventArgs e) {
            // A resize changes the panel size used in the fit ratio, so the view is recomputed.
            UpdatePhotoView();
        }
        #endregion //MainForm
        #region Automatic Shooting
        void CheckBoxPeriodicShootingEnableCheckedChanged(object sender, EventArgs e) {
            // Any change to the periodic setting stops shooting in progress before the button
            // states are updated.
            StopExtendedShutting();
            setButtonsVisability();
        }
        void CheckBoxSoftwareBracketingEnableCheckedChanged(object sender, EventArgs e) {
            if(checkBoxSoftwareBracketingEnable.Checked) {
                // Software bracketing needs manual exposure mode; in any other mode the box is
                // unchecked again, which raises this handler once more with the box cleared.
                if(pk_tether.dslr.status.exposureMode != DslrControl.exposureModeValue.canon_shoot_modeMANUAL) {
                    checkBoxSoftwareBracketingEnable.Checked = false;
                    MessageBox.Show(resources.GetString("MsgSwBracketingError"));
                }
            }
            StopExtendedShutting();
            setButtonsVisability();
        }
        void ExtendedShuttingParamChanged(object sender, EventArgs e) {
            // Shared handler for the shooting parameters; changing any of them stops a running
            // sequence.
            StopExtendedShutting();
        }
        #endregion //Automatic Shooting
        #region buttonTest
        void ButtonTestClick(object sender, EventArgs e) {
            // Each click loads the next numbered preview from disk, starting from the counter's
            // current value.
            pk_tether.dslr.testPreviewFromDisk(testPreviewBufNo);
            testPreviewBufNo++;
        }
        #endregion //buttonTest
        #region debug
        void cameraDebugModeOnToolStripMenuItem_Click(object sender, EventArgs e) {
            pk_tether.dslr.debugOn();
        }
        void cameraDebugModeOffToolStripMenuItem_Click(object sender, EventArgs e) {
            pk_tether.dslr.debugOff();
        }
        #endregion //debug
        #region Language
        void languageEnglishToolStripMenuItem_Click(object sender, System.EventArgs e) {
            // Each language item only sets the culture name and shows the restart message through
            // setNewLanguage.
            languageString = "en";
            setNewLanguage();
        }
        void languagePolskiToolStripMenuItem_Click(object sender, System.EventArgs e) {
            languageString = "pl";
            setNewLanguage();
        }
        void languageGermanToolStripMenuItem_Click(object sender, System.EventArgs e) {
            languageString = "de";
            setNewLanguage();
        }
        void languageJapaneseToolStripMenuItem_Click(object sender, System.EventArgs e) {
            languageString = "ja";
            setNewLanguage();
        }
        void languageRussianToolStripMenuItem_Click(object sender, System.EventArgs e) {
            languageString = "ru";
            setNewLanguage();
        }
        void languageSpanishToolStripMenuItem_Click(object sender, System.EventArgs e) {
            languageString = "es";
            setNewLanguage();
        }
        void françaisToolStripMenuItem_Click(object sender, System.EventArgs e) {
            languageString = "fr";
            setNewLanguage();
        }
        void italianoToolStripMenuItem_Click(object sender, System.EventArgs e) {
            languageString = "it";
            setNewLanguage();
        }
        void svenskToolStripMenuItem_Click(object sender, System.EventArgs e) {
            languageString = "sv";
            setNewLanguage();
        }

        //Change displayed language
        private void setNewLanguage() {
            // The running window keeps its UI culture; the message is looked up in the
            // chosen language, which is used from the next start.
            language = new CultureInfo(languageString);
            MessageBox.Show(resources.GetString("MsgChangeLanguage", language));
            DebugTrace("setNewLanguage language: " + language);
        }
        #endregion
        /// <summary>
        /// Builds a 260x100 brightness histogram of the photo as black vertical bars on white; the
        /// returned bitmap belongs to the caller.
        /// </summary>
        private unsafe Bitmap getHistogram(Image photo)
        {
            long[] histogram = new long[256];
            long max = 0;

            // Works on its own copy, so the displayed image is never locked or changed.
            Bitmap srcBitmap = new Bitmap(photo);

            // Pixels are read as 3 bytes each, so other formats are converted to 24bpp first. The
            // copies made here are disposed here.
            if (srcBitmap.PixelFormat != PixelFormat.Format24bppRgb)
            {
                Bitmap copy = srcBitmap;
                srcBitmap = srcBitmap.Clone(
                    new Rectangle(0, 0, photo.Width, photo.Height),
                    PixelFormat.Format24bppRgb
                );
                copy.Dispose();
            }
            Int32 height = photo.Height, width = photo.Width;
            BitmapData data = null;
            try
            {
                data = srcBitmap.LockBits(
                    new Rectangle(0, 0, width, height),
                    ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb
                );

                int height2 = data.Height;
                int width2 = data.Width;
                
                // Rows are padded to the stride, so after each row the pointer skips the padding:
                // a width of 101 uses 303 bytes, and with a stride of 304 one byte is skipped.
                int offset = data.Stride - width2 * 3;
                byte* src = (byte*)data.Scan0.ToPointer();

                for (int y = 0; y < height2; ++y)
                {
                    for (int x = 0; x < width2; ++x)
                    {
                        // The bucket is the mean of the three channel bytes; the largest sum, 765,
                        // gives bucket 255, so every index stays inside the array.
                        histogram[((int)src[0] + (int)src[1] + (int)src[2]) / 3] += 1;
                        src += 3;
                    }
                    src += offset;
                }
            }
            finally
            {
                if (data != null)
                {
                    srcBitmap.UnlockBits(data);
                }
                // The working copy is freed whether or not reading succeeds.
                srcBitmap.Dispose();
            }

            for (int i = 0; i < 256; i++)
            {
                if (histogram[i] > max)
                {
                    max = histogram[i];
                }
            }

            Bitmap histogramBitmap = new Bitmap(260, 100);
            Graphics graphHistogram = Graphics.FromImage(histogramBitmap);
            Pen linePen = new Pen(Color.Black); 

            Point[] curvePoints = new Point[2];
            curvePoints[0] = new Point(1, 1);
            curvePoints[1] = new Point(1, 1);

            graphHistogram.Clear(Color.White);
            for (int i = 0; i < 256; i++)
            {
                // Heights are scaled so the tallest bucket is 100 pixels; counts are long so 100
                // times a count cannot overflow on large photos.
                histogram[i] = (100 * histogram[i]) / max;
                // Bucket i is drawn at x = i + 2, so the 256 bars fill columns 2 to 257 of the
                // 260-pixel-wide bitmap.
                curvePoints[0].X = i + 2;
                curvePoints[0].Y = 100;
                curvePoints[1].X = i + 2;
                curvePoints[1].Y = 100 - (int)histogram[i];
                graphHistogram.DrawLines(linePen, curvePoints);
            }
            linePen.Dispose();
            graphHistogram.Dispose();
            return histogramBitmap;
        }

        /// <summary>
        /// Returns a new 24bpp bitmap with each channel inverted (255 - value), leaving the source
        /// image unchanged; the caller owns the result.
        /// </summary>
        private unsafe Bitmap makeNegative(Image photo)
        {
            Bitmap b = new Bitmap(photo);
            int height = photo.Height, width = photo.Width;

            if (b.PixelFormat != PixelFormat.Format24bppRgb)
            {
                Bitmap copy = b;
                b = b.Clone(
                    new Rectangle(0, 0, width, height),
                    PixelFormat.Format24bppRgb
                );
                copy.Dispose();
            }

            BitmapData data = null;
            try
            {
                // lock bitmap data

                data = b.LockBits(
                    new Rectangle(0, 0, width, height),
                    ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb
                );

                int height2 = data.Height;
                int width2 = data.Width;

                // Same row padding handling as in getHistogram.
                int offset = data.Stride - width2 * 3;
                byte* src = (byte*)data.Scan0.ToPointer();

                for (int y = 0; y < height2; ++y)
                {
                    for (int x = 0; x < width2; ++x)
                    {
                        src[2] = (byte)(255 - src[2]);
                        src[1] = (byte)(255 - src[1]);
                        src[0] = (byte)(255 - src[0]);
                        src += 3;
                    }
                    src += offset;
                }
            }
            finally
            {
                // unlock bitmap data

                if (data != null)
                {
                    // Unlocking after a read-write lock writes the inverted bytes back into the
                    // bitmap.
                    b.UnlockBits(data);
                }
            }
            return b;
        }

        private void checkBoxHistogram_CheckedChanged(object sender, EventArgs e)
        {
            // Rebuilds the histogram only when it is shown, out of date (null) and there is a
            // photo; otherwise the existing one is just shown or hidden.
            if (checkBoxHistogram.Checked == true && pictureBoxHistogram.Image == null && pictureBoxPhoto.Image != null)
            {
                pictureBoxHistogram.Image = getHistogram(pictureBoxPhoto.Image);
            }
            pictureBoxHistogram.Visible = checkBoxHistogram.Checked;
        }

        private void buttonAutostartSaveSettings_Click(object sender, EventArgs e)
        {
            saveAutostart();
        }

        private void MainFormKeyDown(object sender, KeyEventArgs e)
        {
            // The space key stands in for pressing the shutter button; null is passed as the mouse
            // arguments.
            if(e.KeyCode == Keys.Space) {
                ButtonShutterMouseDown(sender, null);
            }
        }

        private void MainFormKeyUp(object sender, KeyEventArgs e)
        {
            // Releasing space matches releasing the shutter button, so the press and release pair
            // also works from the keyboard.
            if(e.KeyCode == Keys.Space) {
                ButtonShutterMouseUp(sender, null);
            }
        }

        private void makeNegativeToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            // Rebuilds the main view from the original thumbnail, so turning the option off
            // restores the normal colours.
            if(photoSelected != -1) {
                updateMainPhoto(photoSelected);
            }
        }

        private void enableTCPServerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The server state follows the menu item's Checked value at the time of the click.
            if(enableTCPServerToolStripMenuItem.Checked) {
                pk_tether.tcpServer.TCPServerStart();
            }
            else {
                pk_tether.tcpServer.TCPServerStop();
            }
        }
        /// <summary>
        /// Disposes resources used by the form.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Components are disposed only when called from Dispose; finalizer calls pass false
            // and reach only the base class.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
