/*
 * Static helpers for a Windows Forms application. They turn shortcut text such as "Ctrl+Shift+F5"
 * into a Keys-style integer, split the executable path into folder and file name, embed a Form
 * inside another control and find a child by type name. They also copy control references from one
 * object's fields to another's by reflection. GetShortKeysValue splits on '+' and sums
 * GetShortKeyValue over the parts, and the two-argument copy overload forwards to the
 * three-argument one. No state is kept between calls; each method works only on its arguments or
 * on Application.ExecutablePath.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Reflection;

namespace Microsoft.WinControls.Common
{
	/// <summary>
	/// AppTool 的摘要说明。
	/// </summary>
	public class AppTool
	{
        /// <summary>
        /// 转换快捷键字符为INT值
        /// </summary>
        /// <param name="_key"></param>
        /// <returns></returns>
        public static int GetShortKeyValue(string _key)
        {
            // A single character returns its own character code, so "A" gives 65, which is the
            // value of Keys.A.
            if(_key.Length==1)
            {
                return _key[0];
            }

            if (_key.Length == 2)
            {
                // "D0" to "D9" are the Keys names of the top-row digits. Returning the digit's
                // character code gives the right value because '0' is 48, the value of Keys.D0,
                // and so on up to '9'.
                if (_key == "D0" || _key == "D1" || _key == "D2" || _key == "D3" || _key == "D4" || _key == "D5" || _key == "D6" || _key == "D7" || _key == "D8" || _key == "D9")
                {
                    return _key.Substring(1, 1)[0];
                }
            }

            int cellKey = 0;

            // Modifier names map to the Keys.Alt, Keys.Control and Keys.Shift bits, which lie
            // above the key-code bits so they can be added to a key code. F1 to F12 map to their
            // Keys codes. Any other name, including the empty string, leaves cellKey at 0.
            switch (_key)
            {
                case "Alt":
                    cellKey = 0x40000;
                    break;
                case "Control":
                case "Ctrl":
                    cellKey = 0x20000;
                    break;
                case "Shift":
                    cellKey = 0x10000;
                    break;
                case "F1":
                    cellKey = (int)Keys.F1;
                    break;
                case "F2":
                    cellKey = (int)Keys.F2;
                    break;
                case "F3":
                    cellKey = (int)Keys.F3;
                    break;
                case "F4":
                    cellKey = (int)Keys.F4;
                    break;
                case "F5":
                    cellKey = (int)Keys.F5;
                    break;
                case "F6":
                    cellKey = (int)Keys.F6;
                    break;
                case "F7":
                    cellKey = (int)Keys.F7;
                    break;
                case "F8":
                    cellKey = (int)Keys.F8;
                    break;
                case "F9":
                    cellKey = (int)Keys.F9;
                    break;
                case "F10":
                    cellKey = (int)Keys.F10;
                    break;
                case "F11":
                    cellKey = (int)Keys.F11;
                    break;
                case "F12":
                    cellKey = (int)Keys.F12;
                    break;
            }


            return cellKey;
        }

        /// <summary>
        /// 获取多个快捷键的INT
        /// </summary>
        /// <param name="_keys"></param>
        /// <returns></returns>
        public static int GetShortKeysValue(string _keys)
        {
            // Example: "Ctrl+Shift+F5" gives 0x20000 + 0x10000 + 0x74 = 0x30074. Parts are added
            // rather than OR-ed, so a repeated name is counted twice and an unknown part adds 0.
            string[] cellKeys = _keys.Split(new char[] { '+' });
            int cellKeysValue = 0;

            foreach (string key in cellKeys)
            {
                cellKeysValue += GetShortKeyValue(key);
            }

            return cellKeysValue;
        }

        /// <summary>
        /// 获取运行路径
        /// </summary>
        public static string GetRunPath()
        {
            // Returns everything before the last backslash of the executable path, which is the
            // folder without a trailing backslash.
            return Application.ExecutablePath.Substring(0, Application.ExecutablePath.LastIndexOf("\\"));
        }

        /// <summary>
        /// 获取程序文件名
        /// </summary>
        public static string GetRunFileName()
        {
            // Returns everything after the last backslash, which is the executable's file name
            // with its extension.
            return Application.ExecutablePath.Substring(Application.ExecutablePath.LastIndexOf("\\") + 1);
        }

        /// <summary>
        /// 将窗体加载到面板上
        /// </summary>
        /// <param name="_container"></param>
        /// <param name="_form"></param>
        public static void AddFormToContainer(Control _container, Form _form)
        {
            // A Form is only accepted into another control's Controls collection once TopLevel is
            // false. Removing the border and docking to Fill make it cover the container. The form
            // is not made visible here.
            _form.TopLevel = false;
            _form.FormBorderStyle = FormBorderStyle.None;
            _form.Dock = DockStyle.Fill;

            _container.Controls.Add(_form);

        }

        /// <summary>
        /// 判断是否已经加载
        /// </summary>
        /// <param name="_container"></param>
        /// <param name="_fullName"></param>
        /// <returns></returns>
        public static Control GetControlFromContainer(Control _container, string _fullName)
        {
            // Only direct children are checked, compared on the runtime type's full name including
            // the namespace. The first match is returned, and null if none matches.
            foreach (Control cellControl in _container.Controls)
            {
                if (cellControl.GetType().FullName == _fullName)
                {
                    return cellControl;
                }
            }

            return null;
        }

        /// <summary>
        /// 拷贝UI对象
        /// </summary>
        /// <param name="_source"></param>
        /// <param name="_target"></param>
        public static void CopyUserInfterfaceElements(Control _source, object _target)
        {
            // Passes false, so every eligible field is considered, not only protected ones.
            CopyUserInfterfaceElements(_source, _target, false);
        }

        /// <summary>
        /// 拷贝UI对象
        /// </summary>
        /// <param name="_source"></param>
        /// <param name="_target"></param>
        public static void CopyUserInfterfaceElements(Control _source, object _target, bool _isOlnyProtected)
        {
            // Instance fields, public and non-public, are read from the runtime types of both
            // objects, so fields of derived form classes are included.
            Type cellSourceType = _source.GetType();
            FieldInfo[] cellFieldInfosX = cellSourceType.GetFields(BindingFlags.Instance |
BindingFlags.Public |
BindingFlags.NonPublic |
BindingFlags.GetField |
BindingFlags.GetProperty);

            Type cellTargetType = _target.GetType();
            FieldInfo[] cellFieldInfosY = cellTargetType.GetFields(BindingFlags.Instance |
BindingFlags.Public |
BindingFlags.NonPublic |
BindingFlags.GetField |
BindingFlags.GetProperty);

            foreach (FieldInfo cellFiledx in cellFieldInfosX)
            {
                string cellName = cellFiledx.Name;

                // "components" is skipped every time. In protected-only mode, fields that are not
                // protected are skipped as well. A field named "imageList" is never skipped,
                // whatever its access.
                if ((cellName == "components" || (_isOlnyProtected && !cellFiledx.IsFamily)) && cellName != "imageList")
                    continue;

                foreach (FieldInfo cellFiledy in cellFieldInfosY)
                {
                    string cellName2 = cellFiledy.Name;
                    // A target field matches only when both its name and its field type's full
                    // name are equal. The inner loop stops at the first such match, whether or not
                    // a value is then assigned.
                    if (cellName2 == cellName && cellFiledy.FieldType.FullName == cellFiledx.FieldType.FullName)
                    {
                        object cellObject = cellFiledx.GetValue(_source);

                        // Only Control or ImageList values are assigned; null or any other value
                        // leaves the target field unchanged. The target receives the same
                        // instance, so both objects then refer to one control.
                        if (!(cellObject is Control) && !(cellObject is ImageList))
                            break;

                        cellFiledy.SetValue(_target, cellObject);
                        break;
                    }
                }
            }
        }
	}
}
