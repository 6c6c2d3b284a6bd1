/*
 * Shows the marketing reward lines of a card package in a grid. The constructor receives a
 * response that was already fetched, Load renders it as the first page, and the first, previous,
 * next and last labels change index and call loadList. loadList fetches that page through
 * Business.ReadRetreatMultipleCard, using the card code taken from the constructor's response.
 * Only Load sets the page total in count, and the paging handlers read it. Load and loadList turn
 * each reward type code into a label and a formatted value in the same way. The paging labels and
 * the total label start hidden.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GarroZo.Command;
using GarroZo.Model.Functions;

namespace GarroZo.KzFunctions
{
    public class UCMarketingDetail : Form
    {
           private Label lbSumCount;
            private Label lbFirst;
            private Label lbEnd;
            private Label lbNext;
            private Label lbBefore;
            private DataGridView dataInvincibleCardPlanDetail;
            private DataGridViewTextBoxColumn choose;
            private DataGridViewTextBoxColumn fangan;
            private DataGridViewTextBoxColumn youxiaoqi;
            private DataGridViewTextBoxColumn Column2;
            private DataGridViewTextBoxColumn Column1;
            /// <summary>
            /// Response passed to the constructor; Load renders it, and loadList reads fCardCode
            /// from it for every page request, so it must stay set for the form's lifetime.
            /// </summary>
            private WDcardBackRet _ret;
            protected override void Dispose(bool disposing)
            {
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }

            /// <summary>
            /// The column order added here fixes cell indexes 0 to 4, which Load and loadList write
            /// by position, so reordering the columns shifts what each cell shows; this method also
            /// hooks Load and the four paging label clicks.
            /// </summary>
            private void InitializeComponent()
            {
                this.lbSumCount = new System.Windows.Forms.Label();
                this.lbFirst = new System.Windows.Forms.Label();
                this.lbEnd = new System.Windows.Forms.Label();
                this.lbNext = new System.Windows.Forms.Label();
                this.lbBefore = new System.Windows.Forms.Label();
                this.dataInvincibleCardPlanDetail = new System.Windows.Forms.DataGridView();
                this.choose = new System.Windows.Forms.DataGridViewTextBoxColumn();
                this.fangan = new System.Windows.Forms.DataGridViewTextBoxColumn();
                this.youxiaoqi = new System.Windows.Forms.DataGridViewTextBoxColumn();
                this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
                this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
                ((System.ComponentModel.ISupportInitialize)(this.dataInvincibleCardPlanDetail)).BeginInit();
                this.SuspendLayout();
                // 
                // lbSumCount
                // 
                this.lbSumCount.Anchor = System.Windows.Forms.AnchorStyles.None;
                this.lbSumCount.AutoSize = true;
                this.lbSumCount.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
                this.lbSumCount.Location = new System.Drawing.Point(448, 367);
                this.lbSumCount.Name = "lbSumCount";
                this.lbSumCount.Size = new System.Drawing.Size(19, 21);
                this.lbSumCount.TabIndex = 252;
                this.lbSumCount.Text = "0";
                this.lbSumCount.Visible = false;
                // 
                // lbFirst
                // 
                this.lbFirst.Anchor = System.Windows.Forms.AnchorStyles.None;
                this.lbFirst.Cursor = System.Windows.Forms.Cursors.Hand;
                this.lbFirst.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
                this.lbFirst.ForeColor = System.Drawing.SystemColors.Desktop;
                this.lbFirst.Location = new System.Drawing.Point(130, 367);
                this.lbFirst.Name = "lbFirst";
                this.lbFirst.Size = new System.Drawing.Size(53, 21);
                this.lbFirst.TabIndex = 248;
                this.lbFirst.Text = "首页";
                this.lbFirst.Visible = false;
                this.lbFirst.Click += new System.EventHandler(this.lbFirst_Click);
                // 
                // lbEnd
                // 
                this.lbEnd.Anchor = System.Windows.Forms.AnchorStyles.None;
                this.lbEnd.Cursor = System.Windows.Forms.Cursors.Hand;
                this.lbEnd.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
                this.lbEnd.ForeColor = System.Drawing.SystemColors.Desktop;
                this.lbEnd.Location = new System.Drawing.Point(365, 367);
                this.lbEnd.Name = "lbEnd";
                this.lbEnd.Size = new System.Drawing.Size(58, 21);
                this.lbEnd.TabIndex = 251;
                this.lbEnd.Text = "尾页";
                this.lbEnd.Visible = false;
                this.lbEnd.Click += new System.EventHandler(this.lbEnd_Click);
                // 
                // lbNext
                // 
                this.lbNext.Anchor = System.Windows.Forms.AnchorStyles.None;
                this.lbNext.Cursor = System.Windows.Forms.Cursors.Hand;
                this.lbNext.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
                this.lbNext.ForeColor = System.Drawing.SystemColors.Desktop;
                this.lbNext.Location = new System.Drawing.Point(284, 367);
                this.lbNext.Name = "lbNext";
                this.lbNext.Size = new System.Drawing.Size(67, 21);
                this.lbNext.TabIndex = 250;
                this.lbNext.Text = "下一页";
                this.lbNext.Visible = false;
                this.lbNext.Click += new System.EventHandler(this.lbNext_Click);
                // 
                // lbBefore
                // 
                this.lbBefore.Anchor = System.Windows.Forms.AnchorStyles.None;
                this.lbBefore.Cursor = System.Windows.Forms.Cursors.Hand;
                this.lbBefore.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
                this.lbBefore.ForeColor = System.Drawing.SystemColors.Desktop;
                this.lbBefore.Location = new System.Drawing.Point(206, 367);
                this.lbBefore.Name = "lbBefore";
                this.lbBefore.Size = new System.Drawing.Size(74, 21);
                this.lbBefore.TabIndex = 249;
                this.lbBefore.Text = "上一页";
                this.lbBefore.Visible = false;
                this.lbBefore.Click += new System.EventHandler(this.lbBefore_Click);
                // 
                // dataInvincibleCardPlanDetail
                // 
                this.dataInvincibleCardPlanDetail.AllowUserToAddRows = false;
                this.dataInvincibleCardPlanDetail.AllowUserToDeleteRows = false;
                this.dataInvincibleCardPlanDetail.BackgroundColor = System.Drawing.Color.FromArgb(244, 244, 244);
                this.dataInvincibleCardPlanDetail.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
                this.dataInvincibleCardPlanDetail.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.choose,
            this.fangan,
            this.youxiaoqi,
            this.Column2,
            this.Column1});
                this.dataInvincibleCardPlanDetail.Location = new System.Drawing.Point(1, 8);
                this.dataInvincibleCardPlanDetail.MultiSelect = false;
                this.dataInvincibleCardPlanDetail.Name = "dataInvincibleCardPlanDetail";
                this.dataInvincibleCardPlanDetail.RowHeadersVisible = false;
                this.dataInvincibleCardPlanDetail.RowTemplate.Height = 23;
                this.dataInvincibleCardPlanDetail.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
                this.dataInvincibleCardPlanDetail.Size = new System.Drawing.Size(595, 352);
                this.dataInvincibleCardPlanDetail.TabIndex = 253;
                // 
                // choose
                // 
                this.choose.HeaderText = "序号";
                this.choose.Name = "choose";
                this.choose.Resizable = System.Windows.Forms.DataGridViewTriState.True;
                this.choose.Width = 40;
                // 
                // fangan
                // 
                this.fangan.HeaderText = "流水号";
                this.fangan.Name = "fangan";
                this.fangan.Width = 150;
                // 
                // youxiaoqi
                // 
                this.youxiaoqi.HeaderText = "名称";
                this.youxiaoqi.Name = "youxiaoqi";
                this.youxiaoqi.Width = 200;
                // 
                // Column2
                // 
                this.Column2.HeaderText = "类型";
                this.Column2.Name = "Column2";
                // 
                // Column1
                // 
                this.Column1.HeaderText = "奖励内容";
                this.Column1.Name = "Column1";
                // 
                // UCMarketingDetail
                // 
                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.BackColor = System.Drawing.Color.FromArgb(244, 244, 244);
                this.ClientSize = new System.Drawing.Size(596, 400);
                this.Controls.Add(this.dataInvincibleCardPlanDetail);
                this.Controls.Add(this.lbSumCount);
                this.Controls.Add(this.lbFirst);
                this.Controls.Add(this.lbEnd);
                this.Controls.Add(this.lbNext);
                this.Controls.Add(this.lbBefore);
                this.ForeColor = System.Drawing.SystemColors.ControlLight;
                this.Name = "UCMarketingDetail";
                this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                this.Text = "营销赠送详情";
                this.Load += new System.EventHandler(this.UCMarketingDetail_Load);
                ((System.ComponentModel.ISupportInitialize)(this.dataInvincibleCardPlanDetail)).EndInit();
                this.ResumeLayout(false);
                this.PerformLayout();

            }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// One Business instance, reused for every page request.
        /// </summary>
        Business _bs = new Business();
        /// <summary>
        /// Latest page response, replaced on each loadList call, while _ret keeps the first
        /// response.
        /// </summary>
        WDcardBackRet ret = new WDcardBackRet();
        private string cardCode = string.Empty;
        /// <summary>
        /// 1-based page number sent as PageNum; each paging handler adjusts it before calling
        /// loadList.
        /// </summary>
        public int index = 1;
        /// <summary>
        /// Total pages, possibly fractional; Load takes it from the server's makertingCount.
        /// </summary>
        public double count = 0;
        /// <summary>
        /// Stores the response without calling the server; Load dereferences it, so a null argument
        /// fails when the form loads.
        /// </summary>
        public UCMarketingDetail(WDcardBackRet ret)
        {
            InitializeComponent();
            _ret = ret;
        }

        private void UCMarketingDetail_Load(object sender, EventArgs e)
        {
            dataInvincibleCardPlanDetail.RowsDefaultCellStyle.ForeColor = Color.Black; 
            // The grid must be unbound before rows are added by hand, since Rows.Add throws on a
            // data-bound DataGridView.
            dataInvincibleCardPlanDetail.DataSource = null;
            // On any non-"200" code, only the message is shown: the grid stays empty and count
            // stays 0.
            if (_ret.resultCode == "200")
            {
                int i;
                foreach (MarketingRewordDetail list in _ret.basePlatformResponseData.baseMapResponse.posPackageBean.marketingRewordDetail)
                {
                    // Rows.Add returns the new row's index, which becomes the serial number, so
                    // numbering starts at 0 because the grid has no new-row placeholder.
                    i = dataInvincibleCardPlanDetail.Rows.Add();
                    dataInvincibleCardPlanDetail.Rows[i].Cells[0].Value = i;
                    dataInvincibleCardPlanDetail.Rows[i].Cells[1].Value = list.fExecLogId;
                    // A null or empty countName is shown as "--".
                    if (string.IsNullOrEmpty(list.countName))
                        dataInvincibleCardPlanDetail.Rows[i].Cells[2].Value = "--";
                    else
                        dataInvincibleCardPlanDetail.Rows[i].Cells[2].Value = list.countName;
                    //积分(1),优惠券(2),金额(3),项目券(4),红包(5),营业员奖励(6)，随机红包奖励（7）,套餐奖励（8）促销员商品提成（9）会员商品提成（10）,会员日翻倍倍数(12)
                    if (list.fRewardType == "1")
                    {
                        dataInvincibleCardPlanDetail.Rows[i].Cells[3].Value = "积分";
                    }
                    else if (list.fRewardType == "2")
                    {
                        dataInvincibleCardPlanDetail.Rows[i].Cells[3].Value = "优惠券";
                    }
                    else if (list.fRewardType == "3")
                    {
                        dataInvincibleCardPlanDetail.Rows[i].Cells[3].Value = "金额";
                    }
                    else if (list.fRewardType == "4")
                    {
                        dataInvincibleCardPlanDetail.Rows[i].Cells[3].Value = "项目券";
                    }
                    else if (list.fRewardType == "5")
                    {
                        dataInvincibleCardPlanDetail.Rows[i].Cells[3].Value = "红包";
                    }
                    else if (list.fRewardType == "6")
                    {
                        dataInvincibleCardPlanDetail.Rows[i].Cells[3].Value = "营业员奖励";
                    }
                    else if (list.fRewardType == "7")
                    {
                        dataInvincibleCardPlanDetail.Rows[i].Cells[3].Value = "随机红包奖励";
                    }
                    else if (list.fRewardType == "8")
                    {
                        dataInvincibleCardPlanDetail.Rows[i].Cells[3].Value = "套餐奖励";
                    }
                    else if (list.fRewardType == "9")
                    {
                        dataInvincibleCardPlanDetail.Rows[i].Cells[3].Value = "促销员商品提成";
                    }
                    else if (list.fRewardType == "10")
                    {
                        dataInvincibleCardPlanDetail.Rows[i].Cells[3].Value = "会员商品提成";
                    }
                    else if (list.fRewardType == "12")
                    {
                        dataInvincibleCardPlanDetail.Rows[i].Cells[3].Value = "会员日翻倍倍数";
                    }


                    // The value format follows the type: 1 and 10 get 分; 2, 4 and 8 show the raw
                    // value; 3, 5, 6, 7 and 9 are divided by 100 and get 元; 12 is divided by 100
                    // and gets 倍. Codes outside these, such as 11, leave cells 3 and 4 empty.
                    if (list.fRewardType == "1")
                    {
                        dataInvincibleCardPlanDetail.Rows[i].Cells[4].Value = list.fRewardValue + "分";
                    }
                    else if (list.fRewardType == "2")
                    {
                        dataInvincibleCardPlanDetail.Rows[i].Cells[4].Value = list.fRewardValue;
                    }
                    else if (list.fRewardType == "3" || list.fRewardType == "5" || list.fRewardType == "6" || list.fRewardType == "7")
                    {
                        dataInvincibleCardPlanDetail.Rows[i].Cells[4].Value = (Convert.ToDouble(list.fRewardValue) / 100.0) + "元";
                    }
                    else if (list.fRewardType == "4")
                    {
                        dataInvincibleCardPlanDetail.Rows[i].Cells[4].Value = list.fRewardValue;
                    }
                    else if (list.fRewardType == "8")
                    {
                        dataInvincibleCardPlanDetail.Rows[i].Cells[4].Value = list.fRewardValue;
                    }
                    else if (list.fRewardType == "9")
                    {
                        dataInvincibleCardPlanDetail.Rows[i].Cells[4].Value = (Convert.ToDouble(list.fRewardValue) / 100.0) + "元";
                    }
                    else if (list.fRewardType == "10")
                    {
                        dataInvincibleCardPlanDetail.Rows[i].Cells[4].Value = list.fRewardValue + "分";
                    }
                    else if (list.fRewardType == "12")
                    {
                        // Divided by 100 before display, so "150" becomes 1.5倍.
                        dataInvincibleCardPlanDetail.Rows[i].Cells[4].Value = (Convert.ToDouble(list.fRewardValue) / 100.0) + "倍";
                    }
                }
                // The page total is the server's makertingCount. The label is hidden by default.
                count = _ret.basePlatformResponseData.baseMapResponse.posPackageBean.makertingCount;
                lbSumCount.Text = "共" + _ret.basePlatformResponseData.baseMapResponse.posPackageBean.makertingCount + "页";
            }
            else
                MessageBox.Show(_ret.resultMsg);
        }

        /// <summary>
        /// Resets index to 1 and refetches, even when page 1 is already shown.
        /// </summary>
        private void lbFirst_Click(object sender, EventArgs e)
        {
            index = 1;
            loadList();
        }

        private void lbBefore_Click(object sender, EventArgs e)
        {
            // Keeps index at least 1; on page 1 the click still refetches page 1.
            if (index > 1)
            {
                index--;
            }
            loadList();
        }

        private void lbNext_Click(object sender, EventArgs e)
        {
            // Advances only while count exceeds the current page. With count 2.5 and index 2,
            // index becomes 3; at index 3 it stays 3, but the page is still reloaded.
            if (count > Convert.ToDouble(index))
            {
                if (index < count)
                    index++;
            }
            loadList();
        }

        private void lbEnd_Click(object sender, EventArgs e)
        {
            // Derives the last page from count's text. "3" has no fractional part, giving index 3.
            // "3.4" has parts 3 and 4, giving index 3 + 1 = 4. "0.5" has a whole part of 0, so it
            // reaches the last branch and gives index 1.
            string[] item = count.ToString().Split('.');
            if (item.Length == 1)
                index = Convert.ToInt32(count);
            else if (Convert.ToDouble(item[1]) > 0 && Convert.ToDouble(item[0]) > 0)
            {
                index = Convert.ToInt32(item[0]) + 1;
            }
            else if (Convert.ToDouble(item[0]) > 0)
            {
                index = Convert.ToInt32(count);
            }
            else if (Convert.ToDouble(item[0]) == 0)
            {
                index = 1;
            }
            loadList();
        }

        private void loadList()
        {
            WDcardBackConfirm rec = new WDcardBackConfirm();
            // Every page is requested for the card code from the constructor's response; only
            // PageNum changes between requests.
            rec.darkCode = _ret.basePlatformResponseData.baseMapResponse.posPackageBean.fCardCode;
            rec.PageNum = index;
            // The new response is kept in ret, and count is not updated from it, so the page total
            // stays as Load set it.
            ret = _bs.ReadRetreatMultipleCard(rec);
            // Unbinding comes before Rows.Clear, so the previous page's rows can be removed and
            // new ones added by hand.
            dataInvincibleCardPlanDetail.DataSource = null;
            dataInvincibleCardPlanDetail.Rows.Clear();
            // On failure, index keeps its new value, the grid is left empty, and a fixed message
            // is shown instead of resultMsg.
            if (ret.resultCode == "200")
            {
                int i;
                foreach (MarketingRewordDetail list in ret.basePlatformResponseData.baseMapResponse.posPackageBean.marketingRewordDetail)
                {
                    i = dataInvincibleCardPlanDetail.Rows.Add();
                    // Rows were just cleared, so numbering restarts at 0 on every page.
                    dataInvincibleCardPlanDetail.Rows[i].Cells[0].Value = i;
                    dataInvincibleCardPlanDetail.Rows[i].Cells[1].Value = list.fExecLogId;
                    if (string.IsNullOrEmpty(list.countName))
                        dataInvincibleCardPlanDetail.Rows[i].Cells[2].Value = "--";
                    else
                        dataInvincibleCardPlanDetail.Rows[i].Cells[2].Value = list.countName;
                    //积分(1),优惠券(2),金额(3),项目券(4),红包(5),营业员奖励(6)，随机红包奖励（7）,套餐奖励（8）促销员商品提成（9）会员商品提成（10）,会员日翻倍倍数(12)
                    if (list.fRewardType == "1")
                    {
                        dataInvincibleCardPlanDetail.Rows[i].Cells[3].Value = "积分";
                    }
                    else if (list.fRewardType == "2")
                    {
                        dataInvincibleCardPlanDetail.Rows[i].Cells[3].Value = "优惠券";
                    }
                    else if (list.fRewardType == "3")
                    {
                        dataInvincibleCardPlanDetail.Rows[i].Cells[3].Value = "金额";
                    }
                    else if (list.fRewardType == "4")
                    {
                        dataInvincibleCardPlanDetail.Rows[i].Cells[3].Value = "项目券";
                    }
                    else if (list.fRewardType == "5")
                    {
                        dataInvincibleCardPlanDetail.Rows[i].Cells[3].Value = "红包";
                    }
                    else if (list.fRewardType == "6")
                    {
                        dataInvincibleCardPlanDetail.Rows[i].Cells[3].Value = "营业员奖励";
                    }
                    else if (list.fRewardType == "7")
                    {
                        dataInvincibleCardPlanDetail.Rows[i].Cells[3].Value = "随机红包奖励";
                    }
                    else if (list.fRewardType == "8")
                    {
                        dataInvincibleCardPlanDetail.Rows[i].Cells[3].Value = "套餐奖励";
                    }
                    else if (list.fRewardType == "9")
                    {
                        dataInvincibleCardPlanDetail.Rows[i].Cells[3].Value = "促销员商品提成";
                    }
                    else if (list.fRewardType == "10")
                    {
                        dataInvincibleCardPlanDetail.Rows[i].Cells[3].Value = "会员商品提成";
                    }
                    else if (list.fRewardType == "12")
                    {
                        dataInvincibleCardPlanDetail.Rows[i].Cells[3].Value = "会员日翻倍倍数";
                    }



                    // Same value formatting as Load, including the division by 100 for types 3, 5,
                    // 6, 7, 9 and 12.
                    if (list.fRewardType == "1")
                    {
                        dataInvincibleCardPlanDetail.Rows[i].Cells[4].Value = list.fRewardValue + "分";
                    }
                    else if (list.fRewardType == "2")
                    {
                        dataInvincibleCardPlanDetail.Rows[i].Cells[4].Value = list.fRewardValue;
                    }
                    else if (list.fRewardType == "3" || list.fRewardType == "5" || list.fRewardType == "6" || list.fRewardType == "7")
                    {
                        dataInvincibleCardPlanDetail.Rows[i].Cells[4].Value = (Convert.ToDouble(list.fRewardValue) / 100.0) + "元";
                    }
                    else if (list.fRewardType == "4")
                    {
                        dataInvincibleCardPlanDetail.Rows[i].Cells[4].Value = list.fRewardValue;
                    }
                    else if (list.fRewardType == "8")
                    {
                        dataInvincibleCardPlanDetail.Rows[i].Cells[4].Value = list.fRewardValue;
                    }
                    else if (list.fRewardType == "9")
                    {
                        dataInvincibleCardPlanDetail.Rows[i].Cells[4].Value = (Convert.ToDouble(list.fRewardValue) / 100.0) + "元";
                    }
                    else if (list.fRewardType == "10")
                    {
                        dataInvincibleCardPlanDetail.Rows[i].Cells[4].Value = list.fRewardValue + "分";
                    }
                    else if (list.fRewardType == "12")
                    {
                        dataInvincibleCardPlanDetail.Rows[i].Cells[4].Value = (Convert.ToDouble(list.fRewardValue) / 100.0) + "倍";
                    }
                }
            }
            else
                MessageBox.Show("获取套餐营销详情失败");
        }
    }
}
