/*
 * Settings for a filter-search dialog: the dialog kind, its title, the prompt text shown in the
 * search box, its size and whether maximizing is enabled. Fields carry the defaults, 700×400,
 * empty prompt text and maximize off, and the properties store values without checking them.
 */
using System;

namespace Microsoft.WinControls.Default.SelectControl.Config
{
    /// <summary>
    /// 过滤搜索配置参数
    /// </summary>
    [Serializable]
    public class FilterSearchConfig
    {
        private string m_subjectText = "";
        /// <summary>
        /// Holds the enum's zero value until a caller sets it.
        /// </summary>
        private SearchDialogType m_dialogType;
        /// <summary>
        /// Null until set, unlike SubjectText, which starts empty.
        /// </summary>
        private string m_title;
        private int m_dialogWidth = 700;
        private int m_dialogHeight = 400;
        private bool m_isMaximized=false;

        public FilterSearchConfig()
        { }
        /// <summary>
        /// 搜索对话框类型
        /// </summary>
        public SearchDialogType DialogType { get { return m_dialogType; } set { m_dialogType = value; } }

        /// <summary>
        /// 列表搜索对话框标题
        /// </summary>
        public string Title { get { return m_title; } set { m_title = value; } }

        /// <summary>
        /// 搜索输入框主题文本
        /// </summary>
        public string SubjectText { get { return m_subjectText; } set { m_subjectText = value; } }

        /// <summary>
        /// 对话框宽度
        /// </summary>
        public int DialogWidth { get { return m_dialogWidth; } set { m_dialogWidth = value; } }

        /// <summary>
        /// 对话框高度
        /// </summary>
        public int DialogHeight { get { return m_dialogHeight; } set { m_dialogHeight = value; } }

        /// <summary>
        /// 是否开启最大化按钮
        /// </summary>
        public bool IsMaximized { get { return m_isMaximized; } set { m_isMaximized = value; } }
    }
}
