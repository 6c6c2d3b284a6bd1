/*
 * A numeric spinner built as a user control: it paints its own subtract and add zones at the left
 * and right edges, and places a hosted numeric box inside an inner panel between them. A left
 * click in an edge zone computes Value minus or plus Increment and rejects any step that would
 * leave the Minimum to Maximum range. Around the write it raises ContentMouseDown,
 * BeforeValueChanged and AfterValueChanged. The range and step properties are forwarded to
 * NumericBox, which holds the real value. Painting is incremental: a full redraw happens only on
 * first paint, after Refresh(true), in design mode, or when the Owner's "Checked" value changes;
 * otherwise only a zone whose hover state changed is repainted.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.Common;
using Microsoft.WinControls.Base;
using Microsoft.WinControls.Common;

namespace Microsoft.WinControls.Default.Numeric
{
    public partial class NumericUpDownUC : UserControl
    {
        private Color m_borderColor = Color.FromArgb(204, 204, 204);
        private int m_borderRadius = 8;
        /// <summary>
        /// None hides the + and – glyphs and makes RefreshFace use a fixed 8 px side offset; Circle
        /// also paints a round background behind each glyph.
        /// </summary>
        private NumeriButtonStyle m_buttonStyle = NumeriButtonStyle.Default;
        private Color m_buttonBackColor = Color.Transparent;
        private Color m_buttonBackOverColor = Color.Transparent;
        /// <summary>
        /// Raw stored width; the ButtonWidth getter raises anything below 16 to 16, so this field
        /// may hold a smaller number than the one actually used.
        /// </summary>
        private int m_buttonWidth = 35;

        /// <summary>
        /// Defaults to true, so by default OnPaintBackground skips the rectangular button fills and
        /// only the glyphs and circles react to hover.
        /// </summary>
        private bool m_isIgnoreButtonOver = true;
        private bool m_isSelectTextWhenEnter = true;

        private Color m_charButtonBorderColor = Color.SkyBlue;
        private Color m_charButtonBorderOverColor = Color.Orange;
        private Color m_charButtonForeColor = Color.FromArgb(120, 120, 120);
        private Color m_charButtonOverForeColor = Color.FromArgb(51, 51, 51);
        private Color m_charButtonBackColor = Color.FromArgb(232, 239, 255);
        private Color m_charButtonBackOverColor = Color.FromArgb(212, 219, 235);
        private int m_charButtonTextPixel = 16;
        private int m_charButtonSubOffsetX = 0;
        private int m_charButtonsSubOffsetY = 0;
        private int m_charButtonAddOffsetX = 0;
        private int m_charButtonAddOffsetY = 0;
        /// <summary>
        /// Radius of the Circle-style background; with the default 13 each circle is 26 px across,
        /// centred in its button zone.
        /// </summary>
        private int m_charButtonRadius = 13;

        private Color m_numericBoxForeColor = Color.FromArgb(108, 139, 211);
        private Color m_numericBoxBackColor = Color.White;

        /// <summary>
        /// Current hover flags, set in OnMouseEnter and cleared in OnMouseLeave; at most one of the
        /// pair is true.
        /// </summary>
        private bool m_addIsFocused = false;
        private bool m_subIsFocused = false;
        /// <summary>
        /// Hover state as of the last paint; comparing it with the current flags lets
        /// OnPaintBackground repaint only the zone that changed.
        /// </summary>
        private bool m_lastAddIsFocused = false;
        private bool m_lastSubIsFocused = false;
        /// <summary>
        /// Owner's "Checked" value at the last paint; a difference forces a full redraw.
        /// </summary>
        private bool m_lastChecked = false;
        /// <summary>
        /// Full-redraw request: true after construction and after Refresh(true), cleared at the end
        /// of every OnPaintBackground.
        /// </summary>
        private bool m_isFirst = true;

        /// <summary>
        /// When false, edge clicks still raise ContentMouseDown, but the stepped value is not
        /// written.
        /// </summary>
        private bool m_isAutoSaveValue = true;
        private EventHandler m_afterValueChanged;

        /// <summary>
        /// The CustomKeyUp setter copies its value into NumericBox.CustomKeyUp; assigning this
        /// public field directly does not reach the box.
        /// </summary>
        public KeyEventHandler m_customKeyUp;
        public KeyEventHandler m_customKeyDown;
        /// <summary>
        /// Invoked first in numericBox_enter, before any text selection is queued.
        /// </summary>
        public EventHandler BeforeEnter;
        /// <summary>
        /// Raised by inner-panel clicks with this control as sender, and by clicks on the control
        /// itself with either this control or a temporary Button named "btnSub" or "btnAdd" as
        /// sender.
        /// </summary>
        public MouseEventHandler ContentMouseDown;
        /// <summary>
        /// Raised with null event args just before OnMouseDown writes a stepped value, so the
        /// handler still sees the old Value.
        /// </summary>
        public EventHandler BeforeValueChanged;

        public NumericUpDownUC()
        {
            InitializeComponent();
            Padding = new Padding(0, 0, 0, 0);
            // The inner panel draws no border of its own; the visible outline is the arc border
            // painted in OnPaintBackground.
            icc.CustomBoderStyle = CustomBorderStyle.None;
            // Clicks that land on the inner panel rather than the box are routed to
            // numericBoxcc_mouseDown, which moves focus into the box.
            icc.CustomMouseDown = new System.Windows.Forms.MouseEventHandler(this.numericBoxcc_mouseDown);
            NumericBox.Owner = this;
            // Routes CustomMouseEnter into numericBox_enter, the same handler that
            // InitializeComponent attaches to the box's Enter event.
            NumericBox.CustomMouseEnter = new EventHandler(numericBox_enter);
        }

        #region 公开属性

        /// <summary>
        /// 所属控件
        /// </summary>
        [Browsable(false)]
        public Control Owner { get; set; }

        /// <summary>
        /// 是否自动处理控制按钮改变的值，为假时不处理
        /// </summary>
        public bool IsAutoSaveValue
        {
            get { return m_isAutoSaveValue; }
            set { m_isAutoSaveValue = value; }
        }

        /// <summary>
        /// 控件边框颜色
        /// </summary>
        public Color BorderColor
        {
            get { return m_borderColor; }
            set
            {
                // Setting a border colour also turns off the inner panel's system border, so only
                // the painted arc border shows.
                this.icc.BorderStyle = System.Windows.Forms.BorderStyle.None;
                m_borderColor = value;
            }
        }

        /// <summary>
        /// 控件边框圆角半径
        /// </summary>
        public int BorderRadius
        {
            get { return m_borderRadius; }
            set { m_borderRadius = value; }
        }

        /// <summary>
        /// 菜单
        /// </summary>
        [Browsable(false)]
        public object Config { get; set; }

        /// <summary>
        /// 点击数值编辑区域后选择全部文本
        /// </summary>
        public bool IsSelectTextWhenEnter
        {
            get { return m_isSelectTextWhenEnter; }
            set
            {
                m_isSelectTextWhenEnter = value;
                // Pushed to NumericBox as well, so this control's enter handler and the box work
                // from the same setting.
                NumericBox.IsSelectTextWhenEnter = value;
            }
        }

        /// <summary>
        /// 控制值显示内容（显示的是保留n位小数的值）
        /// </summary>
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                // Refresh(true) forces a full redraw, so the new text is not left behind a partial
                // repaint.
                Refresh(true);
            }
        }

        /// <summary>
        /// 控件两侧副按钮样式
        /// </summary>
        public NumeriButtonStyle ButtonStyle
        {
            get { return m_buttonStyle; }
            set { m_buttonStyle = value; }
        }

        /// <summary>
        /// 控件两侧的按钮宽度
        /// </summary>
        public int ButtonWidth
        {
            get
            {
                // All layout, hit testing and drawing read through this getter; for example, a
                // stored 10 reads back as 16.
                if (this.m_buttonWidth >= 16)
                    return this.m_buttonWidth;
                return 16;
            }
            set { m_buttonWidth = value; }
        }

        /// <summary>
        /// 控件背景色
        /// </summary>
        [Browsable(false)]
        public override Color BackColor
        {
            get { return base.BackColor; }
            set
            {
                // Keeps the inner panel's background the same as the control's.
                icc.BackColor = value;
                base.BackColor = value;
            }
        }

        /// <summary>
        /// 左右两侧按钮的背景色
        /// </summary>
        public Color ButtonBackColor
        {
            get { return m_buttonBackColor; }
            // The button colour also becomes BackColor, which in turn recolours the inner panel,
            // so all three share one colour.
            set { BackColor = m_buttonBackColor = value; }
        }

        /// <summary>
        /// 左右两侧按钮悬浮状态背景色
        /// </summary>
        public Color ButtonBackOverColor
        {
            get { return m_buttonBackOverColor; }
            set { m_buttonBackOverColor = value; }
        }

        /// <summary>
        /// 是否忽略按钮的悬浮样式改变
        /// </summary>
        public bool IsIgnoreButtonOver
        {
            get { return m_isIgnoreButtonOver; }
            set { m_isIgnoreButtonOver = value; }
        }

        /// <summary>
        /// 左右两侧副按钮圆形样式下边框色
        /// </summary>
        public Color CharButtonBorderColor
        {
            get { return m_charButtonBorderColor; }
            set { m_charButtonBorderColor = value; }
        }

        /// <summary>
        /// 左右两侧副按钮圆形样式下悬浮状态边框色
        /// </summary>
        public Color CharButtonBorderOverColor
        {
            get { return m_charButtonBorderOverColor; }
            set { m_charButtonBorderOverColor = value; }
        }

        /// <summary>
        /// 左右两侧副按钮符号默认字体颜色
        /// </summary>
        public Color CharButtonForeColor
        {
            get { return m_charButtonForeColor; }
            set { m_charButtonForeColor = value; }
        }

        /// <summary>
        /// 左右两侧副按钮符号悬浮状态字体颜色
        /// </summary>
        public Color CharButtonOverForeColor
        {
            get { return m_charButtonOverForeColor; }
            set { m_charButtonOverForeColor = value; }
        }

        /// <summary>
        /// 左右两侧副按钮符号默认背景颜色
        /// </summary>
        public Color CharButtonBackColor
        {
            get { return m_charButtonBackColor; }
            set { m_charButtonBackColor = value; }
        }

        /// <summary>
        /// 左右两侧副按钮符号悬浮状态背景颜色
        /// </summary>
        public Color CharButtonBackOverColor
        {
            get { return m_charButtonBackOverColor; }
            set { m_charButtonBackOverColor = value; }
        }

        /// <summary>
        /// 控件左右两侧副按钮圆角半径
        /// </summary>
        public int CharButtonRadius
        {
            get { return m_charButtonRadius; }
            set { m_charButtonRadius = value; }
        }

        /// <summary>
        /// 控件左右两侧副按钮符号三角的大小
        /// </summary>
        public int CharButtonTextPixel
        {
            get { return m_charButtonTextPixel; }
            set { m_charButtonTextPixel = value; }
        }

        /// <summary>
        /// 减少按钮文字的横向偏移
        /// </summary>
        public int CharButtonSubOffsetX
        {
            get { return m_charButtonSubOffsetX; }
            set { m_charButtonSubOffsetX = value; }
        }

        /// <summary>
        /// 减少按钮文字的纵向偏移
        /// </summary>
        public int CharButtonSubOffsetY
        {
            get { return m_charButtonsSubOffsetY; }
            set { m_charButtonsSubOffsetY = value; }
        }

        /// <summary>
        /// 增加按钮文字的横向偏移
        /// </summary>
        public int CharButtonAddOffsetX
        {
            get { return m_charButtonAddOffsetX; }
            set { m_charButtonAddOffsetX = value; }
        }

        /// <summary>
        /// 增加按钮文字的纵向偏移
        /// </summary>
        public int CharButtonAddOffsetY
        {
            get { return m_charButtonAddOffsetY; }
            set { m_charButtonAddOffsetY = value; }
        }

        /// <summary>
        /// 中间数字内容输入框的文本颜色
        /// </summary>
        public Color NumericBoxForeColor
        {
            get { return m_numericBoxForeColor; }
            set { m_numericBoxForeColor = value; }
        }

        /// <summary>
        /// 中间数字内容输入框的输入区域背景色
        /// </summary>
        public Color NumericBoxBackColor
        {
            get { return m_numericBoxBackColor; }
            set { m_numericBoxBackColor = value; }
        }

        /// <summary>
        /// 小数位数
        /// </summary>
        public int DecimalPlaces
        {
            // Range, step and decimal properties fall back to 0 and ignore writes while NumericBox
            // is null.
            get { return NumericBox == null ? 0 : NumericBox.DecimalPlaces; }
            set { if (NumericBox != null) NumericBox.DecimalPlaces = value; }
        }

        /// <summary>
        /// 最大值
        /// </summary>
        public decimal Maximum
        {
            get { return NumericBox == null ? 0 : NumericBox.Maximum; }
            set { if (NumericBox != null) NumericBox.Maximum = value; }
        }

        /// <summary>
        /// 最小值
        /// </summary>
        public decimal Minimum
        {
            get { return NumericBox == null ? 0 : NumericBox.Minimum; }
            set { if (NumericBox != null) NumericBox.Minimum = value; }
        }

        /// <summary>
        /// 控制左右两侧副按钮按下后变化的数值
        /// </summary>
        public decimal Increment
        {
            get { return NumericBox == null ? 0 : NumericBox.Increment; }
            set { if (NumericBox != null) NumericBox.Increment = value; }
        }

        /// <summary>
        /// 现在控件内的数值
        /// </summary>
        public decimal Value
        {
            // Unlike the range properties, Value and PreviousValue use NumericBox without a null
            // check.
            get { return NumericBox.Value; }
            set
            {
                NumericBox.Value = value;
                // Forces a full redraw after the box takes the new value.
                Refresh(true);
            }
        }

        /// <summary>
        /// 控件上一个数值（在人为手工输入或通过副按钮变更钮前的数值）
        /// </summary>
        [Browsable(false)]
        public decimal PreviousValue
        {
            get { return NumericBox.PreviousValue; }
            set { NumericBox.PreviousValue = value; }
        }

        /// <summary>
        /// 输入框内容变化后的触发器
        /// </summary>
        public EventHandler AfterValueChanged
        {
            get { return m_afterValueChanged; }
            // The same delegate is kept here and handed to the box as CustomValueChanged;
            // OnMouseDown also invokes it directly after its own writes.
            set { NumericBox.CustomValueChanged = m_afterValueChanged = value; }
        }

        /// <summary>
        /// 中间输入框键盘弹起事件
        /// </summary>
        public KeyEventHandler CustomKeyUp
        {
            get { return m_customKeyUp; }
            set { m_customKeyUp = value; NumericBox.CustomKeyUp = value; }
        }

        /// <summary>
        /// 中间输入框键盘按下事件
        /// </summary>
        public KeyEventHandler CustomKeyDown
        {
            get { return m_customKeyDown; }
            set { m_customKeyDown = value; NumericBox.CustomKeyDown = value; }
        }
        #endregion

        #region 事件

        private void numericBoxcc_mouseDown(object sender, MouseEventArgs e)
        {
            // Focuses the box and tags this control with itself, the same Tag marker OnMouseDown
            // puts on its sender.
            NumericBox.Focus();
            this.Tag = this;
            if (ContentMouseDown != null)
                ContentMouseDown(this, e);
        }

        // 输入框获的焦点
        private void numericBox_enter(object sender, EventArgs e)
        {
            // The sender is passed through unchanged, so BeforeEnter receives whatever raised the
            // enter, not this control.
            if (BeforeEnter != null)
                BeforeEnter(sender, e);
            if (this.IsSelectTextWhenEnter)
            {
                // Select(0, 20) is queued through UIAssistor.AsyncCall with delays of 50 and then
                // 100 rather than called inline, so the selection is applied after the enter
                // handling has returned.
                UIAssistor.AsyncCall(NumericBox, "Select", new object[] { 0, 20 }, 50);
                //为了稳妥起见再设置一次保证全选
                UIAssistor.AsyncCall(NumericBox, "Select", new object[] { 0, 20 }, 100);
                GC.Collect();
            }
        }

        #endregion

        /// <summary>
        /// 刷新控件的界面(使用Control.Refresh)
        /// </summary>
        /// <param name="_isReset">是否刷新先把原界面销毁</param>
        public void Refresh(bool _isReset)
        {
            // With m_isFirst set, the next OnPaintBackground paints the base background and every
            // zone, not just the zones whose hover state changed.
            if (_isReset)
                m_isFirst = true;
            Refresh();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Owner is also assigned in the constructor and in RefreshFace.
            NumericBox.Owner = this;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // RefreshFace refits the panel and box to the new size before the repaint.
            RefreshFace();
            Refresh();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            // A font change only refits the layout, because the box takes this.Font in
            // RefreshFace; no repaint is requested here.
            RefreshFace();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Focus moves to the box on any mouse button, but only a left click can step the
            // value.
            NumericBox.Focus();
            if (e.Button != MouseButtons.Left)
                return;
            // The box is told to ignore its own value-change handling while this method writes;
            // the flag is cleared again on the last line.
            NumericBox.IsIgnoreValueChanged = true;
            Control sender = this;
            // int.MinValue serves as the "no step" marker; it stays unchanged for middle-zone
            // clicks and for rejected steps.
            decimal currValue = NumericBox.Value, lastValue = int.MinValue;
            // Hit test example: with Width 159 and ButtonWidth 35, X from 0 to 35 is subtract, X
            // from 125 to 158 is add (X > 124), and anything between is the middle zone.
            if (e.X <= ButtonWidth)//点击左侧按钮区域
            {
                // A new Button that is never added to the form serves only as the event sender;
                // its Name tells handlers which zone was clicked.
                Button btn = new Button();
                btn.Name = "btnSub";
                btn.Text = "sub";
                sender = btn;
                // The step is Increment; a step that would pass Minimum is
                // ignored, not clamped.
                if (NumericBox.Value - NumericBox.Increment >= NumericBox.Minimum)
                    lastValue = NumericBox.Value - NumericBox.Increment;
            }
            else if (e.X > this.Width - ButtonWidth)//点击右侧按钮区域
            {
                Button btn = new Button();
                btn.Name = "btnAdd";
                btn.Text = "add";
                sender = btn;
                // Same rule at the top: Value 998, Increment 5 and Maximum 1000 give 1003, so
                // nothing changes instead of stopping at 1000.
                if (NumericBox.Value + NumericBox.Increment <= NumericBox.Maximum)
                    lastValue = NumericBox.Value + NumericBox.Increment;
            }
            if (sender is Button)
                NumericBox.PreviousValue = NumericBox.Value;
            // The Tag lets a ContentMouseDown handler find this control even when the sender is
            // the temporary Button.
            sender.Tag = this;
            // Fires before any write, so handlers can inspect the old value or change
            // IsAutoSaveValue before the step is applied.
            if (ContentMouseDown != null)
                ContentMouseDown(sender, e);
            // A write needs all three: an edge zone, an accepted step and auto-save on.
            if (sender is Button && lastValue != int.MinValue && IsAutoSaveValue)
            {
                if (BeforeValueChanged != null)
                    BeforeValueChanged(this, null);
                NumericBox.Value = lastValue;
                if (AfterValueChanged != null)
                {
                    // Trace: Value 10, Increment 1, add clicked; BeforeValueChanged sees 10, the
                    // box becomes 11, and AfterValueChanged sees Value 11 with PreviousValue 10.
                    PreviousValue = currValue;
                    AfterValueChanged(this, null);
                }
            }
            NumericBox.IsIgnoreValueChanged = false;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // Enter events carry no coordinates, so the pointer position is read globally and
            // converted; it is tested with the same zone bounds as OnMouseDown.
            Point curMsPoint = this.PointToClient(System.Windows.Forms.Control.MousePosition);
            m_addIsFocused = m_subIsFocused = false;
            if (curMsPoint.X <= ButtonWidth)
            {
                m_subIsFocused = true;
                this.Cursor = Cursors.Hand;
                // Only entering an edge zone triggers a repaint; the middle zone just resets the
                // cursor.
                Refresh();
            }
            else if (curMsPoint.X > this.Width - ButtonWidth)
            {
                m_addIsFocused = true;
                this.Cursor = Cursors.Hand;
                Refresh();
            }
            else
                this.Cursor = Cursors.Default;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            m_addIsFocused = m_subIsFocused = false;
            this.Cursor = Cursors.Default;
            // Clearing both flags and repainting returns a hovered zone to its normal colours.
            Refresh();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.HighQuality;
            // A full redraw is needed on first paint or after a reset, in design mode, or when the
            // Owner's "Checked" value (read by name through Entity.GetValue) differs from the last
            // paint.
            bool m_isRedraw = m_isFirst
                || DesignMode 
                || (Owner != null && m_lastChecked != Entity.GetValue<bool>(Owner, "Checked"));
            if (m_isRedraw)
                base.OnPaintBackground(e);
            if (!IsIgnoreButtonOver && (m_subIsFocused != m_lastSubIsFocused || m_isRedraw))
            {
                // Left fill area: x 2, y 1, ButtonWidth wide and Height - 2 high, for example
                // 35×34 on a 36 px tall control.
                Rectangle rec = new Rectangle(2, 1, ButtonWidth, this.Height - 2);
                Color bgColor = m_subIsFocused ? ButtonBackOverColor : ButtonBackColor;
                // The corners are rounded with BorderRadius, and the parent's BackColor is passed
                // for the area outside the arc.
                BorderTool.FillArcArea(g, rec, bgColor, Parent.BackColor, new ArcArgsData() { LeftTop = BorderRadius, LeftBottom = BorderRadius }, true);
            }
            // The glyph is drawn on every paint while the style is not None; DrawCharSub repaints
            // the circle only when needed.
            if (ButtonStyle != NumeriButtonStyle.None)
                DrawCharSub(g, m_isRedraw);
            if (!IsIgnoreButtonOver && (m_addIsFocused != m_lastAddIsFocused || m_isRedraw))
            {
                // The right fill starts at Width - ButtonWidth - 1, for example 159 - 35 - 1 =
                // 123.
                Rectangle rec = new Rectangle(this.Width - ButtonWidth - 1, 1, ButtonWidth, this.Height - 2);
                Color bgColor = m_addIsFocused ? ButtonBackOverColor : ButtonBackColor;
                BorderTool.FillArcArea(g, rec, bgColor, Parent.BackColor, new ArcArgsData() { LeftTop = BorderRadius, LeftBottom = BorderRadius }, true);
            }
            if (ButtonStyle != NumeriButtonStyle.None)
                DrawCharAdd(g, m_isRedraw);
            // The 1 px arc border is drawn around e.ClipRectangle on every paint.
            BorderTool.DrawArcBorder(g, e.ClipRectangle, BorderColor, BorderRadius, 1);

            // Snapshot of the state just painted; the next paint compares against it to decide
            // what to redraw.
            m_isFirst = false;
            m_lastSubIsFocused = m_subIsFocused;
            m_lastAddIsFocused = m_addIsFocused;
            if (Owner != null)
                m_lastChecked = Entity.GetValue<bool>(Owner, "Checked");
        }

        private void RefreshFace()
        {
            //处理中间panel层的显示样式(下层再包一层)
            PanelEx panelCC = this.icc;
            Base.SysNumericUpDown numBox = NumericBox;
            if (numBox == null)
                return;
            // Example: ButtonWidth 35 and Width 159 give panel Left 35 and Width 159 - 70 + 1 =
            // 90; with style None the offset is 8 and the width is 144.
            int offset = (ButtonStyle == NumeriButtonStyle.None ? 8 : ButtonWidth);
            panelCC.Left = offset;
            panelCC.Top = 1;
            panelCC.Width = this.Width - 2 * offset + 1;
            panelCC.Height = this.Height - 2;
            numBox.Owner = this;
            numBox.Font = this.Font;
            numBox.Left = 2;
            // Centres the box with a 2 px downward shift: panel Height 34 and box Height 17 give
            // (34 - 17) / 2 + 2 = 8 + 2 = 10.
            numBox.Top = (panelCC.Height - numBox.Height) / 2 + 2;
            // The box is 14 px wider than the panel (104 against 90 in the example), and the part
            // past the panel's right edge is clipped by the panel.
            numBox.Width = panelCC.Width + 14;
        }

        /// <summary>
        /// 绘制数值加减按钮圆形背景
        /// </summary>
        /// <param name="_g"></param>
        /// <param name="_x">圆心横坐标</param>
        /// <param name="_y">圆心纵坐标</param>
        /// <param name="_borderColor">边框颜色</param>
        /// <param name="_bgColor">背景色</param>
        private void DrawCircleBorder(Graphics _g, int _x, int _y, Color _borderColor,Color _bgColor)
        {
            System.Drawing.SolidBrush bgBrush = new SolidBrush(_bgColor);
            int m_radius = CharButtonRadius;
            // Fill first, then a 1 px outline on the same bounds; a centre of (17, 18) with radius
            // 13 gives the square (4, 5, 26, 26).
            _g.FillEllipse(bgBrush, _x - m_radius, _y - m_radius, 2 * m_radius, 2 * m_radius);
            System.Drawing.Pen myPen = new System.Drawing.Pen(_borderColor, 1);
            _g.DrawEllipse(myPen, _x - m_radius, _y - m_radius, 2 * m_radius, 2 * m_radius);
        }

        private void DrawCharSub(Graphics _g, bool _isRedraw)
        {
            // Compares the current hover flag with the one last painted.
            bool isChanged = (m_subIsFocused != m_lastSubIsFocused);
            // The circle is repainted only on a full redraw or a hover change, while the glyph
            // below is redrawn on every call.
            if (ButtonStyle == NumeriButtonStyle.Circle && (_isRedraw || isChanged))
            {
                Color cbColor = m_subIsFocused ? CharButtonBorderOverColor : CharButtonBorderColor;
                Color cbBgColor = m_subIsFocused ? CharButtonBackOverColor : CharButtonBackColor;
                // The circle is centred in the left zone: 35 / 2 = 17 and 36 / 2 = 18 using
                // integer division.
                DrawCircleBorder(_g, ButtonWidth / 2, this.Height / 2, cbColor, cbBgColor);
            }
            // A new bold font is created on each call, sized in pixels by CharButtonTextPixel and
            // given the charset argument 134.
            Font testFont = new Font(this.Font.FontFamily, this.CharButtonTextPixel, FontStyle.Bold, GraphicsUnit.Pixel, 134);
            SizeF charSize = _g.MeasureString("–", testFont);
            // Centres the measured glyph in the zone, after which the per-button X and Y offsets
            // shift it.
            float x = (ButtonWidth - charSize.Width) / 2;
            float y = (this.Height - charSize.Height) / 2;
            Color foreColor = m_subIsFocused ? CharButtonOverForeColor : CharButtonForeColor;
            System.Drawing.SolidBrush brush = new SolidBrush(foreColor);
            _g.DrawString("–", testFont, brush, x+this.CharButtonSubOffsetX, y+this.CharButtonSubOffsetY);
        }

        private void DrawCharAdd(Graphics _g, bool _isRedraw)
        {
            bool isChanged = (m_addIsFocused != m_lastAddIsFocused);
            if (ButtonStyle == NumeriButtonStyle.Circle && (_isRedraw || isChanged))
            {
                Color cbColor = m_addIsFocused ? CharButtonBorderOverColor : CharButtonBorderColor;
                Color cbBgColor = m_addIsFocused ? CharButtonBackOverColor : CharButtonBackColor;
                // Mirrors the subtract circle: the centre x is Width - ButtonWidth / 2, for
                // example 159 - 17 = 142.
                DrawCircleBorder(_g, this.Width - ButtonWidth / 2, this.Height / 2, cbColor, cbBgColor);
            }
            Font testFont = new Font(this.Font.FontFamily, this.CharButtonTextPixel, FontStyle.Bold, GraphicsUnit.Pixel, 134);
            SizeF charSize = _g.MeasureString("+", testFont);
            // Glyph x is the right zone's left edge plus half the spare width: 124 + (35 - w) / 2
            // for the example sizes.
            float x = this.Width - ButtonWidth + (ButtonWidth - charSize.Width) / 2;
            float y = (this.Height - charSize.Height) / 2;
            Color foreColor = m_addIsFocused ? CharButtonOverForeColor : CharButtonForeColor;
            System.Drawing.SolidBrush brush = new SolidBrush(foreColor);
            _g.DrawString("+", testFont, brush, x + this.CharButtonAddOffsetX, y + this.CharButtonAddOffsetY);
        }

    }
}
