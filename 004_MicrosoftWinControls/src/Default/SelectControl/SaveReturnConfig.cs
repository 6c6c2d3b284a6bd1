/*
 * Describes how a selection result is written back: the members that supply the display text,
 * value and tail, the kind of value returned, and whether a value is required. It extends
 * PropertyBase and only stores these settings.
 */
using Microsoft.WinControls.Base;
using System;
using System.ComponentModel;

namespace Microsoft.WinControls.Default.SelectControl
{
    public class SaveReturnConfig : PropertyBase
    {
        /// <summary>
        /// Holds the enum's zero value until set.
        /// </summary>
        private ReturnValueType m_valueType;
        /// <summary>
        /// False by default; nothing in this class enforces it.
        /// </summary>
        private bool m_isRequired;

        public SaveReturnConfig()
            : base()
        { }

        /// <summary>
        /// 显示值
        /// </summary>
        [Description("display member")]
        public string TextMemeber { get; set; }

        /// <summary>
        /// 尾值（例如某个树的节点有正在编辑的节点的固有值缓存）
        /// </summary>
        [Description("value member")]
        public string TailMemeber { get; set; }

        /// <summary>
        /// 返回值类型：无、文本、值、自定义
        /// </summary>
        public ReturnValueType ValueType { get { return m_valueType; } set { m_valueType = value; } }

        /// <summary>
        /// 值
        /// </summary>
        [Description("value member")]
        public string ValueMemeber { get; set; }

        /// <summary>
        /// 为必输项
        /// </summary>
        public bool IsRequired { get { return m_isRequired; } set { m_isRequired = value; } }
    }
}
