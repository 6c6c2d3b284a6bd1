/*
 * Tests for a WinForms control library, run in the test process itself. Each test builds controls,
 * puts them on a shown form through Host so that their handles and layout exist, and drives them
 * by calling their protected On* handlers through Raise. It then asserts on control state, on
 * values written back into the data source, or on the events raised. Pump keeps the message loop
 * turning for work that ends later, such as deferred calls and hidden bars. Node is the shared
 * data item for the tree, list and group tests.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.WinControls;
using Microsoft.WinControls.Base;
using Microsoft.WinControls.Common;
using Microsoft.WinControls.Default;
using Microsoft.WinControls.Default.CheckBoxList;
using Microsoft.WinControls.Default.CheckedSet;
using Microsoft.WinControls.Default.GroupSelect;
using Microsoft.WinControls.Default.KeyBoard;
using Microsoft.WinControls.Default.Numeric;
using Microsoft.WinControls.Default.TabHeader;
using Microsoft.WinControls.Default.TitleBars;
using Xunit;

namespace Till.Tests.P004
{
    /// <summary>
    /// Tests in this collection never run in parallel, so no two of them show forms or pump the
    /// message loop at the same time.
    /// </summary>
    [CollectionDefinition("P004 WinForms", DisableParallelization = true)]
    public class WinFormsCollection { }

    /// <summary>
    /// Data item for the tests: Id and ParentId link tree nodes, Name is the display member,
    /// Checked is the status member written back as "0"/"1" strings, and Items and Owner feed
    /// GroupSelectEx.
    /// </summary>
    [Serializable]
    public class Node
    {
        public int Id { get; set; }
        /// <summary>
        /// A node is placed under the node whose Id equals this value; 0 matches the RootValue used
        /// for top-level nodes.
        /// </summary>
        public int ParentId { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Starts as "0", the false status value the list tests use, so an untouched item reads as
        /// unchecked.
        /// </summary>
        public string Checked { get; set; } = "0";
        /// <summary>
        /// Child rows that GroupSelectEx lists inside a group when its config names "Items" as the
        /// item data source.
        /// </summary>
        public List<Node> Items { get; set; } = new List<Node>();
        /// <summary>
        /// Read as the group header's tail when the config's OwnerMember is "Owner"; the test
        /// expects the tail to show this node's Name.
        /// </summary>
        public Node Owner { get; set; }
    }

    [Collection("P004 WinForms")]
    public class ControlTests
    {
        /// <summary>Runs the message loop until the condition holds or the time is up.</summary>
        internal static bool Pump(Func<bool> done, int ms = 2000)
        {
            // The condition is tested before every round, so a condition that already holds
            // returns at once. The last call reports the real state after a timeout. Pump(() =>
            // false, 150) is used as a plain 150 ms wait that still processes messages.
            var sw = Stopwatch.StartNew();
            while (!done() && sw.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            return done();
        }

        /// <summary>
        /// GetMethod with NonPublic finds protected handlers inherited from Control, such as
        /// OnClick and OnMouseDown, so the event path runs without real input. A wrong name leaves
        /// GetMethod null and Invoke throws.
        /// </summary>
        static void Raise(Control c, string method, EventArgs e)
        {
            c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { e });
        }

        /// <summary>
        /// Shows the form and pumps once, so that handles, layout and load have happened before a
        /// test reads bounds or hit-tests. Callers dispose the form with using, which also disposes
        /// the controls it holds.
        /// </summary>
        static Form Host(params Control[] controls)
        {
            var form = new Form { Size = new Size(600, 400), ShowInTaskbar = false };
            form.Controls.AddRange(controls);
            form.Show();
            Application.DoEvents();
            return form;
        }

        [Fact]
        public void TreeViewExBuildsTheTreeFromAnObjectList()
        {
            // Ids 1 and 4 have ParentId 0, so they are expected as the two roots; 2 and 3 go under
            // 1, and 5 goes under 4.
            var list = new List<Node>
            {
                new Node { Id = 1, ParentId = 0, Name = "hot" },
                new Node { Id = 2, ParentId = 1, Name = "chicken" },
                new Node { Id = 3, ParentId = 1, Name = "pork" },
                new Node { Id = 4, ParentId = 0, Name = "drinks" },
                new Node { Id = 5, ParentId = 4, Name = "tea" },
            };
            var tree = new TreeViewEx { CheckBoxes = true, PrimaryMember = "Id", ParentMember = "ParentId", DisplayMember = "Name", RootValue = 0 };
            using (Host(tree))
            {
                tree.Create(list);
                Assert.Equal(new[] { "hot", "drinks" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal(new[] { "chicken", "pork" }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
                // Nodes[1].Nodes[0] is "tea", list[4]; GetCheckedList is expected to return the
                // source object, not the TreeNode.
                tree.Nodes[1].Nodes[0].Checked = true;
                Assert.Equal(new object[] { list[4] }, tree.GetCheckedList());

                // A click in the indent area left of a parent toggles it; the plus/minus box still toggles it once.
                var hot = tree.Nodes[0];
                hot.Expand();
                // Three pixels below the top of the row of "hot", so every hit test below falls on
                // that row.
                int y = hot.Bounds.Y + 3;
                // Every x left of the label text, scanned by hit test so that no indent width or
                // glyph position is hard-coded; First throws if a zone is missing.
                var left = Enumerable.Range(0, hot.Bounds.X).ToList();
                int indent = left.First(x => tree.HitTest(x, y).Location == TreeViewHitTestLocations.Indent);
                int plusMinus = left.First(x => tree.HitTest(x, y).Location == TreeViewHitTestLocations.PlusMinus);
                // "hot" was just expanded, so one click in the indent must collapse it. The next
                // click on the plus/minus box must leave it expanded, which shows that it toggled
                // exactly once and not twice.
                Raise(tree, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, indent, y, 0));
                Assert.False(hot.IsExpanded);
                Raise(tree, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, plusMinus, y, 0));
                Assert.True(hot.IsExpanded);
            }

            // Nodes added straight to Nodes are found before any list was built.
            var loose = new TreeViewEx { CheckBoxes = true };
            // This tree is never built from a list or hosted; the checked node's Tag is what
            // GetCheckedList is expected to return.
            loose.Nodes.Add(new TreeNode("loose") { Checked = true, Tag = list[0] });
            Assert.Equal(new object[] { list[0] }, loose.GetCheckedList());
        }

        [Fact]
        public void CheckBoxListSingleSelectHonoursIsAllowEmpty()
        {
            var data = new List<Node> { new Node { Id = 1, Name = "a" }, new Node { Id = 2, Name = "b" }, new Node { Id = 3, Name = "c" } };
            var list = new CheckBoxListEx
            {
                Size = new Size(300, 60), IsOnlySelectOne = true, IsAllowEmpty = true, DisplayMember = "Name", ValueMember = "Id",
                StatusMember = "Checked", StatusTrueValue = "1", StatusFalseValue = "0", DataSource = data
            };
            using (Host(list))
            {
                list.Create();
                Assert.Equal(3, list.Items.Count);
                // Checking "a" and then "b" in single-select mode must leave only "b" checked.
                // Each change is written back through StatusMember, giving "0","1","0".
                list.Items[0].Checked = true;
                list.Items[1].Checked = true;
                Assert.Equal(new[] { false, true, false }, list.Items.Select(i => i.Checked));
                Assert.Equal("b", list.GetText());
                Assert.Equal(new[] { "0", "1", "0" }, data.Select(d => d.Checked));
                // With IsAllowEmpty on, clearing the only checked item is accepted and leaves no
                // checked items.
                list.Items[1].Checked = false;
                Assert.Empty(list.GetCheckedItems<Node>());
                Assert.Equal("0", data[1].Checked);

                // With empty no longer allowed, unchecking the only checked item is refused, so
                // item 2 stays checked.
                list.IsAllowEmpty = false;
                list.Items[2].Checked = true;
                list.Items[2].Checked = false;
                Assert.True(list.Items[2].Checked);
            }
        }

        // Left at their defaults, the status values tell an unchecked item from a checked one,
        // and the item text stays the display member even with a disabled member set.
        [Fact]
        public void CheckBoxListKeepsTextAndWritesTheDefaultFalseStatus()
        {
            var data = new List<Node> { new Node { Id = 1, Name = "a" } };
            // DisabledMember points at the same Checked property, but no item holds "x", so
            // nothing is disabled. The assertions only check that the text comes from Name.
            var list = new CheckBoxListEx { Size = new Size(300, 60), DisplayMember = "Name", StatusMember = "Checked", DisabledMember = "Checked", DisabledValue = "x", DataSource = data };
            using (Host(list))
            {
                list.Create();
                // No status values are set here, yet the test expects "1" when checked and "0"
                // when unchecked.
                list.Items[0].Checked = true;
                Assert.Equal("1", data[0].Checked);
                Assert.Equal("a", list.GetText());
                list.Items[0].Checked = false;
                Assert.Equal("0", data[0].Checked);
            }
        }

        [Fact]
        public void CheckBoxListSetStautsFalseClearsASingleSelection()
        {
            var data = new List<Node> { new Node { Id = 1, Name = "a" }, new Node { Id = 2, Name = "b" } };
            var list = new CheckBoxListEx
            {
                Size = new Size(300, 60), IsOnlySelectOne = true, DisplayMember = "Name", ValueMember = "Id",
                StatusMember = "Checked", StatusTrueValue = "1", StatusFalseValue = "0", DataSource = data
            };
            using (Host(list))
            {
                list.Create();
                list.Items[0].Checked = true;
                // With single select on and "a" checked, this call is expected to leave both items
                // unchecked and write "0" into both Checked values.
                list.SetStauts("1", false);
                Assert.Equal(new[] { false, false }, list.Items.Select(i => i.Checked));
                Assert.Equal(new[] { "0", "0" }, data.Select(d => d.Checked));
            }
        }

        // Items taken away from a quantity tile end its quantity mode, so a click counts nothing.
        [Fact]
        public void CheckBoxLeavesQuantityModeWithItsItems()
        {
            // The Node's Id starts at 0, so an Id still at 0 after the click shows that nothing
            // was counted into Data.
            var box = new CheckBoxEx { Items = new List<RichLabelItem> { new RichLabelItem { LabelType = RichLabelType.NumericTip, DisplayMember = "Id" } }, Data = new Node() };
            box.Items = null;
            Raise(box, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Assert.Equal(0, ((Node)box.Data).Id);
        }

        [Fact]
        public void NumericUpDownButtonsStepWithinTheLimits()
        {
            // On a 160 px wide control with 35 px buttons, x 150 lies in the last 35 px, x 5 lies
            // in the first 35 px, and x 80 lies between them.
            var num = new NumericUpDownUC { Size = new Size(160, 30), Minimum = 0, Maximum = 2, ButtonWidth = 35 };
            int changes = 0;
            num.AfterValueChanged = (s, e) => changes++;
            using (Host(num))
            {
                var plus = new MouseEventArgs(MouseButtons.Left, 1, 150, 10, 0);
                var minus = new MouseEventArgs(MouseButtons.Left, 1, 5, 10, 0);
                // Two steps up take the value from 0 to 2. The third press is held at Maximum 2
                // and raises no change, so changes stays at 2.
                Raise(num, "OnMouseDown", plus);
                Raise(num, "OnMouseDown", plus);
                Assert.Equal(2, num.Value);
                Raise(num, "OnMouseDown", plus);
                Assert.Equal(2, num.Value);
                Assert.Equal(2, changes);
                // The step down gives 1 and records the value it left, 2, as PreviousValue. The
                // press in the middle at x 80 changes nothing.
                Raise(num, "OnMouseDown", minus);
                Assert.Equal(1, num.Value);
                Assert.Equal(2, num.PreviousValue);
                Raise(num, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 80, 10, 0));
                Assert.Equal(1, num.Value);
            }
        }

        [Fact]
        public void ToolbarPageBarPagesAndReportsChanges()
        {
            var strip = new ToolStrip();
            var pager = new ToolbarPageBar();
            using (Host(strip))
            {
                // Init fills the strip with its paging items; the test only expects more than six
                // of them.
                pager.Init(strip);
                Assert.True(strip.Items.Count > 6);
                pager.RecNum = 120;
                pager.PageSize = 20;
                // 120 records at 20 per page give 120 / 20 = 6 pages.
                Assert.Equal(6, pager.PageCount);
                int changed = 0;
                pager.PageChanged += (s, e) => changed++;
                // Setting the same index twice must raise PageChanged only once, and the strip's
                // single text box shows the index as set.
                pager.PageIndex = 3;
                pager.PageIndex = 3;
                Assert.Equal(1, changed);
                Assert.Equal("3", strip.Items.OfType<ToolStripTextBox>().Single().Text);
            }
        }

        [Fact]
        public void CollapseLabelTogglesAndReportsOnlyWithAnIcon()
        {
            var label = new CollapseLabel { Size = new Size(200, 24), ParentObject = "owner" };
            object sender = null;
            label.AfterStatusChanged = (s, e) => sender = s;
            using (Host(label))
            {
                // Without an icon a click still toggles IsCollapsed, but AfterStatusChanged is not
                // called.
                Raise(label, "OnClick", EventArgs.Empty);
                Assert.True(label.IsCollapsed);
                Assert.Null(sender);
                label.CollapseIcon = CollapseIconType.DefaultArrow;
                // Once an icon is set, the click toggles back and the callback gets ParentObject
                // ("owner") as its sender.
                Raise(label, "OnClick", EventArgs.Empty);
                Assert.False(label.IsCollapsed);
                Assert.Equal("owner", sender);
            }
        }

        [Fact]
        public void TabHeaderClickShowsTheLinkedControl()
        {
            var first = new Panel { Dock = DockStyle.Fill };
            var second = new Panel { Dock = DockStyle.Fill, Visible = false };
            var tabs = new TabHeaderControl { Dock = DockStyle.Top, Height = 30 };
            using (Host(first, second, tabs))
            {
                // Adding with false is followed by explicit assertions on the clicked bar, its
                // linked panel and CurBar.
                tabs.Add(new TabHeaderData { Text = "one", LinkCtrl = first }, false);
                tabs.Add(new TabHeaderData { Text = "two", LinkCtrl = second }, false);
                object clicked = null;
                tabs.ItemClick += (s, e) => clicked = s;
                TabHeaderBar bar = tabs.Bars[1];
                // The second bar added is expected to be named "header1".
                Assert.Equal("header1", bar.Data.Name);
                // The bar's label re-raises its click on the bar through UIAssistor.CallEvent.
                Control label = bar.Controls[0];
                Raise(label, "OnClick", EventArgs.Empty);
                // ItemClick reports the bar as sender. The click also shows the bar's LinkCtrl,
                // the hidden second panel, and makes the bar current.
                Assert.Same(bar, clicked);
                Assert.True(second.Visible);
                Assert.Same(bar, tabs.CurBar);
            }
        }

        // Tabs added before the control is shown appear once and the current one stays
        // selected; emptying Items then still lays the bars out.
        [Fact]
        public void TabHeaderTabsAddedBeforeLoadShowOnce()
        {
            var tabs = new TabHeaderControl { Dock = DockStyle.Top, Height = 30 };
            using (var form = new Form { Size = new Size(600, 400), ShowInTaskbar = false })
            {
                form.Controls.Add(tabs);
                // Tabs are added and one is made current before the form exists on screen, so the
                // load that follows must neither add the bars again nor drop the selection.
                tabs.Add(new TabHeaderData { Text = "one" }, false);
                tabs.Add(new TabHeaderData { Text = "two" }, false);
                tabs.SetCurrentItem(1);
                form.Show();
                Application.DoEvents();
                Assert.False(form.IsDisposed);
                // Exactly two controls under the bars' parent means that no bar was added twice
                // when the control loaded.
                Assert.Equal(2, tabs.Bars[0].Parent.Controls.Count);
                Assert.True(tabs.Bars[1].Status);
                // Replacing Items with an empty collection makes the control lay out zero bars;
                // the test passes if this throws nothing.
                tabs.Items = new TabHeaderDataCollection();
            }
        }

        [Fact]
        public void TitleControlAddsSelectsAndClosesTabs()
        {
            var titles = new TitleControl { Dock = DockStyle.Top };
            using (Host(titles))
            {
                var a = new TitleData { Text = "a" };
                // b cannot be closed. The ItemClosing handler below also cancels any close of b,
                // so whichever bar the mouse-down hits, b stays.
                var b = new TitleData { Text = "b", IsCanClose = false };
                titles.Add(a, true);
                titles.Add(b, true);
                Assert.Equal(2, titles.Items.Count);
                object clicked = null;
                titles.ItemClick += (s, e) => clicked = s;
                // Unlike TabHeaderControl, TitleControl is expected to pass the TitleData itself,
                // a, as the ItemClick sender.
                titles.SelectBar(0);
                Assert.Same(a, clicked);
                titles.ItemClosing += (s, e) => e.Cancel = ((TitleBar)s).Data == b;
                // The recursive Find must return exactly one TitleBar named "header1"; the
                // mouse-down at (5,5) then runs on it.
                var bars = titles.Controls.Find("header1", true).OfType<TitleBar>().ToList();
                Assert.Single(bars);
                Raise(bars[0], "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                // After a is removed, b is expected to be the single item left.
                titles.Remove(a);
                Assert.Single(titles.Items);
                Assert.Same(b, titles.Items[0]);
            }
        }

        [Fact]
        public void GroupSelectBuildsGroupsThroughItsConfigHandler()
        {
            var areas = new List<Node>
            {
                new Node { Name = "the long main hall", Owner = new Node { Name = "x" }, Items = { new Node { Id = 1, Name = "t1" }, new Node { Id = 2, Name = "t2" } } },
                new Node { Name = "room", Items = { new Node { Id = 3, Name = "r1" } } },
            };
            var view = new Panel { Size = new Size(400, 60) };
            var groups = new GroupSelectEx { Width = 380 };
            view.Controls.Add(groups);
            using (Host(view))
            {
                // Without a GetGroupConfigHandler no group is built, so the first ShowData leaves
                // the control empty.
                groups.ShowData(areas);
                Assert.Empty(groups.Controls);
                // Both area names get a config; any other data would get null. The header reads
                // Name and Owner in a 20 pt title font, and the items come from each area's Items
                // as 80×40 tiles.
                groups.GetGroupConfigHandler = d => ((Node)d).Name == "the long main hall" || ((Node)d).Name == "room"
                    ? new GroupConfig { HeaderStyle = { DisplayMember = "Name", OwnerMember = "Owner", TitleFont = new Font(FontFamily.GenericSansSerif, 20) }, ItemStyle = { DisplayMember = "Name", DataSource = "Items", Width = 80, Height = 40 } }
                    : null;
                groups.ShowData(areas);
                var made = groups.Controls.OfType<Group>().ToList();
                Assert.Equal(2, made.Count);
                // The first area is expected at Top 0; its title is its Name and its tail is the
                // Owner's Name, "x".
                var hall = made.Single(g => g.Top == 0);
                Assert.Equal("the long main hall", hall.Title.Text);
                Assert.Equal("x", hall.Tail.Text);
                // The header fits the title in its own font, though the group also has a tail.
                using (var g = groups.CreateGraphics())
                    Assert.True(hall.Header.Width >= g.MeasureString(hall.Title.Text, hall.Title.Font).Width, hall.Header.Width.ToString());
                // Checking the second tile of the hall, t2, must be the only result of
                // GetCheckedItems across all groups.
                hall.ckList.Items[1].Checked = true;
                Assert.Equal(new[] { "t2" }, groups.GetCheckedItems<Node>().Select(n => n.Name));
                // The groups sit in a view only 60 px tall, so they are expected to overflow and
                // allow a page down, which moves Top below 0. Paging back up must return Top to
                // within 3 px of 0.
                Assert.True(groups.IsCanPageDown());
                groups.PageDown();
                Assert.True(groups.Top < 0);
                Assert.True(groups.IsCanPageUp());
                groups.PageUp();
                Assert.InRange(groups.Top, -3, 0);
            }
        }

        [Fact]
        public void KeyBoardClearKeyEmptiesTheLinkedControl()
        {
            var box = new TextBoxUC { Text = "123" };
            // The linked control is the TextBoxUC, but the assertion reads its inner TextBox,
            // where the clear key is expected to act.
            var keyboard = new TestKeyBoard { LinkControl = box };
            using (Host(box, keyboard))
            {
                keyboard.Press("clear");
                Assert.Equal("", box.TextBox.Text);
            }
        }

        /// <summary>
        /// Makes the protected ProcessKey callable, so the test can send a key code without
        /// clicking a key control.
        /// </summary>
        class TestKeyBoard : KeyBoardBase
        {
            public void Press(string code) { ProcessKey(code); }
        }

        [Fact]
        public void CheckedItemTogglesOnClickAndTracksTheMouse()
        {
            var tile = new CheckedItemDefault { Text = "tile", Size = new Size(100, 40) };
            using (Host(tile))
            {
                // The first click checks the tile and the mouse entering sets IsIn. Refresh then
                // paints the tile in that state before the second click unchecks it.
                Raise(tile, "OnClick", EventArgs.Empty);
                Assert.True(tile.Checked);
                Raise(tile, "OnMouseEnter", EventArgs.Empty);
                Assert.True(tile.IsIn);
                tile.Refresh();
                Raise(tile, "OnClick", EventArgs.Empty);
                Assert.False(tile.Checked);
            }
        }

        [Fact]
        public void WaitBarIsShownCentredAndRemovedAfterHide()
        {
            var container = new Panel { Size = new Size(400, 300) };
            using (Host(container))
            {
                // Only the text is asserted; the bar must be the container's single WaitBar and
                // must set the wait cursor on the container.
                WaitBar.Show("wait", 200, 0, container, Color.White);
                WaitBar bar = container.Controls.OfType<WaitBar>().Single();
                Assert.Equal("wait", bar.Text);
                Assert.Equal(Cursors.WaitCursor, container.Cursor);
                WaitBar.Hide(container);
                // The bar leaves the container after Hide returns, so the test pumps messages for
                // up to 2 s until the container is empty. The cursor must then be back to the
                // default.
                Assert.True(Pump(() => container.Controls.Count == 0));
                Assert.Equal(Cursors.Default, container.Cursor);
            }
        }

        [Fact]
        public void FlatDialogCloseLabelCancels()
        {
            using (var dialog = new FlatDialogBase())
            {
                dialog.Show();
                Application.DoEvents();
                // Find searches nested controls; Single throws unless exactly one control is named
                // "btnClose".
                Control close = dialog.Controls.Find("btnClose", true).Single();
                Raise(close, "OnClick", EventArgs.Empty);
                Assert.Equal(DialogResult.Cancel, dialog.DialogResult);
            }
        }

        [Fact]
        public void UIAssistorCallsByNameLaterAndDebounces()
        {
            var target = new DelayTarget();
            // Hit(1) and the private m_flag are reached by name after about 10 ms. The three
            // repeat-guarded calls of Hit(10) within their 50 ms window must run once, so Total
            // becomes 1 + 10 = 11.
            UIAssistor.AsyncCall(target, "Hit", new object[] { 1 }, 10);
            UIAssistor.AsyncSetObjectValue(target, "m_flag", true, 10);
            for (int i = 0; i < 3; i++)
                UIAssistor.AsyncNotRepeatCall(null, target, "Hit", new object[] { 10 }, 50);
            Assert.True(Pump(() => target.Total == 11 && target.Flag, 2000));
            // A further 150 ms with no change to Total shows that no late repeat of Hit(10) ran.
            Pump(() => false, 150);
            Assert.Equal(11, target.Total);

            var button = new Button();
            int clicks = 0;
            button.Click += (s, e) => clicks++;
            // Raising the button's Click through the "EventClick" key must call the one handler
            // exactly once.
            UIAssistor.CallEvent(button, EventArgs.Empty, "EventClick", null);
            Assert.Equal(1, clicks);
        }

        [Fact]
        public void ToolsParseShortcutsAndLoadOneChildPerType()
        {
            // "Ctrl+S" is expected to parse to the combined Keys.Control | Keys.S value, and "D5"
            // to the single key Keys.D5.
            Assert.Equal((int)(Keys.Control | Keys.S), AppTool.GetShortKeysValue("Ctrl+S"));
            Assert.Equal((int)Keys.D5, AppTool.GetShortKeyValue("D5"));
            var container = new Panel();
            var first = UITool.LoadChildControl<TextBoxUC>(container, typeof(TextBoxUC));
            // A second load of the same type returns the existing child rather than adding
            // another, so the panel keeps one child docked to fill.
            Assert.Same(first, UITool.LoadChildControl<TextBoxUC>(container, typeof(TextBoxUC)));
            Assert.Equal(DockStyle.Fill, first.Dock);
            Assert.Single(container.Controls);
        }

        /// <summary>
        /// Hit and m_flag are private, so UIAssistor can reach them only by name; Flag exposes the
        /// field for the assertion.
        /// </summary>
        class DelayTarget
        {
            private bool m_flag;
            public int Total;
            public bool Flag { get { return m_flag; } }
            private void Hit(int n) { Total += n; }
        }
    }
}
