/*
 * Drives DataGridViewEx and related WinForms controls hosted on a shown Form. Covered areas are
 * tree rows that expand and collapse, a column filter popup, checked and disabled rows, footers
 * and paging. Also covered are list-view layout, adding and removing items, WinSelect drop-down
 * lists and rich label hot areas. Sample builds a fixed tree of Line items: set is expanded and
 * holds a collapsed inner plus cold, followed by fish and tea. Grid adds three columns to a hosted
 * grid, and Names reads the bound rows back in order. Tests that want flat rows replace TreeConfig
 * with an empty config before binding.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.WinControls.Common;
using Microsoft.WinControls.Default.DataGrid;
using Microsoft.WinControls.Default.SelectControl;
using Xunit;

namespace Till.Tests.P004
{
    /// <summary>
    /// Row model for the grid tests. Status holds the tree state and defaults to "c", the collapsed
    /// value in Tree.
    /// </summary>
    [Serializable]
    public class Line
    {
        public string Name { get; set; }
        public string Category { get; set; }
        public decimal Price { get; set; }
        public string Status { get; set; } = "c";
        public bool Selected { get; set; }
        /// <summary>
        /// Sample never sets this; the tree helpers fill it in when the view is built.
        /// </summary>
        public Line Parent { get; set; }
        public List<Line> Children { get; set; } = new List<Line>();
    }

    /// <summary>
    /// Tests in the same xUnit collection run one after another rather than in parallel.
    /// </summary>
    [Collection("P004 WinForms")]
    public class GridTests
    {
        /// <summary>
        /// Names Line's parent, children and status members for the tree helpers.
        /// EcIconPropertyName points at the colName column, and "c" and "e" are the collapsed and
        /// expanded status values. One static instance is shared by every grid that Grid creates.
        /// </summary>
        static readonly ListTreeViewConfig Tree = new ListTreeViewConfig
        {
            ParentPropertyName = "Parent", ChildListName = "Children", StatusPropertyName = "Status",
            EcIconPropertyName = "colName", CollapsedValue = "c", ExpandedValue = "e"
        };

        static List<Line> Sample()
        {
            // set starts expanded ("e"), so its children show. inner is collapsed, so deep stays
            // hidden until inner is expanded.
            var set = new Line { Name = "set", Category = "set", Status = "e", Price = 88 };
            var inner = new Line { Name = "inner", Category = "set", Status = "c" };
            inner.Children.Add(new Line { Name = "deep" });
            set.Children.Add(inner);
            set.Children.Add(new Line { Name = "cold", Category = "cold" });
            return new List<Line> { set, new Line { Name = "fish", Category = "hot", Price = 32 }, new Line { Name = "tea", Category = "drink", Price = 8 } };
        }

        static DataGridViewEx Grid(Form form)
        {
            // AllowUserToAddRows is false so no new-row placeholder is added; Names casts every
            // DataBoundItem to Line and would fail on the placeholder's null.
            var grid = new DataGridViewEx { Size = new Size(500, 200), AutoGenerateColumns = false, AllowUserToAddRows = false, TreeConfig = Tree };
            grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "colName", DataPropertyName = "Name" });
            grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "colCategory", DataPropertyName = "Category" });
            // The check column is named "Selected" so later tests can point CheckColumnName at it.
            grid.Columns.Add(new DataGridViewCheckBoxColumn { Name = "Selected", DataPropertyName = "Selected", TrueValue = true, FalseValue = false });
            form.Controls.Add(grid);
            return grid;
        }

        static Form Host()
        {
            var form = new Form { Size = new Size(600, 300), ShowInTaskbar = false };
            // The form is shown so the grids and lists added to it are created and laid out before
            // the tests act on them.
            form.Show();
            return form;
        }

        static List<string> Names(DataGridViewEx grid)
        {
            return grid.Rows.Cast<DataGridViewRow>().Select(r => ((Line)r.DataBoundItem).Name).ToList();
        }

        // The flat view lists each root followed by its children, depth first, and leaves out
        // the children of collapsed rows; each child learns its parent.
        [Fact]
        public void TreeViewFlatteningHonoursCollapsedRows()
        {
            List<Line> lines = Sample();
            // The view comes back as a plain List<Line>. set is expanded, so inner and cold follow
            // it; inner is collapsed, so deep is left out; then fish and tea.
            var view = (IList)ListTreeViewTool.GetView(lines, Tree);
            Assert.IsType<List<Line>>(view);
            Assert.Equal(new[] { "set", "inner", "cold", "fish", "tea" }, view.Cast<Line>().Select(l => l.Name));
            // Parent links are set on both levels, including under the collapsed inner row.
            Assert.Same(lines[0], lines[0].Children[0].Parent);
            Assert.Same(lines[0].Children[0], lines[0].Children[0].Children[0].Parent);
        }

        [Fact]
        public void ExpandingATreeRowInsertsItsChildrenAndCollapsingRemovesThem()
        {
            using (Form form = Host())
            {
                DataGridViewEx grid = Grid(form);
                grid.SetBindSource(Sample());
                // Five rows, because deep stays hidden under the collapsed inner.
                Assert.Equal(5, grid.Rows.Count);
                // Row 1 is inner. With false it expands, inserting deep right after it and setting
                // its Status to "e"; with true it collapses and deep is removed.
                grid.SwitchTreeRowStatus(1, false);
                Assert.Equal(new[] { "set", "inner", "deep", "cold", "fish", "tea" }, Names(grid));
                Assert.Equal("e", ((Line)grid.Rows[1].DataBoundItem).Status);
                grid.SwitchTreeRowStatus(1, true);
                Assert.Equal(new[] { "set", "inner", "cold", "fish", "tea" }, Names(grid));
            }
        }

        [Fact]
        public void ColumnFilterPopupHandsTheChosenValueToTheGrid()
        {
            using (Form form = Host())
            {
                DataGridViewEx grid = Grid(form);
                List<Line> lines = Sample();
                grid.SetBindSource(lines);
                DataGridViewColumn column = grid.Columns["colCategory"];
                // These are the values the popup offers for colCategory.
                column.SetFilter(new ColumnFilterConfig { DataSource = new[] { "hot", "drink" } });
                // The grid passes the chosen value to AfterFilterConfirm; here the handler rebinds
                // to the lines whose Category matches it.
                grid.AfterFilterConfirm = (c, value) => grid.SetBindSource(lines.Where(l => l.Category == (string)value).ToList());
                // OnColumnHeaderMouseClick is protected, so it is invoked through reflection.
                // Column index 1 with row -1 is the header of colCategory, which opens the popup
                // as a real header click would.
                typeof(DataGridViewEx).GetMethod("OnColumnHeaderMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(grid, new object[] { new DataGridViewCellMouseEventArgs(1, -1, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)) });
                // The popup form is kept in the header cell's Tag.
                var popup = (FrmColumnFilter)column.HeaderCell.Tag;
                Assert.True(popup.Visible);
                // The list box is the first child of the popup's contentPanel.
                var list = (ListBox)popup.Controls.Find("contentPanel", false)[0].Controls[0];
                Assert.Equal(new object[] { "hot", "drink" }, list.Items.Cast<object>());
                // The click targets the vertical middle of item 1, "drink". The protected handlers
                // are invoked by reflection in the order a real click raises them: down, up,
                // click.
                Rectangle item = list.GetItemRectangle(1);
                var click = new MouseEventArgs(MouseButtons.Left, 1, item.X + 5, item.Y + item.Height / 2, 0);
                foreach (string on in new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
                    typeof(Control).GetMethod(on, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { click });
                // After the click the popup returns "drink" and hides itself, and the handler has
                // left only tea bound.
                Assert.Equal("drink", popup.ReturnObject);
                Assert.False(popup.Visible);
                Assert.Equal(new[] { "tea" }, Names(grid));
                // The popup is a separate form, so it is closed explicitly.
                popup.Close();
            }
        }

        [Fact]
        public void CheckedListReturnsUncheckedCopiesOfTheCheckedRows()
        {
            using (Form form = Host())
            {
                DataGridViewEx grid = Grid(form);
                // An empty tree config binds the three roots flat, without children.
                grid.TreeConfig = new ListTreeViewConfig();
                grid.CheckColumnName = "Selected";
                List<Line> lines = Sample();
                lines[1].Selected = lines[2].Selected = true;
                grid.SetBindSource(lines);
                // The default call returns copies: fish and tea come back with Selected false
                // while the bound lines stay true.
                List<Line> picked = grid.GetCheckedList<Line>();
                Assert.Equal(new[] { "fish", "tea" }, picked.Select(l => l.Name));
                Assert.False(picked[0].Selected);
                Assert.True(lines[1].Selected);
                // With both flags false, the bound objects themselves are returned.
                Assert.Same(lines[1], grid.GetCheckedList<Line>(false, false)[0]);
            }
        }

        [Fact]
        public void DisabledRowsAndCellsAreReported()
        {
            using (Form form = Host())
            {
                DataGridViewEx grid = Grid(form);
                grid.SetBindSource(Sample());
                // Per-cell validation mode, so enabling and disabling apply cell by cell.
                grid.DisableMode = CellDisableMode.EatchCellSingleValidate;
                // A disabled cell keeps the given tooltip and is painted with DisableBackColor;
                // enabling it again reports it as enabled.
                grid.SetCellEnable(2, 0, false, "sold out");
                Assert.False(grid.Rows[2].Cells[0].GetEnable());
                Assert.Equal("sold out", grid.Rows[2].Cells[0].ToolTipText);
                Assert.Equal(grid.DisableBackColor, grid.Rows[2].Cells[0].Style.BackColor);
                grid.SetCellEnable(2, 0, true);
                Assert.True(grid.Rows[2].Cells[0].GetEnable());

                // Rows are disabled by primary key, and disabled rows leave the checked list.
                grid.PrimaryKeyField = "Name";
                grid.CheckColumnName = "Selected";
                // Every row is checked, so any difference between the counts below comes only from
                // the disabled row.
                foreach (DataGridViewRow row in grid.Rows) ((Line)row.DataBoundItem).Selected = true;
                grid.SetRowEnable(1, false);
                Assert.False(grid.GetRowEnable(1));
                // Five rows with one disabled: the first argument false drops it, giving 4; true
                // keeps it, giving 5.
                Assert.Equal(4, grid.GetCheckedList<Line>(false, false).Count);
                Assert.Equal(5, grid.GetCheckedList<Line>(true, false).Count);
                grid.SetRowEnable(1, true);
                Assert.True(grid.GetRowEnable(1));
            }
        }

        // A WinSelect bound to a record reads its Text and Value from the record and writes a
        // choice from its pop-up list back into it.
        [Fact]
        public void WinSelectWritesTheChosenItemBackToItsData()
        {
            var record = new Line { Name = "old", Price = 1 };
            var select = new WinSelect { Size = new Size(200, 24), ReadOnly = false };
            select.Binder.DisplayMember = "Name";
            select.Binder.ValueMemeber = "Price";
            using (Form form = Host())
            {
                form.Controls.Add(select);
                // SetData reads Text from Name and Value from Price of the record, giving "old"
                // and 1.
                select.SetData(record);
                Assert.Equal("old", select.Text);
                Assert.Equal(1m, select.Value);
                object chosen = null;
                select.AfterSelect = (s, data) => chosen = data;
                // The drop-down list gets select as its EditControl, which is how a confirmed
                // choice reaches select and its bound record.
                var list = new FrmDropDownListOne { EditControl = select, DisplayMember = "Name", ValueMember = "Price" };
                var items = Sample();
                list.SetData(items);
                // Down then Enter picks items[1], fish. Its Name and Price 32 are written into
                // record, select shows "fish", and AfterSelect receives the chosen item.
                list.ProcessKey(Keys.Down);
                list.ProcessKey(Keys.Enter);
                Assert.Equal("fish", record.Name);
                Assert.Equal(32m, record.Price);
                Assert.Equal("fish", select.Text);
                Assert.Same(items[1], chosen);
                // Rebinding to an empty list leaves the drop-down with no items.
                list.SetData(new List<Line>());
                Assert.Empty(list.Items);
                list.Close();
            }
        }

        // Clickable areas come back in cell coordinates, widened by the click offset, and a
        // point hits the area that contains it.
        [Fact]
        public void RichLabelHotAreasAreHitTested()
        {
            // The item is a hot area with Action "remove"; its size and offset place it inside the
            // 200×40 cell.
            var item = new RichLabelItem { Name = "del", Action = "remove", IsHotArea = true, Width = 40, Height = 20, OffsetX = 10, ClickOffset = 2 };
            var items = new List<RichLabelItem> { item };
            using (var bmp = new Bitmap(200, 40))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // Caller is filled with an instance of the empty CheckBoxHolder class.
                var config = new RichItemGetContentHandlerConfig { Caller = new CheckBoxHolder(), Data = new Line(), Bounds = new Rectangle(0, 0, 200, 40) };
                item.IsDefaultContent = true;
                item.DisplayMember = "Name";
                // Drawing returns exactly one HotArea, and its Config points back to the item that
                // produced it.
                RichItemsDrawResult result = RichItemTool.DrawRichLabel(g, new Rectangle(0, 0, 200, 40), items, new Line { Name = "x" }, config);
                HotArea area = Assert.Single(result.HotAreas);
                Assert.Equal("remove", area.Action);
                Assert.Same(item, area.Config);
                // A point one pixel inside the area's top-left hits it; a point five pixels past
                // its right edge hits nothing.
                Point inside = new Point(area.Bounds.X + 1, area.Bounds.Y + 1);
                Assert.Same(area, RichItemTool.GetHotArea(result.HotAreas, inside.X, inside.Y));
                Assert.Null(RichItemTool.GetHotArea(result.HotAreas, area.Bounds.Right + 5, inside.Y));
                // A disabled item yields no hot area on the next draw.
                item.Enabled = false;
                result = RichItemTool.DrawRichLabel(g, new Rectangle(0, 0, 200, 40), items, new Line { Name = "x" }, config);
                Assert.Empty(result.HotAreas);
            }
        }

        // A footer shows the row data's member, formatted to its decimals, and its content
        // handler may replace it (here with the line's amount).
        [Fact]
        public void FooterShowsTheFormattedMemberThroughItsHandler()
        {
            using (Form form = Host())
            {
                DataGridViewEx grid = Grid(form);
                grid.TreeConfig = new ListTreeViewConfig();
                var seen = new List<string>();
                // The footer reads Price from each row and formats it to 2 decimals before the
                // handler sees it: 32 becomes "32.00", 8 becomes "8.00". The handler records each
                // value and returns text of its own.
                grid.Columns["colCategory"].SetFooter(new CellFooterData
                {
                    DisplayMember = "Price", DecimalPlaces = 2,
                    GetContentHandler = (row, value, footer, e) => { seen.Add(value); return "= " + ((Line)row).Price * 2; }
                });
                grid.SetBindSource(Sample());
                grid.Refresh();
                // Footers are drawn while the grid paints, so messages are pumped until the
                // handler has seen at least three values.
                ControlTests.Pump(() => seen.Count >= 3, 1000);
                Assert.Contains("32.00", seen);
                Assert.Contains("8.00", seen);
            }
        }

        [Fact]
        public void PagingMovesByAScreenAndStopsAtTheEnds()
        {
            using (Form form = Host())
            {
                DataGridViewEx grid = Grid(form);
                grid.TreeConfig = new ListTreeViewConfig();
                // At this height only a few of the 20 rows are visible, leaving room to page in
                // both directions.
                grid.Height = 100;
                grid.SetBindSource(Enumerable.Range(0, 20).Select(i => new Line { Name = "l" + i }).ToList());
                // Mono leaves FirstDisplayedCell unset until something scrolls.
                grid.FirstDisplayedCell = grid.Rows[0].Cells[0];
                Assert.True(grid.IsCanPageDown());
                // PageDown scrolls by a screen and makes the new first visible row current. PageUp
                // returns to row 0, after which paging up is no longer possible.
                grid.PageDown();
                int first = grid.FirstVisibleRowIndex;
                Assert.True(first > 0);
                Assert.Equal(first, grid.CurrentCell.RowIndex);
                grid.PageUp();
                Assert.Equal(0, grid.FirstVisibleRowIndex);
                Assert.False(grid.IsCanPageUp());
            }
        }

        // In quantity mode (a NumericTip item) a click on the tile adds one, a click on the
        // tile's "-" circle takes one; the quantity is the checked state.
        [Fact]
        public void RichCheckBoxInQuantityModeCountsClicks()
        {
            // A single item whose Count is both the number shown by the NumericTip label and the
            // tile's checked state.
            var data = new List<QtyItem> { new QtyItem { Name = "tea" } };
            var list = new Microsoft.WinControls.Default.CheckBoxList.CheckBoxListEx
            {
                Size = new Size(300, 80), ItemStyle = Microsoft.WinControls.Default.CheckBoxList.CheckBoxCustomStyle.Default,
                ItemWidth = 150, ItemHeight = 60, DisplayMember = "Name", DataSource = data,
                RichItems = new List<RichLabelItem>
                {
                    new RichLabelItem { LabelType = RichLabelType.NumericTip, IsDefaultContent = true, DisplayMember = "Count", Dock = ContentItemDockStyle.Top_Right, Width = 18, Height = 18 },
                    new RichLabelItem { LabelType = RichLabelType.CircleSubtract, IsHotArea = true, Dock = ContentItemDockStyle.Bottom_Left, Width = 18, Height = 18 },
                }
            };
            using (Form form = Host())
            {
                form.Controls.Add(list);
                // Create builds the item controls from DataSource, so Items[0] exists afterwards.
                list.Create();
                var box = list.Items[0];
                MethodInfo click = typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic);
                // Two clicks at (75, 20) land inside the 150×60 tile, away from the bottom-left
                // circle, raising Count to 2 and checking the tile.
                click.Invoke(box, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 75, 20, 0) });
                click.Invoke(box, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 75, 20, 0) });
                Assert.Equal(2, data[0].Count);
                Assert.True(box.GetCheckedStatus());
                // The tile is painted before the circle is clicked; in
                // RichLabelHotAreasAreHitTested, hot areas are what drawing returns.
                box.Refresh();
                Application.DoEvents();
                // (5, Height - 10) falls inside the 18×18 circle docked bottom-left, so this click
                // takes Count from 2 back to 1.
                Point minus = new Point(5, box.Height - 10);
                click.Invoke(box, new object[] { new MouseEventArgs(MouseButtons.Left, 1, minus.X, minus.Y, 0) });
                Assert.Equal(1, data[0].Count);
                // Clearing the checked status leaves the tile unchecked.
                box.ClearCheckedStatus();
                Assert.False(box.GetCheckedStatus());
            }
        }

        public class QtyItem
        {
            public string Name { get; set; }
            public int Count { get; set; }
        }

        [Fact]
        public void ListViewModeLaysItemsOutInRowsOfTheColumnCount()
        {
            using (Form form = Host())
            {
                // In ListView mode each grid row holds up to as many items as there are columns.
                var grid = new DataGridViewEx { Size = new Size(400, 200), ViewMode = GridViewMode.ListView, AllowUserToAddRows = false };
                for (int i = 0; i < 3; i++)
                    grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "C" + i, DataPropertyName = "C" + i });
                form.Controls.Add(grid);
                var lines = Enumerable.Range(0, 7).Select(i => new Line { Name = "l" + i }).ToList();
                // Seven items at three per row give three rows. The last row's C0 holds item 6 and
                // C1 stays null.
                grid.SetListViewSource(lines, 3);
                Assert.Equal(3, grid.Rows.Count);
                var last = (GridListViewItemData)grid.Rows[2].DataBoundItem;
                Assert.Same(lines[6], last.C0);
                Assert.Null(last.C1);
            }
        }

        [Fact]
        public void MultiSelectListWritesTheCheckedItemsJoined()
        {
            var select = new WinSelect { Size = new Size(200, 24), ReadOnly = false, SelectMode = SelectMode.Multi };
            using (Form form = Host())
            {
                form.Controls.Add(select);
                var list = new FrmDropDownListMutil { EditControl = select, DisplayMember = "Name", ValueMember = "Price" };
                List<Line> items = Sample();
                list.SetData(items);
                // The CheckedListBox sits one level down in the form's child controls; Single
                // requires exactly one there.
                var box = list.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>()).OfType<CheckedListBox>().Single();
                // After fish and tea are checked, Enter writes the joined Names into Text and the
                // joined Prices into Value. Decimal 32 and 8 print without decimals, giving
                // "32,8". The chosen items go into Tag as a List<object>.
                box.SetItemChecked(1, true);
                box.SetItemChecked(2, true);
                list.ProcessKey(Keys.Enter);
                Assert.Equal("fish,tea", select.Text);
                Assert.Equal("32,8", select.Value);
                Assert.Equal(new[] { items[1], items[2] }, (List<object>)select.Tag);
                list.Close();
            }
        }

        [Fact]
        public void AddedAndRemovedItemsShowInTheBoundGrid()
        {
            using (Form form = Host())
            {
                DataGridViewEx grid = Grid(form);
                grid.TreeConfig = new ListTreeViewConfig();
                // The three roots are bound flat. AddItem appends soup as row 3, and RemoveItem(0)
                // then removes set.
                grid.SetBindSource(Sample());
                grid.AddItem(new Line { Name = "soup" });
                Assert.Equal(4, grid.Rows.Count);
                // FormattedValue shows that the new row's cell displays the added item's Name.
                Assert.Equal("soup", grid.Rows[3].Cells["colName"].FormattedValue);
                grid.RemoveItem(0);
                Assert.Equal(new[] { "fish", "tea", "soup" }, Names(grid));
            }
        }

        // Removing the selected rows of a grid bound through a BindingSource leaves the others
        // in the grid.
        [Fact]
        public void RemovingSelectedRowsKeepsTheOtherRows()
        {
            using (Form form = Host())
            {
                DataGridViewEx grid = Grid(form);
                grid.TreeConfig = new ListTreeViewConfig();
                grid.SetBindSource(Sample());
                // The default selection is cleared so only fish is selected; RemoveSelectedItems
                // returns the items it removed.
                grid.ClearSelection();
                grid.Rows[1].Selected = true;
                Assert.Equal("fish", ((Line)Assert.Single(grid.RemoveSelectedItems())).Name);
                Assert.Equal(new[] { "set", "tea" }, Names(grid));
            }
        }

        // A value set in code on a cell that is not the current one is saved to that cell's item.
        [Fact]
        public void ACellValueSetInCodeIsSavedToItsOwnItem()
        {
            using (Form form = Host())
            {
                DataGridViewEx grid = Grid(form);
                grid.TreeConfig = new ListTreeViewConfig();
                List<Line> lines = Sample();
                grid.SetBindSource(lines);
                // Making row 0's cell current means row 2 is not the row being edited; the
                // assignment still reaches lines[2] and leaves row 0's item untouched.
                grid.CurrentCell = grid.Rows[0].Cells[0];
                grid.Rows[2].Cells["colCategory"].Value = "hot";
                Assert.Equal("hot", lines[2].Category);
                Assert.Equal("set", lines[0].Category);
            }
        }

        [Fact]
        public void ClearCheckedNeedsNoPrimaryKey()
        {
            using (Form form = Host())
            {
                DataGridViewEx grid = Grid(form);
                grid.TreeConfig = new ListTreeViewConfig();
                grid.CheckColumnName = "Selected";
                List<Line> lines = Sample();
                lines[1].Selected = true;
                grid.SetBindSource(lines);
                // PrimaryKeyField is never set, yet ClearChecked still unchecks the bound item
                // itself.
                grid.ClearChecked();
                Assert.False(lines[1].Selected);
            }
        }

        /// <summary>
        /// An empty class whose instance only fills Caller in the hot-area test.
        /// </summary>
        class CheckBoxHolder { }
    }
}
