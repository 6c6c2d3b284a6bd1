using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Microsoft.WinControls.Common
{
    public enum RichLabelType { Text, List, Image, NumericTip, TextTip, NumericSpinner, CircleAdd, CircleSubtract, ArrowSubtract, ButtonClear, BottomLine }

    public enum ContentItemDockStyle { Auto, Top, Top_Left, Top_Center, Top_Right, Center, Middle_Left, Middle_Right, Bottom, Bottom_Left, Bottom_Center, Bottom_Right }

    public enum TextHorizontalAlign { Left, Center, Right }

    public enum TextVerticalAlign { Top, Middle, Bottom }

    /// <summary>One element of a rich label (text, image, tip, spinner, button, line) and how it is laid out and coloured.</summary>
    [Serializable]
    public class RichLabelItem
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public string Action { get; set; }
        public RichLabelType LabelType { get; set; }
        public ContentItemDockStyle Dock { get; set; }
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public bool IsHotArea { get; set; }
        public bool IsFillLine { get; set; }
        public bool IsFillHeight { get; set; }
        public bool IsDefaultContent { get; set; }
        public bool IsDrawWhenEmpty { get; set; }
        public TextRenderingHint Quality { get; set; } = TextRenderingHint.SystemDefault;
        /// <summary>Member of the data holding the content (a dotted path is allowed).</summary>
        public string DisplayMember { get; set; }
        /// <summary>For List items: the member of each child item that is joined into the text.</summary>
        public string ChildDisplayMember { get; set; }
        /// <summary>Display format in which "{0}" stands for the content.</summary>
        public string Format { get; set; }
        public int MaxLength { get; set; }

        public int Width { get; set; }
        public int Height { get; set; }
        public int TextWidth { get; set; }
        public int OffsetX { get; set; }
        public int OffsetY { get; set; }
        public int OffsetWidth { get; set; }
        public int OffsetHeight { get; set; }
        public int TextOffsetX { get; set; }
        public int TextOffsetY { get; set; }
        /// <summary>-9999 means unset.</summary>
        public int RightMargin { get; set; } = -9999;
        /// <summary>-9999 means unset.</summary>
        public int BottomMargin { get; set; } = -9999;
        public int ClickOffset { get; set; }
        public int ClickOffsetX { get; set; }
        public int ClickOffsetY { get; set; }

        public int Radius { get; set; }
        public ArcArgsData ArcArgs { get; set; }
        public int BorderWidth { get; set; } = 1;
        public Font Font { get; set; } = Control.DefaultFont;

        public Color ForeColor { get; set; } = Color.Black;
        public Color BackColor { get; set; } = Color.Empty;
        public Color BorderColor { get; set; } = Color.Empty;
        public Color ParentColor { get; set; } = Color.Empty;
        public Color SelectedForeColor { get; set; } = Color.Black;
        public Color SelectedBackColor { get; set; } = Color.Empty;
        public Color SelectedBorderColor { get; set; } = Color.Empty;
        public Color MouseOverForeColor { get; set; } = Color.Empty;
        public Color MouseOverBackColor { get; set; } = Color.Empty;
        public Color DisabledBackColor { get; set; } = Color.Empty;
        public Color DisabledBorderColor { get; set; } = Color.Empty;

        public TextHorizontalAlign TextHorizontalAlign { get; set; }
        public TextVerticalAlign TextVerticalAlign { get; set; }

        public RichSpinnerData NumericSpinner { get; set; }
        /// <summary>The clickable area made for this item at its last drawing.</summary>
        [NonSerialized] private HotArea m_hotArea;
        public HotArea HotArea { get { return m_hotArea; } set { m_hotArea = value; } }
    }

    /// <summary>The look of a NumericSpinner item: two buttons around a text box.</summary>
    [Serializable]
    public class RichSpinnerData
    {
        public int ButtonWidth { get; set; } = 20;
        public Font ButtonFont { get; set; } = Control.DefaultFont;
        public Color ButtonForeColor { get; set; } = Color.Black;
        public Color TextBoxBackColor { get; set; } = Color.White;
        public Color DisabledTextBoxBackColor { get; set; } = Color.Gainsboro;
        public string LeftButtonText { get; set; } = "-";
        public string RightButtonText { get; set; } = "+";
        public string LetButtonName { get; set; } = "sub";
        public string RightButtonName { get; set; } = "add";
        public string TextBoxName { get; set; } = "text";
    }

    /// <summary>The look of a round or square spinner button and of the clear button.</summary>
    [Serializable]
    public class NumericSpinnerData
    {
        public int BorderWidth { get; set; } = 1;
        public int Radius { get; set; } = 8;
        /// <summary>Extra pixels around each button that still count as a click on it.</summary>
        public int ClickRadius { get; set; }
        public int OffsetX { get; set; }
        public int OffsetY { get; set; }
        public Color BorderColor { get; set; } = Color.Gray;
        public Color ForeColor { get; set; } = Color.Black;
        public Color BackColor { get; set; } = Color.White;
        public Color ParentColor { get; set; } = Color.Empty;
        public Font Font { get; set; } = Control.DefaultFont;
        public string Text { get; set; }
    }

    /// <summary>A clickable rectangle of a drawn control, and what a click there does.</summary>
    [Serializable]
    public class HotArea
    {
        public string Action { get; set; }
        /// <summary>The item the area was made for (a RichLabelItem in practice).</summary>
        public object Config { get; set; }
        public Rectangle Bounds { get; set; }
        /// <summary>True while the mouse is over the area.</summary>
        public bool IsIn { get; set; }
        public bool Enable { get; set; } = true;
    }

    /// <summary>What DrawRichLabel hands to the content handlers: the caller, its data and the bounds.</summary>
    public class RichItemGetContentHandlerConfig
    {
        public object Caller { get; set; }
        public object Data { get; set; }
        public object Value { get; set; }
        public GetRichItemContentHandler GetContentHandler { get; set; }
        public int HotAreaOffsetX { get; set; }
        public int HotAreaOffsetY { get; set; }
        public Rectangle Bounds { get; set; }
        public object[] Parameters { get; set; }
    }

    /// <summary>DrawRichLabel's result: the height used and the hot areas made.</summary>
    public class RichItemsDrawResult
    {
        public int OffsetY { get; set; }
        public List<HotArea> HotAreas { get; set; } = new List<HotArea>();
    }

    /// <summary>A corner badge of a check box item; changing it repaints the owner control.</summary>
    public class CornerTipConfig
    {
        private int m_width = 16, m_height = 16, m_offsetX, m_offsetY;
        private Color m_backColor = Color.Red, m_foreColor = Color.White;
        private Font m_font = Control.DefaultFont;

        public CornerTipConfig(object owner) { Owner = owner; }

        public object Owner { get; set; }
        public int Width { get { return m_width; } set { m_width = value; Repaint(); } }
        public int Height { get { return m_height; } set { m_height = value; Repaint(); } }
        public int OffseX { get { return m_offsetX; } set { m_offsetX = value; Repaint(); } }
        public int OffsetY { get { return m_offsetY; } set { m_offsetY = value; Repaint(); } }
        public Color BackColor { get { return m_backColor; } set { m_backColor = value; Repaint(); } }
        public Color ForeColor { get { return m_foreColor; } set { m_foreColor = value; Repaint(); } }
        public Font Font { get { return m_font; } set { m_font = value; Repaint(); } }

        void Repaint()
        {
            var c = Owner as Control;
            if (c != null) c.Invalidate();
        }
    }

    public delegate void HotAreaClickHandler(object sender, HotArea area);

    public delegate object GetRichItemContentHandler(Graphics g, Control caller, RichLabelItem item, object data, object defaultValue, int defaultLineCount);

    public delegate void SetControlPropertiesHandler(Control control);

    public delegate void InitFaceHandler(object sender);
}
