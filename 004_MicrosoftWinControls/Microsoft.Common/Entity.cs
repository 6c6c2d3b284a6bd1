using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Microsoft.Common
{
    /// <summary>
    /// Reads and writes the members of any object by name or dotted path: public and non-public
    /// properties and fields, DataRow/DataRowView columns and IDictionary keys. Values are
    /// converted to the asked type; a missing member or value gives the default.
    /// </summary>
    public static class Entity
    {
        const BindingFlags AllInstance = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>Finds the property or field named <paramref name="name"/>, walking the base types for private ones.</summary>
        static MemberInfo FindMember(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                PropertyInfo p = null;
                try { p = t.GetProperty(name, AllInstance | BindingFlags.DeclaredOnly); }
                catch (AmbiguousMatchException) { p = t.GetProperties(AllInstance | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetIndexParameters().Length == 0); }
                if (p != null && p.GetIndexParameters().Length == 0) return p;
                FieldInfo f = t.GetField(name, AllInstance | BindingFlags.DeclaredOnly);
                if (f != null) return f;
            }
            return null;
        }

        /// <summary>Value of a member or dotted path; null when the object or member is missing.</summary>
        public static object GetProperty(object obj, string name)
        {
            if (obj == null || string.IsNullOrEmpty(name)) return null;
            if (name.IndexOf('.') >= 0) return GetComplexProperty(obj, name);
            if (obj is DataRowView) obj = ((DataRowView)obj).Row;
            if (obj is DataRow)
            {
                DataRow row = (DataRow)obj;
                if (!row.Table.Columns.Contains(name)) return null;
                object v = row[name];
                return v == DBNull.Value ? null : v;
            }
            if (obj is IDictionary)
            {
                IDictionary dic = (IDictionary)obj;
                return dic.Contains(name) ? dic[name] : null;
            }
            MemberInfo m = FindMember(obj.GetType(), name);
            if (m is PropertyInfo) return ((PropertyInfo)m).GetValue(obj, null);
            if (m is FieldInfo) return ((FieldInfo)m).GetValue(obj);
            return null;
        }

        public static T GetProperty<T>(object obj, string name, T dflt)
        {
            return ConvertValue(GetProperty(obj, name), dflt);
        }

        public static T GetValue<T>(object obj, string name)
        {
            return ConvertValue(GetProperty(obj, name), default(T));
        }

        public static T GetValue<T>(object obj, string name, T dflt)
        {
            return ConvertValue(GetProperty(obj, name), dflt);
        }

        /// <summary>Follows a dotted path ("a.b.c") member by member; null as soon as a step is missing.</summary>
        public static object GetComplexProperty(object obj, string path)
        {
            if (obj == null || string.IsNullOrEmpty(path)) return null;
            object cur = obj;
            foreach (string part in path.Split('.'))
            {
                cur = GetProperty(cur, part);
                if (cur == null) return null;
            }
            return cur;
        }

        public static T GetComplexProperty<T>(object obj, string path)
        {
            return ConvertValue(GetComplexProperty(obj, path), default(T));
        }

        /// <summary>Writes a member (or dotted path), converting the value to the member's type.</summary>
        public static void SetProperty(object obj, string name, object value)
        {
            if (obj == null || string.IsNullOrEmpty(name)) return;
            if (name.IndexOf('.') >= 0) { SetComplexProperty(obj, name, value); return; }
            if (obj is DataRowView) obj = ((DataRowView)obj).Row;
            if (obj is DataRow)
            {
                DataRow row = (DataRow)obj;
                if (!row.Table.Columns.Contains(name)) return;
                DataColumn col = row.Table.Columns[name];
                row[name] = value == null ? DBNull.Value : ConvertTo(value, col.DataType);
                return;
            }
            if (obj is IDictionary) { ((IDictionary)obj)[name] = value; return; }
            MemberInfo m = FindMember(obj.GetType(), name);
            if (m is PropertyInfo)
            {
                PropertyInfo p = (PropertyInfo)m;
                p.SetValue(obj, ConvertTo(value, p.PropertyType), null);
            }
            else if (m is FieldInfo)
            {
                FieldInfo f = (FieldInfo)m;
                f.SetValue(obj, ConvertTo(value, f.FieldType));
            }
        }

        public static void SetComplexProperty(object obj, string path, object value)
        {
            if (obj == null || string.IsNullOrEmpty(path)) return;
            int ix = path.LastIndexOf('.');
            if (ix < 0) { SetProperty(obj, path, value); return; }
            object owner = GetComplexProperty(obj, path.Substring(0, ix));
            if (owner != null) SetProperty(owner, path.Substring(ix + 1), value);
        }

        /// <summary>
        /// Joins the member values of a list's items with ",", each followed by "(tail)" when a tail
        /// member is given. With <paramref name="isDistinct"/> a repeated text is written once.
        /// A single object (not a list) gives its own text.
        /// </summary>
        public static string GetValueString(object list, string member, string tailMember, bool isDistinct)
        {
            var texts = new List<string>();
            foreach (object item in Items(list))
            {
                string text = ItemText(item, member, tailMember);
                if (isDistinct && texts.Contains(text)) continue;
                texts.Add(text);
            }
            return string.Join(",", texts);
        }

        /// <summary>As above, only for the items whose <paramref name="markMember"/> reads <paramref name="markTrueValue"/>.</summary>
        public static string GetValueString(object list, string member, string tailMember, string markMember, string markTrueValue)
        {
            var texts = new List<string>();
            foreach (object item in Items(list))
            {
                if (!string.IsNullOrEmpty(markMember)
                    && !string.Equals(GetValue<string>(item, markMember), markTrueValue, StringComparison.OrdinalIgnoreCase))
                    continue;
                texts.Add(ItemText(item, member, tailMember));
            }
            return string.Join(",", texts);
        }

        static string ItemText(object item, string member, string tailMember)
        {
            string text = string.IsNullOrEmpty(member) ? Convert.ToString(item) : GetValue<string>(item, member);
            if (!string.IsNullOrEmpty(tailMember))
            {
                string tail = GetValue<string>(item, tailMember);
                if (!string.IsNullOrEmpty(tail)) text += "(" + tail + ")";
            }
            return text;
        }

        /// <summary>The items of a list source: DataTable rows, DataView rows, a BindingSource's list or any IEnumerable.</summary>
        internal static IEnumerable Items(object source)
        {
            if (source == null || source is string) return source == null ? new object[0] : new[] { source };
            if (source is DataSet) source = ((DataSet)source).Tables.Count > 0 ? ((DataSet)source).Tables[0] : null;
            if (source is DataTable) return ((DataTable)source).Rows;
            if (source is IListSource) return ((IListSource)source).GetList();
            if (source is IEnumerable) return (IEnumerable)source;
            return new[] { source };
        }

        /// <summary>A new list holding the items of the source that are of type T.</summary>
        public static List<T> ConvertObjectToList<T>(object source)
        {
            var result = new List<T>();
            if (source == null) return result;
            foreach (object item in Items(source))
            {
                if (item is T) result.Add((T)item);
            }
            return result;
        }

        /// <summary>Keys each item of the list by the text of its <paramref name="keyMember"/>; a repeated key keeps the first item.</summary>
        public static Dictionary<string, T> ConvertListToDictionary<T>(IList list, string keyMember)
        {
            var result = new Dictionary<string, T>();
            if (list == null) return result;
            foreach (object item in list)
            {
                string key = GetValue<string>(item, keyMember) ?? "";
                if (!result.ContainsKey(key) && item is T) result.Add(key, (T)item);
            }
            return result;
        }

        /// <summary>The last item of the child list held in <paramref name="listMember"/>, or null.</summary>
        public static object GetLastItem(object parent, string listMember)
        {
            object last = null;
            foreach (object item in Items(GetProperty(parent, listMember))) last = item;
            return last;
        }

        /// <summary>A new list ordered by the member's value (numbers as numbers, else text); null values first.</summary>
        public static List<T> Sort<T>(List<T> list, string member)
        {
            if (list == null) return null;
            return list.OrderBy(x => GetProperty(x, member), Comparer<object>.Create(CompareValues)).ToList();
        }

        static int CompareValues(object a, object b)
        {
            if (a == null || b == null) return a == null ? (b == null ? 0 : -1) : 1;
            decimal da, db;
            if (decimal.TryParse(a.ToString(), out da) && decimal.TryParse(b.ToString(), out db)) return da.CompareTo(db);
            if (a is IComparable && a.GetType() == b.GetType()) return ((IComparable)a).CompareTo(b);
            return string.CompareOrdinal(a.ToString(), b.ToString());
        }

        /// <summary>Converts a value to T; null, DBNull or an unconvertible value gives <paramref name="dflt"/>.</summary>
        public static T ConvertValue<T>(object value, T dflt)
        {
            if (value == null || value == DBNull.Value) return dflt;
            if (value is T) return (T)value;
            try
            {
                object v = ConvertTo(value, typeof(T));
                return v == null ? dflt : (T)v;
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException || ex is ArgumentException)
            {
                return dflt;
            }
        }

        /// <summary>Converts a value to the given type: strings, enums, nullables and IConvertible values.</summary>
        public static object ConvertTo(object value, Type type)
        {
            if (value == null || value == DBNull.Value)
                return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value)) return value;
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (target == typeof(string)) return value.ToString();
            string text = value as string;
            if (target.IsEnum)
                return text != null ? Enum.Parse(target, text, true) : Enum.ToObject(target, value);
            if (text != null && text.Trim() == "" && target.IsValueType) return Activator.CreateInstance(target);
            if (target == typeof(bool) && text != null && (text == "0" || text == "1")) return text == "1";
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(target))
                return Convert.ChangeType(value, target, CultureInfo.CurrentCulture);
            TypeConverter conv = TypeDescriptor.GetConverter(target);
            if (conv.CanConvertFrom(value.GetType())) return conv.ConvertFrom(value);
            throw new InvalidCastException(value.GetType() + " -> " + type);
        }
    }
}
