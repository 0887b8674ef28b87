using System;
using System.Drawing;
using System.Windows.Forms;

// addin expParams information about aperture and shutterspeed

namespace PK_Tether
{
    public class myPictureBox : PictureBox
    {
        public string expParams = "";	// "F:2.8 : 1/8s"
        public string dateAndTime = "";	// taken from the EXIF

        protected override void OnPaint(PaintEventArgs pe)
        {
            // Call the OnPaint method of the base class.
            base.OnPaint(pe);
            // LightGray marks an unselected thumbnail. Any other back color gets the dotted yellow
            // frame.
            if (Color.LightGray == BackColor)
	            ControlPaint.DrawBorder(pe.Graphics, ClientRectangle, Color.Gray, ButtonBorderStyle.None);
            else
	            ControlPaint.DrawBorder(pe.Graphics, ClientRectangle, Color.Yellow, 5, ButtonBorderStyle.Dotted, Color.Yellow, 5, ButtonBorderStyle.Dotted, Color.Yellow, 5, ButtonBorderStyle.Dotted, Color.Yellow, 5, ButtonBorderStyle.Dotted);

// now write "F:n.n : 1/ms" below picture
            Font drawFont = new Font("Segoe UI", 10, FontStyle.Regular);
            // The band lies over the bottom of the picture.
            RectangleF rF = new RectangleF(5, Height - 25, Width - 10, 15);
            StringFormat strformat = new StringFormat();
            strformat.Alignment = StringAlignment.Near;
            ControlPaint.DrawStringDisabled(pe.Graphics, expParams, drawFont, Color.Yellow, rF, strformat);
            strformat.Dispose();
            drawFont.Dispose();
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            // A repaint is forced so the border changes as soon as the selection color is set.
            Refresh();
        }
    }
}
