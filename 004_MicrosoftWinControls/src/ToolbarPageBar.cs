/*
 * Implements a pager that puts first, previous, next and last buttons, a page-number box and
 * record and page count labels onto a ToolStrip supplied by the caller, and reports page moves
 * through PageChanged. Init creates and attaches those items, and it must run before RecNum,
 * PageSize or PageIndex are set, because their setters touch the items. RecNum and PageSize feed
 * ComputePageCount, which derives the page count and clamps the page index. SetEnabled then sets
 * the control states, and RefreshFace copies the numbers into the text. Button clicks are
 * throttled by IsClick, and the text box commits a typed page when it loses focus.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Common;
using System.Drawing;

namespace Microsoft.WinControls
{
    /// <summary>
    /// ToolbarPageBar 的摘要描述。
    /// </summary>
    public partial class ToolbarPageBar : UserControl
    {
        /// <summary>
        /// Created once in the constructor and reused for every MeasureString call that sizes the
        /// page box and the count labels.
        /// </summary>
        Graphics graphics;
       

        /// <summary>
        /// Total number of records; the page count is derived from this and m_pageSize.
        /// </summary>
        private int m_recNum;       //记录数
        /// <summary>
        /// Records per page, 50 by default. It is the divisor in ComputePageCount, so it must not
        /// be zero.
        /// </summary>
        private int m_pageSize = 50;       //每页行数
        private int m_pageCount;    //页数
        /// <summary>
        /// The current page is 1-based. It stays 0 only while there are no pages, because
        /// ComputePageCount lifts 0 to 1 as soon as a page exists.
        /// </summary>
        private int m_pageIndex;    //页号
        /// <summary>
        /// This starts at construction time, so IsClick ignores any button click made within half a
        /// second of creating the control.
        /// </summary>
        private DateTime m_lastClickTime = DateTime.Now;

        /// <summary>
        /// This is set while txtCurrentIndex_ValueChanged runs, so the handler does not run again
        /// while it rewrites the box's text.
        /// </summary>
        private bool m_isChanging =false;

        public int RecNum
        {
            get { return m_recNum; }
            // Setting the record count recomputes the pages, clamps the page index, updates the
            // control states and the text, and widens the labels. No PageChanged is raised, even
            // if the page index was clamped.
            set
            {

                m_recNum = value;
                this.ComputePageCount();
                this.SetEnabled();
                this.ResetSize();
            }
        }

        public int PageSize
        {
            get { return m_pageSize; }
            // This recomputes the pages and the control states like RecNum. A value of 0 makes the
            // integer division in ComputePageCount throw DivideByZeroException.
            set
            {
                m_pageSize = value;
                this.ComputePageCount();
                this.SetEnabled();
            }
        }

        /// <summary>
        /// This is read-only, because it is always derived by ComputePageCount.
        /// </summary>
        public int PageCount
        {
            get { return m_pageCount; }
        }



        public int PageIndex
        {
            get 
            {                 
                return m_pageIndex; 
            }
            set 
            {
                // The old value is kept so that the event fires only on a real change.
                int lastPageIndex = m_pageIndex;

                m_pageIndex = value;
                this.SetEnabled();
                // The condition is false only for the move from 0 to 1. For example, the first
                // page set after loading data raises no event, while a move from 1 to 3 or from 3
                // to 1 does.
                if ((PageChanged != null) && (lastPageIndex != 0 || m_pageIndex != 1))
                {
                    //判断点击的内容是否改变
                    if (lastPageIndex != value)
                        PageChanged(this, null);
                }
            }
        }


        /// <summary>
        /// 控件初始化
        /// </summary>
        /// <param name="_toolStrip">承载分页按钮的工具栏</param>
        public void Init( ToolStrip _toolStrip)
        {
            // The four button images are read by name from the resources of ToolbarPageBar.
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ToolbarPageBar));

            // The items are added to the caller's ToolStrip, not to this control, so the pager
            // appears wherever that strip is placed.
            toolStrip = _toolStrip;

            this.btnTop = new System.Windows.Forms.ToolStripButton();
            this.btnPre = new System.Windows.Forms.ToolStripButton();
            this.sp1 = new System.Windows.Forms.ToolStripSeparator();
            this.txtCurrentIndex = new System.Windows.Forms.ToolStripTextBox();
            this.sp2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnNext = new System.Windows.Forms.ToolStripButton();
            this.btnBottom = new System.Windows.Forms.ToolStripButton();
            this.lblSp = new System.Windows.Forms.ToolStripLabel();
            this.lblPrompt1 = new System.Windows.Forms.ToolStripLabel();
            this.lblPageCount = new System.Windows.Forms.ToolStripLabel();
            this.lblPrompt2 = new System.Windows.Forms.ToolStripLabel();
            this.lblPrompt3 = new System.Windows.Forms.ToolStripLabel();
            this.lblRecNum = new System.Windows.Forms.ToolStripLabel();
            this.lblPrompt4 = new System.Windows.Forms.ToolStripLabel();                
            toolStrip.SuspendLayout();


            // The page box width is measured from the current page number, using the same rule as
            // ResetSize.
            int width = (int)graphics.MeasureString(PageIndex.ToString(), this.Font).Width;

            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblPrompt4,
            this.lblRecNum,
            this.lblPrompt3,
            this.lblPrompt2,
            this.lblPageCount,
            this.lblPrompt1,
            this.btnBottom,
            this.btnNext,
            this.sp2,
            this.txtCurrentIndex,
            this.sp1,
            this.btnPre,
            this.btnTop,
            this.lblSp});
            this.toolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(447, 23);
            this.toolStrip.TabIndex = 12;
            this.toolStrip.Text = "toolStrip1";

            // 
            // btnTop
            // 
            this.btnTop.Alignment = ToolStripItemAlignment.Right;
            this.btnTop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnTop.Image = ((System.Drawing.Image)(resources.GetObject("btnTop.Image")));
            this.btnTop.Name = "btnTop";
            this.btnTop.RightToLeftAutoMirrorImage = true;
            this.btnTop.Size = new System.Drawing.Size(23, 20);
            this.btnTop.Text = "移到最前面";
            this.btnTop.Click += new System.EventHandler(this.btnTop_Click);

            // 
            // btnPre
            // 
            this.btnPre.Alignment = ToolStripItemAlignment.Right;
            this.btnPre.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnPre.Image = ((System.Drawing.Image)(resources.GetObject("btnPre.Image")));
            this.btnPre.Name = "btnPre";
            this.btnPre.RightToLeftAutoMirrorImage = true;
            this.btnPre.Size = new System.Drawing.Size(23, 20);
            this.btnPre.Text = "移到上一個";
            this.btnPre.Click += new System.EventHandler(this.btnPre_Click);

            // 
            // sp1
            // 
            this.sp1.Alignment = ToolStripItemAlignment.Right;
            this.sp1.Name = "sp1";
            this.sp1.Size = new System.Drawing.Size(6, 23);


            // 
            // txtCurrentIndex
            // 
            this.txtCurrentIndex.AccessibleName = "位置";
            this.txtCurrentIndex.Alignment = ToolStripItemAlignment.Right;
            this.txtCurrentIndex.AutoSize = false;
            this.txtCurrentIndex.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this.txtCurrentIndex.MaxLength = 300000;
            this.txtCurrentIndex.Name = "txtCurrentIndex";
            this.txtCurrentIndex.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);            
            // The minimum width is 30. A measured width of 12 gives 30, and a measured width of 40
            // gives 45.
            this.txtCurrentIndex.Size = new System.Drawing.Size(width < 30 ? 30 : width + 5, 22);
            // This placeholder is replaced by RefreshFace at the end of Init.
            this.txtCurrentIndex.Text = "0";
            this.txtCurrentIndex.ToolTipText = "目前的位置";
            this.txtCurrentIndex.BorderStyle = BorderStyle.None;

            // Leave commits a typed page and raises PageChanged, Click only validates and stores
            // it, and KeyDown filters the keys that can be typed.
            this.txtCurrentIndex.Leave += new System.EventHandler(this.txtCurrentIndex_Leave);
            this.txtCurrentIndex.Click += new EventHandler(this.txtCurrentIndex_ValueChanged);
            this.txtCurrentIndex.KeyDown += new KeyEventHandler(txtCurrentIndex_KeyDown);
           
            // 
            // sp2
            // 
            this.sp2.Alignment = ToolStripItemAlignment.Right;
            this.sp2.Name = "sp2";
            this.sp2.Size = new System.Drawing.Size(6, 23);

            // 
            // btnNext
            // 
            this.btnNext.Alignment = ToolStripItemAlignment.Right;
            this.btnNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnNext.Image = ((System.Drawing.Image)(resources.GetObject("btnNext.Image")));
            this.btnNext.Name = "btnNext";
            this.btnNext.RightToLeftAutoMirrorImage = true;
            this.btnNext.Size = new System.Drawing.Size(23, 20);
            this.btnNext.Text = "移到下一個";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);

            // 
            // btnBottom
            // 
            this.btnBottom.Alignment = ToolStripItemAlignment.Right;
            this.btnBottom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnBottom.Image = ((System.Drawing.Image)(resources.GetObject("btnBottom.Image")));
            this.btnBottom.Name = "btnBottom";
            this.btnBottom.RightToLeftAutoMirrorImage = true;
            this.btnBottom.Size = new System.Drawing.Size(23, 20);
            this.btnBottom.Text = "移到最後面";
            this.btnBottom.Click += new System.EventHandler(this.btnBottom_Click);

            // 
            // lblSp
            // 
            this.lblSp.AutoSize = false;
            this.lblSp.Name = "lblSp";
            this.lblSp.Size = new System.Drawing.Size(2, 22);
            
            // 
            // lblPrompt1
            // 
            this.lblPrompt1.Alignment = ToolStripItemAlignment.Right;
            this.lblPrompt1.Name = "lblPrompt1";
            this.lblPrompt1.Size = new System.Drawing.Size(23, 20);
            this.lblPrompt1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.lblPrompt1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.lblPrompt1.Text = " 共";

            // 
            // lblPageCount
            // 
            this.lblPageCount.Alignment = ToolStripItemAlignment.Right;
            this.lblPageCount.AutoSize = false;
            this.lblPageCount.ForeColor = Color.Silver;
            this.lblPageCount.Name = "lblPageCount";
            // The width is measured from the page count at the time Init runs. ResetSize updates
            // it whenever the counts change.
            this.lblPageCount.Size = new System.Drawing.Size((int)graphics.MeasureString(PageCount.ToString(), this.Font).Width, 20);
            this.lblPageCount.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.lblPageCount.Padding = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.lblPageCount.TextAlign = ContentAlignment.MiddleCenter;

            // 
            // lblPrompt2
            // 
            this.lblPrompt2.Alignment = ToolStripItemAlignment.Right;
            this.lblPrompt2.Name = "lblPrompt2";
            this.lblPrompt2.Size = new System.Drawing.Size(23, 20);
            this.lblPrompt2.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.lblPrompt2.Padding = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.lblPrompt2.Text = "页";

            // 
            // lblPrompt3
            // 
            this.lblPrompt3.Alignment = ToolStripItemAlignment.Right;
            this.lblPrompt3.Name = "lblPrompt3";
            this.lblPrompt3.Size = new System.Drawing.Size(23, 20);
            this.lblPrompt3.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.lblPrompt3.Padding = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.lblPrompt3.Text = "";

            // 
            // lblRecNum
            // 
            this.lblRecNum.Alignment = ToolStripItemAlignment.Right;
            this.lblRecNum.AutoSize = false;
            this.lblRecNum.ForeColor = Color.Silver;
            this.lblRecNum.Name = "lblRecNum";
            this.lblRecNum.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.lblRecNum.Padding = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.lblRecNum.Size = new System.Drawing.Size((int)graphics.MeasureString(RecNum.ToString(), this.Font).Width, 20);
            this.lblRecNum.TextAlign = ContentAlignment.MiddleCenter;

            // 
            // lblPrompt4
            // 
            this.lblPrompt4.Alignment = ToolStripItemAlignment.Right;
            this.lblPrompt4.Name = "lblPrompt4";
            this.lblPrompt4.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.lblPrompt4.Padding = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.lblPrompt4.Size = new System.Drawing.Size(67, 20);
            this.lblPrompt4.Text = "条记录 ";
            toolStrip.ResumeLayout();
          

            // These calls fill the text and the control states from whatever values the fields
            // hold when Init runs.
            RefreshFace();
            SetEnabled();
        }

        //更新界面内容
        private void RefreshFace()
        {
            // Copies the three numbers into the box and labels. It does not change any state.
            txtCurrentIndex.Text = m_pageIndex.ToString();
            lblRecNum.Text = m_recNum.ToString();
            lblPageCount.Text = m_pageCount.ToString();
        }

        //计算报表页数
        private void ComputePageCount()
        {
            // This compares the exact quotient with the integer quotient to detect a remainder.
            // For 100 records at 50 per page, 2.0 equals 2, giving 2 pages. For 120 records, 2.4
            // does not equal 2, giving 2 + 1 = 3 pages. For 0 records the result is 0 pages.
            if (m_recNum / (m_pageSize + 0.0) == Convert.ToInt32(m_recNum / m_pageSize))
            {
                m_pageCount = Convert.ToInt32(m_recNum/m_pageSize);
            }
            else
            {
                m_pageCount = Convert.ToInt32(m_recNum/m_pageSize) + 1;
            }
            // The page index is kept within 1 to the page count. For example, if the pages drop
            // from 5 to 3 while on page 5, the page becomes 3. If there are no pages, the page
            // index stays 0 or is lowered to 0.
            if (m_pageIndex > m_pageCount)
            {
                m_pageIndex = m_pageCount;
            }
            else if (m_pageIndex == 0 && m_pageCount != 0)
            {
                m_pageIndex = 1;
            }
            // The labels are resized because the page count may now have a different number of
            // digits.
            this.ResetSize();

        }

		/// <summary>
		/// 设置按纽的Enabled属性
		/// </summary>
        private void SetEnabled()
        {
            if (m_pageCount <= 1)
            {
                btnTop.Enabled = false;
                btnPre.Enabled = false;
                btnNext.Enabled = false;
                btnBottom.Enabled = false;
                txtCurrentIndex.Enabled = false;
            }

            // First and previous are enabled only above page 1, and next and last only below the
            // final page. This is what keeps the button handlers' increments and decrements within
            // range.
            if (m_pageIndex > 1)
            {
                btnTop.Enabled = true;
                btnPre.Enabled = true;
            }
            else
            {
                btnTop.Enabled = false;
                btnPre.Enabled = false;
            }

            if (m_pageIndex < m_pageCount)
            {
                btnNext.Enabled = true;
                btnBottom.Enabled = true;
            }
            else
            {
                btnNext.Enabled = false;
                btnBottom.Enabled = false;
            }

            // The page box is usable only when there is more than one page.
            if (m_pageCount <= 1)
            {
                txtCurrentIndex.Enabled = false;
            }
            else
            {
                txtCurrentIndex.Enabled = true;
            }
            // The text is refreshed here as well, so every caller of SetEnabled also updates the
            // display.
            RefreshFace();
            
        }

        /// <summary>
        /// 判断两次点击的时间是否大于05.s
        /// </summary>
        /// <returns></returns>
        private bool IsClick()
        {
            bool isClick = true;
            // A click counts only if at least 0.5 seconds have passed since the previous call. The
            // timestamp is updated even for a rejected click, so a burst of fast clicks keeps
            // being ignored until a pause of 0.5 seconds.
            if (m_lastClickTime.AddSeconds(0.5) > DateTime.Now)
            {
                isClick = false;
            }
            m_lastClickTime = DateTime.Now;
            return isClick;
        }

        private void btnTop_Click(object sender, EventArgs e)
        {
            if (!IsClick())
            {
                return;
            }
            // This writes the field directly rather than going through PageIndex, so the event
            // below is raised only once, with the button as sender.
            m_pageIndex = 1;
            this.RefreshFace();
            this.SetEnabled();
            if (PageChanged != null)
            {
                this.SetEnabled();
                PageChanged(sender, e);
            }
                
        }

        private void btnPre_Click(object sender, EventArgs e)
        {
            if (!IsClick())
            {
                return;
            }
            // The button is enabled only when the page is above 1, so the decrement cannot go
            // below 1.
            m_pageIndex--;
            this.RefreshFace();
            this.SetEnabled();
            if (PageChanged != null)
            {
                this.SetEnabled();
                PageChanged(sender, e);
            }
            
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            if (!IsClick())
            {
                return;
            }
            // The button is enabled only when the page is below m_pageCount, so the increment
            // cannot pass the last page.
            m_pageIndex++;
            this.RefreshFace();
            this.SetEnabled();
            if (PageChanged != null)
            {
                this.SetEnabled();
                PageChanged(sender, e); 
            }
        }

        private void btnBottom_Click(object sender, EventArgs e)
        {
            if (!IsClick())
            {
                return;
            }
            // With no pages this sets the page to 0, but the button is disabled in that case.
            m_pageIndex = m_pageCount;
            this.RefreshFace();
            this.SetEnabled();
            if (PageChanged != null)
            {
                this.SetEnabled();
                PageChanged(sender, e);
            }
             
        }

        private void txtCurrentIndex_ValueChanged(object sender, EventArgs e)
        {
            // The handler is attached to Click. It does nothing if the box text is not numeric as
            // judged by Tool.IsNumeric.
            if (m_isChanging || !Microsoft.Common.Tool.IsNumeric(txtCurrentIndex.Text, false))
            {
                return;
            }

            m_isChanging = true;
            // A number outside 1 to m_pageCount is replaced by the current page. With 4 pages,
            // typing 9 shows the current page again.
            if (Convert.ToInt32(txtCurrentIndex.Text) > this.m_pageCount || Convert.ToInt32(txtCurrentIndex.Text) < 1)
            {
                txtCurrentIndex.Text = this.m_pageIndex.ToString();
                m_isChanging = false;
                return;
            }
            else
                this.m_pageIndex = Convert.ToInt32(Convert.ToInt32(this.txtCurrentIndex.Text));
            this.SetEnabled();
            m_isChanging = false;

        }

        private void txtCurrentIndex_Leave(object sender, EventArgs e)
        {
            // Surrounding spaces are trimmed before the input is checked.
            string inputIndex = txtCurrentIndex.Text.Trim();
            bool isEnable = false;
            if(Microsoft.Common.Tool.IsNumeric(inputIndex, false))
            {
                int t_inputIndex = Convert.ToInt32(inputIndex);
                // Only a page from 1 to m_pageCount is accepted. For any other input, the box is
                // reset to the current page and no event is raised.
                if (t_inputIndex > 0 && t_inputIndex <= this.m_pageCount)
                {
                    // The PageIndex setter may raise PageChanged itself if the page differs from
                    // its stored value.
                    this.PageIndex = t_inputIndex;
                    this.SetEnabled();
                    isEnable = true;
                }

            }
            if(isEnable == false)
            {
                txtCurrentIndex.Text = this.m_pageIndex.ToString();
                return;
            }
            // On every valid leave, the event is raised here with the text box as sender, whether
            // or not the page changed.
            if (PageChanged != null)
            {
                this.SetEnabled();
                PageChanged(sender, e);
            }
 
        }

        private void txtCurrentIndex_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the top-row digit keys (key values 48 to 57), keypad digits, Backspace, Delete
            // and arrows pass.
            if ((e.KeyValue >= 48 && e.KeyValue <= 57) || (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9)
                || e.KeyCode == Keys.Back || e.KeyCode == Keys.Delete
                || e.KeyCode == Keys.Left || e.KeyCode == Keys.Right || e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                e.SuppressKeyPress = false;
            }
            else
            {
                // SuppressKeyPress stops the key's character from reaching the text box.
                e.SuppressKeyPress = true;
            }
            
        }

        //更新尺寸，使gg的个数跟着变大
        private void ResetSize()
        {
            // The page box uses the same minimum width of 30, or the measured width plus 5. The
            // count labels get exactly their measured text widths.
            int width = (int)graphics.MeasureString(PageIndex.ToString(), this.Font).Width;

            txtCurrentIndex.Width = width < 30 ? 30 : width + 5;
            lblPageCount.Width = (int)graphics.MeasureString(PageCount.ToString(), this.Font).Width;
            lblRecNum.Width = (int)graphics.MeasureString(RecNum.ToString(), this.Font).Width;
        }

        /// <summary>
        /// 页码改变事件
        /// </summary>
        public event EventHandler PageChanged;

    }

    
}
