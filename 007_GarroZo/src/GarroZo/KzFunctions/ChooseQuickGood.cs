/*
 * Shows the payment orders held in a PayResultInfo query result in a grid and lets the operator
 * pick one. The grid is filled and the shortcut keys are registered when the form loads.
 * ProcessCmdKey passes key presses to ProcessKey, which maps the configured confirm-pay and escape
 * keys to the OK and Cancel handlers. OK reads the selected row's two order numbers and looks up
 * the matching order; Cancel clears them. The results stay in public fields (fOrderNum,
 * fThirdOrderNum, chooseModel, flag) after the form closes.
 */
namespace GarroZo.KzFunctions
{
    using GarroZo.Command;
    using GarroZo.Global;
    using GarroZo.Model;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class ChooseQuickGood : Form
    {
        private IContainer components = null;
        /// <summary>
        /// Starts at 3 and is set to 1 only by the cancel paths; OK leaves it unchanged, so 1 after
        /// closing marks a cancellation.
        /// </summary>
        public int flag = 3;
        public string chooseret = "0";
        private GarroZo.Command.Business _bus = new GarroZo.Command.Business();
        private string _retFlag = string.Empty;
        private const int WM_KEYDOWN = 0x100;
        private const int WM_SYSKEYDOWN = 0x104;
        /// <summary>
        /// Maps a role name to a key. It is filled on Load, and ProcessKey uses the role of the
        /// first entry whose key matches.
        /// </summary>
        private Dictionary<string, Keys> readBTNCut = new Dictionary<string, Keys>();
        private GarroZo.Model.Order _order = new GarroZo.Model.Order();
        private string _UnPay = "0";
        public PayResultInfo queryRet = new PayResultInfo();
        public PayResultInfo _ret = new PayResultInfo();
        public int index = 0;
        public string fOrderNum = "";
        public string fThirdOrderNum = "";
        /// <summary>
        /// Stays null unless OK finds an order matching the selected row.
        /// </summary>
        public jalvinoPayOrderInfo chooseModel = null;
        private DataGridView dataGridGoods;
        private Label label10;
        private Button btnOK;
        private Button btnCanCel;
        private DataGridViewTextBoxColumn IsChecked;
        private DataGridViewTextBoxColumn GoodId;
        private DataGridViewTextBoxColumn GoodName;
        private DataGridViewTextBoxColumn Price;
        private DataGridViewTextBoxColumn TotalCount;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn Column3;
        private DataGridViewTextBoxColumn Column4;
        private DataGridViewTextBoxColumn Column5;
        private DateTime dt1;

        /// <summary>
        /// Only stores the query result; the grid is filled later, in the Load handler.
        /// </summary>
        public ChooseQuickGood(PayResultInfo _queryRet)
        {
            this.queryRet = _queryRet;
            this.InitializeComponent();
        }

        /// <summary>
        /// Clears the selection outputs so values from an earlier selection cannot be read after a
        /// cancel.
        /// </summary>
        private void btnCanCel_Click(object sender, EventArgs e)
        {
            this.flag = 1;
            this.fOrderNum = "";
            this.fThirdOrderNum = "";
            this.chooseModel = null;
            base.Close();
        }

        /// <summary>
        /// The form closes even when no row was selected or no order matched, so chooseModel can
        /// still be null after OK.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            this.btnOK.Enabled = false;
            this.SelectPayInfoRow();
            this.btnOK.Enabled = true;
            base.Close();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.flag = 1;
            base.Close();
        }

        private void ChooseItemGoods_FormClosed(object sender, FormClosedEventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// Dictionary.Add throws on a repeated key, so each role name is added only once per load.
        /// </summary>
        private void ChooseOperator_Load(object sender, EventArgs e)
        {
            this.dataGridGoods.Rows.Clear();
            KeysConverter converter = new KeysConverter();
            // Registered under the role "F3", which ProcessKey does not act on.
            Keys item = (Keys) converter.ConvertFrom("F3");
            this.readBTNCut.Add("F3", item);
            KeysConverter converter2 = new KeysConverter();
            // Each call looks up the keys configured under one name. Only the ReadCard,
            // ComfirmKey, EscItem, ComfirmPay and Delete results are put into readBTNCut.
            Dictionary<string, Keys> readCardDic = CommonMethod.GetShortCutKey("ReadCard");
            Dictionary<string, Keys> dictionary = CommonMethod.GetShortCutKey("CutTab");
            Dictionary<string, Keys> dictionary2 = CommonMethod.GetShortCutKey("DeleteItem");
            Dictionary<string, Keys> dictionary3 = CommonMethod.GetShortCutKey("ComfirmKey");
            Dictionary<string, Keys> dictionary4 = CommonMethod.GetShortCutKey("EscItem");
            Dictionary<string, Keys> dictionary5 = CommonMethod.GetShortCutKey("ComfirmPay");
            Dictionary<string, Keys> dictionary6 = CommonMethod.GetShortCutKey("Delete");
            // Only the first entry of each lookup is taken; an empty result leaves that role
            // without a shortcut.
            if (dictionary6.Count > 0)
            {
                foreach (KeyValuePair<string, Keys> pair in dictionary6)
                {
                    this.readBTNCut.Add("deleteDic", pair.Value);
                    break;
                }
            }
            if (dictionary3.Count > 0)
            {
                foreach (KeyValuePair<string, Keys> pair in dictionary3)
                {
                    this.readBTNCut.Add("keyConfirm", pair.Value);
                    break;
                }
            }
            if (dictionary5.Count > 0)
            {
                foreach (KeyValuePair<string, Keys> pair in dictionary5)
                {
                    this.readBTNCut.Add("confirmPayDic", pair.Value);
                    break;
                }
            }
            if (readCardDic.Count > 0)
            {
                foreach (KeyValuePair<string, Keys> pair in readCardDic)
                {
                    this.readBTNCut.Add("keyReadCard", pair.Value);
                    break;
                }
            }
            if (dictionary4.Count > 0)
            {
                foreach (KeyValuePair<string, Keys> pair in dictionary4)
                {
                    this.readBTNCut.Add("escfirmDic", pair.Value);
                    break;
                }
            }
            // A null or empty list leaves the grid empty, and OK then reports that there is no
            // data.
            if ((this.queryRet.basePlatformResponseData.baseMapResponse.list != null) && (this.queryRet.basePlatformResponseData.baseMapResponse.list.Count > 0))
            {
                foreach (jalvinoPayOrderInfo info in this.queryRet.basePlatformResponseData.baseMapResponse.list)
                {
                    int index = this.dataGridGoods.Rows.Add();
                    // Cells 0 and 1 hold the order number and third-party order number, which
                    // SelectPayInfoRow reads back to find the order.
                    this.dataGridGoods.Rows[index].Cells[0].Value = info.fOrderNum;
                    this.dataGridGoods.Rows[index].Cells[1].Value = info.fThirdOrderNum;
                    // fFeeAll is in hundredths, so a value of "12345" is shown as 123.45, always
                    // with two decimals.
                    this.dataGridGoods.Rows[index].Cells[2].Value = (Convert.ToDouble(info.fFeeAll) / 100.0).ToString("0.00");
                    this.dataGridGoods.Rows[index].Cells[3].Value = info.fEvmetorPayId;
                    this.dataGridGoods.Rows[index].Cells[4].Value = info.fPayer;
                    // Column 5 is hidden in the layout, so the customer name is stored in the row
                    // but not shown.
                    this.dataGridGoods.Rows[index].Cells[5].Value = info.fCusName;
                    this.dataGridGoods.Rows[index].Cells[6].Value = info.fCusPhone;
                    this.dataGridGoods.Rows[index].Cells[7].Value = info.fShopCode;
                    this.dataGridGoods.Rows[index].Cells[8].Value = info.fShopName;
                    this.dataGridGoods.Rows[index].Cells[9].Value = CommonMethod.changeDate(info.fModifyTime);
                }
            }
        }

        /// <summary>
        /// Runs the same lookup as OK but does not close the form.
        /// </summary>
        private void dataGridGoods_CellClick()
        {
            this.SelectPayInfoRow();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            ComponentResourceManager manager = new ComponentResourceManager(typeof(ChooseQuickGood));
            DataGridViewCellStyle style2 = new DataGridViewCellStyle();
            DataGridViewCellStyle style3 = new DataGridViewCellStyle();
            this.dataGridGoods = new DataGridView();
            this.label10 = new Label();
            this.btnOK = new Button();
            this.btnCanCel = new Button();
            this.IsChecked = new DataGridViewTextBoxColumn();
            this.GoodId = new DataGridViewTextBoxColumn();
            this.GoodName = new DataGridViewTextBoxColumn();
            this.Price = new DataGridViewTextBoxColumn();
            this.TotalCount = new DataGridViewTextBoxColumn();
            this.Column1 = new DataGridViewTextBoxColumn();
            this.Column2 = new DataGridViewTextBoxColumn();
            this.Column3 = new DataGridViewTextBoxColumn();
            this.Column4 = new DataGridViewTextBoxColumn();
            this.Column5 = new DataGridViewTextBoxColumn();
            ((ISupportInitialize) this.dataGridGoods).BeginInit();
            this.SuspendLayout();
            this.dataGridGoods.AllowUserToAddRows = false;
            this.dataGridGoods.AllowUserToDeleteRows = false;
            this.dataGridGoods.Anchor = AnchorStyles.None;
            this.dataGridGoods.BackgroundColor = Color.FromArgb(0xf4, 0xf4, 0xf4);
            this.dataGridGoods.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            DataGridViewColumn[] columns = new DataGridViewColumn[] { this.IsChecked, this.GoodId, this.GoodName, this.Price, this.TotalCount, this.Column1, this.Column2, this.Column3, this.Column4, this.Column5 };
            this.dataGridGoods.Columns.AddRange(columns);
            this.dataGridGoods.Location = new Point(0x1c, 0x23);
            this.dataGridGoods.MultiSelect = false;
            this.dataGridGoods.Name = "dataGridGoods";
            this.dataGridGoods.ReadOnly = true;
            style.Alignment = DataGridViewContentAlignment.MiddleLeft;
            style.BackColor = SystemColors.Control;
            style.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            style.ForeColor = SystemColors.WindowText;
            style.SelectionBackColor = SystemColors.ControlLightLight;
            style.SelectionForeColor = SystemColors.HighlightText;
            style.WrapMode = DataGridViewTriState.True;
            this.dataGridGoods.RowHeadersDefaultCellStyle = style;
            this.dataGridGoods.RowHeadersVisible = false;
            this.dataGridGoods.RowTemplate.Height = 0x17;
            this.dataGridGoods.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridGoods.Size = new Size(0x243, 0x149);
            this.dataGridGoods.TabIndex = 2;
            this.label10.AutoSize = true;
            this.label10.Location = new Point(0x23, 0x17b);
            this.label10.Name = "label10";
            this.label10.Size = new Size(0x173, 12);
            this.label10.TabIndex = 0x10f;
            this.label10.Text = "tab键切换输入框跟列表，上下键切换列表选项,F2手工核销，Esc取消";
            this.btnOK.Anchor = AnchorStyles.Top;
            this.btnOK.BackgroundImage = (Image) manager.GetObject("btnOK.BackgroundImage");
            this.btnOK.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnOK.FlatAppearance.BorderSize = 0;
            this.btnOK.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnOK.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btnOK.FlatStyle = FlatStyle.Flat;
            this.btnOK.Font = new Font("黑体", 20f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.btnOK.Location = new Point(0x53, 0x194);
            this.btnOK.Margin = new Padding(2);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(0x70, 0x26);
            this.btnOK.TabIndex = 3;
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCanCel.Anchor = AnchorStyles.Top;
            this.btnCanCel.BackgroundImage = (Image) manager.GetObject("btnCanCel.BackgroundImage");
            this.btnCanCel.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnCanCel.FlatAppearance.BorderSize = 0;
            this.btnCanCel.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnCanCel.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btnCanCel.FlatStyle = FlatStyle.Flat;
            this.btnCanCel.Font = new Font("黑体", 20f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.btnCanCel.Location = new Point(0x1bd, 0x194);
            this.btnCanCel.Margin = new Padding(2);
            this.btnCanCel.Name = "btnCanCel";
            this.btnCanCel.Size = new Size(0x70, 0x26);
            this.btnCanCel.TabIndex = 4;
            this.btnCanCel.UseVisualStyleBackColor = true;
            this.btnCanCel.Click += new EventHandler(this.btnCanCel_Click);
            this.IsChecked.HeaderText = "订单编码";
            this.IsChecked.Name = "IsChecked";
            this.IsChecked.ReadOnly = true;
            this.IsChecked.Resizable = DataGridViewTriState.True;
            this.IsChecked.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.IsChecked.Width = 80;
            this.GoodId.HeaderText = "第三方订单号";
            this.GoodId.Name = "GoodId";
            this.GoodId.ReadOnly = true;
            this.GoodId.Width = 110;
            this.GoodName.HeaderText = "订单总金额";
            this.GoodName.Name = "GoodName";
            this.GoodName.ReadOnly = true;
            this.GoodName.Width = 90;
            style2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.Price.DefaultCellStyle = style2;
            this.Price.HeaderText = "思迅Pay流水";
            this.Price.Name = "Price";
            this.Price.ReadOnly = true;
            this.Price.Width = 130;
            style3.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.TotalCount.DefaultCellStyle = style3;
            this.TotalCount.HeaderText = "会员编码";
            this.TotalCount.Name = "TotalCount";
            this.TotalCount.ReadOnly = true;
            this.TotalCount.Width = 200;
            this.Column1.HeaderText = "会员名称";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Visible = false;
            this.Column2.HeaderText = "会员手机号";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column3.HeaderText = "门店编码";
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column4.HeaderText = "门店名称";
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            this.Column5.HeaderText = "修改时间";
            this.Column5.Name = "Column5";
            this.Column5.ReadOnly = true;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(0xee, 0xee, 0xee);
            base.ClientSize = new Size(0x26b, 0x1cc);
            base.Controls.Add(this.btnCanCel);
            base.Controls.Add(this.btnOK);
            base.Controls.Add(this.label10);
            base.Controls.Add(this.dataGridGoods);
            base.FormBorderStyle = FormBorderStyle.None;
            base.Name = "ChooseQuickGood";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "项目耗材选择";
            base.FormClosed += new FormClosedEventHandler(this.ChooseItemGoods_FormClosed);
            base.Load += new EventHandler(this.ChooseOperator_Load);
            ((ISupportInitialize) this.dataGridGoods).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Only key-down messages (0x100 normal, 0x104 with Alt) are checked; for any other message
        /// this method returns false. A key that ProcessKey does not claim goes to the base
        /// handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if ((msg.Msg != 0x104) && (msg.Msg != 0x100))
            {
                return false;
            }
            if (this.ProcessKey(keyData))
            {
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// keyData includes modifier flags, so a shortcut matches only with the exact same
        /// modifiers; for example, Ctrl+F3 does not match an entry holding F3.
        /// </summary>
        private bool ProcessKey(Keys keyData)
        {
            string str = "";
            foreach (KeyValuePair<string, Keys> pair in this.readBTNCut)
            {
                if (keyData == pair.Value)
                {
                    str = pair.Key;
                    break;
                }
            }
            // Only the confirm-pay and escape roles trigger an action; any other matched role
            // falls through and returns false.
            if (str == "confirmPayDic")
            {
                this.btnOK_Click(null, null);
                return true;
            }
            if (str == "escfirmDic")
            {
                this.btnCanCel_Click(null, null);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Wraps _ret; nothing in this form assigns _ret except through this property.
        /// </summary>
        public PayResultInfo Ret
        {
            get
            {
                return this._ret;
            }
            set
            {
                this._ret = value;
            }
        }

        /// <summary>
        /// Row index and list position are not trusted to match. The order is found by comparing
        /// both order numbers as strings, and Find returns the first match or null.
        /// </summary>
        private void SelectPayInfoRow()
        {
            if (this.dataGridGoods.Rows.Count > 0)
            {
                DataGridViewRow row = (this.dataGridGoods.SelectedRows.Count > 0) ? this.dataGridGoods.SelectedRows[0] : null;
                if (row != null)
                {
                    int rowIndex = row.Index;
                    this.chooseModel = new jalvinoPayOrderInfo();
                    this.fOrderNum = Convert.ToString(this.dataGridGoods.Rows[rowIndex].Cells[0].Value);
                    this.fThirdOrderNum = Convert.ToString(this.dataGridGoods.Rows[rowIndex].Cells[1].Value);
                    List<jalvinoPayOrderInfo> list = this.queryRet.basePlatformResponseData.baseMapResponse.list;
                    // Convert.ToString turns a null order number into an empty string, so a null
                    // field matches an empty cell.
                    this.chooseModel = list.Find(p => ((Convert.ToString((object) p.fOrderNum) == this.fOrderNum) && (Convert.ToString((object) p.fThirdOrderNum) == this.fThirdOrderNum)));
                }
                else
                {
                    // OK still closes the form after this message, leaving fOrderNum and
                    // chooseModel as they were.
                    MessageBox.Show("请选择核销数据");
                    this.btnOK.Enabled = true;
                }
            }
            else
            {
                MessageBox.Show("不存在核销数据");
                this.btnOK.Enabled = true;
            }
        }
    }
}
