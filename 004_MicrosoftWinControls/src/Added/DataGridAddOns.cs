using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.Common;
using Microsoft.WinControls.Base;
using Microsoft.WinControls.Common;

namespace Microsoft.WinControls.Default.DataGrid
{
    #region columns (matched by type name in DataGridViewEx)

    /// <summary>A header spanning the columns in <see cref="Columns"/> (which may be cross columns again).</summary>
    public class DataGridViewCrossColumn : DataGridViewColumn
    {
        public DataGridViewCrossColumn() : base(new DataGridViewTextBoxCell()) { }

        public List<DataGridViewColumn> Columns { get; set; } = new List<DataGridViewColumn>();

        public override object Clone()
        {
            var c = (DataGridViewCrossColumn)base.Clone();
            c.Columns = new List<DataGridViewColumn>(Columns);
            return c;
        }
    }

    /// <summary>A column whose cell shows the row's DisplayMember and stands for a WinSelect choice (ValueMember).</summary>
    public class DatGridViewWinSelectColumnEx : DataGridViewColumn
    {
        public DatGridViewWinSelectColumnEx() : base(new DataGridViewTextBoxCell()) { }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
    }

    /// <summary>A column whose cell shows the row's DisplayMember (a combo choice).</summary>
    public class DatGridViewComboBoxColumnEx : DataGridViewColumn
    {
        public DatGridViewComboBoxColumnEx() : base(new DataGridViewTextBoxCell()) { }
        public string DisplayMember { get; set; }
    }

    /// <summary>
    /// A column showing the marked items of a list: DataSource is a list object, or a text path to a
    /// child list of the row's data.
    /// </summary>
    public class DataGridViewCheckBoxListColumnEx : DataGridViewColumn
    {
        public DataGridViewCheckBoxListColumnEx() : base(new DataGridViewTextBoxCell()) { }
        public string DisplayMember { get; set; }
        public string DataSourceMarkMember { get; set; }
        public string DataSourceDisplayMember { get; set; }
        public string DataSourceMarkTrueValue { get; set; }
        public object DataSource { get; set; }
    }

    /// <summary>A column whose cells are drawn as rich labels made of <see cref="Items"/>.</summary>
    public class DataGridViewRichLabelColumnEx : DataGridViewColumn
    {
        public DataGridViewRichLabelColumnEx() : base(new DataGridViewTextBoxCell()) { }
        public List<RichLabelItem> Items { get; set; } = new List<RichLabelItem>();
        public Padding CellPadding { get; set; }

        public override object Clone()
        {
            var c = (DataGridViewRichLabelColumnEx)base.Clone();
            c.Items = Items;
            c.CellPadding = CellPadding;
            return c;
        }
    }

    #endregion

    #region settings and data

    public enum GridViewMode { Grid, ListView }

    /// <summary>The tiles of the list-view mode: gap, corner radius and height.</summary>
    public class GridListViewItemParameters
    {
        public int Space { get; set; }
        public int Radius { get; set; }
        public int Height { get; set; } = 60;
    }

    /// <summary>One row of the list-view mode: item i of the list goes to C(i % column count).</summary>
    public class GridListViewItemData
    {
        public object C0 { get; set; }
        public object C1 { get; set; }
        public object C2 { get; set; }
        public object C3 { get; set; }
        public object C4 { get; set; }
        public object C5 { get; set; }
        public object C6 { get; set; }
        public object C7 { get; set; }
        public object C8 { get; set; }
        public object C9 { get; set; }
        public object C10 { get; set; }
        public object C11 { get; set; }
        public object C12 { get; set; }
        public object C13 { get; set; }
        public object C14 { get; set; }
        public object C15 { get; set; }
        public object C16 { get; set; }
        public object C17 { get; set; }
        public object C18 { get; set; }
        public object C19 { get; set; }
    }

    /// <summary>Where a cell's text, icon and expand icon were placed, and their sizes.</summary>
    public class ContentParameters
    {
        public Point TextPosition { get; set; }
        public Point IconPosition { get; set; }
        public Point EcIconPostion { get; set; }
        public SizeF TextSize { get; set; }
        public SizeF IconSize { get; set; }
        public SizeF EcIonSize { get; set; }
    }

    /// <summary>None: disabled cells are drawn grey by the grid; EatchCellSingleValidate: each cell keeps its own disable colours.</summary>
    public enum CellDisableMode { None, EatchCellSingleValidate }

    public enum MarkSignType { None, Dot, Line, Corner }

    /// <summary>The mark drawn beside a child row's expand icon.</summary>
    public class MarkSignConfig
    {
        public MarkSignType Type { get; set; }
        public int OffstX { get; set; }
        public int OffstY { get; set; }
    }

    /// <summary>
    /// How a list of items with child lists is shown as a tree: the member names of the parent,
    /// the child list, the expand status (compared as text with CollapsedValue) and the column
    /// that shows the expand icon.
    /// </summary>
    public class ListTreeViewConfig
    {
        public string ParentPropertyName { get; set; }
        public string ChildListName { get; set; }
        public string StatusPropertyName { get; set; }
        public string EcIconPropertyName { get; set; }
        public string RowSpanPropertyName { get; set; }
        public object CollapsedValue { get; set; }
        public object ExpandedValue { get; set; }
        public int Indent { get; set; } = 16;
        public MarkSignConfig MarkSign { get; set; } = new MarkSignConfig();
    }

    /// <summary>Grid-like settings of a check box list (no members are read).</summary>
    public class GridParameterData
    {
    }

    public delegate object GetFooterContentHandler(object rowData, string value, CellFooterData footer, DataGridViewCellPaintingEventArgs e);

    /// <summary>A second text drawn in each cell of a column: the row data's DisplayMember, formatted.</summary>
    public class CellFooterData
    {
        public string DisplayMember { get; set; }
        public int DecimalPlaces { get; set; }
        public int OffsetX { get; set; }
        public int OffsetY { get; set; }
        public DataGridViewContentAlignment Align { get; set; } = DataGridViewContentAlignment.BottomRight;
        public Color ForeColor { get; set; } = Color.Gray;
        public Font Font { get; set; } = Control.DefaultFont;
        public GetFooterContentHandler GetContentHandler;
    }

    /// <summary>The filter pop-up of a column header: its colours, size and the values offered.</summary>
    public class ColumnFilterConfig
    {
        public Color ForeColor { get; set; } = Color.Black;
        public Color BackColor { get; set; } = Color.White;
        public int OffsetX { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public int LineHeight { get; set; } = 22;
        public bool AutoSize { get; set; } = true;
        /// <summary>The values offered (any list).</summary>
        public object DataSource { get; set; }
        /// <summary>Member of each value shown in the list; empty shows the value itself.</summary>
        public string DisplayMember { get; set; }
    }

    /// <summary>
    /// The pop-up list of a column's filter values. Clicking a value (or pressing Enter) sets
    /// ReturnObject to it, hides the pop-up and raises AfterConfirm.
    /// </summary>
    public class FrmColumnFilter : FlatPopupBase
    {
        private ColumnFilterConfig m_config;
        private readonly ListBox m_list;

        public EventHandler AfterConfirm;

        public FrmColumnFilter()
        {
            TopMost = true;
            m_list = new ListBox { Dock = DockStyle.Fill, BorderStyle = BorderStyle.None, IntegralHeight = false, FormattingEnabled = true };
            m_list.Format += (s, e) => e.Value = GetItemText(e.ListItem);
            m_list.MouseClick += (s, e) => { if (m_list.IndexFromPoint(e.Location) >= 0) Confirm(); };
            m_list.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) Confirm(); };
            // No inset at the top and bottom: the grid makes the pop-up LineHeight × the values high,
            // and a row shown in part scrolls up when pressed, so the click misses it.
            contentPanel.Padding = new Padding(1, 0, 1, 0);
            contentPanel.Controls.Add(m_list);
        }

        protected override bool ShowWithoutActivation { get { return false; } }

        public object ReturnObject { get; set; }

        public Color ArcBackColor
        {
            get { return contentPanel.BackColor; }
            set { contentPanel.BackColor = value; m_list.BackColor = value; }
        }

        public ColumnFilterConfig Config
        {
            get { return m_config; }
            set
            {
                m_config = value;
                m_list.Items.Clear();
                if (value == null) return;
                if (value.LineHeight > 0 && value.LineHeight < 255) m_list.ItemHeight = value.LineHeight;
                m_list.ForeColor = value.ForeColor;
                m_list.Items.AddRange(value.DataSource.ConvertObjectToList<object>().ToArray());
            }
        }

        string GetItemText(object item)
        {
            return m_config == null || string.IsNullOrEmpty(m_config.DisplayMember) ? Convert.ToString(item) : item.GetValue<string>(m_config.DisplayMember);
        }

        void Confirm()
        {
            if (m_list.SelectedItem == null) return;
            ReturnObject = m_list.SelectedItem;
            Visible = false;
            if (AfterConfirm != null) AfterConfirm(this, EventArgs.Empty);
        }
    }

    public enum CheckCellStyle { System, Default }

    /// <summary>The glyph of a tree node: none, a check box or a radio, system-drawn or the library's own.</summary>
    public enum OptionStyle { None, SystemCheckBox, DefaultCheckBox, SystemRadio, DefaultRadio }

    #endregion

    #region helpers

    /// <summary>Turns a list of items holding child lists into the flat list the grid shows.</summary>
    public static class ListTreeViewTool
    {
        /// <summary>
        /// The root items (those without a parent) each followed by their children, depth first;
        /// the children of a collapsed item are left out. The list has the source's item type, so
        /// the grid binds to the item's properties.
        /// </summary>
        public static object GetView(object source, ListTreeViewConfig config)
        {
            List<object> items = source.ConvertObjectToList<object>();
            foreach (object item in items) SetChildItemsOwner(item, config);
            Type itemType = GetItemType(source) ?? typeof(object);
            IList view = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(itemType));
            foreach (object item in items)
                if (Entity.GetProperty(item, config.ParentPropertyName) == null) AddWithChildren(view, item, config);
            return view;
        }

        static void AddWithChildren(IList view, object item, ListTreeViewConfig config)
        {
            view.Add(item);
            if (IsCollapsed(item, config)) return;
            foreach (object child in Entity.Items(Entity.GetProperty(item, config.ChildListName)))
                AddWithChildren(view, child, config);
        }

        /// <summary>True when the item's status reads as the CollapsedValue text (null counting as "").</summary>
        public static bool IsCollapsed(object item, ListTreeViewConfig config)
        {
            string collapsed = config.CollapsedValue == null ? "" : config.CollapsedValue.ToString();
            return Entity.GetProperty<string>(item, config.StatusPropertyName, "") == collapsed;
        }

        /// <summary>Writes each child's parent member, through the whole subtree of the item.</summary>
        public static void SetChildItemsOwner(object data, ListTreeViewConfig config)
        {
            if (data == null) return;
            foreach (object child in Entity.Items(Entity.GetProperty(data, config.ChildListName)))
            {
                Entity.SetProperty(child, config.ParentPropertyName, data);
                SetChildItemsOwner(child, config);
            }
        }

        static Type GetItemType(object source)
        {
            Type t = source.GetType();
            Type list = t.GetInterfaces().Concat(new[] { t })
                .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
            return list == null ? null : list.GetGenericArguments()[0];
        }
    }

    public static class GridTool
    {
        /// <summary>True while the current cell is being edited and its value has changed.</summary>
        public static bool GetCurrentCellModifyStatus(DataGridViewEx grid)
        {
            return grid.CurrentCell != null && grid.IsCurrentCellInEditMode && grid.IsCurrentCellDirty;
        }
    }

    /// <summary>Settings kept per column (filter, footer, offsets, spinner, check style).</summary>
    public static class DataGridViewColumnExtension
    {
        internal class Store
        {
            public ColumnFilterConfig Filter;
            public CellFooterData Footer;
            public int OffsetX, OffsetY, IconOffsetX, IconOffsetY, EcIconOffsetX, EcIconOffsetY, CrossCellInitX;
            public NumericSpinnerData NumericSpinner;
            public CheckCellStyle CheckStyle;
        }

        static readonly ConditionalWeakTable<DataGridViewColumn, Store> s_store = new ConditionalWeakTable<DataGridViewColumn, Store>();

        internal static Store Of(DataGridViewColumn column) { return s_store.GetOrCreateValue(column); }

        public static ColumnFilterConfig GetFilter(this DataGridViewColumn column) { return Of(column).Filter; }
        public static void SetFilter(this DataGridViewColumn column, ColumnFilterConfig filter) { Of(column).Filter = filter; }
        public static CellFooterData GetFooter(this DataGridViewColumn column) { return Of(column).Footer; }
        public static void SetFooter(this DataGridViewColumn column, CellFooterData footer) { Of(column).Footer = footer; }
        public static int GetOffsetX(this DataGridViewColumn column) { return Of(column).OffsetX; }
        public static int GetOffsetY(this DataGridViewColumn column) { return Of(column).OffsetY; }
        public static void SetOffset(this DataGridViewColumn column, int x, int y) { Of(column).OffsetX = x; Of(column).OffsetY = y; }
        public static int GetIconOffsetX(this DataGridViewColumn column) { return Of(column).IconOffsetX; }
        public static int GetIconOffsetY(this DataGridViewColumn column) { return Of(column).IconOffsetY; }
        public static int GetEcIconOffsetX(this DataGridViewColumn column) { return Of(column).EcIconOffsetX; }
        public static int GetEcIconOffsetY(this DataGridViewColumn column) { return Of(column).EcIconOffsetY; }
        public static int GetCorssCellInitX(this DataGridViewColumn column) { return Of(column).CrossCellInitX; }
        /// <summary>Records where the column's header starts and marks its header style (Tag) as placed, so the spanning header above can be drawn.</summary>
        public static void SetCorssCellInitX(this DataGridViewColumn column, int x)
        {
            Of(column).CrossCellInitX = x;
            if (column.HeaderCell.Style.Tag == null) column.HeaderCell.Style.Tag = x;
        }
        public static NumericSpinnerData GetNumericSpinner(this DataGridViewColumn column) { return Of(column).NumericSpinner; }
        public static void SetNumericSpinner(this DataGridViewColumn column, NumericSpinnerData data) { Of(column).NumericSpinner = data; }
        public static CheckCellStyle GetCheckStyle(this DataGridViewCheckBoxColumn column) { return Of(column).CheckStyle; }
        public static void SetCheckStyle(this DataGridViewCheckBoxColumn column, CheckCellStyle style) { Of(column).CheckStyle = style; }
    }

    /// <summary>State kept per cell (enabled, hot areas, icon, spinner visibility, extra height).</summary>
    public static class DataGridViewCellExtension
    {
        class Store
        {
            public bool Enable = true;
            public List<HotArea> HotAreas;
            public Image Icon;
            public bool NumericSpinnerVisible = true;
            public int OffsetHeight;
        }

        static readonly ConditionalWeakTable<DataGridViewCell, Store> s_store = new ConditionalWeakTable<DataGridViewCell, Store>();

        static Store Of(DataGridViewCell cell) { return s_store.GetOrCreateValue(cell); }

        public static bool GetEnable(this DataGridViewCell cell) { return Of(cell).Enable; }
        public static void SetEnable(this DataGridViewCell cell, bool value) { Of(cell).Enable = value; }
        public static List<HotArea> GetHotAreas(this DataGridViewCell cell) { return Of(cell).HotAreas; }
        public static void SetHotAreas(this DataGridViewCell cell, List<HotArea> areas) { Of(cell).HotAreas = areas; }
        public static Image GetIcon(this DataGridViewCell cell) { return Of(cell).Icon; }
        public static void SetIcon(this DataGridViewCell cell, Image icon) { Of(cell).Icon = icon; }
        public static bool GetNumericSpinnerVisible(this DataGridViewCell cell) { return Of(cell).NumericSpinnerVisible; }
        public static void SetNumericSpinnerVisible(this DataGridViewCell cell, bool value) { Of(cell).NumericSpinnerVisible = value; }
        public static int GetOffsetHeight(this DataGridViewCell cell) { return Of(cell).OffsetHeight; }
        public static void SetOffsetHeight(this DataGridViewCell cell, int value) { Of(cell).OffsetHeight = value; }
    }

    /// <summary>The normal height kept per row (the row template's height until one is set).</summary>
    public static class DataGridViewRowExtension
    {
        class Store { public int Height = -1; }

        static readonly ConditionalWeakTable<DataGridViewRow, Store> s_store = new ConditionalWeakTable<DataGridViewRow, Store>();

        public static int GetHeight(this DataGridViewRow row)
        {
            int h = s_store.GetOrCreateValue(row).Height;
            if (h >= 0) return h;
            return row.DataGridView != null ? row.DataGridView.RowTemplate.Height : row.Height;
        }

        public static void SetHeight(this DataGridViewRow row, int height) { s_store.GetOrCreateValue(row).Height = height; }
    }

    /// <summary>The glyph style kept per tree node.</summary>
    public static class TreeNodeExtension
    {
        class Store { public OptionStyle Style; }

        static readonly ConditionalWeakTable<TreeNode, Store> s_store = new ConditionalWeakTable<TreeNode, Store>();

        public static OptionStyle GetOptionStyle(this TreeNode node) { return s_store.GetOrCreateValue(node).Style; }
        public static void SetOptionStyle(this TreeNode node, OptionStyle style) { s_store.GetOrCreateValue(node).Style = style; }
    }

    #endregion

    #region delegates

    public delegate void AfterFilterConfirmHandler(DataGridViewColumn column, object value);

    public delegate object GetCellItemContentHandler(Graphics g, DataGridViewColumn column, DataGridViewCell cell, RichLabelItem item, object data, object value, object defaultValue, int defaultLineCount, Rectangle bounds);

    public delegate object GetDefaultCellContentHandler(object rowData, DataGridViewCellPaintingEventArgs e, string text);

    public delegate void CellButtonClickHandler(DataGridViewCell cell, Button sender, int beforeCurrentRowIndex);

    public delegate void CustomDataGridViewCellMouseEventHandler(object sender, DataGridViewCellMouseEventArgs e, Button button);

    public delegate Color GetCellBorderColorHandler(DataGridViewCell cell, object value, Color borderColor);

    public delegate bool BeforeDrawDefaultNumericSpinnerHandler(DataGridViewCell cell, object rowData);

    #endregion
}

namespace Microsoft.WinControls.Default.ListView
{
    public enum CustomLineStyle { none, solid, dot }

    /// <summary>The border of a list tile: which sides (BorderAnchor), line style, colour, inset padding.</summary>
    public class DefaultViewItemConfig
    {
        public CustomLineStyle BorderLineStyle { get; set; } = CustomLineStyle.solid;
        public AnchorStyles BorderAnchor { get; set; } = AnchorStyles.Bottom;
        public Color BorderLineColor { get; set; } = Color.Silver;
        public bool BorderIsIndent { get; set; }
        public Padding Padding { get; set; }
    }

    /// <summary>
    /// A list tile: shows its Text inside the content rectangle (CreateIcc), is checked or
    /// unchecked by a click, tracks the mouse (IsIn) and draws its border through DrawBorder.
    /// </summary>
    public class DefaultViewItem : UserControl
    {
        private bool m_checked;
        private bool m_isIn;

        public event EventHandler CheckedChanged;

        public DefaultViewItem()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public DefaultViewItemConfig ItemConfig { get; set; } = new DefaultViewItemConfig();

        public bool IsBorderVisible { get; set; } = true;

        public object Data { get; set; }

        [System.ComponentModel.Browsable(true)]
        public override string Text { get { return base.Text; } set { base.Text = value; Invalidate(); } }

        public bool Checked
        {
            get { return m_checked; }
            set
            {
                if (m_checked == value) return;
                m_checked = value;
                Invalidate();
                if (CheckedChanged != null) CheckedChanged(this, EventArgs.Empty);
            }
        }

        public bool IsIn
        {
            get { return m_isIn; }
            set { m_isIn = value; Invalidate(); }
        }

        protected virtual Rectangle CreateIcc()
        {
            Padding p = ItemConfig.Padding;
            return new Rectangle(p.Left, p.Top, Width - p.Horizontal, Height - p.Vertical);
        }

        protected virtual void DrawBorder(Graphics g)
        {
            using (var pen = new Pen(IsIn ? Color.Orange : ItemConfig.BorderLineColor))
                g.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle icc = CreateIcc();
            icc.X += 8;
            icc.Width -= 8;
            TextRenderer.DrawText(e.Graphics, Text, Font, icc, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            DrawBorder(e.Graphics);
        }

        protected override void OnMouseEnter(EventArgs e) { base.OnMouseEnter(e); IsIn = true; }

        protected override void OnMouseLeave(EventArgs e) { base.OnMouseLeave(e); IsIn = false; }

        protected override void OnClick(EventArgs e)
        {
            Checked = !Checked;
            base.OnClick(e);
        }
    }
}
