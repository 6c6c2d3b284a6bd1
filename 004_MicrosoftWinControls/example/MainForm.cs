/*
 * Builds a demo window with the library's controls on three panels, switched by a tab header and
 * topped by a title bar, a pager strip and form buttons. The constructor adds the layout controls,
 * then calls the three Build methods. Each creates a panel, fills the matching public fields and
 * wires its events, and most handlers report through Say to the status label. Each tab is tied to
 * one of those panels through LinkCtrl. The grid page binds Orders and rebinds filtered subsets of
 * it, while the list and select controls take their rows from SampleData.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.WinControls;
using Microsoft.WinControls.Base;
using Microsoft.WinControls.Common;
using Microsoft.WinControls.Default;
using Microsoft.WinControls.Default.CheckBoxList;
using Microsoft.WinControls.Default.CheckedSet;
using Microsoft.WinControls.Default.DataGrid;
using Microsoft.WinControls.Default.SelectControl;
using Microsoft.WinControls.Default.GroupSelect;
using Microsoft.WinControls.Default.KeyBoard;
using Microsoft.WinControls.Default.Numeric;
using Microsoft.WinControls.Default.TabHeader;
using Microsoft.WinControls.Default.TitleBars;
using Microsoft.WinControls.zShare.Base;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;

namespace WinControlsExample
{
    /// <summary>
    /// One window holding the library's controls bound to the sample menu. The status line at
    /// the bottom tells what the last click or key did.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// The readonly fields exist as soon as the form is constructed. The plain fields below
        /// stay null until the constructor's Build calls assign them.
        /// </summary>
        public readonly Label Status = new Label { Dock = DockStyle.Bottom, Height = 22, BackColor = Color.LightYellow, Name = "status" };
        public readonly TitleControl Titles = new TitleControl { Dock = DockStyle.Top };
        public readonly ToolStrip PagerStrip = new ToolStrip { Dock = DockStyle.Top };
        public readonly ToolbarPageBar Pager = new ToolbarPageBar();
        public readonly TabHeaderControl Tabs = new TabHeaderControl { Dock = DockStyle.Top, Height = 30 };
        public readonly Panel Pages = new Panel { Dock = DockStyle.Fill };
        public readonly List<Panel> PageList = new List<Panel>();

        public CollapseLabel Collapse;
        public PanelEx Box;
        public NumericUpDownUC Numeric;
        public List<CheckedItemDefault> Tiles = new List<CheckedItemDefault>();
        public TextBoxUC Amount;
        public KeyBoardIcon KeyIcon;
        public PictureBox BarCode, QrCode;
        public TreeViewEx Tree;
        public CheckBoxListEx CheckList;
        public GroupSelectEx Groups;
        public Panel GroupView;
        public CheckBoxListEx QtyList;
        public DataGridViewEx Grid;
        /// <summary>
        /// The grid's full list: filtering binds a subset of it, and the list itself is never
        /// filtered in place.
        /// </summary>
        public List<OrderLine> Orders = OrderLine.Sample();
        public WinSelect DishSelect;

        public MainForm()
        {
            Text = "Microsoft.WinControls example";
            Size = new Size(900, 640);
            StartPosition = FormStartPosition.CenterScreen;
            // Docked controls are laid out from the last added to the first. Status takes the
            // bottom, then the form buttons, titles, pager strip and tabs stack down from the top,
            // and Pages, added first, fills whatever is left.
            Controls.Add(Pages);
            Controls.Add(Tabs);
            Controls.Add(PagerStrip);
            Controls.Add(Titles);
            Controls.Add(new FormButtonsBox { Dock = DockStyle.Top, Height = 24, Name = "formButtons" });
            Controls.Add(Status);

            foreach (string t in new[] { "菜单", "订单", "会员" })
                Titles.Items.Add(new TitleData { Text = t });
            // Deferred to Shown, so the first title is selected once the window is actually
            // displayed rather than while it is still being built.
            Shown += (s, e) => Titles.SelectBar(0);
            Titles.ItemClick += (s, e) => Say("title: " + ((TitleData)s).Text);

            // The pager draws into PagerStrip, so Init must come before RecNum and PageSize are
            // set. The handler reads PageIndex and PageCount back from the pager after each
            // change.
            Pager.Init(PagerStrip);
            Pager.RecNum = 120;
            Pager.PageSize = 20;
            Pager.PageChanged += (s, e) => Say("page " + Pager.PageIndex + " / " + Pager.PageCount);

            // The Build calls assign the control fields, so they run before anything here touches
            // those fields. Their order fixes PageList indices 0, 1 and 2, which the tab entries
            // below rely on.
            PageList.Add(BuildBasicPage());
            PageList.Add(BuildListPage());
            PageList.Add(BuildGridPage());
            foreach (Panel p in PageList) Pages.Controls.Add(p);
            Tabs.Add(new TabHeaderData { Text = "基本控件", LinkCtrl = PageList[0] }, false);
            Tabs.Add(new TabHeaderData { Text = "列表", LinkCtrl = PageList[1] }, false);
            Tabs.Add(new TabHeaderData { Text = "表格", LinkCtrl = PageList[2] }, false);
            // The sender can be either a header bar or the data item itself, so the handler reads
            // Text from whichever type arrives.
            Tabs.ItemClick += (s, e) => Say("tab: " + (s is TabHeaderBar ? ((TabHeaderBar)s).Data.Text : ((TabHeaderData)s).Text));
            Tabs.SetCurrentItem(0);
            // All three panels fill the same Pages area and overlap; bringing the first to the
            // front makes it the visible page at start.
            PageList[0].BringToFront();
        }

        /// <summary>
        /// The single sink for feedback: each call replaces the previous status text.
        /// </summary>
        public void Say(string text)
        {
            Status.Text = text;
        }

        Panel BuildBasicPage()
        {
            var page = new Panel { Dock = DockStyle.Fill, Name = "basicPage" };
            Collapse = new CollapseLabel { Text = "点餐设置", Location = new Point(10, 10), Size = new Size(400, 24), CollapseIcon = CollapseIconType.DefaultArrow, IsShowSplitLine = true };
            Box = new PanelEx { Location = new Point(10, 40), Size = new Size(420, 150), Radius = 8, BorderColor = Color.Silver, BackColor = Color.White };
            // Box is hidden while the label is collapsed and shown again when it expands.
            Collapse.AfterStatusChanged += (s, e) => { Box.Visible = !Collapse.IsCollapsed; Say("collapsed: " + Collapse.IsCollapsed); };
            Numeric = new NumericUpDownUC { Location = new Point(15, 15), Size = new Size(160, 30), Minimum = 0, Maximum = 10, ButtonStyle = NumeriButtonStyle.Circle };
            Numeric.AfterValueChanged = (s, e) => Say("count: " + Numeric.Value);
            Box.Controls.Add(Numeric);
            string[] tiles = { "堂食", "外带", "外卖" };
            // Tiles sit at x = 15 + i × 130, giving 15, 145 and 275. At 120 px wide this leaves 10
            // px gaps, and the last tile ends at 395, inside Box's 420 px width.
            for (int i = 0; i < tiles.Length; i++)
            {
                var tile = new CheckedItemDefault { Text = tiles[i], Location = new Point(15 + i * 130, 60), Size = new Size(120, 40) };
                tile.ItemConfig.BorderIsIndent = true;
                tile.ItemConfig.BorderAnchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                // The handler takes the tile from sender instead of capturing i. A for loop's i is
                // one shared variable, so a lambda that used it would see its final value 3.
                tile.CheckedChanged += (s, e) => Say(((CheckedItemDefault)s).Text + " checked: " + ((CheckedItemDefault)s).Checked);
                Tiles.Add(tile);
                Box.Controls.Add(tile);
            }
            page.Controls.Add(Collapse);
            page.Controls.Add(Box);

            Amount = new TextBoxUC { Location = new Point(450, 15), Size = new Size(150, 24) };
            var pad = new NumPad();
            // The number pad is tied to the inner TextBox of Amount, not to the TextBoxUC wrapper.
            KeyIcon = new KeyBoardIcon { Location = new Point(605, 18), KeyBoard = pad, LinkControl = Amount.TextBox };
            page.Controls.Add(Amount);
            page.Controls.Add(KeyIcon);

            BarCode = new PictureBox { Location = new Point(450, 60), BorderStyle = BorderStyle.FixedSingle, ClientSize = new Size(200, 80), Name = "barcode" };
            // The bitmap matches the picture box's 200 × 80 client size, and the code is drawn
            // over its whole rectangle. The Graphics is disposed before the bitmap is handed to
            // the picture box, which keeps it.
            var bmp = new Bitmap(200, 80);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                BarCodeTool.CreateBarCode(g, new Rectangle(0, 0, 200, 80), "6901234567892", Font, new EncodingOptions { Width = 200, Height = 80 }, BarcodeFormat.CODE_128, new Rectangle(0, 0, 200, 80));
            }
            BarCode.Image = bmp;
            // The 100 × 100 QR options match the picture box size, so the image is shown unscaled.
            QrCode = new PictureBox { Location = new Point(660, 50), Size = new Size(100, 100), Name = "qrcode" };
            // Copied into an ARGB bitmap: Mono shows the writer's 32bpp RGB bitmap as transparent.
            QrCode.Image = new Bitmap(BarCodeTool.CreateQRCode(new QrCodeEncodingOptions { Width = 100, Height = 100, Margin = 1 }, BarcodeFormat.QR_CODE, "订单 20261214-0001"));
            page.Controls.Add(BarCode);
            page.Controls.Add(QrCode);

            var btnWait = new Button { Text = "等待条", Location = new Point(10, 210), Name = "btnWait" };
            btnWait.Click += (s, e) =>
            {
                WaitBar.Show("正在处理，请稍候…", 260, 0, page, Color.White);
                // This is a Windows Forms timer, so Tick runs on the UI thread and may touch page
                // and the status label. Stopping it in the first tick makes it fire once, 1500 ms
                // after the click. Say here runs right away, before that tick.
                var t = new Timer { Interval = 1500 };
                t.Tick += (s2, e2) => { t.Stop(); WaitBar.Hide(page); Say("wait bar hidden"); };
                t.Start();
                Say("wait bar shown");
            };
            var btnDialog = new Button { Text = "对话框", Location = new Point(100, 210), Name = "btnDialog" };
            btnDialog.Click += (s, e) =>
            {
                // The using block disposes the dialog once ShowDialog returns, and the status
                // shows the DialogResult it returned.
                using (var dlg = new FlatDialogBase { Size = new Size(300, 180), Text = "提示" })
                    Say("dialog: " + dlg.ShowDialog(this));
            };
            var btnIme = new Button { Text = "输入法", Location = new Point(190, 210), Name = "btnIme" };
            // One manager is shared by every click, so each click moves on from the language the
            // previous click selected.
            var ime = new Microsoft.WinControls.Default.Ime.ImeManager();
            btnIme.Click += (s, e) => { ime.SwitchToNext(); Say("input language switched"); };
            page.Controls.Add(btnWait);
            page.Controls.Add(btnDialog);
            page.Controls.Add(btnIme);
            return page;
        }

        Panel BuildListPage()
        {
            var page = new Panel { Dock = DockStyle.Fill, Name = "listPage" };
            Tree = new TreeViewEx
            {
                Location = new Point(10, 10), Size = new Size(220, 300), CheckBoxes = true, DrawMode = TreeViewDrawMode.OwnerDrawText,
                PrimaryMember = "Id", ParentMember = "ParentId", DisplayMember = "Name", ValueMember = "Id", RootValue = 0
            };
            // Nodes are linked by ParentId to Id, and those whose parent value equals RootValue 0
            // become the top level.
            Tree.Create(SampleData.Menu());
            Tree.ExpandAll();
            // Checked nodes come back as the bound data items, which is why they are cast to Dish.
            Tree.AfterCheck += (s, e) => Say("tree checked: " + string.Join(",", Tree.GetCheckedList().Select(n => ((Dish)n).Name)));
            page.Controls.Add(Tree);

            // At most one item can be checked, and unchecking it to leave none is allowed. Each
            // item's Checked member is read and written as the text "1" or "0".
            CheckList = new CheckBoxListEx
            {
                Location = new Point(240, 10), Size = new Size(300, 90), IsOnlySelectOne = true, IsAllowEmpty = true,
                DisplayMember = "Name", ValueMember = "Id", StatusMember = "Checked", StatusTrueValue = "1", StatusFalseValue = "0",
                DataSource = SampleData.Menu().Where(d => d.ParentId == 1 || d.ParentId == 3).ToList()
            };
            // Create comes after the initializer, so the member names and DataSource are already
            // set when the items are built.
            CheckList.Create();
            CheckList.AfterChecked += (s, e) => Say("picked: " + CheckList.GetText());
            page.Controls.Add(CheckList);

            GroupView = new Panel { Location = new Point(240, 110), Size = new Size(420, 130), BorderStyle = BorderStyle.FixedSingle };
            Groups = new GroupSelectEx { Location = new Point(0, 0), Width = 400 };
            // The handler is called with a group's data and returns a fresh config. The item
            // DataSource "Tables" is a member path, so each area's tiles come from its own Tables
            // list.
            Groups.GetGroupConfigHandler = data => new GroupConfig
            {
                HeaderStyle = new GroupHeaderConfig { DisplayMember = "Name" },
                ItemStyle = new GroupItemConfig { DisplayMember = "Name", ValueMember = "Id", DataSource = "Tables", Width = 80, Height = 30 }
            };
            // The checked tables are read back as Dish objects.
            Groups.AfterItemClick = (s, e) => Say("tables: " + string.Join(",", Groups.GetCheckedItems<Dish>().Select(d => d.Name)));
            GroupView.Controls.Add(Groups);
            // Groups is placed in GroupView before ShowData, so paging moves it inside that
            // bordered 130 px panel.
            Groups.ShowData(SampleData.Areas());
            var up = new Button { Text = "上页", Location = new Point(670, 110), Name = "btnPageUp" };
            var down = new Button { Text = "下页", Location = new Point(670, 140), Name = "btnPageDown" };
            // Each click reports Groups.Top, the group control's position inside GroupView after
            // paging.
            up.Click += (s, e) => { Groups.PageUp(); Say("group top " + Groups.Top); };
            down.Click += (s, e) => { Groups.PageDown(); Say("group top " + Groups.Top); };
            // Quantity mode: a click on a tile adds one, the circle buttons of a chosen tile add or take one.
            QtyList = new CheckBoxListEx
            {
                Location = new Point(10, 320), Size = new Size(650, 80), ItemStyle = CheckBoxCustomStyle.Default,
                ItemWidth = 150, ItemHeight = 64, ItemRadius = 6, ItemBorderColor = Color.Silver, ItemBackColor = Color.White,
                SelectedBorderColor = Color.FromArgb(108, 139, 211), SelectedBackColor = Color.AliceBlue, SelectedForeColor = Color.Black,
                DisplayMember = "Name", ValueMember = "Id", Name = "qtyList",
                DataSource = SampleData.Menu().Where(d => d.ParentId == 3 || d.ParentId == 2).ToList(),
                RichItems = new List<RichLabelItem>
                {
                    new RichLabelItem { LabelType = RichLabelType.Text, IsDefaultContent = true, DisplayMember = "Name", OffsetX = 6, OffsetY = 6 },
                    new RichLabelItem { LabelType = RichLabelType.NumericTip, IsDefaultContent = true, DisplayMember = "Count", Dock = ContentItemDockStyle.Top_Right, Width = 18, Height = 18, OffsetX = -4, OffsetY = 4, BackColor = Color.OrangeRed, ForeColor = Color.White, BorderWidth = 0 },
                    new RichLabelItem { LabelType = RichLabelType.CircleSubtract, IsHotArea = true, Dock = ContentItemDockStyle.Bottom_Left, Width = 18, Height = 18, OffsetX = 6, OffsetY = -4, BorderColor = Color.Gray },
                    new RichLabelItem { LabelType = RichLabelType.CircleAdd, IsHotArea = true, Dock = ContentItemDockStyle.Bottom_Right, Width = 18, Height = 18, OffsetX = -6, OffsetY = -4, BorderColor = Color.Gray },
                    new RichLabelItem { LabelType = RichLabelType.BottomLine, BorderColor = Color.FromArgb(108, 139, 211), BorderWidth = 2, OffsetY = -2 },
                }
            };
            // Items are built from DataSource together with the five RichItems, which draw the
            // name, the count badge, the two circle buttons and a bottom line on each tile.
            QtyList.Create();
            // Click comes before CheckBoxEx.OnMouseClick changes the count: tell it once the click is done.
            QtyList.ItemClick = (s, e) => BeginInvoke((Action)(() => Say("quantities: " + string.Join(", ", QtyList.Items.Select(i => ((Dish)i.Data).Name + " " + ((Dish)i.Data).Count)))));
            page.Controls.Add(QtyList);
            page.Controls.Add(GroupView);
            page.Controls.Add(up);
            page.Controls.Add(down);
            return page;
        }

        Panel BuildGridPage()
        {
            var page = new Panel { Dock = DockStyle.Fill, Name = "gridPage" };
            Grid = new DataGridViewEx
            {
                Location = new Point(10, 40), Size = new Size(700, 300), AutoGenerateColumns = false, RowHeadersVisible = false, AllowUserToAddRows = false,
                ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing, ColumnHeadersHeight = 48,
                ColumnHeaderRowCount = 2, MinRowHeight = 36, SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                TreeConfig = new ListTreeViewConfig
                {
                    ParentPropertyName = "Parent", ChildListName = "Children", StatusPropertyName = "Status",
                    EcIconPropertyName = "colName", CollapsedValue = "collapsed", ExpandedValue = "expanded", Indent = 16
                }
            };
            // colName is the column named as the tree icon column in TreeConfig. Its 14 px offset
            // shifts the text right.
            var colName = new DataGridViewTextBoxColumn { Name = "colName", HeaderText = "菜品", DataPropertyName = "Name", Width = 200 };
            colName.SetOffset(14, 0);
            var colCategory = new DataGridViewTextBoxColumn { Name = "colCategory", HeaderText = "分类", DataPropertyName = "Category", Width = 100 };
            var colPrice = new DataGridViewTextBoxColumn { Name = "colPrice", HeaderText = "单价", DataPropertyName = "Price", Width = 100 };
            var colCount = new DataGridViewTextBoxColumn { Name = "colCount", HeaderText = "数量", DataPropertyName = "Count", Width = 100 };
            var colAction = new DataGridViewRichLabelColumnEx { Name = "colAction", HeaderText = "操作", Width = 160 };
            colAction.Items.Add(new RichLabelItem
            {
                Name = "remove", Action = "remove", Text = "删除", LabelType = RichLabelType.Text, IsHotArea = true, Width = 50, Height = 20, OffsetX = 10, OffsetY = 4,
                BackColor = Color.FromArgb(108, 139, 211), ForeColor = Color.White, SelectedForeColor = Color.White, SelectedBackColor = Color.SteelBlue, BorderColor = Color.FromArgb(108, 139, 211), Radius = 4,
                TextHorizontalAlign = TextHorizontalAlign.Center, TextVerticalAlign = TextVerticalAlign.Middle
            });
            // The cross column puts one shared header over price and count. Those two are still
            // added to Grid.Columns individually below.
            var cross = new DataGridViewCrossColumn { HeaderText = "金额" };
            cross.Columns.Add(colPrice);
            cross.Columns.Add(colCount);
            Grid.Columns.AddRange(colName, colCategory, colPrice, colCount, colAction);
            Grid.CrossColumns.Add(cross);
            colCategory.SetFilter(new ColumnFilterConfig { DataSource = new[] { "全部", "套餐", "热菜", "凉菜", "饮品" }, Width = 100 });
            // The first filter entry shows all of Orders. Any other entry binds a new list holding
            // only the lines whose Category equals the chosen text, so Orders itself is never
            // changed.
            Grid.AfterFilterConfirm = (column, value) =>
            {
                string category = value.ToString();
                Grid.SetBindSource(category == "全部" ? Orders : Orders.Where(o => o.Category == category).ToList());
                Say("filter: " + category + ", rows " + Grid.Rows.Count);
            };
            // The spinner puts the add and sub buttons that AfterButtonClick handles into the
            // count cells.
            colCount.SetNumericSpinner(new NumericSpinnerData { Radius = 8, OffsetX = 6 });
            colCount.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            // The footer text is price × count. For a line priced 12 with Count 3, it reads the
            // footer prefix followed by 36.
            colPrice.SetFooter(new CellFooterData
            {
                DisplayMember = "Price", DecimalPlaces = 2, Align = DataGridViewContentAlignment.BottomRight,
                GetContentHandler = (row, value, footer, e) => "小计 " + ((OrderLine)row).Price * ((OrderLine)row).Count
            });
            // sub stops at 1, so a line with Count 1 keeps 1. remove drops the row, but line was
            // read first, so the status still names the removed dish.
            Grid.AfterButtonClick = (cell, button, before) =>
            {
                var line = (OrderLine)cell.OwningRow.DataBoundItem;
                if (button.Name == "add") line.Count++;
                if (button.Name == "sub" && line.Count > 1) line.Count--;
                if (button.Name == "remove") Grid.RemoveItem(cell.RowIndex);
                Grid.Refresh();
                Say(button.Name + ": " + line.Name + " x" + line.Count);
            };
            // Every rich label shows its own Text, for example the remove label's caption.
            Grid.GetCellItemContentHandler = (g, column, cell, item, data, value, dflt, lines, bounds) => item.Text;
            Grid.AfterEc = (s, e) => Say("rows " + Grid.Rows.Count);
            // Binds the full list once, before any filter is applied.
            Grid.SetBindSource(Orders);
            page.Controls.Add(Grid);

            DishSelect = new WinSelect { Location = new Point(10, 8), Size = new Size(220, 24), ReadOnly = false, NoFoundPrompt = "没有这道菜" };
            DishSelect.TextBox.InputPrompt = "输入菜名查找";
            // Each search rebuilds the popup list: non-root dishes whose Name contains the text,
            // or whose Code contains the lower-cased text.
            DishSelect.SearchHandler = (sender, popup, text) =>
            {
                var list = popup as FrmDropDownListOne;
                list.DisplayMember = "Name";
                list.ValueMember = "Id";
                list.SetData(SampleData.Menu().Where(d => d.ParentId != 0 && (d.Name.Contains(text) || d.Code.Contains(text.ToLower()))).ToList());
            };
            // Reports the text and value the select holds after a choice.
            DishSelect.AfterSelect = (sender, data) => Say("chosen: " + DishSelect.Text + " = " + DishSelect.Value);
            page.Controls.Add(DishSelect);
            return page;
        }
    }
}
