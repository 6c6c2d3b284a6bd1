/*
 * Draws a clickable title label that can show a bottom split line and a collapse arrow, and flips
 * a collapsed flag on each click. Painting goes through OnPaint into Draw, which builds the whole
 * picture on an off-screen bitmap and copies it to the screen in one step. GetLocation places the
 * text from TextAlign plus OffsetX/OffsetY, and GetCollapseIcon chooses the arrow from
 * CollapseIcon and IsCollapsed. The caller learns about a toggle through the AfterStatusChanged
 * delegate, which receives ParentObject rather than the label.
 */
using Microsoft.WinControls.Common;

using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Microsoft.WinControls.Base {
    public class CollapseLabel : SysLabel {
        public CollapseLabel() {
            // Turns on double buffering and a full repaint on every resize, so the bitmap composed
            // in Draw is shown without flicker and a right-side collapse icon is redrawn at its
            // new x when the width changes.
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        private BlockTitleIconType m_titleIcon;
        private int m_offsetX;
        private int m_offsetY;
        private CollapseIconType m_collapseIcon;
        private CollapseIconPosition m_collapseIconPosition;
        /// <summary>
        /// The default of -5 moves the collapse icon 5 pixels left of the position Draw computes
        /// for it.
        /// </summary>
        private int m_collapseIconOffseX = -5;
        private int m_collapseIconOffseY;
        private bool m_isCollapsed;
        private bool m_isShowSplitLine;
        private Color m_splitLineColor = Color.FromArgb(230, 230, 230);
        private object m_parentObject;
        /// <summary>
        /// Invoked by OnClick with ParentObject as the sender, so handlers identify their owner
        /// through ParentObject and not through the label itself.
        /// </summary>
        public EventHandler AfterStatusChanged;

        public BlockTitleIconType TitleIcon {
            get { return m_titleIcon; }
            set { m_titleIcon = value; }
        }

        public int OffsetX {
            get { return m_offsetX; }
            set { m_offsetX = value; }
        }

        public int OffsetY {
            get { return m_offsetY; }
            set { m_offsetY = value; }
        }

        public bool IsShowSplitLine {
            get { return m_isShowSplitLine; }
            set { m_isShowSplitLine = value; }
        }

        public Color SplitLineColor {
            get { return m_splitLineColor; }
            set { m_splitLineColor = value; }
        }

        public CollapseIconType CollapseIcon {
            get { return m_collapseIcon; }
            set { m_collapseIcon = value; }
        }

        public CollapseIconPosition CollapseIconPosition {
            get { return m_collapseIconPosition; }
            set { m_collapseIconPosition = value; }
        }

        public int CollapseIconOffsetX {
            get { return m_collapseIconOffseX; }
            set { m_collapseIconOffseX = value; }
        }

        public int CollapseIconOffsetY {
            get { return m_collapseIconOffseY; }
            set { m_collapseIconOffseY = value; }
        }

        public bool IsCollapsed {
            get { return m_isCollapsed; }
            set { m_isCollapsed = value; }
        }

        public object ParentObject {
            get { return m_parentObject; }
            set { m_parentObject = value; }
        }

        protected override void OnClick(EventArgs e) {
            base.OnClick(e);

            // The flag flips on every click, even when CollapseIcon is None; only the notification
            // below depends on the icon type.
            this.IsCollapsed = !this.IsCollapsed;

            if (this.CollapseIcon != CollapseIconType.None) {
                if (AfterStatusChanged != null) {
                    AfterStatusChanged(this.ParentObject, e);
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);

            this.Draw(e);
        }

        #region 下面利用Bitmap绘制，当Label背景为透明时可以提高性能

        /// <summary>
        /// Background, split line, text and collapse icon are all drawn onto a bitmap the size of
        /// the control, and that bitmap is copied to the real paint Graphics in one DrawImage call.
        /// The local Graphics and bitmap are disposed only after that copy.
        /// </summary>
        private void Draw(PaintEventArgs _esrc) {
            Bitmap bitmap = new Bitmap(Width, Height);
            Graphics graphics = Graphics.FromImage(bitmap);
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            PaintEventArgs e = new PaintEventArgs(graphics, new Rectangle(0, 0, Width, Height));

            // The base background is painted into the bitmap's Graphics instead of the screen, so
            // it ends up in the same image as the text and icons drawn after it.
            base.OnPaintBackground(e);

            //画分割线
            if (this.IsShowSplitLine) {
                Pen pen = new Pen(this.SplitLineColor);
                // The line uses the last pixel row (Height - 1) across the full width, so it sits
                // on the label's bottom edge.
                graphics.DrawLine(pen, 0, this.Height - 1, this.Width, this.Height - 1);
                pen.Dispose();
            }

            Bitmap titleIcon = this.GetTitleIcon();
            Point p = this.GetLocation(graphics, titleIcon);
            SizeF size = graphics.MeasureString(this.Text, this.Font);
            int iconX; // 图标X/Y坐标
            int iconY;
            if (titleIcon != null) {
                iconX = p.X;
                // The cast comes before the division, so the offset is truncated twice. For
                // example, a text height of 17.5 and an icon height of 16 give (int)1.5 = 1, then
                // 1 / 2 = 0.
                iconY = p.Y + (int)(size.Height-titleIcon.Height)/2;    // 图标和文字垂直居中
                graphics.DrawImage(titleIcon, iconX, iconY);
            }

            // 使用图标之后，文字区域向后让一个图标的宽度
            int textX = titleIcon != null ? p.X + titleIcon.Width : p.X;    
            SolidBrush brush = new SolidBrush(this.ForeColor);    // 文字绘制画刷
            graphics.DrawString(this.Text, this.Font, brush, textX, p.Y);
            brush.Dispose();
            if (titleIcon != null) {
                titleIcon.Dispose();
            }

            Bitmap collapseIcon = GetCollapseIcon();
            if (collapseIcon != null)
            {
                // Example: with Width 200 and a 16-pixel icon on the right, x = 200 - 16 - 2 =
                // 182, and the default CollapseIconOffsetX of -5 draws it at 177. On the left
                // side, x = 2, and with the same offset it lands at -3.
                int collapseIconX = this.CollapseIconPosition == CollapseIconPosition.Right ?  this.Width - collapseIcon.Width - 2 : 2;
                int collapseIconY = p.Y + (int)(size.Height - collapseIcon.Height) / 2; // 折叠图标和文字垂直居中

                graphics.DrawImage(collapseIcon, collapseIconX + CollapseIconOffsetX, collapseIconY + CollapseIconOffsetY);
                collapseIcon.Dispose();
            }

            _esrc.Graphics.DrawImage(bitmap, 0, 0);
            graphics.Dispose();
            bitmap.Dispose();
        }

        private Point GetLocation(Graphics _g, Image _img) {
            // ContentAlignment names such as "MiddleCenter" contain no spaces, so the split gives
            // a single element. First() and Last() therefore return the same lower-cased name, and
            // both the horizontal test ("left"/"center") and the vertical test ("top"/"middle")
            // search the whole name.
            string[] strArray = this.TextAlign.ToString().ToLower().Split(new char[] { ' ' });

            SizeF size = _g.MeasureString(this.Text, this.Font);
            int x = 0;
            int iconWidth = (_img == null) ? 0 : _img.Width;
            if (strArray.First().IndexOf("left") >= 0) {
                x = this.OffsetX;
            }
            else if (strArray.First().IndexOf("center") >= 0) {
                // Example: Width 200, measured text width 80.6 and no icon give (int)119.4 = 119,
                // then 119 / 2 = 59, plus OffsetX.
                x = (int)(this.Width - size.Width - iconWidth) / 2 + this.OffsetX;
            }
            else {
                x = (int)(this.Width - size.Width - iconWidth) + this.OffsetX;
            }

            // Any x that is negative or beyond the right edge falls back to 0, which discards
            // OffsetX as well.
            if ((x < 0) || (x > this.Width)) {
                x = 0;
            }

            int y = 0;
            if (strArray.Last().IndexOf("top") >= 0) {
                y = this.OffsetY;
            }
            else if (strArray.Last().IndexOf("middle") >= 0) {
                y = (int)(this.Height - size.Height) / 2 + this.OffsetY;
            }
            else {
                y = (int)(this.Height - size.Height) + this.OffsetY;
            }

            // Only a negative y is clamped to 0. A y below the bottom edge is left as it is.
            if (y < 0) {
                y = 0;
            }

            return new Point(x, y);
        }

        private Bitmap GetTitleIcon() {
            Bitmap result = null;

            return result;
        }

        private Bitmap GetCollapseIcon() {
            Bitmap icon = null;

            // CharArrow and DefaultArrow pick the same pair of images: the left arrow when
            // collapsed and the down arrow when expanded. Any other value, including None, returns
            // null, and Draw then skips the icon.
            switch (this.CollapseIcon) {
                case CollapseIconType.CharArrow:
                icon = (this.IsCollapsed ? Microsoft.WinControls.Properties.Resources.arrow_s1_left : Microsoft.WinControls.Properties.Resources.arrow_s1_down);
                    break;

                case CollapseIconType.DefaultArrow:
                    icon = (this.IsCollapsed ? Microsoft.WinControls.Properties.Resources.arrow_s1_left : Microsoft.WinControls.Properties.Resources.arrow_s1_down);
                    break;
            }

            if (icon == null) {
                return null;
            }

            return GraphicsTool.GetTransparentBackgroundImage(icon);
            
        }

        #endregion
    }
}
