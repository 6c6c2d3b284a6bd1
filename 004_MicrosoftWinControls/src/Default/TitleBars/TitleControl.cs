/*
 * TitleData carries one tab's text, icon and payload, and TitleControl turns a list of them into a
 * strip of overlapping TitleBar tabs inside pnlContainer, with a matching entry in the drop-down
 * menu for each tab. m_controls holds the bars in left-to-right order, and menu item i belongs to
 * bar i. Items is rebuilt from the bars by ResetItems after each change. Selecting a tab runs
 * SetLayer first, which sets the stacking order, the selected look, m_curBar and m_lastIndex.
 * ArrangeBars then decides which bars are visible and where they sit. Closing a tab raises
 * ItemClosing, which can cancel it, then Remove, then ItemClosed.
 */
using Microsoft.WinControls.Common;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Microsoft.WinControls.Properties;

namespace Microsoft.WinControls.Default.TitleBars
{
    /// <summary>
    /// 标题数据
    /// </summary>
    public class TitleData
    {
        private Form m_form;
        private TreeNode m_linkParentNode;
        private TreeNode m_linkNode;
        private UserControl m_linkCtrl;

        /// <summary>
        /// Add measures and displays this default whenever Text is never assigned.
        /// </summary>
        private string m_text = "<noSet>";
        private string m_name;
        private Image m_icon;
        private object m_data;
        private object m_tag;
        /// <summary>
        /// btnClose_Click reads this flag before closing the current tab; itemClose_Click does not
        /// read it.
        /// </summary>
        private bool m_isCanClose = true;

        public TitleData()
        {
        }

        /// <summary>
        /// 所属主窗口
        /// </summary>
        public Form Form
        {
            get { return m_form; }
            set { m_form = value; }
        }

        /// <summary>
        /// 如果是node的标题，则这个值表示node的父节点
        /// </summary>
        public TreeNode LinkParentNode
        {
            get { return m_linkParentNode; }
            set { m_linkParentNode = value; }
        }

        /// <summary>
        /// 如果是node的标题，则这个值表示标题所属的node
        /// </summary>
        public TreeNode LinkNode
        {
            get { return m_linkNode; }
            set { m_linkNode = value; }
        }

        public UserControl LinkCtrl
        {
            get { return m_linkCtrl; }
            set { m_linkCtrl = value; }
        }

        /// <summary>
        /// 文本
        /// </summary>
        public string Text
        {
            get { return m_text; }
            set { m_text = value; }
        }

        /// <summary>
        /// Add fills an empty Name with "header" plus the current bar count, for example "header2"
        /// for the third bar.
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// 图标
        /// </summary>
        public Image Icon
        {
            get { return m_icon; }
            set { m_icon = value; }
        }

        /// <summary>
        /// Opaque payload; the control stores it but never reads it.
        /// </summary>
        public object Data
        {
            get { return m_data; }
            set { m_data = value; }
        }

        /// <summary>
        /// 标记
        /// </summary>
        public object Tag
        {
            get { return m_tag; }
            set { m_tag = value; }
        }

        /// <summary>
        /// 是否可关闭
        /// </summary>
        public bool IsCanClose
        {
            get { return m_isCanClose; }
            set { m_isCanClose = value; }
        }
    }

    /// <summary>
    /// 标题控件
    /// </summary>
    public partial class TitleControl : UserControl
    {
        /// <summary>
        /// Exposed as Items; ResetItems rebuilds it from m_controls, so its order follows the
        /// on-screen order of the bars.
        /// </summary>
        TitleDataCollection m_items = new TitleDataCollection();
        /// <summary>
        /// Bars in display order; bar indexes here match contextMenuBars.Items, because Add appends
        /// to both and Remove removes from both.
        /// </summary>
        List<TitleBar> m_controls = new List<TitleBar>();

        /// <summary>
        /// Reserved in every fit test in ArrangeBars and handed to each bar as its close-button
        /// width.
        /// </summary>
        int m_closeButtonWidth = 15;
        /// <summary>
        /// Overlap between neighbouring bars: each bar starts Width - m_indent pixels after the one
        /// before it.
        /// </summary>
        int m_indent = 15;
        int m_defaultIndex;

        /// <summary>
        /// -100 is the sentinel for "no previously layered bar"; SetLayer skips its restacking
        /// loops while it holds.
        /// </summary>
        int m_lastIndex = -100;

        /// <summary>
        /// The selected bar; it is the one btnClose closes.
        /// </summary>
        TitleBar m_curBar;

        #region virtual fields

        Color m_bottomLineColor = SystemColors.Control;

        #endregion


        #region constructor

        public TitleControl()
        {
            InitializeComponent();
        }

        #endregion constructor

        #region IDesigner properties

        [Description("Custom")]
        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set { base.ForeColor = value; }
        }

        /// <summary>
        /// 默认显示哪一个子titlebar
        /// </summary>
        [Description("Custom")]
        public int DefaultIndex
        {
            get { return m_defaultIndex; }
            set { m_defaultIndex = value; }
        }

        /// <summary>
        /// Tab 
        /// </summary>
        [Description("Tab 子项集合")]
        [NotifyParentProperty(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TitleDataCollection Items
        {
            get { return m_items; }
            set { m_items = value; }
        }

        /// <summary>
        /// The getter is fixed at 20, and the setter forces base.Height to 20 whatever value is
        /// given; btnDownDrop_Click reads this value.
        /// </summary>
        public int Height
        {
            get { return 20; }
            set
            {
                base.Height = 20;
            }
        }

        /// <summary>
        /// Counts the bars that have been built, not the entries in Items.
        /// </summary>
        public int Count
        {
            get { return m_controls.Count; }
        }

        #endregion IDesigner properties

        #region virtual properties

        /// <summary>
        /// 分隔线颜色
        /// </summary>
        [Description("bottom line color")]
        [NotifyParentProperty(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Custom")]
        public Color BottomLineColor
        {
            get { return m_bottomLineColor; }
            set
            {
                // No repaint is requested here, so the new colour shows on the next paint.
                m_bottomLineColor = value;
            }
        }

        #endregion virtual properties

        #region event

        /// <summary>
        /// Raised with the selected TitleData as sender; EventArgs is null when raised from Add or
        /// SelectBar(int).
        /// </summary>
        public event EventHandler ItemClick;

        /// <summary>
        /// Sender is the TitleBar being closed; setting Cancel to true keeps it open.
        /// </summary>
        public event FormClosingEventHandler ItemClosing;

        /// <summary>
        /// Raised with this control as sender and null args, after the neighbouring tab has been
        /// selected.
        /// </summary>
        public event EventHandler ItemClosed;

        #region event implement

        /// <summary>
        /// Builds bars for any Items set before load, then sets the visibility of the close and
        /// drop-down buttons.
        /// </summary>
        private void TitleControl_Load(object sender, EventArgs e)
        {
            Create();
            RefreshFace();
        }

        private void item_Click(object sender, EventArgs e)
        {
            TitleBar bar = sender as TitleBar;

            // SetLayer must run before ArrangeBars so that m_curBar and m_lastIndex already
            // describe the new selection; true in ArrangeBars keeps the clicked bar fully in view.
            SetLayer(bar, true);
            bar.Focus();
            ArrangeBars(bar, true);

            if (ItemClick != null)
            {
                ItemClick(bar.Data, e);
            }
        }

        private void itemClose_Click(object sender, EventArgs e)
        {
            // The args start with Cancel true and are reset to false here, so the close goes ahead
            // unless a handler sets it back.
            FormClosingEventArgs args = new FormClosingEventArgs(CloseReason.None, true);
            args.Cancel = false;

            if (ItemClosing != null)
            {
                //事件接收者可以将 Cancel 设置为 true
                ItemClosing(sender, args);
            }
            if (args.Cancel)
            {
                return;//取消关闭
            }
            Remove(sender as TitleBar);
        }

        //移动头部代码
        private void item_DragDroped(TitleBar _srcBar, TitleBar _targetBar)
        {
            //交换选项卡
            MoveBar(_srcBar, _targetBar);
        }

        private void btnDownDrop_Click(object sender, EventArgs e)
        {
            // Opens the menu just below the buttons panel's left edge, in screen coordinates,
            // using the fixed Height of 20.
            int x = pnlButtonsContainer.Location.X;
            int y = pnlButtonsContainer.Location.Y + Height;

            Point pt = PointToScreen(new Point(x, y));

            contextMenuBars.Show(pt);
        }

        private void btnDownDrop_MouseEnter(object sender, EventArgs e)
        {
            btnDownDrop.BorderStyle = BorderStyle.FixedSingle;
            // Clears the close button's hover border when the pointer moves onto the drop-down
            // button.
            this.btnClose_MouseLeave(null, null);
        }

        private void btnDownDrop_MouseMove(object sender, MouseEventArgs e)
        {
            btnDownDrop.BorderStyle = BorderStyle.FixedSingle;
        }

        private void btnDownDrop_MouseLeave(object sender, EventArgs e)
        {
            btnDownDrop.BorderStyle = BorderStyle.None;
            // DoEvents lets pending window messages, such as a repaint, run between the two
            // identical assignments.
            Application.DoEvents();
            btnDownDrop.BorderStyle = BorderStyle.None;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            TitleBar currentBar = m_curBar;

            // 如果数据不允许关闭，则 先判断当前控件是是否 不允许关闭
            if (currentBar != null)
            {
                // A tab whose data forbids closing stops the close before any event is raised.
                if (!currentBar.Data.IsCanClose)
                {
                    return;
                }
            }


            // With no bars left, the current selection is cleared and the button is disabled;
            // Remove is the code that enables it again.
            if (m_controls.Count == 0) // 一个都没有
            {
                m_curBar = null;
                this.btnClose.Enabled = false;
                return;
            }


            if (m_curBar != null)
            {
                if (ItemClosing != null)
                {
                    // Cancel starts false, so the close goes ahead unless a handler sets it.
                    FormClosingEventArgs args = new FormClosingEventArgs(CloseReason.None, false);
                    ItemClosing(m_curBar, args);
                    if (args.Cancel)
                    {
                        return;
                    }
                }
                // Re-read after the handler has run, because a handler can change or clear
                // m_curBar.
                if (m_curBar != null)
                {
                    Remove(m_curBar);
                }
            }
        }

        private void btnClose_MouseEnter(object sender, EventArgs e)
        {
            btnClose.BorderStyle=BorderStyle.FixedSingle;
            this.btnClose_MouseLeave(null, null);
        }

        private void btnClose_MouseMove(object sender, MouseEventArgs e)
        {
            btnClose.BorderStyle = BorderStyle.FixedSingle;
        }

        private void btnClose_MouseLeave(object sender, EventArgs e)
        {
            btnClose.BorderStyle = BorderStyle.None;
            Application.DoEvents();
            btnClose.BorderStyle = BorderStyle.None;           
        }

        private void menuItemToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            // Add stores the bar in the menu item's Tag, so the menu follows the same select path
            // as a bar click, without moving focus.
            TitleBar obj = item.Tag as TitleBar;

            SetLayer(item.Tag as TitleBar, true);
            ArrangeBars(obj, true);
            if (ItemClick != null)
            {
                ItemClick(obj.Data, e);
            }
        }

        private void pnlContainer_SizeChanged(object sender, EventArgs e)
        {
            // Only the button visibility is refreshed on resize; the bars are not rearranged here.
            RefreshFace();
        }

        #endregion for user

        #endregion event

        #region public method

        /// <summary>
        /// 初始化
        /// </summary>
        public void Create()
        {
            // The Graphics is used only to measure tab text widths in Add.
            Graphics gs = this.CreateGraphics();

            foreach (TitleData item in Items)
            {
                // Compares by reference, so data that already has a bar is skipped and calling
                // Create again adds no duplicates.
                if (m_controls.Exists(b => b.Data == item))
                {
                    continue;
                }
                Add(item, gs);
            }

            RefreshFace();
        }

        /// <summary>
        /// 添加一个条头
        /// </summary>
        /// <param name="_titleData"></param>
        /// <param name="_isAsCurrentItem">是否设置成为当前使用的</param>
        public void Add(TitleData _titleData, bool _isAsCurrentItem)
        {
            // The data is appended to Items before its bar exists; ResetItems then rebuilds Items
            // from the bars. ItemClick is raised with null EventArgs.
            // The Graphics is taken first: creating the handle can raise Load, whose Create must
            // not yet see the new data.
            Graphics g = this.CreateGraphics();
            Items.Add(_titleData);

            TitleBar bar = Add(_titleData, g);
            // Even with false, SetLayer brings the new bar to the front and makes it m_curBar;
            // only the selected look is skipped.
            SetLayer(bar, _isAsCurrentItem);
            // With false, ArrangeBars leaves the new last bar out of the visible range, so the
            // strip scrolls until that bar fits.
            ArrangeBars(bar, false);
            ResetItems();

            if (_isAsCurrentItem)
            {
                if (ItemClick != null)
                {
                    ItemClick(_titleData, null);
                }
            }
        }

        /// <summary>
        /// 移除一个条头
        /// </summary>
        /// <param name="_titleData"></param>
        public void Remove(TitleData _titleData)
        {
            foreach (var item in this.m_controls)
            {
                if (item.Data == _titleData)
                {
                    // Stops at once because Remove(TitleBar) changes m_controls, which would break
                    // the running foreach.
                    Remove(item);
                    break;
                }
            }
            ResetItems();
        }

        public void SelectBar(TitleData _curData)
        {
            // Matches by reference; does nothing when no bar carries this data.
            for (int i = 0; i < m_controls.Count; i++)
            {
                if (m_controls[i].Data == _curData)
                {
                    SelectBar(i);
                    return;
                }
            }
            
        }

        public void SelectBar(int _index)
        {
            // _index must be a valid position in m_controls.
            SetLayer(m_controls[_index], true);
            ArrangeBars(m_controls[_index], true);
            if (ItemClick != null)
            {
                ItemClick(m_controls[_index].Data, null);
            }
            
        }

        #endregion public method

        #region private method

        /// <summary>
        /// 添加一个条头
        /// </summary>
        /// <param name="_titleData"></param>
        /// <param name="_g"></param>
        /// <returns></returns>
        private TitleBar Add(TitleData _titleData,Graphics _g)
        {
            // Left is the sum of the widths minus one indent per bar. For bars of 80 and 60 with
            // indent 15 this gives 140 - 30 = 110, which is where ArrangeBars would place a third
            // bar (0, 65, 110).
            int left = 0;
            foreach (TitleBar obj in m_controls)
            {
                left += obj.Width;
            }
            left -= m_controls.Count * m_indent;

            _titleData.Name = (string.IsNullOrEmpty(_titleData.Name) ? "header" + m_controls.Count : _titleData.Name);

            TitleBar titleBar = new TitleBar();
            titleBar.Name = _titleData.Name;
            titleBar.Left = left;
            if (m_curBar != null)
            {
                titleBar.OldLeft = left - m_closeButtonWidth - 8;
            }
            else
            {
                titleBar.OldLeft = left;
            }
            // Width is the text width in the control's Font plus 28, truncated; for example, text
            // measuring 52.6 px gives a width of 80.
            titleBar.Width = (int)_g.MeasureString(_titleData.Text, Font).Width + 28;
            titleBar.OldWidth = titleBar.Width;
            titleBar.Height = 20;
            titleBar.Text = _titleData.Text;
            titleBar.ForeColor = ForeColor;
            titleBar.AllowDrop = true;
            titleBar.Data = _titleData;
            titleBar.CloseButtonWidth = m_closeButtonWidth;

            titleBar.ItemMouseClick += item_Click;
            titleBar.CloseButtonClick += itemClose_Click;
            //移动头部
            titleBar.DragDroped += item_DragDroped;



            // The bar goes into the panel, m_controls and the menu together, which keeps their
            // indexes aligned.
            pnlContainer.Controls.Add(titleBar);
            this.m_controls.Add(titleBar);

            // New bars start unselected; SetLayer applies the selected look later.
            titleBar.SetStatus(false);

            if (m_curBar != null)
            {
                titleBar.Left = left;
            }



            {
                ToolStripItem item = new ToolStripMenuItem();
                // " ".PadLeft(3) appends three spaces to the menu text.
                item.Text = _titleData.Text+" ".PadLeft(3);
                item.Image = _titleData.Icon;
                item.Click += menuItemToolStripMenuItem_Click;
                // Tag leads from the menu item back to the bar, and bar.MenuItem leads from the
                // bar to the menu item so Remove can find it.
                item.Tag = titleBar;
                contextMenuBars.Items.Add(item);
                titleBar.MenuItem = item;

                return titleBar;
            }
            
        }

        /// <summary>
        /// 关闭一个头部
        /// </summary>
        /// <param name="_curBar"></param>
        private void Remove(TitleBar _curBar)
        {
            // The close button stays disabled while the removal runs and is enabled again below.
            btnClose.Enabled = false;
            // The index is taken before removal; after it, the same index names the bar that slid
            // into the slot.
            int index = GetBarIndex(_curBar);
            pnlContainer.Controls.Remove(_curBar);
            this.m_controls.Remove(_curBar);

            Items.Remove(_curBar.Data);

            contextMenuBars.Items.Remove(_curBar.MenuItem);
            // Indexes shift after removal, so m_lastIndex is recomputed; it becomes -100 when the
            // removed bar was the current one or none was current.
            this.m_lastIndex = (m_curBar != null && m_curBar != _curBar) ? GetBarIndex(m_curBar) : -100;

            // Removing the last bar selects the new last one: with 3 bars, removing index 2 leaves
            // Count 2, so index becomes 1. An empty list gives -1, and no bar is selected.
            if (index == m_controls.Count)
            {
                index--;
            }

            // The bar to the right of the new selection is made visible before ArrangeBars scans
            // for visible bars.
            if (index < m_controls.Count - 1)
            {
                m_controls[index + 1].Visible = true;
            }

            if (index >= 0)
            {
                SetLayer(m_controls[index], true);
                ArrangeBars(m_controls[index], true);
            }
            RefreshFace();
            btnClose.Enabled = true;
            if (ItemClosed != null)
            {
                ItemClosed(this, null);
            }

            ResetItems();
        }

        /// <summary>
        /// 分层显示
        /// </summary>
        /// <param name="_curBar"></param>
        /// <param name="_isAsCurrentItem">是否设置为当前子项</param>
        private void SetLayer(TitleBar _curBar,bool _isAsCurrentItem)
        {
            // Restacks the bars between the previous and new selection so their overlap looks
            // right. Going from 1 to 3, bars 1 and 2 are unselected and sent to back, then bar 3
            // is brought forward. Going from 3 to 1, bars 3 and then 2 are brought forward, so 2
            // ends up above 3, then bar 1 is placed on top.
            int index = GetBarIndex(_curBar);

            int lastIndex = m_lastIndex;
            if (lastIndex != -100)
            {
                if (index > lastIndex)
                {
                    for (int i = lastIndex; i < index; i++)
                    {
                        TitleBar bar = m_controls[i];
                        bar.SetStatus(false);
                        bar.SendToBack();
                    }
                }
                else if (index < lastIndex)
                {
                    for (int i = lastIndex; i > index; i--)
                    {
                        TitleBar bar = m_controls[i];
                        bar.SetStatus(false);
                        bar.BringToFront();
                    }
                }
                else
                {
                    // Reselecting the same index returns early, with no status change and no
                    // refresh.
                    if (m_lastIndex == index)
                    {
                        return;
                    }
                }
            }

            _curBar.BringToFront();
            if (_isAsCurrentItem)
            {
                _curBar.SetStatus(true);
            }
            m_lastIndex = index;

            m_curBar = _curBar;

            RefreshFace();
            
        }

        /// <summary>
        /// 安排条头的显示
        /// </summary>
        /// <param name="_curBar"></param>
        private void ArrangeBars(TitleBar _curBar,bool _isIncludeSelf)
        {
            // Picks startIndex, the first bar to show, and hides every bar before it. It then lays
            // out bars from there, hiding any that do not fit in pnlContainer's width minus the
            // buttons panel.
            int index = GetBarIndex(_curBar);
            int max = m_controls.Count;
            int startIndex = 0;
            //计算控件的可视区域的第一个
            for (int i = 0; i < max; i++)
            {
                TitleBar bar = m_controls[i];
                if (bar.Visible)
                {
                    startIndex = i;//start index begin
                    break;
                }
            }

            int endIndex = 0;
            //计算控件的可视区域的最后一个
            for (int i = max - 1; i >= 0; i--)
            {
                TitleBar bar = m_controls[i];
                // With _isIncludeSelf true the current bar can be endIndex; with false it is
                // skipped, so a new last bar counts as lying past the visible range.
                if (_isIncludeSelf)//包含自己
                {
                    if (!bar.Visible)
                    {
                        continue;
                    }

                    endIndex = i;//最后一个
                    break;
                }
                if (bar.Visible && bar != _curBar)
                {
                    endIndex = i; //最后一个
                    break;
                }
            }

            int width = 0;
            //如果当前使用的控件位置比可见的最后一个还靠后（在右边）
            if (index > endIndex)
            {
                // Walks left from the current bar, adding Width - m_indent per bar. With room 300
                // and bars of width 100 (85 each), index 5 fits 85, 170 and 255, then 340
                // overflows at i = 2, so startIndex is 3. If every bar fits, startIndex keeps its
                // earlier value.
                for (int i = index; i >= 0; i--)
                {
                    TitleBar curBar = m_controls[i];
                    if (width + curBar.Width - m_indent > pnlContainer.Width-pnlButtonsContainer.Width)
                    {
                        startIndex = i + 1;
                        break;
                    }
                    width += curBar.Width - m_indent;
                }
            }
                //   如果当前使用的控件位置比可见的第一个还靠前（在左边）
            else if (index < startIndex)
            {
                startIndex = index;
            }
            else
            {
                // The current bar is already in range: if every bar from startIndex on fits and
                // bars are hidden on the left, hidden bars are brought back from the left while
                // room remains.
                bool isFull = true;
                //先计算所有控件是否可在一个界面显示，不必一个隐藏，一个显示
                for (int i = startIndex; i < max; i++)
                {
                    TitleBar bar = m_controls[i];
                    if (width + bar.Width - m_indent+m_closeButtonWidth > pnlContainer.Width - pnlButtonsContainer.Width)
                    {
                        isFull = false;
                        break;
                    }
                    width += bar.Width - m_indent;
                }

                //是可容纳
                if (isFull&&startIndex>0)
                {
                    //所有的控件宽度+关闭按钮的宽度
                    width += (m_closeButtonWidth - m_indent);
                    //剩余空间
                    int remainWidth = pnlContainer.Width - width - pnlButtonsContainer.Width;

                    width = 0;
                    for (int i = startIndex - 1; i >= 0; i--)
                    {
                        TitleBar bar = m_controls[i];

                        // Stops at the first hidden bar that would not fit; reaching bar 0 sets
                        // startIndex to 0 whether or not bar 0 fits.
                        if ((width + bar.Width) >= remainWidth || i == 0)
                        {
                            if (i == 0)
                            {
                                startIndex = i;
                            }
                            else
                            {
                                startIndex = i + 1;
                            }
                            break;
                        }
                        width += bar.Width - m_indent;
                    }
                }
            }

            for (int i = 0; i < startIndex; i++)
            {
                TitleBar bar = m_controls[i];
                bar.Visible = false;
            }

            int left = 0;
            width = 0;
            for (int i = startIndex; i < max; i++)
            {
                TitleBar item = m_controls[i];
                // The close-button width is reserved in every fit test, and width grows even for
                // hidden bars. Widths are at least 28 and the indent is 15, so once one bar
                // overflows, all later bars stay hidden.
                if (width + item.Width - m_indent+this.m_closeButtonWidth < pnlContainer.Width - pnlButtonsContainer.Width) //当前可见的控件宽度超过了container的宽度，需要隐藏
                {
                    item.Visible = true;
                    item.Left = left;

                    left += item.Width - m_indent;
                }
                else
                {
                    item.Visible = false;
                }

                width += item.Width - m_indent;
            }

        }

        //交换选项卡
        private void MoveBar(TitleBar _srcBar,TitleBar _targetBar)
        {
            // Reorders by shifting Data, Text, Width, OldWidth and menu text along the fixed bar
            // objects instead of moving the controls. Dragging A (0) onto C (2) in A,B,C,D gives
            // slots B,C,A,D.
            int index1 = GetBarIndex(_srcBar);
            int index2 = GetBarIndex(_targetBar);

            m_controls[index1].SetStatus(false); //取消当前选项卡的样式

            // The source width is saved because the shift loop overwrites that slot.
            int oldWidth = m_controls[index1].OldWidth;
            TitleData data=_srcBar.Data;
            TitleData data2 = _targetBar.Data;

            if (index1 < index2)
            {
                for (int i = index1; i < index2; i++)
                {
                    m_controls[i].Data = m_controls[i + 1].Data;
                    m_controls[i].Text = m_controls[i + 1].Text;
                    m_controls[i].Width = m_controls[i + 1].Width;
                    m_controls[i].OldWidth = m_controls[i + 1].OldWidth;
                    contextMenuBars.Items[i].Text = m_controls[i + 1].Text;
                }
            }
            else
            {
                for (int i = index1; i > index2; i--)
                {
                    m_controls[i].Data = m_controls[i-1].Data;
                    m_controls[i].Text = m_controls[i-1].Text;
                    m_controls[i].Width = m_controls[i-1].Width;
                    m_controls[i].OldWidth = m_controls[i-1].OldWidth;
                    contextMenuBars.Items[i].Text = m_controls[i - 1].Text;
                }
            }


            
            m_controls[index2].Data = data;
            m_controls[index2].Text = data.Text;
            m_controls[index2].Width = oldWidth;
            m_controls[index2].OldWidth = oldWidth;
            contextMenuBars.Items[index2].Text = data.Text;
            // Selects the moved tab in its new slot, which raises ItemClick; ResetItems then puts
            // Items in the new order.
            SelectBar(index2);
            ResetItems();
        }

        /// <summary>
        /// 取得条头的索引号
        /// </summary>
        /// <param name="_curBar"></param>
        /// <returns></returns>
        private int GetBarIndex(TitleBar _curBar)
        {
            // Compares by reference and returns m_controls.Count when the bar is not in the list.
            int index = 0;
            foreach (TitleBar bar in this.m_controls)
            {
                if (bar == _curBar)
                {
                    break;
                }
                index++;
            }

            return index;
        }

        /// <summary>
        /// 重设数据集合
        /// </summary>
        private void ResetItems()
        {
            // Any TitleData in Items that has no bar is dropped here.
            m_items.Clear();
            foreach (var item in m_controls)
            {                
                m_items.Add(item.Data);
            }
        }
        #endregion private method

        #region private method(about display)

        /// <summary>
        /// 刷新关闭按钮与左右箭头按钮状态
        /// </summary>
        private void RefreshFace()
        {
            // Without a current bar, m_curBar and m_lastIndex are also reset, so the next SetLayer
            // skips its restacking loops.
            if (m_controls.Count > 0 && m_curBar != null)
            {
                this.btnClose.Visible = true;
            }
            else
            {
                this.btnClose.Visible = false;
                this.m_curBar = null;                
                this.m_lastIndex = -100;
            }

            // The drop-down menu button is shown whenever at least one bar exists.
            if (m_controls.Count == 0)
            {
                btnDownDrop.Visible = false;              
            }
            else
            {
                btnDownDrop.Visible = true;              
            }
        }

        #endregion private method(about display)

        #region private method (about  paint)

        //绘制分隔线
        private void pnlContainer_Paint(object sender, PaintEventArgs e)
        {
            // Draws a one-pixel line in BottomLineColor along the panel's bottom row (Height - 1).
            int xStart = 0;
            int yStart = pnlContainer.Height-1;
            int xEnd = pnlContainer.Width;
            int yEnd = pnlContainer.Height-1;

            Graphics gs = e.Graphics;
            gs.DrawLine(new Pen(BottomLineColor), xStart, yStart, xEnd, yEnd);

        }

        //绘制右部分隔线
        private void pnlButtonsContainer_Paint(object sender, PaintEventArgs e)
        {
            // Continues the same bottom line under the close and drop-down buttons.
            int xStart = 0;
            int yStart = pnlButtonsContainer.Height -1;
            int xEnd = pnlButtonsContainer.Width;
            int yEnd = pnlButtonsContainer.Height-1;

            Graphics gs = e.Graphics;
            gs.DrawLine(new Pen(BottomLineColor), xStart, yStart, xEnd, yEnd);            
        }

        private void TitleControl_Paint(object sender, PaintEventArgs e)
        {
            // Uses pnlContainer's size, but draws on the control's own surface.
            int xStart = 0;
            int yStart = pnlContainer.Height - 1;
            int xEnd = pnlContainer.Width;
            int yEnd = pnlContainer.Height-1;

            Graphics gs = e.Graphics;
            gs.DrawLine(new Pen(BottomLineColor), xStart, yStart, xEnd, yEnd);

        }
        #endregion private method (about  paint)
    }
}
