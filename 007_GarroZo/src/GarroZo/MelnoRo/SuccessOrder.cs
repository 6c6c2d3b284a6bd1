/*
 * Lists stored transaction lines that belong to one member, lets the operator pick one by
 * double-clicking, and on close turns the pick into a payment or refund entry in the shared
 * PayModel. Each text line is split into order number, member and amount fields, matched on the
 * encrypted member, and shown with the decrypted order number and amount. The double-click handler
 * checks the amount against the available balance, then sets flag and closes the form. FormClosed
 * acts only when flag is true: it records paidMoney and appends one DisCountInfo to
 * payMode.payList, chosen by _payType and _isPay.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using GarroZo.Global;
namespace GarroZo.MelnoRo
{
    public partial class SuccessOrder : Form
    {
        /// <summary>
        /// Replaced by the constructor argument; FormClosed reads its unpaidMoney and adds the
        /// chosen entry to its payList.
        /// </summary>
        public Model.PayModel payMode = new GarroZo.Model.PayModel();
        /// <summary>
        /// Only the double-click handler sets this to true, just before Close; closing the form any
        /// other way leaves it false, so nothing is added.
        /// </summary>
        public bool flag = false;
        List<string> wxTxt = new List<string>();
        int _payType = 1;//1-微信；2-支付宝；9999银联
        string _member = string.Empty;
        /// <summary>
        /// Stays 0 unless the form closes with flag true.
        /// </summary>
        public decimal paidMoney = 0;//记录实际支付金额
        /// <summary>
        /// Read when the form is constructed; the same key encrypts the member for matching and
        /// decrypts the order number and amount fields.
        /// </summary>
        string _desKey = GlobalResource.BaseConfig["Des"].ToString();
        int _isPay = 0;//1-支付;2退款
        /// <summary>
        /// Kept as text and parsed with Convert.ToDecimal each time it is used; it is the balance
        /// whenever _isPay is not 1.
        /// </summary>
        private string _money = "0";
        public SuccessOrder(Model.PayModel _payMode, List<string> _wxTxt, int payType, string member,int isPay,string money)
        {
            payMode = _payMode;
            wxTxt = _wxTxt;
            _payType = payType;
            _member = member;
            _isPay = isPay;
            _money = money;
            // The fields are set before the form is shown, so Load already has wxTxt and _member
            // when it fills the grid.
            InitializeComponent();
        }

        private void SuccessOrder_Load(object sender, EventArgs e)
        {
            foreach (var item in wxTxt)
            {
                // Tabs are removed rather than used as separators, so "X\t Y Z" becomes "X Y Z"
                // and splits into X, Y and Z.
                string[] txtArr = item.ToString().Replace("\t", "").Split(' ');
                // The match is made on ciphertext: the member is encrypted with the same key and
                // compared as text with field 1.
                if (txtArr[1].ToString() == CommonMethod.EncryptDES(_member, _desKey))
                {
                    int rowIndex = dgvGiftCard.Rows.Add();
                    // Row numbers start at 1 from the index Add returns.
                    dgvGiftCard.Rows[rowIndex].Cells[0].Value = rowIndex + 1;
                    dgvGiftCard.Rows[rowIndex].Cells[1].Value = CommonMethod.DecryptDES(txtArr[0].ToString(), _desKey);
                    dgvGiftCard.Rows[rowIndex].Cells[2].Value = CommonMethod.DecryptDES(txtArr[2].ToString(), _desKey);
                    // The hidden columns keep the member and order fields exactly as read, still
                    // encrypted.
                    dgvGiftCard.Rows[rowIndex].Cells[3].Value = txtArr[1].ToString();
                    dgvGiftCard.Rows[rowIndex].Cells[4].Value = txtArr[0].ToString();
                }
            }
            // Rows numbered 1, 2 and 3 are shown as 3, 2 and 1, so the last matching line comes
            // first.
            dgvGiftCard.Sort(dgvGiftCard.Columns[0], System.ComponentModel.ListSortDirection.Descending);
        }

        private void SuccessOrder_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (flag)
            {
                // MultiSelect is off and whole rows are selected, so this is the one chosen row.
                DataGridViewRow selectRow = dgvGiftCard.SelectedRows[0];
                // paidMoney keeps the full selected amount, but a payment entry added below is capped at
                // unpaidMoney. With 30 unpaid and 50 selected, paidMoney is 50 and PaidMoney is
                // 30.
                paidMoney = Convert.ToDecimal(selectRow.Cells[2].Value.ToString());
                // Branches differ only in name, PayType code and cap; payment branches cap at
                // unpaidMoney, so with 80 unpaid and 50 selected PaidMoney is 50. A _payType
                // outside these cases adds no entry.
                if (_payType == 2)
                {
                    GarroZo.Model.DisCountInfo disinfo = new GarroZo.Model.DisCountInfo();
                    disinfo.code = selectRow.Cells[1].Value.ToString();
                    if (payMode.unpaidMoney < Convert.ToDecimal(selectRow.Cells[2].Value.ToString()))
                        disinfo.PaidMoney = Convert.ToDouble(payMode.unpaidMoney);
                    else
                        disinfo.PaidMoney = Convert.ToDouble(selectRow.Cells[2].Value.ToString());
                    disinfo.DisCountName = "支付宝支付";
                    // Each entry is recorded with nothing left over.
                    disinfo.RemainMoney = 0;
                    disinfo.PayType = "9";
                    payMode.payList.Add(disinfo);
                }
                else if (_payType == 1)
                {
                    GarroZo.Model.DisCountInfo disinfo = new GarroZo.Model.DisCountInfo();
                    disinfo.code = selectRow.Cells[1].Value.ToString();
                    if (payMode.unpaidMoney < Convert.ToDecimal(selectRow.Cells[2].Value.ToString()))
                        disinfo.PaidMoney = Convert.ToDouble(payMode.unpaidMoney);
                    else
                        disinfo.PaidMoney = Convert.ToDouble(selectRow.Cells[2].Value.ToString());
                    disinfo.DisCountName = "微信支付";
                    disinfo.RemainMoney = 0;
                    disinfo.PayType = "8";
                    payMode.payList.Add(disinfo);
                }
                else if (_payType == 3)    //pos通
                {
                    GarroZo.Model.DisCountInfo disinfo = new GarroZo.Model.DisCountInfo();
                    disinfo.code = selectRow.Cells[1].Value.ToString();
                    if (payMode.unpaidMoney < Convert.ToDecimal(selectRow.Cells[2].Value.ToString()))
                        disinfo.PaidMoney = Convert.ToDouble(payMode.unpaidMoney);
                    else
                        disinfo.PaidMoney = Convert.ToDouble(selectRow.Cells[2].Value.ToString());
                    disinfo.DisCountName = "POS通支付";
                    disinfo.RemainMoney = 0;
                    disinfo.PayType = "9998";
                    payMode.payList.Add(disinfo);
                }
                else if (_payType == 9999 && _isPay == 1)
                {
                    GarroZo.Model.DisCountInfo disinfo = new GarroZo.Model.DisCountInfo();
                    disinfo.code = selectRow.Cells[1].Value.ToString();
                    if (payMode.unpaidMoney < Convert.ToDecimal(selectRow.Cells[2].Value.ToString()))
                        disinfo.PaidMoney = Convert.ToDouble(payMode.unpaidMoney);
                    else
                        disinfo.PaidMoney = Convert.ToDouble(selectRow.Cells[2].Value.ToString());
                    disinfo.DisCountName = "银联卡支付";
                    disinfo.RemainMoney = 0;
                    disinfo.PayType = "9999";
                    payMode.payList.Add(disinfo);
                }
                else if (_payType == 9999 && _isPay == 2)
                {
                    GarroZo.Model.DisCountInfo disinfo = new GarroZo.Model.DisCountInfo();
                    disinfo.code = selectRow.Cells[1].Value.ToString();
                    // A refund is capped by the refundable amount passed to the constructor.
                    if (Convert.ToDecimal(this._money) < Convert.ToDecimal(selectRow.Cells[2].Value.ToString()))
                        disinfo.PaidMoney = Convert.ToDouble(Convert.ToDecimal(this._money));
                    else
                        disinfo.PaidMoney = Convert.ToDouble(selectRow.Cells[2].Value.ToString());
                    disinfo.DisCountName = "银联卡退款";
                    disinfo.RemainMoney = 0;
                    disinfo.PayType = "9999";
                    payMode.payList.Add(disinfo);
                }
     
            }
        }

        private void dgvGiftCard_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // FormClosed later reads this same selected row.
            DataGridViewRow selectRow = dgvGiftCard.SelectedRows[0];
            decimal balance = 0;
            // Payments are limited by what is still unpaid, refunds by the amount given to the
            // constructor.
            if (_isPay == 1)
            {
                balance = payMode.unpaidMoney;

            }
            else
            {
                balance = Convert.ToDecimal(this._money);

            }
            // The amount cell holds decrypted text, parsed here. An amount at or below the balance
            // is accepted at once.
            if (balance < Convert.ToDecimal(selectRow.Cells[2].Value.ToString()))
            {
                if (_isPay == 2)
                {
                    // Refunds above the balance are refused; returning keeps the form open for
                    // another choice.
                    MessageBox.Show("所选金额不等于可退支付金额");
                    this.flag = false;
                    return;
                }
                if (_isPay == 1)
                {
                    // With 30 unpaid and a row of 50, the operator is asked; Yes accepts the
                    // larger amount and closes.
                    if (MessageBox.Show(this, "所选金额大于支付金额！继续支付请点”是“，重新选择请点“否”", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        this.flag = true;
                        this.Close();
                    }
                    else
                    {
                        // The form stays open so another row can be double-clicked.
                        this.flag = false;
                    }

                }
              

            }
            else
            {
                this.flag = true;
                this.Close();
            }
        }
    }
}
