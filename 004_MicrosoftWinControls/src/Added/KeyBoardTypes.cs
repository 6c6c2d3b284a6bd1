/*
 * Provides the small button that pops up an on-screen keyboard for an input, a user control that
 * wraps one TextBox, and option enums and delegates for keyboard, numeric and check-box-list
 * controls. On the first click, and again after its form has been disposed, KeyBoardIcon builds a
 * KeyBoardForm around the assigned KeyBoard and gives both of them the icon and the linked
 * control. Each later click toggles that form: a shown form is hidden, while a hidden one is
 * placed by the anchor, shown owned by the anchor's form, and focus is returned to the input.
 * IsFocused is set on mouse down and cleared by the linked control's Leave.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.WinControls.Default.KeyBoard
{
    /// <summary>Key looks; each maps to one of the key background images.</summary>
    public enum KeyBoardStyle { None, White, White01, Silver, Gray, Black, Blue, DeepBlue, LightRed, LightRed01, LightRed02, Yellow, Orange, Orange02, Green }

    public enum KeyBoarType { Full, Numeric }

    public delegate bool BeforeBoardKeyPress(KeyBoardBase sender, Label key, string code);

    public delegate void KeyboardDefaultHandler(object sender, EventArgs e);

    /// <summary>
    /// Small keyboard button placed beside an input. A click shows (or hides) a KeyBoardForm
    /// holding <see cref="KeyBoard"/> just under <see cref="LinkControl"/>; the keys then type into
    /// that control. IsFocused tells the form whether the input side still has the user's attention.
    /// </summary>
    public class KeyBoardIcon : Control
    {
        private Control m_linkControl;
        private KeyBoardForm m_form;

        public KeyBoardIcon()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
            Size = new Size(24, 18);
            Cursor = Cursors.Hand;
        }

        [Browsable(false)]
        public bool IsFocused { get; set; }

        [Browsable(false)]
        public KeyBoardBase KeyBoard { get; set; }

        [Browsable(false)]
        public Control LinkControl
        {
            get { return m_linkControl; }
            set
            {
                // The handler is taken off the old control first, so a replaced control can no
                // longer clear IsFocused, and assigning the same control again leaves a single
                // subscription.
                if (m_linkControl != null) m_linkControl.Leave -= linkControl_Leave;
                m_linkControl = value;
                if (m_linkControl != null) m_linkControl.Leave += linkControl_Leave;
            }
        }

        [Browsable(false)]
        public KeyBoardForm KeyBoardForm { get { return m_form; } }

        private void linkControl_Leave(object sender, EventArgs e)
        {
            IsFocused = false;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            IsFocused = true;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (KeyBoard == null) return;
            // The form is built once and reused, and it is rebuilt only after it has been closed
            // and disposed.
            if (m_form == null || m_form.IsDisposed)
            {
                KeyBoard.KeyBoardIcon = this;
                KeyBoard.LinkControl = LinkControl;
                Size size = KeyBoard.Size;
                m_form = new KeyBoardForm(KeyBoard) { KeyIcon = this, LinkControl = LinkControl };
                // The client area is the keyboard size, at least 100 by 60, plus 8; a 300 by 120
                // keyboard gives 308 by 128, and a 50 by 40 one gives 108 by 68.
                m_form.ClientSize = new Size(Math.Max(size.Width, 100) + 8, Math.Max(size.Height, 60) + 8);
            }
            // A click while the form is showing hides it, so the icon works as a toggle.
            if (m_form.Visible) { m_form.Visible = false; return; }
            // Without a linked control the form is placed and owned by the icon itself.
            Control anchor = LinkControl ?? this;
            m_form.Location = Common.UIAssistor.GetPopupFormPosition(anchor, m_form);
            m_form.Show(anchor.FindForm());
            // Focus goes back to the input so that the typed keys land there.
            if (LinkControl != null) LinkControl.Focus();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            var body = new Rectangle(1, 2, Width - 3, Height - 5);
            using (var pen = new Pen(Enabled ? ForeColor : SystemColors.GrayText))
            {
                g.DrawRectangle(pen, body);
                // The body minus a 2 px margin on each side is split into five, and four keys per
                // row are drawn; at the default 24 by 18 size the body is 21 wide, giving (21 - 4)
                // / 5 = 3.
                int keyW = Math.Max(2, (body.Width - 4) / 5);
                for (int row = 0; row < 2; row++)
                    for (int i = 0; i < 4; i++)
                        g.DrawRectangle(pen, body.X + 2 + i * (keyW + 1), body.Y + 2 + row * 4, keyW - 1, 2);
                g.DrawLine(pen, body.X + 4, body.Bottom - 3, body.Right - 4, body.Bottom - 3);
            }
        }
    }

    /// <summary>A user control wrapping one TextBox; Text reads and writes the inner box.</summary>
    public class TextBoxUC : UserControl
    {
        private readonly TextBox m_textBox;

        public TextBoxUC()
        {
            m_textBox = new TextBox { Dock = DockStyle.Fill, BorderStyle = BorderStyle.FixedSingle };
            Controls.Add(m_textBox);
            // The height follows the inner box as created, so the control matches a single-line
            // TextBox.
            Height = m_textBox.Height;
        }

        public TextBox TextBox { get { return m_textBox; } }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return m_textBox.Text; }
            set { m_textBox.Text = value; }
        }
    }
}

namespace Microsoft.WinControls.Default.Numeric
{
    public enum NumeriButtonStyle { None, Default, Circle }
}

namespace Microsoft.WinControls.Default.CheckBoxList
{
    public enum CheckBoxCustomStyle { System, Default, RadioDefault, Radio1, CornChecked }

    public enum SelectedStyle { BottomLine, SolidborderTopBottom }

    public enum ArrangeMode { Flow, Vertical }
}
