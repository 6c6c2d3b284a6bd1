/*
 * Drives the payment form's interactive side. It maps keyboard shortcuts to tab switches and
 * button actions, and mirrors the payment entries in _fPaySubInfoList as rows of dgvPayInfo,
 * newest row on top. It recomputes the paid and unpaid totals and hands the finished order to a
 * scan-pay dialog. The list and the grid are kept in reverse order of each other: list index k
 * sits at grid row Count-1-k, and the delete marker in column 5 depends on that mapping.
 * btPay_Click reads the due amount back from lbUnPay's text, so ComputeMoeny must have run after
 * the list last changed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using GarroZo.Model;
using GarroZo.Model.Professional;
using GarroZo.Global;

namespace GarroZo
{
    partial class PayForm : Form
    {
        private void listBox1_LostFocus(object sender, EventArgs e)
        {
            // Clearing the selection on blur and picking the first item on focus means a list box
            // shows a highlight only while it holds focus; the two handlers below do the same for
            // their lists.
            listBox1.SelectedIndex = -1;
        }

        private void listBox1_GotFocus(object sender, EventArgs e)
        {
            if (listBox1.Items.Count > 0)
                listBox1.SelectedIndex = 0;
        }

        private void listBox2_LostFocus(object sender, EventArgs e)
        {
            listBox2.SelectedIndex = -1;
        }

        private void listBox2_GotFocus(object sender, EventArgs e)
        {
            if (listBox2.Items.Count > 0)
                listBox2.SelectedIndex = 0;
        }

        private void listBoxCard_LostFocus(object sender, EventArgs e)
        {
            listBoxCard.SelectedIndex = -1;
        }

        private void listBoxCard_GotFocus(object sender, EventArgs e)
        {
            if (listBoxCard.Items.Count > 0)
                listBoxCard.SelectedIndex = 0;
        }
        /// <summary>
        /// Column layout used here: 0 sequence number, 1 display name, 2 card code, 3 fee, 4 total,
        /// 5 delete marker, 6 pay type. Money arrives as whole hundredths and is shown divided by
        /// 100, e.g. fFee "1250" becomes "12.50".
        /// </summary>
        private void AddPayInfoRow(PaySubInfoList model)
        {


            // Despite its name, this flag is true when an existing row was found and updated in
            // place, so no new row is needed.
            bool isNotFind = false;
            if (model.fPayType == "1" || model.fPayType == "2" || model.fPayType == "3")
            {
                foreach (DataGridViewRow dr in dgvPayInfo.Rows)
                {
                    // Pay types "1" and "3" overwrite their existing row, so each keeps at most
                    // one row. Type "2" never matches here and always gets a new row. The "4" test
                    // inside this block can never be true, because only types 1 to 3 reach it.
                    if (model.fPayType == dr.Cells[6].Value.ToString() && model.fPayType != "2")
                    {
                        if (!string.IsNullOrEmpty(model.fTicketName))
                            dr.Cells[1].Value = model.fTicketName;
                        else
                            dr.Cells[1].Value = model.fPayName;
                        dr.Cells[2].Value = model.fCardCode;
                        dr.Cells[3].Value = (Convert.ToDouble(model.fFee) / 100).ToString("0.00");
                        if (model.fPayType == "1" || model.fPayType == "4")
                        {
                            dr.Cells[4].Value = (Convert.ToDouble(model.fFeeAll) / 100).ToString("0.00");
                        }
                        else if (model.fPayType == "3")
                        {
                            // For type "3", fFeeAll is shown as it arrives, without the
                            // divide-by-100 formatting.
                            dr.Cells[4].Value = model.fFeeAll;
                        }
                        isNotFind = true;
                        break;
                    }
                }
            }

            if (!isNotFind)
            {
                int rowIndex = dgvPayInfo.Rows.Add();
                int inum = 0;
                // After Rows.Add the count is at least 1. If the grid was empty, row 0 is the new
                // row with a null cell, so Convert.ToInt32 gives 0 and numbering starts at 1.
                // Otherwise row 0 holds the highest number so far, e.g. rows 3,2,1 give the new
                // row 4.
                if (dgvPayInfo.Rows.Count > 0)
                    inum = Convert.ToInt32(dgvPayInfo.Rows[0].Cells[0].Value);
                dgvPayInfo.Rows[rowIndex].Cells[0].Value = inum + 1;
                if (!string.IsNullOrEmpty(model.fTicketName))
                    dgvPayInfo.Rows[rowIndex].Cells[1].Value = model.fTicketName;
                else
                    dgvPayInfo.Rows[rowIndex].Cells[1].Value = model.fPayName;
                dgvPayInfo.Rows[rowIndex].Cells[2].Value = model.fCardCode;
                dgvPayInfo.Rows[rowIndex].Cells[3].Value = (Convert.ToDouble(model.fFee) / 100).ToString("0.00");
                if (model.fPayType == "1" || model.fPayType == "4")
                {
                    dgvPayInfo.Rows[rowIndex].Cells[4].Value = (Convert.ToDouble(model.fFeeAll) / 100).ToString("0.00");
                }
                else if (model.fPayType == "3")
                {
                    dgvPayInfo.Rows[rowIndex].Cells[4].Value = model.fFeeAll;
                }
                dgvPayInfo.Rows[rowIndex].Cells[6].Value = model.fPayType;
                var c = dgvPayInfo.Columns[0];//对指定列进行排序
                var rank = ListSortDirection.Descending;//倒序

                // Sorting descending on the sequence column puts the newest entry at row 0, which
                // keeps the grid the reverse of _fPaySubInfoList.
                dgvPayInfo.Sort(c, rank);
                if (dgvPayInfo.Rows.Count > 0)
                {
                    // Only the last entry not flagged as paid ("1") gets the delete label. With 3
                    // rows and last deletable list index 2, grid row 3-1-2 = 0 is marked. If no
                    // entry is deletable, the index is -1, the target row equals Count, and no row
                    // is marked.
                    int isDeleteIndex = _fPaySubInfoList.FindLastIndex(p => p.payFlag != "1");
                    for (int i = 0; i < dgvPayInfo.Rows.Count; i++)
                    {
                        if (i == (dgvPayInfo.Rows.Count - 1 - isDeleteIndex))
                            dgvPayInfo.Rows[i].Cells[5].Value = "删除" + keyDelText;
                        else
                            dgvPayInfo.Rows[i].Cells[5].Value = null;
                    }
                }
            }
        }

        /// <summary>
        /// This does not remove the row itself. It clears the matching coupon's use flag and calls
        /// ReadCoupon with "3" and the current tab index.
        /// </summary>
        private void DeletePayInfoRow()
        {
            DataGridViewRow selectRow = dgvPayInfo.SelectedRows[0];
            if (selectRow != null)
            {
                int index = selectRow.Index;
                string ckvalue = dgvPayInfo.Rows[index].Cells[2].Value.ToString();
                // The selected row's card code is matched against the list; an entry already
                // flagged "1" is left untouched.
                if (_fPaySubInfoList.Find(p => p.fCardCode == ckvalue).payFlag == "1")
                {
                    return;
                }
                if (ckvalue != "10")
                {
                    List<Coupon> array = cr.basePlatformResponseData.baseMapResponse.array;
                    if (array.Find(p => p.cardCode == ckvalue) != null)
                    {
                        array.Find(p => p.cardCode == ckvalue).fuserFlag = "0";
                    }
                    ReadCoupon(ckvalue, "3", tabControl1.SelectedIndex, "", "");
                }
            }
        }
        /// <summary>
        /// Removes the most recent deletable entry from both the grid and the list, moves the
        /// delete label, then recomputes totals.
        /// </summary>
        private void ddeleteRow()
        {
            if (dgvPayInfo.Rows.Count > 0)
            {
                int isDeleteIndex = _fPaySubInfoList.FindLastIndex(p => p.payFlag != "1");
                if (isDeleteIndex < 0)
                    return;
                // The grid row is computed from the list count before the list shrinks, so this
                // must run before _fPaySubInfoList.RemoveAt. For example, 3 entries with index 2
                // remove grid row 0.
                dgvPayInfo.Rows.RemoveAt(_fPaySubInfoList.Count - isDeleteIndex - 1);
                _fPaySubInfoList.RemoveAt(isDeleteIndex);
                if (dgvPayInfo.Rows.Count > 0)
                {
                    isDeleteIndex = _fPaySubInfoList.FindLastIndex(p => p.payFlag != "1");
                    for (int i = 0; i < dgvPayInfo.Rows.Count; i++)
                    {
                        if (i == (dgvPayInfo.Rows.Count - 1 - isDeleteIndex))
                            dgvPayInfo.Rows[i].Cells[5].Value = "删除" + keyDelText;
                        else
                            dgvPayInfo.Rows[i].Cells[5].Value = null;
                    }
                }
                ComputeMoeny();
            }
        }

        /// <summary>
        /// Sums fFee across every entry and compares the sum with the order's fOrderMoneyNew. For
        /// example, an order of 1000 with fees 300 and 200 gives paid 500 and unpaid 500, shown as
        /// "5.00" and "5.00". Overpayment clamps unpaid to 0 and shows "0.00".
        /// </summary>
        private void ComputeMoeny()
        {
            paidMoney = 0;
            disCountMoney = 0;
            unpaidMoney = 0;
            foreach (var item in _fPaySubInfoList)
            {
                paidMoney += Convert.ToDecimal(item.fFee);
            }
            disCountMoney = Convert.ToDecimal(_order.fOrderMoneyNew);
            if (Convert.ToDecimal(_order.fOrderMoneyNew) - paidMoney > 0)
            {
                unpaidMoney = disCountMoney - paidMoney;
                lbUnPay.Text = (Convert.ToDouble(unpaidMoney) / 100).ToString("0.00");
            }
            else
            {
                unpaidMoney = 0;
                lbUnPay.Text = "0.00";
            }
            lbCouponPay.Text = (Convert.ToDouble(paidMoney) / 100).ToString("0.00");
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            bool blnRev = false;
            // When isClose is "1", the form closes on the next command key, and the key is still
            // processed afterwards.
            if (isClose == "1")
            {
                this.Close();
            }
            // Plain and Alt-combined key presses go through ProcessKey, and keys it does not
            // handle fall back to the base class. Any other message returns false without reaching
            // the base.
            if (msg.Msg == PayForm.WM_KEYDOWN | msg.Msg == PayForm.WM_SYSKEYDOWN)
            {//SYS此消息指示同时按了Alt和其他键

                blnRev = ProcessKey(keyData);
                if (!blnRev)
                {
                    return base.ProcessCmdKey(ref msg, keyData);
                }
                else
                    return true;
            }
            return false;
        }
        private bool ProcessKey(Keys keyData)
        {
            string key = "";
            // Reverse lookup in readBTNCut: the first name whose bound key equals keyData wins,
            // and no match leaves key empty.
            foreach (KeyValuePair<string, Keys> pair in readBTNCut)
            {
                if (keyData == pair.Value)
                {
                    key = pair.Key;
                    break;
                }
            }

            if (key == "couponTab")
            {
                // Matched shortcuts set the coupon box read-only so the key press is not typed
                // into it. F3, F4 and deletehDic leave its state as it is.
                tbCouponNum.ReadOnly = true;
                this.tabControl1.SelectedIndex = 3;
                return true;
            }
            else if (key == "escfirmDic")
            {
                tbCouponNum.ReadOnly = true;
                this.lbClose_Click(null, null);
                return true;
            }
            else if (key == "keyConfirm")
            {
                tbCouponNum.ReadOnly = true;
                // Keyboard confirm respects the button's Enabled state, just as a mouse click
                // would.
                if (btnOk.Enabled)
                {
                    this.btnOk_Click(null, null);
                }
                return true;
            }
            else if (key == "confirmPayDic")
            {
                tbCouponNum.ReadOnly = true;
                if (btPay.Enabled)
                {
                    this.btPay_Click(null, null);
                }
                return true;
            }
            else if (key == "X")
            {
                tbCouponNum.ReadOnly = true;
                btnCash_Click(null, null);
                return true;
            }
            else if (key == "S")
            {
                tbCouponNum.ReadOnly = true;
                btnJalvino_Click(null, null);
                return true;
            }
            else if (key == "keyReadCard")
            {
                tbCouponNum.ReadOnly = true;
                this.btnCoupon_Click(null, null);
                return true;
            }
            else if (key == "F3")
            {
                this.tabControl1.SelectedIndex = 0;
                return true;
            }
            else if (key == "F4")
            {
                this.tabControl1.SelectedIndex = 1;
                return true;
            }
            else if (key == "cutTabB")
            {
                tbCouponNum.ReadOnly = true;
                this.tabControl1.SelectedIndex = 2;
                return true;
            }
            else if (key == "deletehDic")
            {
                btnDelete_Click(null, null);
                return true;
            }
            else if (key == "deleteDic")
            {
                tbCouponNum.ReadOnly = true;
                if (_fPaySubInfoList.Count > 0)
                    DeletePayInfoRow();
                return true;
            }
            // Any key without a shortcut makes the coupon box editable again, so ordinary typing
            // works.
            this.tbCouponNum.ReadOnly = false;
            return false;
        }

        private void button3_Click(object sender, EventArgs e)
        {

        }

        private void lbClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btPay_Click(object sender, EventArgs e)
        {

            // The button stays disabled while the payment dialog is open and is re-enabled at the
            // end, including after the form closes.
            btPay.Enabled = false;
            // The gate is the formatted label text set by ComputeMoeny, so an unpaid amount of
            // exactly 0 ("0.00") is required.
            if (Convert.ToDecimal(lbUnPay.Text) == 0)//扣将待付金额为零
            {
                if (_fPaySubInfoList.Find(p => p.fPayType == "3") != null)
                {
                    // The points value is taken from the first type "3" entry only.
                    _order.fIntegral = _fPaySubInfoList.Find(p => p.fPayType == "3").fIntegral;
                }
                _order.fPaySubInfoList = this._fPaySubInfoList;
                _order.fCusCode = this.lbcusNo.Text;
                _order.fCusName = this.lbCusNa.Text;
                _order.fCusPhone = lbPhone.Text;
                _order.fRequery = "0";
                MelnoRo.ScanPayPro scanForm = new MelnoRo.ScanPayPro(_order);
                scanForm.ShowDialog();

                // An index of 1 from the scan dialog is the only outcome that stores its result
                // and closes this form; otherwise the form stays open.
                if (scanForm.index == 1)
                {
                    this._ret = scanForm._ret;
                    this._ret.fPaySubInfoList = this._fPaySubInfoList;
                    // Printing happens only when the platform response lists payType "5" with
                    // status "1".
                    if (basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "5") != null && basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "5").status == "1")
                    {
                        this._ret.printer = "1";
                        printer();
                    }
                    this.Close();
                }
            }
            else
            {
                MessageBox.Show("支付金额不等于应付金额！");
            }
            btPay.Enabled = true;
        }

        private void tbCouponNum_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
                this.btnCoupon_Click(null, null);
        }

        private void btnCoupon_Click(object sender, EventArgs e)
        {
            string ckValue = string.Empty;
            string errorMsg = string.Empty;
            if (string.IsNullOrEmpty(tbCouponNum.Text))
            {

                // Reading a card is refused once any entry uses another payment method. This check
                // runs only when the box is empty; a typed number skips it and goes straight to
                // lookup.
                if (_fPaySubInfoList.FindAll(p => p.fIsOtherPay == true) != null && _fPaySubInfoList.FindAll(p => p.fIsOtherPay == true).Count > 0)
                {
                    MessageBox.Show("已使用其它支付方式不可在用卡券积分");
                    return;
                }

                ckValue = CommonMethod.ReadCard(out errorMsg);
                tbCouponNum.Text = ckValue;
                lbui.Text = ckValue;
            }

            if (!string.IsNullOrEmpty(errorMsg))
            {
                MessageBox.Show(errorMsg);
                return;
            }
            // Spaces are stripped from the number, whether read or typed, and the box is cleared
            // before the lookup.
            ckValue = tbCouponNum.Text.Replace(" ", "");
            tbCouponNum.Text = string.Empty;

            ReadCoupon(ckValue, "0", 0, "", "");

            // Focus returns to the coupon box, and the box is recorded as the last active text
            // box, ready for the next entry.
            tbCouponNum.Select();
            _lastTextBox = tbCouponNum;
        }
    }
}
