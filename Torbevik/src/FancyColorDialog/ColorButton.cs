/*
 * Draws a button as a colour swatch with a black outline, a small down arrow and an etched divider
 * near its right edge, and lets the user pick the swatch colour. A click opens a
 * ColorPaletteDialog just below the button, copies the dialog's Color into CenterColor and
 * repaints. Mouse enter, leave and release only invalidate, so ButtonPaint redraws the swatch
 * after each of those changes.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace FancyColorDialog
{
    public class ColorButton:System.Windows.Forms.Button
    {
        /// <summary>
        /// Read directly by ButtonPaint. Assigning CenterColor does not repaint by itself, so code
        /// that sets it from outside must invalidate the button.
        /// </summary>
        protected Color centerColor;
        public Color CenterColor
        {
            get { return centerColor; }
            set { centerColor = value; }
        }
        public ColorButton()
        {
            this.MouseEnter += new EventHandler(OnMouseEnter);
            this.MouseLeave += new EventHandler(OnMouseLeave);
            this.MouseUp += new MouseEventHandler(OnMouseUp);
            this.Paint += new PaintEventHandler(this.ButtonPaint);
            this.Click += new EventHandler(OnClick);
        }
        private  void OnMouseEnter(object sender, EventArgs e)
        {
            Invalidate();
        }
        private  void OnMouseLeave(object sender, EventArgs e)
        {
            Invalidate();
        }
        private  void OnMouseUp(object sender, MouseEventArgs e)
        {
            Invalidate();
        }
        private  void OnClick(object sender, EventArgs e)
        {
            // (0, Height) is the bottom-left corner in client coordinates; PointToScreen turns it
            // into a screen point so the dialog opens just under the button.
            Point pt = new Point(0, Height);
            pt = PointToScreen(pt);
            ColorPaletteDialog dlg = new ColorPaletteDialog(pt.X, pt.Y);
            dlg.ShowDialog();
            // The dialog's result is not checked, so CenterColor takes whatever Color the dialog
            // holds once it closes.
            CenterColor = dlg.Color;
            Invalidate();
            // Disposed only after its Color has been read.
            dlg.Dispose();
        }
        private void ButtonPaint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle rect = ClientRectangle;
            byte border = 4;
            byte arrowWidth = 15;

            // The swatch is inset by the border on the left, top and bottom, and leaves arrowWidth
            // on the right; the extra -1 keeps DrawRectangle's outline, one pixel wider and taller
            // than the rectangle, inside the fill area. For a 75x23 client area: x=4, y=4, width
            // 75-4-15-1=55, height 23-8-1=14.
            Rectangle rectContent = new Rectangle(rect.Left + border, rect.Top + border, rect.Width - border - arrowWidth - 1, rect.Height - border * 2 - 1);
            SolidBrush brushContent = new SolidBrush(centerColor);
            g.FillRectangle(brushContent, rectContent);

            Pen penBlack = new Pen(Color.Black);
            g.DrawRectangle(penBlack, rectContent);

            // Three black strokes 5, 3 and 1 pixels wide, stacked from row Height/2-1 to
            // Height/2+1 and centred on x = Width-7, form a small downward triangle.
            Point point1 = new Point(rect.Width - 9, rect.Height / 2 - 1);
            Point point2 = new Point(rect.Width - 5, rect.Height / 2 - 1);
            g.DrawLine(penBlack, point1, point2);
            point1 = new Point(rect.Width - 8, rect.Height / 2);
            point2 = new Point(rect.Width - 6, rect.Height / 2);
            g.DrawLine(penBlack, point1, point2);
            point1 = new Point(rect.Width - 7, rect.Height / 2);
            point2 = new Point(rect.Width - 7, rect.Height / 2 + 1);
            g.DrawLine(penBlack, point1, point2);


            // A dark line at Width-12 beside a light line at Width-11, running from the border
            // down to Height-5, draws the etched divider between the swatch and the arrow.
            Pen penDark = new Pen(SystemColors.ControlDark);
            Pen penLight = new Pen(SystemColors.ControlLightLight);
            point1 = new Point(rect.Width - 12, border);
            point2 = new Point(rect.Width - 12, rect.Height - 5);
            g.DrawLine(penDark, point1, point2);
            point1 = new Point(rect.Width - 11, border);
            point2 = new Point(rect.Width - 11, rect.Height - 5);
            g.DrawLine(penLight, point1, point2);
            // New pens and a new brush are made on every paint, so they are disposed here each
            // time.
            brushContent.Dispose();
            penBlack.Dispose();
            penDark.Dispose();
            penLight.Dispose();
        }
    }
}
