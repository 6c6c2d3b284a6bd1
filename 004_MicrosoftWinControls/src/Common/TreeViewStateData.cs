using System.Collections.Generic;

namespace Microsoft.WinControls.Common
{
    /// <summary>
    /// tree view 状态数据
    /// </summary>
    public class TreeViewStateData
    {
        /// <summary>
        /// 查找的唯一标识Id
        /// </summary>
        public int CandidateId { get; set; }
        /// <summary>
        /// 选中的唯一标识Id
        /// </summary>
        public int SelectedId { get; set; }
        /// <summary>
        /// 选中的对象数据
        /// </summary>
        public object SelectedData { get; set; }
        /// <summary>
        /// 展开的Id列表
        /// </summary>
        public Dictionary<int, bool> ExpandedList { get; set; }
    }
}
