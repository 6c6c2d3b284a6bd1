/*
 * Drives the payment form's on-screen keypad, the stored-value, points and package/coupon lists,
 * the payment grid, tab switching, and the buttons that settle payment through other dialogs.
 * Keypad buttons type into whichever text box _lastTextBox holds. Each list click checks the
 * entries already chosen in _fPaySubInfoList and the unpaid amount in lbUnPay before handing off
 * to ReadCoupon or a KzPay dialog. Pay types are compared as strings: "1" stored value, "2"
 * coupon, "3" points, "4" package, "5" receipt printing and "XX" rounding off. On/off status comes
 * from basecr's posPayInfoVos, while balances and coupon rules come from cr's array; paths that
 * finish payment set _ret and close the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using GarroZo.Model;
using GarroZo.Command;
using GarroZo.Global;
using GarroZo.Model.Professional;

namespace GarroZo
{
    internal partial class PayForm : Form
    {
        /// <summary>
        /// 取消按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btCancel_Click(object sender, EventArgs e)
        {
            // Closes the form without touching the payment list or _ret.
            Close();
        }

        /// <summary>
        /// 退格键，快速连按时清空
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            // dt1 holds the time of the last delete. A second press within 0.3 seconds clears the
            // whole box instead of removing one character, and it refreshes dt1 so a run of fast
            // presses keeps clearing. An empty box with no recent press changes nothing and leaves
            // dt1 as it was.
            if ((DateTime.Now - dt1).TotalSeconds <= 0.3)
            {
                dt1 = DateTime.Now;
                _lastTextBox.Text = "";
            }
            else if (_lastTextBox.Text.Length > 0)
            {
                dt1 = DateTime.Now;
                // Drops the last character, then moves the caret to the end so the next typed
                // digit appends.
                _lastTextBox.Text = _lastTextBox.Text.Remove(_lastTextBox.Text.Length - 1);
                _lastTextBox.SelectionStart = _lastTextBox.Text.Length;
            }
        }

        private void btnNum7_Click(object sender, EventArgs e)
        {
            // Focus must return to _lastTextBox first, because SendKeys types into whichever
            // control has focus; every digit and dot button below repeats this pattern.
            _lastTextBox.Focus();
            SendKeys.Send("7");
        }

        private void btnNum8_Click(object sender, EventArgs e)
        {
            _lastTextBox.Focus();
            SendKeys.Send("8");
        }

        private void btnNum9_Click(object sender, EventArgs e)
        {
            _lastTextBox.Focus();
            SendKeys.Send("9");
        }

        private void btnNum4_Click(object sender, EventArgs e)
        {
            _lastTextBox.Focus();
            SendKeys.Send("4");
        }

        private void btnNum5_Click(object sender, EventArgs e)
        {
            _lastTextBox.Focus();
            SendKeys.Send("5");
        }

        private void bntNum6_Click(object sender, EventArgs e)
        {
            _lastTextBox.Focus();
            SendKeys.Send("6");
        }

        private void bntNum1_Click(object sender, EventArgs e)
        {
            _lastTextBox.Focus();
            SendKeys.Send("1");
        }

        private void btnNum2_Click(object sender, EventArgs e)
        {
            _lastTextBox.Focus();
            SendKeys.Send("2");
        }

        private void btnNum3_Click(object sender, EventArgs e)
        {
            _lastTextBox.Focus();
            SendKeys.Send("3");
        }

        private void btnNum0_Click(object sender, EventArgs e)
        {
            _lastTextBox.Focus();
            SendKeys.Send("0");
        }

        private void btnDot_Click(object sender, EventArgs e)
        {
            _lastTextBox.Focus();
            SendKeys.Send(".");
        }

        /// <summary>
        /// 数字键盘确认
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // Confirming on the keypad runs the same handler as the coupon button, with null
            // sender and event args.
            btnCoupon_Click(null, null);
        }

        /// <summary>
        /// Owner-draws each entry as its Coupon DisplayName, vertically centred in the 50-pixel row
        /// set by MeasureItem.
        /// </summary>
        private void listBox1_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            e.DrawFocusRectangle();
            // The subtraction and halving are integer arithmetic before the result becomes a
            // float: a 50-pixel row with a 17-pixel font gives (50-17)/2 = 16.
            float offset = (e.Bounds.Height - e.Font.Height) / 2;
            RectangleF rect = new RectangleF(e.Bounds.X, e.Bounds.Y + offset, e.Bounds.Width, e.Font.Height);
            // Drawing the text is skipped when the list has no items, so no item is indexed on an
            // empty list.
            if (listBox1.Items.Count > 0)
                e.Graphics.DrawString(((Coupon)listBox1.Items[e.Index]).DisplayName, e.Font, new SolidBrush(e.ForeColor), rect);
        }

        private void listBox1_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter acts like a click, so the list can be used from the keyboard.
            if (e.KeyData == Keys.Enter)
            {
                listBox1_Click(null, null);
            }
        }

        private void listBox1_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            // Must match the row height that DrawItem centres its text in.
            e.ItemHeight = 50;
        }

        /// <summary>
        /// 储值按钮键盘事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listBox1_Click(object sender, EventArgs e)
        {
           
            // Checks run in order: only one stored-value entry per order, then nothing left to
            // pay, then the account balance. The first failing check shows its message and stops.
            if (listBox1.SelectedItem != null && listBox1.Items.Count > 0)
            {
                List<Coupon> coupons = (List<Coupon>)listBox1.DataSource;
                if (_fPaySubInfoList.FindAll(p => p.fPayType == "1").Count > 0)
                {
                    MessageBox.Show("一笔订单中只能使用一次储值,请到支付列表中进行删除，再重新选择");
                }
                else if (Convert.ToDecimal(lbUnPay.Text.ToString()) <= 0)
                {
                    MessageBox.Show("支付已完成，请点击确认支付按钮！");
                }
                else
                {
                    // The stored-value balance is the fee of the payType "1" entry in cr's array;
                    // a zero or negative balance shows the exhausted message instead of opening
                    // the dialog.
                    if (Convert.ToDecimal(cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.payType == "1").fee) > 0)
                    {

                        //储值
                        KzPay.AccountPay ap = new KzPay.AccountPay(_fPaySubInfoList, lbUnPay.Text.ToString(), cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.payType == "1").fee.ToString());
                        // AccountPay receives the current list, the unpaid text and the balance,
                        // and it reports the chosen amount in payFee after the modal dialog
                        // closes.
                        ap.ShowDialog();
                        // Only a positive amount is recorded, with code "1" and mode 1, so a
                        // cancelled or zero entry adds nothing.
                        if (Convert.ToDecimal(ap.payFee) > 0)
                        {
                            ReadCoupon("1", "1", 1, ap.payFee, "");
                        }
                    }
                    else
                    {
                        MessageBox.Show("账户余额已用尽");
                    }


                }
            }
        }

        private void listBox2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Enter)
            {
                listBox2_Click(null, null);
            }
        }

        private void listBox2_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            e.ItemHeight = 50;
        }

        /// <summary>
        /// 积分按钮鼠标事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listBox2_Click(object sender, EventArgs e)
        {
            try
            {
                // Same sequence as stored value, but for the points entry "3": one per order, then
                // the unpaid check, then the points balance and ratio.
                if (listBox2.SelectedItem != null && listBox2.Items.Count > 0)
                {
                    List<Coupon> coupons = (List<Coupon>)listBox2.DataSource;
                    if (_fPaySubInfoList.FindAll(p => p.fPayType == "3").Count > 0)
                    {
                        MessageBox.Show("一笔订单中只能使用一次积分,请到支付列表中进行删除，再重新选择");
                    }
                    else if (Convert.ToDecimal(lbUnPay.Text.ToString()) <= 0)
                    {
                        MessageBox.Show("支付已完成，请点击确认支付按钮！");
                    }
                    else
                    {
                        // Proceeds when the points fee is empty or positive. An empty fee then
                        // fails the inner check and ends at the not-obtained message, not at the
                        // zero-points one. Examples: fee "" gives the inner message, fee "0" gives
                        // zero points, and fee "200" with a ratio opens the dialog.
                        if (string.IsNullOrEmpty(cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.payType == "3").fee) || Convert.ToDecimal(cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.payType == "3").fee) > 0)
                        {
                            // The ratio comes from basecr, not cr; both it and the points fee must
                            // be non-empty to open the dialog.
                            if (!string.IsNullOrEmpty(cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.payType == "3").fee) && !string.IsNullOrEmpty(basecr.basePlatformResponseData.baseMapResponse.ratio))
                            {
                                //积分抵扣
                                KzPay.IntegrationPay ip = new KzPay.IntegrationPay(_fPaySubInfoList, lbUnPay.Text.ToString(), cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.payType == "3").fee.ToString(), basecr.basePlatformResponseData.baseMapResponse.ratio.ToString());

                                // IntegrationPay gets the remaining points and the ratio as
                                // strings, along with the list and unpaid amount, and its payFee
                                // is read after it closes.
                                ip.ShowDialog();
                                if (Convert.ToDecimal(ip.payFee) > 0)
                                {
                                    // Recorded with code "3" and mode 2, matching stored value's
                                    // code "1" and mode 1.
                                    ReadCoupon("3", "1", 2, ip.payFee, "");
                                }
                            }
                            else
                            {
                                MessageBox.Show("未获取到剩余总积分或积分抵扣额度");
                                return;
                            }
                        }
                        else
                        {
                            MessageBox.Show("可抵扣积分为0");
                            return;
                        }

                       
                    }
                }
            }
            catch(Exception ex)
            {
                throw ex;
            }

        
        }

        /// <summary>
        /// Same owner-draw as listBox1_DrawItem: integer-halved offset, and no text on an empty
        /// list.
        /// </summary>
        private void listBox2_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            e.DrawFocusRectangle();
            float offset = (e.Bounds.Height - e.Font.Height) / 2;
            RectangleF rect = new RectangleF(e.Bounds.X, e.Bounds.Y + offset, e.Bounds.Width, e.Font.Height);
            if (listBox2.Items.Count > 0)
                e.Graphics.DrawString(((Coupon)listBox2.Items[e.Index]).DisplayName, e.Font, new SolidBrush(e.ForeColor), rect);
        }

        /// <summary>
        /// 套餐鼠标事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listBoxCard_Click(object sender, EventArgs e)
        {
            // SelectedValue is the coupon code used to look up the entry in cr's array for its
            // type and compatibility flags.
            if (listBoxCard.Items.Count > 0 && listBoxCard.SelectedItem != null)
            {
                if (Convert.ToDecimal(lbUnPay.Text.ToString()) <= 0)
                {
                    MessageBox.Show("支付已完成，请点击确认支付按钮！");
                }
                else
                {
                    string couponCode = listBoxCard.SelectedValue.ToString();
                    // A package (payType "4") is refused while any chosen package still has
                    // fFeeAll above zero, so another package can be added only once the earlier
                    // ones show no remaining balance.
                    if (cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.payCode == couponCode).payType == "4")
                    {
                        foreach (PaySubInfoList ps in _fPaySubInfoList.FindAll(p => p.fPayType == "4"))
                        {
                            if (Convert.ToDecimal(ps.fFeeAll) > 0)
                            {
                                MessageBox.Show("已选择的套餐" + ps.fTicketName + "还有余额，请先删除改套餐再选择其他套餐进行支付");
                                return;
                            }

                        }
                    }
                    // Three compatibility checks follow. fIsUseWithAccount "0" blocks combining
                    // with stored value. fIsUseWithPackage "0" blocks combining with an existing
                    // package. A chosen coupon (type "2") flagged fIsUseWithPackage "0" blocks
                    // adding a package afterwards.
                    if (_fPaySubInfoList.Find(p => p.fPayType == "1") != null && (cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.payCode == couponCode).fIsUseWithAccount) == "0")
                    {
                        MessageBox.Show("当前券不可与储值一起使用");
                    }
                    else if (_fPaySubInfoList.Find(p => p.fPayType == "4") != null && (cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.payCode==couponCode).fIsUseWithPackage) == "0")
                    {
                        MessageBox.Show("当前券不可与业务套餐一起使用");
                    }
                    else if (_fPaySubInfoList.Find(p => p.fPayType == "2" && p.fIsUseWithPackage == "0") != null && cr.basePlatformResponseData.baseMapResponse.array.Find(p =>p.payCode==couponCode).payType == "4")
                    {

                        MessageBox.Show("已使用券包含不可与业务套餐一起使用的券");
                    }
                    else
                    {

                        List<Coupon> coupons = (List<Coupon>)listBoxCard.DataSource;
                        // Passes the code with mode 3 and no amount, unlike the stored-value and
                        // points paths.
                        ReadCoupon(couponCode, "1", 3, "", "");
                    }
                }

            }

        }

        /// <summary>
        /// Same owner-draw as the other two lists.
        /// </summary>
        private void listBoxCard_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            e.DrawFocusRectangle();
            float offset = (e.Bounds.Height - e.Font.Height) / 2;
            RectangleF rect = new RectangleF(e.Bounds.X, e.Bounds.Y + offset, e.Bounds.Width, e.Font.Height);
            if (listBoxCard.Items.Count > 0)
                e.Graphics.DrawString(((Coupon)listBoxCard.Items[e.Index]).DisplayName, e.Font, new SolidBrush(e.ForeColor), rect);
        }

        /// <summary>
        /// Keeps card rows at the same 50-pixel height as the other lists.
        /// </summary>
        private void listBoxCard_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            e.ItemHeight = 50;
        }

        /// <summary>
        /// Enter triggers the same checks as a mouse click.
        /// </summary>
        private void listBoxCard_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Enter)
            {
                listBoxCard_Click(null, null);
            }
        }

        /// <summary>
        /// 删除行按钮单击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvPayInfo_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e != null)
            {
                // Header clicks report -1 for the row or column and are ignored; beyond that, only
                // the first grid row responds.
                if (e.ColumnIndex == -1 || e.RowIndex == -1)
                    return;
                if (e.RowIndex != 0)
                    return;
                // The column comes from CurrentCell rather than e; column 5 is treated as the
                // delete button, so clicks elsewhere on row 0 do nothing.
                int i = dgvPayInfo.CurrentCell.ColumnIndex;//选择第几列，大于0的时候才可能是点在了button上
                if (i == 5)
                {
                    DeletePayInfoRow();
                }
            }
           
        }

        /// <summary>
        /// 打印支付小票
        /// </summary>
        private void printer()
        {
            // Shops flagged isKzShop "1" print nothing; others print only when the payType "5"
            // entry in posPayInfoVos has status "1".
            if (_order.isKzShop == "1")
            {
            }
            else
            {
                if (basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "5") != null && basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "5").status == "1")
                {
                    string printCharacter = string.Empty;
                    // Config value "0" selects the longer dash line and the wider header spacing
                    // below; any other value selects the shorter ones.
                    if (GlobalResource.UserConfig["PirnterPaper"] == "0")////打印纸类型 58mm
                        printCharacter = "--------------------------------------" + '\n';
                    else////打印纸类型 80mm
                        printCharacter = "----------------------------" + '\n';

                    StringBuilder sb = new StringBuilder();
                    long moneys = 0;
                    sb.Append("会员支付凭证" + '\n');
                    sb.Append(printCharacter);
                    // The order number from _ret is preferred, falling back to _order.fOrderNum
                    // when _ret's is empty.
                    if (!string.IsNullOrEmpty(_ret.basePlatformResponseData.baseMapResponse.fOrderNumber))
                        sb.Append("订单号|" + _ret.basePlatformResponseData.baseMapResponse.fOrderNumber + '\n');
                    else
                        sb.Append("订单号|" + _order.fOrderNum + '\n');
                    sb.Append("操作时间|" + DateTime.Now.ToString("yyyy-MM-dd HH:mm") + '\n');
                    sb.Append("操作员|" + _order.fOperId + '\n');
                    // Member number and name lines appear only when their labels show values.
                    if (!string.IsNullOrEmpty(lbcusNo.Text))
                    {
                        sb.Append("会员编号|" + lbcusNo.Text + '\n');

                    }
                    if (!string.IsNullOrEmpty(lbCusNa.Text))
                    {
                        sb.Append("会员名称|" + lbCusNa.Text + '\n');

                    }

                    sb.Append(printCharacter);
                    if (GlobalResource.UserConfig["PirnterPaper"] == "0")////打印纸类型 58mm
                        sb.Append("支付方式                      支付金额" + '\n');
                    else////打印纸类型 80mm
                        sb.Append("支付方式                 支付金额" + '\n');

                    // Lines come from _order.fPaySubInfoList, with amounts in cents: an fFee of
                    // 1250 prints as 12.50. moneys sums the raw cents so the total is converted
                    // once, e.g. 1250 + 300 prints 15.50.
                    foreach (PaySubInfoList p in _order.fPaySubInfoList)
                    {
                        sb.Append(p.fPayName + "|" + (Convert.ToDouble(p.fFee) / 100d).ToString("0.00") + '\n');
                        moneys += p.fFee;
                    }
                    sb.Append(printCharacter);
                    sb.Append("合计金额|" + (Convert.ToDouble(moneys) / 100d).ToString("0.00") + '\n');
                    sb.Append(printCharacter);
                    // The "Evo" printer takes the open, add text, print, close calls in this
                    // order; any other name sends the whole text through CurrentPrint.
                    if (GlobalResource.UserConfig["PrinterName"] == "Evo")
                    {
                        CommonMethod.P_OpenPrint();
                        CommonMethod.P_PrintText(sb.ToString());
                        CommonMethod.P_BeginPrint();
                        CommonMethod.P_ClosePrint();
                    }
                    else
                        CommonMethod.CurrentPrint(sb.ToString());
                }
            }

        }

        private void tabControl1_Selecting(object sender, TabControlCancelEventArgs e)
        {
            // Guards each tab: a refused tab shows a message and resets SelectedIndex. It goes to
            // the coupon tab (3) when a chosen coupon forbids stored value, otherwise to tab 0.
            if (tabControl1.SelectedIndex == 1)//储值
            {
                if (_fPaySubInfoList.Find(p => p.fPayType == "2" && p.fIsUseWithAccount == "0") != null)
                {
                    MessageBox.Show("已使用券包含不可与储值一起使用的券");
                    tabControl1.SelectedIndex = 3;
                }
                else if (basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "1") != null && basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "1").status == "0")
                {
                    MessageBox.Show("储值支付已停用");
                    // When stored value is switched off, storeFirst in basecr is also set to 0.
                    basecr.basePlatformResponseData.baseMapResponse.storeFirst = 0;
                    tabControl1.SelectedIndex = 0;
                }
                else
                {

                }
            }
            else if (tabControl1.SelectedIndex == 2)//积分
            {
                // Points are refused only when a type "3" entry exists with status "0"; a missing
                // entry lets the tab open.
                if (basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "3") != null && basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "3").status == "0")
                {
                    MessageBox.Show("积分支付已停用");
                    tabControl1.SelectedIndex = 0;
                }
                else
                {

                }
            }
            else if (tabControl1.SelectedIndex == 3)//优惠券
            {
                // The card tab is refused only when both coupons (type "2") and packages (type
                // "4") exist in posPayInfoVos and both have status "0"; if either is missing or
                // active, the tab opens.
                if (basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "2") != null && basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "2").status == "0" && basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "4") != null && basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "4").status == "0")
                {
                    MessageBox.Show("卡券支付已停用");
                    tabControl1.SelectedIndex = 0;
                }
                else
                {

                }
            }
        }

        private void tbCouponNum_MouseClick(object sender, MouseEventArgs e)
        {
            // Clicking the coupon number box empties it for a fresh entry.
            tbCouponNum.Text = "";
        }

        private void btBanck_Click(object sender, EventArgs e)
        {
            // isPay gates this and the other finishing paths; until it is set, the user is told to
            // swipe a card or scan first.
            if (!isPay)
            {
                MessageBox.Show("请先刷卡或扫码");
                return;
            }
            // Member details from the labels are copied into _order before the dialog, since
            // BanckPay receives _order.
            _order.fCusCode = lbcusNo.Text;
            _order.fCusName = lbCusNa.Text;
            _order.fCusPhone = lbPhone.Text;
            KzPay.BanckPay bp = new KzPay.BanckPay(_order, _fPaySubInfoList, lbUnPay.Text.ToString());
            bp.ShowDialog(this);
            // index 1 means the dialog completed payment. Its Ret becomes the form's result with
            // the current pay list attached, a receipt prints when type "5" is active, and the
            // form closes. Any other index leaves the form open.
            if (bp.index == 1)
            {
                _ret = bp.Ret;
                _ret.fPaySubInfoList = _fPaySubInfoList;
                if (basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "5") != null && basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "5").status == "1")
                {
                    // Marks the result with printer "1" whenever the receipt is printed here.
                    _ret.printer = "1";

                    printer();
                }
                Close();
            }
        }

        private void btOther_Click(object sender, EventArgs e)
        {
            if (!isPay)
            {
                MessageBox.Show("请先刷卡或扫码");
                return;
            }
            // Needs at least one configured method in otherPayInfo; null and empty are both
            // refused.
            if (basecr.basePlatformResponseData.baseMapResponse.otherPayInfo==null||basecr.basePlatformResponseData.baseMapResponse.otherPayInfo.Count==0)
            {
                MessageBox.Show("不存在其他支付方式");
                return;
            }
            _order.fCusCode = lbcusNo.Text;
            _order.fCusName = lbCusNa.Text;
            _order.fCusPhone = lbPhone.Text;
            KzPay.CustomPay bp = new KzPay.CustomPay(_order, _fPaySubInfoList, lbUnPay.Text.ToString(), basecr.basePlatformResponseData.baseMapResponse.otherPayInfo);
            bp.ShowDialog(this);
            if (bp.index == 1)
            {
                _ret = bp.Ret;
                _ret.fPaySubInfoList = _fPaySubInfoList;
                if (basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "5") != null && basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "5").status == "1")
                {
                    _ret.printer = "1";
                    printer();
                }
                Close();
            }
            else
            {
                // When the dialog did not finish but set closeFlag, its edited list replaces
                // _fPaySubInfoList. The grid is then rebuilt row by row and totals recomputed,
                // keeping grid and list in step.
                _closeFlag = bp.closeFlag;
                if (_closeFlag)
                {
                    _fPaySubInfoList = bp._fPaySubInfoList;
                    dgvPayInfo.Rows.Clear();
                    foreach (PaySubInfoList p in _fPaySubInfoList)
                    {
                        AddPayInfoRow(p);
                    }
                    ComputeMoeny();
                }
            }
        }

        //签单支付
        private void btCouple_Click(object sender, EventArgs e)
        {
           
            // Only warns when any entry is flagged fIsOtherPay; otherwise the click does nothing.
            if (_fPaySubInfoList.FindAll(p => p.fIsOtherPay) != null&&_fPaySubInfoList.FindAll(p => p.fIsOtherPay).Count>0)
            {
                MessageBox.Show("已使用其它支付方式不可在用卡券积分");
            }
           
        }
        private void btnDetail_Click(object sender, EventArgs e)
        {
            // Shows the goods eligible for member prices, which button1_Click loads into
            // _vipGoodInfos.
            KzFunctions.GoodsInfoForm form = new KzFunctions.GoodsInfoForm(_vipGoodInfos);
            form.ShowDialog(this);
        }

        private void btnhexiao_Click(object sender, EventArgs e)
        {
            // The button is disabled at once so repeated clicks cannot start a second check; each
            // exit path that does not close the form enables it again.
            btnhexiao.Enabled = false;
            if (!isPay)
            {
                MessageBox.Show("请先刷卡或扫码");
                btnhexiao.Enabled = true;
                return;
            }
            // Business model "2" first fetches candidate orders. The chosen one supplies the order
            // number, third-party number and total for Settle; closing the picker without a choice
            // just re-enables the button.
            if (_order.fBusinessModel == "2")
            {
                PayResultInfo ret = _bus.queryFastFoodFirstKnotPosOrderPay(_order);
                if (ret.resultCode != "200")
                {
                    MessageBox.Show(ret.resultMsg);
                    btnhexiao.Enabled = true;
                }
                else
                {
                    if (ret.basePlatformResponseData.baseMapResponse.list != null && ret.basePlatformResponseData.baseMapResponse.list.Count > 0)
                    {
                        KzFunctions.ChooseQuickGood choosefrom = new KzFunctions.ChooseQuickGood(ret);
                        choosefrom.ShowDialog();
                        if (choosefrom.chooseModel != null)
                        {
                            Settle(choosefrom.chooseModel);
                        }
                        else
                        {
                            btnhexiao.Enabled = true;
                        }
                    }
                    else
                    {
                        MessageBox.Show("未获取到核销信息！");
                        btnhexiao.Enabled = true;
                    }

                }

            }
            else
            {
                Settle(null);
            }
        }
        private void Settle(jalvinoPayOrderInfo choosemodel)
        {

            // Builds a fresh Order from the current pay list, member labels and _order's
            // identifiers, with fRequery "1", then asks checkOrderPayInfo. A "200" result becomes
            // _ret and closes the form; any other result shows its message.
            Order o = new Order();
            o.fPaySubInfoList = _fPaySubInfoList;
            o.fCusCode = lbcusNo.Text;
            o.fCusName = lbCusNa.Text;
            o.fCusPhone = lbPhone.Text;
            o.fRequery = "1";
            o.fShopCode = _order.fShopCode;
            o.fTaskNum = _order.fTaskNum;
            o.fOrderNum = _order.fOrderNum;
            o.fThirdOrderNum = _order.fThirdOrderNum;
            o.fFeeAll = _order.fFeeAll;
            // A chosen fast-food order overrides the three fields copied from _order just above.
            if (choosemodel != null)
            {
                o.fOrderNum = choosemodel.fOrderNum;
                o.fThirdOrderNum = choosemodel.fThirdOrderNum;
                o.fFeeAll = choosemodel.fFeeAll;
            }

            PayResultInfo ret = _bus.checkOrderPayInfo(o);
            btnhexiao.Enabled = true;
            if (ret.resultCode == "200")
            {
                _ret = ret;
                Close();
            }
            else
            {
                MessageBox.Show(ret.resultMsg);
                btnhexiao.Enabled = true;
            }
        }

        private void btML_Click(object sender, EventArgs e)
        {
           
            if (!isPay)
            {
                MessageBox.Show("请先刷卡或扫码");
                return;
            }
            // Rounding off is allowed only before any payment is added, and only when payType "XX"
            // has status "1".
            if (_fPaySubInfoList != null && _fPaySubInfoList.Count > 0)
            {
                MessageBox.Show("已存在支付，不可抹零");
                return;
            }
            if (basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "XX") != null && basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "XX").status == "1")
            {
                // Takes the fractional part of the displayed total as the amount to drop: "23.45"
                // splits to "45", read as 0.45, and Convert.ToInt64 rounds 0.45*100 to 45 cents. A
                // whole amount like "23.00" gives 0 and adds nothing.
                string[] ss = lbMoney.Text.Split('.');
                if (ss.Length > 1 && Convert.ToDouble("0." + ss[1]) > 0)
                {
                    PaySubInfoList p = new PaySubInfoList();
                    p.fPayType = "XX";
                    p.fFee = Convert.ToInt64(Convert.ToDouble("0." + ss[1]) * 100);
                    p.fTicketName = "抹零";
                    p.fPayName = "抹零";
                    // The entry goes into both the list and the grid before totals are recomputed.
                    _fPaySubInfoList.Add(p);
                    AddPayInfoRow(p);
                    ComputeMoeny();
                }
            }
            else
            {
                MessageBox.Show("抹零功能已停用");
            }
            
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Re-queries pricing for this order with fType "5". This is allowed only after a card
            // or scan and before any payment exists, because the response replaces the order
            // total.
            if (!isPay)
            {
                MessageBox.Show("请先刷卡或扫码");
                return;
            }
            if (_fPaySubInfoList != null && _fPaySubInfoList.Count > 0)
            {
                MessageBox.Show("已存支付方式，请先删除");
                return;
            }
            Model.Professional.loadOrderRetSend rs = new Model.Professional.loadOrderRetSend();
            rs.fMerAndfShopCode = _order.fShopCode;
            rs.fType = "5";
            rs.fOrderMoney = _order.fFee.ToString();
            rs.fOrderNum = _order.fOrderNum;
            rs.fCusCode = _order.fCusCode;
            rs.fThirdOrderNum = _order.fThirdOrderNum;
            rs.fDeskNo = _order.fDeskNo;
            rs.fTaskNum = _order.fTaskNum;
            rs.fBusinessModel = _order.fBusinessModel;
            rs.fOrderType = _order.fOrderType;
            rs.isKzShop = _order.isKzShop;
            loadOrderRetResult r = _bus.GetlistPosPayInfo(rs);
            if (r.resultCode == "200")
            {
                // fOrderMoneyNew is in cents, so 2345 shows as 23.45; the same value replaces
                // fOrderMoneyNew, fFeeAll and fFee on _order.
                lbMoney.Text = (Convert.ToDouble(r.basePlatformResponseData.baseMapResponse.fOrderMoneyNew) / 100d).ToString("0.00");
                _order.fOrderMoneyNew = r.basePlatformResponseData.baseMapResponse.fOrderMoneyNew;
                _order.fFeeAll = r.basePlatformResponseData.baseMapResponse.fOrderMoneyNew;
                _order.fFee = r.basePlatformResponseData.baseMapResponse.fOrderMoneyNew;
                _vipGoodInfos = r.basePlatformResponseData.baseMapResponse.vipGoodInfos;//可享受会员价

                // The detail button is visible only when the response lists goods with member
                // prices.
                if (_vipGoodInfos != null && _vipGoodInfos.Count > 0)
                {
                    btnDetail.Visible = true;
                }
                else
                {
                    btnDetail.Visible = false;
                }
                ComputeMoeny();


                // With a member code and an order type other than "1" or "2", coupons are reloaded
                // for the current tab with mode "0" and no code or amount.
                if (!string.IsNullOrEmpty(_order.fCusCode) && _order.fOrderType != "1" && _order.fOrderType != "2")
                {
                    ReadCoupon("", "0", tabControl1.SelectedIndex, "", "");
                }
            }
            else
            {
                // The failure message is kept in mess as well as shown.
                mess = r.resultMsg;
                MessageBox.Show(r.resultMsg);
            }
        }
      
    }
}
