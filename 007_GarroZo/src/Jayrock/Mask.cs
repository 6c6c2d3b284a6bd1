using System;

namespace Jayrock {
    using Debug = System.Diagnostics.Debug;

    /// <summary>
    /// Masks unknown value (especially <c>null</c>) with a known value (such
    /// as <c>empty string</c> or any other mask) and vice versa.
    /// </summary>
    
    internal sealed class Mask {
    
        public static string NullString(string actual) {

            return (actual == null) ? String.Empty : actual;
        }

        public static string NullString(string actual, string mask) {

            return (actual == null) ? mask : actual;
        }
        
        public static string EmptyString(string actual, string emptyValue) {

            // A null actual is treated as empty, so both null and "" return emptyValue; any other
            // string comes back unchanged.
            return NullString(actual).Length == 0 ? emptyValue : actual;
        }
        
        /// <exclude/>
        [System.Diagnostics.DebuggerNonUserCode]
        private Mask() { throw new NotSupportedException(); }
        
    }
}
