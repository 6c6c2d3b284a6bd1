/*
 * Thin extension methods for controls: two forward calls to UIAssistor.AsyncCall (a named method
 * with parameters, or "Focus"), and one compares a counter with a value and wraps the counter.
 */
using System.Windows.Forms;
using Microsoft.WinControls.Common;

namespace Microsoft.WinControls.Extensions {
    public static class ControlExtension {
        public static void AsyncCallWithPointer(this Control _ctl, string _method, object[] _para, int _span = 50) {
            UIAssistor.AsyncCall(_ctl, _method, _para, _span);
        }

        public static bool GetPointerModifyStatus(this Control _ctl, ref int _pointer, int _callVaue) {
            // The comparison uses the counter before any reset, so the result reflects its old
            // value. Only afterwards is a counter above 9999999 set back to 0 through the ref
            // parameter.
            bool _flag = _pointer != _callVaue;
            if (_pointer > 9999999) {
                _pointer = 0;
            }

            return _flag;
        }

        public static void AsyncSetFocus(this Control _ctl, int _span = 100) {
            UIAssistor.AsyncCall(_ctl, "Focus", null, _span);
        }
    }
}
