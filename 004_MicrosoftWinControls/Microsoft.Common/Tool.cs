using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;

namespace Microsoft.Common
{
    /// <summary>Plain text checks.</summary>
    public static class Tool
    {
        /// <summary>True when the text is a whole number, or a decimal number when <paramref name="allowDecimal"/>.</summary>
        public static bool IsNumeric(string text, bool allowDecimal)
        {
            return NumericTool.IsNumeric(text, allowDecimal);
        }

        /// <summary>True when the array holds the value.</summary>
        public static bool ArrayExistValue(string[] array, string value, bool ignoreCase)
        {
            if (array == null) return false;
            return array.Any(x => string.Equals(x, value, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal));
        }
    }

    /// <summary>Number checks and formatting.</summary>
    public static class NumericTool
    {
        public static bool IsNumeric(string text, bool allowDecimal)
        {
            if (string.IsNullOrEmpty(text)) return false;
            return Regex.IsMatch(text.Trim(), allowDecimal ? @"^[-+]?(\d+(\.\d*)?|\.\d+)$" : @"^[-+]?\d+$");
        }

        /// <summary>
        /// Formats a numeric text with <paramref name="decimalPlaces"/> decimals. With
        /// <paramref name="isThousands"/> digits are grouped; with <paramref name="isTrimZero"/>
        /// trailing zeros of the decimals are dropped. A text that is not a number is returned as it is.
        /// </summary>
        public static string Format(string value, int decimalPlaces, bool isThousands, bool isTrimZero)
        {
            decimal d;
            if (!decimal.TryParse(value, NumberStyles.Any, CultureInfo.CurrentCulture, out d)) return value;
            d = Math.Round(d, Math.Max(0, decimalPlaces), MidpointRounding.AwayFromZero);
            string text = d.ToString((isThousands ? "N" : "F") + Math.Max(0, decimalPlaces), CultureInfo.CurrentCulture);
            if (isTrimZero && text.Contains(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator))
                text = text.TrimEnd('0').TrimEnd(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.ToCharArray());
            return text;
        }
    }

    /// <summary>Creates instances of types.</summary>
    public static class Assemble
    {
        /// <summary>An instance made through the type's parameterless constructor (public or not).</summary>
        public static object CreateInstance(Type type)
        {
            return Activator.CreateInstance(type, true);
        }
    }

    /// <summary>Copies objects through serialization.</summary>
    public static class Serial
    {
        /// <summary>A deep copy made by binary serialization; the type must be [Serializable].</summary>
        public static T Copy<T>(T source)
        {
            if (source == null) return default(T);
            var formatter = new BinaryFormatter();
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, source);
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }
    }

    public static class StringExtension
    {
        /// <summary>
        /// True when the text is a member path into the row's data (names joined by dots, e.g.
        /// "Order.Items"), so a column's DataSource text names a child list of the row.
        /// </summary>
        public static bool IsIncludeListChildItemFilter(this string text)
        {
            return !string.IsNullOrEmpty(text) && Regex.IsMatch(text, @"^[A-Za-z_]\w*(\.[A-Za-z_]\w*)*$");
        }
    }
}

namespace Microsoft.Common.Extensoin
{
    using System.Collections;

    public static class HashtableExtension
    {
        /// <summary>The value of the first entry, or null for an empty or missing table.</summary>
        public static object GetFirst(this Hashtable table)
        {
            if (table == null) return null;
            foreach (DictionaryEntry e in table) return e.Value;
            return null;
        }
    }
}

namespace Microsoft.Common.DataSource
{
    /// <summary>Where a list's data comes from (used as a setting of the select configs).</summary>
    [Serializable]
    public class DataSourceQuery
    {
    }

    /// <summary>The data handed to a list (used as a setting of the select configs).</summary>
    [Serializable]
    public class DataSourceData
    {
    }
}

namespace Microsoft.Common.Delegates
{
    public delegate void DataChangedHandler(object sender, object data);
}

namespace Microsoft.Common.IO
{
    /// <summary>Placeholder so the imported namespace exists; DataGridViewEx imports it without using it.</summary>
    internal static class NamespaceMarker
    {
    }
}
