/*
 * Builds a strip of tabs from a TabHeaderDataCollection. Each TabHeaderData item gets a
 * TabHeaderBar that is docked left inside the barcc panel, and the last bar fills the remaining
 * width. m_bars is the live list of bars. ResetItems copies that list's data back into Items after
 * an add or remove, so both stay in the same order. Selection is made through SetCurrentItem, by
 * data reference, index or text, and can raise ItemClick. Layout and colour changes all go through
 * RefreshFace, which resizes and recolours every bar.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;
using System.Drawing.Design;

using Microsoft.WinControls.Common;

namespace Microsoft.WinControls.Default.TabHeader
{
    public class TabHeaderControl : UserControl
    {
        #region 初始化
        public TabHeaderControl()
        {
            InitializeComponent();
            this.Padding = new Padding(1);
            // Every bar is added to icc, which is the TitlePanel created in InitializeComponent.
            this.icc = barcc;
        }
        #endregion
        #region 变量
        private int m_defaultIndex;
        private int m_itemWidth;
        private Control icc;
        private TabHeaderBar m_curBar;
        /// <summary>
        /// -100 is the starting value; the private Remove resets it to -100 after each tab is
        /// closed.
        /// </summary>
        private int m_lastIndex = -100;
        private Color m_borderColor = Color.FromArgb(108, 139, 211);
        private Color m_selectedForeColor = Color.White;
        private Color m_selectedBackColor = Color.FromArgb(108, 139, 211);
        private ItemFillMode m_itemFillMode = ItemFillMode.Fill;
        private TabHeaderMarkData m_markData = new TabHeaderMarkData();
        private TabHeaderDataCollection m_items = new TabHeaderDataCollection();
        /// <summary>
        /// A public delegate field, not an event. Every bar calls it on each of its paints, passing
        /// itself and MarkData.
        /// </summary>
        public PaintMarkingHandler ItemPainting;
        #endregion
        #region 系统属性
        /// <summary>
        /// Returns the live list, so changes made by callers bypass the Items sync and the
        /// IsFirst/IsEnd flags.
        /// </summary>
        public List<TabHeaderBar> Bars {
            get { return this.m_bars; }
        }

        public TabHeaderBar CurBar { 
            get { return this.m_curBar; }
            set { this.m_curBar = value; }
        }

        [Description("Custom")]
        public int DefaultIndex
        {
            get { return this.m_defaultIndex; }
            set { this.m_defaultIndex = value; }
        }

        [Browsable(false)]
        public int LastIndex
        {
            get { return this.m_lastIndex; }
            set { this.m_lastIndex = value; }
        }

        public Color BorderColor {
            get { return this.m_borderColor; }
            set { this.m_borderColor = value; }
        }

        public Color SelectedForeColor { 
            get { return this.m_selectedForeColor; }
            set { this.m_selectedForeColor = value; }
        }

        public Color SelectedBackColor {
            get { return this.m_selectedBackColor; }
            set { this.m_selectedBackColor = value; }
        }

        public ItemFillMode ItemFillMode { 
            get { return this.m_itemFillMode; }
            set { this.m_itemFillMode = value; }
        }

        public int ItemWidth {
            get { return this.m_itemWidth; }
            set { this.m_itemWidth = value; }
        }

        [Browsable(false)]
        public TabHeaderMarkData MarkData {
            get { return this.m_markData; }
            set { this.m_markData = value; }
        }

        /// <summary>
        /// Replacing the collection only refreshes existing bars. New bars are built from Items by
        /// Create, which also runs on Load.
        /// </summary>
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Content)]
        [Description("Tab 子项集合")]
        [NotifyParentProperty(true)]
        public TabHeaderDataCollection Items
        {
            get
            {
                return this.m_items;
            }
            set
            {
                this.m_items = value;
                this.RefreshFace();
            }
        }

        /// <summary>
        /// Counts built bars, which can differ from Items.Count before Create or Load has run.
        /// </summary>
        public int Count {
            get { return this.m_bars.Count; }
        }
        #endregion
        #region 系统事件
        #region 常用事件
        public event EventHandler ItemClick;
        public event EventHandler ItemClosed;
        #endregion
        #region 触发事件
        private void tabHeaderControl_load(object sender, EventArgs e) { 
            this.Padding = new Padding(1);
            // Bars that Add built before Load are disposed (a bar only taken out of the panel
            // still paints, without a parent), and the current tab is selected again.
            foreach (TabHeaderBar bar in this.m_bars) {
                bar.Dispose();
            }
            this.m_bars.Clear();
            // After the rebuild, m_curBar still points at a disposed bar, but SetCurrentItem
            // matches by its Data reference, so the matching new bar is selected.
            this.Create();
            if (this.m_curBar != null) {
                this.SetCurrentItem(this.m_curBar.Data);
            }
            this.RefreshFace();
        }

        private void item_Click(object sender, EventArgs e) {
            TabHeaderBar bar = sender as TabHeaderBar;
            // The clicked bar is selected before the linked control is shown and raised, and only
            // then is ItemClick raised with the bar as sender.
            bar.Focus();
            this.SetCurrentItem(bar.Data);
            if (bar.Data.LinkCtrl != null) {
                bar.Data.LinkCtrl.Visible = true;
                bar.Data.LinkCtrl.BringToFront();
            }
            if (this.ItemClick != null) {
                this.ItemClick(bar, e);
            }
        }
        /// <summary>
        /// Size, font, colour and location changes all re-run RefreshFace, so bar widths and
        /// colours follow the control.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            this.RefreshFace();
        }
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            this.RefreshFace();
        }
        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);
            this.RefreshFace();
        }
        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            this.RefreshFace();
        }
        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            this.RefreshFace();
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }
        #endregion
        #region 内部函数
        public void Create()
        {
            // The panel stays hidden while the bars are added, so they appear together once sized.
            this.barcc.Visible = false;
            this.m_bars.Clear();
            Graphics g = this.CreateGraphics();
            foreach (TabHeaderData data in this.Items) {
                this.CreateItem(data, g);
             }

            this.RefreshFace();
             this.barcc.Visible = true;

        }
        public void Add(TabHeaderData _tabHeaderData, bool _isAsCurrentItem)
        {
            // The Graphics is taken first: creating the handle can raise Load, whose rebuild must
            // not yet see the new item.
            Graphics g = this.CreateGraphics();
            this.Items.Add(_tabHeaderData);
            this.CreateItem(_tabHeaderData, g);//创建单项
            // Items is rebuilt from the bars, so it keeps the bar order.
            this.ResetItems();
            if (_isAsCurrentItem)
            {
                // With the current flag the new tab is selected and the handler gets its bar as
                // sender.
                this.SetCurrentItem(_tabHeaderData, true);
            }

        }
        public void Remove(TabHeaderData _tabHeaderData)
        {
            // The loop breaks straight after the match because the private Remove changes m_bars;
            // continuing the foreach would throw. Matching is by reference, and only the first bar
            // found is removed.
            foreach (TabHeaderBar bar in this.m_bars) {
                if (bar.Data == _tabHeaderData) {
                    this.Remove(bar);
                    break;
                }
            }
            this.ResetItems();
        }

        public void SetCurrentItem(TabHeaderData _curData, bool _isTriggerClick = false)
        {
            // Every bar has SetStatus called, so all except the match are cleared. If nothing
            // matches, m_curBar keeps its earlier bar, and a requested ItemClick is raised with
            // that bar.
            for (int i = 0; i < this.m_bars.Count; i++) {
                TabHeaderBar bar = this.m_bars[i];
                if (bar.Data == _curData) {
                    bar.SetStatus(true);
                    this.m_curBar = bar;
                } else {
                    bar.SetStatus(false);
                }
            }
            this.RefreshFace();
            this.Refresh();
            if (_isTriggerClick) {
                if (this.ItemClick != null) {
                    this.ItemClick(this.m_curBar, null);
                }

            }
        }
        public void SetCurrentItem(int _index, bool _isTriggerClick = false) {
            for (int i = 0; i < this.m_bars.Count; i++) {
                TabHeaderBar bar = this.m_bars[i];
                // An index beyond the last bar leaves no bar selected. ItemClick is then skipped,
                // because of the Count check below.
                if (i == _index) {
                    bar.SetStatus(true);
                    this.m_curBar = bar;
                } else {
                    bar.SetStatus(false);
                }
            }
            this.RefreshFace();
            this.Refresh();
            if (_isTriggerClick) {
                if (this.ItemClick != null) {
                    if (_index < this.m_bars.Count) {
                        this.ItemClick(this.m_bars[_index], null);
                    
                    }
                }

            }
        }
        public void SetCurrentItem(String _text, bool _isTriggerClick = false) {
            for (int i = 0; i < this.m_bars.Count; i++) {
                TabHeaderBar bar = this.m_bars[i];
                // The text is compared with each bar's label text. If two bars have equal text,
                // both are drawn as selected and m_curBar ends on the later one.
                if (bar.Text.Equals(_text)) {
                    bar.SetStatus(true);
                    this.m_curBar = bar;
                } else {
                    bar.SetStatus(false);
                }
            }
            this.RefreshFace();
            this.Refresh();
            if (_isTriggerClick) {
                if (this.ItemClick != null) {
                    this.ItemClick(this.m_curBar, null);
                }

            }
        }
        private TabHeaderBar CreateItem(TabHeaderData _tabHeaderData, Graphics _g)
        {
            //进行数据的校正
            _tabHeaderData.Name = string.IsNullOrEmpty(_tabHeaderData.Name) ? "header" + this.m_bars.Count : _tabHeaderData.Name;//自动生成名称
            //创建单项
            TabHeaderBar tb = new TabHeaderBar();
            tb.Name = _tabHeaderData.Name;
            tb.Text = _tabHeaderData.Text;
            tb.Data = _tabHeaderData;
            // In a docked container, bars brought to the front are docked last, so each new
            // left-docked bar lines up to the right of the earlier ones.
            tb.Dock = DockStyle.Left;
            tb.TabHeaderControl = this;

            if (!this.DesignMode) {
                tb.Cursor = Cursors.Hand;
            }
            tb.Click += new EventHandler(item_Click);
            this.RefreshItem(_g, tb);            //刷新该项的数据
            this.icc.Controls.Add(tb);
            tb.BringToFront();
            // Bars start unselected; SetCurrentItem selects one afterwards.
            tb.SetStatus(false);

            this.m_bars.Add(tb);
            if (this.m_bars.Count == 1)
            {
                tb.IsFirst = true;
            }
            // The closing bar is recognised when the bar count reaches Items.Count. Add puts the
            // data into Items before calling here, so the counts match. The previous last bar then
            // loses IsEnd and goes back to left docking, and the new one fills what is left.
            if (this.m_bars.Count == this.Items.Count)
            {
                if (this.m_bars.Count > 1)
                {
                    TabHeaderBar prev = this.m_bars[this.m_bars.Count - 2];
                    prev.IsEnd = false;
                    prev.Dock = DockStyle.Left;
                }
                tb.IsEnd = true;
                tb.Dock = DockStyle.Fill;
                tb.BringToFront();
            }
            return tb;
        }

        private void Remove(TabHeaderBar _curBar)
        {
            // The index is taken before the bar is removed, so it is the closed tab's old
            // position.
            int curIndex = this.GetBarIndex(_curBar);

            this.icc.Controls.Remove(_curBar);
            this.m_bars.Remove(_curBar);
            this.Items.Remove(_curBar.Data);

            this.m_lastIndex = -100;
            // If the last tab was closed, the index drops by one. For example, closing index 2 of
            // 3 leaves 2 bars and moves the index to 1.
            if (curIndex == this.m_bars.Count)
            {
                curIndex = curIndex - 1;
            }
            if (curIndex < this.m_bars.Count-1)
            {
                this.m_bars[curIndex + 1].Visible = true;
            }
            this.RefreshFace();

            // ItemClosed is raised with the header control as sender and null args. Items already
            // lacks the removed data at that point.
            if (this.ItemClosed != null)
            {
                this.ItemClosed(this, null);
            }
            this.ResetItems();
        }

        /// <summary>
        /// Returns the bar's position, or the bar count when the bar is not in the list.
        /// </summary>
        private int GetBarIndex(TabHeaderBar _curBar)
        {
            int curIndex = 0;
            foreach (TabHeaderBar bar in this.m_bars)
            {
                if (bar == _curBar)
                {
                    break;
                }
                curIndex++;
            }
            return curIndex;
        }

        private void ResetItems()
        {
            this.m_items.Clear();
            foreach (TabHeaderBar bar in this.m_bars)
            {
                this.m_items.Add(bar.Data);
            }
        }

        /// <summary>
        /// With no bars this returns before creating a Graphics. Otherwise each bar is resized,
        /// recoloured and repainted at once.
        /// </summary>
        private void RefreshFace()
        {
            if (this.m_bars.Count == 0)
            {
                return;
            }
            using (Graphics g = this.CreateGraphics()) {
           foreach (TabHeaderBar bar in this.m_bars) {
                this.RefreshItem(g, bar);
                bar.Refresh();
            }
            }
            
        }

        private void RefreshItem(Graphics _g, TabHeaderBar _bar) {
            int textWidth = (int)_g.MeasureString(_bar.Data.Text, this.Font).Width;
            if (this.ItemFillMode == ItemFillMode.Fill) {
                // Fill mode splits the inner width evenly; e.g. width 522 with padding 1 and 4
                // items gives 130 px each; the bar count is used when it exceeds the item count.
                _bar.Width = (this.Width - this.Padding.Left - this.Padding.Right) / Math.Max(this.Items.Count, this.m_bars.Count);
            } else {
                // Outside fill mode, an ItemWidth of 0 means each bar is as wide as its measured
                // text.
                _bar.Width = this.m_itemWidth == 0 ? textWidth : this.m_itemWidth;
            }

            _bar.Font = this.Font;
            // Normal colours are copied from the control on every refresh. The selected bar still
            // draws in the selected colours, because painting chooses them from Status.
            _bar.ItemForeColor = this.ForeColor;
            _bar.ItemBackColor = this.BackColor;
            _bar.SelectedForeColor = this.SelectedForeColor;
            _bar.SelectedBackColor = this.SelectedBackColor;
        }
        #endregion
        #endregion

        #region 组件设计器
        private System.ComponentModel.IContainer components = null;

        #region 系统属性
        private List<TabHeaderBar> m_bars = new List<TabHeaderBar>();
        /// <summary>
        /// The panel that hosts every bar; the constructor also stores it as icc.
        /// </summary>
        private Microsoft.WinControls.Default.TabHeader.TitlePanel barcc;
        #endregion
        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent() {
            this.barcc = new Microsoft.WinControls.Default.TabHeader.TitlePanel();
            this.SuspendLayout();
            // 
            // barcc
            // 
            this.barcc.CloseButtonStyle = Microsoft.WinControls.Default.TabHeader.CloseButtonStyle.None;
            this.barcc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.barcc.Location = new System.Drawing.Point(1, 1);
            this.barcc.Name = "barcc";
            this.barcc.Size = new System.Drawing.Size(520, 104);
            this.barcc.TabIndex = 0;
            // 
            // TabHeaderControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.barcc);
            this.Name = "TabHeaderControl";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Size = new System.Drawing.Size(522, 106);
            this.Load += new System.EventHandler(this.tabHeaderControl_load);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
