/*
 * Draws a circular percentage gauge by hand. OnPaint fits a ring into the largest square of the
 * client area, strokes a grey full circle, lays a coloured arc over it for the value and centres
 * the number. Both property setters store the new value and call Invalidate, so any change
 * repaints the control.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MelneBex.UserControl
{
    /// <summary>
    /// 电量环: the state-of-charge gauge. A grey ring with an arc in ValueColor from the top,
    /// clockwise, over Value percent of the ring, and "Value%" in the middle. Value is kept in
    /// 0..100; a value outside is clamped.
    /// </summary>
    public class UCProcessEllipse : System.Windows.Forms.UserControl
    {
        private int value;
        private Color valueColor = Color.FromArgb(88, 202, 118);

        public UCProcessEllipse()
        {
            // UserPaint with double buffering avoids flicker, and ResizeRedraw repaints on every
            // size change, since every measure depends on the size.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            this.Size = new Size(150, 150);
        }

        public int Value
        {
            get { return this.value; }
            set
            {
                // Example: 150 becomes 100 and -5 becomes 0.
                this.value = Math.Max(0, Math.Min(100, value));
                this.Invalidate();
            }
        }

        public Color ValueColor
        {
            get { return this.valueColor; }
            set
            {
                this.valueColor = value;
                this.Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int side = Math.Min(this.ClientSize.Width, this.ClientSize.Height);
            if (side < 4)
            {
                return;
            }
            // For a 150-pixel side the pen is 15 wide and the ring rectangle is inset 7.5 on each
            // side to 135 by 135, so the outer edge of the stroke touches the square.
            float ringWidth = Math.Max(2F, side / 10F);
            RectangleF ring = new RectangleF(
                (this.ClientSize.Width - side) / 2F + ringWidth / 2F,
                (this.ClientSize.Height - side) / 2F + ringWidth / 2F,
                side - ringWidth,
                side - ringWidth);

            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            using (Pen back = new Pen(Color.FromArgb(228, 231, 237), ringWidth))
            {
                e.Graphics.DrawEllipse(back, ring);
            }
            if (this.value > 0)
            {
                using (Pen front = new Pen(this.valueColor, ringWidth))
                {
                    // -90 degrees is the top; a Value of 25 sweeps 90 degrees clockwise to the
                    // right-hand side.
                    e.Graphics.DrawArc(front, ring, -90F, 360F * this.value / 100F);
                }
            }
            using (Font font = new Font(this.Font.FontFamily, Math.Max(6F, side / 6F), FontStyle.Bold, GraphicsUnit.Pixel))
            {
                TextRenderer.DrawText(e.Graphics, this.value.ToString() + "%", font, this.ClientRectangle, this.valueColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
            }
        }
    }
}
