/*
 * Pairs the tree's presentation settings with the data-source query that says where and in what
 * shape its data is loaded; both properties start null.
 */
using Microsoft.Common.DataSource;
using System;

namespace Microsoft.WinControls.Default.SelectControl.Config
{
    /// <summary>
    /// 树构造配置
    /// </summary>
    [Serializable]
    public class SelectTreeConfigData
    {
        public SelectTreeConfigData()
        { }

        /// <summary>
        /// 树控件（UCSelectTree）表现层的参数配置
        /// 例如：树的尺寸、工具条显示控制、选择模式等
        /// </summary>
        public SelectTreePresentConfigData PresentConfig { get; set; }

        /// <summary>
        /// 树控件（UCSelectTree）数据查询层的参数配置
        /// 规定从哪里读取数据、结构是层次式还是列表式
        /// </summary>
        public DataSourceQuery DataSourceQuery { get; set; }
    }
}
