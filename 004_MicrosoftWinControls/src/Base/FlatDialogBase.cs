/*
 * Builds a borderless, rounded dialog form whose visible shape comes from window regions and a
 * fixed transparency color. BackColor and TransparencyKey are both pinned to the same color, so
 * only the painted shadow rings and the white content panel stay visible. CreateFace runs
 * InitializeComponent, clips the form and the content panel to rounded paths through
 * SetContentPanelRegion, and positions the close label with RefreshFace. Size changes repeat both
 * steps. Mouse handlers on the content panel let the user drag the whole form, and
 * OnPaintBackground draws the graded border when Radius is above zero.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;


namespace Microsoft.WinControls.Base {
    public partial class FlatDialogBase : Form
	{
		public FlatDialogBase()
		{
			CreateFace();
		}

        /// <summary>
        /// 构造用户界面数据
        /// </summary>
		private void CreateFace()
		{
			// This must run first, because every later step uses contentPanel or btnClose, which
			// are created here.
			this.InitializeComponent();

			this.FormBorderStyle = FormBorderStyle.None;
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            this.contentPanel.Font = new Font("宋体", 9);
			// The flag is set before the first region build so that OnSizeChanged rebuilds regions
			// from now on. Size changes raised inside InitializeComponent had skipped that work.
			this.m_isCreated = true;
            SetContentPanelRegion();
			RefreshFace();

			this.contentPanel.ResumeLayout(false);
		}

        #region 属性

        private bool m_isShowCloseButton = true;

        /// <summary>
        /// 是否显示关闭按钮
        /// </summary>
        public bool IsShowCloseButton {
            get { return m_isShowCloseButton; }
            set {
                // The label changes visibility at once, and RefreshFace reapplies the same flag on
                // every later layout pass.
                this.btnClose.Visible = value;
                this.m_isShowCloseButton = value;
            }
        }

        /// <summary>
        /// 窗体透明颜色
        /// </summary>
        [Browsable(false)]
        public new Color TransparencyKey {
            // Always the same color as BackColor, so every pixel painted in that color becomes
            // see-through. The setter ignores the value it is given.
            get { return Color.FromArgb(255, 120, 56, 119); } 
            set { base.TransparencyKey = Color.FromArgb(255, 120, 56, 119); }
        }

        /// <summary>
        /// 窗体背景色，一般不要修改
        /// </summary>
        [Browsable(false)]  // 禁止再设置计算器中显示
        public override Color BackColor {
            // The form background is painted in the transparency color, which leaves only the
            // border rings and the content panel visible. Any assigned value is ignored.
            get { return Color.FromArgb(255, 120, 56, 119); }
            set { base.BackColor = Color.FromArgb(255, 120, 56, 119); }
        }

        /// <summary>
        /// 窗体边框宽度
        /// </summary>
        public int BorderWidth {
            get { return this.m_borderWidth; }
            set { this.m_borderWidth = value; }
        }

        /// <summary>
        /// Controls both the number of shadow rings drawn in DrawBackground_Arc and the Padding
        /// reported by the property below.
        /// </summary>
        private int m_borderWidth = 10;

        /// <summary>
        /// 圆形弧度，角度值
        /// </summary>
        public int Radius {
            get { return this.m_radius; }
            set { this.m_radius = value; }
        }

        private int m_radius = 8;
        private Color m_borderColor = Color.FromArgb(150, 150, 150);
        private Color m_shadowColor = Color.LightGray;

        [Browsable(false)]
        public new Padding Padding {
            get { 
                // Padding always equals BorderWidth on every side, and the setter ignores its
                // value. An assignment of 15 therefore stores 10 with the default width. Changing
                // BorderWidth alone does not update base.Padding until Padding is set again.
                return new Padding(m_borderWidth);
            }
            set {
                base.Padding = new Padding(m_borderWidth);
            }
        }

        #endregion

        /// <summary>
		/// 刷新界面
		/// </summary>
        public void RefreshFace() {
			if (this.btnClose != null) {
                this.btnClose.Top = 2;
                if (this.m_radius > 0) {
                    // Example: a 416-pixel panel and a 40-pixel label give Left = 374 when corners
                    // are rounded, and 378 when Radius is 0.
                    this.btnClose.Left = this.contentPanel.Width - this.btnClose.Width - 2;
                }
                else {
                    this.btnClose.Left = this.contentPanel.Width - this.btnClose.Width + 2;
                }
                btnClose.Visible = this.IsShowCloseButton;
			}
		}

        /// <summary>
        /// 窗体激活
        /// </summary>
        /// <param name="e"></param>
		protected override void OnActivated(EventArgs e) {
			base.OnActivated(e);
            // The content panel starts hidden and is first shown here. The forced Refresh repaints
            // the border together with it.
            this.contentPanel.Visible = true;
            this.Refresh();
		}

        /// <summary>
        /// 奠定面板区域属性
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSizeChanged(EventArgs e) {
            base.OnSizeChanged(e);

            // This guard keeps region building out of size changes that happen before CreateFace
            // has finished.
            if (this.m_isCreated) {
                this.SetContentPanelRegion();
            }

            RefreshFace();
        }

        /// <summary>
        /// 绘制窗体内容（前景色）
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
        }

        /// <summary>
        /// 绘制背景及边框
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaintBackground(PaintEventArgs e) {
            base.OnPaintBackground(e);

            // With Radius 0, only the plain base background is painted and no border rings are
            // drawn.
            if (this.m_radius > 0) {
                DrawBackground_Arc(e);
                return;
            }

        }
        
        /// <summary>
        /// 窗体鼠标按下
        /// </summary>
        private Point m_initPoint;

        #region 拖动窗体相关事件

        private void contentPanel_MouseDown(object sender, MouseEventArgs e) {
            // The press position is stored in panel coordinates, and Point.Empty means no drag is
            // in progress. A press at exactly (0,0) therefore does not start a drag.
            this.m_initPoint  = new Point(e.X, e.Y);
        }

        private void contentPanel_MouseUp(object sender, MouseEventArgs e) {
            this.m_initPoint = Point.Empty;
        }

        private void contentPanel_MouseMove(object sender, MouseEventArgs e) {
            // Moving the form also moves the panel under the cursor, so each event measures the
            // offset from the stored press point again, and the form follows the mouse without the
            // stored point changing.
            if (this.m_initPoint != Point.Empty) {
                int moveX = e.X - this.m_initPoint.X;
                int moveX2 = e.Y - this.m_initPoint.Y;

                this.Top = this.Top + moveX2;
                this.Left = this.Left + moveX;
            }
        }
        #endregion

        private bool m_isCreated;

        #region 按钮控制


        private void contentPanel_sizeChanged(object sender, EventArgs e) {
            RefreshFace();

            // At design time the region is rebuilt here when the panel is resized.
            if (this.DesignMode) {
                this.SetContentPanelRegion();
            }
        }

        /// <summary>
        /// button定位问题
        /// </summary>
        private void btnClose_locationChanged(object sender, EventArgs e) {
            RefreshFace();
        }

        private void btnClose_click(object sender, EventArgs e) {
            // For a form shown with ShowDialog, setting DialogResult ends the dialog.
            this.DialogResult = DialogResult.Cancel;
        }
      
        #endregion

        #region 画图相关方法

        /// <summary>
        /// 设置区域属性
        /// </summary>
        private void SetContentPanelRegion() {
            {
                // The extra pixel in each direction keeps the rounded path's right and bottom
                // edges inside the clip.
                Rectangle r = new Rectangle(0, 0, this.Width + 1, this.Height + 1);
                this.Region = new Region(Microsoft.WinControls.Common.BorderTool.GetArcBorderPath(r, m_radius));
            }

            {
                // Example: a 446x641 form with a BorderWidth of 10 clips the panel to a 427x622
                // rounded rectangle at the panel's own origin.
                Rectangle r = new Rectangle(0, 0, this.Width - this.Padding.Left  - this.Padding.Right + 1, this.Height - this.Padding.Top - this.Padding.Bottom + 1);

                this.contentPanel.Region = new Region(Microsoft.WinControls.Common.BorderTool.GetArcBorderPath(r, m_radius));
            }
        }

        private void DrawBackground_Arc(PaintEventArgs e) {
            Graphics g = e.Graphics;
            Rectangle r = e.ClipRectangle;

            #region 绘制背景区，并加修饰

            int w = m_borderWidth;
            int x = 0;
            int y = 0;
            int right = this.Width - 1;
            int bottom = this.Height - 1;
            // Example: with Width 446, Height 641 and w = 10, r2 = (9, 9, 429, 624). It is filled
            // with m_borderColor beneath the rings.
            Rectangle r2 = new Rectangle(x + w - 1, y + w - 1, right - 2 * w + 4, (bottom) - 2 * w + 4);
            GraphicsPath path = Microsoft.WinControls.Common.BorderTool.GetArcBorderPath(r2, m_radius);

            Color bkColor = m_borderColor;
            SolidBrush brush = new SolidBrush(bkColor);
            g.FillPath(brush, path);
            brush.Dispose();
            path.Dispose();

            Color borderColor = Color.FromArgb(50, 50, 50);
            float[] dashValues = { 1, 1 };
            // Draws one dotted rounded ring per border pixel, starting at the outside edge and
            // moving inward by one pixel each time.
            for (int i = 0; i < w; i++) {
                Rectangle r0 = new Rectangle(x + i + 1, y + i + 1, right - 2 * i - 1, bottom - 2 * i - 1);
                GraphicsPath path0 = Microsoft.WinControls.Common.BorderTool.GetArcBorderPath(r0, m_radius);

                // The shade moves from near-white outside to borderColor inside. With w = 10, ring
                // 0 uses 0.1^1.5 ≈ 0.0316, which gives 255 - (int)(205 × 0.0316) = 249. The last
                // ring uses 1 unchanged, which gives 50.
                double set = ((double)(i + 1)) / w;
                if (i < w - 1) {
                    set = Math.Pow(set, 1.5);
                }

                int colorR = 255 - (int)((255 - borderColor.R) * set);
                int colorG = 255 - (int)((255 - borderColor.G) * set);
                int colorB = 255 - (int)((255 - borderColor.B) * set);
                Color pathColor = Color.FromArgb(colorR, colorG, colorB);

                int zongColor = borderColor.R + borderColor.G + borderColor.B;
                if ((borderColor.R == 255 && borderColor.G == 255 && borderColor.B == 255) || zongColor > 255 * 3 - 30) {
                    borderColor = this.BackColor;
                }

                Pen pen = new Pen(pathColor);
                pen.DashPattern = dashValues;
                g.DrawPath(pen, path0);
                pen.Dispose();
                path0.Dispose();
            }

            #endregion
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
