/*
 * Shows a zoomed piece of a bitmap in a borderless form: the caller sets BplBitmap, BplDimension
 * and BplPercentage, and each BplPosition set repaints that area.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SoldeVex.CaltaZo
{
    public partial class BplDlgMagnifier : Form
    {
        public BplDlgMagnifier()
        {
            InitializeComponent();
        }

        private void BplDlgMagnifier_Load(object sender, EventArgs e)
        {

        }

        private void BplDlgMagnifier_Paint(object sender, PaintEventArgs e)
        {
            // Any exception ends the paint silently and skips the border too, e.g. division by
            // zero if BplDimension was never set.
            try
            {
                if (m_bitmap != null)
                {
                    int x = m_position.X;
                    int y = m_position.Y;

                    // Maps the plan position to bitmap pixels, e.g. bitmap 1000 wide, plan 500, x
                    // 100 gives xp 200.
                    int xp = m_bitmap.Width  * x / m_bplDimension.Width;
                    int yp = m_bitmap.Height * y / m_bplDimension.Height;

                    // Half the source window; BplPercentage 37 gives m_delta 0.1, so 270 wide
                    // gives dx 13.
                    int dx = (int)(m_delta * this.ClientRectangle.Width / 2);
                    int dy = (int)(m_delta * this.ClientRectangle.Height / 2);

                    // Near the top or left edge the window starts at 0 and is no longer centred on
                    // the point.
                    int xi = System.Math.Max(0, xp - dx);
                    int yi = System.Math.Max(0, yp - dy);

                    e.Graphics.DrawImage(m_bitmap, this.ClientRectangle,
                                         new Rectangle(xi, yi, 2 * dx, 2 * dy), GraphicsUnit.Pixel);
                }

                // Draws a frame over the image with light top and left edges and dark bottom and
                // right edges.
                e.Graphics.DrawLine(Pens.White, 0, 0, 0, this.Height);
                e.Graphics.DrawLine(Pens.White, 0, 0, this.Width, 0);
                e.Graphics.DrawRectangle(Pens.Black, 1, 1, this.Width - 3, this.Height - 3);
                e.Graphics.DrawLine(Pens.DarkGray, this.Width - 1, 1, this.Width - 1, this.Height - 1);
                e.Graphics.DrawLine(Pens.DarkGray, 1, this.Height - 1, this.Width - 1, this.Height - 1);
              
            }
            catch
            {
            }
        }
    }
}
