/*
 * Extends the Windows Forms DataGridView with owner-drawn cells, helpers for bound data, check-box
 * column handling, per-row disabling keyed by a primary-key property, a tree mode that inserts and
 * removes child rows, and paging done by switching row visibility rather than scrolling. Data
 * comes in through SetBindSource, SetListViewSource or DataSource, is wrapped in a BindingSource
 * where those methods do so, and is read back through GetDataSource; edits reach the bound objects
 * through OnCellValueChanged and SaveCellValue. SuspendBinding records the current row and first
 * visible row in m_suspendRowIndex and m_suspendFirstVisibleIndex, and ResumeBinding,
 * ResetVisibleRange and IsHide read them, so SuspendBinding has to run before the others. Painting
 * goes through OnCellPainting to CellDrawTool and is skipped while IsProcessing is set. The click,
 * mouse-down and key handlers also filter out events that come faster than ClickSpeedSpan or 50
 * ms.
 */
using System;
using System.Reflection;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.Data;
using System.Collections.Generic;
using Microsoft.WinControls.Common;
using Microsoft.Common;
using Microsoft.WinControls;
using Microsoft.WinControls.Default.DataGrid;
using Microsoft.Common.Extensoin;
using Microsoft.Common.IO;
using Microsoft.WinControls.Default.RichButton;

namespace Microsoft.WinControls.Default.DataGrid
{
    /// <summary>
    /// 增强的DataGridView对象
    /// 此对象不支持设计器处理
    /// </summary>
    public class DataGridViewEx : DataGridView
    {
        #region 全局变量

        /// <summary>
        /// 列头和列表格式查看模式
        /// </summary>
        private GridViewMode m_viewMode;
        /// <summary>
        /// ListView列表项目参数
        /// </summary>
        private GridListViewItemParameters m_listViewItemParameters = new GridListViewItemParameters();
        /// <summary>
        /// 列表复合列
        /// </summary>
        private System.Collections.ArrayList m_crossColumns = new System.Collections.ArrayList();
        /// <summary>
        /// 列深度
        /// </summary>
        private int m_columnHeaderRowCount = 2;
        /// <summary>
        /// 列宽
        /// </summary>
        private List<int> m_columnsWidth = new List<int>();
        /// <summary>
        /// 表头分割线的颜色
        /// </summary>
        private Color m_headerHorizontalBorderColor = Color.Empty;
        /// <summary>
        /// 表头分割线的颜色
        /// </summary>
        private Color m_headVerticalBorderColor = Color.Empty;
        /// <summary>
        /// 边框的颜色
        /// </summary>
        private Color m_borderColor = Color.Silver;
        /// <summary>
        /// 单元格的宽度
        /// </summary>
        private int m_cellBorderWidth = 1;
        /// <summary>
        /// 选中单元格边框颜色
        /// </summary>
        private Color m_selectedCellBorderColor = Color.Empty;
        /// <summary>
        /// 选中单元格边框宽度
        /// </summary>
        private int m_selectedCellBorderWidth = 1;
        /// <summary>
        /// Backs CustomCellBorderVisible and starts as true, so custom cell borders are on until a
        /// caller turns them off.
        /// </summary>
        private bool m_customCellBorderVisible = true;
        /// <summary>
        /// 虚线图案
        /// </summary>
        private float[] m_cellBorderPattern;
        /// <summary>
        /// 文本渲染品质
        /// </summary>
        private TextRenderingHint m_textQuality;
        /// <summary>
        /// 选中前景色
        /// </summary>
        private Color m_selectForeColor = Color.Empty;
        /// <summary>
        /// 选中背景色
        /// </summary>
        private Color m_selectBackColor = Color.Empty;
        /// <summary>
        /// 默认表头前景色
        /// </summary>
        private Color m_defaultHeaderForeColor = Color.Empty;
        /// <summary>
        /// 默认表头背景色
        /// </summary>
        private Color m_defaultHeaderBackColor = Color.Empty;
        /// <summary>
        /// 默认前景色
        /// </summary>
        private Color m_defaultForeColor = Color.Empty;
        /// <summary>
        /// 默认背景色
        /// </summary>
        private Color m_defaultBackColor = Color.Empty;
        /// <summary>
        /// 是否隐藏选中焦点状态
        /// </summary>
        private bool m_hideSelection;
        /// <summary>
        /// 禁用模式
        /// </summary>
        private CellDisableMode m_disableMode;
        /// <summary>
        /// 禁用字体
        /// </summary>
        private Font m_disableFont;
        /// <summary>
        /// 禁用前景色
        /// </summary>
        private Color m_disableForeColor = Color.Silver;
        /// <summary>
        /// 禁用背景色
        /// </summary>
        private Color m_disableBackColor = Color.WhiteSmoke;
        /// <summary>
        /// 禁用边框大小
        /// </summary>
        private int m_disableBorderWidth = 5;
        /// <summary>
        /// 禁用图形比例
        /// </summary>
        private int m_disableCircleScale = 6;
        /// <summary>
        /// 当前单元格前景色
        /// </summary>
        private Color m_currentCellForeColor = Color.Empty;
        /// <summary>
        /// 当前单元格背景色
        /// </summary>
        private Color m_currentCellBackColor = Color.Empty;
        /// <summary>
        /// 修复底部线条的颜色
        /// </summary>
        private Color m_repairLineColor = Color.Empty;
        /// <summary>
        /// 修复底部线条的Y轴偏移量
        /// </summary>
        private int m_repairBottomLineOffsetY = -25;
        /// <summary>
        /// 当前选择单元格指定
        /// </summary>
        private int m_pointer;
        /// <summary>
        /// 是否绘制外部边框
        /// </summary>
        private bool m_isDrawCellOutBorder;
        /// <summary>
        /// 树形数据配置
        /// </summary>
        private ListTreeViewConfig m_treeConfig = new ListTreeViewConfig();
        /// <summary>
        /// 最近一次的Enter键时间
        /// </summary>
        private DateTime m_lastEnterTime = DateTime.Now;
        /// <summary>
        /// Time of the last click seen by OnCellClick. AfterCellClick is raised only when at least
        /// ClickSpeedSpan milliseconds have passed since this time, and it is updated on every
        /// click, including clicks that were filtered out.
        /// </summary>
        private DateTime m_lastClickTime;
        /// <summary>
        /// Time of the last mouse-down seen by OnCellMouseDown, used to throttle
        /// AfterCellMouseDownClick against ClickSpeedSpan in the same way that m_lastClickTime
        /// throttles clicks.
        /// </summary>
        private DateTime m_beforeCellClickTime;
        /// <summary>
        /// Row index of CurrentCell just before the base mouse-down handling moves it, or -1 when
        /// there was none. OnCellMouseUp passes it to AfterButtonClick, so a handler can tell which
        /// row was current before the click.
        /// </summary>
        private int m_beforeMouseDownCurrentIndex = 0;
        /// <summary>
        /// Primary-key values of disabled rows. Only whether a key is present matters:
        /// GetRowEnable, GetCheckedList, IsExistCheckRows and IsExistUnCheckRows test ContainsKey,
        /// and the stored bool is never read.
        /// </summary>
        private Dictionary<string, bool> m_disableDictionary = new Dictionary<string, bool>();
        /// <summary>
        /// Ec是否重置显示范围
        /// </summary>
        private bool m_isRefreshVisibleRangeWhenEc = true;
        /// <summary>
        /// 当前选择行高度是否可见
        /// </summary>
        private bool m_currentRowOffsetHeightVisible = true;
        #endregion

        #region 构造

        /// <summary>
        /// 构造一个DateGridView
        /// </summary>
        public DataGridViewEx()
        {
            // Creates the one-shot timer and turns on VirtualMode before the paint styles below
            // are set.
            InitializeComponent();

            //设置双缓冲...
            //需要注意DataGridViewEx、DataGridView的继承和重载关系，主要防止多次设置和重复设置的影响
            SetStyle(ControlStyles.ResizeRedraw
                | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer
                , true);

            // Both click timestamps start at a fixed time far in the past, so the first mouse-down
            // and the first click are measured against a very large span and normally pass the
            // ClickSpeedSpan check.
            m_beforeCellClickTime = new DateTime(2000, 1, 1);           

            this.m_lastClickTime = new DateTime(2000, 1, 1);            
        }

        #endregion

        #region IDE代码

        /// <summary>
        /// Container that the timer is registered with in InitializeComponent.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Timer with a 50 ms interval that backs AsyncSetCurrentCell. Its tick handler stops it
        /// before doing anything else, so each Start gives one tick.
        /// </summary>
        private System.Windows.Forms.Timer timerSetCurrentCell;

        #region 组件设计器生成的代码

        /// <summary>
        /// Builds the timer and sets the row height and VirtualMode. With VirtualMode on, the grid
        /// raises CellValueNeeded for unbound cells, and OnCellValueNeeded uses that to fill
        /// display values through SetCellValue.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timerSetCurrentCell = new System.Windows.Forms.Timer( this.components );
            ( (System.ComponentModel.ISupportInitialize) ( this ) ).BeginInit();
            this.SuspendLayout();

            // 
            // timerSetCurrentCell
            // 
            this.timerSetCurrentCell.Interval = 50;
            this.timerSetCurrentCell.Tick += new System.EventHandler( this.timerSetCurrentCell_Tick );
            // 
            // dataGridViewEx1
            // 
            this.RowTemplate.Height = 23;
            this.VirtualMode = true;
            ( (System.ComponentModel.ISupportInitialize) ( this ) ).EndInit();
            this.ResumeLayout( false );
        }

        #endregion

        #endregion

        #region 属性

        /// <summary>
        /// 获取或设置列表查看模式
        /// </summary>
        public GridViewMode ViewMode
        {
            // In ListView mode, OnCellClick and OnCellMouseDown ignore clicks on cells whose Value
            // is null. Those are the empty slots of a partly filled last row built by
            // SetListViewSource.
            get
            {
                return m_viewMode;
            }
            set
            {
                m_viewMode = value;
            }
        }

        /// <summary>
        /// 获取或设置列表项模式参数
        /// </summary>
        [Browsable(false)]
        public GridListViewItemParameters ListViewItemParameters
        {
            get
            {
                return m_listViewItemParameters;
            }
            set
            {
                m_listViewItemParameters = value;
            }
        }

        /// <summary>
        /// 获取复合列标题
        /// </summary>
        public ArrayList CrossColumns
        {
            // Returns the live list, so callers add plain columns and nested
            // DataGridViewCrossColumn groups to it before CreateStyleColumns flattens them into
            // Columns. ClearColumns empties it.
            get
            {
                return m_crossColumns;
            }
        }

        /// <summary>
        /// 获取或设置列表项显示深度
        /// </summary>
        public int ColumnHeaderRowCount
        {
            get
            {
                return m_columnHeaderRowCount;
            }
            set
            {
                m_columnHeaderRowCount = value;
            }
        }

        /// <summary>
        /// 获取表格的行数
        /// 该属性考虑绑定源的情况
        /// </summary>
        public int RowCount
        {
            // Hides the base RowCount. With no DataSource it reports 0 even if unbound rows exist;
            // with a BindingSource it reports the source's item count instead of the grid's row
            // count. It is declared new, so code that holds the control as a plain DataGridView
            // still gets the base value.
            get
            {
                if ( DataSource == null )
                {
                    return 0;
                }
                if ( DataSource is BindingSource )
                {
                    return ( DataSource as BindingSource ).Count;
                }
                return base.RowCount;
            }
        }

        /// <summary>
        /// 获取或设置单元格偏移高度
        /// </summary>
        public int CellOffsetHeight { get; set; }

        /// <summary>
        /// 获取或设置是否绘制外部边框
        /// </summary>
        public bool IsDrawCellOutBorder
        {
            get
            {
                return m_isDrawCellOutBorder;
            }
            set
            {
                m_isDrawCellOutBorder = value;
            }
        }

        /// <summary>
        /// 获取或设置呈现文本的质量
        /// </summary>
        public TextRenderingHint TextQuality
        {
            get
            {
                return m_textQuality;
            }
            set
            {
                m_textQuality = value;
            }
        }

        /// <summary>
        /// 获取指定行底部的Y轴偏移量
        /// 未指定行时使用当前行
        /// </summary>
        public int GetRowOffsetY( int _rowIndex = -1 )
        {
            // With the default -1 and a current cell, the current row is measured; with -1 and no
            // current cell the loop below does not run and only the header height comes back.
            // Example: header 25 and rows 0 to 2 visible at 23 each; index 2 gives 25 + 69 = 94.
            if ( _rowIndex == -1 && CurrentCell != null )
            {
                _rowIndex = CurrentCell.RowIndex;
            }
            int _oy = ColumnHeadersHeight;
            // Counts from row 0, not from the first displayed row, so the result ignores
            // scrolling. Hidden rows add nothing, and ColumnHeadersHeight is added even when the
            // headers are hidden.
            for ( int i = 0; i <= _rowIndex; i++ )
            {
                if ( Rows[i].Visible )
                {
                    _oy += Rows[i].Height;
                }
            }
            return _oy;
        }

        /// <summary>
        /// 获取或设置最小高度
        /// </summary>
        public int MinRowHeight { get; set; }

        /// <summary>
        /// 获取或设置是否忽略选择单元格的背景色
        /// </summary>
        public bool IsIgnoreCurrentCellBackground { get; set; }

        /// <summary>
        /// 获取或设置节点判断时是否重置可见区域
        /// </summary>
        public bool IsRefreshVisibleRangeWhenEc
        {
            // EcRows calls ResetVisibleRange after expanding or collapsing only while this is
            // true. It starts as true.
            get
            {
                return m_isRefreshVisibleRangeWhenEc;
            }
            set
            {
                m_isRefreshVisibleRangeWhenEc = value;
            }
        }

        /// <summary>
        /// 获取或设置单元格边框宽度
        /// </summary>
        public int CellBorderWidth
        {
            get
            {
                return m_cellBorderWidth;
            }
            set
            {
                m_cellBorderWidth = value;
            }
        }

        /// <summary>
        /// 获取或设置单元格当前选择边框颜色
        /// </summary>
        public Color SelectedCellBorderColor
        {
            get
            {
                return m_selectedCellBorderColor;
            }
            set
            {
                m_selectedCellBorderColor = value;
            }
        }

        /// <summary>
        /// 获取或设置单元格当前选择边框宽度
        /// </summary>
        public int SelectedCellBorderWidth
        {
            get
            {
                return m_selectedCellBorderWidth;
            }
            set
            {
                m_selectedCellBorderWidth = value;
            }
        }

        /// <summary>
        /// 获取或设置是否修补装饰框
        /// 此修补声明仅应用装饰边框为0的状态，
        /// 主要解决底部1像素的BUG
        /// </summary>
        public bool IsRepairBorder { get; set; }

        /// <summary>
        /// 获取或设置是否开启修复底部1像素BUG时底部线条的颜色
        /// 当没有设置的时候将以背景色作为绘制颜色
        /// </summary>
        public Color RepairBottomLineColor
        {
            get
            {
                return m_repairLineColor;
            }
            set
            {
                m_repairLineColor = value;
            }
        }

        /// <summary>
        /// 获取或设置开启修复底部1像素BUG时的Y轴偏移量
        /// </summary>
        public int RepairBottomLineOffsetY
        {
            get
            {
                return m_repairBottomLineOffsetY;
            }
            set
            {
                m_repairBottomLineOffsetY = value;
            }
        }

        /// <summary>
        /// 获取或设置当前选择行高度是否可见
        /// 当前行的状态将改变显示区域的计算方式，
        /// 比如当前行的高度大于30并且该参数为True时
        /// 显示区域会重新计算，使当前选择行完整显示出来
        /// </summary>
        public bool CurrentRowOffsetHeightVisible
        {
            get
            {
                return m_currentRowOffsetHeightVisible;
            }
            // Turning the option on snapshots FirstVisibleRowIndex, so the parameterless
            // ResetVisibleRange can scroll back there after it is turned off. Turning it off
            // resets every row to its stored height through RestoreRowsNormalHeight.
            set
            {
                m_currentRowOffsetHeightVisible = value;
                if ( value )
                {
                    m_firstVisibleRowIndexBeforeCurrentOffsetVisible = FirstVisibleRowIndex;
                }
                else
                {
                    //恢复行的高度
                    RestoreRowsNormalHeight();
                }
                // Raised with null event args on every assignment, even when the value does not
                // change.
                if ( CurrentRowOffsetVisibleChanged != null )
                {
                    CurrentRowOffsetVisibleChanged( this, null );
                }
            }
        }

        /// <summary>
        /// 获取或设置当前选择行和列头行的高度差
        /// 当CurrentRowOffsetHeight大于当前行的高度时，
        /// 方能有效。
        /// 设置为0则是自动取正。
        /// </summary>
        public int CurrentRowOffsetHeight { get; set; }

        /// <summary>
        /// 获取可视区域第一行的索引
        /// </summary>
        public int FirstVisibleRowIndex
        {
            get
            {
                // FirstDisplayedCell is null when no cell is on screen, for example with no rows,
                // and -1 reports that case.
                if ( FirstDisplayedCell == null )
                {
                    return -1;
                }
                return FirstDisplayedCell.RowIndex;
            }
        }

        /// <summary>
        /// 获取可视区域最后一行的索引
        /// </summary>
        public int EndVisibleRowIndex
        {
            get
            {
                // Adds up the heights of visible rows from the first displayed row while they fit
                // in Height minus the header. Example: Height 200 and header 25 leave 175; with
                // 23-pixel rows, seven rows use 161 and an eighth would reach 184, so the result
                // is the first index plus 6.
                int _start = FirstVisibleRowIndex;
                if ( _start == -1 )
                {
                    return -1;
                }
                int result = -1;
                int _accountHeight = 0;
                int _offset = ColumnHeadersVisible ? ( ColumnHeadersHeight ) : 0;
                for ( int i = _start; i < Rows.Count; i++ )
                {
                    DataGridViewRow _row = Rows[i];
                    if ( _row.Visible )
                    {
                        // A row that fits only partly ends the scan and is not counted. If even
                        // the first row does not fit, the result stays -1.
                        if ( _accountHeight + _row.Height > Height - _offset )
                        {
                            break;
                        }
                        result = i;
                        _accountHeight += _row.Height;
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// 获取或设置数据源
        /// </summary>
        public new object DataSource
        {
            get
            {
                return base.DataSource;
            }
            // Resetting the last row and column indices lets the next OnCurrentCellChanged raise
            // CustomCurrentCellChanged and CustomCurrentRowChanged even when the new current cell
            // has the same indices as before the rebind.
            set
            {
                //并冲车状态行索引信息
                m_lastRowIndex = -1;
                m_lastColIndex = -1;
                //调用基础方法
                base.DataSource = value;
            }
        }

        private Image m_headerBackgroundImage;

        /// <summary>
        /// 获取或设置表头背景图片
        /// 此属性只作描述用，不做任何处理
        /// 具体功能请在绘制函数内自己实现
        /// </summary>
        public Image HeaderBackgroundImage
        {
            get
            {
                return m_headerBackgroundImage;
            }
            set
            {
                m_headerBackgroundImage = value;
            }
        }

        /// <summary>
        /// 获取或设置自定义单元格边框是否可见
        /// </summary>
        public bool CustomCellBorderVisible
        {
            get
            {
                return m_customCellBorderVisible;
            }
            set
            {
                m_customCellBorderVisible = value;
            }
        }

        /// <summary>
        /// 获取或设置单元格边框颜色
        /// </summary>
        public Color CellBorderColor
        {
            get
            {
                return m_borderColor;
            }
            set
            {
                m_borderColor = value;
            }
        }
        /// <summary>
        /// 单元格缩进偏移量
        /// </summary>
        public int CellBorderIndent { get; set; }
        /// <summary>
        /// 虚线图案
        /// </summary>
        public float[] CellBorderPattern
        {
            get
            {
                return m_cellBorderPattern;
            }
            set
            {
                m_cellBorderPattern = value;
            }
        }

        /// <summary>
        /// 获取禁用模式
        /// </summary>
        public CellDisableMode DisableMode
        {
            get
            {
                return m_disableMode;
            }
            set
            {
                m_disableMode = value;
            }
        }

        /// <summary>
        /// 获取或设置禁用字体
        /// </summary>
        public Font DisableFont
        {
            get
            {
                // Falls back to the grid's Font when no disable font was set.
                if ( m_disableFont != null )
                {
                    return m_disableFont;
                }
                return Font;
            }
            set
            {
                m_disableFont = value;
            }
        }

        /// <summary>
        /// 获取或设置禁用前景色
        /// </summary>
        public Color DisableForeColor
        {
            get
            {
                return m_disableForeColor;
            }
            set
            {
                m_disableForeColor = value;
            }
        }

        /// <summary>
        /// 获取或设置禁用背景色
        /// </summary>
        public Color DisableBackColor
        {
            get
            {
                return m_disableBackColor;
            }
            set
            {
                m_disableBackColor = value;
            }
        }

        /// <summary>
        /// 获取或设置禁用边框宽度
        /// </summary>
        public int DisableBorderWidth
        {
            get
            {
                return m_disableBorderWidth;
            }
            set
            {
                m_disableBorderWidth = value;
            }
        }

        /// <summary>
        /// 获取或设置无效图形比例
        /// </summary>
        public int DisableCircleScale
        {
            get
            {
                return m_disableCircleScale;
            }
            set
            {
                m_disableCircleScale = value;
            }
        }

        /// <summary>
        /// 获取或设置表头堵水平分割线的颜色
        /// </summary>
        public Color HeaderHorizontalBorderColor
        {
            get
            {
                return m_headerHorizontalBorderColor;
            }
            set
            {
                m_headerHorizontalBorderColor = value;
            }
        }

        /// <summary>
        /// 获取或设置表头单元格竖线的颜色
        /// </summary>
        public Color HeaderVerticalBorderColor
        {
            get
            {
                return m_headVerticalBorderColor;
            }
            set
            {
                m_headVerticalBorderColor = value;
            }
        }

        /// <summary>
        /// 获取或设置点击间隔时间
        /// 当这个时间里，无论多少次单击都将只触发一次单击事件
        /// 有效地解决了拉框期间产生的大量事件问题
        /// </summary>
        public int ClickSpeedSpan { get; set; }

        /// <summary>
        /// 获取或设置焦点不可视时是否处于选中状态
        /// </summary>
        public bool HideSelection
        {
            // When true, OnLostFocus sets CurrentCell to null, so no current cell remains after
            // focus leaves.
            get
            {
                return m_hideSelection;
            }
            set
            {
                m_hideSelection = value;
            }
        }



        private ImageList m_rowStateIconList;

        /// <summary>
        /// 获取或设置表头状态列表
        /// </summary>
        public ImageList RowStateIconList
        {
            get
            {
                return m_rowStateIconList;
            }
            set
            {
                m_rowStateIconList = value;
            }
        }

        private string m_rowStateIconFieldName;

        /// <summary>
        /// 获取或设置行状态栏字段名
        /// </summary>
        public string RowStateIconFieldName
        {
            get
            {
                return m_rowStateIconFieldName;
            }
            set
            {
                m_rowStateIconFieldName = value;
            }
        }

        /// <summary>
        /// 获取行状态栏X轴Offset位置
        /// </summary>
        public int RowStateIconOffsetX { get; set; }

        /// <summary>
        /// 获取行状态栏Y轴Offset位置
        /// </summary>
        public int RowStateIconOffsetY { get; set; }

        /// <summary>
        /// 获取或设置是否绘制cell之前的事件
        /// 当老手动绘制时，设置为True
        /// </summary>
        public bool IgnoreCustomDraw { get; set; }

        /// <summary>
        /// 获取或设置将末尾行小于其高度的行从绘制队列清除
        /// </summary>
        public bool IsIgnoreHalfRow { get; set; }

        /// <summary>
        /// 获取或设置是否忽略节点收缩功能
        /// </summary>
        public bool IsIgnoreEc { get; set; }

        /// <summary>
        /// 获取或设置主键字段名
        /// 改属性主要应用于Checked情况
        /// 以便于将checked状态记录在外部的状态表里
        /// 而不直接修改显示数据
        /// </summary>
        public string PrimaryKeyField { get; set; }

        /// <summary>
        /// 获取或设置选择状态的列名
        /// 通过它来处理自定义checked状态
        /// </summary>
        public string CheckColumnName { get; set; }

        /// <summary>
        /// 获取或设置是否追加自定义多行选择操作Shift、Control
        /// </summary>
        public bool IsApplyCustomMutilSelect { get; set; }

        /// <summary>
        /// 获取或设置树形结构参数
        /// </summary>
        [Browsable(false)]
        public ListTreeViewConfig TreeConfig
        {
            get
            {
                return m_treeConfig;
            }
            set
            {
                m_treeConfig = value;
            }
        }

        /// <summary>
        /// 属性：获取或设置是否禁用回车键
        /// </summary>
        public bool SuppressKeyPress { get; set; }

        private bool m_isResetingDataSource;

        /// <summary>
        /// 内部属性：重置绑定状态
        /// </summary>
        internal bool IsResetingDataSource
        {
            get
            {
                return m_isResetingDataSource;
            }
            // Setting false calls Refresh, so clearing the flag at the end of a paging or binding
            // step repaints once. While it is true, OnCellPainting skips the cells of the focused
            // row.
            set
            {
                m_isResetingDataSource = value;
                if ( !value )
                {
                    Refresh();
                }
            }
        }

        /// <summary>
        /// 属性：获取或设置暂停标记
        /// </summary>
        public bool IsSuspending { get; set; }

        /// <summary>
        /// Written by SuspendBinding. ResetVisibleRange subtracts it from m_suspendRowIndex to keep
        /// the cursor at the same distance from the top of the page, and IsHide treats rows above
        /// it as hidden while IsSuspending is set.
        /// </summary>
        private int m_suspendFirstVisibleIndex;

        /// <summary>
        /// 属性：获取或设置暂停时的First Visible值
        /// </summary>
        public int SuspendFirstVisibleIndex
        {
            get
            {
                return m_suspendFirstVisibleIndex;
            }
            set
            {
                m_suspendFirstVisibleIndex = value;
            }
        }

        /// <summary>
        /// 内部属性：获取或设置处理中状态
        /// </summary>
        internal bool IsProcessing { get; set; }

        /// <summary>
        /// Row of CurrentCell when SuspendBinding ran, or -1 if there was none. ResumeBinding
        /// returns the cursor there, clamped to the last row, and ResetVisibleRange moves the
        /// cursor to the last visible row when it points past the rows.
        /// </summary>
        private int m_suspendRowIndex;

        /// <summary>
        /// Column of CurrentCell when SuspendBinding ran, or -1 if there was none.
        /// </summary>
        private int m_suspendColIndex;

        /// <summary>
        /// 获取或设置鼠标改变时是否改变为手型
        /// </summary>
        public bool IsChangeCursorWhenMouseMove
        {
            // When false, OnCellMouseMove leaves the cursor alone, but OnCellMouseLeave still
            // resets it to the default.
            get
            {
                return m_isChangeCursorWhenMouseMove;
            }
            set
            {
                m_isChangeCursorWhenMouseMove = value;
            }
        }

        /// <summary>
        /// 获取或设置鼠标点击时是否将焦点赋值给表格当前坐标
        /// </summary>
        public bool IsSetFocusWhenClick
        {
            // When true, OnCellMouseDown calls Focus before the base handling, so clicking a cell
            // also moves keyboard focus to the grid.
            get
            {
                return m_isSetFocusWhenClick;
            }
            set
            {
                m_isSetFocusWhenClick = value;
            }
        }

        #endregion

        #region 事件

        /// <summary>
        /// 从数据源请求数据通知事件：
        /// 在处理虚拟数据表格属性（VirtualMode = true;）时触发，
        /// 使表格可以自定义包括单元类型、值、样式等信息。
        /// </summary>
        public new DataGridViewCellValueEventHandler AfterCellValueNeeded;
        /// <summary>
        /// 通知将显示“编辑”控件的事件
        /// </summary>
        public DataGridViewCellEventHandler BeforeShowCellEditControl;
        /// <summary>
        /// 通知已显示“编辑”控件的事件
        /// </summary>
        public DataGridViewCellEventHandler AfterShowCellEditControl;
        /// <summary>
        /// 过滤窗口筛选过滤事件
        /// </summary>
        public AfterFilterConfirmHandler AfterFilterConfirm;
        /// <summary>
        /// 获取整行数据源事件
        /// </summary>
        public GetCellItemContentHandler GetCellItemContentHandler;
        /// <summary>
        /// 获取数据表格自定义布局默认显示值
        /// </summary>
        public GetDefaultCellContentHandler GetDefaultCellContentHandler;
        /// <summary>
        /// 单元格中自定义按钮点击事件
        /// </summary>
        public CellButtonClickHandler BeforeButtonClick;
        /// <summary>
        /// 单元格中自定义按钮点击事件
        /// </summary>
        public CellButtonClickHandler AfterButtonClick;
        /// <summary>
        /// 表格单元格键盘按下事件
        /// </summary>
        public KeyEventHandler PressKeyDown;
        /// <summary>
        /// 表格单元格键盘按下事件（放在OnKeyDown次级方法最前面一瞬间）
        /// </summary>
        public KeyEventHandler CustomKeyDown;
        /// <summary>
        /// 鼠标单击后触发的自定义事件
        /// </summary>
        public new DataGridViewCellEventHandler AfterCellClick;
        /// <summary>
        /// 鼠标按下事件
        /// </summary>
        public CustomDataGridViewCellMouseEventHandler AfterCellMouseDownClick;

        /// <summary>
        /// 节点收缩触发事件
        /// </summary>
        public EventHandler AfterEc;
        /// <summary>
        /// 焦点更改事件
        /// </summary> 
        public EventHandler CustomCurrentCellChanged;
        /// <summary>
        /// 当前行更改事件
        /// </summary>
        public EventHandler CustomCurrentRowChanged;
        /// <summary>
        /// 自定义单元格边框颜色指示事件
        /// </summary>
        public GetCellBorderColorHandler GetCellBorderColorHandler;

        /// <summary>
        /// 当前行高度偏移量变更事件
        /// </summary>
        public EventHandler CurrentRowOffsetVisibleChanged;
        /// <summary>
        /// 单元格中绘制自定义数字文本框之前发生的事件
        /// </summary>
        public BeforeDrawDefaultNumericSpinnerHandler BeforeDrawDefaultNumericSpinner;

        #endregion

        #region 内部变量定义

        /// <summary>
        /// Target row and column stored by AsyncSetCurrentCell for the timer tick. A second call
        /// before the tick overwrites them, so only the last target is used.
        /// </summary>
        private int m_currix;
        private int m_curcix;
        /// <summary>
        /// CurrencyManager of the BindingSource that SetBindSource last created. StartBinding
        /// resumes it when it is set, and StopBinding sets it to null.
        /// </summary>
        private CurrencyManager m_bindManager;
        /// <summary>
        /// Backs IsSetFocusWhenClick; on by default.
        /// </summary>
        private bool m_isSetFocusWhenClick = true;
        private bool m_isChangeCursorWhenMouseMove = true;
        /// <summary>
        /// Row and column of the last current cell that OnCurrentCellChanged handled. Comparing
        /// against them means the custom change events fire only on a real move. They are set to -1
        /// on rebinding and by RestLastCell once CurrentCell is null.
        /// </summary>
        private int m_lastRowIndex = -1;
        private int m_lastColIndex = -1;
        /// <summary>
        /// Hot area under the last mouse-down. OnCellClick reads it and clears it, and skips the
        /// tree toggle when the click began on a hot area such as a button inside the cell.
        /// </summary>
        private HotArea m_mouseDownArea;
        /// <summary>
        /// First visible row captured when CurrentRowOffsetHeightVisible was turned on. The
        /// parameterless ResetVisibleRange scrolls back to it while the option is off, as long as
        /// it is a valid row index.
        /// </summary>
        private int m_firstVisibleRowIndexBeforeCurrentOffsetVisible;

        #endregion

        #region 临时测试属性和方法

        [DllImport( "user32.dll" )]
        static extern IntPtr GetWindowDC( IntPtr hWnd );
        [DllImport( "user32.dll" )]
        static extern int ReleaseDC( IntPtr hWnd, IntPtr hDC );

        #endregion

        #region 事件处理

        /// <summary>
        /// Tick for AsyncSetCurrentCell. It only marks the stored cell as Selected and does not
        /// move CurrentCell.
        /// </summary>
        private void timerSetCurrentCell_Tick( object sender, EventArgs e )
        {
            // Stopping first makes the timer fire once per AsyncSetCurrentCell call.
            timerSetCurrentCell.Stop();
            try
            {
                // An index that no longer exists, because rows were removed or the column count
                // changed before the tick, throws here and the empty catch drops it, so nothing is
                // selected.
                Rows[ m_currix ].Cells[ m_curcix ].Selected = true;
            }
            catch
            {
            }
        }

        #endregion

        #region 事件回调处理

        /// <summary>
        /// 弹出窗口窗口状态转变
        /// </summary>
        /// <param name="sender">参数</param>
        /// <param name="e">参数</param>
        private void filterDialog_visibleChanged( object sender, EventArgs e )
        {
            // Expects sender to be a form whose Tag is the filtered column, as ShowFilterForm sets
            // it. While the dialog is shown, the header takes the filter config's colors; when it
            // hides, both colors go back to Empty, so the header inherits the default header style
            // again.
            Form _dialog = sender as Form;
            DataGridViewColumn _column = _dialog.Tag as DataGridViewColumn;
            DataGridViewColumnHeaderCell _headerCell = _column.HeaderCell;
            ColumnFilterConfig _config = DataGridViewColumnExtension.GetFilter( _column );
            //当弹出窗口关闭时，重置表头颜色
            if ( !_dialog.Visible )
            {
                _headerCell.Style.ForeColor = Color.Empty;
                _headerCell.Style.BackColor = Color.Empty;
                return;
            }
            // Colors come from the column's filter config through
            // DataGridViewColumnExtension.GetFilter.
            _headerCell.Style.ForeColor = _config.ForeColor;
            _headerCell.Style.BackColor = _config.BackColor;
        }

        /// <summary>
        /// 过滤器确认事件
        /// </summary>
        /// <param name="sender">参数</param>
        /// <param name="e">参数</param>
        private void filterDialog_confirm( object sender, EventArgs e )
        {
            // ShowFilterForm assigns this to the form's AfterConfirm. It passes the column from
            // the form's Tag and the form's ReturnObject to AfterFilterConfirm, and does nothing
            // when no handler is set.
            if ( AfterFilterConfirm != null )
            {
                FrmColumnFilter _dialog = sender as FrmColumnFilter;
                DataGridViewColumn _column = _dialog.Tag as DataGridViewColumn;
                object _value = _dialog.ReturnObject;
                AfterFilterConfirm( _column, _value );
            }
        }

        #endregion

        #region 生成方法

        /// <summary>
        /// 创建知道整体列
        /// use:1.将组合列全部复制到DataGridViewEx的Columns属性中去
        /// 2.对特定的DataGridView引用清空组合列列表CorssColumns
        /// 3.这样其他不支持subitem格式的组件不会报错
        /// 完整代码：
        /// dataGridViewEx1.CreateStyleColumns();
        /// dataGridViewEx1.CrossColumns.Clear();
        /// </summary>
        public void CreateStyleColumns()
        {
            // Replaces all grid columns with the entries of CrossColumns in order. Cross columns
            // are expanded depth-first by CreateStyleColumn, so a group holding A and a subgroup
            // with B and C ends up as A, B, C.
            Columns.Clear();
            SuspendLayout();
            // Plain columns are added as they are; only DataGridViewCrossColumn entries are
            // expanded.
            foreach ( DataGridViewColumn _column in CrossColumns )
            {
                if ( _column is DataGridViewCrossColumn )
                {
                    CreateStyleColumn( _column as DataGridViewCrossColumn );
                    continue;
                }
                Columns.Add( _column );
            }
            ResumeLayout();
        }

        /// <summary>
        /// 根据指定行序列号，自定义设置行样式
        /// </summary>
        /// <param name="_rowIndex">行序号</param>
        /// <param name="_foreColor">前景色</param>
        /// <param name="_backColor">背景色</param>
        public void SetRowColor( int _rowIndex, Color _foreColor, Color _backColor )
        {
            // The bound uses this class's RowCount, so with no DataSource every call returns here,
            // and with a BindingSource the index is checked against the source's item count.
            if ( _rowIndex > RowCount - 1 )
            {
                return;
            }
            DataGridViewRow _row = Rows[ _rowIndex ];
            // Selection colors are set equal to the normal colors, so selecting the row does not
            // change how it looks.
            foreach ( DataGridViewCell _cell in _row.Cells )
            {
                _cell.Style.ForeColor = _foreColor;
                _cell.Style.BackColor = _backColor;
                _cell.Style.SelectionForeColor = _foreColor;
                _cell.Style.SelectionBackColor = _backColor;
            }
        }

        /// <summary>
        /// 设置绑定数据源
        /// </summary>
        /// <param name="_source">数据源</param>
        public void SetBindSource( object _source )
        {
            // Binds without copying, so grid edits go straight into the caller's object.
            SetBindSource( _source, false );
        }

        /// <summary>
        /// 设置列表框基于绑定方式的数据源
        /// 如果需要修改绑定数据源，请先输出
        /// SuspendBinding();                
        /// 然后在连接新的数据源
        /// 最后再恢复绑定
        /// ResumeBinding();
        /// 在SuspendBinding到ResumeBinding期间不要掉用Refresh等可能引起刷新和绑定动作的代码
        /// </summary>
        /// <param name="_source">泛型列表数据源</param>
        /// <param name="_isCopy">是否赋值作为新源</param>
        public void SetBindSource( object _source, bool _isCopy )
        {
            // Wraps the source in a new BindingSource on each call and keeps its CurrencyManager
            // for StartBinding. Any exception, including one from Serial.Copy, is swallowed; if it
            // happens before the DataSource assignment, the previous binding stays in place.
            try
            {
                //并冲车状态行索引信息
                m_lastRowIndex = -1;
                m_lastColIndex = -1;
                // With _isCopy, the grid binds whatever Serial.Copy returns instead of the
                // caller's object, so later edits do not reach the caller's instance through the
                // grid.
                if ( _isCopy )
                {
                    _source = Serial.Copy( _source );
                }
                BindingSource _bindSource = new BindingSource();
                _bindSource.DataSource = _source;
                DataSource = _bindSource;
                //记录绑定对象
                m_bindManager = _bindSource.CurrencyManager;
            }
            catch
            {
            }
        }

        /// <summary>
        /// 设置表格泛型绑定源
        /// </summary>
        /// <typeparam name="T">泛型项</typeparam>
        /// <param name="_source">表格强类型泛型数据源</param>
        public void SetBindSource<T>( List<T> _source ) where T : class
        {
            SetBindSource<T>( _source, false );
        }

        /// <summary>
        /// 设置表格泛型绑定源
        /// </summary>
        /// <typeparam name="T">泛型项</typeparam>
        /// <param name="_source">表格强类型泛型数据源</param>
        /// <param name="_isCopy">是否赋值源码作为新源进行绑定</param>
        public void SetBindSource<T>( List<T> _source, bool _isCopy ) where T : class
        {
            // Same flow as the object overload, except that in tree mode the grid binds the view
            // built from the list instead of the list itself.
            try
            {
                //并冲车状态行索引信息
                m_lastRowIndex = -1;
                m_lastColIndex = -1;
                if ( _isCopy )
                {
                    // The cast yields null when the copy is not a List of T, and the rest of the
                    // method then binds that null.
                    _source = Serial.Copy( _source ) as List<T>;
                }
                object _boundSource = null;
                // With a valid tree config, the BindingSource holds the result of
                // ListTreeViewTool.GetView for the list and TreeConfig, which EcRows later edits
                // by inserting and removing child items.
                if ( ValidateTreeConfig() )
                {
                    _boundSource = ListTreeViewTool.GetView( _source, TreeConfig );
                }
                else
                {
                    _boundSource = _source;
                }
                BindingSource _bindSource = new BindingSource();
                _bindSource.DataSource = _boundSource;
                DataSource = _bindSource;
                //记录绑定对象
                m_bindManager = _bindSource.CurrencyManager;
            }
            catch
            {
            }
        }

        #region Binding and Data Refresh or Modify Method

        /// <summary>
        /// 强制重置数据
        /// </summary>
        /// <param name="_dataSource">数据源</param>
        /// <param name="_isClearCurrentCell">是否清空当前单元格</param>
        public void ResetBindingSource( object _dataSource, bool _isClearCurrentCell = true )
        {
            // Needs DataSource to already be a BindingSource; it swaps that source's list instead
            // of creating a new BindingSource, so m_bindManager and any other bindings to it stay
            // attached.
            var _bindSource = DataSource as BindingSource;
            _bindSource.SuspendBinding();
            _bindSource.DataSource = _dataSource;
            _bindSource.ResumeBinding();
            // ResetBindings(false) reports a list change without a schema change, and
            // RefreshBinding then resets each item so every row re-reads its values.
            _bindSource.ResetBindings( false );
            RefreshBinding();
            if ( _isClearCurrentCell )
            {
                CurrentCell = null;
            }
        }

        /// <summary>
        /// 清空绑定
        /// </summary>
        public void ClearBinding()
        {
            // Removes the grid rows first and then detaches DataSource; the DataSource setter also
            // clears the last current-cell indices.
            Rows.Clear();
            DataSource = null;
        }

        /// <summary>
        /// 刷新绑定
        /// </summary>
        public void RefreshBinding()
        {
            // Needs DataSource to be a BindingSource. ResetItem on each index makes the grid
            // re-read every row's values without rebinding; the cost grows with the item count.
            var _bindSource = DataSource as BindingSource;
            var _count = _bindSource.Count;
            for ( int i = 0; i < _count; i++ )
            {
                _bindSource.ResetItem( i );
            }
        }

        /// <summary>
        /// 按照特定的数据源刷新绑定
        /// </summary>
        /// <typeparam name="T">数据存储对象</typeparam>
        /// <param name="_dataSource">数据源</param>
        public void RefreshBinding<T>( List<T> _dataSource ) where T : class
        {
            //清理绑定源和Grid数量不一致的记录行
            for ( int i = 0; i < Rows.Count; i++ )
            {
                // Each grid row is kept only if its bound item is the same reference as an item of
                // _dataSource; equal but distinct objects do not match. This costs rows times list
                // items comparisons.
                object _boundItem = Rows[ i ].DataBoundItem;
                bool _isExist = false;
                foreach ( T _item in _dataSource )
                {
                    if ( (object) _boundItem == (object) _item )
                    {
                        _isExist = true;
                        break;
                    }
                }
                if ( !_isExist )
                {
                    Rows.RemoveAt( i );
                    // Stepping back after RemoveAt makes the row that shifted into index i get
                    // checked too. Example: rows A, B, C with A and B missing from the list
                    // removes A at 0, then B at 0, and keeps C.
                    i--;
                }
            }
            // After the grid rows are pruned, each item of the BindingSource is reset so the
            // remaining rows repaint with current values.
            var _bindSource = DataSource as BindingSource;
            var _count = _bindSource.Count;
            for ( int i = 0; i < _count; i++ )
            {
                _bindSource.ResetItem( i );
            }
        }

        /// <summary>
        /// 停止源指定的绑定
        /// 注意偶调用该方法绑定源实际将被丢弃
        /// 比如如果此前数据源有一定数目的记录
        /// 停止绑定之后列表框中数据将清空
        /// 之后，再连接新的数据源时，必须先调用BeginEdit方法，
        /// 否则可能导致未定义的结果。
        /// </summary>
        public void StopBinding()
        {
            // m_bindManager is cleared first, even when there is no DataSource, so a later
            // StartBinding has nothing to resume.
            m_bindManager = null;
            if ( DataSource == null )
            {
                return;
            }
            // Looks up the CurrencyManager that the BindingContext holds for the DataSource object
            // and suspends it.
            CurrencyManager _currency =
                (CurrencyManager) BindingContext[ DataSource ];
            if ( _currency != null )
            {
                _currency.SuspendBinding();
            }
        }

        /// <summary>
        /// 恢复已记录的绑定对象
        /// </summary>
        public void StartBinding()
        {
            if ( m_bindManager != null )
            {
                m_bindManager.ResumeBinding();
            }
        }

        /// <summary>
        /// 暂停绑定
        /// 请保证启用IsResetingDataSource属性
        /// </summary>
        public void SuspendBinding()
        {
            // IsSuspending must be set before CurrentCell is cleared below: OnCurrentCellChanged
            // returns early while it is set, so clearing the cell raises neither the base event
            // nor the custom ones.
            IsSuspending = true;
            IsResetingDataSource = true;
            // The first visible row and the current position are recorded before CurrentCell is
            // cleared, because ResumeBinding, ResetVisibleRange and IsHide read them afterwards.
            if ( CurrentCell != null )
            {
                m_suspendFirstVisibleIndex = GetFirstVisibleRowIndex();
                m_suspendRowIndex = CurrentCell.RowIndex;
                m_suspendColIndex = CurrentCell.ColumnIndex;
            }
            else
            {
                m_suspendRowIndex = -1;
                m_suspendColIndex = -1;
            }
            // Clearing the current cell keeps it off rows that may disappear while the data is
            // swapped.
            CurrentCell = null;
            // A DataSource that is not a BindingSource only gets the flags and the recorded
            // position; nothing is suspended on the data side.
            var bindingSource = DataSource as BindingSource;
            if ( bindingSource != null )
            {
                bindingSource.SuspendBinding();
            }
        }

        /// <summary>
        /// 开启绑定
        /// 请保证启用IsResetingDataSource属性
        /// </summary>
        /// <param name="_isResetCurrentRow">是否重置当前行</param>
        public void ResumeBinding( bool _isResetCurrentRow = true )
        {
            // With the default true, the BindingSource resumes and the cursor returns to the
            // recorded row in column 0. With false, the BindingSource stays suspended, CurrentCell
            // is left as it is, and only the flags are cleared before the repaint.
            if ( _isResetCurrentRow )
            {
                BindingSource _bindingSource = ( DataSource as BindingSource );
                if ( _bindingSource != null )
                {
                    _bindingSource.ResumeBinding();
                }
                if ( Rows.Count > 0 )
                {
                    // Clamps the recorded row to the last row. Example: recorded 9 with 5 rows
                    // gives 4. A recorded -1 fails the range check, so the current cell stays
                    // null.
                    int _suspendIndex = m_suspendRowIndex >= Rows.Count ? Rows.Count - 1 : m_suspendRowIndex;
                    if ( _suspendIndex >= 0 && _suspendIndex < Rows.Count )
                    {
                        CurrentCell = Rows[ _suspendIndex ].Cells[ 0 ];
                    }
                }
                else
                {
                    CurrentCell = null;
                }
            }
            // The cursor is restored while IsSuspending is still true, so the custom change events
            // are not raised for the restore. Clearing IsResetingDataSource repaints once, and the
            // Refresh below repaints again.
            IsResetingDataSource = false;
            IsSuspending = false;
            Refresh();
        }

        /// <summary>
        /// 删除指定的数据行
        /// </summary>
        /// <param name="_rowIndex">行索引</param>
        /// <param name="_dataSource">数据源</param>
        /// <param name="_isCancelCurrentCell">是否取消当前视图高亮选择单元格</param>
        public void RomoveBindingRow( int _rowIndex, object _dataSource, bool _isCancelCurrentCell = true )
        {
            // SuspendBinding already clears CurrentCell and records the position. The bound item
            // is read before the grid row is removed, then passed by name to the data source's
            // Remove method, and ResumeBinding restores the cursor at the recorded row, clamped.
            SuspendBinding();
            if ( _isCancelCurrentCell )
            {
                CurrentCell = null;
            }
            // DataBoundItem has to be read before RemoveAt, because afterwards index _rowIndex
            // belongs to the next row.
            var item = Rows[ _rowIndex ].DataBoundItem;
            Rows.RemoveAt( _rowIndex );
            // Calls the method named Remove on the given data source with the removed item through
            // the Call extension.
            _dataSource.Call( "Remove", item );
            ResumeBinding();
        }
        #endregion

        #region ListView model implement method

        /// <summary>
        /// 设置ListView模拟模式下的列表框数据源
        /// </summary>
        /// <typeparam name="T">TP</typeparam>
        /// <param name="_list">列表</param>
        /// <param name="_columnCount">列数目</param>
        public void SetListViewSource<T>( List<T> _list, int _columnCount )
        {
            //并冲车状态行索引信息
            m_lastRowIndex = -1;
            // Packs a flat list into rows of _columnCount items: item i goes to row i /
            // _columnCount under property C plus i % _columnCount, so grid columns bound to C0, C1
            // and so on each show one item.
            m_lastColIndex = -1;
            // A count of zero or less returns after the index reset and leaves DataSource
            // unchanged.
            if ( _columnCount <= 0 )
            {
                return;
            }
            List<GridListViewItemData> _holders = new List<GridListViewItemData>();
            GridListViewItemData _item = null;
            for ( int i = 0; i < _list.Count; i++ )
            {
                if ( i == 0 || i % _columnCount == 0 )
                {
                    _item = new GridListViewItemData();
                    _holders.Add( _item );
                }
                // Example: 7 items and 3 columns give three rows, C0 to C2, C0 to C2, then C0
                // only. The last row's other slots stay null, which the ListView click checks rely
                // on.
                int _index = i % _columnCount;
                _item.SetProperty( "C" + _index, _list[ i ] );
            }
            // Assigning the list directly means no BindingSource is involved, so the
            // BindingSource-only helpers do not apply to this mode.
            DataSource = _holders;
        }

        #endregion

        #region Data interaction Method

        /// <summary>
        /// 重置数据源
        /// </summary>
        public void ResetDataSource()
        {
            // Setting null and then the same object forces the grid to rebuild rows and columns
            // from the source; the setter also clears the last current-cell indices.
            var o = DataSource;
            DataSource = null;
            DataSource = o;
        }

        /// <summary>
        /// 清理所有数据
        /// </summary>
        public void ClearData()
        {
            // Detaches the source, clears its data according to its type, and rebinds the same
            // object. The type checks go from most to least specific, and a source of any other
            // type is only rebound.
            var o = DataSource;
            DataSource = null;
            // A DataView clears the whole underlying table, including rows its filter currently
            // hides.
            if ( o is BindingSource )
            {
                ( o as BindingSource ).Clear();
            }
            else if ( o is DataTable )
            {
                ( o as DataTable ).Rows.Clear();
            }
            else if ( o is DataView )
            {
                ( o as DataView ).Table.Rows.Clear();
            }
            else if ( o is IList )
            {
                // A plain list is cleared in place; ConvertObjectToList would clear only a copy.
                ( o as IList ).Clear();
            }
            // Rebinding the same, now empty, object leaves the grid with no rows while keeping the
            // source instance for later additions.
            DataSource = o;
        }

        /// <summary>
        /// 设置空数据源
        /// </summary>
        public void SetEmptyDataSource()
        {
            // Detaching before Rows.Clear means the rows are cleared on an unbound grid.
            DataSource = null;
            Rows.Clear();
        }

        /// <summary>
        /// 清理所有列头和行数据
        /// </summary>
        public void ClearColumns()
        {
            // Exceptions are swallowed; if Columns.Clear throws, CrossColumns is not cleared
            // either.
            try
            {
                Columns.Clear();
                CrossColumns.Clear();
            }
            catch
            {
            }
        }

        /// <summary>
        /// 将表格中指定位置的数值改为空
        /// </summary>
        /// <param name="_rowIndex">行索引</param>
        /// <param name="_colIndex">列索引</param>
        public void ClearCellZero( int _rowIndex, int _colIndex )
        {
            // Writes an empty string into the cell when a numeric value equals zero. Negative
            // indices return without a change.
            if ( _rowIndex < 0 || _colIndex < 0 )
            {
                return;
            }
            var _grid = this;
            var _column = _grid.Columns[ _colIndex ];
            var _cell = _grid.Rows[ _rowIndex ].Cells[ _colIndex ];
            // The lower-cased type name matches int16, int32 and int64 by their first three
            // letters, and decimal exactly; unsigned and floating types are left alone.
            var _type = _column.ValueType.Name.ToLower();
            if ( _type.Substring( 0, 3 ) == "int" || _type == "decimal" )
            {
                // decimal.Parse reads the value's text under the current culture. Example: a
                // stored 0 becomes an empty cell, while 5 stays.
                if ( _cell.Value != null && decimal.Parse( _cell.Value.ToString() ) == 0 )
                {
                    _cell.Value = "";
                }
            }
        }

        /// <summary>
        /// 将表格中指定位置的数值改为空
        /// </summary>
        /// <param name="e">单元格发生格式化变更时事件</param>
        public void ClearCellZero( DataGridViewCellFormattingEventArgs e )
        {
            // Formatting version: only e.Value, the displayed text, becomes empty, and the stored
            // zero is left in place.
            int _rowIndex = e.RowIndex;
            int _colIndex = e.ColumnIndex;
            if ( _rowIndex < 0 || _colIndex < 0 )
            {
                return;
            }
            var _grid = this;
            var _column = _grid.Columns[ _colIndex ];
            var _cell = _grid.Rows[ _rowIndex ].Cells[ _colIndex ];
            var _type = _column.ValueType.Name.ToLower();
            if ( _type.Substring( 0, 3 ) == "int" || _type == "decimal" )
            {
                // Empty text is skipped here before parsing, so a cell that already shows nothing
                // is not parsed.
                if ( _cell.Value != null && _cell.Value.ToString() != "" && decimal.Parse( _cell.Value.ToString() ) == 0 )
                {
                    e.Value = "";
                }
            }
        }

        /// <summary>
        /// 清理选择状态
        /// 将所有选择状态的列复置为禁用状态（此方法只清理当前页中的记录）
        /// </summary>
        public void ClearChecked()
        {
            // IsExistCheckRows counts only enabled rows by default, so when every checked row is
            // disabled this returns early and nothing is cleared.
            if ( !IsExistCheckRows() )
            {
                return;
            }
            // CheckColumnName is also used as the data field or property name below, so it has to
            // match the bound member.
            var _columnName = CheckColumnName;
            var _checkBoxColumn = Columns[ _columnName ] as DataGridViewCheckBoxColumn;
            // Goes over the grid's rows, hidden ones included, but only those currently in the
            // grid.
            for ( int i = 0; i < Rows.Count; i++ )
            {
                var _tr = Rows[ i ];
                var _data = _tr.DataBoundItem;
                //设置单元格未选中（开放对DataView和DataTable兼容）
                if ( _data is DataRow )
                {
                    ( _data as DataRow )[ _columnName ] = _checkBoxColumn.FalseValue;
                }
                else if ( _data is DataRowView )
                {
                    ( _data as DataRowView )[ _columnName ] = _checkBoxColumn.FalseValue;
                }
                else
                {
                    // Bound objects that are neither a DataRow nor a DataRowView get the value
                    // through the SetProperty extension. A DataTable source supplies DataRowView
                    // items, which the branch above handles.
                    _data.SetProperty( _columnName, _checkBoxColumn.FalseValue );
                }
            }
            Refresh();
        }

        /// <summary>
        /// 全选（此方法只操作当前页中的记录）
        /// </summary>
        public void CheckedAll()
        {
            // Unlike ClearChecked there is no column check, so CheckColumnName must name a
            // check-box column. Every row gets TrueValue, disabled rows included, because
            // GetRowEnable is not consulted.
            var _columnName = CheckColumnName;
            var _checkBoxColumn = Columns[ _columnName ] as DataGridViewCheckBoxColumn;
            for ( int i = 0; i < Rows.Count; i++ )
            {
                var _tr = Rows[ i ];
                var _data = _tr.DataBoundItem;
                if ( _data is DataRow )
                {
                    ( _data as DataRow )[ _columnName ] = _checkBoxColumn.TrueValue;
                }
                else if ( _data is DataRowView )
                {
                    ( _data as DataRowView )[ _columnName ] = _checkBoxColumn.TrueValue;
                }
                else
                {
                    // Plain objects are written through SetProperty under the column name, not the
                    // column's DataPropertyName.
                    _data.SetProperty( _columnName, _checkBoxColumn.TrueValue );
                }
            }
            Refresh();
        }

        #region Pages up or down operate method

        /// <summary>
        /// 向上翻动一页
        /// </summary>
        public void SkipUp( int _viewHeight )
        {
            // Paging by visibility. If the current row is below the first visible row, the cursor
            // moves up one row; if it sits on the first visible row, the page is rebuilt to start
            // one row earlier.
            if ( Rows.Count == 0 || CurrentRow == null )
            {
                return;
            }
            // A negative first index means no visible row was found, and the method then changes
            // nothing.
            int _firstIndex = CellDrawTool.GetFirstVisibleRowIndex( this );
            //存在空白行的时候，禁用当前状态逻辑
            if ( _firstIndex < 0 )
            {
                return;
            }
            if ( CurrentRow.Index == 0 )
            {
                return;
            }
            // Inside the page, the row above is made visible and becomes current; no other row
            // changes.
            if ( CurrentRow.Index > _firstIndex )
            {
                Rows[ CurrentRow.Index - 1 ].Visible = true;
                CurrentCell = Rows[ CurrentRow.Index - 1 ].Cells[ 0 ];
                return;
            }
            // While IsResetingDataSource is set, the focused row's cells are not painted during
            // the rebuild; clearing it later repaints.
            IsResetingDataSource = true;
            CurrentCell = null;
            int _offsetHeight = 0;
            // Walks from the new top row to the end, showing rows while the running height fits
            // the view. Rows above the new top keep their current visibility.
            for ( int i = _firstIndex - 1; i < Rows.Count; i++ )
            {
                DataGridViewRow _tr = Rows[ i ];
                // The budget is view height minus header plus 2, so a row that overshoots by up to
                // 2 pixels still counts as fitting. Example: 200 minus 25 plus 2 gives 177; with
                // 23-pixel rows seven rows fit (161) and the eighth (184) is hidden.
                if ( _offsetHeight + _tr.Height <= _viewHeight - ColumnHeadersHeight + 2 )
                {
                    _tr.Visible = true;
                }
                else
                {
                    _tr.Visible = false;
                }
                // The height keeps growing after a hidden row, so once one row overflows every
                // later row is hidden too.
                _offsetHeight += _tr.Height;
            }
            // The new top row is forced visible before it becomes current, because a cell in a
            // hidden row cannot be the current cell.
            Rows[ _firstIndex - 1 ].Visible = true;
            CurrentCell = Rows[ _firstIndex - 1 ].Cells[ 0 ];
            IsResetingDataSource = false;
            Refresh();
        }

        /// <summary>
        /// 向下翻动一页
        /// </summary>
        public void SkipDown( int _viewHeight )
        {
            // Mirror of SkipUp. Inside the page the cursor moves down one row; at the last visible
            // row the page is rebuilt to end one row later.
            if ( Rows.Count == 0 )
            {
                return;
            }
            // A last index of -1 means no row is visible, and reaching the final row ends the
            // method.
            int _lastIndex = CellDrawTool.GetLastVisibleRowIndex( this );
            if ( _lastIndex == -1 || CurrentRow.Index == Rows.Count - 1 )
            {
                return;
            }
            // Inside the page, the next row is made visible and becomes current.
            if ( CurrentRow.Index < _lastIndex )
            {
                Rows[ CurrentRow.Index + 1 ].Visible = true;
                CurrentCell = Rows[ CurrentRow.Index + 1 ].Cells[ 0 ];
                return;
            }
            // The flag suppresses focused-row painting during the rebuild and repaints when
            // cleared.
            IsResetingDataSource = true;
            CurrentCell = null;
            int _accountHeight = 0;
            // Walks backward from the new bottom row toward row 0, showing rows while the running
            // height fits the same 2-pixel-tolerant budget, so the new row sits at the bottom of
            // the page. Rows below it keep their state.
            for ( int i = _lastIndex + 1; i >= 0; i-- )
            {
                DataGridViewRow _row = Rows[ i ];
                if ( _accountHeight + _row.Height <= _viewHeight - ColumnHeadersHeight + 2 )
                {
                    _row.Visible = true;
                }
                else
                {
                    _row.Visible = false;
                }
                _accountHeight += _row.Height;
            }
            // Forced visible before it becomes current, for the same reason as in SkipUp.
            Rows[ _lastIndex + 1 ].Visible = true;
            CurrentCell = Rows[ _lastIndex + 1 ].Cells[ 0 ];
            IsResetingDataSource = false;
            Refresh();
        }

        /// <summary>
        /// 上翻页
        /// </summary>
        public void PageUp( int _viewHeight )
        {
            // Pages backward by visibility. ResetVisibleRange first normalizes the current page;
            // then rows before the old first visible row are shown from the bottom up until the
            // page is full, and everything after the new page is hidden.
            if ( Rows.Count == 0 )
            {
                return;
            }
            CurrentCell = null;
            // ResetVisibleRange runs with a start of 0 and back-scrolling on, so the page is
            // rebuilt from row 0 of the index range before the new first visible row is read.
            ResetVisibleRange( _viewHeight, 0, false, true );
            int _firstIndex = CellDrawTool.GetFirstVisibleRowIndex( this );
            if ( _firstIndex <= 0 )
            {
                return;
            }

            IsResetingDataSource = true;
            int _accountHeight = 0;
            CurrentCell = null;
            //1-从last往前
            //2-last之后的索引重置为false
            //3-last往前，不需要重置
            for ( int i = _firstIndex - 1; i >= 0; i-- )
            {
                //取索引对象
                DataGridViewRow _tr = Rows[ i ];
                //判断区域范围，选择是否显示
                if ( _accountHeight + _tr.Height <= _viewHeight - ColumnHeadersHeight + 2 )
                {
                    _tr.Visible = true;
                }
                else
                {
                    _tr.Visible = false;
                }
                _accountHeight += _tr.Height;
            }
            // Continues from the old first row with the height already used, so rows of the old
            // page that no longer fit are hidden. Example: with the old page at rows 20 to 26 and
            // seven rows per page, rows 13 to 19 are shown and rows 0 to 12 and 20 onward are
            // hidden.
            for ( int i = _firstIndex; i < Rows.Count; i++ )
            {
                //取索引对象
                DataGridViewRow _tr = Rows[ i ];
                //判断区域范围，选择是否显示
                if ( _accountHeight + _tr.Height <= _viewHeight - ColumnHeadersHeight + 2 )
                {
                    _tr.Visible = true;
                }
                else
                {
                    _tr.Visible = false;
                }
                _accountHeight += _tr.Height;
            }
            //跳转光标到页面首行
            _firstIndex = CellDrawTool.GetFirstVisibleRowIndex( this );
            // The cursor goes to the first visible row of the new page, which is made visible
            // first so it can become current.
            Rows[ _firstIndex ].Visible = true;
            CurrentCell = Rows[ _firstIndex ].Cells[ 0 ];
            IsResetingDataSource = false;
            Refresh();
        }

        /// <summary>
        /// 下翻页
        /// </summary>
        public void PageDown( int _viewHeight )
        {
            // Pages forward by visibility: the rows up to and including the one after the old last
            // row are hidden, then rows from that one onward are shown until the page is full.
            if ( Rows.Count == 0 )
            {
                return;
            }
            // The last visible index is taken before ResetVisibleRange runs, so the next page
            // starts right after the page the user saw.
            int _lastIndex = CellDrawTool.GetLastVisibleRowIndex( this );
            if ( _lastIndex < 0 || _lastIndex == Rows.Count - 1 )
            {
                return;
            }

            CurrentCell = null;
            // Normalizes the current page before the rows ahead of the new page are hidden.
            ResetVisibleRange( _viewHeight, 0, false, true );
            CurrentCell = null;
            // Also hides row last + 1, which the next loop shows again as the first row of the new
            // page.
            for ( int i = 0; i <= _lastIndex + 1; i++ )
            {
                Rows[ i ].Visible = false;
            }

            IsResetingDataSource = true;
            int _accountHeight = 0;
            CurrentCell = null;
            // Example: with the page at rows 0 to 6 and seven 23-pixel rows fitting, rows 7 to 13
            // become visible and later rows hidden.
            for ( int i = _lastIndex + 1; i < Rows.Count; i++ )
            {
                //取索引对象
                DataGridViewRow _tr = Rows[ i ];
                //判断区域范围，选择是否显示
                if ( _accountHeight + _tr.Height <= _viewHeight - ColumnHeadersHeight + 2 )
                {
                    _tr.Visible = true;
                }
                else
                {
                    _tr.Visible = false;
                }
                _accountHeight += _tr.Height;
            }
            //跳转光标到页面首行
            int _firstIndex = CellDrawTool.GetFirstVisibleRowIndex( this );
            Rows[ _firstIndex ].Visible = true;
            CurrentCell = Rows[ _firstIndex ].Cells[ 0 ];
            IsResetingDataSource = false;
            Refresh();
        }

        #endregion

        /// <summary>
        /// 以单元格的形式进行上下翻页
        /// </summary>
        public void SkipUp()
        {
            //任意一个条件不满足则直接退出
            if ( Rows.Count == 0 || CurrentRow == null || ( CurrentCell.RowIndex <= 0 ) )
            {
                return;
            }
            //获取第一行索引号和当前行索引号
            int _fisrtRowIndex = FirstVisibleRowIndex;
            // Scroll-based single step: the cursor moves to the row above, and if that row is
            // above the first displayed row it becomes the first displayed row, so the grid
            // scrolls by one row. CurrentRow is tested before CurrentCell.RowIndex, which keeps
            // the condition from reading a null cell.
            int _offsetRowIndex = CurrentRow.Index - 1;
            //假如比第一行序号小，则说明需要设置可视区域顶部为当前索引
            if ( _offsetRowIndex < _fisrtRowIndex )
            {
                // Assigning FirstDisplayedCell scrolls the grid without changing any row's
                // visibility.
                FirstDisplayedCell = Rows[ _offsetRowIndex ].Cells[ 0 ];
            }
            CurrentCell = Rows[ _offsetRowIndex ].Cells[ 0 ];
            Refresh();
            return;
        }

        /// <summary>
        /// 以单元格的形式进行上下翻页
        /// </summary>
        public void SkipDown()
        {
            //任意一个条件不满足则直接退出
            if ( Rows.Count == 0 || CurrentRow == null || ( CurrentCell.RowIndex == Rows.Count - 1 ) )
            {
                return;
            }
            //获取第一行索引号和当前行索引号
            int _fisrtRowIndex = FirstVisibleRowIndex;
            // EndVisibleRowIndex is the last row that fits completely, so stepping onto a partly
            // visible row also scrolls.
            int _endRowIndex = EndVisibleRowIndex;
            int _offsetRowIndex = CurrentRow.Index + 1;
            //假如超出最后一个可见行，则说明需要将可视区域下移一行
            if ( _offsetRowIndex > _endRowIndex )
            {
                // Scrolls by exactly one row. Example: rows 0 to 6 fully visible and the cursor on
                // 6; moving to 7 makes row 1 the first displayed row.
                FirstDisplayedCell = Rows[ _fisrtRowIndex + 1 ].Cells[ 0 ];
            }
            CurrentCell = Rows[ _offsetRowIndex ].Cells[ 0 ];
            Refresh();
        }

        /// <summary>
        /// 滚动到顶端
        /// </summary>
        public void PageUp()
        {
            if ( Rows.Count == 0 || CurrentRow == null || ( CurrentCell.RowIndex <= 0 ) || FirstVisibleRowIndex <= 0 )
            {
                return;
            }
            //计算有效的显示记录
            int _candidateIndex = FirstVisibleRowIndex - 1;
            // Scroll-based page up: walks backward from the row above the first displayed row,
            // collecting visible rows while they fit in Height minus the header, and the earliest
            // row that fits becomes the new top and the current row.
            int _accountHeight = 0;
            int _offset = ColumnHeadersVisible ? ( ColumnHeadersHeight ) : 0;
            int _lastIndex = 0;
            for ( int i = _candidateIndex; i >= 0; i-- )
            {
                DataGridViewRow _row = Rows[ i ];
                if ( _row.Visible )
                {
                    if ( _accountHeight + _row.Height > Height - _offset )
                    {
                        // Example: first displayed 20 with seven 23-pixel rows fitting; rows 19 to
                        // 13 fit, so row 13 becomes the top. If not even row 19 fits, _lastIndex
                        // stays 0 and the grid jumps to the top.
                        break;
                    }
                    _lastIndex = i;
                    _accountHeight += _row.Height;
                }
            }
            //获得起始索引值
            FirstDisplayedCell = Rows[ _lastIndex ].Cells[ 0 ];
            CurrentCell = Rows[ FirstDisplayedCell.RowIndex ].Cells[ 0 ];
            Refresh();
        }

        /// <summary>
        /// 滚动到底端
        /// </summary>
        public void PageDown()
        {
            // Scroll-based page down: the returns handle an empty grid and a last row that is
            // already fully shown.
            int _curIndex = FirstVisibleRowIndex;
            if ( Rows.Count == 0 || EndVisibleRowIndex == Rows.Count - 1 )
            {
                return;
            }
            //计算有效的显示记录
            int _accountHeight = 0;
            int _offset = ColumnHeadersVisible ? ( ColumnHeadersHeight ) : 0;
            int _lastIndex = 0;
            for ( int i = _curIndex; i < Rows.Count; i++ )
            {
                DataGridViewRow _row = Rows[ i ];
                if ( _row.Visible )
                {
                    // _lastIndex is taken before the fit test, so the loop stops on the first row
                    // that does not fit completely, and that partly hidden row becomes the new
                    // top. Example: rows 0 to 6 fit and row 7 does not, so row 7 becomes first.
                    _lastIndex = i;
                    if ( _accountHeight + _row.Height > Height - _offset )
                    {
                        break;
                    }
                    _accountHeight += _row.Height;
                }
            }
            //获得起始索引值
            FirstDisplayedCell = Rows[ _lastIndex ].Cells[ 0 ];
            CurrentCell = Rows[ FirstDisplayedCell.RowIndex ].Cells[ 0 ];
            Refresh();
        }

        /// <summary>
        /// 将记录滑动到底部，并且将光标放到最后一行。
        /// </summary>
        /// <param name="_viewHeight">视图高度</param>
        public void ScrollRowIntoBottom( int _viewHeight )
        {
            // Shows the last rows that fit in the view and hides all earlier ones, then puts the
            // cursor on the last row.
            if ( Rows.Count == 0 )
            {
                return;
            }
            IsResetingDataSource = true;
            CellDrawTool.GetLastVisibleRowIndex( this );
            CurrentCell = null;
            int _height = 0;
            for ( int i = 0; i < Rows.Count; i++ )
            {
                DataGridViewRow _tr = Rows[ Rows.Count - i - 1 ];
                // Walks from the last row upward; unlike the paging methods this budget has no
                // 2-pixel tolerance. Example: view 200, header 25, 23-pixel rows: seven rows use
                // 161, the eighth would need 184 and is hidden, and so are all rows above it.
                if ( _height + _tr.Height > _viewHeight - ColumnHeadersHeight )
                {
                    _tr.Visible = false;
                }
                else
                {
                    _tr.Visible = true;
                }
                _height += _tr.Height;
            }
            CurrentCell = Rows[ Rows.Count - 1 ].Cells[ 0 ];
            IsResetingDataSource = false;
            Refresh();
        }

        /// <summary>
        /// 获取垂直滚动条是否可见
        /// </summary>
        /// <returns>true是,false否</returns>
        public bool GetVerticalScrollVisible()
        {
            // Compares the count of fully displayed rows with this class's RowCount. With no
            // DataSource that count is 0, so the result is false; with a BindingSource it is the
            // item count.
            return DisplayedRowCount( false ) < RowCount;
        }

        /// <summary>
        /// 获取可视性数据行数目
        /// </summary>
        /// <returns>可视对称行数目</returns>
        public int GetVisibleRowCount()
        {
            // Counts rows whose Visible flag is set, whether or not they are currently on screen.
            int _visCount = 0;
            foreach ( DataGridViewRow _row in Rows )
            {
                if ( _row.Visible )
                {
                    _visCount++;
                }
            }
            return _visCount;
        }

        /// <summary>
        /// 重置可绘制区域
        /// （是不是要考虑把批方法追加到Row超出容器的自动跳转中）
        /// </summary>
        /// <param name="_viewHeight">视图高度</param>
        /// <param name="_startIndex">重置的启示位置
        /// 如果不，则从当前数据记录开始算起
        /// </param>
        /// <param name="_isSetVisible">是否设置可视性</param>
        /// <param name="_isBackScroll">当最后一行不完整时上翻显示(20的意思)</param>
        /// <returns>是否发生了上翻</returns>
        public bool ResetVisibleRange( int _viewHeight = 0, int _startIndex = -1, bool _isSetVisible = false, bool _isBackScroll = true )
        {
            // Rebuilds which rows are visible from a start row and then places the cursor. The
            // cursor keeps the distance from the top that SuspendBinding recorded in
            // m_suspendRowIndex and m_suspendFirstVisibleIndex; those values are only updated by
            // SuspendBinding, so older values apply if it was not called. A height of zero or less
            // means the grid's own Height.
            if ( _viewHeight <= 0 )
            {
                _viewHeight = Height;
            }
            //修正行绘制的异常问题
            if ( Rows.Count == 0 )
            {
                return false;
            }
            //计算刚刚进行的数据更新操作和当前行选中的位置偏差
            //偏差行数=当前选中项在挂起时记录的当前项（currentIndex）-在挂起时首行记录的索引值（firstIndex）
            int _offset = m_suspendRowIndex - m_suspendFirstVisibleIndex;
            //清空光标残留带来的可视化问题
            CurrentCell = null;
            int _firstRowIndex = 0;
            // A negative start means the first visible row found by CellDrawTool.
            if ( _startIndex < 0 )
            {
                _firstRowIndex = CellDrawTool.GetFirstVisibleRowIndex( this );
            }
            else
            {
                _firstRowIndex = _startIndex;
            }
            // True when the recorded row no longer exists, for example after rows were removed;
            // the cursor then goes to the last visible row.
            bool _isReset = m_suspendRowIndex >= Rows.Count;
            //清理以前可见数据行集合
            if ( _firstRowIndex < Rows.Count )
            {
                // Hides rows 0 through _startIndex except the current row. With the default start
                // of -1 the loop does not run, and the start row itself is shown again below if it
                // fits.
                for ( int i = 0; i <= _startIndex; i++ )
                {
                    var _tr = Rows[ i ];
                    if ( _tr != CurrentRow )
                    {
                        _tr.Visible = false;
                    }
                }
            }
            //累计高度量（列头+行）
            int _accountHeight = 0;
            bool _isBackset = false;//仅仅标记判断结果
            int _offsetRowHeight = ColumnHeadersVisible ? ( ColumnHeadersHeight ) : 0;
            //从起始索引处，遍历显示可见性数目
            for ( int i = _firstRowIndex; i < Rows.Count; i++ )
            {
                DataGridViewRow _tr = Rows[ i ];
                // Stored height for the row from DataGridViewRowExtension.GetHeight; only a
                // positive value is used for shrinking.
                var _customHeight = DataGridViewRowExtension.GetHeight( _tr );
                //当状态行不是当前焦点行，并且是状态栏时应重置为默认高度
                if ( !Focused || ( CurrentCell == null && _tr != CurrentRow ) )
                {
                    // CurrentCell was cleared above, so this condition normally holds for every
                    // row: rows taller than their stored height, such as rows enlarged for the
                    // current-row offset, shrink back before the fit test.
                    if ( _customHeight > 0 && _tr.Height > _customHeight )
                    {
                        _tr.Height = _customHeight;
                    }
                }

                // Same 2-pixel-tolerant budget as the paging methods, using the header height only
                // when headers are visible. The current row is never hidden.
                if ( _accountHeight + _tr.Height <= _viewHeight - _offsetRowHeight + 2 )
                {
                    _tr.Visible = true;
                }
                else if ( _tr != CurrentRow )
                {
                    _tr.Visible = false;
                }
                // The height also grows for hidden rows, so every row after the first overflow
                // stays hidden.
                _accountHeight += _tr.Height;
            }
            //假如行记录没有填充整个表格显示区域，则往上再翻一行
            if ( _isBackScroll && ( _accountHeight + 20 < _viewHeight ) && _firstRowIndex > 0 )
            {
                // Back-fill: when the filled height plus 20 is still below the view and the start
                // is not row 0, rows before the start are shown from the bottom up while they fit.
                // Example: 20 rows of 23 pixels starting at 18 leave 46 pixels used; rows 17 to 13
                // are added (161 of 177) and row 12 is hidden.
                for ( int i = _firstRowIndex - 1; i >= 0; i-- )
                {
                    DataGridViewRow _tr = Rows[ i ];
                    if ( _accountHeight + _tr.Height <= _viewHeight - _offsetRowHeight + 2 )
                    {
                        _tr.Visible = true;
                        _isBackset = true;
                    }
                    else if ( _tr != CurrentRow )
                    {
                        _tr.Visible = false;
                    }
                    _accountHeight += _tr.Height;
                }
            }
            //请光标到最适合的一行
            DataGridViewCell _currentCell = null;
            if ( Rows.Count > 0 )
            {
                if ( !_isReset )
                {
                    // The candidate row is the new first visible row plus the recorded distance.
                    // Example: suspended with first 10 and current 13 gives 3; if the new first
                    // visible is 40, the cursor goes to 43.
                    int _candidateIndex = GetFirstVisibleRowIndex() + _offset;
                    var _lastIndex = GetLastVisibleRowIndex();
                    if ( _candidateIndex >= 0 && _candidateIndex <= Rows.Count - 1 )
                    {
                        _currentCell = Rows[ _candidateIndex ].Cells[ 0 ];
                    }
                    else
                    {
                        // When the candidate is out of range, a recorded -1 (nothing was current)
                        // puts the cursor on row 0; otherwise it goes to the last visible row.
                        if ( m_suspendRowIndex == -1 )
                        {
                            _currentCell = Rows[ 0 ].Cells[ 0 ];
                        }
                        else
                        {
                            _currentCell = Rows[ _lastIndex ].Cells[ 0 ];
                        }
                    }
                }
                else
                {
                    // The recorded row is past the end, so the cursor goes to the last visible
                    // row.
                    int _lastIndex = GetLastVisibleRowIndex();
                    _currentCell = Rows[ _lastIndex ].Cells[ 0 ];
                }
            }
            // A cell in a hidden row cannot become current, so an invisible candidate falls back
            // to FirstDisplayedCell.
            if ( _currentCell != null && _currentCell.OwningRow.Visible )
            {
                CurrentCell = _currentCell;
            }
            else
            {
                CurrentCell = FirstDisplayedCell;
            }
            //定义争取阅览行范围之后设置表可见性
            if ( _isSetVisible )
            {
                Visible = true;
            }
            // True when the back-fill showed at least one earlier row; RemoveItem uses this to
            // step the cursor up one row.
            return _isBackset;
        }

        /// <summary>
        /// 根据当前选择单元格的索引值重置可视区域
        /// </summary>
        public void ResetVisibleRange()
        {
            // Scroll-based adjustment that keeps the current row fully visible together with its
            // extra CurrentRowOffsetHeight.
            if ( Rows.Count == 0 )
            {
                return;
            }

            // With the option off, the grid scrolls back to the first row captured when it was
            // turned on, if that index is still valid.
            if ( !CurrentRowOffsetHeightVisible )
            {
                int _backupIndex = m_firstVisibleRowIndexBeforeCurrentOffsetVisible;
                if ( _backupIndex >= 0 && _backupIndex < Rows.Count )
                {
                    FirstDisplayedCell = Rows[ _backupIndex ].Cells[ 0 ];
                }
                return;
            }

            int _firstVisibleIndex = FirstVisibleRowIndex;
            // With no current cell, a zero offset height or no displayed rows, nothing is
            // adjusted.
            if ( CurrentCell == null || CurrentRowOffsetHeight == 0 || _firstVisibleIndex < 0 )
            {
                return;
            }

            int _columnHeaderHeight = ColumnHeadersVisible ? ( ColumnHeadersHeight ) : 0;
            int _gridHeight = Height - _columnHeaderHeight;
            // CurrentRowOffsetHeightVisible is known to be true at this point, so this is always
            // CurrentRowOffsetHeight.
            int _offsetRowHeight = CurrentRowOffsetHeightVisible ? CurrentRowOffsetHeight : 0;
            int _currentCellIndex = CurrentCell.RowIndex;
            int _height = 0;
            int _index = 0;
            DataGridViewRow _currentRow = CurrentRow;
            // Counts the rows between the first displayed row and the current row whose bottom
            // would pass the space left for the current row plus its offset; the grid scrolls down
            // by that many rows.
            for ( int i = _firstVisibleIndex; i < _currentCellIndex; i++ )
            {
                DataGridViewRow _row = Rows[ i ];
                if ( _row.Visible )
                {
                    // Example: Height 200 and header 25 leave 175; offset 30 and a 23-pixel
                    // current row leave 122. With 23-pixel rows from 0 to current 8, rows 5, 6 and
                    // 7 pass 122, so row 3 becomes the first displayed.
                    if ( _height + _row.Height > _gridHeight - _offsetRowHeight - _currentRow.Height )
                    {
                        _index++;
                    }
                    _height += _row.Height;
                }
            }
            if ( _index > 0 )
            {
                // The target index is compared with the number of visible rows, not with
                // Rows.Count.
                if ( _firstVisibleIndex + _index < GetVisibleRowCount() )
                {
                    FirstDisplayedCell = Rows[ _firstVisibleIndex + _index ].Cells[ 0 ];
                }
            }
        }
        #endregion

        #region Bound item relative method

        /// <summary>
        /// 根据当前的设置获得第一个可见项
        /// </summary>
        /// <returns>第一个可见项索引值</returns>
        public int GetFirstVisibleRowIndex()
        {
            return CellDrawTool.GetFirstVisibleRowIndex( this );
        }

        /// <summary>
        /// 根据当前的设置获得最后一个可见项索引值
        /// </summary>
        /// <returns>最后一个可见项</returns>
        public int GetLastVisibleRowIndex()
        {
            return CellDrawTool.GetLastVisibleRowIndex( this );
        }

        /// <summary>
        /// 根据显示行计数，和当前的选择单元格是否溢出显示范围
        /// </summary>
        /// <excetion>当前的FirstIndex和EndIndex区间必须准备无误才能检测</excetion>
        /// <returns>是否溢出界限</returns>
        public bool GetLastRowIsInDisplayRange()
        {
            // Adds up every row from the first visible one to the end, hidden rows included, and
            // returns true when they all fit in Height minus the header.
            int _height = 0;
            int _firstVisibleIndex = GetFirstVisibleRowIndex();
            int _offset = ColumnHeadersVisible ? ( ColumnHeadersHeight ) : 0;
            for ( int i = _firstVisibleIndex; i < Rows.Count; i++ )
            {
                DataGridViewRow _row = Rows[ i ];
                _height += _row.Height;
            }

            //高度差大于索引误差
            return ( _height <= Height - _offset );
        }

        /// <summary>
        /// 根据显示行计数，和当前的选择单元格是否溢出显示范围
        /// </summary>
        /// <excetion>当前的FirstIndex和EndIndex区间必须准备无误才能检测</excetion>
        /// <returns>是否溢出界限</returns>
        public bool GetLastVisibleRowIsInDisplayRange()
        {
            // Adds up only the visible rows between the first and last visible indices, plus
            // CurrentRowOffsetHeight when there is a current row and the offset is enabled, and
            // compares the total with Height minus the header.
            int _height = 0;
            int _firstVisibleIndex = GetFirstVisibleRowIndex();
            int _lastVisibleIndex = GetLastVisibleRowIndex();
            int _offset = ColumnHeadersVisible ? ( ColumnHeadersHeight ) : 0;
            //假如索引区间相等
            for ( int i = _firstVisibleIndex; i <= _lastVisibleIndex; i++ )
            {
                DataGridViewRow _row = Rows[ i ];
                if ( _row.Visible )
                {
                    _height += _row.Height;
                }
            }

            // The extra height is added once, for the current row.
            if ( CurrentRow != null && CurrentRowOffsetHeightVisible )
            {
                _height += CurrentRowOffsetHeight;
            }

            return ( _height <= ( Height - _offset ) );
        }

        /// <summary>
        /// 手动修正pageup行为
        /// </summary>
        /// <param name="_pageSize">页尺寸</param>
        /// <returns>是否执行了操作</returns>
        public bool FixPageUp( int _pageSize )
        {
            //清理当前行
            CurrentCell = null;
            // Count-based paging: exactly _pageSize rows are left visible, with no height
            // calculation. It returns false when the grid is already scrolled to the top;
            // CurrentCell is cleared in both cases.
            int _startIndex = FirstDisplayedScrollingRowIndex;
            if ( _startIndex == 0 )
            {
                return false;
            }
            // Example: first displayed 25 and page size 10 give rows 15 to 24; a first displayed
            // row of 5 clamps to 0 and shows rows 0 to 9.
            int _firstIndex = FirstDisplayedCell.RowIndex - _pageSize;
            if ( _firstIndex < 0 )
            {
                _firstIndex = 0;
            }
            for ( int i = 0; i < Rows.Count; i++ )
            {
                // Every row outside the new window is hidden, so the grid shows only this page.
                Rows[ i ].Visible = ( i >= _firstIndex && i < ( _firstIndex + _pageSize ) );
            }
            return true;
        }

        /// <summary>
        /// 手动修正pagedown行为
        /// </summary>
        /// <param name="_pageSize">页面尺寸</param>
        /// <returns>是否执行了操作</returns>
        public bool FixPageDown( int _pageSize )
        {
            //清理当前行
            CurrentCell = null;
            // Example: first displayed 0 and page size 10 show rows 10 to 19. When the next start
            // is past the end, it returns false and leaves visibility unchanged, though
            // CurrentCell is already cleared.
            int _firstIndex = FirstDisplayedCell.RowIndex + _pageSize;
            if ( _firstIndex >= Rows.Count )
            {
                return false;
            }
            for ( int i = 0; i < Rows.Count; i++ )
            {
                Rows[ i ].Visible = ( i >= _firstIndex && i < ( _firstIndex + _pageSize ) );
            }
            return true;
        }

        /// <summary>
        /// 判断当前是否可以向上翻
        /// </summary>
        /// <returns>可翻true不可翻false</returns>
        public bool IsCanPageUp()
        {
            // Paging by visibility hides earlier rows, so a hidden row 0 means there is an earlier
            // page.
            return Rows.Count > 0 && ( !Rows[ 0 ].Visible );
        }

        /// <summary>
        /// 判断当前是否可以向下翻
        /// </summary>
        /// <returns>可翻true不可翻false</returns>
        public bool IsCanPageDown()
        {
            //有记录时
            if ( Rows.Count > 0 )
            {
                // Adds row heights from the first displayed scrolling row, hidden rows included,
                // and reports true as soon as they pass the full control Height; the header height
                // is not subtracted here.
                int _firstIndex = FirstDisplayedScrollingRowIndex;
                int _accountHeight = 0;
                for ( int i = _firstIndex; i < Rows.Count; i++ )
                {
                    DataGridViewRow _row = Rows[ i ];
                    _accountHeight += _row.Height;
                    if ( _accountHeight > Height )
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion

        #region 添加数据记录

        /// <summary>
        /// 向表格中添加一条记录
        /// 数据记录可以为对象也可以为行，后者不支持绑定
        /// </summary>
        /// <param name="_data">数据</param>
        /// <param name="_isResetFitHeight">是否重置适合高度</param>
        /// <param name="_isRefresh">是否即时刷新</param>
        public void AddItem( object _data, bool _isResetFitHeight = false, bool _isRefresh = false, int _indentOffset = 15 )
        {
            //无效数据
            if ( DataSource == null )
            {
                // With no DataSource nothing happens. The item is added according to the source
                // type, a tree row that is not collapsed gets its children inserted, and the grid
                // is shown again and optionally resized to fit.
                return;
            }
            //重置不可见性
            if ( Rows.Count == 0 )
            {
                // The grid is hidden while the first row is added and shown again at the end of
                // the method.
                Visible = false;
            }
            this.SuspendLayout();
            // A BindingSource takes any object. DataView and DataTable sources only take a
            // DataRow, so other data is not added, though the later steps still run.
            if ( DataSource is BindingSource )
            {
                BindingSource _bindSource = DataSource as BindingSource;
                _bindSource.Add( _data );
            }
            else if ( DataSource is DataView )
            {
                DataView _dataView = DataSource as DataView;
                // A DataView adds the row to its underlying table; whether the row then appears
                // depends on the view's filter.
                if ( _data is DataRow )
                {
                    _dataView.Table.Rows.Add( _data as DataRow );
                }
                //暂时不支持追加DataRowView
            }
            else if ( DataSource is DataTable )
            {
                DataTable _dataTable = DataSource as DataTable;
                if ( _data is DataRow )
                {
                    _dataTable.Rows.Add( _data as DataRow );
                }
            }
            else
            {
                // For other sources, the current data is converted to an object list, Add is
                // called on it by name, and the grid is rebound to that list.
                var _list = DataSource.ConvertObjectToList<object>();
                _list.Call( "Add", _data );
                ResetDataSource( _list );
            }

            //假如是树形状态
            int _rix = Rows.Count - 1;
            // The new item is assumed to be the last grid row. When its status is not the
            // collapsed value, its children get their owner set and are inserted right after it by
            // EcRows.
            if ( ValidateTreeConfig() )
            {
                var _isCollapsed = GetRowEcStatus( _rix );
                if ( !_isCollapsed )
                {
                    ListTreeViewTool.SetChildItemsOwner( _data, TreeConfig );
                    EcRows( _rix, false );
                }
            }

            this.ResumeLayout();
            if ( _isRefresh )
            {
                // Application.DoEvents lets pending messages, including paints, run before the
                // method continues.
                Application.DoEvents();
            }
            Visible = true;

            //调整合适高度
            if ( _isResetFitHeight )
            {
                // Example: a preferred height of 240 with the default indent of 15 sets Height to
                // 225.
                Height = PreferredSize.Height - _indentOffset;
            }

            //GC
            GC.Collect();
        }

        /// <summary>
        /// 向表格中增加多个记录
        /// </summary>
        /// <typeparam name="T">数据类型</typeparam>
        /// <param name="_list">数据源</param>
        public void AddItems<T>( List<T> _list ) where T : class
        {
            // Forwards to the object overload without copying.
            this.AddItems( _list, false );
        }

        /// <summary>
        /// 向表格中增加多个记录
        /// </summary>
        /// <param name="_list">数据源</param>
        /// <param name="_isCopy">是否针对_list对象进行复制</param>
        public void AddItems( object _list, bool _isCopy = false )
        {
            // With no DataSource nothing happens. With _isCopy, the items added are those of
            // whatever Serial.Copy returns.
            if ( DataSource == null )
            {
                return;
            }
            if ( _isCopy )
            {
                _list = Serial.Copy( _list );
            }
            // The incoming data is turned into a list of objects so that both branches can add
            // items one by one.
            var _holders = _list.ConvertObjectToList<object>();
            if ( DataSource is BindingSource )
            {
                BindingSource _bindSource = DataSource as BindingSource;
                foreach ( var holder in _holders )
                {
                    _bindSource.Add( holder );
                }
            }
            else
            {
                // For sources other than a BindingSource, the items are appended to the converted
                // current data and the grid is rebound to that list.
                var _sources = DataSource.ConvertObjectToList<object>();
                foreach ( var holder in _holders )
                {
                    _sources.Add( holder );
                }
                ResetDataSource( _sources );
            }
            Refresh();
        }

        /// <summary>
        /// 插入数据对象
        /// </summary>
        /// <param name="_rix">数据索引</param>
        /// <param name="_data">数据记录</param>
        public void InsertItem( int _rix, object _data )
        {
            //无效数据
            if ( DataSource == null )
            {
                // Inserts at _rix for a BindingSource, a DataTable or a plain list. The DataView
                // branch appends the row to its table and does not use _rix, and non-DataRow data
                // is not added to either data-table source.
                return;
            }
            //网格模式
            if ( DataSource is BindingSource )
            {
                BindingSource _bindSource = DataSource as BindingSource;
                _bindSource.Insert( _rix, _data );
            }
            else if ( DataSource is DataView )
            {
                DataView _dataView = DataSource as DataView;
                if ( _data is DataRow )
                {
                    // Rows.Add puts the row at the end of the underlying table, not at _rix.
                    _dataView.Table.Rows.Add( _data as DataRow );
                }
            }
            else if ( DataSource is DataTable )
            {
                DataTable _dataTable = DataSource as DataTable;
                if ( _data is DataRow )
                {
                    // InsertAt places the DataRow at _rix in the table's row collection.
                    _dataTable.Rows.InsertAt( _data as DataRow, _rix );
                }
            }
            else
            {
                // The list is converted, Insert is called by name with index and item, and the
                // grid is rebound to that list.
                var _list = DataSource.ConvertObjectToList<object>();
                _list.Call( "Insert", _rix, _data );
                ResetDataSource( _list );
            }
            Refresh();
        }

        #endregion

        #region 移除对象

        /// <summary>
        /// 移除Checked选择
        /// </summary>
        public List<object> RemoveCheckedItems( bool _isProcessCurrentRow = false )
        {
            //存储当前的焦点和行索引
            int _currentRowIndex = CurrentCell != null ? CurrentCell.RowIndex : -1;
            // The current position is saved before removals and restored at the end through
            // ResetCurrentCell, which clamps a row index past the new end to the last row.
            int _currentColIndex = CurrentCell != null ? CurrentCell.ColumnIndex : -1;

            //复选框删除模式
            List<object> _result = new List<object>();
            // With _isProcessCurrentRow and no enabled checked rows, the current row is removed
            // instead and returned as the only item.
            if ( _isProcessCurrentRow && !IsExistCheckRows() && CurrentRow != null )
            {
                _result.Add( CurrentRow.DataBoundItem );
                RemoveItem( CurrentRow.Index );
                ResetCurrentCell( _currentRowIndex, _currentColIndex );
                return _result;
            }
            // Without a usable check column or DataSource, an empty list comes back and nothing is
            // removed.
            if ( !IsExistCheckColumn() || DataSource == null )
            {
                return new List<object>();
            }
            //复选列名
            var _checkColumnName = CheckColumnName;
            //获取checkbox的标识
            var _checkColumn = Columns[ _checkColumnName ] as DataGridViewCheckBoxColumn;
            // For a BindingSource, grid rows are scanned and each row whose check cell text equals
            // TrueValue's text is removed through RemoveItem, disabled rows included.
            if ( DataSource is BindingSource )
            {
                for ( int i = 0; i < Rows.Count; i++ )
                {
                    DataGridViewRow _row = Rows[ i ];
                    // The text comparison means a cell holding true matches a TrueValue of true,
                    // whatever the value's type.
                    if ( _row.Cells[ _checkColumnName ].Value != null &&
                        _row.Cells[ _checkColumnName ].Value.ToString() ==
                        _checkColumn.TrueValue.ToString() )
                    {
                        _result.Add( _row.DataBoundItem );
                        RemoveItem( _row.Index );
                        // Stepping back makes the row that moved into index i get checked too.
                        i--;
                    }
                }
            }
            else
            {
                // For other sources the converted list is scanned instead of the grid, reading the
                // property named by CheckColumnName.
                var _list = DataSource.ConvertObjectToList<object>();
                for ( int i = 0; i < _list.Count; i++ )
                {
                    // GetValue reads the property named by CheckColumnName, not the column's
                    // DataPropertyName.
                    string _value = _list[ i ].GetValue<string>( _checkColumnName );
                    if ( _value != null && _value.ToString() == _checkColumn.TrueValue.ToString() )
                    {
                        _result.Add( _list[ i ] );
                        // Remove is called on the list by name; the index steps back because the
                        // list shrank.
                        _list.Call( "Remove", _list[ i ] );
                        i--;
                    }
                }
                ResetDataSource( _list );
            }
            // Restores the cursor at the saved position, clamped to the new last row, and returns
            // the removed items in the order they were found.
            ResetCurrentCell( _currentRowIndex, _currentColIndex );
            Refresh();
            return _result;
        }

        /// <summary>
        /// 移除选择行
        /// </summary>
        public List<object> RemoveSelectedItems()
        {
            // Collects the selected rows' bound items and indices first, then removes them and
            // returns the collected items.
            List<object> result = new List<object>();
            List<int> rowIndexs = new List<int>();
            //记录所有选中行及其索引
            for ( int i = 0; i < Rows.Count; i++ )
            {
                var _row = Rows[ i ];
                if ( _row.Selected )
                {
                    result.Add( _row.DataBoundItem );
                    rowIndexs.Add( i );
                }
            }

            //清理控件事件和当前焦点行
            Visible = false;
            // For sources that are not a BindingSource, DataView or DataTable, the data is
            // converted to a list once; each batch removal edits that list and the grid is rebound
            // once at the end.
            List<object> _sources = null;
            // The three listed source types are removed from directly by RemoveItem, so they need
            // no shared list.
            if ( !( DataSource is BindingSource || DataSource is DataView || DataSource is DataTable ) )
            {
                _sources = DataSource.ConvertObjectToList<object>();
            }
            //从大到小进行删除
            for ( int i = rowIndexs.Count - 1; i >= 0; i-- )
            {
                // Indices are removed from the highest down, so earlier indices stay valid.
                // Example: selected rows 2 and 5 remove 5 first, then 2.
                int ix = rowIndexs[ i ];
                RemoveItem( ix, true, _sources );
            }
            // One rebind after all removals, instead of one per row.
            if ( _sources != null )
            {
                ResetDataSource( _sources );
            }
            Visible = true;
            return result;
        }

        /// <summary>
        /// 移除指定的记录
        /// </summary>
        /// <param name="_rix">行索引</param>
        /// <returns>已移除对象</returns>
        public object RemoveItem( int _rix )
        {
            // Single removal: hides the grid during the change and rebinds immediately for
            // plain-list sources.
            return RemoveItem( _rix, false );
        }

        /// <summary>
        /// 移除指定的记录
        /// </summary>
        /// <param name="_rix">记录索引</param>
        /// <param name="_isBatch">是否批处理</param>
        /// <param name="_sourceList">数据源</param>
        /// <returns>已移除的对象</returns>
        private object RemoveItem( int _rix, bool _isBatch = false, List<object> _sourceList = null )
        {
            // Removes one row's data according to the source type, rebuilds the visible range and
            // may move the cursor up one row. It returns the removed bound item, or null when
            // there is no DataSource.
            if ( DataSource == null )
            {
                return null;
            }
            // IsProcessing suppresses OnPaint, OnPaintBackground and the cell drawing until the
            // removal is finished.
            IsProcessing = true;
            if ( !_isBatch )
            {
                Visible = false;
            }
            // The row that was current before the removal, or 0 when there was none; it decides
            // the cursor position after a back-fill.
            int _startIndex = CurrentCell != null ? CurrentCell.RowIndex : 0;
            CurrentCell = null;
            // In tree mode, the previously current row is collapsed first through EcRows, so its
            // child rows leave the BindingSource before the item at _rix is removed.
            if ( ValidateTreeConfig() )
            {
                //收缩当前节点
                GetRowEcStatus( _startIndex );
                EcRows( _startIndex, true );
            }

            // Read before removal, because afterwards index _rix belongs to another row.
            object _item = Rows[ _rix ].DataBoundItem;
            // A BindingSource removes through its CurrencyManager; DataView and DataTable remove
            // from the table's rows at the same index.
            if ( DataSource is BindingSource )
            {
                BindingSource _bindSource = DataSource as BindingSource;
                _bindSource.CurrencyManager.RemoveAt( _rix );
            }
            else if ( DataSource is DataView )
            {
                DataView _dataView = DataSource as DataView;
                _dataView.Table.Rows.RemoveAt( _rix );
            }
            else if ( DataSource is DataTable )
            {
                DataTable _dataTable = DataSource as DataTable;
                _dataTable.Rows.RemoveAt( _rix );
            }
            else
            {
                // In batch mode the shared list from RemoveSelectedItems is edited and the rebind
                // is left to the caller.
                var _list = _sourceList != null ? _sourceList : DataSource.ConvertObjectToList<object>();
                _list.Call( "RemoveAt", _rix );
                if ( !_isBatch )
                {
                    ResetDataSource( _list );
                }
            }
            // The visible range is rebuilt against the parent's height. When earlier rows had to
            // be shown to fill the view, the cursor goes to the row above the old current row.
            // Example: current 10 and a back-fill put the cursor on row 9.
            bool _isBackScroll = ResetVisibleRange( Parent.Height, -1, false, true );
            if ( _isBackScroll )
            {
                if ( _startIndex > 0 && _startIndex - 1 < Rows.Count )
                {
                    Rows[ _startIndex - 1 ].Visible = true;
                    CurrentCell = Rows[ _startIndex - 1 ].Cells[ 0 ];
                }
            }
            // Painting resumes; in non-batch mode the grid is shown again.
            IsProcessing = false;
            if ( !_isBatch )
            {
                Visible = true;
            }
            //GC
            GC.Collect();

            return _item;
        }
        #endregion

        #region 行和列的访问性操作

        /// <summary>
        /// 在指定的行和列位置设置访问性
        /// 将使其变为禁用状态
        /// </summary>
        /// <param name="_rowIndex">行索引</param>
        /// <param name="_columnIndex">列索引</param>
        /// <param name="_value">是否禁用</param>
        /// <param name="_tip">禁用提示</param>
        public void SetCellEnable( int _rowIndex, int _columnIndex, bool _value, string _tip = "" )
        {
            // Negative indices return without a change; otherwise the cell is looked up and passed
            // to the cell overload.
            if ( _rowIndex < 0 || _columnIndex < 0 )
            {
                return;
            }
            DataGridViewCell _cell = Rows[ _rowIndex ].Cells[ _columnIndex ];
            SetCellEnable( _cell, _value, _tip );
        }

        /// <summary>
        /// 设置单元格禁用与启用状态
        /// </summary>
        /// <param name="_cell">单元格</param>
        /// <param name="_value">True启用，FALSE禁用</param>
        /// <param name="_tip">提示</param>
        public void SetCellEnable( DataGridViewCell _cell, bool _value, string _tip = "" )
        {
            // Sets the cell's enabled state through the SetEnable extension and replaces its
            // tooltip; the default empty tip clears any earlier one.
            _cell.SetEnable( _value );
            // Only in EatchCellSingleValidate mode does the cell also get the disable colors.
            // Enabling sets both colors back to Empty, so the cell inherits its row, column and
            // default styles again.
            _cell.ToolTipText = _tip;
            //单元格进行了独立访问性设置之后不进行禁用绘制
            if ( DisableMode == CellDisableMode.EatchCellSingleValidate )
            {
                _cell.Style.ForeColor = !_value ? m_disableForeColor : Color.Empty;
                _cell.Style.BackColor = !_value ? m_disableBackColor : Color.Empty;
            }
        }

        #endregion

        #region 选中单元格和状态涉及方法

        /// <summary>
        /// 异步定位当前箭头
        /// </summary>
        /// <param name="_rix">行索引</param>
        /// <param name="_cix">指定列索引</param>
        public void AsyncSetCurrentCell( int _rix, int _cix )
        {
            //为了避免临时变量冲突，所以引入全局变量
            m_currix = _rix;
            // Stores the target in fields because the timer tick reads it later; the selection
            // happens on a later tick, about 50 ms after Start.
            m_curcix = _cix;
            timerSetCurrentCell.Start();
        }

        /// <summary>
        /// 同步定位当前单元格
        /// </summary>
        /// <param name="_rix">行索引</param>
        /// <param name="_cix">指定列索引</param>
        public void ResetCurrentCell( int _rix, int _cix )
        {
            // Uses this class's RowCount, the BindingSource count, which is 0 without a
            // DataSource; in that case CurrentCell is cleared. Negative indices return without a
            // change.
            if ( _rix < 0 || _cix < 0 )
            {
                return;
            }
            var _grid = this;
            // A row index past the end is clamped. Example: 5 rows and _rix 7 put the cursor on
            // row 4.
            if ( _grid.RowCount > 0 )
            {
                if ( _rix <= ( _grid.RowCount - 1 ) )
                {
                    // The row is made visible first, because a cell in a hidden row cannot become
                    // the current cell.
                    _grid.Rows[ _rix ].Visible = true;
                    _grid.CurrentCell = _grid.Rows[ _rix ].Cells[ _cix ];
                }
                else
                {
                    _grid.Rows[ _grid.RowCount - 1 ].Visible = true;
                    _grid.CurrentCell = _grid.Rows[ _grid.RowCount - 1 ].Cells[ _cix ];
                }
            }
            else
            {
                _grid.CurrentCell = null;
            }
        }

        /// <summary>
        /// 重置当前行索引-在处理删除操作之后
        /// </summary>
        /// <param name="_rix">行</param>
        /// <param name="_cix">列</param>
        public void ResetDeleteCurrentRow( int _rix, int _cix = 0 )
        {
            // Needs more than one row. Removing the last row moves the cursor to the row before
            // it. Example: 5 rows and _rix 4 select row 3; any other index stays as given.
            if ( Rows.Count > 1 )
            {
                int _targetIndex = _rix == Rows.Count - 1 ? Rows.Count - 2 : _rix;
                Rows[ _targetIndex ].Visible = true;
                CurrentCell = Rows[ _targetIndex ].Cells[ _cix ];
            }
        }

        /// <summary>
        /// 根据状态选择来刷新Checked列状态
        /// </summary>
        public void RefreshCheckedBySelectedStatus()
        {

            //选择检验列状态
            //获取检验列状态
            //遍历所有行，依次设置Check状态
            if ( !IsExistCheckColumn() )
            {
                return;
            }
            // Copies each row's selection state into the check field of its bound object: selected
            // rows get TrueValue, unselected rows get FalseValue's text, and disabled rows are
            // left alone.
            for ( int i = 0; i < Rows.Count; i++ )
            {
                if ( GetRowEnable( i ) )
                {
                    var _column = Columns[ CheckColumnName ] as DataGridViewCheckBoxColumn;
                    var _trueValue = _column.TrueValue;
                    var _falseValue = _column.FalseValue.ToString();
                    var _data = Rows[ i ].DataBoundItem;
                    // The value is written under the column's DataPropertyName through
                    // SetProperty, and Refresh at the end repaints from the data.
                    var _result = Rows[ i ].Selected ? _trueValue : _falseValue;
                    _data.SetProperty( _column.DataPropertyName, _result );
                }
            }
            Refresh();
        }

        /// <summary>
        /// 根据数据对象刷新DataGridView的选择行
        /// </summary>
        public void RefreshCheckedByData()
        {
            // Colors rows by their check state; it does nothing without a check-box column named
            // by CheckColumnName.
            if ( string.IsNullOrEmpty( CheckColumnName ) )
            {
                return;
            }
            var _column = Columns[ CheckColumnName ] as DataGridViewCheckBoxColumn;
            if ( _column == null )
            {
                return;
            }

            foreach ( DataGridViewRow _row in Rows )
            {
                // A row whose check cell text equals TrueValue's text turns red, any other row
                // black. Both ForeColor and SelectionForeColor are set, so selecting a row keeps
                // its color. Convert.ToString turns a null TrueValue into an empty string.
                _row.DefaultCellStyle.ForeColor = _row.DefaultCellStyle.SelectionForeColor =
                    _row.Cells[ CheckColumnName ].Value != null &&
                    _row.Cells[ CheckColumnName ].Value.ToString() == Convert.ToString( _column.TrueValue ) ? Color.Red : Color.Black;
            }
            Refresh();
        }

        /// <summary>
        /// 根据是否含有指定状态的记录过滤数据
        /// </summary>
        /// <params name="_value">是否选中</params>
        /// <params name="_isIncludeDisable">选择状态对禁用行的影响</params>
        public void SetSelectedStatus( bool _value, bool _isIncludeDisable = false )
        {
            // Disabled rows are always deselected, whatever _value is; enabled rows take _value.
            foreach ( DataGridViewRow _row in Rows )
            {
                bool _isEnable = GetRowEnable( _row.Index );
                if ( !_isEnable )
                {
                    _row.Selected = false;
                    continue;
                }
                _row.Selected = _value;
            }
            Refresh();
        }
        /// <summary>
        /// 判断是否存在未选中的行
        /// </summary>
        /// <returns>返回true或者false</returns>
        /// <params name="_isIncludeDisable">选择状态对禁用行的影响</params>
        public bool IsExistUnSelectedRows( bool _isIncludeDisable = false )
        {
            //是否包含禁用项
            for ( int i = 0; i < Rows.Count; i++ )
            {
                var _row = Rows[ i ];
                //检测两个条件，1部分禁用，全部参与，2部分参与，跳过禁用项
                if ( !_row.Selected )
                {
                    // With _isIncludeDisable false, an unselected disabled row does not count.
                    // Example: rows A (selected) and B (unselected, disabled) give false by
                    // default and true with the flag.
                    if ( _isIncludeDisable || GetRowEnable( i ) )
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 判断是否存在选中的行
        /// </summary>
        /// <returns>返回true或者false</returns>
        /// <params name="_isIncludeDisable">选择状态对禁用行的影响</params>
        public bool IsExistSelectedRows( bool _isIncludeDisable = false )
        {
            //是否包含禁用项
            for ( int i = 0; i < Rows.Count; i++ )
            {
                var _row = Rows[ i ];
                //检测两个条件，1部分禁用，全部参与，2部分参与，跳过禁用项
                if ( _row.Selected )
                {
                    // Mirror of IsExistUnSelectedRows for selected rows: a selected disabled row
                    // counts only when _isIncludeDisable is true.
                    if ( _isIncludeDisable || GetRowEnable( i ) )
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 获得选中的行（类型指定）
        /// </summary>
        /// <typeparam name="T">指定类型</typeparam>
        /// <param name="_isIncludeDisable">是否禁用</param>
        /// <param name="_isCopy">是否深度拷贝数据记录</param>
        /// <returns>指定的泛型列表</returns>
        public List<T> GetSelectedList<T>( bool _isIncludeDisable = false, bool _isCopy = true ) where T : class
        {
            // Returns null when no enabled row is selected or there is no DataSource.
            if ( !IsExistSelectedRows() )
            {
                return null;
            }
            if ( DataSource == null )
            {
                return null;
            }
            object dataSource = GetDataSource();
            dataSource.ConvertObjectToList<object>();
            List<T> result = new List<T>();
            // The loop does not consult GetRowEnable, so once any enabled row is selected,
            // selected disabled rows are included too. A bound item that is not a T is added as
            // null.
            foreach ( DataGridViewRow row in Rows )
            {
                if ( row.Selected )
                {
                    result.Add( row.DataBoundItem as T );
                }
            }
            // With _isCopy, the list is passed through Serial.Copy and the result cast back to a
            // List of T.
            if ( _isCopy )
            {
                return Serial.Copy( result ) as List<T>;
            }
            return result;
        }

        #region Checked状态使用方法

        /// <summary>
        /// 切换选中行的Checked状态
        /// </summary>
        /// <param name="_rowIndex">行索引</param>
        public void SwitchCellCheckStatus( int _rowIndex )
        {
            // Toggles the check value of one enabled row in its bound object. Rows are skipped
            // when the check column is not usable or the row is disabled.
            if ( !IsExistCheckColumn() || !GetRowEnable( _rowIndex ) )
            {
                return;
            }
            var _columnName = CheckColumnName;
            //取值
            var _column = Columns[ CheckColumnName ] as DataGridViewCheckBoxColumn;
            var _trueValue = _column.TrueValue;
            var _falseValue = _column.FalseValue.ToString();
            var _cell = Rows[ _rowIndex ].Cells[ _columnName ];
            // Current state: the exact TrueValue object when the cell text equals TrueValue's
            // text, otherwise FalseValue's text.
            var _data = Rows[ _rowIndex ].DataBoundItem;
            //转换状态
            object m_currentValue = _cell.Value == null || _cell.Value.ToString() != _trueValue.ToString()
                ? _falseValue
                : _trueValue;
            //将状态写会源数据
            object _result = m_currentValue != _trueValue ? _trueValue : _falseValue;
            // Because the state above holds either the TrueValue object itself or the false text,
            // the reference comparison picks the opposite value: checked rows get FalseValue's
            // text, all others TrueValue. It is written under DataPropertyName and Refresh
            // repaints from the data.
            _data.SetProperty( _column.DataPropertyName, _result );
            Refresh();
        }

        /// <summary>
        /// 设置Check状态
        /// </summary>
        /// <params name="_value">参数值</params>
        /// <params name="_isIncludeDisable">是否包含禁用项</params>
        public void SetCheckedStatus( bool _value, bool _isIncludeDisable = false )
        {
            // Writes TrueValue, or FalseValue's text, into every row's bound object, then
            // repaints.
            if ( !IsExistCheckColumn() )
            {
                return;
            }
            var _columnName = CheckColumnName;
            //取值
            var _column = Columns[ _columnName ] as DataGridViewCheckBoxColumn;
            var _trueValue = _column.TrueValue;
            var _falseValue = _column.FalseValue.ToString();

            foreach ( DataGridViewRow _row in Rows )
            {
                // Disabled rows are skipped unless _isIncludeDisable is true.
                if ( !_isIncludeDisable && !GetRowEnable( _row.Index ) )
                {
                    continue;
                }
                var _data = _row.DataBoundItem;
                // Written under the column's DataPropertyName through SetProperty.
                _data.SetProperty( _column.DataPropertyName, _value ? _trueValue : _falseValue );
            }
            Refresh();
        }

        /// <summary>
        /// 获取选中项的主键组合（要求对象属性要存在ID或Code或者制定了PK字段，要求主键是字符串变量）
        /// </summary>
        /// <returns>主键列表</returns>
        public string GetCheckedIds()
        {
            // Takes checked rows from GetCheckedList without disabled rows and without copying,
            // and joins their PrimaryKeyField values with commas.
            List<object> checkedRows = GetCheckedList<object>( false, false );
            string ids = "";
            foreach ( object item in checkedRows )
            {
                // The key is read by the name in PrimaryKeyField; items without a value are left
                // out.
                string id = item.GetValue<string>( PrimaryKeyField );
                if ( !string.IsNullOrEmpty( id ) )
                {
                    // Example: keys A1, an empty key and B2 give A1,B2.
                    if ( ids == "" )
                    {
                        ids = id;
                    }
                    else
                    {
                        ids = ids + "," + id;
                    }
                }
            }
            return ids;
        }

        /// <summary>
        /// 获取被选中的对象列表
        /// </summary>
        /// <typeparam name="T">泛型参数</typeparam>
        /// <params name="_isIncludeDisable">是否包含禁用对象</params>
        /// <params name="_isCopy">是否depcopy结果集对象</params>
        /// <returns>指定泛型的列表</returns>
        public List<T> GetCheckedList<T>( bool _isIncludeDisable = false, bool _isCopy = true ) where T : class
        {
            // Reads the underlying data source, not the grid rows, so every item is checked,
            // including items in hidden rows. Returns null without a usable check column or
            // DataSource.
            if ( !IsExistCheckColumn() || DataSource == null )
            {
                return null;
            }
            //名称
            var _columnName = CheckColumnName;
            //取值_column
            var _check = Columns[ _columnName ] as DataGridViewCheckBoxColumn;
            //源数据
            var _source = GetDataSource();
            // GetDataSource unwraps a BindingSource, and the result is converted to an object list
            // for the scan.
            var _dataList = _source.ConvertObjectToList<object>();

            //反向取值
            List<T> _result = new List<T>();
            int _index = 0;
            foreach ( object _item in _dataList )
            {
                // The check value is read through the column's DataPropertyName, which may be a
                // dotted path, as text.
                string _currentValue = _item.GetComplexProperty<string>( _check.DataPropertyName );
                bool _isEnable = true;//授权标记
                // Without a PrimaryKeyField every item counts as enabled; with one, an item whose
                // key is in the disabled set is left out unless disabled items are asked for.
                if ( !string.IsNullOrEmpty( PrimaryKeyField ) )
                {
                    string _pkValue = _item.GetComplexProperty<string>( PrimaryKeyField );
                    _isEnable = !m_disableDictionary.ContainsKey( _pkValue );
                }
                // Items count as checked when their text equals TrueValue's text.
                if ( _currentValue == _check.TrueValue.ToString() )
                {
                    if ( _isIncludeDisable || _isEnable )
                    {
                        _result.Add( _item as T );
                    }
                }
                _index++;
            }
            // Without copying, the returned items are the bound objects themselves, so changing
            // them changes the grid's data.
            if ( !_isCopy )
            {
                return _result;
            }
            //Depcopy
            List<T> finalResult = new List<T>();
            // Each item is copied on its own through Serial.Copy.
            foreach ( T item in _result )
            {
                var copyItem = Serial.Copy( item ) as T;
                finalResult.Add( copyItem );
            }
            // The copies get FalseValue under the column name, so the returned items come back
            // unchecked; the bound originals keep their state.
            foreach ( var item in finalResult )
            {
                item.SetProperty( _columnName, _check.FalseValue );
            }
            return finalResult;
        }

        /// <summary>
        /// 判断是否存在Unchecked行
        /// </summary>
        /// <describe>
        /// 引用当前的状态和GetCheckDropList类似，
        /// 唯一区别就是GetCheckDropList放回die结果集合，
        /// 此方法返回true或者false
        /// </describe>
        /// <params name="_isIncludeDisable">是否包含禁用项</params>
        /// <returns>是否存在未选中的记录</returns>
        public bool IsExistUnCheckRows( bool _isIncludeDisable = false )
        {
            // Returns false without a usable check column, without a DataSource, or when the
            // source has no items.
            if ( !IsExistCheckColumn() || DataSource == null || DataSource.GetCount() == 0 )
            {
                return false;
            }
            //名称
            var _columnName = CheckColumnName;
            //取值_column
            var _check = Columns[ _columnName ] as DataGridViewCheckBoxColumn;
            //源数据
            var _source = GetDataSource();
            var _dataList = _source.ConvertObjectToList<object>();

            //反向取值
            foreach ( object _item in _dataList )
            {
                string _currentValue = _item.GetComplexProperty<string>( _check.DataPropertyName );
                // Without a PrimaryKeyField, or when the key value is null, the item counts as
                // enabled.
                string _pkValue = string.IsNullOrEmpty( PrimaryKeyField ) ? null : _item.GetComplexProperty<string>( PrimaryKeyField );
                bool _isEnable = _pkValue == null || !m_disableDictionary.ContainsKey( _pkValue );
                // Only a value equal to FalseValue's text counts as unchecked, so an item holding
                // null or some other value counts as neither checked nor unchecked.
                if ( _currentValue == _check.FalseValue.ToString() )
                {
                    if ( _isIncludeDisable || _isEnable )
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 判断是否存在选中行
        /// </summary>
        /// <describe>
        /// 引用当前的状态和GetCheckDropList类似，
        /// 唯一区别就是GetCheckDropList放回die结果集合，
        /// 此方法返回true或者false
        /// </describe>
        /// <params name="_isIncludeDisable">是否包含禁用项</params>
        /// <returns>是否存在选中的记录</returns>
        public bool IsExistCheckRows( bool _isIncludeDisable = false )
        {
            // Same scan as IsExistUnCheckRows, but it looks for TrueValue: it reports true on the
            // first enabled checked item, or any checked item when _isIncludeDisable is set.
            if ( !IsExistCheckColumn() )
            {
                return false;
            }
            if ( DataSource == null || DataSource.GetCount() == 0 )
            {
                return false;
            }
            //名称
            var _columnName = CheckColumnName;
            //取值_column
            var _check = Columns[ _columnName ] as DataGridViewCheckBoxColumn;
            //源数据
            var _source = GetDataSource();
            var _dataList = _source.ConvertObjectToList<object>();

            //反向取值
            foreach ( object _item in _dataList )
            {
                string _currentValue = _item.GetComplexProperty<string>( _check.DataPropertyName );
                string _pkValue = string.IsNullOrEmpty( PrimaryKeyField ) ? null : _item.GetComplexProperty<string>( PrimaryKeyField );
                // A null key counts as enabled, so items without a key are never filtered out as
                // disabled.
                bool _isEnable = _pkValue == null || !m_disableDictionary.ContainsKey( _pkValue );
                // Compared as text, so the type of the stored value does not matter as long as its
                // text matches.
                if ( _currentValue == _check.TrueValue.ToString() )
                {
                    if ( _isIncludeDisable || _isEnable )
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 设置选中状态的所有记录为指定的值
        /// </summary>
        /// <params name="_columnName">列名称</params>
        /// <params name="_value">值</params>
        public void SetCheckedRowsValue( string _columnName, object _value )
        {
            // Includes disabled rows and skips copying, so the value goes into the bound objects
            // themselves under the given property name.
            List<object> checkedList = GetCheckedList<object>( true, false );
            foreach ( object item in checkedList )
            {
                item.SetProperty( _columnName, _value );
            }
            Refresh();
        }

        #endregion

        #region 自定义高度适应方法

        /// <summary>
        /// 获取与控件大小相等的高度
        /// </summary>
        /// <params name="_oy">offset at y axis</params>
        /// <returns>返回根据大小计算的，表格适合的高度</returns>
        public int GetFitHeight( int _oy )
        {
            //填充理论索引
            int _height = ColumnHeadersHeight;
            // Adds, for every row, its divider, its height and _oy to the header height; hidden
            // rows count as well. Example: header 25 and three 23-pixel rows with no divider and
            // _oy 1 give 25 + 72 = 97.
            foreach ( DataGridViewRow _row in Rows )
            {
                _height += _row.DividerHeight + _row.Height + _oy;
            }
            return _height;
        }

        /// <summary>
        /// 根据数据记录条数重置控件的高度
        /// （将滚动条置于顶部）
        /// </summary>
        /// <params name="_oy">误差</params>
        public void ResetFitHeight( int _oy )
        {
            // Sizes the control to hold all rows, so no vertical scrolling is needed.
            Height = GetFitHeight( _oy );
        }

        #endregion

        #region 行访问性操作方法

        /// <summary>
        /// 支持根据POCO外部数据源批量设置行访问性
        /// </summary>
        /// <param name="_olist">重构对象IEnumerbale</param>
        /// <param name="_value">授权值</param>
        /// <exception cref="对象支持Linq和非Linq写法">POCO对象必须有PK字段指定的属性名称</exception>
        public void SetRowsEnable( object _olist, bool _value )
        {
            // Without PrimaryKeyField or DataSource nothing changes.
            if ( string.IsNullOrEmpty( PrimaryKeyField ) || DataSource == null )
            {
                return;
            }
            //范型化对象
            var _list = _olist as IEnumerable<object>;

            // The cast works for lists of reference types, such as a List of a class, through
            // covariance. A list of value types or a DataTable fails the cast and the method
            // returns.
            if ( _list == null )
            {
                return;
            }
            //取值
            Dictionary<string, bool> _keys = m_disableDictionary;
            //process
            foreach ( var _item in _list )
            {
                // Items whose key property is missing or null are skipped.
                var _id = _item.GetProperty<string>( PrimaryKeyField, null );
                if ( _id != null )
                {
                    // Disabling adds the key once; a key that is already there is left as it is.
                    if ( !_value )
                    {
                        if ( !_keys.ContainsKey( _id ) )
                        {
                            _keys.Add( _id, true );
                        }
                        continue;
                    }
                    // Enabling removes the key if present; an unknown key is ignored.
                    if ( _keys.ContainsKey( _id ) )
                    {
                        _keys.Remove( _id );
                    }
                }
            }
            //重载
            Refresh();
        }

        /// <summary>
        /// 清除授权状态
        /// </summary>
        public void CleareRowsEnable()
        {
            // Removes every key, so every row counts as enabled again.
            m_disableDictionary.Clear();
            Refresh();
        }

        /// <summary>
        /// 根据序号设置指定的行是否可用
        /// </summary>
        /// <param name="_rix">行索引</param>
        /// <param name="_value">禁用样式</param>
        public void SetRowEnable( int _rix, bool _value )
        {
            // The index is checked against the source's item count; negative indices are not
            // caught here.
            if ( DataSource == null || _rix > DataSource.GetCount() - 1 )
            {
                return;
            }
            var _item = Rows[ _rix ].DataBoundItem;
            // The key is read by the name in PrimaryKeyField.
            string _id = _item.GetValue<string>( PrimaryKeyField );
            //取键禁用状态
            bool _isContain = m_disableDictionary.ContainsKey( _id );

            //集合为空或不含当前键并且授权参量指定为禁用的情况下写入禁用
            if ( !_isContain && !_value )
            {
                // Adds the key only when the row is being disabled and is not already disabled;
                // the stored bool is not read anywhere.
                m_disableDictionary.Add( _id, _value );
            }
            //清理已有禁用
            if ( _value )
            {
                //如果存在禁用则清除状态
                if ( _isContain )
                {
                    // Enabling removes the key if it is present.
                    m_disableDictionary.Remove( _id );
                }
            }

            Refresh();
        }

        /// <summary>
        /// 获取指定行的访问性状态
        /// </summary>
        /// <param name="_rix">行索引</param>
        /// <returns>访问性状态</returns>
        public bool GetRowEnable( int _rix )
        {
            //未指定主键或数据源时默认启用
            if ( string.IsNullOrEmpty( PrimaryKeyField ) || DataSource == null )
            {
                // Without a key field or DataSource every row counts as enabled, so the selection
                // and check methods then treat all rows alike.
                return true;
            }
            var _item = Rows[ _rix ].DataBoundItem;
            // A row is disabled exactly when its key text is in the disabled set.
            string _id = _item.GetValue<string>( PrimaryKeyField );
            bool _result = m_disableDictionary.ContainsKey( _id );
            return !_result;
        }

        /// <summary>
        /// 判断某主键值得项是否存在于表格中
        /// </summary>
        /// <param name="_id">主键值</param>
        /// <returns>如果存在则为True，如果不存在则为False</returns>
        public bool IsExistRow( string _id )
        {
            // Linear scan: each row's key text is compared with _id using Equals, and the first
            // match returns true.
            foreach ( DataGridViewRow _row in Rows )
            {
                var _item = _row.DataBoundItem;
                if ( _item.GetValue<string>( PrimaryKeyField ).Equals( _id ) )
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 获取包含在表格中的对象列表
        /// </summary>
        /// <typeparam name="T">列表对象类型</typeparam>
        /// <returns>List（返回列表）</returns>
        public List<T> GetDataList<T>() where T : class
        {
            // Returns one entry per grid row, hidden rows included; a bound item that is not a T,
            // or an unbound row, gives null.
            List<T> result = new List<T>();
            foreach ( DataGridViewRow _row in Rows )
            {
                result.Add( _row.DataBoundItem as T );
            }
            return result;
        }

        /// <summary>
        /// 获取当前单元格所包含的对象
        /// </summary>
        /// <typeparam name="T">泛型参数</typeparam>
        /// <returns>泛型参数对象</returns>
        public T GetCurrentData<T>() where T : class
        {
            // Null when there is no current row or its bound item is not a T.
            if ( CurrentRow != null )
            {
                return CurrentRow.DataBoundItem as T;
            }

            return null;
        }

        /// <summary>
        /// 获取当前焦点单元格的编辑状态
        /// </summary>
        /// <returns>编辑状态</returns>
        public bool GetCurrentCellModifyStatus()
        {
            return GridTool.GetCurrentCellModifyStatus( this );
        }

        /// <summary>
        /// 切换指定行的收缩状态
        /// </summary>
        /// <param name="_rix">行索引</param>
        /// <param name="_isCollapsed">是否收缩</param>
        public void SwitchTreeRowStatus( int _rix, bool _isCollapsed )
        {
            // Passes the state straight to EcRows, which does nothing when the tree config is
            // incomplete or the index is negative.
            EcRows( _rix, _isCollapsed );
        }
        #endregion

        /// <summary>
        /// 异步刷新控件
        /// </summary>
        public void AsyncRefresh()
        {
            // Hands a by-name call to Refresh to UIAssistor.AsyncCall with the argument 100, so
            // renaming Refresh would break the call.
            UIAssistor.AsyncCall( this, "Refresh", null, 100 );
        }

        #endregion

        #endregion

        #region 重载方法

        /// <summary>
        /// 背景绘制事件
        /// </summary>
        /// <param name="e">事件参数</param>
        protected override void OnPaintBackground( PaintEventArgs e )
        {
            // While IsProcessing is set outside the designer, the background is not painted at
            // all.
            if ( !DesignMode && IsProcessing )
            {
                return;
            }
            // The base background painting is not called; the clip area is filled with white
            // whatever BackgroundColor is.
            ClearBackground( e.Graphics, e.ClipRectangle );
        }

        /// <summary>
        /// 绘制事件覆盖绘制DataGridView的自定义交叉行效果
        /// </summary>
        /// <param name="e">绘图参数</param>
        protected override void OnPaint( PaintEventArgs e )
        {
            // Skips all painting while a removal is in progress, so half-updated rows are not
            // drawn.
            if ( !DesignMode && IsProcessing )
            {
                return;
            }

            base.OnPaint( e );
            Graphics _graphics = e.Graphics;
            _graphics.SmoothingMode = SmoothingMode.HighSpeed;
            // With a FixedSingle border, a one-pixel frame in CellBorderColor is drawn over the
            // base output.
            if ( BorderStyle == BorderStyle.FixedSingle )
            {
                // Width and height minus 1 keep the right and bottom edges of the frame inside the
                // control.
                Rectangle _rect = new Rectangle( 0, 0, this.Bounds.Width - 1, this.Bounds.Height - 1 );
                e.Graphics.DrawRectangle( new Pen( CellBorderColor ), _rect );
            }
            GC.Collect();
        }

        /// <summary>
        /// 单元格绘制中的事件
        /// </summary>
        /// <param name="e">事件参数</param>
        protected override void OnCellPainting( DataGridViewCellPaintingEventArgs e )
        {
            // Every path sets e.Handled, so the base never paints a cell; all cell visuals come
            // from CellDrawTool.
            Rectangle _rect = e.CellBounds;
            // Every cell is first filled with the grid BackgroundColor, so skipped or partly drawn
            // cells show plain background.
            e.Graphics.FillRectangle( new SolidBrush( base.BackgroundColor ), _rect );

            // Hidden rows, and rows above the recorded first row while suspended, get only a
            // border drawn.
            bool _isHide = this.IsHide(e);
            if ( _isHide )
            {
                CellDrawTool.DrawDataCellBorder( this, e, 0, e.Graphics, true, false );
                e.Handled = true;
                return;
            }
            //先兼容当前选择的索引行的样式修改，因为它们会在最后一行显示老的样式
            bool _isFocusedRow = CurrentCell != null && ( CurrentCell.RowIndex == e.RowIndex );
            // Header cells are skipped when the header row has zero height or is hidden.
            bool _isSkipColumnHead = e.RowIndex < 0 && ( ColumnHeadersHeight == 0 || ( !ColumnHeadersVisible ) );
            //下面的条件是为了兼容DataGridView获得焦点以后，用户第一次双击的时候，
            //会先走一个单元格的编辑状态，呈现一个默认的样式
            if ( DesignMode || IgnoreCustomDraw || IsProcessing || _isSkipColumnHead || ( IsResetingDataSource && _isFocusedRow != false ) )
            {
                // Nothing is drawn in design mode, with IgnoreCustomDraw set, during a removal,
                // for a skipped header, or for the current row's cells while IsResetingDataSource
                // is set.
                e.Handled = true;
                return;
            }

            // Text quality comes from TextQuality and applies to all custom drawing below.
            e.Graphics.TextRenderingHint = TextQuality;
            //表头绘制
            if ( e.RowIndex == -1 )
            {
                CellDrawTool.DrawColumnHeaderCell( this, e );
            }
            else if ( e.ColumnIndex == -1 )
            {
                CellDrawTool.DrawRowHeaderCell( this, e );
            }
            else
            {
                // With IsIgnoreHalfRow, a data cell whose bottom would pass the control Height by
                // more than 2 pixels is not drawn. Example: Height 200 and a cell from 190 with
                // height 23 reach 213, past 202, so it is skipped.
                if ( IsIgnoreHalfRow )
                {
                    Rectangle _rect1 = e.CellBounds;
                    if ( _rect1.Top + e.CellBounds.Height > this.Height + 2 )
                    {
                        e.Handled = true;
                        return;
                    }
                }
                CellDrawTool.DrawDataCell( this, e );
            }
            // The column header row uses the header drawer, the row header column the row header
            // drawer, and all other cells the data cell drawer.
            e.Handled = true;
        }

        /// <summary>
        /// 启用状态更改事件
        /// 疑问：
        /// 为什么有的重载走了handled = true;
        /// 为什么有的重载仍然走了handled = false;
        /// handled赋值True的影响：
        /// 基类可以跳过自己的事件业务逻辑走回调handled = base.FuncName(e) 处理
        /// handled赋值false的影响：
        /// 基类默认流程仍然会被执行
        /// 本方法目标：
        /// 改变默认禁用颜色
        /// </summary>
        /// <param name="e">参数</param>
        protected override void OnEnabledChanged( EventArgs e )
        {
            //调用基类方法
            base.OnEnabledChanged( e );
            // The current cell is cleared whenever Enabled changes.
            CurrentCell = null;
            //存储与当前默认样式不符的颜色值
            if ( m_defaultForeColor.IsEmpty )
            {
                // The enabled colors are captured the first time, before any disabled colors
                // overwrite them, so going from enabled to disabled and back restores what was
                // there.
                m_defaultForeColor = DefaultCellStyle.ForeColor;
                m_defaultBackColor = DefaultCellStyle.BackColor;
                m_defaultHeaderForeColor = ColumnHeadersDefaultCellStyle.ForeColor;
                m_defaultHeaderBackColor = ColumnHeadersDefaultCellStyle.BackColor;
            }

            // Disabling switches the control, default cell and header colors to the disable
            // colors.
            if ( !Enabled )
            {
                ForeColor = DisableForeColor;
                BackgroundColor = DisableBackColor;
                DefaultCellStyle.ForeColor = DisableForeColor;
                DefaultCellStyle.BackColor = DisableBackColor;
                ColumnHeadersDefaultCellStyle.ForeColor = DisableForeColor;
                ColumnHeadersDefaultCellStyle.BackColor = DisableBackColor;
            }
            else
            {
                // Enabling restores the captured colors.
                ForeColor = m_defaultForeColor;
                BackgroundColor = m_defaultBackColor;
                DefaultCellStyle.ForeColor = m_defaultForeColor;
                DefaultCellStyle.BackColor = m_defaultBackColor;
                ColumnHeadersDefaultCellStyle.ForeColor = m_defaultHeaderForeColor;
                ColumnHeadersDefaultCellStyle.BackColor = m_defaultHeaderBackColor;
            }
        }

        /// <summary>
        /// 覆写进入事件
        /// 以便继续绘制逻辑
        /// </summary>
        /// <param name="e">事件参数</param>
        protected override void OnEnter( EventArgs e )
        {
            base.OnEnter( e );
            // Captures the row template's selection colors each time the grid is entered.
            m_selectForeColor = RowTemplate.DefaultCellStyle.SelectionForeColor;
            m_selectBackColor = RowTemplate.DefaultCellStyle.SelectionBackColor;
        }

        /// <summary>
        /// 获得焦点状态事件
        /// </summary>
        /// <param name="e">参数</param>
        protected override void OnGotFocus( EventArgs e )
        {
            base.OnGotFocus( e );
        }

        /// <summary>
        /// 失去焦点
        /// 当HideSelection为True时清空当前单元格
        /// </summary>
        /// <param name="e">参数</param>
        protected override void OnLostFocus( EventArgs e )
        {
            base.OnLostFocus( e );
            // When HideSelection is true, losing focus clears the current cell.
            if ( HideSelection )
            {
                CurrentCell = null;
            }
        }

        /// <summary>
        /// 键按下事件
        /// </summary>
        /// <param name="e">事件参数</param>
        protected override void OnKeyDown( KeyEventArgs e )
        {
            //屏蔽回车事件后无法换行
            if ( SuppressKeyPress )
            {
                // With SuppressKeyPress set, every key, not only Enter, is suppressed and goes
                // only to PressKeyDown; the base handler does not run, so grid keyboard navigation
                // is off.
                e.SuppressKeyPress = true;
                if ( PressKeyDown != null )
                {
                    PressKeyDown( this, e );
                }
                return;
            }
            //非处理状态访问
            TimeSpan span = ( DateTime.Now - m_lastEnterTime );
            // The timestamp is updated for every key, including dropped ones. A held key repeating
            // every 30 ms therefore stays within 50 ms of the previous press, and every repeat
            // after the first is dropped.
            m_lastEnterTime = DateTime.Now;
            //如果连续无状态得按键，则屏蔽处理
            if ( span.TotalMilliseconds < 50 )
            {
                // A key within 50 ms of the previous one is marked handled and not passed on.
                e.Handled = true;
                return;
            }
            //自定义事件：
            //主要是让按键事件后重绘在WINDOWS下
            //避免不能即时重绘的问题
            if ( CustomKeyDown != null )
            {
                // CustomKeyDown runs before the base handler, so it sees the key before the grid
                // reacts to it.
                CustomKeyDown( this, e );
            }
            // The base handler runs unless CustomKeyDown or an earlier step has returned.
            base.OnKeyDown( e );
        }

        /// <summary>
        /// 当前单元格改变事件Current cell changed.
        /// </summary>
        /// <param name="e">参数</param>
        protected override void OnCurrentCellChanged( EventArgs e )
        {
            // While suspended, neither the base event nor the custom events are raised.
            if ( IsSuspending )
            {
                return;
            }
            base.OnCurrentCellChanged( e );
            // Every current-cell change repaints the whole grid.
            Refresh();
            if ( CurrentCell != null )
            {
                if ( CustomCurrentCellChanged != null )
                {
                    // CustomCurrentCellChanged fires when the row or column changed. Example:
                    // moving from row 3 column 1 to row 3 column 2 raises only this one; moving to
                    // row 4 column 2 raises both.
                    if ( m_lastRowIndex != CurrentCell.RowIndex || m_lastColIndex != CurrentCell.ColumnIndex )
                    {
                        CustomCurrentCellChanged( this, e );
                    }
                }
                if ( CustomCurrentRowChanged != null )
                {
                    // CustomCurrentRowChanged fires only when the row index differs from the last
                    // one.
                    if (  m_lastRowIndex != CurrentCell.RowIndex )
                    {
                        CustomCurrentRowChanged(this, e);
                    }
                }
                // Only non-null current cells are recorded; when CurrentCell becomes null the old
                // indices stay until RestLastCell runs.
                m_lastRowIndex = CurrentCell.RowIndex;
                m_lastColIndex = CurrentCell.ColumnIndex;
            }
            // Schedules RestLastCell by name through UIAssistor.AsyncCall with the argument 500,
            // so renaming that private method would break the call.
            UIAssistor.AsyncCall( this, "RestLastCell", null, 500 );
        }
        /// <summary>
        /// 异步重置上次单元格链接
        /// </summary>
        private void RestLastCell()
        {
            // Runs only when scheduled by name from OnCurrentCellChanged. If no cell is current by
            // then, the last indices reset to -1, so returning to the same cell later raises the
            // custom events again.
            if ( CurrentCell == null )
            {
                m_lastRowIndex = -1;
                m_lastColIndex = -1;
            }
        }

        /// <summary>
        /// 覆写表头单元格单击
        /// </summary>
        /// <param name="e">参数</param>
        protected override void OnColumnHeaderMouseClick( DataGridViewCellMouseEventArgs e )
        {
            // The base handling runs first; then a left click on a column with a filter config
            // toggles its filter form.
            base.OnColumnHeaderMouseClick( e );
            if ( e.ColumnIndex < 0 )
            {
                return;
            }

            // Only the left button opens the filter; other buttons get the base behavior only.
            if ( e.Button == MouseButtons.Left )
            {
                if ( DataGridViewColumnExtension.GetFilter( Columns[ e.ColumnIndex ] ) != null )
                {
                    ShowFilterForm( e.RowIndex, e.ColumnIndex );
                }
            }
        }

        protected override void OnCellValueNeeded( DataGridViewCellValueEventArgs e )
        {
            // The base raises CellValueNeeded to subscribers first; SetCellValue may then
            // overwrite e.Value, and AfterCellValueNeeded sees the final value.
            base.OnCellValueNeeded( e );
            //条件检测
            if ( Columns.Count <= e.ColumnIndex || e.RowIndex < 0 || e.ColumnIndex < 0 )
            {
                return;
            }

            try
            {
                // Any exception from SetCellValue or the handler is swallowed, and e.Value keeps
                // whatever was set before it.
                SetCellValue( e );

                if ( AfterCellValueNeeded != null )
                {
                    AfterCellValueNeeded( this, e );
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 单元格值发生变化事件
        /// </summary>
        /// <param name="e">参数</param>
        protected override void OnCellValueChanged( DataGridViewCellEventArgs e )
        {
            // Data cells of columns without a DataPropertyName, and header cells, raise no
            // CellValueChanged event.
            if ( e.RowIndex >= 0 && e.ColumnIndex >= 0 && !string.IsNullOrEmpty( Columns[ e.ColumnIndex ].DataPropertyName ) )
            {
                base.OnCellValueChanged( e );
            }
            // For bound data cells the changed value is written into the bound object through
            // SaveCellValue.
            if ( e.RowIndex >= 0 && e.ColumnIndex >= 0 && !string.IsNullOrEmpty( Columns[ e.ColumnIndex ].DataPropertyName ) )
            {
                SaveCellValue( e );
            }
        }

        /// <summary>
        /// 单元格进入事件
        /// </summary>
        /// <param name="e">参数</param>
        protected override void OnCellEnter( DataGridViewCellEventArgs e )
        {
            base.OnCellEnter( e );
        }

        /// <summary>
        /// 单元格离开事件
        /// </summary>
        /// <param name="e">参数</param>
        protected override void OnCellLeave( DataGridViewCellEventArgs e )
        {
            base.OnCellLeave( e );
        }

        /// <summary>
        /// 当鼠标单击是触发
        /// </summary>
        /// <param name="e">参数</param>
        protected override void OnCellClick( DataGridViewCellEventArgs e )
        {
            // In ListView mode a click on an empty slot is dropped completely, including the base
            // CellClick event.
            if ( ViewMode == GridViewMode.ListView && e.RowIndex >= 0 && Rows[ e.RowIndex ].Cells[ e.ColumnIndex ].Value == null )
            {
                return;
            }

            // Header clicks stop after the base handling.
            base.OnCellClick( e );
            if ( e.RowIndex < 0 )
            {
                return;
            }
            int _rix = e.RowIndex;
            int _cix = e.ColumnIndex;
            var _config = m_treeConfig;
            //判断是否需要收缩或者扩张
            HotArea _area = m_mouseDownArea;
            // The mouse-down hot area is read and cleared, so it affects only this click.
            m_mouseDownArea = null;
            //判断是否满足按钮点击条件
            bool _isEc = ValidateTreeConfig() &&
                         ( ( _cix == -1 && _config.RowSpanPropertyName == "RowHeader" )
                           || ( _cix != -1 && Columns[ _cix ].Name == _config.EcIconPropertyName ) );
            // The tree toggle runs for a row header click when RowSpanPropertyName is the literal
            // RowHeader, or for the column named by EcIconPropertyName, unless IsIgnoreEc is set
            // or the click began on a hot area. It flips the row between expanded and collapsed.
            if ( _isEc && !IsIgnoreEc && _area == null )
            {
                var _isCollaspe = GetRowEcStatus( _rix );
                EcRows( _rix, !_isCollaspe );
            }

            //声明一个远控鼠标事件
            if ( AfterCellClick != null )
            {
                //检测单击事件速度
                if ( ( DateTime.Now - m_lastClickTime ).TotalMilliseconds >= ClickSpeedSpan )
                {
                    // AfterCellClick fires only when at least ClickSpeedSpan milliseconds passed
                    // since the previous click. The time is recorded on every click, so clicks
                    // every 100 ms with a span of 300 raise the event only for the first one.
                    AfterCellClick( this, e );
                }
            }
            //记录最近的一个单击事件事件
            m_lastClickTime = DateTime.Now;
        }

        /// <summary>
        /// 单元格鼠标进入事件
        /// </summary>
        /// <param name="e">事件参数</param>
        protected override void OnCellMouseEnter( DataGridViewCellEventArgs e )
        {
            base.OnCellMouseEnter( e );
            // Only column header cells with a column index above 0 are checked; a filterable
            // column shows the hand cursor.
            if ( e.RowIndex < 0 && e.ColumnIndex > 0 )
            {
                // The hand cursor is set only if it is not already the cursor.
                if ( DataGridViewColumnExtension.GetFilter( Columns[ e.ColumnIndex ] ) != null && Cursor != Cursors.Hand )
                {
                    Cursor = Cursors.Hand;
                }
            }
        }

        /// <summary>
        /// 鼠标在单元格中移动事件
        /// </summary>
        /// <param name="e">事件</param>
        protected override void OnCellMouseMove( DataGridViewCellMouseEventArgs e )
        {
            base.OnCellMouseMove( e );
            // The hot area comes from the mouse position within the cell.
            HotArea _area = GetHotArea( e );
            if ( _area != null && _area.Enable )
            {
                // Marks the area as hovered and shows the hand cursor when cursor changes are
                // allowed.
                _area.IsIn = true;
                if (IsChangeCursorWhenMouseMove)
                {
                    Cursor = Cursors.Hand;
                } 
            }
            else
            {
                if ( _area != null )
                {
                    _area.IsIn = false;
                }
                // Outside an enabled area the previously found area is unmarked, and the cursor
                // returns to the default when cursor changes are allowed.
                if ( IsChangeCursorWhenMouseMove )
                {
                    Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// 鼠标离开事件
        /// </summary>
        /// <param name="e">参数</param>
        protected override void OnCellMouseLeave( DataGridViewCellEventArgs e )
        {
            // Resets the cursor whether or not IsChangeCursorWhenMouseMove is set.
            Cursor = Cursors.Default;
            base.OnCellMouseLeave( e );
        }

        /// <summary>
        /// 鼠标按下事件
        /// </summary>
        /// <param name="e">事件参数</param>
        protected override void OnCellMouseDown( DataGridViewCellMouseEventArgs e )
        {
            //clear,otherwise may be result to multi click event at the speed span
            m_mouseDownArea = null;
            // The time since the last mouse-down is measured before any early return, and the
            // timestamp is updated even for presses that return early.
            var _timeSpan = ( DateTime.Now - m_beforeCellClickTime );
            m_beforeCellClickTime = DateTime.Now;
            //主动重写OnCellMouseDown事件后DataGridView类将失去智能Selected过滤的功能
            //比如：Rows[1].Visible = false;虽然会将行索引隐藏，但是如果当前项是隐藏行，
            //则潜意识的默认行为是继续显示行索引【1】
            //当然，如果你自己设置了CurrentCell索引，那么属于合法手动操作
            if ( e.RowIndex >= 0 && e.ColumnIndex >= 0 )
            {
                // In ListView mode a press on an empty slot stops here, before selection, focus or
                // the base handling.
                if ( ViewMode == GridViewMode.ListView && Rows[ e.RowIndex ].Cells[ e.ColumnIndex ].Value == null )
                {
                    return;
                }
            }

            if ( IsApplyCustomMutilSelect && !string.IsNullOrEmpty( CheckColumnName ) )
            {
                // Runs before the base handling moves CurrentCell, so CurrentCell is still the
                // previously current row, which serves as the anchor for a Shift range.
                ApplyCustomMutilSelect( e.RowIndex );
            }

            if ( IsSetFocusWhenClick )
            {
                // Focus is moved to the grid before the base handling when IsSetFocusWhenClick is
                // true.
                Focus();
            }

            // The current row before the press is stored for OnCellMouseUp and also passed to
            // BeforeButtonClick.
            int _beforeCurrentIndex = m_beforeMouseDownCurrentIndex = CurrentCell == null ? -1 : CurrentCell.RowIndex;
            base.OnCellMouseDown( e );
            // The hot area under the press is stored so OnCellClick can skip the tree toggle for
            // clicks that started on a button area.
            var _area = m_mouseDownArea = GetHotArea( e );
            Button _buttonSender = null;
            if ( _area != null && _area.Enable && BeforeButtonClick != null && e.Button == MouseButtons.Left )
            {
                // BeforeButtonClick gets a throwaway Button whose Name is the area's Action, for a
                // left press on an enabled area only.
                _buttonSender = new Button();
                _buttonSender.Name = _area.Action;
                BeforeButtonClick( Rows[ e.RowIndex ].Cells[ e.ColumnIndex ], _buttonSender, _beforeCurrentIndex );
            }
            //声明一个远控鼠标事件
            var _currentSpan = _timeSpan;
            // AfterCellMouseDownClick is throttled by ClickSpeedSpan and gets the button built
            // above, or null.
            if ( AfterCellMouseDownClick != null && _currentSpan.TotalMilliseconds >= ClickSpeedSpan )
            {
                AfterCellMouseDownClick( this, e, _buttonSender );
            }
        }

        /// <summary>
        /// 鼠标抬起事件
        /// </summary>
        /// <param name="e">参数</param>
        protected override void OnCellMouseUp( DataGridViewCellMouseEventArgs e )
        {
            // After the base handling, releasing over an enabled hot area raises AfterButtonClick,
            // whichever button was used and wherever the press happened.
            base.OnCellMouseUp( e );
            var _area = GetHotArea( e );
            // The handler gets a throwaway Button named by the area's Action and the row that was
            // current before the matching mouse-down.
            if ( _area != null && _area.Enable && AfterButtonClick != null )
            {
                Button _buttonSender = new Button();
                _buttonSender.Name = _area.Action;
                AfterButtonClick( Rows[ e.RowIndex ].Cells[ e.ColumnIndex ], _buttonSender, m_beforeMouseDownCurrentIndex );
            }
        }

        /// <summary>
        /// 光标改变事件
        /// </summary>
        /// <param name="e">参数</param>
        protected override void OnCursorChanged( EventArgs e )
        {
            base.OnCursorChanged( e );
        }
        #endregion

        #region 内部方法

        /// <summary>
        /// 创建风格列
        /// </summary>
        /// <params name="_column">复合列</params>
        private void CreateStyleColumn( DataGridViewCrossColumn _column )
        {
            // Recursive depth-first expansion: nested cross columns are expanded in place, so the
            // leaf columns keep their left-to-right order.
            foreach ( DataGridViewColumn _col in _column.Columns )
            {
                if ( _col is DataGridViewCrossColumn )
                {
                    CreateStyleColumn( _col as DataGridViewCrossColumn );
                    continue;
                }
                Columns.Add( _col );
            }
        }

        /// <summary>
        /// 设置单元格的值
        /// </summary>
        /// <param name="e">单元格事件参数</param>
        private void SetCellValue( DataGridViewCellValueEventArgs e )
        {
            //条件检测
            if ( Columns.Count <= e.ColumnIndex || e.RowIndex < 0 || e.ColumnIndex < 0 )
            {
                return;
            }
            // Overrides display values for special column types matched by runtime type name, and
            // for dotted property paths. A column class with a different name, including a
            // subclass, goes to the general path at the end.
            var _grid = this;
            DataGridViewRow _tr = _grid.Rows[ e.RowIndex ];
            DataGridViewColumn _column = _grid.Columns[ e.ColumnIndex ];
            string _columnTypeName = _column.GetType().Name;
            switch ( _columnTypeName )
            {
                case "DatGridViewWinSelectColumnEx":
                    {
                        //为自定义选择列赋值
                        var winSelect = _column as DatGridViewWinSelectColumnEx;
                        // The display text is taken from the row's source item through
                        // DisplayMember, and only when both DisplayMember and ValueMember are set.
                        if ( !string.IsNullOrEmpty( winSelect.DisplayMember ) && !string.IsNullOrEmpty( winSelect.ValueMember ) )
                        {
                            // The row index is used as the index into the data source, so grid
                            // rows and source items have to be in the same order.
                            var _dataSourceItem = DataSource.GetDataSourceItem( e.RowIndex );
                            object _find = _dataSourceItem.GetComplexProperty( winSelect.DisplayMember );
                            e.Value = _find;
                        }
                        return;
                    }
                case "DatGridViewComboBoxColumnEx":
                    {
                        //动态更改值
                        var comboBoxCustom = _column as DatGridViewComboBoxColumnEx;
                        // Only DisplayMember is needed here; the value shown is that member of the
                        // row's source item.
                        if ( !string.IsNullOrEmpty( comboBoxCustom.DisplayMember ) )
                        {
                            var _dataSourceItem = DataSource.GetDataSourceItem( e.RowIndex );
                            object find = _dataSourceItem.GetComplexProperty( comboBoxCustom.DisplayMember );
                            e.Value = find;
                        }
                        return;
                    }
                case "DataGridViewCheckBoxListColumnEx":
                    {
                        //动态步骤：
                        //1-获取当前行选定显示内容
                        //2-同步到外部Combobox中
                        //3-通过外部Combobox的选择标记获取列表值
                        //4-指定List<Row>外部数据表列表
                        //5-调用DataGridViewComboBoxCellEx的RefreshByManual方法，手动刷新其控件内部Items集合
                        //6-在RowPostPaint中自动完成视图同步
                        var comboBoxCustom = _column as DataGridViewCheckBoxListColumnEx;
                        // Without DataSourceMarkMember the column behaves like the combo column;
                        // without DisplayMember either, the base value stays.
                        if ( string.IsNullOrEmpty( comboBoxCustom.DataSourceMarkMember ) )
                        {
                            if ( string.IsNullOrEmpty( comboBoxCustom.DisplayMember ) )
                            {
                                return;
                            }
                            //获取每一列的数据源
                            var _dataSourceItem = DataSource.GetDataSourceItem( e.RowIndex );
                            object _find = _dataSourceItem.GetComplexProperty( comboBoxCustom.DisplayMember );
                            e.Value = _find;
                            return;
                        }
                        //获取当前表格数据源
                        var _cell = _tr.Cells[ e.ColumnIndex ];
                        // The cell's own list comes from GetCellDataSource: a per-row property
                        // path, a cell Tag, or the column's DataSource.
                        var _dataSource = GetCellDataSource( _tr, comboBoxCustom, _cell );
                        bool _isDisable = false;
                        string _displayValue = "";
                        if ( _dataSource != null )
                        {
                            _displayValue = _dataSource.GetValueString(
                                comboBoxCustom.DataSourceDisplayMember,
                                null,
                                comboBoxCustom.DataSourceMarkMember,
                                comboBoxCustom.DataSourceMarkTrueValue );
                            // The cell is treated as disabled when the joined text of marked items
                            // is empty and the list has no items at all.
                            if ( string.IsNullOrEmpty( _displayValue ) && _dataSource.GetListCount() == 0 )
                            {
                                _isDisable = true;
                            }
                        }
                        if ( _dataSource == null || _isDisable )
                        {
                            // With no list, or an empty one, the cell gets the disable colors and
                            // a fixed message instead of a value.
                            _cell.Style.ForeColor = DisableForeColor;
                            _cell.Style.BackColor = DisableBackColor;
                            e.Value = "没有可选的项";
                        }
                        else
                        {
                            // Otherwise the cell shows the joined text of the marked items, on
                            // white, or on the disable background when the grid is disabled.
                            _cell.Style.ForeColor = Color.Empty;
                            _cell.Style.BackColor = Enabled ? Color.White : m_disableBackColor;
                            e.Value = _displayValue;
                        }
                        return;
                    }
            }

            //下列步骤为通用赋值
            string _propertyName = _column.DataPropertyName;
            // Only dotted paths are handled here; a plain property name is left to the base
            // binding. IndexOf greater than 0 means a leading dot does not count.
            if ( !string.IsNullOrEmpty( _propertyName ) )
            {
                if ( _propertyName.IndexOf( "." ) > 0 )
                {
                    IList _list;
                    if ( DataSource is BindingSource )
                    {
                        _list = ( DataSource as BindingSource ).DataSource as IList;
                    }
                    else
                    {
                        _list = DataSource as IList;
                    }

                    if ( _list != null )
                    {
                        // The object at the row index in the underlying list is read through the
                        // path. Example: a path of Address.City shows the City of each row's
                        // Address.
                        object poco = _list[ e.RowIndex ];
                        e.Value = poco.GetComplexProperty( _propertyName );
                    }
                }
            }
        }

        /// <summary>
        /// 保存单元格的值到数据源
        /// </summary>
        /// <param name="e">单元格事件参数</param>
        private void SaveCellValue( DataGridViewCellEventArgs e )
        {
            // Writes the changed cell back into the row's bound object under the column's
            // DataPropertyName. SetComplexProperty also takes dotted paths, so nested members are
            // updated.
            var _grid = this;
            DataGridViewRow _tr = _grid.Rows[ e.RowIndex ];
            DataGridViewColumn _column = _grid.Columns[ e.ColumnIndex ];
            // Matching is on the exact type name, so subclasses of these two column types use the
            // default branch.
            string _columnTypeName = _column.GetType().Name;
            switch ( _columnTypeName )
            {
                // Check box and combo box columns store the raw Value; other columns store
                // EditedFormattedValue. Both read the changed cell.
                case "DataGridViewCheckBoxColumn":
                case "DataGridViewComboBoxColumn":
                    _tr.DataBoundItem.SetComplexProperty( _column.DataPropertyName, _tr.Cells[ e.ColumnIndex ].Value );
                    break;
                default:
                    _tr.DataBoundItem.SetComplexProperty( _column.DataPropertyName,
                                                         _tr.Cells[ e.ColumnIndex ].EditedFormattedValue );
                    break;
            }
        }

        /// <summary>
        /// 获取单元格的数据源
        /// </summary>
        /// <params name="_tr">行</params>
        /// <params name="_dc">列</params>
        /// <params name="_cell">单元格</params>
        /// <returns>数据源</returns>
        private object GetCellDataSource( DataGridViewRow _tr, DataGridViewColumn _dc, DataGridViewCell _cell )
        {
            // Reads the column's DataSource property by name, so any column type that exposes one
            // works. No value means no list.
            var _source = _dc.GetProperty( "DataSource" );
            if ( _source == null )
            {
                return null;
            }
            //这个该判断应在CellValueNeeded重载之后
            if ( _source.GetType().Name == "String" )
            {
                // A text source is a property path; it is used only when
                // IsIncludeListChildItemFilter accepts it.
                string _text = _source.ToString();
                if ( !_text.IsIncludeListChildItemFilter() )
                {
                    return null;
                }
                // The path is read on the row's bound item, so each row can supply its own list.
                _source = _tr.DataBoundItem.GetComplexProperty( _text );
            }
            else
            {
                //ignore the datasource or table is known trees.that is to say listTreeView struct is hided in virtual data structure.
                //or listtreeview is assigned same thing.
                if ( _cell.Tag != null )
                {
                    // For a non-text source, a cell Tag, when set, replaces the column-level list
                    // for that cell.
                    _source = _cell.Tag;
                }
            }
            return _source;
        }

        private delegate void ResetDataSourceHandler( object _source );

        /// <summary>
        /// 设置数据源，该语句补丁语句一避免数据源互斥问题
        /// </summary>
        /// <param name="source">目标数据源</param>
        private void ResetDataSource( object source )
        {
            // Setting null first forces a rebind even when source is the same object; the setter
            // also clears the last current-cell indices.
            DataSource = null;
            DataSource = source;
        }

        /// <summary>
        /// 恢复行正常高度
        /// </summary>
        private void RestoreRowsNormalHeight()
        {
            // Sets each row to the height DataGridViewRowExtension.GetHeight reports for it,
            // undoing enlargements made for the current-row offset.
            foreach ( DataGridViewRow _row in Rows )
            {
                _row.Height = DataGridViewRowExtension.GetHeight( _row );
            }
        }

        /// <summary>
        /// 展示过滤器
        /// </summary>
        /// <param name="_rix">行索引.</param>
        /// <param name="_cix">列索引.</param>
        private void ShowFilterForm( int _rix, int _cix )
        {
            // Places the column's filter form just below its header and shows or hides it.
            DataGridViewColumn _column = Columns[ _cix ];
            ColumnFilterConfig _config = DataGridViewColumnExtension.GetFilter( _column );
            // Screen coordinates of the grid's top-left corner, taken from the parent.
            Point _point = Parent.PointToScreen( this.Location );

            //calculate x
            int _offset = 0;
            // Adds header widths and dividers of the columns before _cix in collection order.
            // Example: columns of 80 and 100 with no dividers, row headers of 40 and OffsetX 0
            // move the form 221 pixels right.
            foreach ( DataGridViewColumn _col in Columns )
            {
                if ( _col.Index == _cix )
                {
                    break;
                }
                _offset = _offset + _col.HeaderCell.Size.Width + _col.DividerWidth;
            }
            // The row header width is added only when row headers are shown.
            if ( RowHeadersVisible )
            {
                _offset = RowHeadersWidth + _offset;
            }

            //实际坐标要加上行头宽度
            _point.X += _offset + 1 + _config.OffsetX;
            // The form starts one pixel above the bottom of the header row.
            _point.Y += ColumnHeadersHeight - 1;
            // One form per column, cached in the header cell's Tag and reused on later calls.
            FrmColumnFilter _filterForm = _column.HeaderCell.Tag as FrmColumnFilter;
            // A new form is created borderless and manually positioned, takes the config's colors,
            // and hides when deactivated.
            if ( _filterForm == null )
            {
                _filterForm = new FrmColumnFilter();
                _filterForm.Visible = false;
                _filterForm.FormBorderStyle = FormBorderStyle.None;
                _filterForm.StartPosition = FormStartPosition.Manual;
                _filterForm.MaximizeBox = false;
                _filterForm.MinimizeBox = false;
                //承接渲染方案
                _filterForm.ForeColor = _config.ForeColor;
                _filterForm.ArcBackColor = _config.BackColor;
                //过滤控制界面无阴影效果
                _filterForm.IsShowShadow = false;
                //抛弃窗口
                _filterForm.IsHideWhenDeactivate = true;
                //关联目标列
                _filterForm.Tag = _column;
                //参数指定
                _filterForm.Config = _config;
                //创建窗口后，关联过滤确认列表
                _filterForm.AfterConfirm = filterDialog_confirm;
                // The column goes into the form's Tag for the confirm handler, and the form into
                // the header's Tag for reuse.
                _column.HeaderCell.Tag = _filterForm;
            }
            //坐标设置
            _filterForm.Location = _point;
            int _width = 0;
            // AutoSize width is the config width or the header width minus 1. Height is the config
            // height, else LineHeight times the item count, else the header height. Example:
            // LineHeight 20 and 6 items give 120.
            if ( _config.AutoSize )
            {
                //底层宽度，列头宽度
                _width = _filterForm.Width = _config.Width > 0 ? ( _config.Width ) : ( _column.HeaderCell.Size.Width - 1 );
                if ( _config.Height > 0 )
                {
                    _filterForm.Height = _config.Height > 0 ? _config.Height : _column.HeaderCell.Size.Height;
                }
                else if ( _config.LineHeight > 0 && _config.DataSource != null && _config.DataSource.GetCount() > 0 )
                {
                    // Used only when no explicit height is set and the config list has items.
                    _filterForm.Height = _config.LineHeight * _config.DataSource.GetCount();
                }
                else
                {
                    _filterForm.Height = _config.Height > 0 ? _config.Height : _column.HeaderCell.Size.Height;
                }
            }
            else
            {
                //底层宽度，列头宽度
                if ( _config.Width > 0 )
                {
                    _width = _filterForm.Width = _config.Width;
                }
                if ( _config.Height > 0 )
                {
                    _filterForm.Height = _config.Height;
                }
            }
            // A second click on the same header hides a visible form, so the header toggles it.
            if ( _filterForm.Visible )
            {
                _filterForm.Visible = false;
            }
            else
            {
                _filterForm.Visible = true;
                // The computed width is applied again after the form becomes visible.
                if ( _width > 0 )
                {
                    _filterForm.Width = _width;
                }
                _filterForm.Show();
            }
            //永远置顶
            _filterForm.BringToFront();
        }

        /// <summary>
        /// 获取鼠标位置所在的热区
        /// </summary>
        /// <param name="_e">事件</param>
        /// <returns>热区</returns>
        private HotArea GetHotArea( DataGridViewCellMouseEventArgs _e )
        {
            // Header cells never have hot areas.
            if ( _e.RowIndex < 0 || _e.ColumnIndex < 0 )
            {
                return null;
            }
            // The event location is relative to the cell, which matches the coordinates of the
            // cell's hot areas.
            Point _pt = _e.Location;
            int _x = _pt.X;
            int _y = _pt.Y;
            // RichItemTool.GetHotArea picks the area containing the point, or null.
            List<HotArea> _hotAreas = Rows[ _e.RowIndex ].Cells[ _e.ColumnIndex ].GetHotAreas();
            HotArea _area = RichItemTool.GetHotArea( _hotAreas, _x, _y );
            return _area;
        }

        /// <summary>
        /// 应用定制选择
        /// 通过Shfit 和 Control 实现常用筛选法则
        /// </summary>
        /// <params name="_ix">行索引</param>
        /// <exception cref="1-只能指定左侧checkbox为选择状态"></exception>
        /// <exception cref="2-通过该方法选择的行仅仅是可视局域内的行"></exception>
        private void ApplyCustomMutilSelect( int _ix )
        {
            // With no current row there is no anchor, and nothing changes.
            if ( CurrentCell == null )
            {
                return;
            }
            // Anchor row: still the previously current row, because this runs before the base
            // mouse-down handling.
            var _initRowIndex = CurrentCell.RowIndex;
            //检测ctrl或shift键是否按下，按下将自动赋值标识列
            var _checkBoxColumn = Columns[ CheckColumnName ] as DataGridViewCheckBoxColumn;
            //计算shift操作索引值
            int _start = _initRowIndex > _ix ? _ix : _initRowIndex;
            // Orders the anchor and the clicked row. Example: anchor 7 and click 3 give the range
            // 3 to 7.
            int _end = _initRowIndex > _ix ? _initRowIndex : _ix;
            //保住数据一致性
            if ( Control.ModifierKeys == Keys.Shift )
            {
                // Shift alone checks every row in the range, hidden rows included, writing
                // TrueValue under the column name. Modifiers are compared for equality, so Shift
                // with Control does not match.
                for ( int i = _start; i <= _end; i++ )
                {
                    Rows[ i ].DataBoundItem.SetProperty( CheckColumnName, _checkBoxColumn.TrueValue );
                }
            }
            if ( Control.ModifierKeys == Keys.Control )
            {
                // Control alone toggles the clicked row in its bound object.
                var _cell = Rows[ _ix ].Cells[ CheckColumnName ];
                // Control toggles the clicked row; a null value becomes TrueValue. The comparison
                // with FalseValue is by text.
                object m_currentValue = _cell.Value == null ? _checkBoxColumn.TrueValue :
                    ( _cell.Value.ToString() == Convert.ToString( _checkBoxColumn.FalseValue ) ? _checkBoxColumn.TrueValue : _checkBoxColumn.FalseValue );
                //标记为相反值   
                Rows[ _ix ].DataBoundItem.SetProperty( CheckColumnName, m_currentValue );
            }
        }

        /// <summary>
        /// 判断是否存在复选框列
        /// </summary>
        /// <returns>是否存在</returns>
        private bool IsExistCheckColumn()
        {
            // Returns true only when CheckColumnName names an existing column that is a check-box
            // column with a DataPropertyName and non-null TrueValue and FalseValue.
            string _columnName = CheckColumnName;
            //判断是否存在列名
            if ( string.IsNullOrEmpty( _columnName ) || !Columns.Contains( _columnName ) )
            {
                return false;
            }

            //判断是否有选中列
            var _checkColumn = Columns[ _columnName ] as DataGridViewCheckBoxColumn;
            //没有复选框列，或者没有绑定标识字段
            if ( string.IsNullOrEmpty( _checkColumn.DataPropertyName ) || _checkColumn.TrueValue == null || _checkColumn.FalseValue == null )
            {
                // A DataGridViewCheckBoxColumn's TrueValue and FalseValue are null by default, so
                // callers have to set both or every check method treats the grid as having no
                // check column.
                return false;
            }
            return true;
        }

        /// <summary>
        /// 内部方法，判定指定索引处的表格对象是否为隐匿项
        /// </summary>
        /// <param name="e">参数</param>
        /// <returns>隐藏状态</returns>
        internal bool IsHide( DataGridViewCellPaintingEventArgs e )
        {
            // Header rows, with an index below 0, are never treated as hidden.
            bool _hidden = false;
            if ( e.RowIndex >= 0 && e.RowIndex < Rows.Count )
            {
                var _row = Rows[ e.RowIndex ];
                // A row counts as hidden when it is invisible, or when binding is suspended and it
                // lies above the first visible row recorded by SuspendBinding.
                if ( !_row.Visible || ( IsSuspending && e.RowIndex < SuspendFirstVisibleIndex ) )
                {
                    _hidden = true;
                }
            }
            return _hidden;
        }

        /// <summary>
        /// 获取数据源
        /// </summary>
        /// <returns>数据源对象(IList)</returns>
        private object GetDataSource()
        {
            // Unwraps one BindingSource level so the list helpers work on the underlying data.
            if ( DataSource is BindingSource )
            {
                return ( DataSource as BindingSource ).DataSource;
            }
            return DataSource;
        }

        /// <summary>
        /// 调用事件同时记录当前指针，此方法具备DataGridView的setter效果
        /// </summary>
        /// <param name="_handler">参数</param>
        /// <param name="_data">参数</param>
        /// <param name="_ix">参数</param>
        private void CallEvent( EventHandler _handler, object _data, int _ix )
        {
            // Invokes the handler with null event args only when _ix equals m_pointer.
            if ( m_pointer == _ix )
            {
                _handler( _data, null );
            }
        }

        private void ClearBackground( Graphics _g, Rectangle _rect )
        {
            // Fills with white regardless of BackgroundColor.
            SolidBrush _brush = new SolidBrush( Color.White );
            _g.FillRectangle( _brush, _rect );
        }

        /// <summary>
        /// 收缩或展开子节点
        /// </summary>
        /// <param name="_rix">行索引</param>
        /// <param name="_isCollaspe">是否收缩</param>
        private void EcRows( int _rix, bool _isCollaspe )
        {
            // Expands or collapses one tree row by inserting or removing its children in the
            // BindingSource right after it; it does nothing without a complete tree config or with
            // a negative index.
            if ( !ValidateTreeConfig() || _rix < 0 )
            {
                return;
            }
            // CurrentCell is cleared before rows are inserted or removed around it.
            var _config = m_treeConfig;
            //清理当前行
            CurrentCell = null;
            //方便转换指针
            int _recordIndex = _rix;
            //数据对象
            object _data = Rows[ _rix ].DataBoundItem;
            //数据源（ISet<object>）
            object _children = _data.GetProperty( _config.ChildListName );
            // A row without a child list is left as it is, and its status is not changed.
            if ( _children == null )
            {
                return;
            }
            //合并细节
            var _model = DataSource as BindingSource;
            // Only a BindingSource can be edited here; any other source shows a warning box and
            // stops.
            if ( _model == null )
            {
                MessageBox.Show( "该数据源不支持折叠功能!", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Warning );
                return;
            }
            // The number of children decides how many rows a collapse removes.
            int _count = _children.GetCount();
            if ( _isCollaspe )
            {
                //当不是状态时才去除
                if ( !GetRowEcStatus( _rix ) )
                {
                    // Collapsing removes only when the row is not already collapsed, so a repeated
                    // collapse removes nothing.
                    for ( int i = 0; i < _count; i++ )
                    {
                        if ( _rix + 1 < _model.Count )
                        {
                            // Removes the row just after the parent once per child. Example:
                            // parent 4 with three children removes index 5 three times, taking out
                            // the items that were at 5, 6 and 7.
                            _model.RemoveAt( _rix + 1 );
                        }
                    }
                }
            }
            else
            {
                // Expanding inserts the children in list order directly after the parent.
                IEnumerable _list = _children as IEnumerable;
                foreach ( var _record in _list )
                {
                    // The parameter moves forward with each insert, so the children land at 5, 6,
                    // 7 after a parent at 4; _recordIndex keeps the parent's index.
                    _model.Insert( _rix = _rix + 1, _record );
                }
            }
            // AfterEc gets the parent row as sender and null args, before the status property
            // changes.
            if ( AfterEc != null )
            {
                AfterEc( Rows[ _recordIndex ], null );
            }

            //变更选择状态
            _data.SetProperty( _config.StatusPropertyName, _isCollaspe ? _config.CollapsedValue : _config.ExpandedValue );
            //重置可视区域
            if ( IsRefreshVisibleRangeWhenEc )
            {
                // The visible range is rebuilt against the parent's height; afterwards the cursor
                // returns to the parent row.
                ResetVisibleRange( Parent.Height, -1, false, true );
            }
            //光标定位到当前操作行
            CurrentCell = Rows[ _recordIndex ].Cells[ 0 ];
        }

        /// <summary>
        /// 树形结构配置
        /// 有效性验证是否开启了树形结构
        /// </summary>
        internal bool ValidateTreeConfig()
        {
            // Tree mode is on only when all four names are non-empty; the other config values are
            // not checked here.
            var _config = m_treeConfig;
            return _config != null && ( !string.IsNullOrEmpty( _config.EcIconPropertyName ) &&
                                      !string.IsNullOrEmpty( _config.StatusPropertyName ) &&
                                      !string.IsNullOrEmpty( _config.ParentPropertyName ) &&
                                      !string.IsNullOrEmpty( _config.ChildListName ) );
        }

        /// <summary>
        /// 获取某行的收缩状态
        /// </summary>
        /// <param name="_rix">行索引</param>
        /// <returns>当前行是否处于收缩状态</returns>
        internal bool GetRowEcStatus( int _rix )
        {
            // Reports whether a row's status property matches CollapsedValue.
            var _config = m_treeConfig;
            // A null CollapsedValue compares as an empty string.
            string _collapsedValue = _config.CollapsedValue == null ? "" : _config.CollapsedValue.ToString();
            var _data = Rows[ _rix ].DataBoundItem;
            // The property is read as text with an empty default, so a row missing the status
            // property counts as collapsed when CollapsedValue is null or empty. Example:
            // CollapsedValue true compares with the text True.
            bool _isCollapsedState = _data.GetProperty<string>( _config.StatusPropertyName, "" ) == _collapsedValue;
            return _isCollapsedState;
        }

        #endregion
    }
}
