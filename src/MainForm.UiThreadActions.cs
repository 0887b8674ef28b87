/*
 * Holds small action objects that each pair a MainForm reference with one argument and apply it to
 * the form's controls: showing a newly captured photo, writing a debug line, advancing the save
 * progress bar, and removing a saved photo from the photo browser. Owner and the argument field
 * must be set before the method is called, because each method reads them directly. PhotoLoader
 * builds a thumbnail from the camera's preview stream and reads its EXIF data, then either saves
 * the photo or selects it. BufferRemover reverses that by deleting the camera buffer and moving
 * the selection on. displayedStatus is a static status record shared by every MainForm instance.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace PK_Tether
{
	public partial class MainForm : Form
    {
        static DslrControl.status_t displayedStatus = new DslrControl.status_t();

        private sealed class PhotoLoader
        {
            public MainForm Owner;
            public int photoNo;

            /// <summary>
            /// The preview block runs unless both autosave and "disable preview with autosave" are
            /// checked. The save-or-select block below runs in every case.
            /// </summary>
            public void ShowPhoto()
            {
                if (!Owner.checkBoxAutosave.Checked || !Owner.disablePreviewWithAutosaveToolStripMenuItem.Checked)
                {
                    // For the K01 and 645D bodies, the aperture held in the camera status is sent
                    // back to the camera before the preview is read.
                    if (pk_tether.dslr.camera.isK01() || pk_tether.dslr.camera.is645D())
                        pk_tether.dslr.setAv(pk_tether.dslr.status.aperture);

                    myPictureBox photo = Owner.photoBrowserPhotos[photoNo];

                    // The preview stream is shared with the camera side, so it is held under the
                    // semaphore only while it is copied. The image is loaded from a file because
                    // Mono's System.Drawing reads EXIF only from a file.
                    string previewFile = System.IO.Path.GetTempFileName();
                    pk_tether.dslr.previewStreamSemaphore.WaitOne();
                    System.IO.File.WriteAllBytes(previewFile, pk_tether.dslr.previewMemoryStream.ToArray());
                    pk_tether.dslr.previewStreamSemaphore.Release();
                    photo.Image = Image.FromFile(previewFile);

                    // EXIF: orientation, exposure time, f-number and date/time
                    PropertyItem orientation = photo.Image.GetPropertyItem(274);
                    PropertyItem exposureTime = photo.Image.GetPropertyItem(33434);
                    PropertyItem fNumber = photo.Image.GetPropertyItem(33437);
                    PropertyItem dateTime = photo.Image.GetPropertyItem(306);

                    // "YYYY:MM:DD HH:MM:SS" -> "YYYYMMDD_HHMMSS"
                    string exifDate = Encoding.UTF8.GetString(dateTime.Value);
                    string dateAndTimeString = exifDate.Substring(0, 4)
                        + exifDate.Substring(5, 2)
                        + exifDate.Substring(8, 2)
                        + "_"
                        + exifDate.Substring(11, 2)
                        + exifDate.Substring(14, 2)
                        + exifDate.Substring(17, 2);
                    photo.dateAndTime = dateAndTimeString;
                    Owner.DebugTrace("dateAndTimeString: " + dateAndTimeString);

                    // Each rational's numerator and denominator are 32-bit values. An f-number
                    // numerator of 28 gives "F:2.8", and an exposure of 1 over 500 gives "1/500s".
                    int fNumberValue = BitConverter.ToInt32(fNumber.Value, 0);
                    string exposure = "F:" + (fNumberValue / 10) + "." + (fNumberValue % 10)
                        + " : " + BitConverter.ToInt32(exposureTime.Value, 0).ToString() + "/" + BitConverter.ToInt32(exposureTime.Value, 4).ToString() + "s";
                    photo.expParams = exposure;

                    Size thumbSize = new Size();
                    // The thumbnail is 25 pixels lower than the browser panel.
                    thumbSize.Height = Owner.flowLayoutPanelPictureBrowser.Size.Height - 25;
                    float scale;
                    // EXIF orientations below 4 keep the stored width as the displayed width. From
                    // 4 up, the sides are swapped, so the stored width is scaled against the
                    // thumbnail height instead. For example, take a 6000x4000 image with a
                    // thumbnail height of 175. Upright, the scale is 4000/175, about 22.86, and
                    // the width is 262. With orientation 6, the scale is 6000/175, about 34.29,
                    // and the width is 4000/34.29, which is 116.
                    if (orientation.Value[0] < 4)
                    {
                        scale = (float)photo.Image.Size.Height / (float)thumbSize.Height;
                        thumbSize.Width = (int)(photo.Image.Size.Width / scale);
                    }
                    else
                    {
                        scale = (float)photo.Image.Size.Width / (float)thumbSize.Height;
                        thumbSize.Width = (int)(photo.Image.Size.Height / scale);
                    }

                    // Turns the pixels so the thumbnail shows upright: 3 is upside down, while 6
                    // and 8 need quarter turns. Any other value leaves the image as stored.
                    switch (orientation.Value[0])
                    {
                        case 3:
                            photo.Image.RotateFlip(RotateFlipType.Rotate180FlipNone);
                            break;
                        case 6:
                            photo.Image.RotateFlip(RotateFlipType.Rotate90FlipNone);
                            break;
                        case 8:
                            photo.Image.RotateFlip(RotateFlipType.Rotate270FlipNone);
                            break;
                    }

                    photo.Size = thumbSize;
                    photo.SizeMode = PictureBoxSizeMode.Zoom;
                    Owner.flowLayoutPanelPictureBrowser.Controls.Add(photo);
                    Owner.updateMainPhoto(photoNo);
                }

                if (Owner.checkBoxAutosave.Checked)
                {
                    Owner.savePhoto(photoNo);
                }
                else
                {
                    // The value -1 means nothing is selected. The old selection is set to light
                    // gray, which myPictureBox paints without a border. The new one is set to
                    // black, which myPictureBox paints with the yellow dotted border.
                    if (-1 != Owner.photoSelected)
                        Owner.photoBrowserPhotos[Owner.photoSelected].BackColor = Color.LightGray;
                    Owner.photoSelected = photoNo;
                    Owner.photoBrowserPhotos[Owner.photoSelected].BackColor = Color.Black;
                }
                Owner.setButtonsVisability();
            }
        }

        private sealed class DebugMessageWriter
        {
            public MainForm Owner;
            public string debugMsg;

            public void WriteDebugMessage()
            {
                // When debugging is off, nothing is written, not even to the debug file.
                if (!Owner.isDebugEnable) return;

                Owner.debugFileStream.WriteLine(debugMsg);
                if (Owner.debugPanelVisibleToolStripMenuItem.Checked)
                {
                    Owner.listBoxDebug.Items.Add(debugMsg);
                    // Selecting the last item scrolls the list to the newest message.
                    if (Owner.debugAutoscroll)
                        Owner.listBoxDebug.SelectedIndex = Owner.listBoxDebug.Items.Count - 1;
                    Owner.listBoxDebug.Refresh();
                }
            }
        }

        private sealed class ProgressUpdateState
        {
            public MainForm Owner;
            public int value;

            public void UpdateSavingProgress()
            {
                // The bar is made visible on every update, because RemoveSavedPhoto hides it
                // again.
                Owner.progressBarSaving.Visible = true;
                Owner.progressBarSaving.Value = value;
            }
        }

        private sealed class BufferRemover
        {
            public MainForm Owner;
            public int bufNo;

            public void RemoveSavedPhoto()
            {
                Owner.progressBarSaving.Visible = false;
                Owner.progressBarSaving.Value = 0;
                pk_tether.dslr.deleteBuffer(bufNo);
                // The selection is set to the removed buffer so that ButtonSelectNextClick steps
                // on from it.
                Owner.photoSelected = bufNo;
                if (Owner.flowLayoutPanelPictureBrowser.Controls.Count > 1)
                {
                    Owner.ButtonSelectNextClick(null, null);
                    // The count is read before clearPictureBox(bufNo) runs. With two controls,
                    // both navigation buttons are turned off.
                    if (2 == Owner.flowLayoutPanelPictureBrowser.Controls.Count)
                    {
                        Owner.buttonSelectNext.Enabled = false;
                        Owner.buttonSelectPrev.Enabled = false;
                    }
                }
                else
                {
                    // Only one control was left, so no selection remains. The main picture is
                    // cleared only when autosave is off.
                    Owner.photoSelected = -1;
                    if (!Owner.checkBoxAutosave.Checked)
                        Owner.pictureBoxPhoto.Image = null;
                }
                Owner.clearPictureBox(bufNo);
            }
        }
    }
}
