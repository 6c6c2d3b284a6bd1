using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Common;
using Microsoft.WinControls.Base;
using Microsoft.WinControls.Common;

namespace Microsoft.WinControls.Default.SelectControl
{
    public enum SelectMode { One, Multi }

    /// <summary>The drop button's look; names starting "Sys" take the system button look (every name has 3+ letters).</summary>
    public enum SelectButtonStyle { None, Arrow, Ellipsis, SysArrow, SysEllipsis }

    /// <summary>Select: the button opens the caller's pick-list form; Dynamic: typing shows the filter list; Static: Enter or the button shows it.</summary>
    public enum SearchDialogPresentMode { Select, Dynamic, Static }

    public enum DialogPresentPosition { ScreenCetner, WinSelectLeftTopAndWidth }

    public enum ReturnValueType { None, Text, Value, Custom }

    public delegate void WinSelectAfterSelected(WinSelect sender, object data);

    public delegate void SearchHandler(WinSelect sender, Form popupForm, string text);

    public delegate void AfterConfirmHandler(object sender, object data);

    /// <summary>A pop-up list that a WinSelect drives: it forwards Up/Down/Enter and reads the result through AfterConfirm.</summary>
    public interface SelectDialogInterface
    {
        InitFaceHandler InitFaceHandler { get; set; }
        AfterConfirmHandler AfterConfirm { get; set; }
        bool IsDialog { get; set; }
        bool IsHideWhenDeactivate { get; set; }
        WinSelect EditControl { get; set; }
        SelectMode SelectMode { get; set; }
        void ProcessKey(Keys key);
    }

    /// <summary>
    /// TextBox with a grey prompt shown while it is empty, hook fields for its owner, select-all on
    /// enter and Enter-as-Tab.
    /// </summary>
    public class TextBoxEx : TextBox
    {
        private string m_inputPrompt;

        public MouseEventHandler CustomMouseDown;
        public EventHandler CustomEnter;
        public EventHandler CustomLeave;
        public EventHandler CustomTextChanged;
        public KeyEventHandler CustomKeyDown;
        public KeyEventHandler CustomKeyUp;

        public string InputPrompt { get { return m_inputPrompt; } set { m_inputPrompt = value; Invalidate(); } }
        public bool IsShowInputPrompt { get; set; }
        public bool IsShowInputPromptWhenFocused { get; set; }
        public bool IsSelectTextWhenEnter { get; set; }
        public bool IsSendTabWhenEnter { get; set; }
        public int PromptOffsetY { get; set; }

        /// <summary>True when the prompt is to be drawn now.</summary>
        public bool IsPromptVisible
        {
            get
            {
                return IsShowInputPrompt && !string.IsNullOrEmpty(InputPrompt) && TextLength == 0
                    && (!Focused || IsShowInputPromptWhenFocused);
            }
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == 0x000F && IsPromptVisible && IsHandleCreated)
                using (Graphics g = CreateGraphics()) DrawPrompt(g);
        }

        private void DrawPrompt(Graphics g)
        {
            TextRenderer.DrawText(g, InputPrompt, Font, new Point(1, PromptOffsetY), SystemColors.GrayText, BackColor);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (CustomMouseDown != null) CustomMouseDown(this, e);
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            if (IsSelectTextWhenEnter) SelectAll();
            if (CustomEnter != null) CustomEnter(this, e);
            Invalidate();
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            if (CustomLeave != null) CustomLeave(this, e);
            Invalidate();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (CustomTextChanged != null) CustomTextChanged(this, e);
            Invalidate();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (CustomKeyDown != null) CustomKeyDown(this, e);
            if (e.KeyCode == Keys.Enter && IsSendTabWhenEnter)
            {
                e.SuppressKeyPress = true;
                Control outer = Parent is UserControl ? Parent : this;
                Form form = FindForm();
                if (form != null) form.SelectNextControl(outer, !e.Shift, true, true, true);
            }
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (CustomKeyUp != null) CustomKeyUp(this, e);
        }
    }

    /// <summary>Base of the WinSelect pop-up lists: shown without taking focus from the text box.</summary>
    public class SelectDialogBase : FlatPopupBase
    {
        public SelectDialogBase()
        {
            TopMost = true;
            Size = new Size(200, 180);
        }

        protected override bool ShowWithoutActivation { get { return true; } }
    }

    /// <summary>
    /// The filter list of a single-select WinSelect. The WinSelect's SearchHandler fills it with
    /// <see cref="SetData"/>; Up/Down move, Enter or a click confirm: the chosen item's text and value
    /// are written back with EditControl.SetData("dialog", …) and AfterConfirm gets the item. With
    /// no item the list shows <see cref="NoFoundPrompt"/>.
    /// </summary>
    public class FrmDropDownListOne : SelectDialogBase, SelectDialogInterface
    {
        protected readonly ListBox listBox;
        protected readonly Label lblPrompt;
        private List<object> m_items = new List<object>();

        public FrmDropDownListOne()
        {
            listBox = CreateList();
            listBox.Dock = DockStyle.Fill;
            listBox.BorderStyle = BorderStyle.None;
            listBox.IntegralHeight = false;
            listBox.FormattingEnabled = true;
            listBox.Format += (s, e) => e.Value = GetItemText(e.ListItem);
            listBox.MouseClick += (s, e) => { if (listBox.IndexFromPoint(e.Location) >= 0) OnItemClick(); };
            lblPrompt = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, ForeColor = SystemColors.GrayText, Visible = false };
            contentPanel.Padding = new Padding(2);
            contentPanel.Controls.Add(listBox);
            contentPanel.Controls.Add(lblPrompt);
        }

        protected virtual ListBox CreateList() { return new ListBox(); }

        public InitFaceHandler InitFaceHandler { get; set; }
        public AfterConfirmHandler AfterConfirm { get; set; }
        public bool IsDialog { get; set; }
        public WinSelect EditControl { get; set; }
        public SelectMode SelectMode { get; set; }

        /// <summary>Shown in place of the list when the search found nothing.</summary>
        public string NoFoundPrompt { get; set; } = "没有找到匹配的项";

        /// <summary>Member of each item shown in the list and written to the WinSelect's Text.</summary>
        public string DisplayMember { get; set; }
        /// <summary>Member of each item written to the WinSelect's Value.</summary>
        public string ValueMember { get; set; }

        /// <summary>The items shown now.</summary>
        public List<object> Items { get { return m_items; } }

        /// <summary>Shows the items of the list (any list source), the first one selected.</summary>
        public void SetData(object list)
        {
            m_items = list.ConvertObjectToList<object>();
            listBox.BeginUpdate();
            listBox.Items.Clear();
            listBox.Items.AddRange(m_items.ToArray());
            listBox.EndUpdate();
            bool none = m_items.Count == 0;
            lblPrompt.Text = NoFoundPrompt;
            lblPrompt.Visible = none;
            listBox.Visible = !none;
            if (!none && SelectMode == SelectMode.One) listBox.SelectedIndex = 0;
        }

        public string GetItemText(object item)
        {
            return string.IsNullOrEmpty(DisplayMember) ? Convert.ToString(item) : item.GetValue<string>(DisplayMember);
        }

        public object GetItemValue(object item)
        {
            return string.IsNullOrEmpty(ValueMember) ? item : item.GetProperty(ValueMember);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible && EditControl != null) Width = Math.Max(Width, EditControl.Width);
            if (Visible && InitFaceHandler != null) InitFaceHandler(this);
        }

        protected virtual void OnItemClick() { Confirm(); }

        public virtual void ProcessKey(Keys key)
        {
            if (listBox.Items.Count == 0) return;
            switch (key)
            {
                case Keys.Up:
                    listBox.SelectedIndex = Math.Max(0, listBox.SelectedIndex - 1);
                    break;
                case Keys.Down:
                    listBox.SelectedIndex = Math.Min(listBox.Items.Count - 1, listBox.SelectedIndex + 1);
                    break;
                case Keys.Enter:
                    Confirm();
                    break;
            }
        }

        /// <summary>Writes the selected item back to the WinSelect and raises AfterConfirm.</summary>
        public virtual void Confirm()
        {
            object item = listBox.SelectedItem;
            if (item == null) return;
            Visible = false;
            if (EditControl != null) EditControl.SetData("dialog", GetItemText(item), GetItemValue(item), item, true);
            if (AfterConfirm != null) AfterConfirm(this, item);
            if (IsDialog) DialogResult = DialogResult.OK;
        }
    }

    /// <summary>
    /// The multi-select filter list: items are checked; Enter confirms all checked items, written
    /// back as texts and values joined by ",", with the list of items as the tag.
    /// </summary>
    public class FrmDropDownListMutil : FrmDropDownListOne
    {
        public FrmDropDownListMutil()
        {
            ((CheckedListBox)listBox).CheckOnClick = true;
        }

        protected override ListBox CreateList() { return new CheckedListBox(); }

        /// <summary>A click only checks or unchecks the item; Enter confirms the checked ones.</summary>
        protected override void OnItemClick() { }

        public List<object> GetCheckedItems()
        {
            return ((CheckedListBox)listBox).CheckedItems.Cast<object>().ToList();
        }

        public override void Confirm()
        {
            List<object> items = GetCheckedItems();
            Visible = false;
            string text = string.Join(",", items.Select(GetItemText));
            string value = string.Join(",", items.Select(x => Convert.ToString(GetItemValue(x))));
            if (EditControl != null) EditControl.SetData("dialog", text, value, items, true);
            if (AfterConfirm != null) AfterConfirm(this, items);
            if (IsDialog) DialogResult = DialogResult.OK;
        }
    }
}

namespace Microsoft.WinControls.Default.SelectControl.Config
{
    public enum SearchDialogType { List, Tree }

    /// <summary>How a tree pick-list is shown.</summary>
    [Serializable]
    public class SelectTreePresentConfigData
    {
    }
}

namespace Microsoft.WinControls.Default.DropDownIcon
{
    using Microsoft.WinControls.Default.SelectControl;

    /// <summary>
    /// The drop button of a WinSelect: draws a down arrow (or "…") in the chosen style and passes
    /// mouse, focus, click and key events to the owner's hook fields.
    /// </summary>
    public class DropDownIconEx : Control
    {
        private SelectButtonStyle m_buttonStyle;
        private bool m_isMouseIn;

        public EventHandler CustomMouseEnter;
        public EventHandler CustomMouseLeave;
        public EventHandler CustomEnter;
        public EventHandler CustomLeave;
        public EventHandler CustomClick;
        public KeyEventHandler CustomKeyUp;

        public DropDownIconEx()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
        }

        public SelectButtonStyle ButtonStyle
        {
            get { return m_buttonStyle; }
            set { m_buttonStyle = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle r = ClientRectangle;
            bool isSys = ButtonStyle.ToString().StartsWith("Sys");
            if (isSys) ControlPaint.DrawButton(e.Graphics, r, m_isMouseIn ? ButtonState.Pushed : ButtonState.Normal);
            Color fore = Enabled ? Color.DimGray : SystemColors.GrayText;
            if (ButtonStyle == SelectButtonStyle.Ellipsis || ButtonStyle == SelectButtonStyle.SysEllipsis)
            {
                using (var b = new SolidBrush(fore))
                    for (int i = -1; i <= 1; i++)
                        e.Graphics.FillRectangle(b, r.X + r.Width / 2 + i * 4 - 1, r.Y + r.Height / 2, 2, 2);
                return;
            }
            int w = Math.Max(4, Math.Min(r.Width, r.Height) / 2), cx = r.X + r.Width / 2, cy = r.Y + r.Height / 2;
            using (var b = new SolidBrush(fore))
                e.Graphics.FillPolygon(b, new[] { new Point(cx - w / 2, cy - w / 4), new Point(cx + w / 2 + 1, cy - w / 4), new Point(cx, cy + w / 4 + 1) });
        }

        protected override void OnMouseEnter(EventArgs e) { base.OnMouseEnter(e); m_isMouseIn = true; Invalidate(); if (CustomMouseEnter != null) CustomMouseEnter(this, e); }

        protected override void OnMouseLeave(EventArgs e) { base.OnMouseLeave(e); m_isMouseIn = false; Invalidate(); if (CustomMouseLeave != null) CustomMouseLeave(this, e); }

        protected override void OnEnter(EventArgs e) { base.OnEnter(e); if (CustomEnter != null) CustomEnter(this, e); }

        protected override void OnLeave(EventArgs e) { base.OnLeave(e); if (CustomLeave != null) CustomLeave(this, e); }

        protected override void OnClick(EventArgs e) { base.OnClick(e); if (CustomClick != null) CustomClick(this, e); }

        protected override void OnKeyUp(KeyEventArgs e) { base.OnKeyUp(e); if (CustomKeyUp != null) CustomKeyUp(this, e); }
    }
}
