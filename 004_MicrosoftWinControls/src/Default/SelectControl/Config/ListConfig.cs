/*
 * Pairs a list's presentation settings with the data-source query that feeds it; both properties
 * start null until a caller assigns them.
 */
using Microsoft.Common;
using Microsoft.Common.DataSource;
using System;

namespace Microsoft.WinControls.Default.SelectControl.Config
{
    /// <summary>
    /// Serializing an instance also requires the types held in its properties to be serializable.
    /// </summary>
    [Serializable]
    public class ListConfig
    {
        public ListConfig()
        { }

        /// <summary>
        /// 列表展现界面的参数设置
        /// </summary>
        public ListPresentConfig PresentConfig { get; set; }

        /// <summary>
        /// 列表查询数据的参数设置
        /// </summary>
        public DataSourceQuery DataSoureQuery { get; set; }
    }
}
