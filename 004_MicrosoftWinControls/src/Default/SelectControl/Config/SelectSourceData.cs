/*
 * Root settings for a selection control, combining the manager, tree, list, data-source and
 * filter-search configurations with display text such as the business name, icon code and input
 * note. Every sub-configuration starts null, so code reading it must cope with missing parts.
 * ObjectBusinessName and IconCode start as empty strings, while EnterNote starts null.
 */
using System;
using Microsoft.Common;
using Microsoft.Common.DataSource;

namespace Microsoft.WinControls.Default.SelectControl.Config
{
    /// <summary>
    /// ManagerConfig, SelectTreeConfigData, ListConfig and FilterSearchConfig are also marked
    /// [Serializable], which serializing this object graph needs.
    /// </summary>
    [Serializable]
    public class SelectSourceData
    {
        private string m_objectBusinessName = "";

        private string m_iconCode = "";
        private string m_enterNote;

        /// <summary>
        /// Null until assigned; nothing here creates default sub-configurations.
        /// </summary>
        private ManagerConfig m_managerConfig;
        private SelectTreeConfigData m_treeConfig;
        private ListConfig m_listConfig;
        private DataSourceData m_dataSource;
        private FilterSearchConfig m_searchConfig;

        public SelectSourceData()
        { }

        /// <summary>
        /// 引用控件内输入框弹出的备注文本
        /// </summary>
        public string EnterNote { get { return m_enterNote; } set { m_enterNote = value; } }

        /// <summary>
        /// 数据对象名称逻辑名称
        /// </summary>
        public string ObjectBusinessName { get { return m_objectBusinessName; } set { m_objectBusinessName = value; } }

        /// <summary>
        /// 图标代码
        /// </summary>
        public string IconCode { get { return m_iconCode; } set { m_iconCode = value; } }

        /// <summary>
        /// 管理器配置
        /// </summary>
        public ManagerConfig ManagerConfig { get { return m_managerConfig; } set { m_managerConfig = value; } }

        /// <summary>
        /// 树配置
        /// </summary>
        public SelectTreeConfigData TreeConfig { get { return m_treeConfig; } set { m_treeConfig = value; } }

        /// <summary>
        /// 列表配置
        /// </summary>
        public ListConfig ListConfig { get { return m_listConfig; } set { m_listConfig = value; } }

        /// <summary>
        /// 数据源配置
        /// </summary>
        public DataSourceData DataSource { get { return m_dataSource; } set { m_dataSource = value; } }

        /// <summary>
        /// 过滤搜索配置
        /// </summary>
        public FilterSearchConfig SearchConfig { get { return m_searchConfig; } set { m_searchConfig = value; } }
    }
}
