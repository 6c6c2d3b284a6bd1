using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Microsoft.Common
{
    /// <summary>
    /// The extension forms of <see cref="Entity"/>'s readers and writers, plus list helpers
    /// (count, item by index, call by method name).
    /// </summary>
    public static class ObjectExtension
    {
        public static T GetValue<T>(this object obj, string name) { return Entity.GetValue<T>(obj, name); }

        public static T GetProperty<T>(this object obj, string name, T dflt) { return Entity.GetProperty(obj, name, dflt); }

        public static object GetProperty(this object obj, string name) { return Entity.GetProperty(obj, name); }

        public static T GetComplexValue<T>(this object obj, string path) { return Entity.GetComplexProperty<T>(obj, path); }

        public static object GetComplexProperty(this object obj, string path) { return Entity.GetComplexProperty(obj, path); }

        public static T GetComplexProperty<T>(this object obj, string path) { return Entity.GetComplexProperty<T>(obj, path); }

        public static void SetProperty(this object obj, string name, object value) { Entity.SetProperty(obj, name, value); }

        public static void SetComplexProperty(this object obj, string path, object value) { Entity.SetComplexProperty(obj, path, value); }

        public static List<T> ConvertObjectToList<T>(this object source) { return Entity.ConvertObjectToList<T>(source); }

        public static string GetValueString(this object list, string member, string tailMember, bool isDistinct)
        {
            return Entity.GetValueString(list, member, tailMember, isDistinct);
        }

        public static string GetValueString(this object list, string member, string tailMember, string markMember, string markTrueValue)
        {
            return Entity.GetValueString(list, member, tailMember, markMember, markTrueValue);
        }

        /// <summary>Number of items of a list source (DataTable rows, BindingSource, any IEnumerable); 0 for null.</summary>
        public static int GetCount(this object list)
        {
            if (list == null) return 0;
            object items = Entity.Items(list);
            if (items is ICollection) return ((ICollection)items).Count;
            int n = 0;
            foreach (object o in (IEnumerable)items) n++;
            return n;
        }

        /// <summary>Number of items when the object is a list; 0 for anything else (a single object or a text).</summary>
        public static int GetListCount(this object list)
        {
            if (list == null || list is string || !(list is IEnumerable || list is System.ComponentModel.IListSource)) return 0;
            return GetCount(list);
        }

        /// <summary>The item at <paramref name="index"/> of a list source, or null when out of range.</summary>
        public static object GetDataSourceItem(this object list, int index)
        {
            if (list == null || index < 0) return null;
            int i = 0;
            foreach (object item in Entity.Items(list))
            {
                if (i++ == index) return item;
            }
            return null;
        }

        /// <summary>Calls the instance method named <paramref name="method"/> whose parameters take <paramref name="args"/>.</summary>
        public static object Call(this object obj, string method, params object[] args)
        {
            if (obj == null) throw new ArgumentNullException(nameof(obj));
            args = args ?? new object[0];
            MethodInfo m = obj.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(x => x.Name == method && x.GetParameters().Length == args.Length)
                .FirstOrDefault(x => x.GetParameters().Select((p, i) => args[i] == null ? !p.ParameterType.IsValueType : p.ParameterType.IsInstanceOfType(args[i])).All(ok => ok));
            if (m == null) throw new MissingMethodException(obj.GetType().FullName, method);
            return m.Invoke(obj, args);
        }
    }
}
