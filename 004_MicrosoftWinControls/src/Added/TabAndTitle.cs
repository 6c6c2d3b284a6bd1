using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Microsoft.WinControls.Default.TitleBars;

namespace Microsoft.WinControls.Default.TabHeader
{
    /// <summary>One tab of a TabHeaderControl: its name, text and the control shown when it is chosen.</summary>
    public class TabHeaderData
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public Control LinkCtrl { get; set; }
    }

    public enum ItemFillMode { Fill, Fixed }

    public delegate void PaintMarkingHandler(TabHeaderBar bar, TabHeaderMarkData markData);

    public enum CloseButtonStyle { None, Cross }

    /// <summary>Panel that holds header bars; with a close style it draws a "×" at its right edge that raises CloseButtonClick.</summary>
    public class TitlePanel : Panel
    {
        private CloseButtonStyle m_closeButtonStyle;

        public event EventHandler CloseButtonClick;

        public TitlePanel()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
        }

        public CloseButtonStyle CloseButtonStyle
        {
            get { return m_closeButtonStyle; }
            set { m_closeButtonStyle = value; Invalidate(); }
        }

        Rectangle CloseBounds { get { return new Rectangle(Width - 16, (Height - 12) / 2, 12, 12); } }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (CloseButtonStyle == CloseButtonStyle.None) return;
            Rectangle r = CloseBounds;
            using (var pen = new Pen(ForeColor, 1.5f))
            {
                e.Graphics.DrawLine(pen, r.Left + 2, r.Top + 2, r.Right - 2, r.Bottom - 2);
                e.Graphics.DrawLine(pen, r.Right - 2, r.Top + 2, r.Left + 2, r.Bottom - 2);
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (CloseButtonStyle != CloseButtonStyle.None && CloseBounds.Contains(e.Location) && CloseButtonClick != null)
                CloseButtonClick(this, e);
        }
    }
}

namespace Microsoft.WinControls.Default.TitleBars
{
    /// <summary>Typed list of the TitleControl's tabs.</summary>
    public class TitleDataCollection : CollectionBase
    {
        public TitleData this[int index]
        {
            get { return (TitleData)List[index]; }
            set { List[index] = value; }
        }

        public void Add(TitleData item) { List.Add(item); }

        public void Remove(TitleData item) { List.Remove(item); }
    }

    public delegate void TitleBarDragDropedHandler(TitleBar source, TitleBar target);

    /// <summary>
    /// One document tab of a TitleControl: a slanted tab with its text and, when the data may be
    /// closed, a "×" in the last CloseButtonWidth pixels. A click raises ItemMouseClick or
    /// CloseButtonClick; dragging it onto another bar raises DragDroped(source, target).
    /// </summary>
    public class TitleBar : UserControl
    {
        private bool m_isCurrent;
        private bool m_isMouseIn;
        private Point m_downPoint;
        private bool m_isDown;

        public event EventHandler ItemMouseClick;
        public event EventHandler CloseButtonClick;
        public event TitleBarDragDropedHandler DragDroped;

        public TitleBar()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw
                | ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint, true);
            BackColor = Color.Transparent;
            CloseButtonWidth = 15;
        }

        public TitleData Data { get; set; }
        public int OldLeft { get; set; }
        public int OldWidth { get; set; }
        public int CloseButtonWidth { get; set; }
        public ToolStripItem MenuItem { get; set; }

        public bool IsCurrent { get { return m_isCurrent; } }

        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; Invalidate(); }
        }

        /// <summary>Marks the bar as the current tab (drawn white) or a background tab.</summary>
        public void SetStatus(bool isCurrent)
        {
            m_isCurrent = isCurrent;
            // The current bar is set last, after the bars are restacked: which of them are covered has changed.
            if (isCurrent && Parent != null) Parent.Invalidate(true);
            else Invalidate();
        }

        bool IsCloseVisible { get { return Data == null || Data.IsCanClose; } }

        /// <summary>True when a sibling in front of this bar (a lower child index) covers its column x.</summary>
        bool IsCovered(int x)
        {
            for (int i = 0; Parent != null && i < Parent.Controls.GetChildIndex(this); i++)
            {
                Control c = Parent.Controls[i];
                if (c.Visible && c.Left <= Left + x && c.Right > Left + x) return true;
            }
            return false;
        }

        Rectangle CloseBounds { get { return new Rectangle(Width - CloseButtonWidth, (Height - 9) / 2, 9, 9); } }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            int h = Height - 1, slant = Math.Min(10, Width / 4);
            Point[] shape = { new Point(0, h), new Point(slant, 0), new Point(Width - 1 - slant, 0), new Point(Width - 1, h) };
            Color back = m_isCurrent ? Color.White : m_isMouseIn ? Color.FromArgb(235, 240, 250) : Color.FromArgb(215, 222, 235);
            using (var b = new SolidBrush(back)) g.FillPolygon(b, shape);
            g.DrawLines(Pens.Silver, shape);
            using (var b = new SolidBrush(ForeColor))
            using (var sf = new StringFormat { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter, FormatFlags = StringFormatFlags.NoWrap })
            {
                // TitleControl makes a bar its text's width (in Font) plus 28, and a neighbour in front
                // covers 15 px of its end: the text starts clear of a covered left end, and ends
                // where a covered right end begins.
                int icon = Data != null && Data.Icon != null ? 16 : 0, left = !IsCovered(0) ? slant : IsCovered(Width - 1) ? 28 - 15 : 15;
                if (icon > 0) g.DrawImage(Data.Icon, left, (Height - 16) / 2, 16, 16);
                g.DrawString(Text, Font, b, new RectangleF(left + icon, 0, Width - 28 - icon, Height), sf);
            }
            if (IsCloseVisible && (m_isCurrent || m_isMouseIn))
            {
                Rectangle r = CloseBounds;
                using (var pen = new Pen(Color.DimGray, 1.5f))
                {
                    g.DrawLine(pen, r.Left, r.Top, r.Right, r.Bottom);
                    g.DrawLine(pen, r.Right, r.Top, r.Left, r.Bottom);
                }
            }
        }

        protected override void OnMouseEnter(EventArgs e) { base.OnMouseEnter(e); m_isMouseIn = true; Invalidate(); }

        protected override void OnMouseLeave(EventArgs e) { base.OnMouseLeave(e); m_isMouseIn = false; Invalidate(); }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            m_isDown = e.Button == MouseButtons.Left;
            m_downPoint = e.Location;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (m_isDown && (Math.Abs(e.X - m_downPoint.X) > SystemInformation.DragSize.Width || Math.Abs(e.Y - m_downPoint.Y) > SystemInformation.DragSize.Height))
            {
                m_isDown = false;
                DoDragDrop(this, DragDropEffects.Move);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!m_isDown || e.Button != MouseButtons.Left) return;
            m_isDown = false;
            Rectangle hit = CloseBounds;
            hit.Inflate(3, 3);
            if (IsCloseVisible && hit.Contains(e.Location))
            {
                if (CloseButtonClick != null) CloseButtonClick(this, e);
            }
            else if (ItemMouseClick != null) ItemMouseClick(this, e);
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            e.Effect = e.Data.GetDataPresent(typeof(TitleBar)) ? DragDropEffects.Move : DragDropEffects.None;
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);
            var source = e.Data.GetData(typeof(TitleBar)) as TitleBar;
            if (source != null && source != this && DragDroped != null) DragDroped(source, this);
        }
    }
}
