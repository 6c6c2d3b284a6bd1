/*
 * A typed wrapper over CollectionBase that holds the TabHeaderData items a tab header builds its
 * bars from. Count, the indexer, Add and Remove all go through the base class's List.
 */
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.WinControls.Default.TabHeader
{
    public class TabHeaderDataCollection :CollectionBase
    {
        #region 初始化
        public TabHeaderDataCollection() { 
            this.m_items = new List<TabHeaderData>();
        }
        #endregion
        #region 变量
        private List<TabHeaderData> m_items;
        #endregion
        #region 系统属性
        public int Count { 
            get { return this.List.Count;}
        }

        public TabHeaderData this[int _index] {
            get { return (TabHeaderData)this.List[_index];}
            set{this.List[_index] = value;}
        }
        #endregion
        #region 内部函数
        /// <summary>
        /// Through CollectionBase's list, a null item is rejected with ArgumentNullException.
        /// Removing an item that is not present throws ArgumentException.
        /// </summary>
        public void Add(TabHeaderData _item) {
            this.List.Add(_item);
        }
        public void Remove(TabHeaderData _item) {
            this.List.Remove(_item);
        }
        #endregion
    }
}
