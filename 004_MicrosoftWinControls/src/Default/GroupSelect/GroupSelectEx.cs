/*
 * Shows a list of data objects as a vertical stack of Group controls and lets the caller page
 * through them by moving this control's Top inside its parent. ShowData asks GetGroupConfigHandler
 * for a config for each object and skips objects that get none. It then builds and docks a Group
 * for each remaining object and hands it the shared callbacks. While the groups are built, one
 * HeaderParameters collects the widest title and tail widths, so at the end every header is set to
 * the same column widths. Paging uses each Group's first fully visible or half-visible item, with
 * positions mapped into this control's client coordinates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Data;
using System.Windows.Forms;

using Microsoft.Common;
using Microsoft.WinControls.Default.CheckBoxList;
using Microsoft.WinControls.Base;
using Microsoft.WinControls.Common;

namespace Microsoft.WinControls.Default.GroupSelect
{
	public class GroupSelectEx : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Copied to each Group only when that group is created, so changing it after ShowData
        /// leaves existing groups unchanged.
        /// </summary>
        private System.Drawing.Text.TextRenderingHint m_textQuality;
        private int m_lastTop = 0;

        /// <summary>
        /// Called once per data object in CreateGroup. When the handler is unset or returns null,
        /// that object gets no group, so with no handler at all ShowData shows nothing.
        /// </summary>
        public GetGroupSelectConfigHandler GetGroupConfigHandler;
        /// <summary>
        /// These handlers are copied onto each Group at creation, so they must be assigned before
        /// ShowData. SetGroupHandler is different: it is invoked on the new group rather than
        /// stored on it.
        /// </summary>
        public SetControlPropertiesHandler SetGroupHandler;
        public SetControlPropertiesHandler SetGroupTitleHandler;
        public System.EventHandler AfterItemClick;
        public HotAreaClickHandler AreaClick;

        private System.ComponentModel.IContainer components;

        public GroupSelectEx()
		{
			InitializeComponent();
		}
        #region Properties

        public TextRenderingHint TextQuality
        {
            get { return m_textQuality; }
            set { m_textQuality = value; }
        }

        /// <summary>
        /// Holds the groups in creation order, which is also the order GetCheckedItems, GetAllItems
        /// and the paging methods walk them.
        /// </summary>
        private List<Group> m_groupList = new List<Group>();
        private object DataSource { get; set; }
        public GetRichItemContentHandler GetItemContentHandler { get; set; }
       
        #endregion
        #region Public Methods
        /// <summary>
        /// Rebuilds everything in order. The control is hidden while old groups are removed and
        /// disposed, and Top is reset to 0 so paging starts again at the first item. All new groups
        /// are created before any sizes are set, because the header widths are only final once
        /// every object has been measured.
        /// </summary>
        public void ShowData<T>(List<T> _groupList) where T : class
        {
            this.Visible = false;
            this.Controls.Clear();
            foreach (Group old in m_groupList)
            {
                old.Dispose();
            }
            m_groupList.Clear();
            this.Top = 0;

            HeaderParameters para = new HeaderParameters();
            foreach (T groupData in _groupList)
            {
                this.CreateGroup(groupData, para);
            }
            {
                // The total height is the sum of each group's height after ResetHeight, plus this
                // control's top and bottom padding. For example, groups of 40 and 60 pixels with
                // padding of 2 and 2 give a height of 104.
                int height = 0;
                foreach (Group g in m_groupList)
                {
                    g.ResetHeight();
                    height += g.Height; ;
                }
                this.Height = height + this.Padding.Top + this.Padding.Bottom;
                foreach (Group g in m_groupList)
                {
                    // Done in a second pass so every header gets the widest title and tail found
                    // across all groups, which keeps the columns aligned.
                    g.Header.Width = para.TitleWidth + para.TailWidth;
                    g.Title.Width = para.TitleWidth;
                    g.Tail.Width = para.TailWidth;
                }  
            }
            this.Visible = true;
            GC.Collect();
        }
        /// <summary>
        /// Concatenates each group's checked items in group order, and returns an empty list when
        /// there are no groups.
        /// </summary>
        public List<T> GetCheckedItems<T>() where T:class
        {
            List<T> list = new List<T>();
            if (m_groupList == null)
            {
                return list;
            }
            List<T> checkedList;
            foreach (Group g in m_groupList)
            {
                checkedList = g.GetCheckedItems<T>();
                foreach (T item in checkedList)
                {
                    list.Add(item);
                }
            }
            return list;
        }
        public void ClearCheckedItems()
        {
            foreach (Group g in m_groupList)
            {
                g.ClearCheckedItems();
            }
            Refresh();
        }
        /// <summary>
        /// Removes and disposes the groups but, unlike ShowData, leaves Top, Height and Visible as
        /// they are.
        /// </summary>
        public void ClearData()
        {
            this.Controls.Clear();
            foreach (Group old in m_groupList)
            {
                old.Dispose();
            }
            m_groupList.Clear();
            GC.Collect();
        }
        /// <summary>
        /// GetPreviousPageTop returns 0 or a negative offset, and this check keeps the control from
        /// being moved below its parent's top edge. Pending window messages are processed before
        /// the repaint.
        /// </summary>
        public void PageUp()
        {
            int top = this.GetPreviousPageTop();
            if (top <= 0)
            {
                this.Top = top;
            }
            Application.DoEvents();
            this.Refresh();
        }

        /// <summary>
        /// GetNextPageTop returns -99 when no group reports a half-visible item, and any negative
        /// value leaves the position unchanged. Otherwise that item's Y in this control is negated
        /// into Top: an item at Y 300 gives Top -300 and lands at the parent's top edge.
        /// </summary>
        public void PageDown()
        {
            int top = this.GetNextPageTop();
            if (top < 0)
            {
                return;
            }
            this.m_lastTop = this.Top;
            this.Top = -top;
            this.Refresh();
        }

        /// <summary>
        /// A negative Top means the stack has been moved up at least once since the last ShowData.
        /// </summary>
        public bool IsCanPageUp()
        {
            return this.Top < 0;
        }

        /// <summary>
        /// A result of zero counts as no next page, as does the -99 returned when no half-visible
        /// item exists.
        /// </summary>
        public bool IsCanPageDown()
        {
            int top = GetNextPageTop();
            return top > 0;
        }
        #endregion

        #region Private Methods
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        /// <summary>
        /// First measures the header text, so HeaderParameters grows with each object, then builds
        /// and configures the group. The stored handlers are copied before SetGroupHandler runs so
        /// it can still override them, and Create runs only after the group has been added to
        /// Controls.
        /// </summary>
        private void CreateGroup(object _groupData, HeaderParameters _paras)
        {

            GroupConfig cfg = null;
            if (GetGroupConfigHandler != null)
            {
                cfg = GetGroupConfigHandler(_groupData);
            }
            if (cfg == null)
            {
                return;
            }
            Graphics g = this.CreateGraphics();
            CalculateGroupHeaderParameters(g, _groupData, cfg, _paras);

           
            Group gro = new Group(cfg, _groupData);
            gro.Dock = DockStyle.Top;
            gro.Padding = cfg.Padding;
            gro.TextQuality = this.TextQuality;
            gro.SetGroupTitleHandler = this.SetGroupTitleHandler;
            gro.AfterItemClick = this.AfterItemClick;
            gro.AreaClick = this.AreaClick;
            gro.GetItemContentHandler = this.GetItemContentHandler;
            if (SetGroupHandler != null)
            {
                SetGroupHandler(gro);
            }
            // The padding set from the config or by SetGroupHandler is read before Controls.Add
            // and written back afterwards, so the group keeps the value it held before it was
            // added.
            Padding pTemp = gro.Padding;
            this.Controls.Add(gro);
            gro.Padding = pTemp;
            // With Dock set to Top, bringing each new group to the front makes it dock after the
            // earlier ones, so the groups appear top to bottom in list order.
            gro.BringToFront();
            gro.Create();
            m_groupList.Add(gro);
        }

        /// <summary>
        /// Title text is read through the header DisplayMember. Tail text comes from the object
        /// found at OwnerMember, read through the same DisplayMember name, and stays empty when
        /// that object is null.
        /// </summary>
        private void CalculateGroupHeaderParameters(Graphics _g, object _groupData,GroupConfig _cfg, HeaderParameters _para)
        {
            int titleWidth = 0;
            int tailWidth = 0;
            string title = _groupData.GetValue<string>(_cfg.HeaderStyle.DisplayMember);
            object tailData = _groupData.GetValue<object>(_cfg.HeaderStyle.OwnerMember);
            string tail = "";
            if (tailData != null)
            {
                tail = tailData.GetValue<string>(_cfg.HeaderStyle.DisplayMember);
            }

            if (string.IsNullOrEmpty(tail))//无附属栏，所有显示语句占满主栏
            {
                SizeF size = _g.MeasureString(title, _cfg.HeaderStyle.TitleFont);
                if (size.Width > titleWidth)
                {
                    titleWidth = (int)size.Width;
                }
            }
            else
            {
                // When a tail exists, the title text is measured with TitleFont for the title
                // column and the tail text with TailFont for the tail column.
                SizeF size = _g.MeasureString(title, _cfg.HeaderStyle.TitleFont);
                if (size.Width > titleWidth)
                {
                    titleWidth = (int)size.Width;
                }
                size = _g.MeasureString(tail, _cfg.HeaderStyle.TailFont);
                if (size.Width > tailWidth)
                {
                    tailWidth = (int)size.Width;
                }
            }
            // Widths only grow. The check compares the measured width plus 6 with the current
            // value, then stores the measured width plus both paddings plus 6. A title measuring
            // 80 with padding 4 and 4 against a current 0 gives 92; a later title of 84 tests 90
            // against 92 and changes nothing. With no tail, tailWidth is 0, so the first group
            // still sets TailWidth to the tail paddings plus 6.
            if (titleWidth + 6 > _para.TitleWidth)
            {
                _para.TitleWidth = titleWidth + _cfg.HeaderStyle.TitlePadding.Left +
                _cfg.HeaderStyle.TitlePadding.Right + 6;
            }
            if (tailWidth + 6 > _para.TailWidth)
            {
                _para.TailWidth = tailWidth + _cfg.HeaderStyle.TailPadding.Left +
                _cfg.HeaderStyle.TailPadding.Right + 6;
            }
        }

        /// <summary>
        /// Finds the first fully visible item in any group and its position in the flattened item
        /// list, where -99 marks not found. When there is no such item, or it is the very first
        /// item, the result is 0, which pages back to the start.
        /// </summary>
        private int GetPreviousPageTop()
        {
            Control firstFullItem = null;
            foreach (Group g in m_groupList)
            {
                firstFullItem = g.GetFirstFullItem();
                if (firstFullItem != null)
                {
                    break;
                }
            }
            if (firstFullItem == null)
            {
                return 0;
            }
            List<Control> allItems = GetAllItems();
            int index = -99;
            {
                for (int i = 0; i < allItems.Count; i++)
                {
                    Control item = allItems[allItems.Count - i - 1];
                    if (item == firstFullItem)
                    {
                        index = allItems.Count - i - 1;
                        break;
                    }
                }
            }
            if (index == 0 || index == -99)//第一条记录或未找到,则上翻到头
            {
                return 0;
            }
            {
                // startY is the parent's top edge in this control's coordinates. Walking back from
                // the item before the first full one, an item is kept while its Y plus the
                // parent's height still reaches startY, and the earliest kept item becomes the new
                // top. With parent height 200, startY 500 and earlier items at 450, 350 and 250,
                // the sums are 650, 550 and 450. The walk stops at 250 and returns -350.
                Control p = this.Parent;
                Point pp = p.PointToScreen(new Point(0, 0));
                Point pp1 = this.PointToClient(pp);
                int startY = pp1.Y;
                Control lastExtItem = null;
                for (int i = index - 1; i >= 0; i--)
                {
                    Control item = allItems[i];
                    int endY = this.PointToClient(item.Parent.PointToScreen(item.Location)).Y +
                        this.Parent.Height;
                    if (endY < startY)
                    {
                        break;
                    }
                    lastExtItem = item;
                }
                if (lastExtItem != null)
                {
                    pp = this.PointToClient(lastExtItem.Parent.PointToScreen(lastExtItem.Location));
                    return -pp.Y;
                }
                return 0;
            }
        }

        /// <summary>
        /// Returns the Y of the first half-visible item of any group in this control's client
        /// coordinates, or -99 when there is none.
        /// </summary>
        private int GetNextPageTop()
        {
            Control firstHalfItem = null;
            foreach (Group g in m_groupList)
            {
                firstHalfItem = g.GetFirstHalfItem();
                if (firstHalfItem != null)
                { 
                    break;
                }
            }
            if (firstHalfItem == null)
            {
                return -99;
            }
            int top = this.PointToClient(firstHalfItem.Parent.PointToScreen(firstHalfItem.Location)).Y;
            return  top;
        }

        /// <summary>
        /// 获取所有条目
        /// </summary>
        private List<Control> GetAllItems()
        {
            // Flattens every group's ckList child controls in group order. GetPreviousPageTop
            // compares these entries by reference to find an item's index.
            List<Control> list = new List<Control>();
            foreach (Group g in m_groupList)
            {
                foreach (Control item in g.ckList.Controls)
                {
                    list.Add(item);
                }
            }
            return list;
        }

        #endregion

        #region 自动生成的代码

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // GroupSelectEx
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "GroupSelectEx";
            this.Size = new System.Drawing.Size(567, 105);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion

    }

    /// <summary>
    /// One instance is shared across all CreateGroup calls within a single ShowData. Both widths
    /// start at 0 and only grow.
    /// </summary>
    class HeaderParameters
    {
        public int TitleWidth { get; set; }
        public int TailWidth { get; set; }
        public HeaderParameters() 
        {
        }
    }
}
