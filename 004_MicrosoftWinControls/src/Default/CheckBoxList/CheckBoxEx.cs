/*
 * Extends CheckBox so that it paints itself unless the style is System. It draws a state-dependent
 * background as a rounded shape or a bottom line, then either an icon with text or a list of rich
 * label items, then an optional corner tick. Fill colors depend on checked, hover and enabled
 * state. When Items holds a NumericTip item, clicks change a decimal quantity on the bound Data
 * object through Entity, and that quantity decides whether the box counts as checked. The hot
 * areas recorded while items are drawn are used by the mouse handlers to set the cursor, pick a
 * click action and raise AreaClick. ValidateDisplayRange hides the control once its bottom edge
 * falls below its DisplayContainer.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using Microsoft.Common;
using Microsoft.WinControls.Common;
using Microsoft.WinControls.Default.Buttons;
using Microsoft.WinControls.Default.DataGrid;
using Microsoft.WinControls.Properties;
using Font=System.Drawing.Font;
using HorizontalAlignment=System.Windows.Forms.HorizontalAlignment;

#endregion

namespace Microsoft.WinControls.Default.CheckBoxList
{
    public class CheckBoxEx : CheckBox
    {
        #region Attributes

        /// <summary>
        /// When true, Draw uses the whole control size; when false, the drawing rectangle is inset
        /// by Padding.
        /// </summary>
        private bool m_isFullBounds = true;

        /// <summary>
        /// System hands all painting to the base CheckBox. CornChecked adds the corner tip in
        /// Draw_Corn. The other styles pick the icon in GetStyleIcon.
        /// </summary>
        private CheckBoxCustomStyle m_checkBoxStyle = CheckBoxCustomStyle.Default;
        private HorizontalAlignment m_align;
        private TextRenderingHint m_textQuality;

        /// <summary>
        /// Passed with Radius to GraphicsTool.ConvertToArcArguments to build the arc arguments for
        /// the background and border.
        /// </summary>
        private AnchorStyles m_borderAnchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        private int m_radius = 8;
        private int m_clickScaleX = 0;
        private int m_clickScaleY = 0;

        /// <summary>
        /// Border for the unchecked state. SelectedBorderColor left as Color.Empty makes the
        /// checked border reuse the current back color.
        /// </summary>
        private Color m_itemBorderColor = Color.Empty;
        private Color m_itemForeColor = SystemColors.ControlText;
        private Color m_itemBackColor = SystemColors.Control;
        /// <summary>
        /// Passed to IconProvider.GetOptionCheckBox as the box fill for the Default style.
        /// </summary>
        private Color m_itemBoxBackColor = Color.Empty;

        private SelectedStyle m_selectedStyle;
        /// <summary>
        /// Used only when SelectedStyle is not SolidborderTopBottom. With full bounds, Height 30,
        /// width 3 and offset 0, the line is drawn at y = 30 - 0 - 3 = 27.
        /// </summary>
        private int m_selectedBottomLineWidth = 3;
        private int m_selectedBottomLineOffsetY = 0;
        private Color m_selectedBorderColor = Color.Empty;
        private Color m_selectedForeColor = SystemColors.ControlText;
        private Color m_selectedBackColor = SystemColors.Control;

        /// <summary>
        /// Once Enabled is false, the disabled colors replace whatever the checked and hover rules
        /// chose.
        /// </summary>
        private Color m_disabledBorderColor = Color.Silver;
        private Color m_disabledForeColor = Color.Silver;
        private Color m_disabledBackColor = SystemColors.Control;

        private Color m_mouseOverForeColor = SystemColors.ControlText;
        private Color m_mouseOverBackColor = SystemColors.Control;

        /// <summary>
        /// Cursor captured on mouse enter and restored on leave or when the pointer moves off every
        /// hot area.
        /// </summary>
        private Cursor m_enterCursor;
        /// <summary>
        /// Reset to null at the start of each Draw and filled only by Draw_Items, so the default
        /// drawing leaves no hot areas.
        /// </summary>
        private List<HotArea> m_hotAreas;

        private CornerTipConfig m_cornerTip = new CornerTipConfig(null);
        private List<RichLabelItem> m_items;

        /// <summary>
        /// True between mouse enter and mouse leave; makes GetBackColor choose the hover colors.
        /// </summary>
        private bool m_isIn;
        /// <summary>
        /// Changed only by the Items setter; switches OnMouseClick to quantity editing.
        /// </summary>
        private bool m_isNumericMode;
        /// <summary>
        /// Result of ValidateDisplayRange, recomputed at every paint.
        /// </summary>
        private bool m_isDisplay = true;

        #endregion

        #region Event

        /// <summary>
        /// Public delegate field raised by OnMouseClick with the clicked hot area, only when a hot
        /// area was hit.
        /// </summary>
        public HotAreaClickHandler AreaClick;

        #endregion

        #region Constructor

        public CheckBoxEx()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        ///   Override CheckBox or RadioButton Text Property
        /// </summary>
        public override string Text
        {
            // With a bound Data object and a DisplayMember, every read pulls the member value into
            // base.Text, so Text follows the object. A null value becomes an empty string.
            get
            {
                if (Data != null && !string.IsNullOrEmpty(DisplayMember))
                {
                    string str = Entity.GetValue<string>(Data, DisplayMember);
                    base.Text = str ?? "";
                }
                return base.Text;
            }
            set { base.Text = value; }
        }

        /// <summary>
        /// Name of the Data member read through Entity.GetValue for the text.
        /// </summary>
        public string DisplayMember { get; set; }

        public bool IsFullBounds
        {
            get { return m_isFullBounds; }
            set { m_isFullBounds = value; }
        }

        /// <summary>
        /// Control whose bottom edge limits where this control may show; see ValidateDisplayRange.
        /// </summary>
        internal Control DisplayContainer { get; set; }

        public Object ParentObject { get; set; }

        public CheckBoxCustomStyle CheckBoxStyle
        {
            get { return m_checkBoxStyle; }
            set { m_checkBoxStyle = value; }
        }

        public HorizontalAlignment Align
        {
            get { return m_align; }
            set { m_align = value; }
        }

        /// <summary>
        /// Extra vertical shift added to the text position in Draw_Default.
        /// </summary>
        public int TextOffsetY { get; set; }

        public TextRenderingHint TextQuality
        {
            get { return m_textQuality; }
            set { m_textQuality = value; }
        }

        public AnchorStyles ArcAnchor
        {
            get { return m_borderAnchor; }
            set { m_borderAnchor = value; }
        }

        public int Radius
        {
            get { return m_radius; }
            set { m_radius = value; }
        }

        public int ClickScaleX
        {
            get { return m_clickScaleX; }
            set { m_clickScaleX = value; }
        }

        public int ClickScaleY
        {
            get { return m_clickScaleY; }
            set { m_clickScaleY = value; }
        }

        public Color ItemBorderColor
        {
            get { return m_itemBorderColor; }
            set { m_itemBorderColor = value; }
        }

        public Color ItemForeColor
        {
            get { return m_itemForeColor; }
            set { m_itemForeColor = value; }
        }

        public Color ItemBackColor
        {
            get { return m_itemBackColor; }
            // Also sets BackColor, which OnPaint uses to fill the clip rectangle before custom
            // drawing.
            set
            {
                m_itemBackColor = value;
                BackColor = value;
            }
        }

        public Color ItemBoxBackColor
        {
            get { return m_itemBoxBackColor; }
            set { m_itemBoxBackColor = value; }
        }

        /// <summary>
        /// Added to the result of GetAutoWidth.
        /// </summary>
        public int OffsetWidth { get; set; }

        public SelectedStyle SelectedStyle
        {
            get { return m_selectedStyle; }
            set { m_selectedStyle = value; }
        }

        public int SelectedBottomLineWidth
        {
            get { return m_selectedBottomLineWidth; }
            set { m_selectedBottomLineWidth = value; }
        }

        public int SelectedBottomLineOffsetY
        {
            get { return m_selectedBottomLineOffsetY; }
            set { m_selectedBottomLineOffsetY = value; }
        }

        public Color SelectedBorderColor
        {
            get { return m_selectedBorderColor; }
            set { m_selectedBorderColor = value; }
        }

        public Color SelectedForeColor
        {
            get { return m_selectedForeColor; }
            set { m_selectedForeColor = value; }
        }

        public Color SelectedBackColor
        {
            get { return m_selectedBackColor; }
            set { m_selectedBackColor = value; }
        }

        /// <summary>
        /// Used for the text in Draw_Default while Checked; when null, Font is used.
        /// </summary>
        public Font SelectedFont { get; set; }

        public Color DisabledBorderColor
        {
            get { return m_disabledBorderColor; }
            set { m_disabledBorderColor = value; }
        }

        public Color DisabledForeColor
        {
            get { return m_disabledForeColor; }
            set { m_disabledForeColor = value; }
        }

        public Color DisabledBackColor
        {
            get { return m_disabledBackColor; }
            set { m_disabledBackColor = value; }
        }

        public Color MouseOverForeColor
        {
            get { return m_mouseOverForeColor; }
            set { m_mouseOverForeColor = value; }
        }

        public Color MouseOverBackColor
        {
            get { return m_mouseOverBackColor; }
            set { m_mouseOverBackColor = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public CornerTipConfig CornerTip
        {
            get { return m_cornerTip; }
            set { m_cornerTip = value; }
        }

        /// <summary>
        /// A non-empty list makes Draw use Draw_Items instead of Draw_Default.
        /// </summary>
        [Browsable(false)]
        public List<RichLabelItem> Items
        {
            get { return m_items; }
            // Numeric mode is set here from the assigned list, so a list without NumericTip
            // items switches it off again.
            set
            {
                m_items = value;
                m_isNumericMode = false;
                if (m_items != null)
                {
                    foreach (RichLabelItem item in m_items)
                    {
                        // Any one NumericTip item turns numeric mode on; the loop keeps scanning,
                        // but the result stays true.
                        if (item.LabelType == RichLabelType.NumericTip)
                            m_isNumericMode = true;
                    }
                }
            }
        }

        /// <summary>
        /// Bound object whose members are read and written by name through Entity.
        /// </summary>
        public Object Data { get; set; }

        /// <summary>
        /// When true, the checked state no longer changes the fore and back colors.
        /// </summary>
        public bool IsIgnoreChecked { get; set; }

        internal bool IsDisplay
        {
            get { return m_isDisplay; }
            set { m_isDisplay = value; }
        }

        /// <summary>
        ///   When Draw CheckBox ,we can pass some args to we define dynamic draw display function
        /// </summary>
        public GetRichItemContentHandler GetItemContentHandler { get; set; }

        #endregion

        #region Methods

        /// <summary>
        ///   Get Auto fit width
        ///   include Icon width
        /// </summary>
        public int GetAutoWidth()
        {
            // Measures Text in Font and adds the icon width when the style has one. Example: text
            // 50.7 wide, icon 16, Padding 3 and 3, OffsetWidth 0 gives (int)66.7 + 6 = 72.
            Graphics g = CreateGraphics();
            Bitmap ico = GetStyleIcon(g);
            SizeF label = g.MeasureString(Text, Font);
            int width = 0;
            if (ico != null)
            {
                width = (int)(label.Width + ico.Width);
            }
            else
            {
                width = (int)label.Width;
            }
            return width + Padding.Left + Padding.Right + OffsetWidth;
        }

        public int GetAutoHeight()
        {
            // Returns the larger of the icon height and the text height, with no padding added.
            Graphics g = CreateGraphics();
            Bitmap ico = GetStyleIcon(g);
            SizeF label = g.MeasureString(Text, Font);
            int icoHeight = ico == null ? 0 : ico.Height;

            return (int)((icoHeight > label.Height) ? icoHeight : label.Height);
        }

        public bool GetCheckedStatus()
        {
            // The first NumericTip item that has a DisplayMember decides: a nonzero quantity
            // counts as checked, and later NumericTip items are not consulted. Without such an
            // item, the plain Checked value is returned.
            if (Items != null)
            {
                foreach (RichLabelItem item in Items)
                {
                    if (item.LabelType == RichLabelType.NumericTip && !string.IsNullOrEmpty(item.DisplayMember))
                    {
                        decimal n = Entity.GetValue<decimal>(Data, item.DisplayMember);
                        return n != 0;
                    }
                }
            }
            return Checked;
        }

        /// <summary>
        ///   Set Quantity 0
        ///   for Numeric Mode
        /// </summary>
        public void ClearCheckedStatus()
        {
            // Zeroes every NumericTip member, unlike SetQuantity, which only touches the first
            // one, and then unchecks the box.
            if (Items != null)
            {
                foreach (RichLabelItem item in Items)
                {
                    if (item.LabelType == RichLabelType.NumericTip && !string.IsNullOrEmpty(item.DisplayMember))
                    {
                        Entity.SetComplexProperty(Data, item.DisplayMember, 0);
                    }
                }
            }
            Checked = false;
        }

        #endregion

        #region Override Event

        /// <summary>
        /// The custom drawing depends on size, so a resize repaints at once.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Refresh();
        }

        /// <summary>
        /// Text measurement and icons depend on Font, so a font change repaints.
        /// </summary>
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            Refresh();
        }

        /// <summary>
        /// Enabled picks the disabled colors, so toggling it repaints.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            Refresh();
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
        }

        /// <summary>
        /// Repaints immediately so the pressed state is reflected.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Refresh();
        }

        protected override void OnMouseEnter(EventArgs eventargs)
        {
            // The cursor is saved before the base handler runs so that leave and move can restore
            // it.
            m_enterCursor = Cursor;
            base.OnMouseEnter(eventargs);
            m_isIn = true;
            Refresh();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Looks up the hot areas from the last Draw_Items paint; over one the cursor becomes a
            // hand.
            HotArea area = RichItemTool.GetHotArea(m_hotAreas, e.Location.X, e.Location.Y);
            if (area != null)
                Cursor = Cursors.Hand;
            else
                Cursor = m_enterCursor;
            Refresh();
        }

        protected override void OnMouseLeave(EventArgs eventargs)
        {
            base.OnMouseLeave(eventargs);
            Cursor = m_enterCursor;
            m_isIn = false;
            Refresh();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            HotArea area = RichItemTool.GetHotArea(m_hotAreas, e.X, e.Y);
            // In numeric mode a click outside any hot area counts as "add". Inside one, the area's
            // Action string is passed on, so "sub" or "clear" areas adjust the quantity
            // differently.
            if (m_isNumericMode)
            {
                string action = area == null ? "add" : area.Action;
                SetQuantity(action);
                Refresh();
            }
            // Both AreaClick and a hit hot area are needed.
            if (AreaClick != null && area != null)
            {
                AreaClick(this, area);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The display range is checked on every paint, since scrolling or moving can push the
            // control past its container.
            IsDisplay = ValidateDisplayRange();
            if (IsDisplay)
            {
                // Custom styles fill the clip area with BackColor and then draw everything
                // themselves.
                if (CheckBoxStyle != CheckBoxCustomStyle.System)
                {
                    var parentBrush = new SolidBrush(BackColor);
                    e.Graphics.FillRectangle(parentBrush, e.ClipRectangle);
                    Draw(e);
                }
                else
                    base.OnPaint(e);
            }
            else
            {
                // Outside the range the control is painted in its parent's color, so nothing
                // shows, and it is disabled.
                e.Graphics.FillRectangle(new SolidBrush(Parent.BackColor), e.ClipRectangle);
                Enabled = false;
            }
        }

        #endregion

        #region Draw

        /// <summary>
        /// Later steps paint over earlier ones: parent-colored fill, background shape or bottom
        /// line, border, content, and finally the corner tip.
        /// </summary>
        private void Draw(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.TextRenderingHint = TextQuality;
            m_hotAreas = null;
            var r = ClientRectangle;
            g.FillRectangle(new SolidBrush(Parent.BackColor), r);

            // Padding insets the rectangle only when IsFullBounds is false.
            if (!IsFullBounds)
            {
                r = new Rectangle(r.Left + Padding.Left, r.Top + Padding.Top,
                    Width - Padding.Left - Padding.Right, Height - Padding.Top - Padding.Bottom);
            }
            else
            {
                r = new Rectangle(r.Left, r.Top, Width, Height);
            }
            Color backColor = GetBackColor();
            ArcArgsData arcArgs = ArcArgsData();

            // SolidborderTopBottom fills a rounded area in the state back color; every other
            // SelectedStyle draws only a bottom line in that color.
            if (SelectedStyle == SelectedStyle.SolidborderTopBottom)
            {
                #region Draw BackColor

                // When not docked to fill, the fill rectangle is one pixel smaller than r so it
                // stays inside the border drawn over it. A docked-fill control gets a plain
                // rectangle, and only while enabled.
                if (Dock != DockStyle.Fill)
                {
                    var r1 = new Rectangle(r.Left, r.Top, r.Width - 1, r.Height - 1);
                    BorderTool.FillArcArea(g, r1, backColor, Parent.BackColor, arcArgs, true);
                    BorderTool.DrawArcBorder(g, r, backColor, arcArgs, true);
                }
                else
                {
                    if (Enabled)
                        g.FillRectangle(new SolidBrush(backColor), r);
                }

                #endregion
            }
            else
            {
                int offsetY = SelectedBottomLineOffsetY;
                int borderWidth = SelectedBottomLineWidth;

                var bottomPen = new Pen(backColor, borderWidth);
                g.DrawLine(bottomPen, r.Left, r.Bottom - offsetY - borderWidth, r.Right, r.Bottom - offsetY - borderWidth);
            }

            #region Draw Border

            Color borderColor;
            if (SelectedStyle == SelectedStyle.SolidborderTopBottom)
            {
                // Unchecked uses ItemBorderColor. Checked uses SelectedBorderColor, or the back
                // color when that is Color.Empty. Disabled overrides both.
                borderColor = !GetCheckedStatus() ? ItemBorderColor : (SelectedBorderColor == Color.Empty ? backColor : SelectedBorderColor);
                if (!Enabled)
                    borderColor = DisabledBorderColor;
                BorderTool.DrawArcBorder(g, r, borderColor, arcArgs, true);
            }

            #endregion

            // Without rich items the plain icon and text are drawn.
            if (Items == null || Items.Count == 0)
                Draw_Default(e);
            else
                Draw_Items(e);

            // Draw Corn
            Draw_Corn(e);
        }

        /// <summary>
        /// Places the icon and text by Align. Example: Width 100, text 50, icon 16: Center gives
        /// (int)(31f) / 2 = 15, and Right gives 100 - 50 - 16 - 3 = 31. Any other Align keeps 2,
        /// and negative results are clamped to 0.
        /// </summary>
        private void Draw_Default(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            var fontSize = g.MeasureString(Text, Font);
            Bitmap ico = GetStyleIcon(g);
            var icoSize = ico == null ? new Size(0, 0) : ico.Size;

            int left = 2;
            switch (Align)
            {
                case HorizontalAlignment.Left:
                    left = Padding.Left;
                    break;
                case HorizontalAlignment.Center:
                    left = (int)(Width - fontSize.Width - icoSize.Width - 3f) / 2;
                    break;
                case HorizontalAlignment.Right:
                    left = Width - (int)fontSize.Width - icoSize.Width - 3;
                    break;
            }
            if (left < 0)
                left = 0;

            if (ico != null)
            {
                // The icon is centered vertically, clamped to 0 when taller than the control.
                int top = (Height - icoSize.Height) / 2;
                if (top < 0) top = 0;
                g.DrawImage(ico, left, top);

                // When disabled, the color of pixel (2,2) is passed to
                // GraphicsTool.SetImageDisable and the icon is drawn again over the first copy.
                if (!Enabled)
                {
                    Color c = ico.GetPixel(2, 2);
                    GraphicsTool.SetImageDisable(ico, true, c);
                    g.DrawImage(ico, left, top);
                }
            }

            // The text is centered vertically, then shifted by Padding.Top and TextOffsetY, and
            // starts 2 pixels right of the icon.
            int textTop = (int)((Height - fontSize.Height) / 2);
            if (textTop < 0) textTop = 0;

            Color foreColor = GetForeColor();
            var foreBrush = new SolidBrush(foreColor);

            // The font follows Checked itself, not GetCheckedStatus, so numeric mode does not
            // switch the font.
            Font f = Checked ? (SelectedFont != null ? SelectedFont : Font) : Font;
            g.DrawString(Text, f, foreBrush, left + icoSize.Width + 2, textTop + Padding.Top + TextOffsetY);
        }

        /// <summary>
        /// Icon color is SelectedForeColor or ItemForeColor by Checked, Silver when disabled,
        /// always with alpha 180. The Radio1 bitmaps ignore that color. Styles not listed, such as
        /// System and CornChecked, return null, so no icon space is reserved.
        /// </summary>
        private Bitmap GetStyleIcon(Graphics _g)
        {
            Color c = Checked ? SelectedForeColor : ItemForeColor;
            c = Enabled ? c : Color.Silver;
            c = Color.FromArgb(180, c.R, c.G, c.B);
            Bitmap ico = null;
            switch (CheckBoxStyle)
            {
                case CheckBoxCustomStyle.Default:
                    ico = IconProvider.GetOptionCheckBox(_g, Font, c, ItemBoxBackColor, Checked);
                    break;
                case CheckBoxCustomStyle.RadioDefault:
                    ico = IconProvider.GetOptionRadio(_g, Font, c, Checked);
                    break;
                case CheckBoxCustomStyle.Radio1:
                    ico = Checked ? Resources.radio1_true : Resources.radio1_false;
                    break;
            }
            return ico;
        }

        /// <summary>
        /// Checked picks SelectedForeColor unless IsIgnoreChecked. When disabled, the result is
        /// always DisabledForeColor.
        /// </summary>
        private Color GetForeColor()
        {
            Color foreColor = Checked && !IsIgnoreChecked ? SelectedForeColor : ItemForeColor;
            foreColor = Enabled ? foreColor : Color.Silver;

            if (!Enabled)
                foreColor = DisabledForeColor;

            return foreColor;
        }

        /// <summary>
        /// Checked status comes from GetCheckedStatus, so in numeric mode a positive quantity
        /// counts. While hovered and checked, MouseOverBackColor replaces a SelectedBackColor that
        /// is Transparent or equal to ItemBackColor, so the hover still shows. Disabled overrides
        /// every case.
        /// </summary>
        private Color GetBackColor()
        {
            Color backColor = ItemBackColor;
            bool hasCheck = GetCheckedStatus();

            if (hasCheck && !IsIgnoreChecked)
            {
                if (m_isIn)
                {
                    if (SelectedBackColor == Color.Transparent || SelectedBackColor == ItemBackColor)
                        backColor = MouseOverBackColor;
                    else
                        backColor = SelectedBackColor;
                }
                else
                    backColor = SelectedBackColor;
            }
            else
            {
                if (m_isIn)
                    backColor = MouseOverBackColor;
            }
            if (!Enabled)
                backColor = DisabledBackColor;
            return backColor;
        }

        private ArcArgsData ArcArgsData()
        {
            return GraphicsTool.ConvertToArcArguments(ArcAnchor, Radius);
        }

        /// <summary>
        /// Skipped in the designer. The config hands the control, Data and GetItemContentHandler to
        /// RichItemTool so items can fetch content dynamically. The hot areas it returns drive the
        /// mouse handlers.
        /// </summary>
        private void Draw_Items(PaintEventArgs e)
        {
            if (DesignMode)
                return;

            Graphics g = e.Graphics;
            bool hasCheck = GetCheckedStatus();
            // The left and top come from the client area, and the size comes from the whole
            // control.
            var r = ClientRectangle;
            r = new Rectangle(r.Left + Padding.Left, r.Top + Padding.Top,
                    Width - Padding.Left - Padding.Right, Height - Padding.Top - Padding.Bottom);

            List<RichLabelItem> _items = Items;
            Object _data = Data;
            var config = new RichItemGetContentHandlerConfig
                             {
                                 Caller = this,
                                 Data = _data,
                                 GetContentHandler = GetItemContentHandler
                             };

            m_hotAreas = RichItemTool.DrawRichLabel(g, r, _items, _data, config, hasCheck).HotAreas;

            GC.Collect();
        }

        /// <summary>
        /// Draws only for the CornChecked style while Checked, and only with a CornerTip config. A
        /// triangle of config size sits at the top-right corner with a tick string inside.
        /// </summary>
        private void Draw_Corn(PaintEventArgs e)
        {
            if (CheckBoxStyle != CheckBoxCustomStyle.CornChecked || !Checked)
                return;

            Graphics g = e.Graphics;
            CornerTipConfig config = CornerTip;
            if (config == null)
                return;

            AnchorStyles _pos = AnchorStyles.Top;
            int _left = Width - config.Width;
            int _top = 0;
            string _msg = "√";

            var _r = new Rectangle(_left, _top, config.Width, config.Height);
            var arcArgs = GraphicsTool.ConvertToArcArguments(_pos, Radius);
            arcArgs.Shape = "triangle";
            GraphicsPath path = BorderTool.GetArcBorderPath(_r, arcArgs);

            Color fillColor = config.BackColor;
            g.FillPath(new SolidBrush(fillColor), path);

            SizeF mSize = g.MeasureString(_msg, config.Font);
            // Centers the tick, then moves it right by a quarter of the width minus 1. Example:
            // width 20, tick 10 wide gives (20 - 10) / 2 + 20 / 4 - 1 = 9, where 20 / 4 is integer
            // division.
            float ___left = (config.Width - mSize.Width) / 2 + config.Width / 4 - 1;
            int ___top = -2;

            if (___left < 0)
                ___left = 0;
            var position = new PointF(_left + ___left + config.OffseX, _top + ___top + config.OffsetY);
            g.DrawString(_msg, config.Font, new SolidBrush(config.ForeColor), position);
        }

        #endregion

        #region Private Method

        /// <summary>
        /// Only the first NumericTip item with a DisplayMember is changed. An unknown action leaves
        /// the value as read, but it is still clamped at 0 and written back. A positive result sets
        /// Checked; reaching 0 does not clear it, though GetCheckedStatus then reports false from
        /// the quantity.
        /// </summary>
        private void SetQuantity(string _action)
        {
            foreach (RichLabelItem item in Items)
            {
                if (item.LabelType == RichLabelType.NumericTip && !string.IsNullOrEmpty(item.DisplayMember))
                {
                    decimal n = Entity.GetValue<decimal>(Data, item.DisplayMember);

                    switch (_action)
                    {
                        case "add":
                            n += 1;
                            break;
                        case "sub":
                            n -= 1;
                            break;
                        case "clear":
                            n = 0;
                            break;
                    }
                    if (n < 0)
                        n = 0;
                    Entity.SetProperty(Data, item.DisplayMember, n);
                    if (n > 0)
                        Checked = true;
                    break;
                }
            }
        }

        /// <summary>
        /// With no container, or an auto-scrolling Panel, the control always shows. Otherwise its
        /// bottom in screen coordinates is compared with the container's bottom. Example: top at
        /// screen y 500 and Height 30 gives 530; a container bottom at 520 returns false.
        /// </summary>
        private bool ValidateDisplayRange()
        {
            if (DisplayContainer == null)
                return true;
            if (DisplayContainer is Panel && (DisplayContainer as Panel).AutoScroll)
                return true;

            var p = Parent.PointToScreen(Location);
            int y = p.Y + Height;
            int y2 = DisplayContainer.PointToScreen(new Point(0, DisplayContainer.Height)).Y;

            if (y > y2)
                return false;
            return true;
        }

        #endregion
    }
}
