/*
 * A single tab button that TabHeaderControl hosts. A docked Label covers the whole bar, and the
 * label's Paint handler draws everything itself: the fill, rounded ends for the first and last
 * tab, the border lines, an optional corner mark and centred text. TabHeaderControl sets
 * TabHeaderControl, Data, IsFirst, IsEnd and the colours. SetStatus switches between normal and
 * selected colours, and the paint code then reads Status to choose which colours to draw with.
 * TabHeaderControl must be set before the first paint, because painting reads its ItemPainting and
 * MarkData.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WinControls.Common;

namespace Microsoft.WinControls.Default.TabHeader
{
    /// <summary>
    /// Hidden from the designer's property grid; bars are only created in code by the owning header
    /// control.
    /// </summary>
    [Browsable(false)]
    public class TabHeaderBar : UserControl
    {
        #region 初始化
        public TabHeaderBar()
        {
            InitializeComponent();
        }
        #endregion
        #region 初始化
        private Color m_itemForeColor = Color.White;
        private Color m_itemBackColor = Color.FromArgb(108, 139, 211);
        private Color m_selectedForeColor = Color.White;
        private Color m_selectedBackColor = Color.FromArgb(108, 139, 211);
        private string m_markTip = "";
        #endregion
        #region 系统属性
        public TabHeaderControl TabHeaderControl { get; set; }
        /// <summary>
        /// Hides Control.Text so the caption is read from and written to the inner label, which is
        /// the surface the paint handler draws on.
        /// </summary>
        public new string Text
        {
            get { return this.lblText.Text; }
            set { this.lblText.Text = value; }
        }
        /// <summary>
        /// Status is the selected flag. It is written through SetStatus, and the paint code reads
        /// it to choose between selected and normal colours.
        /// </summary>
        public bool Status
        {
            get { return m_status; }
            set { m_status = value; }
        }
        private bool m_status;
        public TabHeaderData Data
        {
            get { return m_data; }
            set { m_data = value; }
        }
        private TabHeaderData m_data;
        /// <summary>
        /// The owning control sets IsFirst on its first bar and IsEnd on its last one; each flag
        /// changes the corner shape and border insets when painting.
        /// </summary>
        public bool IsFirst
        {
            get { return m_isFirst; }
            set { m_isFirst = value; }
        }
        private bool m_isFirst = false;
        public bool IsEnd
        {
            get { return m_isEnd; }
            set { m_isEnd = value; }
        }
        private bool m_isEnd = false;
        /// <summary>
        /// The setter also pushes the colour to the label at once, so unselected text takes it
        /// without waiting for SetStatus.
        /// </summary>
        public Color ItemForeColor {
            get {
                return this.m_itemForeColor;
            }
            set {
                this.m_itemForeColor = value;
                this.lblText.ForeColor = value;
            }
        }
        /// <summary>
        /// Writing this also sets the bar's BackColor. The paint code fills unselected bars with
        /// BackColor, not with this stored value.
        /// </summary>
        public Color ItemBackColor {
            get {
                return this.m_itemBackColor;
            }
            set {
                this.m_itemBackColor = value;
                this.BackColor = value;
            }
        }
        /// <summary>
        /// The selected colours are only stored here; they take effect through SetStatus and the
        /// paint handler.
        /// </summary>
        public Color SelectedForeColor {
            get {
                return this.m_selectedForeColor;
            }
            set {
                this.m_selectedForeColor = value;
            }
        }
        public Color SelectedBackColor {
            get {
                return this.m_selectedBackColor;
            }
            set {
                this.m_selectedBackColor = value;
            }
        }

        public string MarkTip {
            get { return this.m_markTip; }
            set { this.m_markTip = value; }
        }

        #endregion
        #region 系統事件
        #region 触发事件
        private void lblText_MouseEnter(object sender, EventArgs e) {

        }

        private void lblText_MouseLeave(object sender, EventArgs e) {
        }

        /// <summary>
        /// The label fills the bar, so clicks arrive here; they are handed to UIAssistor.CallEvent
        /// with this bar as sender and the name "EventClick".
        /// </summary>
        private void lblText_click(object sender, EventArgs e) {
            UIAssistor.CallEvent(this, e, "EventClick", null);
        }

        /// <summary>
        /// Sizes come from the bar's Bounds while fills use the clip rectangle. Each paint
        /// allocates new brushes, a pen and a StringFormat.
        /// </summary>
        private void lblText_Paint(object sender, PaintEventArgs e) {
            Graphics g = e.Graphics;
            int width = this.Bounds.Width;
            int height = this.Bounds.Height;

            Color itemColor = this.Status ? this.SelectedBackColor : this.BackColor;
            SolidBrush itemSb = new SolidBrush(itemColor);
            g.FillRectangle(itemSb, e.ClipRectangle);

            // For end tabs, the rectangle is first cleared to the parent's colour and then given
            // an arc border of radius 8. This makes the outer corners look rounded against the
            // parent.
            if (this.IsEnd || this.IsFirst) {
                g.FillRectangle(new SolidBrush(this.Parent.BackColor), e.ClipRectangle);
                if (((Boolean)Status)) {
                    System.Drawing.Drawing2D.GraphicsPath m_GraphPath = Microsoft.WinControls.Common.BorderTool.GetArcBorderPath(e.ClipRectangle, 8);
                    g.FillPath(new SolidBrush(this.SelectedBackColor), m_GraphPath);
                    Microsoft.WinControls.Common.BorderTool.DrawArcBorder(e.Graphics, e.ClipRectangle, this.SelectedBackColor, 8, 1);

                } else {
                    Microsoft.WinControls.Common.BorderTool.DrawArcBorder(g, e.ClipRectangle, this.SelectedBackColor, 8, 1);
                }

                // The body is then refilled over the flat side so only one side stays rounded. For
                // example, at width 130 the first tab fills x 4–129 and the last tab fills x
                // 0–121.
                if (IsFirst) {
                    g.FillRectangle(itemSb, 4, 0, width - 4, height);
                } else {
                    g.FillRectangle(itemSb, 0, 0, width - 8, height);
                }
            }
            Pen borderPen = new Pen(this.SelectedBackColor);

            // The top and bottom lines follow the same insets: they start at x 4 on the first tab
            // and stop 8 px early on the last. The left divider is skipped on the first tab, where
            // the arc already draws that edge.
            int lineX = 0;
            int lineY = 0;
            int lineR = width - 1;
            int lineB = height - 1;
            if (this.IsFirst) {
                lineX = 4;
            }
            if (this.IsEnd) {
                lineR = lineR - 8;
            }
            g.DrawLine(borderPen, lineX, lineY, lineR, lineY);
            g.DrawLine(borderPen, lineX, lineB, lineR, lineB);
            if (!this.IsFirst) {
                g.DrawLine(borderPen, lineX, lineY, lineX, lineB);
            }

            // The shared ItemPainting callback runs on every repaint of every bar, with the
            // control's MarkData. It runs before the mark is drawn, so it can set MarkTip or
            // change the mark settings first.
            if (this.TabHeaderControl.ItemPainting != null) {
                this.TabHeaderControl.ItemPainting(this, this.TabHeaderControl.MarkData);
            }
            if (!string.IsNullOrEmpty(this.MarkTip)) {
                this.DrawMark(g, e, itemColor);
            }
            SolidBrush sb = new SolidBrush(this.Status ? this.SelectedForeColor : this.ItemForeColor);
            StringFormat format = new StringFormat();
            SizeF size = g.MeasureString(this.Text, this.Font);
            // Text is centred on the bar's measured size and nudged down 1 px. For example, a bar
            // 130 wide with text 40 wide puts the text at x 45.
            lineX = (int)(this.Width - size.Width) / 2;
            lineY = (int)(this.Height - size.Height) / 2 + 1;
            g.DrawString(this.lblText.Text, this.Font, sb, lineX, lineY);
        }

        /// <summary>
        /// The mark is an IndentX × IndentY triangle in the top-right corner of the clip area. With
        /// a clip width of 130 and the default 30 × 30 size, it starts at x 100. Its text is placed
        /// at the configured offsets from that corner.
        /// </summary>
        private void DrawMark(Graphics _g, PaintEventArgs e, Color _bgColor) {
            TabHeaderControl bar = this.TabHeaderControl;
            TabHeaderMarkData markData = bar.MarkData;
            int lineX = e.ClipRectangle.Width - markData.IndentX;
            int lineY = e.ClipRectangle.Top;
            Rectangle markRect = new Rectangle(lineX, lineY, markData.IndentX, markData.IndentY);

            ArcArgsData args = new ArcArgsData();
            args.Shape = "triangle";
            // On the last tab the mark's top-right corner is rounded by 8 to match the tab's own
            // rounded end.
            if (this.IsEnd) {
                args.RightTop = 8;
            }
            BorderTool.FillArcArea(_g, markRect, markData.BackColor, _bgColor, args, true);
            BorderTool.DrawArcBorder(_g, markRect, markData.BackColor, args, true);
            _g.DrawString(this.MarkTip, markData.Font, new SolidBrush(markData.ForeColor), new PointF(lineX + markData.TextOffsetX, lineY + markData.TextOffsetY));

        }
        #endregion
        #region 内部函数
        /// <summary>
        /// 设置当前Tab状态,供前部和后端使用
        /// </summary>
        public void SetStatus(bool _isClick) {
            // Sets the label's text colour and the bar's back colour for the new state, stores the
            // flag, and then calls Refresh, which repaints at once rather than waiting for the
            // next paint message.
            if (!_isClick) {
                this.lblText.ForeColor = this.ItemForeColor;
                this.BackColor = this.ItemBackColor;
            } else {
                this.lblText.ForeColor = this.SelectedForeColor;
                this.BackColor = this.SelectedBackColor;
            }
            this.m_status = _isClick;
            this.Refresh();
        }

        #endregion
        #endregion

        #region 组件设计器

        private System.ComponentModel.IContainer components = null;

        #region 系统属性
        private System.Windows.Forms.Label lblText;
        #endregion
        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.lblText = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblText
            // 
            this.lblText.BackColor = System.Drawing.Color.Transparent;
            this.lblText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblText.Location = new System.Drawing.Point(0, 0);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(282, 21);
            this.lblText.TabIndex = 0;
            this.lblText.Text = "tabName";
            this.lblText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblText.Click += new System.EventHandler(this.lblText_click);
            this.lblText.Paint += new System.Windows.Forms.PaintEventHandler(this.lblText_Paint);
            this.lblText.MouseEnter += new System.EventHandler(this.lblText_MouseEnter);
            this.lblText.MouseLeave += new System.EventHandler(this.lblText_MouseLeave);
            // 
            // TabHeaderBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblText);
            this.Name = "TabHeaderBar";
            this.Size = new System.Drawing.Size(282, 21);
            this.MouseLeave += new System.EventHandler(this.lblText_MouseLeave);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
