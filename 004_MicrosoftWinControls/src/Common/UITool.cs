/*
 * Static helpers for Windows Forms screens. They find an MDI child or a contained control by exact
 * type, creating and docking the control when it is missing, and they set the visibility of
 * top-level menu items. They also stretch a background image on each paint, fill a ListView from a
 * DataView, rewrite the <add key=...> line for one key in the executable's .config file, and end
 * the current edit of a binding. SetBackGroundImage works together with the static _form_Paint
 * handler it attaches. SetKeyValue reads the whole file and then writes it back.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Microsoft.WinControls.Common
{
	/// <summary>
	/// UITool 的摘要说明。
	/// </summary>
	public class UITool
	{
        /// <summary>
        /// 查找子窗体
        /// </summary>
        /// <param name="_form"></param>
        /// <param name="_type"></param>
        /// <returns></returns>
        public static Form FindChildForm(Form _form, Type _type)
        {
            // Matches on the exact type, so a subclass of _type is not found. Returns null when no
            // MDI child matches.
            foreach (Form cellChildForm in _form.MdiChildren)
            {
                if (cellChildForm.GetType() == _type)
                {
                    return cellChildForm;
                }
            }

            return null;
        }

        /// <summary>
        /// 加载自控件中的控件
        /// </summary>
        /// <param name="_container"></param>
        /// <param name="_type"></param>
        /// <returns></returns>
        public static T LoadChildControl<T>(Control _container, Type _type) where T : class, new()
        {
            // An existing direct child of exactly _type is reused, so repeated calls return the
            // same instance instead of adding another. If that child is not a T, the cast gives
            // null.
            foreach (Control cellChildControl in _container.Controls)
            {
                if (cellChildControl.GetType() == _type)
                {
                    return cellChildControl as T;
                }
            }

            // Otherwise a new instance is made from _type. Only a result that is a Control is
            // docked and added; a non-Control T is returned without being attached.
            T cellControl = Microsoft.Common.Assemble.CreateInstance(_type) as T;

            Control cellControlTemp = cellControl as Control;

            if (cellControlTemp != null)
            {
                cellControlTemp.Dock = DockStyle.Fill;
                // A Form needs TopLevel false before it can be added as a child. It is also made
                // visible, because a newly created Form starts hidden.
                if (cellControlTemp is Form)
                { 
                 Form cellForm = cellControlTemp as Form;
                    cellForm.TopLevel = false;
                    cellForm.Visible = true;
                }


                    _container.Controls.Add(cellControlTemp);
            }

            return cellControl;
        }

        /// <summary>
        /// 设置菜单的显示隐藏
        /// </summary>
        /// <param name="_menu"></param>
        /// <param name="_visibleValue"></param>
        public static void SetMenuVisible(MainMenu _menu, bool _visibleValue)
        {
            // Only the top-level items of the menu change. Submenu items keep their own Visible
            // value and disappear only because their parent item is hidden.
            for (int i = 0; i < _menu.MenuItems.Count; i++)
            {
                _menu.MenuItems[i].Visible = _visibleValue;
            }
        }

        /// <summary>
        /// 设置窗体背景
        /// </summary>
        /// <param name="_form"></param>
        /// <param name="_backGroundImage"></param>
        public static void SetBackGroundImage(Form _form, Image _backGroundImage)
        {
            _form.BackgroundImage = _backGroundImage;

           

            // Each call attaches another handler, so calling this twice on one form draws the
            // image twice on every paint.
            _form.Paint += new PaintEventHandler(_form_Paint);
        }

        static void _form_Paint(object sender, PaintEventArgs e)
        {
            Form cellForm = (Form)sender;

            Image cellImage = cellForm.BackgroundImage;

            // Stretches the image over the form's Width and Height, which are its outer size
            // including border and title bar, starting at the client origin. This relies on
            // BackgroundImage having been set.
            e.Graphics.DrawImage(cellImage, 0, 0, cellForm.Width, cellForm.Height);
        }

        /// <summary>
        /// 加载ListView数据
        /// </summary>
        /// <param name="_dataView"></param>
        /// <param name="_fields"></param>
        /// <param name="_listView"></param>
        /// <param name="_filterColName"></param>
        /// <param name="_filterColValue"></param>
        public static void LoadListViewData(DataView _dataView, string _fields, ListView _listView,string _filterColName,object _filterColValue)
        {
            // BeginUpdate and EndUpdate hold back repainting while the whole list is cleared and
            // rebuilt.
            _listView.BeginUpdate();
            _listView.Items.Clear();
            string cellFields = _fields;
            // _fields is a comma-separated list of column names: the first gives the item text and
            // the rest give subitems in order. For example, "Name, Code, Price" gives text from
            // Name and the subitems Code then Price. Each name is trimmed, so spaces after commas
            // are fine.
            string[] cellColNameArray = cellFields.Split(new char[] { ',' });
          
            ListViewItem cellItem;
            for (int cellCur = 0; cellCur < _dataView.Count; cellCur++)
            {
                 cellItem = new ListViewItem();
                cellItem.Text = _dataView[cellCur][cellColNameArray[0].Trim()].ToString();
                // The Tag keeps the DataRowView, so later handlers can reach the full row behind
                // the item.
                cellItem.Tag = _dataView[cellCur];

                for (int cellJoin = 0; cellJoin < cellColNameArray.Length - 1; cellJoin++)
                {
                    cellItem.SubItems.Add(_dataView[cellCur][cellColNameArray[cellJoin + 1].Trim()].ToString().Trim());
                }
                _listView.Items.Add(cellItem);

                // When a filter column is named, the item is checked if that column's trimmed text
                // equals the trimmed text of _filterColValue, which must then be non-null. Checks
                // only show when the ListView has CheckBoxes enabled.
                if (_filterColName != null && _filterColName != "" && _dataView[cellCur][_filterColName].ToString().Trim() == _filterColValue.ToString().Trim())
                {
                    cellItem.Checked = true;
                }
            }

            _listView.EndUpdate();
        }

        /// <summary>
        /// 设置配置文件中的值
        /// </summary>
        /// <param name="_key"></param>
        /// <param name="_value"></param>
        public static void SetKeyValue(string _key, string _value)
        {
            // The config file is the full executable path with ".config" appended, the file .NET
            // reads as the application configuration.
            string cellConfigFileName = Application.ExecutablePath + ".config";
            StreamReader cellSr = new StreamReader(cellConfigFileName);
            string cellAllValue = "";
            string cellTypeValue;
            // Each line that starts with <add key="KEY" after trimming is replaced by a line with
            // the new value; every other line is copied unchanged. If the key is missing, nothing
            // is added. The value is XML-escaped before it is written.
            while (cellSr.Peek() > 0)
            {
                cellTypeValue = cellSr.ReadLine();
                // The pattern includes the closing quote, so key "Port" does not match a line for
                // "PortName". It must begin the trimmed line exactly, with a single space before
                // key.
                string cellTemp = string.Format("<add key=\"{0}\"", _key);
                if (cellTypeValue.Trim().IndexOf(cellTemp) == 0)
                {
                    // The replacement line always has two tabs of indentation and a self-closing
                    // tag, so anything else on the original line is dropped.
                    cellAllValue += string.Format("\t\t<add key=\"{0}\" value=\"{1}\"/>", _key, System.Security.SecurityElement.Escape(_value)) + "\r\n";
                }
                else
                {
                    cellAllValue += cellTypeValue + "\r\n";
                }


            }

            // The reader is closed before the writer opens the same file. The writer then replaces
            // the whole content, ending every line with \r\n.
            cellSr.Close();
            StreamWriter cellSw = new StreamWriter(cellConfigFileName);
            cellSw.Write(cellAllValue);
            cellSw.Close();
        }

        /// <summary>
        /// 结束数据绑定控件的编辑状态
        /// </summary>
        /// <param name="_control"></param>
        /// <param name="_dataObject"></param>
        public static void EndEdit(Control _control,object _dataObject)
        {
            // BindingContext returns the binding manager for this data source, and EndCurrentEdit
            // commits pending edits of the current item to the source.
            _control.BindingContext[_dataObject].EndCurrentEdit();
        }
    }
}
