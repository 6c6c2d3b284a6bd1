/*
 * Prepares the payment form when it loads: it attaches focus handlers, registers keyboard
 * shortcuts in readBTNCut, and switches the controls between two layouts based on the order's
 * isKzShop flag. It then asks _bus.GetlistPosPayInfo for the order's payment info. On a "200"
 * result it replaces the order amount with the server's fOrderMoneyNew and sets button visibility
 * and images from the reply. When the reply's payType "10" entry has status "1", pre-filled
 * payment amounts become rows in _fPaySubInfoList, each shown through AddPayInfoRow in a fixed
 * order of payment types. Any other result shows the server message and closes the form, and
 * ComputeMoeny and a conditional ReadCoupon call follow on both paths.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GarroZo.Global;
using GarroZo.Model;
using System.Linq;
using Newtonsoft.Json;
using GarroZo.Properties;
using System.Net.Sockets;
using Newtonsoft.Json.Linq;


namespace GarroZo
{
    internal partial class PayForm : Form
    {
        /// <summary>
        /// Expects _order, _bus, readBTNCut and _fPaySubInfoList to be set before the form loads,
        /// since every step below reads them or appends to them without a null check.
        /// </summary>
        private void PayForm_Load(object sender, EventArgs e)
        {
            // Attaches a GotFocus and LostFocus handler to each of the three list boxes; += adds
            // to any handlers already subscribed, so running this again would make each handler
            // fire twice.
            listBoxCard.GotFocus += new System.EventHandler(this.listBoxCard_GotFocus);
            listBoxCard.LostFocus += new System.EventHandler(this.listBoxCard_LostFocus);
            listBox1.GotFocus += new System.EventHandler(this.listBox1_GotFocus);
            listBox1.LostFocus += new System.EventHandler(this.listBox1_LostFocus);
            listBox2.GotFocus += new System.EventHandler(this.listBox2_GotFocus);
            listBox2.LostFocus += new System.EventHandler(this.listBox2_LostFocus);

            // The coupon number box starts with its text selected, so typing replaces it, and it
            // is recorded in _lastTextBox as the last active input.
            this.tbCouponNum.SelectAll();
            _lastTextBox = tbCouponNum;
            //ic卡快捷键
            KeysConverter K = new KeysConverter();

            // KeysConverter turns the key name into its Keys value, so "K" becomes Keys.K; the
            // same name is the readBTNCut key, and these fixed entries share that dictionary with
            // the configured shortcuts added below.
            Keys code_k = (Keys)K.ConvertFrom("K");
            this.readBTNCut.Add("K", code_k);

            KeysConverter X = new KeysConverter();

            Keys code_x = (Keys)X.ConvertFrom("X");
            this.readBTNCut.Add("X", code_x);
            //券码快捷键
            KeysConverter S = new KeysConverter();

            Keys code_s = (Keys)S.ConvertFrom("S");
            this.readBTNCut.Add("S", code_s);
            //零钱支付
            KeysConverter keyF3 = new KeysConverter();

            // F3, F4 and F5 are registered the same way; unlike the configured shortcuts below,
            // these six keys are fixed in code and are not read from settings.
            Keys code_f3 = (Keys)keyF3.ConvertFrom("F3");
            this.readBTNCut.Add("F3", code_f3);
            //套餐支付
            KeysConverter keyF4 = new KeysConverter();
            Keys code_f4 = (Keys)keyF4.ConvertFrom("F4");
            this.readBTNCut.Add("F4", code_f4);
            //取消零钱支付
            KeysConverter keyF5 = new KeysConverter();
            Keys code_f5 = (Keys)keyF5.ConvertFrom("F5");
            this.readBTNCut.Add("F5", code_f5);


            //ic卡按钮快捷键
            Dictionary<string, Keys> readCardKeyDic = CommonMethod.GetShortCutKey("ReadCard");
            //券码切换
            Dictionary<string, Keys> cutTabKeyDic = CommonMethod.GetShortCutKey("CutTab");
            //删除
            Dictionary<string, Keys> deleteKeyDic = CommonMethod.GetShortCutKey("DeleteItem");
            //保存ic和券快捷键
            Dictionary<string, Keys> saveKeyDic = CommonMethod.GetShortCutKey("ComfirmKey");
            //ic取消按钮快捷键
            Dictionary<string, Keys> escfirmKeyDic = CommonMethod.GetShortCutKey("EscItem");
            //套餐支付
            Dictionary<string, Keys> confirmPayKeyDic = CommonMethod.GetShortCutKey("ComfirmPay");
            //外卖套餐删除
            Dictionary<string, Keys> deleteKeyhDic = CommonMethod.GetShortCutKey("DeleteItem");
            //单选删除
            Dictionary<string, Keys> deltItemKeyDic = CommonMethod.GetShortCutKey("Delete");
            //积分切换
            Dictionary<string, Keys> cutTabBKeyDic = CommonMethod.GetShortCutKey("CutTabB");

            // Each configured shortcut group comes back as a dictionary of key name to Keys value,
            // but only its first entry is used: the loop adds that entry and breaks at once, so an
            // empty dictionary adds nothing and extra entries are ignored.
            if (cutTabBKeyDic.Count > 0)
            {
                foreach (KeyValuePair<string, Keys> d in cutTabBKeyDic)
                {
                    // Tab page index 2 shows the shortcut name in its caption, e.g. a configured
                    // key named "F6" gives "积分(F6)"; TabPages[2] must exist or the indexer throws.
                    tabControl1.TabPages[2].Text = "积分(" + d.Key + ")";
                    this.readBTNCut.Add("cutTabB", d.Value);
                    break;
                }
            }
            //单项删除
            if (deltItemKeyDic.Count > 0)
            {
                foreach (KeyValuePair<string, Keys> d in deltItemKeyDic)
                {
                    // The "Delete" setting is stored under "deletehDic", and the "DeleteItem"
                    // setting below under "deleteDic"; the two names differ by one letter, so
                    // lookups must match them exactly.
                    this.readBTNCut.Add("deletehDic", d.Value);
                    break;
                }
            }

            //外卖删除
            if (deleteKeyDic.Count > 0)
            {
                foreach (KeyValuePair<string, Keys> d in deleteKeyDic)
                {
                    this.readBTNCut.Add("deleteDic", d.Value);
                    // keyDelText keeps the key name wrapped in parentheses, e.g. a key named "Del"
                    // gives "(Del)".
                    keyDelText="("+d.Key+")";
                    break;
                }
            }

            //ic保存按钮快捷键
            if (saveKeyDic.Count > 0)
            {
                foreach (KeyValuePair<string, Keys> d in saveKeyDic)
                {
                    // The setting "ComfirmKey" is stored under "keyConfirm"; readBTNCut names
                    // differ from the setting names, so code that looks up a shortcut must use the
                    // names given in these Add calls.
                    this.readBTNCut.Add("keyConfirm", d.Value);
                    break;
                }
            }

            //ic支付
            if (confirmPayKeyDic.Count > 0)
            {
                foreach (KeyValuePair<string, Keys> d in confirmPayKeyDic)
                {
                    // The "ComfirmPay" setting is stored under "confirmPayDic"; like the others,
                    // only its first entry counts.
                    this.readBTNCut.Add("confirmPayDic", d.Value);
                    break;
                }
            }

            //ic读取按钮快捷键
            if (readCardKeyDic.Count > 0)
            {
                foreach (KeyValuePair<string, Keys> d in readCardKeyDic)
                {
                    this.readBTNCut.Add("keyReadCard", d.Value);
                    break;
                }
            }

            //ic取消按钮快捷键
            if (escfirmKeyDic.Count > 0)
            {
                // The read-card and cancel keys follow the same first-entry rule; if a setting has
                // no entries, no readBTNCut entry exists under its name.
                foreach (KeyValuePair<string, Keys> d in escfirmKeyDic)
                {
                    this.readBTNCut.Add("escfirmDic", d.Value);
                    break;
                }
            }

            //券码切换
            if (cutTabKeyDic.Count > 0)
            {
                foreach (KeyValuePair<string, Keys> d in cutTabKeyDic)
                {
                    // TabPages[3] gets the coupon tab caption in the same "(key)" form as the
                    // points tab above, e.g. "卡券(F7)" for a key named F7.
                    tabControl1.TabPages[3].Text = "卡券(" + d.Key + ")";
                    this.readBTNCut.Add("couponTab", d.Value);
                    break;
                }
            }

            // isKzShop is compared with the string "1"; any other value, null included, takes the
            // second layout.
            if (_order.isKzShop == "1")
            {
                // In this layout the coupon input and its button are disabled, the detail,
                // discount and two other buttons are hidden, isPay is set to true, and the desk
                // label shows the order name instead of a desk number.
                label12.Text = "订单类型";
                tbCouponNum.Enabled = false;
                btnCoupon.Enabled = false;
                btnDetail.Visible = false;
                btzhekou.Visible = false;
                button1.Visible = false;
                btML.Visible = false;
                isPay = true;
                btnCoupon.BackgroundImage = Resources.readCard_2x;
                lbDesk.Text = _order.fOrderName;
            }
            else
            {
                // The normal layout re-enables the coupon controls and shows the desk number; btML
                // is not touched here, so it keeps its designer visibility.
                label12.Text = "桌台码";
                tbCouponNum.Enabled = true;
                btnCoupon.Enabled = true;
                btnDetail.Visible = true;
                btzhekou.Visible = true;
                button1.Visible = true;
                lbDesk.Text = _order.fDeskNo;

            }
            lbOrder.Text = _order.fOrderNum;
            // fFee is held in cents: converting to double, dividing by 100 and formatting with
            // "0.00" turns 1234 into "12.34"; the decimal separator follows the current culture.
            lbMoney.Text = (Convert.ToDouble(_order.fFee) / 100).ToString("0.00");
            lbcusNo.Text = _order.fCusCode;
            this.lbCusNa.Text = _order.fCusName;
            this.lbPhone.Text = _order.fCusPhone;
            this.lblevel.Text = _order.fGradeName;
            // The unpaid label starts at the local order amount, set before the server reply,
            // which may change the amount below.
            lbUnPay.Text = (Convert.ToDouble(_order.fFee) / 100).ToString("0.00");
            // The request copies the order's identifiers and amount; fType is always "1", and
            // fOrderMoney is the fee in cents as text.
            var orderSend = new Model.Professional.loadOrderRetSend();
            orderSend.fMerAndfShopCode = _order.fShopCode;
            orderSend.fType = "1";
            orderSend.fOrderMoney = _order.fFee.ToString();
            orderSend.fOrderNum = _order.fOrderNum;
            orderSend.fCusCode = _order.fCusCode;
            orderSend.fThirdOrderNum = _order.fThirdOrderNum;
            orderSend.fDeskNo = _order.fDeskNo;
            orderSend.fTaskNum = _order.fTaskNum;
            orderSend.fBusinessModel = _order.fBusinessModel;
            orderSend.fOrderType = _order.fOrderType;
            orderSend.isKzShop = _order.isKzShop;
            // basecr is a field, so the reply, including the fee values rewritten below, stays on
            // the form after load.
            basecr = _bus.GetlistPosPayInfo(orderSend);
            // Only resultCode "200" counts as success; every other code shows resultMsg and closes
            // the form.
            if (basecr.resultCode == "200")
            {
                if (_order.isKzShop != "1")
                {
                    // For non-Kz shops the zhengchangpay button is shown only when
                    // storeValueForDiscount is exactly "1"; Kz shops leave it as it was.
                    if (basecr.basePlatformResponseData.baseMapResponse.storeValueForDiscount == "1")
                    {
                        zhengchangpay.Visible = true;
                    }
                    else
                    {
                        zhengchangpay.Visible = false;
                    }
                }
                // If a payType "1" entry exists with status "0", storeFirst is set to 0 in the
                // reply object itself, so later readers of basecr see the changed value.
                if (basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "1") != null
                    && basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "1").status == "0")
                {
                    basecr.basePlatformResponseData.baseMapResponse.storeFirst = 0;
                }
                // A zero fIsFullOrderDiscount hides the discount button in either layout; a
                // non-zero value leaves it as the layout set it.
                if (basecr.basePlatformResponseData.baseMapResponse.fIsFullOrderDiscount==0)
                {
                    btzhekou.Visible = false;
                }
                // fPayChannel "0" and "2" pick different button images; any other value keeps the
                // current image.
                if (basecr.basePlatformResponseData.baseMapResponse.fPayChannel=="0")
                {
                    btnJalvino.BackgroundImage = Resources.jalvinoPay01;
                }
                else if (basecr.basePlatformResponseData.baseMapResponse.fPayChannel == "2")
                {
                    btnJalvino.BackgroundImage = Resources.jalvinoPay011;
                }

                // From here the server amount replaces the local one: the label is redrawn in the
                // same cents-to-units form (5000 gives "50.00"), and fOrderMoneyNew, fFeeAll and
                // fFee on _order all take that same value.
                lbMoney.Text = (Convert.ToDouble(basecr.basePlatformResponseData.baseMapResponse.fOrderMoneyNew) / 100).ToString("0.00");
                this._order.fOrderMoneyNew = basecr.basePlatformResponseData.baseMapResponse.fOrderMoneyNew;
                this._order.fFeeAll = basecr.basePlatformResponseData.baseMapResponse.fOrderMoneyNew;
                this._order.fFee = basecr.basePlatformResponseData.baseMapResponse.fOrderMoneyNew;
                this._order.fPayChannel = basecr.basePlatformResponseData.baseMapResponse.fPayChannel;
                // The detail button depends only on vipGoodInfos: a non-empty list shows it even
                // in the Kz layout, which hid it above, and a null or empty list hides it.
                _vipGoodInfos = basecr.basePlatformResponseData.baseMapResponse.vipGoodInfos;

                if (_vipGoodInfos != null && _vipGoodInfos.Count > 0)
                {
                    btnDetail.Visible = true;
                }
                else
                {
                    btnDetail.Visible = false;
                }

                // The shop name from the reply overwrites the order's shop name.
                this._order.fShopName = basecr.basePlatformResponseData.baseMapResponse.fShopName;
                // The pre-filled rows below are built only when a payType "10" entry exists with
                // status "1"; otherwise no rows are added, whatever the other entries hold.
                if (basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "10") != null
                    && basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "10").status=="1")
                {
                    if (basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "10")!=null)
                    {
                        // Each type follows the same steps: take the first entry of that type,
                        // write "0" back into an empty fee, and add a row only if the fee parsed
                        // as Int64 is above 0. A fee that is not a whole-number string makes
                        // Convert.ToInt64 throw.
                        if (string.IsNullOrEmpty(basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "10").fee))
                        {
                            basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "10").fee = "0";
                        }
                        if (Convert.ToInt64(basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "10").fee) > 0)
                        {
                            // The type "10" row uses the fixed card code "10", payFlag "1" and the
                            // fee in cents; it carries no fFeeAll.
                            this._fPaySubInfoList.Add(new PaySubInfoList
                            {
                                fCardCode = "10",
                                payFlag = "1",
                                fPayType = basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "10").payType,
                                fPayName = "砍价金额",
                                fFee = Convert.ToInt64(basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "10").fee)
                            });
                            // AddPayInfoRow gets the row just appended, through LastOrDefault, so
                            // rows appear in the order they are added: 10, 1, 2, 3, each 4, 5, 6,
                            // 7, 8, 9.
                            this.AddPayInfoRow(_fPaySubInfoList.LastOrDefault());
                        }
                    }

                    if (basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "1") != null)
                    {
                        if (string.IsNullOrEmpty(basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "1").fee))
                        {
                            basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "1").fee = "0";
                        }
                        if (Convert.ToInt64(basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "1").fee) > 0)
                        {
                            // The balance row (type "1") uses the fixed card code "1" and, unlike
                            // the type "10" row, copies fFeeAll from the entry.
                            this._fPaySubInfoList.Add(new PaySubInfoList
                            {
                                fCardCode = "1",
                                payFlag = "1",
                                fPayType = basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "1").payType,
                                fPayName = "账户余额",
                                fFee = Convert.ToInt64(basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "1").fee),
                                fFeeAll = basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "1").fFeeAll
                            });
                            this.AddPayInfoRow(_fPaySubInfoList.LastOrDefault());
                        }
                    }


                    if (basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "2") != null)
                    {
                        if (string.IsNullOrEmpty(basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "2").fee))
                        {
                            basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "2").fee = "0";
                        }
                        if (Convert.ToInt64(basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "2").fee) > 0)
                        {
                            // The coupon row takes its card code and name from the ticket fields
                            // and is the only row that carries fIsUseWithAccount and
                            // fIsUseWithPackage; it has no fFeeAll.
                            this._fPaySubInfoList.Add(new PaySubInfoList
                            {
                                fCardCode = basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "2").fTicketCode,
                                fTicketName = basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "2").fTicketName,
                                payFlag = "1",
                                fPayType = basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "2").payType,
                                fPayName = "优惠券",
                                fFee = Convert.ToInt64(basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "2").fee),
                                fIsUseWithAccount = basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "2").fIsUseWithAccount,
                                fIsUseWithPackage = basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "2").fIsUseWithPackage
                            });
                            this.AddPayInfoRow(_fPaySubInfoList.LastOrDefault());
                        }

                    }

                    if (basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "3") != null)
                    {
                        if (string.IsNullOrEmpty(basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "3").fee))
                        {
                            basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "3").fee = "0";
                        }
                        if (Convert.ToInt64(basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "3").fee) > 0)
                        {
                            // The points row (type "3") takes fTicketCode as its card code with no
                            // fallback, so an empty ticket code stays empty.
                            this._fPaySubInfoList.Add(new PaySubInfoList
                            {
                                fCardCode = basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "3").fTicketCode,
                                fTicketName = basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "3").fTicketName,
                                payFlag = "1",
                                fPayType = basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "3").payType,
                                fPayName = "积分",
                                fFee = Convert.ToInt64(basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "3").fee),
                                fFeeAll = basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "3").fFeeAll
                            });
                            this.AddPayInfoRow(_fPaySubInfoList.LastOrDefault());
                        }

                    }

                    if (basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "4") != null)
                    {
                        if (string.IsNullOrEmpty(basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "4").fee))
                        {
                            basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "4").fee = "0";
                        }
                        // The fee check uses only the first type "4" entry. When it passes, every
                        // type "4" entry with a positive fee is added as its own package row.
                        if (Convert.ToInt64(basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "4").fee) > 0)
                        {
                            foreach (var item in basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.FindAll(p => p.payType == "4"))
                            {
                                // Each type "4" entry is checked again on its own, so entries with
                                // an empty or non-positive fee are skipped instead of being added
                                // as zero rows; their blank fees are not written back as "0".
                                if (string.IsNullOrEmpty(item.fee) || Convert.ToInt64(item.fee) <= 0) continue;
                                this._fPaySubInfoList.Add(new PaySubInfoList
                                {
                                    fCardCode = item.fTicketCode,
                                    fTicketName = item.fTicketName,
                                    payFlag = "1",
                                    fPayType = item.payType,
                                    fPayName = "套餐",
                                    fFee = Convert.ToInt64(item.fee),
                                    fFeeAll = item.fFeeAll
                                });
                                this.AddPayInfoRow(_fPaySubInfoList.LastOrDefault());
                            }
                        }
                    }

                    if (basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "5") != null)
                    {
                        if (string.IsNullOrEmpty(basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "5").fee))
                        {
                            basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "5").fee = "0";
                        }
                        if (Convert.ToInt64(basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "5").fee) > 0)
                        {
                            // From type "5" on, an empty fTicketCode falls back to the type digit,
                            // e.g. a type "5" entry without a ticket code gets fCardCode "5".
                            this._fPaySubInfoList.Add(new PaySubInfoList
                            {
                                fCardCode = (string.IsNullOrEmpty(basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "5").fTicketCode) ? "5" : basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "5").fTicketCode),
                                fTicketName = basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "5").fTicketName,
                                payFlag = "1",
                                fPayType = basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "5").payType,
                                fPayName = "线上支付",
                                fFee = Convert.ToInt64(basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "5").fee),
                                fFeeAll = basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "5").fFeeAll
                            });
                            this.AddPayInfoRow(_fPaySubInfoList.LastOrDefault());
                        }
                    }

                    // Types 6, 7, 8 and 9 are checked on their own, so they are listed even
                    // when no type "5" entry exists.
                        if (basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "6") != null)
                        {
                            if (string.IsNullOrEmpty(basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "6").fee))
                            {
                                basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "6").fee = "0";
                            }
                            if (Convert.ToInt64(basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "6").fee) > 0)
                            {
                                // The type "6" row uses the same fallback for its card code and
                                // copies fFeeAll.
                                this._fPaySubInfoList.Add(new PaySubInfoList
                                {
                                    fCardCode = (string.IsNullOrEmpty(basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "6").fTicketCode) ? "6" : basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "6").fTicketCode),
                                    fTicketName = basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "6").fTicketName,
                                    payFlag = "1",
                                    fPayType = basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "6").payType,
                                    fPayName = "支付宝",
                                    fFee = Convert.ToInt64(basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "6").fee),
                                    fFeeAll = basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "6").fFeeAll
                                });
                                this.AddPayInfoRow(_fPaySubInfoList.LastOrDefault());
                            }

                        }

                        if (basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "7") != null)
                        {
                            if (string.IsNullOrEmpty(basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "7").fee))
                            {
                                basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "7").fee = "0";
                            }
                            if (Convert.ToInt64(basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "7").fee) > 0)
                            {
                                // The type "7" row follows the same pattern as type "6".
                                this._fPaySubInfoList.Add(new PaySubInfoList
                                {
                                    fCardCode = (string.IsNullOrEmpty(basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "7").fTicketCode) ? "7" : basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "7").fTicketCode),
                                    fTicketName = basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "7").fTicketName,
                                    payFlag = "1",
                                    fPayType = basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "7").payType,
                                    fPayName = "银联卡",
                                    fFee = Convert.ToInt64(basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "7").fee),
                                    fFeeAll = basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "7").fFeeAll
                                });
                                this.AddPayInfoRow(_fPaySubInfoList.LastOrDefault());
                            }

                        }

                        if (basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "8") != null)
                        {
                            if (string.IsNullOrEmpty(basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "8").fee))
                            {
                                basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "8").fee = "0";
                            }
                            if (Convert.ToInt64(basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "8").fee) > 0)
                            {
                                // The type "8" and type "9" rows do not copy fFeeAll, unlike types
                                // 5 to 7.
                                this._fPaySubInfoList.Add(new PaySubInfoList
                                {
                                    fCardCode = (string.IsNullOrEmpty(basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "8").fTicketCode) ? "8" : basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "8").fTicketCode),
                                    fTicketName = basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "8").fTicketName,
                                    payFlag = "1",
                                    fPayType = basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "8").payType,
                                    fPayName = "现金",
                                    fFee = Convert.ToInt64(basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "8").fee)
                                });
                                this.AddPayInfoRow(_fPaySubInfoList.LastOrDefault());
                            }

                        }

                        if (basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "9") != null)
                        {
                            if (string.IsNullOrEmpty(basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "9").fee))
                            {
                                basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "9").fee = "0";
                            }
                            if (Convert.ToInt64(basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "9").fee) > 0)
                            {
                                this._fPaySubInfoList.Add(new PaySubInfoList
                                {
                                    fCardCode = (string.IsNullOrEmpty(basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "9").fTicketCode) ? "9" : basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "9").fTicketCode),
                                    fTicketName = basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "9").fTicketName,
                                    payFlag = "1",
                                    fPayType = basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "9").payType,
                                    fPayName = "POS支付",
                                    fFee = Convert.ToInt64(basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "9").fee)
                                });
                                this.AddPayInfoRow(_fPaySubInfoList.LastOrDefault());
                            }

                        }
                }
            }
            else
            {
                // The server message is shown before closing; Close does not end this method, so
                // ComputeMoeny and the coupon check below still run on this path.
                MessageBox.Show(basecr.resultMsg);
                this.Close();
            }
            // ComputeMoeny runs on both paths, after every pre-filled row has been added.
            ComputeMoeny();
            // The coupon read needs a non-empty fCusCode and an fOrderType that is neither "1" nor
            // "2"; a null fOrderType passes the type check.
            if (!String.IsNullOrEmpty(_order.fCusCode) && _order.fOrderType != "1" && _order.fOrderType != "2")
            {
                ReadCoupon("", "0", 1, "", "");
            }
        }
    }
}
