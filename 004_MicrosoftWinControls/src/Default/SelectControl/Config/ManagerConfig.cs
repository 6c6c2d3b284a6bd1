/*
 * Settings for opening a management dialog: three strings naming the path, form and component to
 * open, a size mode, a size defaulting to 900×600, a maximize flag and two default ids. It is
 * plain storage and checks none of its values.
 */
using System;

namespace Microsoft.WinControls.Default.SelectControl.Config
{
    /// <summary>
    /// 管理扩展参数
    /// </summary>
    [Serializable]
    public class ManagerConfig
    {
        private int m_dialogWidth = 900;
        private int m_dialogHeight = 600;
        private string m_managePath;
        private string m_manageForm;
        private string m_manageComponent;
        /// <summary>
        /// Free-form string; no allowed values are defined or checked here.
        /// </summary>
        private string m_dialogSizeMode;

        private bool m_isMaximized = false;

        /// <summary>
        /// Both default ids read 0 until set.
        /// </summary>
        private int m_defaultCurrentId;
        private int m_defaultCurrentParentId;

        public ManagerConfig()
        { }

        public string ManagePath { get { return m_managePath; } set { m_managePath = value; } }

        public string ManageForm { get { return m_manageForm; } set { m_manageForm = value; } }

        public string ManageComponent { get { return m_manageComponent; } set { m_manageComponent = value; } }

        public string DialogSizeMode { get { return m_dialogSizeMode; } set { m_dialogSizeMode = value; } }

        public int DialogWidth { get { return m_dialogWidth; } set { m_dialogWidth = value; } }

        public int DialogHeight { get { return m_dialogHeight; } set { m_dialogHeight = value; } }

        public bool IsMaximized { get { return m_isMaximized; } set { m_isMaximized = value; } }

        public int DefaultCurrentId { get { return m_defaultCurrentId; } set { m_defaultCurrentId = value; } }
        public int DefaultCurrentParentId { get { return m_defaultCurrentParentId; } set { m_defaultCurrentParentId = value; } }
    }
}
