/*
 * Reads values from the drag data by reflection-style property paths: both methods fetch the
 * Hashtable at "innerData.data", take its first entry, then read "data" or "data.Tag" from it.
 */
using System.Windows.Forms;
using Microsoft.Common;
using System.Collections;
using Microsoft.Common.Extensoin;

namespace Microsoft.WinControls.Extensions {
    /// <summary>
    /// 拉伸事件拓展方法
    /// </summary>
    public static class DragEventArgsExtension {

        /// <summary>
        /// 获取拉伸的内容来源
        /// </summary>
        /// <param name="_args"></param>
        /// <returns></returns>
        public static object GetSource( this DragEventArgs _args ) {
            // The lookup and the first-entry step are the same in GetSource and GetData. Only the
            // final path differs, so a change to the data layout has to be made in both.
            Hashtable _hs = Entity.GetComplexProperty( _args.Data, "innerData.data" ) as Hashtable;

            return Entity.GetProperty( _hs.GetFirst(), "data" );
        }

        /// <summary>
        /// 获取拉伸的数据内容
        /// </summary>
        /// <param name="_args"></param>
        /// <returns></returns>
        public static object GetData( this DragEventArgs _args ) {
            Hashtable _hs = Entity.GetComplexProperty( _args.Data, "innerData.data" ) as Hashtable;

            // This reads the Tag of the same object that GetSource returns.
            return Entity.GetProperty( _hs.GetFirst(), "data.Tag" );
        }
    }
}
