/*
 * Supplies fixed data for the example: a two-level menu tree linked by Id and ParentId, table
 * areas whose tables reuse the Dish type, and order lines where a set meal holds child lines. Each
 * call to Menu, Areas or Sample builds new objects, so callers can change what they get without
 * affecting later calls.
 */
using System;
using System.Collections.Generic;

namespace WinControlsExample
{
    /// <summary>A menu category or dish of the sample menu (tree by Id/ParentId).</summary>
    [Serializable]
    public class Dish
    {
        public int Id { get; set; }
        public int ParentId { get; set; }
        public string Name { get; set; }
        /// <summary>Initials of the name's pinyin, typed to find the dish.</summary>
        public string Code { get; set; }
        public decimal Price { get; set; }
        /// <summary>
        /// A text flag that starts as "0", not a bool.
        /// </summary>
        public string Checked { get; set; } = "0";
        public int Count { get; set; }
    }

    /// <summary>A table area with its tables, for the group select.</summary>
    public class Area
    {
        public string Name { get; set; }
        public List<Dish> Tables { get; set; } = new List<Dish>();
    }

    public static class SampleData
    {
        public static List<Dish> Menu()
        {
            // Roots have ParentId 0 and each dish's ParentId is its category's Id, e.g. Id 21 sits
            // under Id 2; categories set no Code or Price, so those stay null and 0.
            return new List<Dish>
            {
                new Dish { Id = 1, ParentId = 0, Name = "热菜" },
                new Dish { Id = 2, ParentId = 0, Name = "凉菜" },
                new Dish { Id = 3, ParentId = 0, Name = "饮品" },
                new Dish { Id = 11, ParentId = 1, Name = "宫保鸡丁", Code = "gbjd", Price = 38 },
                new Dish { Id = 12, ParentId = 1, Name = "鱼香肉丝", Code = "yxrs", Price = 32 },
                new Dish { Id = 21, ParentId = 2, Name = "拍黄瓜", Code = "phg", Price = 12 },
                new Dish { Id = 31, ParentId = 3, Name = "可乐", Code = "kl", Price = 6 },
                new Dish { Id = 32, ParentId = 3, Name = "绿茶", Code = "lc", Price = 8 },
            };
        }

        public static List<Area> Areas()
        {
            var list = new List<Area>();
            string[] names = { "大厅", "包间", "露台" };
            for (int a = 0; a < names.Length; a++)
            {
                var area = new Area { Name = names[a] };
                // Area a, counted from 0, gets 5 + a tables, so 5, 6 and 7; Id is a * 100 + t,
                // e.g. the second area's third table gets 103, and Name appends t and a suffix to
                // the area name.
                for (int t = 1; t <= 5 + a; t++)
                    area.Tables.Add(new Dish { Id = a * 100 + t, Name = names[a] + t + "号" });
                list.Add(area);
            }
            return list;
        }
    }
}

namespace WinControlsExample
{
    /// <summary>An order line; a set meal holds its dishes as children (tree rows in the grid).</summary>
    [Serializable]
    public class OrderLine
    {
        public string Name { get; set; }
        public string Category { get; set; }
        public decimal Price { get; set; }
        public int Count { get; set; } = 1;
        /// <summary>
        /// ListTreeViewTool.IsCollapsed compares a status member's text with the config's
        /// CollapsedValue, so with CollapsedValue "collapsed" every line starts with its children
        /// hidden.
        /// </summary>
        public string Status { get; set; } = "collapsed";
        public bool Selected { get; set; }
        /// <summary>
        /// Sample leaves this null; ListTreeViewTool.SetChildItemsOwner can write it down each
        /// Children list.
        /// </summary>
        public OrderLine Parent { get; set; }
        public List<OrderLine> Children { get; set; } = new List<OrderLine>();

        public static List<OrderLine> Sample()
        {
            var set = new OrderLine { Name = "双人套餐", Category = "套餐", Price = 88 };
            // Child lines are priced 0 and keep Count 1, so on this branch only the set's 88 is a
            // price.
            set.Children.Add(new OrderLine { Name = "宫保鸡丁", Category = "热菜", Price = 0 });
            set.Children.Add(new OrderLine { Name = "拍黄瓜", Category = "凉菜", Price = 0 });
            // Only root lines are listed here; the set's children are reached solely through its
            // Children list.
            return new List<OrderLine>
            {
                set,
                new OrderLine { Name = "鱼香肉丝", Category = "热菜", Price = 32, Count = 2 },
                new OrderLine { Name = "可乐", Category = "饮品", Price = 6, Count = 3 },
                new OrderLine { Name = "绿茶", Category = "饮品", Price = 8 },
            };
        }
    }
}
