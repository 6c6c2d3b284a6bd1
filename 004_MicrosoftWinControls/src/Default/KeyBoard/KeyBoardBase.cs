/*
 * Provides the shared behaviour of an on-screen keyboard whose keys are Labels, each inside a
 * Panel held by a TableLayoutPanel. The Label's Tag holds the key code, and the Panel's Tag holds
 * a TagData with the key's style, colors and pressed state. Mouse handlers mark a key as pressed
 * and repaint it. KeyClick lets BeforeKeyPress veto a press and then passes the code to
 * ProcessKey, which refocuses the linked form and control and either sends keystrokes with
 * SendKeys or edits the linked control directly. ResetKey reconfigures one key at run time, and
 * KeyPaint draws keys whose style is None.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Microsoft.WinControls.Common;
using Microsoft.WinControls.Default.Numeric;
using Microsoft.WinControls.Default.SelectControl;
using Microsoft.WinControls.Properties;
using System.Drawing.Drawing2D;
using Microsoft.Common;

namespace Microsoft.WinControls.Default.KeyBoard
{
    /// <summary>
    /// Base user control for keyboards. Appearance properties are shared by all keys, while per-key
    /// state lives in each key Panel's TagData.
    /// </summary>
    public class KeyBoardBase : UserControl
    {
        /// <summary>
        /// Caps lock state toggled by SetCapslock; true means letter keys show and send upper case.
        /// </summary>
        bool m_isLock;

        /// <summary>
        /// Called by KeyClick with this control, the clicked Label and its code; returning true
        /// stops ProcessKey from running for that press.
        /// </summary>
        public BeforeBoardKeyPress BeforeKeyPress;

        /// <summary>
        /// Invoked with a null event argument at the start of every ProcessKey call, before focus
        /// is moved to the linked form and control.
        /// </summary>
        public KeyboardDefaultHandler BeforeKeyProcess;

        private System.ComponentModel.IContainer components = null;

        public KeyBoardBase()
        {
            InitializeComponent();
        }

        /// <summary>
        /// When set, mouse-down puts focus back on LinkControl, and the enter, confirm and cancel
        /// codes hide the parent form.
        /// </summary>
        public KeyBoardIcon KeyBoardIcon { get; set; }

        /// <summary>
        /// When set, ProcessKey activates this form before sending keys, so SendKeys output reaches
        /// it rather than the keyboard's own window.
        /// </summary>
        public Form LinkForm { get; set; }

        /// <summary>
        /// Target of keystrokes and direct edits; the clear, delete and amount handlers fall back
        /// to the parent form's active control when this is null.
        /// </summary>
        public Control LinkControl { get; set; }

        private KeyBoardStyle m_keyStyle = KeyBoardStyle.White;

        /// <summary>
        /// ResetKey overwrites the confirm and delete appearance fields whenever it reconfigures a
        /// key named kenter or kdelete, or a key whose code is delete.
        /// </summary>
        private KeyBoardStyle m_keyConfirmStyle = KeyBoardStyle.Green;
        private Color m_keyConfirmForeColor = Color.White;
        private Color m_keyConfirmBackColor = Color.Orange;
        private KeyBoardStyle m_keyDeleteStyle = KeyBoardStyle.Silver;
        private Color m_keyDeleteForeColor = Color.White;
        private Color m_keyDeleteBackColor = Color.Orange;

        private int m_keySpace = 2;
        /// <summary>
        /// 键间距
        /// </summary>
        public int KeySpace
        {
            get
            {
                return this.m_keySpace;
            }
            set
            {
                this.m_keySpace = value;
                this.Refresh();
            }
        }

        /// <summary>
        /// Inset in pixels applied to every side of a key's paint rectangle in KeyPaint.
        /// </summary>
        private int m_keyBorderIndent = 3;
        /// <summary>
        /// 键盘缩进
        /// </summary>
        public int KeyBorderIndent
        {
            get
            {
                return this.m_keyBorderIndent;
            }
            set
            {
                this.m_keyBorderIndent = value;
                this.Refresh();
            }
        }

        private Color m_keyBorderColor = Color.FromArgb(0XD2, 0xD2, 0xD2);
        /// <summary>
        /// 键边框颜色
        /// </summary>
        public Color KeyBorderColor
        {
            get
            {
                return this.m_keyBorderColor;
            }
            set
            {
                this.m_keyBorderColor = value;
                this.Refresh();
            }
        }

        private Color m_keyBackColor = Color.White;
        /// <summary>
        /// 键背景颜色
        /// </summary>
        public Color KeyBackColor
        {
            get
            {
                return this.m_keyBackColor;
            }
            set
            {
                this.m_keyBackColor = value;
                this.Refresh();
            }
        }

        /// <summary>
        /// Unlike most setters here, this one does not call Refresh, so a new radius appears only
        /// at the next repaint.
        /// </summary>
        private int m_keyBorderRadius = 16;
        /// <summary>
        /// 键边框圆角度
        /// </summary>
        public int KeyBorderRadius
        {
            get
            {
                return this.m_keyBorderRadius;
            }
            set
            {
                this.m_keyBorderRadius = value;
            }
        }

        /// <summary>
        /// KeyPaint swaps a pressed key's fore color to this value and restores the saved color
        /// after release; the setter does not repaint.
        /// </summary>
        private Color m_keyClickForeColor = Color.Red;
        /// <summary>
        /// 键鼠标单击颜色
        /// </summary>
        public Color KeyClickForeColor
        {
            get
            {
                return this.m_keyClickForeColor;
            }
            set
            {
                this.m_keyClickForeColor = value;
            }
        }
        /// <summary>
        /// Fill color KeyPaint uses for a pressed key drawn with style None.
        /// </summary>
        private Color m_keyClickBackColor = Color.FromArgb(0XD2, 0xD2, 0xD2);
        /// <summary>
        /// 键背景颜色
        /// </summary>
        public Color KeyClickBackColor
        {
            get
            {
                return this.m_keyClickBackColor;
            }
            set
            {
                this.m_keyClickBackColor = value;
            }
        }


        /// <summary>
        /// 键样式
        /// </summary>
        public KeyBoardStyle KeyStyle 
        {
            get
            {
                return this.m_keyStyle;
            }
            set
            {
                this.m_keyStyle = value;
                this.Refresh();
            }
        }

        /// <summary>
        /// 键样式
        /// </summary>
        public KeyBoardStyle KeyConfirmStyle
        {
            get
            {
                return this.m_keyConfirmStyle;
            }
            set
            {
                this.m_keyConfirmStyle = value;
                this.Refresh();
            }
        }

        /// <summary>
        /// 键样式
        /// </summary>
        public Color KeyConfirmForeColor
        {
            get
            {
                return this.m_keyConfirmForeColor;
            }
            set
            {
                this.m_keyConfirmForeColor = value;
                this.Refresh();
            }
        }

        /// <summary>
        /// 键样式
        /// </summary>
        public Color KeyConfirmBackColor
        {
            get
            {
                return this.m_keyConfirmBackColor;
            }
            set
            {
                this.m_keyConfirmBackColor = value;
                this.Refresh();
            }
        }

        /// <summary>
        /// 删除键样式
        /// </summary>
        public KeyBoardStyle KeyDeleteStyle
        {
            get
            {
                return this.m_keyDeleteStyle;
            }
            set
            {
                this.m_keyDeleteStyle = value;
                this.Refresh();
            }
        }

        /// <summary>
        /// 键样式
        /// </summary>
        public Color KeyDeleteForeColor
        {
            get
            {
                return this.m_keyDeleteForeColor;
            }
            set
            {
                this.m_keyDeleteForeColor = value;
                this.Refresh();
            }
        }

        /// <summary>
        /// 键样式
        /// </summary>
        public Color KeyDeleteBackColor
        {
            get
            {
                return this.m_keyDeleteBackColor;
            }
            set
            {
                this.m_keyDeleteBackColor = value;
                this.Refresh();
            }
        }

        /// <summary>
        /// 回车键作为Tab运行
        /// </summary>
        public bool IsEnterAsTab { get; set; }

        /// <summary>
        /// 屏蔽KeyBoardIcon隐藏功能
        /// </summary>
        public bool IsDisabledHideKey { get; set; }

        /// <summary>
        /// Reconfigures one key. The Label gets the text, the code in its Tag and the fore color.
        /// Its Panel gets a new TagData with the given style, which discards any earlier colors or
        /// click state. The Label must sit in a Panel inside a TableLayoutPanel.
        /// </summary>
        public void ResetKey(Label _key, string _text, string _code, KeyBoardStyle _style, Color _foreColor, int _rowSpan = 1, Bitmap _icon = null)
        {
            _key.Text = _text;
            _key.Tag = _code;
            _key.ForeColor = _foreColor;
            Control tag = _key.Parent as Control;
            TableLayoutPanel table;
            tag.Tag = new TagData()
            {
                Style = _style
            };
            _key.Image = null;
            table = _key.Parent.Parent as TableLayoutPanel;
            // For the delete key, a built-in delete image is shown when neither text nor icon is
            // supplied, and the control-wide delete style and color follow this key.
            if (_code == "delete" || _key.Name == "kdelete")
            {
                if (_icon == null && string.IsNullOrEmpty(_text))
                    _key.Image = GraphicsTool.GetTransparentBackgroundImage(Resources.deleteWhite);

                this.KeyDeleteStyle = _style;
                this.KeyDeleteForeColor = _foreColor;
            }
            else if (_key.Name == "kenter")
            {
                KeyConfirmStyle = _style;
                KeyConfirmForeColor = _foreColor;
            }
            // An empty code hides the key by removing its Panel from the table. The table
            // reference is taken beforehand because the Panel has no parent after removal.
            if (string.IsNullOrEmpty(_code))
            {
                _key.Parent.Parent.Controls.Remove(_key.Parent);
                _key.Parent.Visible = false;
            }
            if (_icon != null)
            {
                _key.Image = _icon;
            }
            // Row span applies only to keys that stay in the table; for example, a span of 2 makes
            // the key cover two rows.
            if (!string.IsNullOrEmpty(_code))
            {
                table.SetRowSpan(_key.Parent, _rowSpan);
            }
            // RefreshFace does nothing in this class; an override can reapply the updated
            // properties before the label repaints.
            this.RefreshFace();
            _key.Refresh();
        }

        /// <summary>
        /// Works like the style overload, but stores explicit back and fore colors in TagData, and
        /// switches the control-wide delete or confirm style to None with these colors.
        /// </summary>
        public void ResetKey(Label _key, string _text, string _code, Color _bgColor, Color _foreColor, int _rowSpan = 1, Bitmap _icon = null)
        {
            _key.Text = _text;
            _key.Tag = _code;
            _key.ForeColor = _foreColor;
            Control tag = _key.Parent as Control;
            TableLayoutPanel table;
            tag.Tag = new TagData()
            {
                BackColor = _bgColor,
                ForeColor = _foreColor
            };
            _key.Image = null;
            table = _key.Parent.Parent as TableLayoutPanel;
            if (_code == "delete" || _key.Name == "kdelete")
            {
                if (_icon == null && string.IsNullOrEmpty(_text))
                    _key.Image = GraphicsTool.GetTransparentBackgroundImage(Resources.deleteWhite);

                this.KeyDeleteStyle = KeyBoardStyle.None;
                this.KeyDeleteBackColor = _bgColor;
                this.KeyDeleteForeColor = _foreColor;
            }
            else if (_key.Name == "kenter")
            {
                KeyConfirmStyle = KeyBoardStyle.None;
                KeyConfirmForeColor = _foreColor;
                this.KeyConfirmBackColor = _bgColor;
            }
            if (string.IsNullOrEmpty(_code))
            {
                // The span is cleared to 1 while the Panel is still in the table; the Panel is
                // then removed and hidden.
                table.SetRowSpan(_key.Parent, 1);
                _key.Parent.Parent.Controls.Remove(_key.Parent);
                _key.Parent.Visible = false;
            }
            if (_icon != null)
            {
                _key.Image = _icon;
            }
            if (!string.IsNullOrEmpty(_code))
            {
                table.SetRowSpan(_key.Parent, _rowSpan);
            }
            this.RefreshFace();
            _key.Refresh();
        }

        public virtual void RefreshFace() {}


        /// <summary>
        /// Sets a built-in key image for the style as the Panel's stretched background after
        /// converting it to a transparent background. Styles without a case here, including None,
        /// clear the background. The image is also recorded in the Panel's TagData when it has one.
        /// </summary>
        protected void SetKeyStyle(Panel _keycc, KeyBoardStyle _style)
        {
            Bitmap bg=null;

            switch (_style)
            {
                case KeyBoardStyle.Blue:
                    bg = Resources.keyBlue;
                    break;
                case KeyBoardStyle.DeepBlue:
                    bg = Resources.keyDeepBlue;
                    break;
                case KeyBoardStyle.Silver:
                    bg = Resources.keySilver;
                    break;
                case KeyBoardStyle.Gray:
                    bg = Resources.keyGray;
                    break;
                case KeyBoardStyle.White:
                    bg = Resources.keyWhite;
                    break;
                case KeyBoardStyle.White01:
                    bg = Resources.keyWite01;
                    break;
                case KeyBoardStyle.Black:
                    bg = Resources.keyBlack;
                    break;
                case KeyBoardStyle.LightRed:
                    bg = Resources.keyLightRed;
                    break;
                case KeyBoardStyle.LightRed01:
                    bg = Resources.keyLightRed01;
                    break;
                case KeyBoardStyle.LightRed02:
                    bg = Resources.keyLightRed02;
                    break;
                case KeyBoardStyle.Yellow:
                    bg = Resources.keyYellow;
                    break;
                case KeyBoardStyle.Orange:
                    bg = Resources.keyOrange;
                    break;
                case KeyBoardStyle.Orange02:
                    bg = Resources.keyOrange02;
                    break;
                case KeyBoardStyle.Green:
                    bg = Resources.keyGreen;
                    break;
            }
            if (bg != null)
            {
                bg = GraphicsTool.GetTransparentBackgroundImage(bg);
            }
            _keycc.BackgroundImageLayout = ImageLayout.Stretch;
            _keycc.BackgroundImage = bg;
            TagData tag = _keycc.Tag as TagData;
            if (tag != null)
            {
                tag.BackgroundImage = _keycc.BackgroundImage;
            }
        }

        /// <summary>
        /// Clicking a key can take focus from the linked control, so focus is put back when an icon
        /// is attached. Marking TagData as clicking and repainting lets KeyPaint draw the pressed
        /// look; the Panel must carry a TagData.
        /// </summary>
        protected void keyMouseDown(object sender, MouseEventArgs e)
        {
            if (this.KeyBoardIcon != null && LinkControl != null && !LinkControl.Focused) 
            {
                LinkControl.Focus();
            }
            Label lb = sender as Label;
            TagData tag = lb.Parent.Tag as TagData;
            tag.IsClicking = true;
            lb.Refresh();
        }

        /// <summary>
        /// Clears the pressed state. If this never runs, TagData still reports not clicking once
        /// one second has passed.
        /// </summary>
        protected void keyMouseUp(object sender, MouseEventArgs e)
        {
            Label lb = sender as Label;
            TagData tag = lb.Parent.Tag as TagData;
            tag.IsClicking = false;
            lb.Refresh();
        }

        /// <summary>
        /// Runs one key code. Focus is moved to the linked form and control first, because SendKeys
        /// types into whatever has focus. Codes are matched case-insensitively.
        /// </summary>
        protected void ProcessKey(string _key , string _keyccName = null)
        {
            if (BeforeKeyProcess != null)
            {
                BeforeKeyProcess.Invoke(this, null);
            }
            if (this.LinkForm != null)
            {
                this.LinkForm.Activate();
                if (this.LinkControl != null)
                {
                    this.LinkControl.Focus();
                }
            }


            switch (_key.ToLower())
            {
                // Hiding the keyboard's form is skipped when IsDisabledHideKey is set.
                case "collapse":
                    if (this.ParentForm != null && !IsDisabledHideKey)
                    {
                        this.ParentForm.Visible = false;
                    }
                    break;
                case "capslock":
                    SetCapslock();
                    break;
                case "del":
                case "delete":
                    ProcessLinkControlDel();
                    break;
                case "back":
                    SendKeys.Send("{Backspace}");
                    break;
                case "clear":
                    this.ClearLinkControl();
                    break;
                // Enter and confirm hide the form only when an icon is attached, then send Tab or
                // Enter depending on IsEnterAsTab.
                case "enter":
                case "confirm":
                    if (this.KeyBoardIcon != null) 
                    {
                        this.ParentForm.Visible = false;
                    }
                    if (this.IsEnterAsTab)
                    {
                        SendKeys.Send("{Tab}");
                    }
                    else
                    {
                        SendKeys.Send("{Enter}");
                    }
                    break;
                case "cancel":
                    if (this.KeyBoardIcon != null) 
                    {
                        this.ParentForm.Visible = false;
                    }
                    break;
                // Close hides the parent form in every case, so ParentForm must not be null here.
                case "close":
                    this.ParentForm.Visible = false;
                    break;
                case ".":
                    SendKeys.Send(".");
                    break;
                // Unlisted codes are passed to SendKeys unchanged, so characters that SendKeys
                // treats specially, such as + or ^, act as modifiers. On a Panel whose name is
                // longer than four characters and contains keym, the code is instead parsed as a
                // decimal and added to the linked control. For example, code 50 adds 50 there, but
                // elsewhere it types the characters 5 and 0.
                default:
                    if (_keyccName != null && _keyccName.Length > 4 && _keyccName.IndexOf("keym") >= 0)
                    {
                        SetLinkControlMoney(decimal.Parse(_key));
                    }
                    else
                    {
                        SendKeys.Send(_key);
                    }
                    break;
            }
            // Marks the icon as focused so KeyBoardForm's delayed hide after deactivation leaves
            // the keyboard open.
            if (this.ParentForm is KeyBoardForm)
            {
                (this.ParentForm as KeyBoardForm).KeyIcon.IsFocused = true;
            }
        }

        /// <summary>
        /// The code comes from the Label's Tag, which must be set. The Panel name is passed so
        /// ProcessKey can recognise amount keys.
        /// </summary>
        protected void KeyClick(object sender, EventArgs e)
        {
            Label key = sender as Label;
            if (BeforeKeyPress != null)
            {
                bool b = BeforeKeyPress.Invoke(this, key, key.Tag.ToString());
                if (b)
                {
                    return;
                }
            }

            ProcessKey(key.Tag.ToString(), key.Parent.Name);
        }


        /// <summary>
        /// While TagData reports a press, the label's own fore color is saved in TagData and
        /// replaced by the click colors; after release the saved color is restored. A missing
        /// TagData gives the enum's zero style and an empty color.
        /// </summary>
        protected void KeyPaint(object sender, PaintEventArgs e)
        {
            Label lb = sender as Label;
            Control cc = lb.Parent;
            TagData tag = cc.Tag as TagData;
            KeyBoardStyle style = (KeyBoardStyle)(tag == null ? 0 : tag.Style);
            Color color = tag == null ? Color.Empty : tag.BackColor;
            string txt = lb.Text;
            if (tag != null && tag.IsClicking)
            {
                if (lb.ForeColor != this.KeyClickForeColor)
                    tag.ForeColor = lb.ForeColor;

                color = KeyClickBackColor;
                lb.ForeColor = KeyClickForeColor;
            }
            else
            {
                if (tag != null && lb.ForeColor == KeyClickForeColor)
                    lb.ForeColor = tag.ForeColor;
            }

            // The key area is the clip rectangle inset by KeyBorderIndent on each side; for
            // example, a 60×40 clip with indent 3 gives a 54×34 rectangle at (3,3).
            int indent = this.KeyBorderIndent;
            Rectangle rect = new Rectangle(  e.ClipRectangle.Left + indent, e.ClipRectangle.Top + indent,
                                            e.ClipRectangle.Width - 2 * indent, e.ClipRectangle.Height - 2 * indent);
            // Only keys with style None and a color are filled here; image styles show the Panel
            // background set by SetKeyStyle.
            if (style == KeyBoardStyle.None && color != Color.Empty)
            {
                // The fill rectangle is one pixel narrower and shorter than the border rectangle.
                Rectangle brect = new Rectangle(rect.Left, rect.Top, rect.Width - 1,rect.Height -1);
                BorderTool.FillArcArea(e.Graphics, brect, color, this.BackColor, this.KeyBorderRadius);
                Graphics g = e.Graphics;
                g.CompositingQuality = CompositingQuality.HighQuality;
                if (!string.IsNullOrEmpty(txt))
                {
                    // Text is centred in the Panel, not in the inset rectangle; for example, text
                    // 20 wide in a 60-wide Panel starts at x = 20.
                    SizeF size = g.MeasureString(lb.Text, lb.Font);
                    float x = (cc.Width - size.Width) / 2;
                    float y = (cc.Height - size.Height) / 2;
                    g.DrawString(lb.Text, lb.Font, new SolidBrush(lb.ForeColor), new PointF(x, y));
                }
                else if(lb.Image != null)
                {
                    // When there is no text, the label image is centred in the Panel in the same
                    // way.
                    Size bgSize = lb.Image.Size;
                    int x = (cc.Width - bgSize.Width) / 2;
                    int y = (cc.Height - bgSize.Height) / 2;
                    Image bg2 = GraphicsTool.GetTransparentBackgroundImage(lb.Image as Bitmap);
                    g.DrawImage(bg2, new PointF(x, y));
                }
            }
            // Keys with style None get a rounded border whether or not they have a fill color.
            if (style == KeyBoardStyle.None)
            {
               BorderTool.DrawArcBorder(e.Graphics, rect, this.KeyBorderColor, this.KeyBorderRadius);
            }
        }

        /// <summary>
        /// Matches the exact runtime type name, so a subclass of these controls falls to the
        /// default branch and only has its Text cleared. NumericUpDownUC is reset to 0, and
        /// WinSelect has both its text and value cleared.
        /// </summary>
        private void ClearLinkControl()
        {
            Control ctl = this.LinkControl ?? this.ParentForm.ActiveControl;
            if (ctl == null)
                return;
            switch (ctl.GetType().Name)
            {
                case "NumericUpDownUC":
                    (ctl as NumericUpDownUC).Value = 0;
                    break;
                case "TextBoxUC":
                    (ctl as TextBoxUC).Text = "";
                    break;
                case "TextBoxEx":
                    (ctl as TextBoxEx).Text = "";
                    break;
                case "WinSelect":
                    (ctl as WinSelect).Text = "";
                    (ctl as WinSelect).Value = "";
                    break;
                default:
                    ctl.Text = "";
                    break;
            }
        }

        /// <summary>
        /// Adds an amount to the linked control's content. For text controls, empty text takes the
        /// amount, no selection adds it ("20" plus 50 gives "70"), and a selection replaces the
        /// text with the amount. Existing text must parse as a decimal.
        /// </summary>
        private void SetLinkControlMoney(decimal _val)
        {
            Control ctl = this.LinkControl ?? this.ParentForm.ActiveControl;
            if (ctl == null)
                return;
            switch (ctl.GetType().Name)
            {
                case "NumericUpDownUC":
                    (ctl as NumericUpDownUC).Value += _val;
                    break;
                case "TextBoxUC":
                    var tb = (ctl as TextBoxUC);
                    if (string.IsNullOrEmpty(tb.TextBox.Text))
                        tb.Text = _val.ToString();
                    else if (string.IsNullOrEmpty(tb.TextBox.SelectedText))
                        tb.Text = (decimal.Parse(tb.Text) + _val).ToString();
                    else
                        tb.Text = _val.ToString();
                    break;
                case "TextBoxEx":
                    var tbx = (ctl as TextBoxEx);
                    if (string.IsNullOrEmpty(tbx.Text))
                        tbx.Text = _val.ToString();
                    else if (string.IsNullOrEmpty(tbx.SelectedText))
                        tbx.Text = (decimal.Parse(tbx.Text) + _val).ToString();
                    else
                        tbx.Text = _val.ToString();
                    break;
                // For WinSelect, the sum goes into its inner TextBox, while empty text or a
                // selection sets Value.
                case "WinSelect":
                    var sl = (ctl as WinSelect);
                    if (string.IsNullOrEmpty(sl.Text))
                    {
                        sl.Value = sl.Text = _val.ToString();
                    }
                    else if (string.IsNullOrEmpty(sl.TextBox.SelectedText))
                    {
                        sl.TextBox.Text = (decimal.Parse(sl.TextBox.Text) + _val).ToString();
                    }
                    else
                        sl.Value = _val.ToString();
                    break;
                // Other controls have no selection check: the amount is added whenever Text is not
                // empty.
                default:
                    if (string.IsNullOrEmpty(ctl.Text))
                        ctl.Text = _val.ToString();
                    else
                        ctl.Text = (decimal.Parse(ctl.Text) + _val).ToString();
                    break;
            }
        }

        /// <summary>
        /// Sends Backspace when the caret is at the end of non-empty text, where Delete would
        /// remove nothing. For example, in "123" with the caret at 3 it removes the 3. In every
        /// other case, including unknown control types and empty text, it sends Delete.
        /// </summary>
        private void ProcessLinkControlDel()
        {
            Control ctl = this.LinkControl ?? this.ParentForm.ActiveControl;
            if (ctl == null)
                return;
            TextBox txt = null;
            NumericUpDown con = null;
            switch (ctl.GetType().Name)
            {
                case "NumericUpDown":
                    con = ctl as NumericUpDown;
                    break;
                case "NumericUpDownUC":
                    con = (ctl as NumericUpDownUC).NumericBox;
                    break;
                case "TextBox":
                    txt = ctl as TextBox;
                    break;
                case "TextBoxUC":
                    txt = (ctl as TextBoxUC).TextBox;
                    break;
                case "TextBoxEx":
                    txt = ctl as TextBox;
                    break;
                case "WinSelect":
                    txt = (ctl as WinSelect).TextBox;
                    break;
            }
            // A NumericUpDown keeps its caret in an inner text box, so its position is read
            // through the property path TextBox.SelectionStart.
            bool b = false;
            if (txt != null && !string.IsNullOrEmpty(txt.Text) && txt.SelectionStart == txt.Text.Length)
            {
                SendKeys.Send("{Backspace}");
                b = true;
            }
            else if (con != null && !string.IsNullOrEmpty(con.Text) && con.GetValue<int>("TextBox.SelectionStart") == con.Text.Length)
            {
                SendKeys.Send("{Backspace}");
                b = true;
            }
            if (!b)
            {
                SendKeys.Send("{Delete}");
            }
        }

        /// <summary>
        /// Works only when the control has a child named tblcc holding TableLayoutPanels, with tbl2
        /// containing keyCAPSLOCK. Each Panel in those tables must hold, as its first child, a
        /// Label with a string Tag. The caps key caption is updated to match the new state.
        /// </summary>
        private void SetCapslock()
        {
            if (!this.Controls.ContainsKey("tblcc"))
                return;
            Control cc = this.Controls["tblcc"];
            this.m_isLock = !this.m_isLock;
            (((
                ((cc).Controls["tbl2"]).Controls)["keyCAPSLOCK"]).Controls)[0].Text = this.m_isLock ? "小写" : "大写";
            // Tables are copied to a list before the nested loops. The foreach over tblcc's
            // controls requires every child to be a TableLayoutPanel.
            List<TableLayoutPanel> tbls = new List<TableLayoutPanel>();
            foreach (TableLayoutPanel tb in cc.Controls)
            {
                tbls.Add(tb);
            }
            foreach (TableLayoutPanel tbl in tbls)
            {
                foreach (Control c in tbl.Controls)
                {
                    Panel p = c as Panel;
                    Label lb = p.Controls[0] as Label;
                    string s = lb.Tag as String;
                    // Only single-letter codes change. Both Text and Tag are rewritten so the next
                    // press sends the new case; for example, code a becomes A when locked.
                    if (s.Length == 1 && (s.CompareTo("a") >= 0 && s.CompareTo("z") <= 0 || s.CompareTo("A") >= 0 && s.CompareTo("Z") <= 0))
                    {
                        lb.Text = this.m_isLock ? s.ToUpper() : s.ToLower();
                        lb.Tag = lb.Text;
                    }
                }
            }

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }

    /// <summary>
    /// Per-key state kept in each key Panel's Tag: style, colors, background image and a pressed
    /// flag.
    /// </summary>
    public class TagData
    {
        public KeyBoardStyle Style { get; set; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public Image BackgroundImage { get; set; }

        private DateTime m_lastTime = DateTime.Parse("1900-01-01 00:00:00");
        private bool m_isClicking;
        /// <summary>
        /// Reads true only within one second of being set true. For example, if pressed at 0 ms, it
        /// reads true at 900 ms and false at 1000 ms even without a mouse-up, so a lost release
        /// stops showing as pressed.
        /// </summary>
        public bool IsClicking
        {
            get
            {
                return this.m_isClicking ? (DateTime.Now - this.m_lastTime).TotalMilliseconds < 1000 : false;
            }
            set
            {
                this.m_isClicking = value;
                if (value)
                {
                    this.m_lastTime = DateTime.Now;
                }
            }
        }
    }
}
