/*
 * Holds the binding names for a list-bound control: the list name plus display, value and tail
 * members. Each is a plain string property with no checks; the described names appear in the
 * property grid.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Microsoft.WinControls.Common;
using Microsoft.WinControls.Base;

namespace Microsoft.WinControls.ComModel
{
    public class BindConfig : PropertyBase
    {
        public BindConfig()
        {
        }
        #region 系统属性
        [Description("list name")]
        public string ListName { get; set; }
        [Description("display member")]
        public string DisplayMember { get; set; }
        [Description("value member")]
        public string ValueMemeber { get; set; }
        [Description("value member")]
        public string TailMemeber { get; set; }
        #endregion
    }
}
