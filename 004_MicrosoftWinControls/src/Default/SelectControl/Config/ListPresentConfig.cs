using System;

namespace Microsoft.WinControls.Default.SelectControl.Config
{
    /// <summary>
    /// All members are plain strings plus a Type, and none has a default, so every one starts as
    /// null.
    /// </summary>
    [Serializable]
    public class ListPresentConfig
    {
        /// <summary>
        /// SelectMode and SelectRnage are free strings with no check here, so their accepted values
        /// are decided by whatever reads them.
        /// </summary>
        public ListPresentConfig()
        { }

        /// <summary>
        /// 模块编号
        /// </summary>
        public string ModuleCode { get; set; }

        /// <summary>
        /// 功能编号
        /// </summary>
        public string FunctionCode { get; set; }

        /// <summary>
        /// ListBox列表数据集的友好名
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// ListBox列表选择模式
        /// </summary>
        public string SelectMode { get; set; }

        /// <summary>
        /// ListBox列表选择范围
        /// </summary>
        public string SelectRnage { get; set; }

        /// <summary>
        /// ListBox列表选择时选中节点将会不被添加到列表的值
        /// </summary>
        public string RemoveValue { get; set; }

        /// <summary>
        /// 展示项目的Text属性对应在ModelView对象中的属性名
        /// </summary>
        public string TextPropertyName { get; set; }
        /// <summary>
        /// 展示项目的Value属性对应在ModelView对象中的属性名
        /// </summary>
        public string ValuePropertyName { get; set; }
        /// <summary>
        /// 展示项目的Parent属性对应在ModelView对象中的属性名
        /// </summary>
        public string ParentPropertyName { get; set; }
        /// <summary>
        /// 展示项目的Tail属性对应在ModelView对象中的属性名
        /// </summary>
        public string TailPropertyName { get; set; }
        /// <summary>
        ///任意上级的Parent属性为此值则认为其为根节点
        /// </summary>
        public string RootValue { get; set; }

        /// <summary>
        /// 数据集中数据项转换为的类型（ModelView类型）
        /// </summary>
        public Type ItemDataType { get; set; }
    }
}
