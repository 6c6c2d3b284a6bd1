/*
 * Builds one group of a selector: a left header panel with a title and a tail label, and a check
 * box list filling the rest. The constructor only creates and docks the controls from the header
 * style. Callers then set the hook fields and TextQuality, call Create to fill the texts and push
 * the item style, data and handlers into the list, and call ResetHeight once the width is known.
 * The viewport methods find items by screen position relative to the group's grandparent.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using Microsoft.Common;
using Microsoft.WinControls.Common;
using Microsoft.WinControls.Default.CheckBoxList;

namespace Microsoft.WinControls.Default.GroupSelect
{
    /// <summary>
    /// Lets the caller pick a GroupConfig for each group data object.
    /// </summary>
    public delegate GroupConfig GetGroupSelectConfigHandler(object groupData);

    /// <summary>How one group of a GroupSelectEx looks: its padding, header and items.</summary>
    public class GroupConfig
    {
        public Padding Padding { get; set; }
        public GroupHeaderConfig HeaderStyle { get; set; } = new GroupHeaderConfig();
        public GroupItemConfig ItemStyle { get; set; } = new GroupItemConfig();
    }

    /// <summary>
    /// One group of a GroupSelectEx: a header on the left (title from the group data's
    /// DisplayMember, tail from its owner object) and a check box list of the group's items on the right.
    /// </summary>
    public class Group : UserControl
    {
        /// <summary>
        /// Never null after construction, because a null config is replaced by a default one.
        /// </summary>
        private readonly GroupConfig m_config;
        private readonly object m_data;

        /// <summary>
        /// These hooks are read only inside Create, so they must be assigned before it is called;
        /// later changes do not reach the list.
        /// </summary>
        public SetControlPropertiesHandler SetGroupTitleHandler;
        public EventHandler AfterItemClick;
        public HotAreaClickHandler AreaClick;
        public GetRichItemContentHandler GetItemContentHandler;

        public Control Header;
        public Control Title;
        public Control Tail;
        public CheckBoxListEx ckList;

        public Group(GroupConfig cfg, object data)
        {
            m_config = cfg ?? new GroupConfig();
            m_data = data;
            GroupHeaderConfig h = m_config.HeaderStyle;
            Header = new Panel { Dock = DockStyle.Left, Width = h.Width };
            // The height fits one line of the title font plus padding and twice the zoom. For
            // example, a font 12 high, padding 4+4 and zoom 2 give 12+8+4 = 24.
            Title = new Label
            {
                Dock = DockStyle.Top, AutoSize = false, Height = h.TitleFont.Height + h.TitlePadding.Vertical + 2 * h.TitleZoomY,
                Font = h.TitleFont, ForeColor = h.TitleForeColor, BackColor = h.TitleBackColor,
                Padding = h.TitlePadding, TextAlign = ContentAlignment.MiddleLeft
            };
            Tail = new Label
            {
                Dock = DockStyle.Fill, AutoSize = false, Font = h.TailFont, ForeColor = h.TailForeColor,
                BackColor = h.TailBackColor, Padding = h.TailPadding, TextAlign = ContentAlignment.TopLeft
            };
            // The Fill control is added before the Top one so that Title takes the top edge first
            // and Tail gets the remainder; the same ordering lets Header take the left edge before
            // ckList fills the rest.
            Header.Controls.Add(Tail);
            Header.Controls.Add(Title);
            ckList = new CheckBoxListEx { Dock = DockStyle.Fill };
            Controls.Add(ckList);
            Controls.Add(Header);
        }

        /// <summary>
        /// Copied to the list only in Create.
        /// </summary>
        public TextRenderingHint TextQuality { get; set; }

        /// <summary>The group's data object.</summary>
        public object Data { get { return m_data; } }

        /// <summary>Fills the header texts and builds the item list from the item config.</summary>
        public void Create()
        {
            GroupHeaderConfig h = m_config.HeaderStyle;
            string title = m_data.GetValue<string>(h.DisplayMember);
            // Only the "{0}" placeholder is replaced; other format markers stay as literal text.
            if (!string.IsNullOrEmpty(h.TitleFormat)) title = h.TitleFormat.Replace("{0}", title);
            Title.Text = title;
            object owner = string.IsNullOrEmpty(h.OwnerMember) ? null : m_data.GetValue<object>(h.OwnerMember);
            // The owner's text is read through the header's same DisplayMember, not a separate
            // member.
            Tail.Text = owner == null ? "" : owner.GetValue<string>(h.DisplayMember);
            // Runs after the text is set, so the handler can restyle or override it.
            if (SetGroupTitleHandler != null) SetGroupTitleHandler(Title);

            GroupItemConfig i = m_config.ItemStyle;
            ckList.TextQuality = TextQuality;
            ckList.ItemArcAnchor = i.ArcAnchor;
            ckList.ItemRadius = i.Radius;
            ckList.ItemMargin = i.Margin;
            ckList.ItemPadding = i.Padding;
            // Zero or negative sizes keep the list's own item size.
            if (i.Width > 0) ckList.ItemWidth = i.Width;
            if (i.Height > 0) ckList.ItemHeight = i.Height;
            ckList.ItemBorderColor = i.BorderColor;
            ckList.ItemForeColor = i.ForeColor;
            ckList.ItemBackColor = i.BackColor;
            if (i.SelectedFont != null) ckList.SelectedFont = i.SelectedFont;
            ckList.SelectedBorderColor = i.SelectedBorderColor;
            ckList.SelectedForeColor = i.SelectedForeColor;
            ckList.SelectedBackColor = i.SelectedBackColor;
            ckList.MouseOverForeColor = i.MouseOverForeColor;
            ckList.MouseOverBackColor = i.MouseOverBackColor;
            ckList.DisplayMember = i.DisplayMember;
            ckList.ValueMember = i.ValueMember;
            ckList.StatusMember = i.StatusMember;
            ckList.StatusTrueValue = i.StatusTrueValue;
            ckList.StatusFalseValue = i.StatusFalseValue;
            ckList.DisabledMember = i.DisabledMember;
            ckList.DisabledValue = i.DisabledValue;
            ckList.ArrangeMode = i.ArrangeMode;
            ckList.IsOnlySelectOne = i.IsOnlySelectOne;
            ckList.IsAllowEmpty = i.IsAllowEmpty;
            // A text DataSource names the group data's member that holds the items.
            ckList.DataSource = i.DataSource is string ? m_data.GetComplexProperty((string)i.DataSource) : i.DataSource;
            // Copies the current delegate values, so later reassignment of the group's fields has
            // no effect.
            ckList.ItemClick = AfterItemClick;
            ckList.AreaClick = AreaClick;
            ckList.GetItemContentHandler = GetItemContentHandler;
            // Runs last so the list builds its items with every property above already in place.
            ckList.Create();
        }

        /// <summary>Height to show every item (at least the header's), plus the padding.</summary>
        public void ResetHeight()
        {
            // The list must get its final width before layout, because its auto height depends on
            // how many items fit per row.
            ckList.Width = Width - Header.Width - Padding.Horizontal;
            ckList.PerformLayout();
            // Example: an auto height of 60 with a 24-high title gives 60, plus padding 5+5 gives
            // 70; an auto height of 10 gives 28, then 38.
            int content = Math.Max(ckList.GetAutoHeight(), Title.Height + 4);
            Height = content + Padding.Vertical;
        }

        public List<T> GetCheckedItems<T>() where T : class
        {
            return ckList.GetCheckedItems<T>();
        }

        public void ClearCheckedItems()
        {
            ckList.ClearAllChecked();
        }

        /// <summary>The viewport: the client area of the GroupSelectEx's parent, in screen coordinates.</summary>
        Rectangle GetViewport()
        {
            // Expects the group to sit inside a selector that sits inside the scrolling view.
            Control select = Parent;
            Control view = select == null ? null : select.Parent;
            // Without a grandparent the viewport is empty, so GetFirstFullItem finds nothing.
            if (view == null) return Rectangle.Empty;
            return view.RectangleToScreen(view.ClientRectangle);
        }

        /// <summary>The first item whose top edge lies inside the viewport (null when none).</summary>
        public Control GetFirstFullItem()
        {
            Rectangle view = GetViewport();
            // Goes in the list's Controls order, so "first" means first in that collection, not
            // topmost on screen.
            foreach (Control item in ckList.Controls)
            {
                Rectangle r = item.Parent.RectangleToScreen(item.Bounds);
                if (r.Top >= view.Top && r.Top < view.Bottom) return item;
            }
            return null;
        }

        /// <summary>The first item that reaches below the viewport's bottom edge (cut or fully hidden), or null.</summary>
        public Control GetFirstHalfItem()
        {
            Rectangle view = GetViewport();
            foreach (Control item in ckList.Controls)
            {
                Rectangle r = item.Parent.RectangleToScreen(item.Bounds);
                // With an empty viewport this matches the first item whose screen bottom is below
                // zero.
                if (r.Bottom > view.Bottom) return item;
            }
            return null;
        }
    }
}
