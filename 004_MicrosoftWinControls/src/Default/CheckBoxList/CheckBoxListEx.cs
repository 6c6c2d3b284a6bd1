/*
 * Shows a data source as a flowing set of custom check box items and keeps each item's checked
 * state in step with a status field in its bound record. Create clears the panel and reads the
 * rows of a DataTable or the objects of a list. It builds one item per record through
 * CreateCheckBox and SetItemFace, copying the list's style settings onto each. Every item's
 * CheckedChanged goes to chk_checked, which enforces single selection and writes status back. The
 * shared IsProcessing flag turns that handler off during bulk changes, and the getters read
 * checked texts, values or records back out.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Text;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Microsoft.Common;
using Microsoft.WinControls.Common;
using Microsoft.WinControls.Default.DataGrid;

namespace Microsoft.WinControls.Default.CheckBoxList
{
    [Designer(typeof(CheckBoxListExDesigner))]
    public class CheckBoxListEx : System.Windows.Forms.FlowLayoutPanel
    {
        /// <summary>
        /// Like most item settings below, this value is copied onto each item only while Create
        /// builds the items, so items that already exist keep the old value until Create runs
        /// again.
        /// </summary>
        private bool m_isFullBounds = true;
        private CheckBoxCustomStyle m_itemStyle = CheckBoxCustomStyle.System;
        private HorizontalAlignment m_align = HorizontalAlignment.Left;
        private TextRenderingHint m_textQuality;
        private AnchorStyles m_itemArcAnchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
        private int m_itemRadius = 8;
        private Padding m_itemMargin = new Padding(1);
        private Padding m_itemPadding = new Padding(0);
        private int m_itemWidth = 0;
        private int m_itemHeight = 0;
        private int m_itemOffsetWidth = 0;
        private Color m_itemBorderColor = Color.Empty;
        private Color m_itemForeColor = SystemColors.ControlText;
        private Color m_itemBackColor = SystemColors.Control;
        private SelectedStyle m_selectedStyle;
        private int m_selectedBottomLineWidth = 3;
        private int m_selectedBottomLineOffsetY = 0;
        private Color m_selectedBorderColor = Color.Empty;
        private Color m_selectedForeColor = SystemColors.ControlText;
        private Color m_selectedBackColor = SystemColors.Control;
        private Color m_mouseOverForeColor = SystemColors.ControlText;
        private Color m_mouseOverBackColor = SystemColors.Control;

        private Color m_itemBoxBackColor = Color.Empty;
        private Cursor m_itemCursor = Cursors.Default;

        private bool m_isOnlySelectOne = false;
        /// <summary>
        /// Shared re-entrancy flag: while it is true, chk_checked returns at once, so Checked
        /// changes made under it neither write status values into records nor raise AfterChecked.
        /// </summary>
        private bool m_isProcessing = false;

        /// <summary>
        /// Given to each item in SetItemFace; assigning a different list afterwards does not reach
        /// items already built.
        /// </summary>
        private List<RichLabelItem> m_richItems = new List<RichLabelItem>();

        /// <summary>
        /// Holds the check boxes in data order. In vertical mode Controls holds their wrapper
        /// panels instead, so index into this list, not Controls, to reach an item. Create swaps in
        /// a new list, so a list taken earlier from Items keeps the old items.
        /// </summary>
        private List<CheckBoxEx> m_items = new List<CheckBoxEx>();
        /// <summary>
        /// Raised from chk_checked after status write-back, with the item as sender; not raised for
        /// changes made while IsProcessing is true.
        /// </summary>
        public System.EventHandler AfterChecked;
        public System.EventHandler ItemClick;
        /// <summary>
        /// Copied onto each item in CreateCheckBox; delegates are immutable, so assigning or adding
        /// handlers after Create does not reach items already built.
        /// </summary>
        public HotAreaClickHandler AreaClick;
        /// <summary>
        /// 表格引用对象
        /// </summary>
        DataGridViewEx GridView { get; set; }
        /// <summary>
        /// 顶层窗口
        /// </summary>
        protected Form ParentForm
        {
            get
            {
                return UIAssistor.GetTopForm(this);
            }
        }
        /// <summary>
        /// 是否可以移动主窗口标记
        /// </summary>
        public bool IsCanMoveParent { get; set; }
        /// <summary>
        /// Shows the empty prompt straight away, because no items exist before Create.
        /// </summary>
        public CheckBoxListEx()
        {
            InitializeComponent();
            this.CreateEmptyPromptText();
        }

        private System.ComponentModel.IContainer components;
        public bool IsFullBounds
        {
            get { return m_isFullBounds; }
            set { m_isFullBounds = value; }
        }
        /// <summary>
        /// 显示父容器
        /// </summary>
        internal Control DisplayContainer { get; set; }

        /// <summary>
        /// 复选款的风格
        /// </summary>
        public CheckBoxCustomStyle ItemStyle
        {
            get { return m_itemStyle; }
            set { m_itemStyle = value; }
        }

        /// <summary>
        /// 复选框文本对齐方式
        /// </summary>
        public HorizontalAlignment Align
        {
            get { return m_align; }
            set { m_align = value; }
        }
        /// <summary>
        /// 文本垂直偏移
        /// </summary>
        public int TextOffsetY{get;set;}
        /// <summary>
        /// 文本渲染方式
        /// </summary>
        public TextRenderingHint TextQuality
        {
            get { return m_textQuality; }
            set { m_textQuality = value; }
        }
        /// <summary>
        /// 圆角方向
        /// </summary>
        public AnchorStyles ItemArcAnchor
        {
            get { return m_itemArcAnchor; }
            set { m_itemArcAnchor = value; }
        }

        /// <summary>
        /// 圆角半径
        /// </summary>
        public int ItemRadius
        {
            get { return m_itemRadius; }
            set { m_itemRadius = value; }
        }

        /// <summary>
        /// ItemMargin
        /// </summary>
        public Padding ItemMargin
        {
            get { return m_itemMargin; }
            set { m_itemMargin = value; }
        }

        /// <summary>
        /// ItemPadding
        /// </summary>
        public Padding ItemPadding
        {
            get { return m_itemPadding; }
            set { m_itemPadding = value; }
        }

        /// <summary>
        /// 项宽度
        /// </summary>
        public int ItemWidth
        {
            get { return m_itemWidth; }
            set { m_itemWidth = value; }
        }

        /// <summary>
        /// 项高度
        /// </summary>
        public int ItemHeight
        {
            get { return m_itemHeight; }
            set { m_itemHeight = value; }
        }

        /// <summary>
        /// 项长宽偏移量
        /// </summary>
        public int ItemOffsetWidth
        {
            get { return m_itemOffsetWidth; }
            set { m_itemOffsetWidth = value; }
        }

        /// <summary>
        /// 项光标,
        /// </summary>
        public Cursor ItemCursor
        {
            get { return m_itemCursor; }
            set { m_itemCursor = value; }
        }

        /// <summary>
        /// ItemBorderColor
        /// </summary>
        public Color ItemBorderColor
        {
            get { return m_itemBorderColor; }
            set { m_itemBorderColor = value; }
        }

        /// <summary>
        /// 默认文本颜色
        /// </summary>
        public Color ItemForeColor
        {
            get { return m_itemForeColor; }
            set { m_itemForeColor = value; }
        }

        /// <summary>
        /// 背景颜色
        /// </summary>
        public Color ItemBackColor
        {
            get { return m_itemBackColor; }
            set { m_itemBackColor = value; }
        }
        /// <summary>
        /// 选款框框背景颜色映射
        /// </summary>
        public string ItemCheckBoxBackColorMember
        {
            get;
            set;
        }
        /// <summary>
        /// 选中样式
        /// </summary>
        public SelectedStyle SelectedStyle
        {
            get { return m_selectedStyle; }
            set { m_selectedStyle = value; }
        }

        /// <summary>
        ///底部线的宽度
        /// </summary>
        public int SelectedBottomLineWidth
        {
            get { return m_selectedBottomLineWidth; }
            set { m_selectedBottomLineWidth = value; }
        }

        /// <summary>
        ///底部线的垂直偏移量
        /// </summary>
        public int SelectedBottomLineOffsetY
        {
            get { return m_selectedBottomLineOffsetY; }
            set { m_selectedBottomLineOffsetY = value; }
        }

        /// <summary>
        /// 选中Font
        /// </summary>
        public Font SelectedFont
        {
            get;
            set;
        }

        /// <summary>
        /// 勾选时外边框颜色
        /// </summary>
        public Color SelectedBorderColor
        {
            get { return m_selectedBorderColor; }
            set { m_selectedBorderColor = value; }
        }

        /// <summary>
        /// 指定选择条目的前景色
        /// </summary>
        public Color SelectedForeColor
        {
            get { return m_selectedForeColor; }
            set { m_selectedForeColor = value; }
        }

        /// <summary>
        /// 指定选择条目的背景色
        /// </summary>
        public Color SelectedBackColor
        {
            get { return m_selectedBackColor; }
            set { m_selectedBackColor = value; }
        }

        /// <summary>
        /// MouseOverForeColor
        /// </summary>
        public Color MouseOverForeColor
        {
            get { return m_mouseOverForeColor; }
            set { m_mouseOverForeColor = value; }
        }

        /// <summary>
        /// MouseOverBackColor
        /// </summary>
        public Color MouseOverBackColor
        {
            get { return m_mouseOverBackColor; }
            set { m_mouseOverBackColor = value; }
        }

        /// <summary>
        /// 显示值的列名
        /// </summary>
        public string DisplayMember { get; set; }

        /// <summary>
        /// 实际值的列名
        /// </summary>
        public string ValueMember { get; set; }

        /// <summary>
        /// 状态字段名
        /// </summary>
        public string StatusMember { get; set; }

        /// <summary>
        /// 选中时的状态值
        /// </summary>
        public string StatusTrueValue{get;set;}

        /// <summary>
        /// 未选中时的状态值
        /// </summary>
        public string StatusFalseValue { get; set; }

        /// <summary>
        /// 禁用设置栏位
        /// </summary>
        public string DisabledMember { get; set; }

        /// <summary>
        /// 禁用设置值
        /// </summary>
        public string DisabledValue { get; set; }

        /// <summary>
        /// 数据源
        /// </summary>
        [Browsable(false)]
        public object DataSource { get; set; }

        /// <summary>
        /// 对齐方式
        /// </summary>
        public ArrangeMode ArrangeMode { get; set; }


        /// <summary>
        /// 设置为只能选择一款
        /// </summary>
        public bool IsOnlySelectOne
        {
            get { return m_isOnlySelectOne; }
            set { m_isOnlySelectOne = value; }
        }

        /// <summary>
        ///忽略勾选 
        /// </summary>
        public bool IsIgnoreChecked{ get; set; }

        /// <summary>
        /// 允许为空值
        /// </summary>
        public bool IsAllowEmpty { get; set; }

        /// <summary>
        /// 富文本项，可以对文本，背影色，前景色，图片进行设置
        /// 图片路径后如果加.net 表示嵌套在资源文件中
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public List<RichLabelItem> RichItems
        {
            get
            {
                if (m_richItems == null)
                {
                    // Recreated when a caller assigned null, so readers never get null.
                    m_richItems = new List<RichLabelItem>();
                }
                return m_richItems;
            }
            set { m_richItems = value; }
        }

        [Browsable(false)]
        public List<CheckBoxEx> Items
        {
            get { return m_items; }
        }

        [Browsable(false)]
        public bool IsProcessing
        {
            get
            {
                return m_isProcessing;
            }
            set { m_isProcessing = value; }
        }



        /// <summary>
        /// 当前数据参数
        /// </summary>
        [Browsable(false)]
        public GridParameterData GridParameter
        {
            get;
            set;
        }
        /// <summary>
        /// 内容绘制处理方式
        /// </summary>
        public GetRichItemContentHandler GetItemContentHandler
        {
            get;
            set;
        }

        /// <summary>
        /// Handles every item's CheckedChanged. In single-select mode the new state is saved and
        /// the other items are cleared, which also writes StatusFalseValue to every record and
        /// leaves IsProcessing raised. The item is then forced to checked when IsAllowEmpty is
        /// false, so the only checked item cannot be unchecked, or else restored to the saved
        /// state. The final state is then written into its record.
        /// </summary>
        private void chk_checked(object sender, EventArgs e)
        {
            if (IsProcessing)
            {
                return;
            }
            // Raised before any state change, so any CheckedChanged caused by the assignments
            // below returns at the guard instead of recursing.
            IsProcessing = true;                       
            CheckBoxEx chk = sender as CheckBoxEx;
            if (IsOnlySelectOne)
            {
                bool isChecked = chk.Checked;
               // Passing false leaves IsProcessing raised; it is lowered only at the end of this
               // method.
               this.ClearAllChecked(chk,false);                
               if (!IsAllowEmpty)
               {
                   chk.Checked = true;
               }
               else
               {
                   chk.Checked = isChecked;
               }
                if (!string.IsNullOrEmpty(StatusMember))
                {
                    chk.Data.SetComplexProperty(StatusMember, (chk.Checked ? StatusTrueValue : StatusFalseValue));
                }
            }
            else if (!string.IsNullOrEmpty(StatusMember))
            {
                chk.Data.SetComplexProperty(StatusMember, (chk.Checked ? StatusTrueValue : StatusFalseValue));
            }
            chk.Refresh();
            
            if (AfterChecked != null)
            {
                AfterChecked(chk, e);
            }
            IsProcessing = false;

        }
        
     
        private void chk_click(object sender, EventArgs e)
        {
            CheckBoxEx chk = sender as CheckBoxEx;
            if (ItemClick != null)
            {
                ItemClick(chk, e);
            }
        }
        /// <summary>
        /// Cursor position at mouse down, in this control's coordinates; Point.Empty means no press
        /// is in progress.
        /// </summary>
        Point m_initPoint=Point.Empty;
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            m_initPoint = new Point(e.X, e.Y);
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            m_initPoint = Point.Empty;
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
             base.OnMouseMove(e);
             // The form moves by the distance between the current and the pressed position. The
             // control moves with the form, so the stored point ends up under the cursor again and
             // each move adds only the new offset. Pressing at (10,5) and moving to (14,3) shifts
             // the form 4 right and 2 up.
             if (m_initPoint != Point.Empty && IsCanMoveParent)
             {
                 int x = e.X - m_initPoint.X;
                 int y = e.Y - m_initPoint.Y;
                 this.ParentForm.Top += y;
                 this.ParentForm.Left += x;
             }  
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        public void Create()
        {
            // Records the background once, before CreateEmptyPromptText may repaint it with the
            // grid's disabled color, so later rebuilds can restore it.
            if(m_normalBackColor==Color.Empty)
            {
                m_normalBackColor = this.BackColor;
            }
            // IsProcessing stays true during the rebuild so that item state changes are not
            // handled. It is lowered again both on the path that has data and on the early
            // return for a missing source.
            IsProcessing = true;
            // Hidden during the rebuild and shown again on both exits.
            this.Visible = false;
            // Walks from the end because disposing a child removes it from Controls, which would
            // shift later indexes in a forward loop.
            for (int i = this.Controls.Count - 1; i >= 0; i--)
            {
                this.Controls[i].Dispose();
            }
            this.Controls.Clear();
            m_items = new List<CheckBoxEx>();
            // Missing status values default to "1" and "0"; CreateCheckBox checks an item when its
            // status text equals StatusTrueValue, so a row with status "1" starts checked.
            if (StatusTrueValue == null)
            {
                StatusTrueValue = "1";
            }
            if (StatusFalseValue == null)
            {
                StatusFalseValue = "0";
            }
            // Without data or a display column no items are built, and the empty prompt label is
            // shown instead.
            if(DataSource==null|| string.IsNullOrEmpty(DisplayMember))
            {
                CreateEmptyPromptText();
                IsProcessing = false;
                this.Visible = true;
                return;
            }
            object datasource = DataSource;           

            int idx = 0;
            // The match is on the exact type name, so only an object whose runtime type is named
            // DataTable takes this branch; any other object goes through the list conversion.
            if (datasource.GetType().Name == "DataTable")
            {
                DataTable dt = datasource as DataTable;
                foreach (DataRow dr in dt.Rows)
                {
                    string disName = "";
                    string status = "";
                    // A column missing from the table yields empty text or status instead of an
                    // exception. An empty status leaves the item unchecked unless StatusTrueValue
                    // is also empty.
                    if (dt.Columns.Contains(DisplayMember))
                    {
                        disName = dr[DisplayMember].ToString();
                    }
                    if (dt.Columns.Contains(StatusMember))
                    {
                        status = dr[StatusMember].ToString();
                    }
                    this.CreateCheckBox(dr, disName, status, idx);
                    idx++;
                }
            }
            else
            {
                List<object> list = datasource.ConvertObjectToList<object>();
                foreach (object Info in list)
                {
                    string disName = Info.GetValue<string>(DisplayMember);
                    string status = "";
                    if (!string.IsNullOrEmpty(StatusMember))
                    {
                         status = Info.GetValue<string>(StatusMember);
                        
                    }
                    this.CreateCheckBox(Info, disName, status, idx);
                    idx++;
                }
            }
            // With items built, this restores the recorded background; with none, for example an
            // empty table, it adds the prompt label.
            this.CreateEmptyPromptText();
            IsProcessing = false;
            this.Visible = true;
        }

        public string GetText()
        {
            // Collects the texts of checked items in item order, each preceded by a comma, then
            // drops the first comma: checked "Red" and "Blue" give ",Red,Blue" and then
            // "Red,Blue". Nothing checked gives an empty string.
            System.Text.StringBuilder values = new System.Text.StringBuilder();
            foreach (CheckBox chk in m_items)
            {
                if (chk.Checked)
                {
                    values.Append("," + chk.Text);
                }
            }
            string strValue = values.ToString();
            if (!string.IsNullOrEmpty(strValue))
            {
                strValue = strValue.Substring(1);
            }
            return strValue;
        }

        public string GetValue()
        {
            // Builds the same comma-joined form from each checked item's ValueMember value.
            // DataRow records are read by column and skipped when the column is missing; other
            // records use GetComplexValue. With ValueMember empty nothing is appended, so the
            // result is empty.
            System.Text.StringBuilder values = new System.Text.StringBuilder();
            foreach (CheckBoxEx chk in m_items)
            {
                if (chk.Checked && !string.IsNullOrEmpty(ValueMember))
                {
                   object dr = chk.Data;
                   if (dr.GetType().Name == "DataRow")
                    {
                        DataRow selectDr = dr as DataRow;
                        if (selectDr.Table.Columns.Contains(ValueMember))
                        {
                            values.Append("," + selectDr[ValueMember].ToString());
                        }
                    }
                    else
                    {
                        string val = dr.GetComplexValue<string>(ValueMember);
                        values.Append("," + val);
                    }
                }
            }
            string strValue = values.ToString();
            if (!string.IsNullOrEmpty(strValue))
            {
                strValue = strValue.Substring(1);
            }
            return strValue;
        }

        public int GetIntValue()
        {
            // Parses the whole joined value, so it suits a single checked item: "42" gives 42 and
            // none gives 0, while two checked values such as "3,5" make int.Parse throw
            // FormatException.
            string strValue = GetValue();
            if (string.IsNullOrEmpty(strValue))
            {
                return 0;
            }
            return int.Parse(strValue);
        }

        public long GetLongValue()
        {
            // Same rule as GetIntValue, using long.Parse.
            string strValue = GetValue();
            if (string.IsNullOrEmpty(strValue))
            {
                return 0;
            }
            return long.Parse(strValue);
        }

        public List<T> GetCheckedItems<T>() where T : class
        {
            List<T> list = new List<T>();
            if(Items==null)
            {
                return list;
            }
            bool isChecked;
            // Tests each item with GetCheckedStatus rather than Checked. A record that is not a T
            // is still added, as null, because of the as cast.
            foreach (CheckBoxEx chk in m_items)
            {
                isChecked = chk.GetCheckedStatus();
                if (isChecked)
                {
                    list.Add(chk.Data as T);
                }
            }
            return list;
        }

        public T GetCurrentData<T>() where T : class
        {
            // Returns the first checked record in item order, or null when none is checked; in
            // single-select mode this is the selected record.
            List<T> list = GetCheckedItems<T>();
            if (list.Count > 0)
            {
                return list[0];
            }
            return null;
        }

        public int GetCheckCount()
        {
            int count = 0;
            bool isChecked;
            foreach (CheckBoxEx chk in m_items)
            {
                // Counts by the Checked property read through the GetValue helper, unlike
                // GetCheckedItems, which asks GetCheckedStatus.
                isChecked = chk.GetValue<bool>("Checked");               
                if (isChecked)
                {
                    count++;
                }
            }          
            return count; 
        }

        /// <summary>
        /// Every item is unchecked first, then items whose value appears in the comma-separated
        /// list are set to _status. With _status false the result is that everything is unchecked.
        /// The changes that set _status run through chk_checked, so data write-back and AfterChecked
        /// still happen; in single-selection mode the items are first cleared through ClearAllChecked.
        /// </summary>
        public void SetStauts(string _values,bool _status)
        {
                if (IsOnlySelectOne)
                {
                    // Passing !IsProcessing keeps the flag as it was found: lowered again if it
                    // was down, left raised if a caller had raised it.
                    this.ClearAllChecked(null, !IsProcessing);
                }
                foreach (CheckBoxEx chk in m_items)
                {
                    // When IsProcessing is down, each item whose state actually changes runs
                    // chk_checked.
                    chk.Checked = false;
                }
            if (string.IsNullOrEmpty(ValueMember)|| _values==null)
            {
                return;
            }
           string _arrValues = _values;
           // Split on commas without trimming, so "1, 2" gives "1" and " 2"; how entries are
           // compared is left to Tool.ArrayExistValue.
           string[] arrValues = _arrValues.Split(',');
            string val;
            foreach (CheckBoxEx chk in Items)
            {
                val = chk.Data.GetComplexValue<string>(ValueMember);
                if (Tool.ArrayExistValue(arrValues, val, false))
                {
                    chk.Checked = _status;
                }
            }
        }

        /// <summary>
        /// 根据序号设置勾
        /// </summary>
        /// <param name="_index"></param>
        public void SetStauts(int _index, bool _status,bool _isTriggerChecked=true)
        {
            // With _isTriggerChecked false the flag makes chk_checked return at once, so neither
            // status write-back nor AfterChecked happens. The flag is then lowered whatever it was
            // before the call. An index outside the list throws ArgumentOutOfRangeException.
            if (!_isTriggerChecked)
            {
                m_isProcessing = true;
            }
            m_items[_index].Checked = _status;
            m_isProcessing = false;
        }

        /// <summary>
        /// 根据选中的项设置选款框状态
        /// </summary>
        /// <param name="_data"></param>
        public void SetStauts(object _data)
        {
            // Each item's ValueMember value is used as the name of a property on _data, and the
            // item is checked when that property reads as StatusTrueValue. For example, an item
            // whose value is "CanEdit" is checked when _data.CanEdit is "1" and StatusTrueValue is
            // "1". Items with an empty name keep their state.
            if (string.IsNullOrEmpty(ValueMember)|| _data == null)
            {
                return;
            }
            // Raised for the whole loop, so the changes neither write back to item records nor
            // raise AfterChecked; the flag ends lowered whatever its earlier state.
            this.IsProcessing = true;
            string propName;
            string statusValue;
            foreach (CheckBoxEx chk in Items)
            {
                propName = chk.Data.GetValue<string>(ValueMember);
                if (!string.IsNullOrEmpty(propName))
                {
                    statusValue = _data.GetValue<string>(propName);
                    chk.Checked = (statusValue == StatusTrueValue);
                }
            }
            this.IsProcessing = false;
        }

        /// <summary>
        /// 保存状态
        /// </summary>
        public void SaveStatus(object _data)
        {
            // The reverse of SetStauts(object): the property of _data named by each item's
            // ValueMember value receives StatusTrueValue or StatusFalseValue, according to the
            // item's Checked state.
            if (string.IsNullOrEmpty(ValueMember) || _data == null)
            {
                return;
            }
            string propName;
            foreach (CheckBoxEx chk in Items)
            {
                propName = chk.Data.GetValue<string>(ValueMember); 
                if (!string.IsNullOrEmpty(propName))
                {
                    _data.SetComplexProperty(propName, (chk.Checked ? StatusTrueValue : StatusFalseValue));
                }
            }
        }
        /// <summary>
        /// 清除累到选款状态
        /// </summary>
        public void ClearAllChecked(CheckBoxEx _chk=null,bool _isClearProcessing=true)
        {
             // The item passed in keeps its mark, but when StatusMember is set, the second loop
             // writes StatusFalseValue into every record, that item's included; chk_checked writes
             // the correct value back afterwards. With _isClearProcessing false the flag stays
             // raised, and the caller must lower it.
             IsProcessing = true;
            foreach (CheckBoxEx chk in m_items)
            {
                if (_chk != chk)
                {
                    chk.ClearCheckedStatus();
                }
            }
            if (!string.IsNullOrEmpty(StatusMember))
            {
                foreach (CheckBoxEx chk in this.Items)
                {
                    chk.Data.SetComplexProperty(StatusMember, StatusFalseValue);
                }          
            }
             if (_isClearProcessing)
             {
                 IsProcessing = false;
             }
        }
      
        /// <summary>
        /// 全选款
        /// </summary>
        public void CheckAll()
        {
            // Each assignment that changes an item runs chk_checked when IsProcessing is down, so
            // status write-back and AfterChecked happen once per changed item.
            foreach (CheckBoxEx chk in m_items)
            {
                chk.Checked = true;
            }
        }

        /// <summary>
        /// 设置可用性
        /// </summary>
        public void SetEnabled(bool _isEnabled)
        {
            for (int i = 0; i < this.Items.Count; i++)
            {
                CheckBoxEx item = this.Items[i];
                item.Enabled = _isEnabled;
            }
        }

        /// <summary>
        /// 设置鑫款是否可用
        /// </summary>
        /// <param name="_itemId"></param>
        /// <param name="_value"></param>
        public void SetItemEnabled(string _itemId,bool _value)
        {
            // Compares each record's ValueMember value with _itemId using ordinal, case-sensitive
            // string equality. Every matching item changes, and items without data are skipped.
            for (int i = 0; i < this.Items.Count; i++)
            {
                CheckBoxEx item = this.Items[i];
                object data = item.Data;
                if (data != null)
                {
                    string id = data.GetValue<string>(this.ValueMember);
                    if (id.Equals(_itemId))
                    {
                        item.Enabled = _value;
                    }
                }
            }
        }

        /// <summary>
        /// 设置鑫款是否可用
        /// </summary>
        /// <param name="_index"></param>
        /// <param name="_value"></param>
        public void SetItemEnabled(int _index, bool _value)
        {
            this.m_items[_index].Enabled = _value;
        }

        /// <summary>
        /// 设置是否可显示
        /// </summary>
        /// <param name="_value"></param>
        /// <param name="_status"></param>
        public void SetVisibleByValues(string _value,bool _status)
        {
        }

        /// <summary>
        /// 获取内容高度
        /// </summary>
        /// <returns></returns>
        public int GetContentHeight()
        {
            // Sums item heights only, without margins, padding or wrapper panels; in horizontal
            // mode, items that share a row still add up as if they were stacked.
            int height = 0;
            foreach (CheckBoxEx item in m_items)
            {
                height += item.Height;
            }
            return height;
        }

        /// <summary>
        /// 设置选款内容
        /// </summary>
        /// <param name="_index"></param>
        public void SetItemText(int _index, string _text)
        {
            // An index past the end is ignored. Auto-sized items resize themselves; fixed items
            // get the configured size, or the measured size for a zero setting.
            if (_index >= this.Items.Count)
            {
                return;
            }
            CheckBoxEx item = this.Items[_index];
            item.Text = _text;
            if (!item.AutoSize)
            {
                item.Width = ItemWidth==0? item.GetAutoWidth():ItemWidth;
                item.Height = ItemHeight==0? item.GetAutoHeight():ItemHeight; 
            }
            
        }

        /// <summary>
        /// 自动获取高度
        /// </summary>
        /// <returns></returns>
        public int GetAutoHeight()
        {
            // Uses the last child control, which is a wrapper panel in vertical mode or the prompt
            // label when the list is empty. A last child at Top 40 with Height 20 and a bottom
            // padding of 3 gives 63; with no children it returns 0.
            if (this.Controls.Count == 0)
            {
                return 0;
            }
            else
            {
                Control lastItem = this.Controls[this.Controls.Count - 1];
                int height = lastItem.Top + lastItem.Height + this.Padding.Bottom;
                return height;
            }
        }

        /// <summary>
        /// 刷新外观
        /// </summary>
        public void RefreshFace()
        {
            // Recomputes widths only; heights keep the values given at creation.
            if (m_items != null)
            {
                foreach (CheckBoxEx item in m_items)
                {
                    item.Width = ItemWidth == 0 ? item.GetAutoWidth() : ItemWidth;
                    item.Refresh();
                }
            }
        }

        #region Override

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            this.Refresh();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // Applies the panel's state to every item, overriding per-item states set from
            // DisabledMember or SetItemEnabled.
            SetEnabled(this.Enabled);
            this.Refresh();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Only vertical mode resizes items; see ResetItemsWidth.
            this.ResetItemsWidth();
            this.Refresh();
        }

        #endregion

        #region 绘制处理

        /// <summary>
        /// 创建选款框
        /// </summary>
        /// <param name="_data"></param>
        /// <param name="_text"></param>
        /// <param name="_idx"></param>
        private void CreateCheckBox(object _data, string _text,string _statusValue, int _idx)
        {
            // The item starts checked only when its status text equals this value exactly; with a
            // null StatusTrueValue the comparison is against an empty string.
            string trueValue = StatusTrueValue != null ? StatusTrueValue.ToString() : "";
            bool isDisabled = false;
            // A record is disabled when its DisabledMember value equals DisabledValue; the test
            // runs only when both settings are non-empty.
            if (!string.IsNullOrEmpty(DisabledMember) && !string.IsNullOrEmpty(DisabledValue))
            {
               string val = _data.GetValue<string>(DisabledMember);
               if (val.Equals(DisabledValue))
               {
                   isDisabled = true;
               }
            }
            CheckBoxEx chk = new CheckBoxEx();
            // Runs first, so the Padding and Margin assigned further down replace the values
            // SetItemFace set.
            this.SetItemFace(chk, _text, _idx, _data);
            chk.GetItemContentHandler = GetItemContentHandler;
            chk.TextOffsetY = TextOffsetY;
            chk.TextQuality = TextQuality;
            chk.IsFullBounds = IsFullBounds;
            chk.DisplayContainer = DisplayContainer;
            chk.BackColor = this.ItemBackColor;

            chk.IsIgnoreChecked = this.IsIgnoreChecked;
            chk.MouseOverForeColor = this.MouseOverForeColor;
            chk.MouseOverBackColor = this.MouseOverBackColor;
            chk.Padding = ItemPadding;
            chk.Margin = ItemMargin;
            chk.OffsetWidth = ItemOffsetWidth;
            // Set before the CheckedChanged handler is attached, so the initial state never runs
            // chk_checked.
            chk.Checked = (_statusValue != trueValue ? false : true);
            chk.Enabled = !isDisabled;

            chk.Cursor = ItemCursor;
            chk.Data = _data;
            chk.CheckedChanged += new EventHandler(chk_checked);

            chk.AreaClick = AreaClick;
            chk.Click += new EventHandler(chk_click);
            // Vertical mode wraps each item in a full-width panel docked to the top, sized to
            // ItemHeight or to the measured height. The item fills the panel, so Controls holds
            // the panel while m_items holds the item.
            if (this.ArrangeMode == ArrangeMode.Vertical)
            {
                Panel pan = new Panel();
                pan.BorderStyle = BorderStyle.None;
                pan.Margin = new Padding(0);
                pan.Dock = DockStyle.Top;
                pan.Width = this.Width;
                pan.Height = ItemHeight == 0 ? chk.GetAutoHeight() : ItemHeight;
                pan.Controls.Add(chk);
                this.Controls.Add(pan);
                chk.Dock = DockStyle.Fill;
                chk.Width = chk.Parent.Width;
            }
            else
            {
                // AutoSize was set only when ItemWidth and ItemHeight are both zero; otherwise a
                // zero dimension is measured, so ItemWidth 80 with ItemHeight 0 gives width 80 and
                // the automatic height.
                if (!chk.AutoSize)
                {
                    chk.Width = ItemWidth == 0 ? chk.GetAutoWidth() : ItemWidth;
                    chk.Height = ItemHeight == 0 ? chk.GetAutoHeight() : ItemHeight;
                    this.Controls.Add(chk);
                }
                else
                {
                    this.Controls.Add(chk);
                }
            }
            m_items.Add(chk);
        }

        /// <summary>
        /// 设置选款框外观
        /// </summary>
        /// <param name="_chk"></param>
        /// <param name="_text"></param>
        /// <param name="_idx"></param>
        /// <param name="_data"></param>
        private void SetItemFace(CheckBoxEx _chk, string _text, int _idx,object _data)
       {
            _chk.CheckBoxStyle = ItemStyle;
            _chk.AutoSize = (ItemWidth == 0 && ItemHeight == 0 ? true : false);
            _chk.Text = _text;
            _chk.Font = this.Font;
            _chk.Align = this.Align;
            _chk.TextAlign = ContentAlignment.MiddleCenter;
            _chk.ItemBorderColor = this.ItemBorderColor;
            _chk.ItemForeColor = this.ItemForeColor;
            _chk.ItemBackColor = this.ItemBackColor;
            // When the record has a non-null value at ItemCheckBoxBackColorMember, it is assigned
            // by name to the item's ItemBoxBackColor property; otherwise the item keeps its own
            // color.
            if (!string.IsNullOrEmpty(ItemCheckBoxBackColorMember)&& _data != null)
            {
                object val = _data.GetProperty(ItemCheckBoxBackColorMember);
                if (val != null)
                {
                    _chk.SetComplexProperty("ItemBoxBackColor", val);
                }
            }
			
            _chk.SelectedStyle = this.SelectedStyle;
            _chk.SelectedBottomLineWidth = this.SelectedBottomLineWidth;
            _chk.SelectedBottomLineOffsetY = SelectedBottomLineOffsetY;
            _chk.SelectedBorderColor = this.SelectedBorderColor;
            _chk.SelectedForeColor = this.SelectedForeColor;
            _chk.SelectedBackColor = this.SelectedBackColor;
            _chk.SelectedFont = this.SelectedFont;
            _chk.MouseOverForeColor = this.m_mouseOverForeColor;
            _chk.MouseOverBackColor = this.m_mouseOverBackColor;
            _chk.Items = RichItems;
            // When m_lineItemCount is above 1, each item that ends a row gets a zero right margin:
            // with a count of 3, indexes 2, 5 and 8 do.
            if (this.m_lineItemCount > 1 && _idx>0 && (_idx+1)% this.m_lineItemCount==0)
            {
                _chk.Margin = new Padding(this.ItemMargin.Left,this.ItemMargin.Top,0,this.ItemMargin.Bottom);
            }
            else
            {
                _chk.Margin = this.ItemMargin;
            }
            
            _chk.Padding = this.ItemPadding;
            _chk.ArcAnchor = this.ItemArcAnchor;
            _chk.Radius = this.ItemRadius;
            _chk.ParentObject = this;
            
        }

        #endregion
        #region 处理提示
        /// <summary>
        /// 创建空提示语句
        /// </summary>
        private void CreateEmptyPromptText()
        {
            // With items present, only the recorded background is restored. With none, a label
            // that fills the panel shows the empty prompt, using GridView's disabled colors when a
            // grid is set and silver otherwise.
            if (m_items.Count > 0)
            {
                this.BackColor = m_normalBackColor;
                return;
            }
            Label lblText = new Label();
            lblText.AutoSize = false;
            lblText.Dock = DockStyle.Fill;
            lblText.TextAlign = ContentAlignment.MiddleLeft;
            if(this.GridView!=null)
            {
                lblText.ForeColor = GridView.DisableForeColor;
                this.BackColor = GridView.DisableBackColor;
            }
            else
            {
                lblText.ForeColor = System.Drawing.Color.Silver;
                this.BackColor = m_normalBackColor;
            }
            lblText.Text = "没有可选的项";
            this.Controls.Add(lblText);
        }
        #endregion

        #region 公用方法

        /// <summary>
        /// 重置宽度
        /// </summary>
        private void ResetItemsWidth()
        {
            // Only vertical mode stretches items to the panel width; horizontal items keep their
            // size.
            if (this.ArrangeMode == ArrangeMode.Vertical)
            {
                foreach (CheckBoxEx chk in m_items)
                {
                    chk.Width = this.Width;
                }
            }
        }
        #endregion



        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Name = "CheckBoxListEx";
            this.Size = new System.Drawing.Size(160, 21);
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Background restored once items exist; it stays empty until Create first records
        /// BackColor.
        /// </summary>
        Color m_normalBackColor = Color.Empty;
        private int m_lineItemCount=0;

    }
}
