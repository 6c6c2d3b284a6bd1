/*
 * Tests the Microsoft.Common reflection and list helpers against the nested, serializable Item
 * class and a DataTable. They read and write members by name or dotted path, join member values
 * into strings, and convert, sort and key lists. They also check numbers and formatting and make
 * deep copies through Serial.Copy. Two WinForms helpers are covered as well: tree image lists and
 * rich label painting. Item links to itself through Owner and Children, so paths and copies have
 * more than one level to work on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Common;
using Microsoft.Common.Extensoin;
using Xunit;

namespace Till.Tests.P004
{
    [Serializable]
    public class Item
    {
        /// <summary>
        /// A private field with no accessor, reached only through the name-based helpers, so it
        /// shows that they read and write non-public members.
        /// </summary>
        private string secret = "hidden";
        /// <summary>
        /// Internal, so each step of a dotted path must resolve a non-public property; a null Owner
        /// ends a path early.
        /// </summary>
        internal Item Owner { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public string Flag { get; set; }
        public decimal Price { get; set; }
        /// <summary>
        /// Starts as an empty list so a collection initialiser such as Children = { ... } can add
        /// to it without first assigning a list.
        /// </summary>
        public List<Item> Children { get; set; } = new List<Item>();
    }

    public class CommonTests
    {
        // The reflection helpers reach non-public members and follow dotted paths, convert on
        // read and write, and give the default where a member or value is missing.
        [Fact]
        public void ReflectionHelpersReadAndWriteNonPublicMembersAndPaths()
        {
            var child = new Item { Id = 2, Owner = new Item { Name = "root" } };
            Assert.Equal("hidden", Entity.GetProperty(child, "secret"));
            Assert.Equal("root", child.GetComplexProperty("Owner.Name"));
            // The value goes in as the string "12.5" and arrives as decimal 12.5, so the setter
            // converts to the member's type on write.
            Entity.SetComplexProperty(child, "Owner.Price", "12.5");
            Assert.Equal(12.5m, child.Owner.Price);
            child.SetProperty("secret", "changed");
            Assert.Equal("changed", child.GetValue<string>("secret"));
            Assert.Equal(2, Entity.GetValue<int>(child, "Id"));
            // The inner Owner has no Owner of its own, so the path stops at a null step and
            // returns null instead of throwing.
            Assert.Null(Entity.GetComplexProperty(child, "Owner.Owner.Name"));
            // "Missing" names no member, so the supplied default 7 comes back.
            Assert.Equal(7, Entity.GetValue(child, "Missing", 7));
            // Name holds "x", which cannot become an int, so the result is default(int), 0.
            Assert.Equal(0, Entity.GetValue<int>(new Item { Name = "x" }, "Name"));
        }

        [Fact]
        public void ReflectionHelpersReadAndWriteDataRowColumns()
        {
            var table = new DataTable();
            table.Columns.Add("Id", typeof(int));
            table.Columns.Add("Name", typeof(string));
            table.Rows.Add(1, "a");
            table.Rows.Add(2, DBNull.Value);
            DataRow row = table.Rows[1];
            // The DBNull stored in the cell is returned as null.
            Assert.Null(Entity.GetProperty(row, "Name"));
            // The string "5" is converted to the column's int type on write, so the row holds the
            // int 5.
            Entity.SetProperty(row, "Id", "5");
            Assert.Equal(5, row["Id"]);
            List<DataRow> rows = table.ConvertObjectToList<DataRow>();
            Assert.Equal(2, rows.Count);
            Assert.Equal(2, table.GetCount());
            Assert.Same(row, table.GetDataSourceItem(1));
            // Index 2 is past the last of the two rows, which gives null rather than an exception.
            Assert.Null(table.GetDataSourceItem(2));
        }

        [Fact]
        public void ValueStringJoinsItemsWithTailsAndMarks()
        {
            var list = new List<Item>
            {
                new Item { Name = "a", Flag = "1", Owner = new Item { Name = "x" } },
                new Item { Name = "b", Flag = "0" },
                new Item { Name = "c", Flag = "1" },
            };
            // With no tail member the Name values are simply joined with commas.
            Assert.Equal("a,b,c", Entity.GetValueString(list, "Name", null, false));
            // Each item's Flag is appended in brackets after its Name before joining.
            Assert.Equal("a(1),b(0),c(1)", list.GetValueString("Name", "Flag", false));
            // Only items whose Flag equals "1" are kept, so "b" is left out.
            Assert.Equal("a,c", list.GetValueString("Name", null, "Flag", "1"));
            // A string is not counted as a list, so its count is 0 even though it has three
            // characters.
            Assert.Equal(0, "abc".GetListCount());
            Assert.Equal(3, list.GetListCount());
        }

        [Fact]
        public void ListHelpersConvertSortAndCallByName()
        {
            var list = new List<Item> { new Item { Id = 3, Name = "c" }, new Item { Id = 1, Name = "a" }, new Item { Id = 2, Name = "b" } };
            // The conversion builds a new list, which is why removing from the copy leaves the
            // source at three items.
            List<object> copy = list.ConvertObjectToList<object>();
            Assert.NotSame(list, copy);
            // Call invokes the named method through reflection on the target, here RemoveAt(0) on
            // the copy.
            copy.Call("RemoveAt", 0);
            Assert.Equal(2, copy.Count);
            Assert.Equal(3, list.Count);
            // Sort orders the items by the named member: ids 3, 1, 2 come back as 1, 2, 3.
            Assert.Equal(new[] { 1, 2, 3 }, Entity.Sort(list, "Id").ConvertAll(x => x.Id));
            // Each key is the item's Name value, so "b" maps to the item with Id 2.
            Dictionary<string, Item> byName = Entity.ConvertListToDictionary<Item>(list, "Name");
            Assert.Equal(2, byName["b"].Id);
            var parent = new Item { Children = list };
            // GetLastItem reads the named list member of parent and returns the last element of
            // that list.
            Assert.Same(list[2], Entity.GetLastItem(parent, "Children"));
            // An unknown method name surfaces as MissingMethodException.
            Assert.Throws<MissingMethodException>(() => copy.Call("NoSuchMethod"));
        }

        [Fact]
        public void NumberChecksFormattingAndCopies()
        {
            Assert.True(Tool.IsNumeric("12", false));
            // With the flag false a decimal point makes the text non-numeric; NumericTool with
            // true accepts "1.5" but not an empty string.
            Assert.False(Tool.IsNumeric("1.5", false));
            Assert.True(NumericTool.IsNumeric("1.5", true));
            Assert.False(NumericTool.IsNumeric("", true));
            // Numeric text is formatted to two decimals, 3.5 becoming "3.50"; non-numeric text
            // comes back unchanged.
            Assert.Equal("3.50", NumericTool.Format("3.5", 2, false, false));
            Assert.Equal("abc", NumericTool.Format("abc", 2, false, false));
            // The last argument turns on case-insensitive comparison, so "a" matches "A" only when
            // it is true.
            Assert.True(Tool.ArrayExistValue(new[] { "A", "b" }, "a", true));
            Assert.False(Tool.ArrayExistValue(new[] { "A", "b" }, "a", false));

            var item = new Item { Name = "n", Children = { new Item { Name = "c" } } };
            // The copy is deep: renaming the clone's child leaves the original child named "c".
            Item clone = Serial.Copy(item);
            clone.Children[0].Name = "changed";
            Assert.Equal("c", item.Children[0].Name);
            // A dotted member path counts as a child-item filter; an arithmetic expression does
            // not.
            Assert.True("Order.Items".IsIncludeListChildItemFilter());
            Assert.False("1 + 2".IsIncludeListChildItemFilter());
            // A null Hashtable gives null from GetFirst instead of throwing.
            Assert.Null(((System.Collections.Hashtable)null).GetFirst());
        }

        // Items, and a root, without image paths get no image; the image list is still built.
        [Fact]
        public void TreeImageListsSkipNodesWithoutImagePaths()
        {
            var list = new List<Item> { new Item { Id = 1, Name = "hot" }, new Item { Id = 2, Name = "tea" } };
            var tree = new System.Windows.Forms.TreeView();
            var root = Microsoft.WinControls.Common.TreeTool.CreateTreeNode(list, "Id", "", "Name", "all", 0);
            // Adding the root to a TreeView gives the TreeView overload below nodes to walk; the
            // two calls cover the node overload and the TreeView overload.
            tree.Nodes.Add(root);
            Assert.Empty(Microsoft.WinControls.Common.TreeTool.CreateTreeNodeImageListByList(root, "Flag", "Flag", 16, 16).Images);
            Assert.Empty(Microsoft.WinControls.Common.TreeTool.CreateTreeNodeImageListByList(tree, "Flag", "Flag", 16, 16).Images);
        }

        // A rich label item cut to MaxLength whose bound value is null paints nothing instead of failing.
        [Fact]
        public void RichLabelWithMaxLengthPaintsANullValueAsEmpty()
        {
            var item = new Microsoft.WinControls.Common.RichLabelItem { IsDefaultContent = true, DisplayMember = "Name", MaxLength = 3 };
            using (var bmp = new System.Drawing.Bitmap(200, 40))
            using (var g = System.Drawing.Graphics.FromImage(bmp))
            {
                var result = Microsoft.WinControls.Common.RichItemTool.DrawRichLabel(g, new System.Drawing.Rectangle(0, 0, 200, 40),
                    new List<Microsoft.WinControls.Common.RichLabelItem> { item }, new Item(), new Microsoft.WinControls.Common.RichItemGetContentHandlerConfig());
                // new Item() has a null Name, so there is nothing to cut to three characters; an
                // OffsetY of 0 shows no vertical space was used.
                Assert.Equal(0, result.OffsetY);
            }
        }
    }
}
