/*
 * Extension helpers that treat null, blank strings and empty lists alike as "null", and build
 * string conversion on top of that test.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace JalviNo.Dinner.WCT3.ClientService.Common
{
    public static class ObjectExtension
    {
        #region 参数为空的判断
        /// <summary>
        /// 参数为空的判断
        /// </summary>
        /// <typeparam name="TSource"></typeparam>
        /// <returns></returns>
        public static bool IsNull<TSource>(this TSource obj)
        {
            bool isnull = obj == null;
            if (isnull) return isnull;
            // The type is matched by its lower-cased runtime name, so only string and generic
            // List<T> get the extra checks; arrays, other collections and every other type count
            // as null only when the reference itself is null.
            switch (obj.GetType().Name.ToLower())
            {
                case "string":
                    var str = obj.ToString();
                    isnull = string.IsNullOrWhiteSpace(str) || str == "";
                    break;
                case "list`1":
                    var objs = ((System.Collections.IEnumerable)obj).Cast<object>();
                    isnull = !objs.Any();
                    break;
            }
            return isnull;
        }
        #endregion

        #region 参数不为空的判断
        /// <summary>
        /// 参数不为空的判断
        /// </summary>
        /// <typeparam name="TSource"></typeparam>
        /// <returns></returns>
        public static bool IsNotNull<TSource>(this TSource obj)
        {
            return !IsNull(obj);
        }
        #endregion

        #region 参数转换字符串类型
        /// <summary>
        /// 参数转换字符串类型
        /// </summary>
        /// <param name="obj">需要转化为字符串类型的参数</param>
        /// <param name="defaultValue">转换为非字符串型数据时的缺省默认值</param>
        /// <returns></returns>
        public static string ToStr(this Object obj, string defaultValue = "")
        {
            // Whitespace or empty strings and empty lists also yield defaultValue, e.g. "
            // ".ToStr("x") returns "x".
            if (obj.IsNull()) return defaultValue;
            return obj.ToString();
        }
        #endregion
    }
}
