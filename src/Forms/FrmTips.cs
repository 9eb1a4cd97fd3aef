using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelneBex.Forms
{
    /// <summary>
    /// 提示框: a small borderless window over its owner that closes by itself. The text is in the
    /// label lblMsg. A newer tip closes the one shown before it, so at most one is open. A call
    /// from a thread other than the owner's is posted to the owner's thread and returns at once,
    /// so the tip always belongs to the UI thread and a worker never waits on it.
    /// </summary>
    public class FrmTips : Form
    {
        private const int MaxTextWidth = 480;

        private static FrmTips lastTip;

        private Label lblMsg;
        private Label lblClose;
        private System.Windows.Forms.Timer closeTimer;

        private FrmTips(string text, int autoCloseMs, bool showCloseButton, TipsSizeMode sizeMode, Size? size, TipsState state)
        {
            float fontSize = sizeMode == TipsSizeMode.Large ? 12F : (sizeMode == TipsSizeMode.Medium ? 10.5F : 9F);
            Font font = new Font(SystemFonts.DefaultFont.FontFamily, fontSize);

            this.Name = "FrmTips";
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.BackColor = GetStateColor(state);
            this.ForeColor = Color.White;
            this.Font = font;

            this.lblMsg = new Label();
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Dock = DockStyle.Fill;
            this.lblMsg.TextAlign = ContentAlignment.MiddleCenter;
            this.lblMsg.Text = text;
            this.Controls.Add(this.lblMsg);

            int closeWidth = 0;
            if (showCloseButton)
            {
                closeWidth = 24;
                this.lblClose = new Label();
                this.lblClose.Name = "lblClose";
                this.lblClose.Dock = DockStyle.Right;
                this.lblClose.Width = closeWidth;
                this.lblClose.TextAlign = ContentAlignment.MiddleCenter;
                this.lblClose.Text = "×";
                this.lblClose.Cursor = Cursors.Hand;
                this.lblClose.Click += (sender, e) => this.Close();
                this.Controls.Add(this.lblClose);
            }

            if (size.HasValue)
            {
                this.ClientSize = size.Value;
            }
            else
            {
                Size textSize = TextRenderer.MeasureText(text ?? "", font, new Size(MaxTextWidth, 0), TextFormatFlags.WordBreak);
                this.ClientSize = new Size(Math.Max(160, textSize.Width + 32) + closeWidth, textSize.Height + 20);
            }

            if (autoCloseMs > 0)
            {
                this.closeTimer = new System.Windows.Forms.Timer();
                this.closeTimer.Interval = autoCloseMs;
                this.closeTimer.Tick += (sender, e) => this.Close();
            }
        }

        /// <summary>
        /// The tip does not take the focus from the control the user is typing in.
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (this.closeTimer != null)
            {
                this.closeTimer.Start();
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (this.closeTimer != null)
            {
                this.closeTimer.Dispose();
            }
            if (lastTip == this)
            {
                lastTip = null;
            }
            base.OnFormClosed(e);
        }

        public static void ShowTipsError(Form owner, string text)
        {
            ShowTips(owner, text, 3000, false, ContentAlignment.MiddleCenter, null, TipsSizeMode.Medium, null, TipsState.Error);
        }

        public static void ShowTipsSuccess(Form owner, string text)
        {
            ShowTips(owner, text, 3000, false, ContentAlignment.MiddleCenter, null, TipsSizeMode.Medium, null, TipsState.Success);
        }

        public static void ShowTipsWarning(Form owner, string text)
        {
            ShowTips(owner, text, 3000, false, ContentAlignment.MiddleCenter, null, TipsSizeMode.Medium, null, TipsState.Warning);
        }

        /// <summary>
        /// Shows text in a tip. The tip's alignment point (its top-left corner for TopLeft, its
        /// middle for MiddleCenter ...) is put at point, in screen coordinates; without a point
        /// the tip sits at the middle of the owner. autoCloseMs of 0 or less leaves it open until
        /// the close button is clicked. size, when given, replaces the size measured from the text.
        /// </summary>
        public static void ShowTips(Form owner, string text, int autoCloseMs = 3000, bool showCloseButton = false, ContentAlignment alignment = ContentAlignment.MiddleCenter, Point? point = null, TipsSizeMode sizeMode = TipsSizeMode.Small, Size? size = null, TipsState state = TipsState.Default)
        {
            if (owner != null && owner.InvokeRequired)
            {
                owner.BeginInvoke(new Action(() => ShowTips(owner, text, autoCloseMs, showCloseButton, alignment, point, sizeMode, size, state)));
                return;
            }

            if (lastTip != null && !lastTip.IsDisposed)
            {
                lastTip.Close();
            }

            FrmTips tip = new FrmTips(text, autoCloseMs, showCloseButton, sizeMode, size, state);
            Point anchor;
            if (point.HasValue)
            {
                anchor = point.Value;
            }
            else if (owner != null && owner.WindowState != FormWindowState.Minimized)
            {
                anchor = new Point(owner.Left + owner.Width / 2, owner.Top + owner.Height / 2);
            }
            else
            {
                Rectangle area = Screen.PrimaryScreen.WorkingArea;
                anchor = new Point(area.Left + area.Width / 2, area.Top + area.Height / 2);
            }
            tip.Location = GetLocation(anchor, alignment, tip.Size);
            lastTip = tip;
            if (owner != null)
            {
                tip.Show(owner);
            }
            else
            {
                tip.Show();
            }
        }

        private static Point GetLocation(Point anchor, ContentAlignment alignment, Size size)
        {
            int x = anchor.X;
            int y = anchor.Y;
            if ((alignment & (ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter)) != 0)
            {
                x -= size.Width / 2;
            }
            else if ((alignment & (ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight)) != 0)
            {
                x -= size.Width;
            }
            if ((alignment & (ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight)) != 0)
            {
                y -= size.Height / 2;
            }
            else if ((alignment & (ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight)) != 0)
            {
                y -= size.Height;
            }
            return new Point(x, y);
        }

        private static Color GetStateColor(TipsState state)
        {
            switch (state)
            {
                case TipsState.Success:
                    return Color.FromArgb(88, 202, 118);
                case TipsState.Warning:
                    return Color.FromArgb(252, 183, 75);
                case TipsState.Error:
                    return Color.FromArgb(250, 114, 136);
                default:
                    return Color.FromArgb(80, 80, 80);
            }
        }
    }
}
