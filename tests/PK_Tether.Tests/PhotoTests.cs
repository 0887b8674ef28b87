/*
 * Exercises the photo browser: saving one photo, all photos or each new photo automatically, Save
 * as in each image format, deleting, and browsing with zoom, pan, histogram and negative view.
 * Photos come from the Shoot and Shutter helpers. Each test checks both the window (thumbnail
 * count, shown image, progress bar) and the files written to App.Dir, and where it matters that
 * the camera's bufmask falls to 0 once the buffers are handled. Private SavingForm fields are
 * reached through Field, and protected event methods through Shots.Raise.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace PK_Tether.Tests
{
	public class PhotoTests
	{
		/// <summary>
		/// Reads a private instance field by reflection and casts it. A wrong name gives a null
		/// FieldInfo, so the call fails with a NullReferenceException.
		/// </summary>
		static T Field<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
		}

		[Fact] // saveBuffer writes the downloaded JPEG with its EXIF
		public void SaveSelectedSaveAllAutosaveAndNames()
		{
			using (App app = App.Start())
			{
				ProgressBar bar = app.Get<ProgressBar>("progressBarSaving");
				List<bool> shown = new List<bool>();
				// Records every visibility change, so the test can check that the bar appeared
				// once and was then hidden, in that order.
				bar.VisibleChanged += delegate { shown.Add(bar.Visible); };
				app.Shoot();
				app.Click("buttonSavePhoto");
				Assert.True(app.WaitFor(() => app.Photos == 0 && !bar.Visible));
				app.Settle();
				Assert.Equal(new[] { true, false }, shown);
				Assert.Equal(0, pk_tether.dslr.status.bufmask);
				// Image.FromFile keeps the file locked until the image is disposed, hence the
				// using block.
				using (Image saved = Image.FromFile(Path.Combine(app.Dir, "IMG0000.jpg")))
				{
					// 33437 and 33434 are the EXIF FNumber and ExposureTime tags, and their raw
					// bytes must match exactly.
					Assert.Equal(new byte[] { 56, 0, 0, 0, 10, 0, 0, 0 }, saved.GetPropertyItem(33437).Value);
					Assert.Equal(new byte[] { 1, 0, 0, 0, 125, 0, 0, 0 }, saved.GetPropertyItem(33434).Value);
				}

				app.Shoot();
				app.Shoot();
				app.Click("buttonSaveAll");
				// Waiting for IMG0002 shows that the counter went on from the IMG0000 saved
				// before.
				Assert.True(app.WaitFor(() => app.Photos == 0 && File.Exists(Path.Combine(app.Dir, "IMG0002.jpg"))));

				app.Get<CheckBox>("checkBoxAutosave").Checked = true;
				app.Shutter();
				// With autosave on, a release alone is expected to write the next numbered file,
				// IMG0003.
				Assert.True(app.WaitFor(() => File.Exists(Path.Combine(app.Dir, "IMG0003.jpg"))));

				SavingForm form = app.Get<SavingForm>("savingForm");
				app.Click("photoSavingSettingsToolStripMenuItem");
				Field<CheckBox>(form, "checkBoxAddNumber").Checked = false;
				Field<CheckBox>(form, "checkBoxAddDate").Checked = true;
				// Raising OnClick on buttonOk applies the changed check boxes as a user's click
				// would.
				Shots.Raise(Field<Button>(form, "buttonOk"), "OnClick", EventArgs.Empty);
				app.Shutter();
				Regex dated = new Regex(@"^IMG" + DateTime.Now.ToString("yyyyMMdd") + @"_\d{6}\.jpg$");
				Assert.True(app.WaitFor(() => Directory.GetFiles(app.Dir).Any(f => dated.IsMatch(Path.GetFileName(f)))));
				app.Settle();
				Assert.Equal(0, pk_tether.dslr.status.bufmask);
				Assert.Empty(app.Messages);
			}
		}

		[Theory] // Save as
		[InlineData("JPEG", "shot.jpg")]
		[InlineData("RAW", "shot.pef")]
		[InlineData("RAW+", "shot.jpg shot.pef")]
		public void SaveAs(string format, string files)
		{
			// debug: true makes listBoxDebug log the commands checked at the end of the test.
			using (App app = App.Start(App.Settings(debug: true)))
			{
				if (format != "JPEG")
					app.Pick("buttonImageFormat", "comboBoxImageFormat", format);
				app.Shoot();
				// Only the base name is given, and the expected names show each file getting the
				// extension of its type.
				app.FileName = Path.Combine(app.Dir, "shot");
				app.Click("buttonSaveAs");
				Assert.True(app.WaitFor(() => app.Photos == 0));
				app.Settle();
				string[] names = Directory.GetFiles(app.Dir, "shot*").Select(Path.GetFileName).OrderBy(n => n).ToArray();
				Assert.Equal(files.Split(' '), names);
				foreach (string name in names)
				{
					byte[] head = File.ReadAllBytes(Path.Combine(app.Dir, name)).Take(4).ToArray();
					// A .jpg file must start with the JPEG start-of-image and APP1 markers. Any
					// other file must start with the little-endian TIFF header.
					Assert.Equal(name.EndsWith(".jpg") ? new byte[] { 0xFF, 0xD8, 0xFF, 0xE1 } : new byte[] { 0x49, 0x49, 42, 0 }, head);
				}
				Assert.Equal(0, pk_tether.dslr.status.bufmask);
				// one delete for the buffer, however many files it gave
				string[] log = app.Get<ListBox>("listBoxDebug").Items.Cast<string>().ToArray();
				Assert.Single(log, l => l.Contains("deleteBuffer "));
				Assert.DoesNotContain(log, l => l.Contains("refused"));
			}
		}

		[Fact]
		public void DeleteSelectedAndAll()
		{
			using (App app = App.Start())
			{
				myPictureBox first = app.Shoot();
				app.Shoot();
				// Each new shot becomes the selected one, so the delete removes the second photo
				// and the first is shown again. bufmask 1 leaves only the lowest bit set.
				app.Click("buttonDeletePhoto");
				app.Settle();
				PictureBox photo = app.Get<PictureBox>("pictureBoxPhoto");
				Assert.Equal(new[] { first }, app.Thumbs());
				Assert.Same(first.Image, photo.Image);
				Assert.Equal(1, pk_tether.dslr.status.bufmask);

				app.Shoot();
				app.Click("buttonDeleteAll");
				app.Settle();
				Assert.Equal(0, app.Photos);
				// After everything is deleted, the viewer holds no image at all.
				Assert.Null(photo.Image);
				Assert.Equal(0, pk_tether.dslr.status.bufmask);
			}
		}

		[Fact]
		public void BrowseZoomPanHistogramAndNegative()
		{
			using (App app = App.Start())
			{
				myPictureBox a = app.Shoot(), b = app.Shoot(), c = app.Shoot();
				PictureBox photo = app.Get<PictureBox>("pictureBoxPhoto");
				// Clicking a thumbnail selects it, which gives it a black background.
				Shots.Raise(a, "OnClick", EventArgs.Empty);
				Assert.Same(a.Image, photo.Image);
				Assert.Equal(Color.Black, a.BackColor);
				// Repainting a part of the selected thumbnail draws the frame at its edges, not around that part.
				using (Bitmap canvas = new Bitmap(a.Width, a.Height))
				using (Graphics g = Graphics.FromImage(canvas))
				{
					Shots.Raise(a, "OnPaint", new PaintEventArgs(g, new Rectangle(20, 20, 40, 40)));
					// Counts yellow pixels over 40 columns, starting at column x on row y.
					Func<int, int, int> yellow = (x, y) => Enumerable.Range(x, 40).Count(i => canvas.GetPixel(i, y).ToArgb() == Color.Yellow.ToArgb());
					// Row 22 lies just inside the top of the repainted part, where a frame drawn
					// around that part would show. Row 2 is near the thumbnail's own top edge.
					Assert.Equal(0, yellow(20, 22));
					Assert.True(yellow(20, 2) > 0);
				}
				Assert.True(app.Get<Button>("buttonSelectNext").Enabled);
				app.Click("buttonSelectNext");
				Assert.Same(b.Image, photo.Image);
				app.Click("selectNextPhotoToolStripMenuItem");
				Assert.Same(c.Image, photo.Image);
				app.Click("buttonSelectPrev");
				Assert.Same(b.Image, photo.Image);
				app.Click("selectPreviousToolStripMenuItem");
				// From b, two steps back go to a and then wrap round to the last thumbnail, c.
				app.Click("selectPreviousToolStripMenuItem");
				Assert.Same(c.Image, photo.Image);

				Panel panel = app.Get<Panel>("panelPhoto");
				Size fit = photo.Size;
				TrackBar zoom = app.Get<TrackBar>("trackBarZoom");
				zoom.Value = 3;
				// The third argument is a tolerance of 3 pixels, allowing for rounding of the
				// zoomed width.
				Assert.Equal(fit.Width * 3, photo.Width, 3.0);
				Assert.True(photo.Width > panel.ClientSize.Width);
				Point scroll = panel.AutoScrollPosition;
				// A left-button drag from x 200 to x 150 moves the content 50 pixels left.
				// AutoScrollPosition holds negative offsets in WinForms, so its X drops by 50.
				Shots.Raise(photo, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 200, 100, 0));
				Shots.Raise(photo, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 150, 100, 0));
				Assert.Equal(scroll.X - 50, panel.AutoScrollPosition.X);

				app.Get<CheckBox>("checkBoxHistogram").Checked = true;
				PictureBox histogram = app.Get<PictureBox>("pictureBoxHistogram");
				Assert.True(histogram.Visible);
				Assert.Equal(new Size(260, 100), histogram.Image.Size);

				app.Click("makeNegativeToolStripMenuItem");
				Color thumb = ((Bitmap)c.Image).GetPixel(30, 30), shown = ((Bitmap)photo.Image).GetPixel(30, 30);
				// Each channel of the shown pixel plus the thumbnail's pixel equals 255, so the
				// view is inverted while the thumbnail keeps the original.
				Assert.Equal(new[] { 255, 255, 255 }, new[] { thumb.R + shown.R, thumb.G + shown.G, thumb.B + shown.B });

				app.Click("resetZoomWithNewPhotoToolStripMenuItem");
				app.Shoot();
				// With that menu item clicked, a new shot brings the zoom from 3 back to 1.
				Assert.Equal(1, zoom.Value);
			}
		}
	}
}
