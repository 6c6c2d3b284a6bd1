/*
 * Draws a list of rich label items (text, lists, numeric spinners, images, tip badges, spinner and
 * clear icons, bottom lines) into one rectangle with GDI+, and collects clickable hot areas for
 * them. DrawRichLabel walks the items in order. It keeps a layout cursor, sends each item to
 * DrawText, DrawImage, DrawTip or an icon drawer, and each of these places the item through
 * GetRichElementBounts. Content comes from properties of the data object, or from a callback on
 * the calling control that CallCustomHandler reaches through the shared config. GetHotArea stores
 * each hot area on its item. Hit-testing later sets IsIn, and the next draw reads IsIn to pick
 * mouse-over colors.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows;
using System.Windows.Forms;
using Microsoft.Common;
using Microsoft.WinControls.Default.CheckBoxList;
using Microsoft.WinControls.Default.DataGrid;
using Microsoft.WinControls.Default.ListView;

namespace Microsoft.WinControls.Common
{
    public class RichItemTool
    {
        /// <summary>
        /// Returns OffsetY, the height used by the lines that were ended, and the hot areas built
        /// during this pass. The Graphics text-rendering hint and smoothing mode are changed per
        /// item and restored before returning, so the caller's Graphics settings survive.
        /// </summary>
        public static RichItemsDrawResult DrawRichLabel(Graphics _g, Rectangle _rect, List<RichLabelItem> _items, object _data, RichItemGetContentHandlerConfig _args, bool _checked = false)
        {
            TextRenderingHint oldTextRenderingHint = _g.TextRenderingHint;
            SmoothingMode oldSmoothMode = _g.SmoothingMode;

            // _icc_sx/_icc_sy are the fixed origin of the rectangle, and _icc_ox/_icc_oy are the
            // cursor offset from that origin. Items docked Auto or Top are placed at origin plus
            // cursor.
            Rectangle _icc = _rect;
            int _icc_sx = _icc.X;
            int _icc_sy = _icc.Y;
            int _icc_ox = 0;
            int _icc_oy = 0;

            // Tallest item on the current line. It becomes the line height when a Top item or a
            // fill-line item ends the line.
            int _max_height = 0;
            Rectangle _icc_drawn_bounds = _icc;//元素画出的矩形
            List<HotArea> _hotAreas = new List<HotArea>();

            foreach (RichLabelItem _item in _items)
            {
                if (!_item.Visible) continue;

                // Reset for every item, so an item that draws nothing, such as an empty text or an
                // unchecked icon, leaves the height, hot areas and Auto advance untouched.
                _icc_drawn_bounds = Rectangle.Empty;
                _g.TextRenderingHint = _item.Quality;

                // A RightMargin of -9999 is treated as 0. Only the BottomLine case reads it, to
                // stretch or shrink the line past the rectangle's right edge.
                int rightMargin = _item.RightMargin == -9999 ? 0 : _item.RightMargin;

                string action = "";
                bool isCreateArea = false;

                switch (_item.LabelType)
                {
                    case RichLabelType.Text:
                    case RichLabelType.List:
                    case RichLabelType.NumericSpinner:
                        // Text, List and NumericSpinner items share DrawText. DrawText returns
                        // Rectangle.Empty when it has no text, and then no hot area is made.
                        _icc_drawn_bounds = DrawText(_g, _icc, _icc_sx, _icc_sy, _icc_ox, _icc_oy, _item, _data, _args, _checked);
                        if (IsCreateHotArea(_item) && _icc_drawn_bounds != Rectangle.Empty)
                        {
                            isCreateArea = true;
                            action = _item.Action;
                        }
                        break;
                    case RichLabelType.Image:
                        // Images always get non-empty bounds, because DrawImage falls back to a
                        // blank bitmap, so no empty check is needed before marking the hot area.
                        _icc_drawn_bounds = DrawImage(_g, _icc, _icc_sx, _icc_sy, _icc_ox, _icc_oy, _item, _data, _args, _checked);
                        if (IsCreateHotArea(_item))
                        {
                            isCreateArea = true;
                            action = _item.Action;
                        }
                        break;
                    case RichLabelType.NumericTip:
                    case RichLabelType.TextTip:
                        // DrawTip returns the computed bounds even when the badge is not drawn, so
                        // a hidden tip still takes its place in the layout and can still be
                        // clicked.
                        _icc_drawn_bounds = DrawTip(_g, _icc, _icc_sx, _icc_sy, _icc_ox, _icc_oy, _item, _data, _args, _checked);
                        if (IsCreateHotArea(_item))
                        {
                            isCreateArea = true;
                            action = _item.Action;
                        }
                        break;
                    case RichLabelType.CircleAdd:
                    case RichLabelType.CircleSubtract:
                        // The add, subtract and clear icons are drawn, and made clickable, only
                        // when _checked is true. For unchecked rows _icc_drawn_bounds stays empty,
                        // so it adds nothing to the row height or the Auto advance below.
                        if (_checked)
                        {
                            string _text = _item.LabelType == RichLabelType.CircleAdd ? "+" : "-";
                            // Unlike ArrowSubtract and ButtonClear, the circle icons add the
                            // item's OffsetX/OffsetY to the cursor position here.
                            // GetRichElementBounts then adds those offsets again for Auto and Top
                            // docking.
                            _icc_drawn_bounds = GetRichElementBounts(_icc, _item, _icc_sx + _icc_ox + _item.OffsetX, _icc_sy + _icc_oy + _item.OffsetY, _item.Width, _item.Height, 0, 0);
                            NumericSpinnerData spinnerData = CreateNumericSpinnerConfig(_item);
                            IconProvider.DrawSpinnerChar(_g, _icc_drawn_bounds, spinnerData, _text, Color.Empty);

                            // The action string is what the hot area reports, so a click handler
                            // can tell add from subtract.
                            action = _text == "+" ? "add" : "sub";
                            isCreateArea = true;
                        }
                        break;

                    case RichLabelType.ArrowSubtract:
                        if (_checked)
                        {
                            string _text = _item.LabelType == RichLabelType.ArrowSubtract ? "-" : "+";
                            _icc_drawn_bounds = GetRichElementBounts(_icc, _item, _icc_sx + _icc_ox, _icc_sy + _icc_oy, _item.Width, _item.Height, 0, 0);
                            NumericSpinnerData spinnerData = CreateNumericSpinnerConfig(_item);

                            // Draws an arrow-style glyph in the icon bounds, and the hot area
                            // reports the action "sub".
                            IconProvider.DrawSpinnerArrow(_g, _icc_drawn_bounds, spinnerData, _text);
                            action = "sub";
                            isCreateArea = true;
                        }
                        break;
                    case RichLabelType.ButtonClear:
                        if (_checked)
                        {
                            _icc_drawn_bounds = GetRichElementBounts(_icc, _item, _icc_sx + _icc_ox, _icc_sy + _icc_oy, _item.Width, _item.Height, 0, 0);
                            NumericSpinnerData spinnerData = CreateNumericSpinnerConfig(_item);

                            // The clear button is a framed rectangle with the item's Text. Its hot
                            // area reports "clear".
                            IconProvider.DrawRectText(_g, _icc_drawn_bounds, spinnerData);
                            action = "clear";
                            isCreateArea = true;
                        }
                        break;
                    case RichLabelType.BottomLine:
                        // The bottom line is drawn relative to the rectangle's own edges, not the
                        // cursor. Its bounds stay empty, so it never changes the line height or
                        // the layout.
                        Point p1 = new Point(_icc.Left + _item.OffsetX, _icc.Bottom + _item.OffsetY);
                        Point p2 = new Point(_icc.Right + rightMargin, p1.Y);
                        _g.DrawLine(new Pen(_item.BorderColor, _item.BorderWidth), p1, p2);
                        break;
                }

                // Three flags must all pass before a hot area is made. The item must be marked
                // IsHotArea, the case must have asked for an area (which also needs the item
                // enabled and visible for text, image and tip types), and something must have been
                // drawn.
                if (_item.IsHotArea)
                {
                    if (isCreateArea && _icc_drawn_bounds != Rectangle.Empty)
                    {
                        CreateHotArea(_item, _icc, _icc_drawn_bounds, _args, _hotAreas, action);
                    }
                }

                // Example: Auto items 14 and 18 pixels tall, then a Top item 16 pixels tall.
                // _max_height goes 14, 18, 18, so the line advances by 18.
                if (_icc_drawn_bounds != Rectangle.Empty && _icc_drawn_bounds.Height > _max_height) _max_height = _icc_drawn_bounds.Height;

                // A Top item, or any item with IsFillLine, closes the current line. The cursor
                // returns to the left and moves down by the tallest height seen. Continuing the
                // example, with Auto widths 30 and 40 the cursor x goes 0, 30, 70, and the Top
                // item is placed at x 70. Afterwards the cursor x is 0 and y is 18.
                if (_item.Dock == ContentItemDockStyle.Top || _item.IsFillLine)
                {
                    // A fill-line item docked Bottom sits at the rectangle's bottom, so it does
                    // not move the cursor or reset the line height.
                    if (_item.Dock == ContentItemDockStyle.Bottom) continue;

                    _icc_ox = 0;
                    _icc_oy += _max_height;
                    _max_height = 0;
                }
                else if (_item.Dock == ContentItemDockStyle.Auto)
                {
                    // Auto items sit side by side. The cursor moves right by the drawn width with
                    // no gap. An empty item adds 0, because its bounds are Rectangle.Empty.
                    _icc_ox += _icc_drawn_bounds.Width + 0; //在此处柔性设置左右间距
                }
            }
            _g.TextRenderingHint = oldTextRenderingHint;//还原
            _g.SmoothingMode = oldSmoothMode;

            // Items after the last line break add nothing to OffsetY. Only finished lines count
            // toward the reported height.
            RichItemsDrawResult ret = new RichItemsDrawResult();
            ret.OffsetY = _icc_oy;
            ret.HotAreas = _hotAreas;
            return ret;
        }

        /// <summary>
        /// Copies an item's colors, font and text into the structure that IconProvider's spinner,
        /// arrow and framed-text drawers take.
        /// </summary>
        private static NumericSpinnerData CreateNumericSpinnerConfig(RichLabelItem _item)
        {
            NumericSpinnerData config = new NumericSpinnerData();
            config.BorderWidth = _item.BorderWidth;
            config.BorderColor = _item.BorderColor;
            // The mouse-over fore color is used only when the item's hot area, from the last draw,
            // is marked IsIn by a hit-test and a mouse-over color has been set.
            config.ForeColor = _item.HotArea != null && _item.HotArea.IsIn && _item.MouseOverForeColor != Color.Empty ? _item.MouseOverForeColor : _item.ForeColor;
            config.BackColor = _item.BackColor;
            config.ParentColor = _item.ParentColor;
            config.Font = _item.Font;
            config.Text = _item.Text;
            return config;
        }

        /// <summary>
        /// Builds the item's hot area from its drawn bounds and adds it, or three sub-areas for a
        /// numeric spinner, to _hotAreas. Each call to GetHotArea also replaces _item.HotArea, so
        /// the item keeps the last area built here.
        /// </summary>
        private static void CreateHotArea(RichLabelItem _item, Rectangle _srect, Rectangle _irect, RichItemGetContentHandlerConfig _args, List<HotArea> _hotAreas, string _action)
        {
            HotArea hotArea;
            //设置可操作区域的编辑参数
            if (_args.Caller is DataGridView)
            {
                hotArea = GetHotArea(_item, _irect);
                // Inside a DataGridView the area is made relative to the cell rectangle _srect and
                // then moved by the configured offsets. Example: drawn area at (105,42) in a cell
                // at (100,40) with offsets (0,0) becomes (5,2).
                hotArea.Bounds = new Rectangle(hotArea.Bounds.Left - _srect.Left + _args.HotAreaOffsetX, hotArea.Bounds.Top - _srect.Top + _args.HotAreaOffsetY, hotArea.Bounds.Width, hotArea.Bounds.Height);
            }
            else
            {
                hotArea = GetHotArea(_item, _irect);
            }

            //在此处扩展处理不同的RichLabel类型
            switch (_item.LabelType)
            {
                // The spinner's area is split into a left button, a middle text box and a right
                // button, each ButtonWidth wide at the sides. Example: area (0,0,100,24) with
                // ButtonWidth 20 gives (0,0,20,24), (20,0,60,24) and (80,0,20,24), before the text
                // box gets the click-offset widening.
                case RichLabelType.NumericSpinner:
                    RichSpinnerData spinner = _item.NumericSpinner;
                    Rectangle bounds = hotArea.Bounds;

                    Rectangle leftButtonBounds = new System.Drawing.Rectangle(bounds.Left, hotArea.Bounds.Top, spinner.ButtonWidth, hotArea.Bounds.Height);
                    HotArea harea = GetHotArea(_item, leftButtonBounds);
                    // The left and right button areas take the exact button rectangle. The
                    // click-offset widening that GetHotArea applied is overwritten.
                    harea.Bounds = leftButtonBounds;
                    harea.Action = spinner.LetButtonName;
                    _hotAreas.Add(harea);

                    Rectangle textAreaBounds = new System.Drawing.Rectangle(hotArea.Bounds.Left + spinner.ButtonWidth, hotArea.Bounds.Top, hotArea.Bounds.Width - 2 * spinner.ButtonWidth, hotArea.Bounds.Height);
                    // The text-box area keeps GetHotArea's widened bounds. Its Action is then set
                    // to the spinner's text-box name.
                    harea = GetHotArea(_item, textAreaBounds);
                    harea.Action = spinner.TextBoxName;
                    _hotAreas.Add(harea);

                    Rectangle rightButtonBounds = new Rectangle(hotArea.Bounds.Right - spinner.ButtonWidth, hotArea.Bounds.Top, spinner.ButtonWidth, hotArea.Bounds.Height);
                    harea = GetHotArea(_item, rightButtonBounds);
                    harea.Bounds = rightButtonBounds;
                    harea.Action = spinner.RightButtonName;
                    _hotAreas.Add(harea);
                    break;
                // Every other type adds the single area, with the action chosen by DrawRichLabel
                // in place of the item name that GetHotArea set.
                default:
                    hotArea.Config = _item;
                    hotArea.Action = _action;
                    _hotAreas.Add(hotArea);
                    break;
            }

            // GetHotArea always sets Config to the item, so this copies the item's Enabled flag
            // onto hotArea, the area built first.
            if (hotArea.Config != null && hotArea.Config is RichLabelItem) hotArea.Enable = _item.Enabled;
        }


        /// <summary>
        /// Hit-tests the areas in list order and returns the first that contains the point, marking
        /// it IsIn. Each area checked before the match is cleared to not-in. Areas after the match
        /// keep their previous IsIn.
        /// </summary>
        public static HotArea GetHotArea(List<HotArea> _hotAreas, int _x, int _y)
        {
            if (_hotAreas == null) return null;

            foreach (HotArea ha in _hotAreas)
            {
                ha.IsIn = false;
                Rectangle area = ha.Bounds;
                // Edges are excluded because the comparisons are strict. For Bounds (10,10,20,20),
                // x=10 and x=30 miss and x=11 hits.
                if (_x > area.X && _x < area.X + area.Width && _y > area.Y && _y < area.Y + area.Height)
                {
                    ha.IsIn = true;
                    return ha;
                }
            }

            return null;
        }

        /// <summary>
        /// Single-area form of the hit-test above, with the same strict edges. It clears IsIn
        /// first, so a miss always leaves the area marked not-in.
        /// </summary>
        public static bool IsHotArea(HotArea _area, int _x, int _y)
        {
            if (_area == null) return false;

            _area.IsIn = false;
            Rectangle area = _area.Bounds;
            if (_x > area.X && _x < area.X + area.Width && _y > area.Y && _y < area.Y + area.Height)
            {
                _area.IsIn = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Places, paints and writes one text-like item, and returns its bounds, or Rectangle.Empty
        /// when the resolved text is empty. _sx/_sy is the rectangle origin and _ox/_oy the layout
        /// cursor.
        /// </summary>
        private static Rectangle DrawText(Graphics _g, Rectangle _icc, int _sx, int _sy, int _ox, int _oy, RichLabelItem _item, object _data, RichItemGetContentHandlerConfig _args, bool _checked)
        {
            #region  图形处理

            SmoothingMode oldSmoothMode = _g.SmoothingMode;
            TextRenderingHint oldTextRenderingHint = _g.TextRenderingHint;

            #region  定义字体和颜色
            // A missing font is filled in on the item itself, so later calls, including
            // GetDefaultLineCount just below, always see a font.
            if (_item.Font == null) _item.Font = new Font("宋体", 9, FontStyle.Italic);
            #endregion

            string defaultText = "";
            if (!string.IsNullOrEmpty(_item.DisplayMember))
            {
                // The default text is the data object's property named by DisplayMember, read as a
                // string. It stays "" when no member is configured.
                defaultText = Entity.GetComplexProperty<string>(_data, _item.DisplayMember);
            }

            // The line count the default text needs at the rectangle's width. It is passed to
            // custom content handlers.
            int _dl = GetDefaultLineCount(_g, _icc, _item, _data, defaultText);

            _g.SmoothingMode = SmoothingMode.HighQuality;

            #region 在绘制Text前获取bounds值
            // When the item has static Text, a preliminary bounds is computed and stored in
            // _args.Bounds before GetText runs. The DataGridViewEx content handler receives
            // _args.Bounds, so this order matters.
            if (!string.IsNullOrEmpty(_item.Text))
            {
                SizeF arealSize1 = _g.MeasureString(_item.Text, _item.Font, _icc.Width);
                Rectangle realBounds = GetRichElementBounts(_icc, _item, _sx + _ox, _sy + _oy, (int)arealSize1.Width, (int)arealSize1.Height, 2, (int)arealSize1.Width);
                // Y is made relative to the rectangle's top, while X stays absolute.
                realBounds = new Rectangle(realBounds.X, realBounds.Y - _sy, realBounds.Width, realBounds.Height);
                _args.Bounds = realBounds;
            }
            #endregion

            string _text = GetText(_g, _item, _data, defaultText, _dl, _args);

            SizeF areaSize = _g.MeasureString(_text, _item.Font, _icc.Width);

            int _x = _sx + _ox, _y = _sy + _oy;

            int area_width = (int)areaSize.Width;
            int area_height = (int)areaSize.Height;
            // TextWidth acts as a minimum width. Wider measured text keeps its own width.
            if (_item.TextWidth > area_width) area_width = _item.TextWidth;

            // The _ow of 2 adds two pixels of width around the text. The measured width is also
            // passed as _tw for Bottom_Center centering.
            Rectangle _icc_drawn_bounds = GetRichElementBounts(_icc, _item, _x, _y, area_width, area_height, 2, area_width);

            // With IsDrawWhenEmpty off, empty text draws nothing and returns Empty, which adds no
            // height, advance or hot area.
            if (!_item.IsDrawWhenEmpty && string.IsNullOrEmpty(_text))
            {
                _icc_drawn_bounds = Rectangle.Empty;
                return _icc_drawn_bounds;
            }

            // Selection picks the border and back colors. A set mouse-over back color replaces the
            // back color while the hot area is IsIn, and a disabled item overrides both.
            Color _BorderColor = !_checked ? _item.BorderColor : _item.SelectedBorderColor;
            Color _BackColor = !_checked ? _item.BackColor : _item.SelectedBackColor;
            _BackColor = _item.HotArea != null && _item.HotArea.IsIn && _item.MouseOverBackColor != Color.Empty ? _item.MouseOverBackColor : _BackColor;

            if (!_item.Enabled)
            {
                _BorderColor = _item.DisabledBorderColor;
                _BackColor = _item.DisabledBackColor;
            }
            // Square corners are used only when Radius is 0 and no ArcArgs are set. Otherwise
            // BorderTool paints a rounded shape, with ParentColor for the corners outside it.
            if (_item.Radius == 0 && _item.ArcArgs == null)
            {
                //背景色矩形
                if (_item.BorderWidth > 0 && _BorderColor != Color.Empty)
                {
                    // Both fills cover the same rectangle, so when a back color is set it paints
                    // over the border fill.
                    _g.FillRectangle(new SolidBrush(_BorderColor), _icc_drawn_bounds);
                }
                if (_BackColor != Color.Empty) //设置了背景颜色
                {
                    _g.FillRectangle(new SolidBrush(_BackColor), _icc_drawn_bounds);
                }
            }
            else
            {
                Rectangle _icc_client_bounds = new Rectangle(_icc_drawn_bounds.Left, _icc_drawn_bounds.Top, _icc_drawn_bounds.Width, _icc_drawn_bounds.Height);
                if (_item.ArcArgs == null)
                    BorderTool.FillArcArea(_g, _icc_client_bounds, _BackColor, _item.ParentColor, _item.Radius);
                else
                    BorderTool.FillArcArea(_g, _icc_client_bounds, _BackColor, _item.ParentColor, _item.ArcArgs, true);

                // The border rectangle is one pixel wider and taller than the filled area.
                _icc_client_bounds = new Rectangle(_icc_client_bounds.Left, _icc_client_bounds.Top, _icc_client_bounds.Width + 1, _icc_client_bounds.Height + 1);
                if (_item.ArcArgs == null)
                    BorderTool.DrawArcBorder(_g, _icc_client_bounds, _BorderColor, _item.Radius, 1);
                else
                    BorderTool.DrawArcBorder(_g, _icc_client_bounds, _BorderColor, _item.ArcArgs, true);
            }

            // Spinner chrome is drawn over the background and under the value text.
            if (_item.LabelType == RichLabelType.NumericSpinner && !string.IsNullOrEmpty(_text))
            {
                DrawNumericSpinner(_g, _item, _icc_drawn_bounds);
            }

            // Fore color priority: mouse-over color while hovered, then selected or normal color,
            // then Silver for a disabled item.
            Color _foreColor = _item.HotArea != null && _item.HotArea.IsIn && _item.MouseOverForeColor != Color.Empty ? _item.MouseOverForeColor : !_checked ? _item.ForeColor : _item.SelectedForeColor;
            if (!_item.Enabled)
            {
                _foreColor = Color.Silver;
            }

            SolidBrush b = new SolidBrush(_foreColor);

            _x = 0;
            _y = 0;


            // Re-measured against the final drawn width, so vertical centering uses the wrapped
            // height.
            areaSize = _g.MeasureString(_text, _item.Font, _icc_drawn_bounds.Width);

            if (_item.TextWidth > area_width) area_width = _item.TextWidth;

            // X is always the left edge of the bounds. Center and Right alignment come from the
            // StringFormat inside the layout rectangle, not from moving X.
            StringAlignment alignment = StringAlignment.Near;
            switch (_item.TextHorizontalAlign)
            {
                case TextHorizontalAlign.Left:
                    _x = _icc_drawn_bounds.Left;
                    break;
                case TextHorizontalAlign.Center:
                    _x = _icc_drawn_bounds.Left;
                    alignment = StringAlignment.Center;
                    break;
                case TextHorizontalAlign.Right:
                    _x = _icc_drawn_bounds.Left;
                    alignment = StringAlignment.Far;
                    break;
                default:
                    _x = _icc_drawn_bounds.Left;
                    break;
            }

            switch (_item.TextVerticalAlign)
            {
                case TextVerticalAlign.Top:
                    _y = _icc_drawn_bounds.Top;
                    break;
                case TextVerticalAlign.Middle:
                    // Example: bounds 24 tall and text 14 tall give _dy 5. Text taller than the
                    // bounds gives a negative _dy, which the clamp below limits at the rectangle
                    // top.
                    int _dy = (int)(_icc_drawn_bounds.Height - areaSize.Height) / 2;
                    _y = _icc_drawn_bounds.Top + _dy;
                    break;
                default:
                    _y = _icc_drawn_bounds.Top;
                    break;
            }

            if (_y < _icc.Top) _y = _icc.Top;

            _g.TextRenderingHint = _item.Quality;

            // Width of the layout rectangle for DrawString: the item's Width if set, else
            // TextWidth if positive, else the drawn width.
            if (_item.Width == 0)
                area_width = _item.TextWidth > 0 ? _item.TextWidth : _icc_drawn_bounds.Width;
            else
                area_width = _item.Width;

            StringFormat stringFormat = new StringFormat { Alignment = alignment };
            Rectangle bounds = new Rectangle(_x + _item.TextOffsetX, _y + _item.TextOffsetY, area_width, _icc_drawn_bounds.Height);
            _g.DrawString(_text, _item.Font, b, bounds, stringFormat);
            //还原
            _g.SmoothingMode = oldSmoothMode;
            _g.TextRenderingHint = oldTextRenderingHint;
            #endregion

            // With IsDrawWhenEmpty on and no text, the background is still painted, but Empty is
            // returned, so the item takes no layout space and gets no hot area.
            if (!string.IsNullOrEmpty(_text))
            {
                return _icc_drawn_bounds;
            }

            return Rectangle.Empty;
        }

        /// <summary>
        /// Paints the middle text box of a spinner between the two button columns, draws its two
        /// separating lines and centers the optional button captions in the side columns.
        /// </summary>
        private static void DrawNumericSpinner(Graphics _g, RichLabelItem _item, Rectangle _irect)
        {
            Rectangle rectangle = Rectangle.Empty;
            RichSpinnerData numericSpinner = _item.NumericSpinner;
            Color color = _item.Enabled ? numericSpinner.TextBoxBackColor : numericSpinner.DisabledTextBoxBackColor;
            var brush = new SolidBrush(color);
            // Example: bounds (0,0,100,24) with ButtonWidth 20 give the text box (20,1,58,22).
            int width = _irect.Width - 2 * numericSpinner.ButtonWidth - 2;
            rectangle = new Rectangle(_irect.Left + numericSpinner.ButtonWidth, _irect.Top + 1, width, _irect.Height - 2);
            _g.FillRectangle(brush, rectangle);

            color = _item.Enabled ? _item.BorderColor : Color.FromArgb(210, 210, 210);
            var pen = new Pen(color, 1);
            int sx, sy, ex, ey;
            sx = rectangle.Left;
            sy = rectangle.Top;
            ex = rectangle.Left;
            // The separator lines run from the text-box top down by the full bounds height less
            // one. In the example they sit at x 20 and 78, from y 1 to 24.
            ey = rectangle.Top + _irect.Height - 1;
            _g.DrawLine(pen, sx, sy, ex, ey);

            sx = rectangle.Right;
            sy = rectangle.Top;
            ex = rectangle.Right;
            ey = rectangle.Top + _irect.Height - 1;
            _g.DrawLine(pen, sx, sy, ex, ey);

            var color2 = _item.Enabled ? numericSpinner.ButtonForeColor : Color.Silver;
            var buttonTextBrush = new SolidBrush(color2);

            if (!string.IsNullOrEmpty(numericSpinner.LeftButtonText))
            {
                Rectangle buttonBounds = new Rectangle(_irect.Left, _irect.Top, numericSpinner.ButtonWidth, rectangle.Height);
                var s = _g.MeasureString(numericSpinner.LeftButtonText, numericSpinner.ButtonFont);
                // Each caption is centered in its ButtonWidth column using its measured size. A
                // caption wider than the column gets a negative offset and spills to the left of
                // the column.
                float x = buttonBounds.Left + (numericSpinner.ButtonWidth - s.Width) / 2;
                float y = buttonBounds.Top + (_irect.Height - s.Height) / 2;
                _g.DrawString(numericSpinner.LeftButtonText, numericSpinner.ButtonFont, buttonTextBrush, x, y);
            }


            if (!string.IsNullOrEmpty(numericSpinner.RightButtonText))
            {
                Rectangle buttonBounds = new Rectangle(_irect.Right - numericSpinner.ButtonWidth, _irect.Top, numericSpinner.ButtonWidth, rectangle.Height);
                var s = _g.MeasureString(numericSpinner.RightButtonText, numericSpinner.ButtonFont);
                float x = buttonBounds.Left + (numericSpinner.ButtonWidth - s.Width) / 2;
                float y = buttonBounds.Top + (_irect.Height - s.Height) / 2;
                _g.DrawString(numericSpinner.RightButtonText, numericSpinner.ButtonFont, buttonTextBrush, x, y);
            }
        }

        /// <summary>
        /// Resolves the item's image, draws it at the computed bounds and returns those bounds.
        /// </summary>
        private static Rectangle DrawImage(Graphics _g, Rectangle _srect, int _sx, int _sy, int _ox, int _oy, RichLabelItem _item, object _data, RichItemGetContentHandlerConfig _args, bool _checked)
        {
            int bm = _item.BottomMargin == -9999 ? 0 : _item.BottomMargin;

            #region  处理图片 默认图片来源于当前数据对象关联的动态值
            Image image = GraphicsTool.GetImageByData(_data, _item.DisplayMember, null);
            // The image comes first from the data object's DisplayMember value. GetImage_Default
            // may replace it through the caller's handler when the item does not use default
            // content and parameters are supplied.
            image = GetImage_Default(_g, _item, _data, image, _args) as Image;
            #endregion
            #region  考察用户是否使用了配置方式指定图片处理方式
            // When a content handler is configured, CallCustomHandler is called again with the
            // result so far. A null from it discards the earlier image.
            if (_args.GetContentHandler != null)
            {
                image = CallCustomHandler(_g, _item, image, 0, _args) as Image;
            }
            #endregion

            if (image == null)
            {
                // A missing image becomes a blank bitmap of the item's size, 16×16 when it has
                // none, so layout and hot areas still get real bounds.
                image = new System.Drawing.Bitmap(_item.Width == 0 ? 16 : _item.Width, _item.Height == 0 ? 16 : _item.Height);
            }

            // A Top-docked image is stretched to the rectangle's width and to its height less
            // BottomMargin, where -9999 counts as 0. Other docks use the image's own size.
            int _iw = _item.Dock == ContentItemDockStyle.Top ? _srect.Width : image.Width;
            int _ih = _item.Dock == ContentItemDockStyle.Top ? _srect.Height - bm : image.Height;

            // One extra pixel of width is added before placement.
            Rectangle _icc_drawn_bounds = GetRichElementBounts(_srect, _item, _sx + _ox, _sy + _oy, _iw + 1, _ih, 0, 0);
            _g.DrawImage(image, _icc_drawn_bounds);
            // The drawn bounds are stored on the image's Tag, which is visible to any code holding
            // the same image.
            image.Tag = _icc_drawn_bounds;
            return _icc_drawn_bounds;
        }

        /// <summary>
        /// Places a tip badge at the item's fixed Width and Height, and draws it as a circle with
        /// text only when the resolved content calls for it.
        /// </summary>
        private static Rectangle DrawTip(Graphics _g, Rectangle _srect, int _sx, int _sy, int _ox, int _oy, RichLabelItem _item, object _data, RichItemGetContentHandlerConfig _args, bool _checked)
        {

            #region  处理文本内容数据
            string defaultTipContent = Entity.GetValue<string>(_data, _item.DisplayMember);
            // The tip text goes through GetText with a line count of 1. NumericTip uses the
            // default text path, and TextTip uses the list path.
            string _tipContent = GetText(_g, _item, _data, defaultTipContent, 1, _args);
            #endregion

            Rectangle _icc_drawn_bounds = GetRichElementBounts(_srect, _item, _sx + _ox, _sy + _oy, _item.Width, _item.Height, 0, 0);

            bool isDrawTip = false;
            switch (_item.LabelType)
            {
                case RichLabelType.NumericTip:
                    // A NumericTip shows non-numeric text, or a number above zero. "3" and "abc"
                    // are drawn; "0", "-2" and empty are not.
                    isDrawTip = !string.IsNullOrEmpty(_tipContent) && (!NumericTool.IsNumeric(_tipContent, true) || decimal.Parse(_tipContent) > 0);
                    break;
                case RichLabelType.TextTip:
                    isDrawTip = !string.IsNullOrEmpty(_tipContent);
                    break;
            }
            //绘制提示图标
            if (isDrawTip)
            {
                IconProvider.DrawCircleTip(_g, _icc_drawn_bounds, _item.BorderWidth, _item.BorderColor, _item.ForeColor, _item.BackColor, _item.Font,
                    _tipContent, _item.TextOffsetX, _item.TextOffsetY);
            }

            return _icc_drawn_bounds;
        }

        //根据设置的位置参数 获取元素绘制的矩形坐标 _ow文本两边空余值
        private static Rectangle GetRichElementBounts(Rectangle _icc, RichLabelItem _item, int _ox, int _oy, int _width, int _height, int _ow, int _tw = 0)
        {
            // Turns a size and a cursor position (_ox/_oy, already including the origin) into a
            // rectangle for the item's Dock. Only Auto and Top use the cursor; the other docks
            // anchor to _icc's edges. A Dock value not matched below leaves the position at (0,0).
            // The item's Width, Height, BottomMargin and offset sizes are applied afterwards.
            Rectangle _icc_drawn_bounds = new Rectangle();

            #region  根据布局确定矩形坐标
            #region 自动
            if (_item.Dock == ContentItemDockStyle.Auto)
            {
                // IsFillHeight makes an Auto item as tall as the rectangle, less its vertical
                // offset.
                if (_item.IsFillHeight)
                {
                    _height = _icc.Height - _item.OffsetY;
                }
                _icc_drawn_bounds = new Rectangle(_ox + _item.OffsetX, _oy + _item.OffsetY, _width + _ow, _height);
            }
            #endregion
            #region 换行
            else if (_item.Dock == ContentItemDockStyle.Top)
            {
                // Top is placed like Auto at the cursor. The difference is that DrawRichLabel
                // starts a new line after it.
                _icc_drawn_bounds = new Rectangle(_ox + _item.OffsetX, _oy + _item.OffsetY, _width + _ow, _height);
            }
            #endregion
            #region 上-左
            else if (_item.Dock == ContentItemDockStyle.Top_Left)
            {
                int posX = _icc.Left + _item.OffsetX;
                int posY = _icc.Top + _item.OffsetY;
                _icc_drawn_bounds = new Rectangle(posX, posY, _width + _ow, _height);
            }
            #endregion

            #region 上-中
            else if (_item.Dock == ContentItemDockStyle.Top_Center)
            {
                // A negative centering gap is clamped to 0, so content wider than the rectangle
                // starts at its left edge instead of to its left.
                int _cx = (_icc.Width - _width) / 2;
                if (_cx < 0) _cx = 0;
                int posX = _icc.Left + _cx + _item.OffsetX;
                int posY = _icc.Top + _item.OffsetY;
                _icc_drawn_bounds = new Rectangle(posX, posY, _width + _ow, _height);
            }
            #endregion
            #region 上-右
            else if (_item.Dock == ContentItemDockStyle.Top_Right)
            {
                // Right-anchored docks subtract only _width, so the _ow padding extends past the
                // right edge.
                int posX = _icc.Right - _width + _item.OffsetX;
                int posY = _icc.Top + _item.OffsetY;
                _icc_drawn_bounds = new Rectangle(posX, posY, _width + _ow, _height);
            }
            #endregion

            #region 中-中
            else if (_item.Dock == ContentItemDockStyle.Center)
            {
                // Example: rectangle (0,0,100,40), size 30×10 with _ow 2 and no offsets gives
                // (35,15,32,10).
                int posX = _icc.Left + (_icc.Width - _width) / 2 + _item.OffsetX;
                int posY = _icc.Top + (_icc.Height - _height) / 2 + _item.OffsetY;
                _icc_drawn_bounds = new Rectangle(posX, posY, _width + _ow, _height);
            }
            #endregion


            #region 底部-整行
            else if (_item.Dock == ContentItemDockStyle.Bottom)
            {
                int posX = _icc.Left + _item.OffsetX;
                int posY = _icc.Bottom - _height + _item.OffsetY;
                // Bottom spans the rectangle's full width plus OffsetWidth, and adds OffsetHeight
                // to the height.
                _icc_drawn_bounds = new Rectangle(posX, posY, _icc.Width + _item.OffsetWidth, _height + _item.OffsetHeight);
            }
            #endregion
            #region 底部-左
            else if (_item.Dock == ContentItemDockStyle.Bottom_Left)
            {
                int posX = _icc.Left + _item.OffsetX;
                int posY = _icc.Bottom - _height + _item.OffsetY;
                _icc_drawn_bounds = new Rectangle(posX, posY, _width + _ow, _height);
            }
            #endregion

            #region 底部-中
            else if (_item.Dock == ContentItemDockStyle.Bottom_Center)
            {
                // Bottom_Center centers on _tw, the text width, when it is set, and on _width
                // otherwise.
                int _cx = (_icc.Width - (_tw > 0 ? _tw : _width)) / 2;
                if (_cx < 0) _cx = 0;
                int posX = _icc.Left + _cx + _item.OffsetX;
                int posY = _icc.Bottom - _height + _item.OffsetY;
                _icc_drawn_bounds = new Rectangle(posX, posY, _width + _ow, _height);
            }
            #endregion
            #region 底部-右
            else if (_item.Dock == ContentItemDockStyle.Bottom_Right)
            {
                int posX = _icc.Right - _width + _item.OffsetX;
                int posY = _icc.Bottom - _height + _item.OffsetY;
                _icc_drawn_bounds = new Rectangle(posX, posY, _width + _ow, _height);
            }
            #endregion
            #region 中-左
            else if (_item.Dock == ContentItemDockStyle.Middle_Left)
            {
                int posX = _icc.Left + _item.OffsetX;
                int posY = _icc.Top + (_icc.Height - _height) / 2 + _item.OffsetY;
                _icc_drawn_bounds = new Rectangle(posX, posY, _width + _ow, _height);
            }
            #endregion

            #region 中-右
            else if (_item.Dock == ContentItemDockStyle.Middle_Right)
            {
                int posX = _icc.Right - _width + _item.OffsetX;
                int posY = _icc.Top + (_icc.Height - _height) / 2 + _item.OffsetY;
                _icc_drawn_bounds = new Rectangle(posX, posY, _width + _ow, _height);
            }
            #endregion

            #endregion

            // A positive item Width or Height overrides the placed size, and
            // OffsetWidth/OffsetHeight are always added on top. Without a fixed Height, a
            // BottomMargin other than -9999 sets the height to the rectangle height less that
            // margin.
            int _iw = _icc_drawn_bounds.Width;
            if (_item.Width > 0)
            {
                _iw = _item.Width;
            }
            _iw += _item.OffsetWidth;//偏移量 
            int _ih = _icc_drawn_bounds.Height;
            if (_item.Height > 0)
            {
                _ih = _item.Height;
                if (_item.Dock == ContentItemDockStyle.Bottom)
                {
                    // With a fixed Height, a Bottom item is moved so its bottom edge meets the
                    // rectangle's bottom at the new height.
                    _icc_drawn_bounds = new Rectangle(_icc_drawn_bounds.Left + _item.OffsetX, _icc.Bottom - _ih + _item.OffsetY, _icc_drawn_bounds.Width + _item.OffsetWidth, _icc_drawn_bounds.Height + _item.OffsetHeight);
                }
            }
            else
            {
                if (_item.BottomMargin != -9999)
                    _ih = _icc.Height - _item.BottomMargin;
            }

            _ih += _item.OffsetHeight;
            // The final rectangle keeps the placed position and takes the adjusted size.
            _icc_drawn_bounds = new Rectangle(_icc_drawn_bounds.Left, _icc_drawn_bounds.Top, _iw, _ih);

            return _icc_drawn_bounds;
        }

        //获取文本信息
        private static string GetText(Graphics _g, RichLabelItem _item, object _data, string _defaultText, int _defaultLineCount, RichItemGetContentHandlerConfig _args)
        {
            // Text and NumericTip use the default path, and every other type uses the list path. A
            // positive MaxLength then truncates and appends an ellipsis. With MaxLength 5,
            // "abcdefgh" becomes "abcde…", six characters.
            string _text = "";
            if (_item.LabelType == RichLabelType.Text || _item.LabelType == RichLabelType.NumericTip)
                _text = GetText_Default(_g, _item, _data, _defaultText, _defaultLineCount, _args);
            else
                _text = GetText_List(_g, _item, _data, _defaultText, _defaultLineCount, _args);

            //最大字符数过滤
            if (_item.MaxLength > 0 && _text != null && _text.Length > _item.MaxLength)
                _text = _text.Substring(0, _item.MaxLength) + "…";

            return _text;
        }

        /// <summary>
        /// Uses the data-bound default text when IsDefaultContent is set. Otherwise it asks the
        /// caller's handler, and a null result or a missing caller gives "".
        /// </summary>
        private static string GetText_Default(Graphics _g, RichLabelItem _item, object _data, string _defaultText, int _defaultLineCount, RichItemGetContentHandlerConfig _args)
        {
            string _text = "";
            if (_item.IsDefaultContent) //使用数据关联的默认值
            {
                _text = _defaultText;
            }
            else  //使用用户自定义方式获取数据
            {
                if (_args != null && _args.Caller != null)
                {
                    object ret = CallCustomHandler(_g, _item, _defaultText, _defaultLineCount, _args);
                    if (ret != null) _text = ret.ToString();
                }
            }
            if (!string.IsNullOrEmpty(_text) && !string.IsNullOrEmpty(_item.Format))
            {
                // Format is a template in which {0} is replaced by the text. "({0})" with "7"
                // gives "(7)". Empty text is never formatted.
                _text = _item.Format.Replace("{0}", _text);
            }
            return _text;
        }

        /// <summary>
        /// Same as the default path, except that when both DisplayMember and ChildDisplayMember are
        /// set, the default text becomes ChildDisplayMember read from the object found at
        /// DisplayMember.
        /// </summary>
        private static string GetText_List(Graphics _g, RichLabelItem _item, object _data, string _defaultText, int _defaultLineCount, RichItemGetContentHandlerConfig _args)
        {
            string _text = "";
            if (!string.IsNullOrEmpty(_item.DisplayMember) && !string.IsNullOrEmpty(_item.ChildDisplayMember))
            {
                Object child = Entity.GetValue<Object>(_data, _item.DisplayMember);
                _defaultText = Entity.GetValueString(child, _item.ChildDisplayMember, null, false);
            }
            if (_item.IsDefaultContent) //使用数据关联的默认值
            {
                _text = _defaultText;
            }
            else  //使用用户自定义方式获取数据
            {
                if (_args != null && _args.Caller != null)
                {
                    object ret = CallCustomHandler(_g, _item, _defaultText, _defaultLineCount, _args);
                    if (ret != null) _text = ret.ToString();
                }
            }
            if (!string.IsNullOrEmpty(_text) && !string.IsNullOrEmpty(_item.Format))
            {
                _text = _item.Format.Replace("{0}", _text);
            }
            return _text;
        }

        /// <summary>
        /// 获取当前富元素项目的图像
        /// </summary>
        private static object GetImage_Default(Graphics _g, RichLabelItem _item, Object _data, object _defaultValue, RichItemGetContentHandlerConfig _args)
        {
            // With default content, the data-bound image is returned unchanged. Otherwise the
            // handler is asked only when a caller and parameters are present.
            if (_item.IsDefaultContent) return _defaultValue; //使用默认值

            object _ret = _defaultValue;
            if (_args != null && _args.Caller != null && _args.Parameters != null)
            {
                _ret = CallCustomHandler(_g, _item, _defaultValue, 0, _args);
            }
            return _ret;
        }

        private static bool IsCreateHotArea(RichLabelItem _item)
        {
            // An area is made only for items that are marked as hot areas, enabled and visible.
            return _item.IsHotArea && _item.Enabled && _item.Visible;
        }

        //调用自定义回调
        private static object CallCustomHandler(Graphics _g, RichLabelItem _item, object _defaultValue, int _defaultLineCount, RichItemGetContentHandlerConfig _args)
        {
            // Dispatches on the caller's exact runtime type name, so any other type, including a
            // subclass with a different name, gets null.
            object _ret = null;
            string _caller = _args.Caller.GetType().Name;
            switch (_caller)
            {
                #region DataGridViewEx单元格操作
                case "DataGridViewEx":
                    DataGridViewEx _dgv = _args.Caller as DataGridViewEx;
                    if (_dgv.GetCellItemContentHandler != null)
                    {
                        // For a DataGridViewEx, Parameters must hold the column at index 0 and the
                        // cell at index 1. The handler also receives the row data, cell value,
                        // default value, line count and the _args.Bounds set by DrawText.
                        DataGridViewColumn _dgvc = _args.Parameters[0] as DataGridViewColumn;
                        DataGridViewCell _dgvcell = _args.Parameters[1] as DataGridViewCell;
                        _ret = _dgv.GetCellItemContentHandler(_g, _dgvc, _dgvcell, _item, _args.Data, _args.Value, _defaultValue, _defaultLineCount, _args.Bounds);
                    }
                    break;
                #endregion
                #region CheckListBox操作
                case "CheckBoxEx":
                    Microsoft.WinControls.Default.CheckBoxList.CheckBoxEx _ckbx = _args.Caller as Microsoft.WinControls.Default.CheckBoxList.CheckBoxEx;
                    if (_ckbx.GetItemContentHandler != null)
                    {
                        // A CheckBoxEx passes itself and its own Data to its handler, not
                        // _args.Data.
                        _ret = _ckbx.GetItemContentHandler.Invoke(_g, _ckbx, _item, _ckbx.Data, _defaultValue, _defaultLineCount);
                    }
                    break;
                    #endregion
            }
            return _ret;
        }

        /// <summary>
        /// 获取可点击区域
        /// </summary>
        private static HotArea GetHotArea(RichLabelItem _item, Rectangle _rect)
        {
            // A positive per-axis click offset wins over the shared ClickOffset. The rectangle
            // grows by the offset on every side, with its start clamped at 0.
            int _ox = _item.ClickOffsetX > 0 ? _item.ClickOffsetX : _item.ClickOffset;
            int _oy = _item.ClickOffsetY > 0 ? _item.ClickOffsetY : _item.ClickOffset;
            int sx = _rect.X - _ox;
            if (sx < 0) sx = 0;
            int sy = _rect.Y - _oy;
            if (sy < 0) sy = 0;
            // Example: rect (3,5,20,10) with ClickOffset 4 gives x 0 (clamped from -1), y 1, width
            // 28, height 18. The clamp moves the start but does not shrink the width.
            Rectangle _nr = new Rectangle(sx, sy, _rect.Width + 2 * _ox, _rect.Height + 2 * _oy);
            HotArea _area = new HotArea() { Action = _item.Name, Config = _item, Bounds = _nr };
            // The area is stored on the item, so the next draw can read IsIn for mouse-over
            // colors.
            _item.HotArea = _area;
            return _area;
        }

        /// <summary>
        /// 获取文本的默认行数
        /// </summary>
        /// <returns></returns>
        private static int GetDefaultLineCount(Graphics _g, Rectangle _icc, RichLabelItem _item, Object _data, string _defaultText)
        {
            // Estimates how many lines the default text needs at the rectangle's width, by
            // dividing its wrapped height by the height of a one-line sample string.
            if (_item.Font == null) return 1;
            SizeF _size1 = _g.MeasureString(_defaultText, _item.Font, _icc.Width);
            SizeF _size2 = _g.MeasureString("P高", _item.Font, _icc.Width);
            float _dl = _size1.Height / _size2.Height;
            // Fractions round up. A ratio of 40/14 ≈ 2.86 gives 3, and 28/14 = 2 gives 2.
            if ((int)_dl != _dl)
            {
                return (int)_dl + 1;
            }
            else return (int)_dl;
        }
    }

}
