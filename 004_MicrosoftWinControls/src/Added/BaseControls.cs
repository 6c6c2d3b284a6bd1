using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WinControls.Default;

namespace Microsoft.WinControls.Base
{
    /// <summary>The library's base label (double-buffered).</summary>
    public class SysLabel : Label
    {
        public SysLabel()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
        }
    }

    /// <summary>The library's base panel: double-buffered, with a CustomMouseDown hook.</summary>
    public class SysPanel : Panel
    {
        /// <summary>Called on every mouse press on the panel, after the MouseDown event.</summary>
        public MouseEventHandler CustomMouseDown;

        public SysPanel()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (CustomMouseDown != null) CustomMouseDown(this, e);
        }
    }

    /// <summary>
    /// NumericUpDown with hooks for its owner control: value changes are passed to
    /// CustomValueChanged (unless IsIgnoreValueChanged) with the owner as sender, PreviousValue
    /// keeps the value from before the last change.
    /// </summary>
    public class SysNumericUpDown : NumericUpDown
    {
        public EventHandler CustomMouseEnter;
        public EventHandler CustomValueChanged;
        public KeyEventHandler CustomKeyUp;
        public KeyEventHandler CustomKeyDown;

        [Browsable(false)]
        public Control Owner { get; set; }

        public decimal PreviousValue { get; set; }

        public bool IsIgnoreValueChanged { get; set; }

        /// <summary>Selects the whole text when the box gets focus.</summary>
        public bool IsSelectTextWhenEnter { get; set; }

        protected override void OnValueChanged(EventArgs e)
        {
            base.OnValueChanged(e);
            if (IsIgnoreValueChanged) return;
            if (CustomValueChanged != null) CustomValueChanged(Owner ?? this, e);
            PreviousValue = Value;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            if (CustomMouseEnter != null) CustomMouseEnter(this, e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (CustomKeyUp != null) CustomKeyUp(Owner ?? this, e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (CustomKeyDown != null) CustomKeyDown(Owner ?? this, e);
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            if (IsSelectTextWhenEnter) Select(0, Text.Length);
        }
    }

    /// <summary>Base of the setting classes shown as expandable groups in the property grid.</summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PropertyBase
    {
        public override string ToString()
        {
            return "";
        }
    }

    /// <summary>The border of a group title.</summary>
    [Serializable]
    public class BorderParameters
    {
    }

    public enum BlockTitleIconType { None, Block }

    public enum CollapseIconType { None, CharArrow, DefaultArrow }

    public enum CollapseIconPosition { Left, Right }

    /// <summary>
    /// Borderless pop-up window whose content sits in a rounded <see cref="contentPanel"/> with an
    /// optional shadow. With IsHideWhenDeactivate it hides when it loses focus; AfterDeactivate is
    /// raised then.
    /// </summary>
    public class FlatPopupBase : Form
    {
        protected PanelEx contentPanel;
        private bool m_isShowShadow;

        public EventHandler AfterDeactivate;

        public FlatPopupBase()
        {
            SuspendLayout();
            contentPanel = new PanelEx();
            contentPanel.Dock = DockStyle.Fill;
            contentPanel.Name = "contentPanel";
            contentPanel.BackColor = Color.White;
            contentPanel.BorderColor = Color.Silver;
            contentPanel.Radius = 4;
            Controls.Add(contentPanel);
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            KeyPreview = true;
            ResumeLayout(false);
        }

        /// <summary>Draws a soft shadow round the content panel (3 px, grey).</summary>
        public bool IsShowShadow
        {
            get { return m_isShowShadow; }
            set
            {
                m_isShowShadow = value;
                contentPanel.ShadowWidth = value ? 3 : 0;
                contentPanel.Invalidate();
            }
        }

        public bool IsHideWhenDeactivate { get; set; } = true;

        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            if (IsHideWhenDeactivate && !Modal) Hide();
            if (AfterDeactivate != null) AfterDeactivate(this, e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Escape && !e.Handled)
            {
                if (Modal) DialogResult = DialogResult.Cancel; else Hide();
            }
        }
    }
}

namespace Microsoft.WinControls.Default
{
    public enum CustomBorderStyle { Default, None }
}

namespace Microsoft.WinControls.Default.RichButton
{
    /// <summary>Placeholder so the imported namespace exists (DataGridViewEx imports it without using it).</summary>
    internal static class NamespaceMarker { }
}

namespace Microsoft.WinControls.Default.Buttons
{
    /// <summary>Placeholder so the imported namespace exists (CheckBoxEx imports it without using it).</summary>
    internal static class NamespaceMarker { }
}

namespace Microsoft.WinControls.InputPrompt
{
    /// <summary>Placeholder so the imported namespace exists (WinSelect imports it without using it).</summary>
    internal static class NamespaceMarker { }
}
