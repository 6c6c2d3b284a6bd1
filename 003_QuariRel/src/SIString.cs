using System.Globalization;

namespace QuariRel
{
    public static class SIString
    {
        /// <summary>
        /// The number in s, or def when s is empty or not a whole number.
        /// </summary>
        public static int TryInt(this string s, int def = 0)
        {
            int i;
            return int.TryParse((s ?? "").Trim(), out i) ? i : def;
        }

        /// <summary>
        /// The amount in s as written in the current culture (sign and group separators allowed),
        /// or 0.
        /// </summary>
        public static decimal TryDec(string s)
        {
            decimal d;
            return decimal.TryParse((s ?? "").Trim(), NumberStyles.Number, CultureInfo.CurrentCulture, out d) ? d : 0;
        }
    }
}
