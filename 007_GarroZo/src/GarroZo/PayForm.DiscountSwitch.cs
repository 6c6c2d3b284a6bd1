/*
 * Two payment-form button handlers that ask the back end, via _bus.GetlistPosPayInfo, to re-price
 * the current order, and a Dispose override. Both handlers run only after isPay is set and while
 * _fPaySubInfoList is empty. The discount handler makes a type "6" request, shows its result in a
 * zhekouPay dialog, and, if the dialog returns a discount, makes a type "7" request carrying it.
 * The toggle handler flips zhengchangpay.Tag between 1 and 2 and sends type "9" or "10". On
 * success both copy fOrderMoneyNew into the label and the order and call ComputeMoeny.
 */
using System;
using System.Windows.Forms;
using GarroZo.Command;
using GarroZo.MelnoRo;
using GarroZo.Model;
using GarroZo.Model.Professional;

namespace GarroZo
{
    internal partial class PayForm : Form
    {
        private void btzhekou_Click(object sender, EventArgs e)
        {
            // Both checks must pass before any request, so a discount is never applied on top of
            // payment lines already added.
            if (!isPay)
            {
                MessageBox.Show("请先刷卡或扫码");
                return;
            }

            if (_fPaySubInfoList != null && _fPaySubInfoList.Count > 0)
            {
                MessageBox.Show("已存在支付方式，请先删除");
                return;
            }

            loadOrderRetSend param = new loadOrderRetSend();
            param.fMerAndfShopCode = _order.fShopCode;
            #region 获取组合支付明细参数

            param.fType = "6";//支付类型
            param.fOrderMoney = _order.fFee.ToString();
            param.fOrderNum = _order.fOrderNum;
            param.fCusCode = _order.fCusCode;
            param.fThirdOrderNum = _order.fThirdOrderNum;
            param.fDeskNo = _order.fDeskNo;

            param.fTaskNum = _order.fTaskNum;
            param.fBusinessModel = _order.fBusinessModel;
            param.fOrderType = _order.fOrderType;
            param.isKzShop = _order.isKzShop;
            param.fOperId = _order.fOperId;
            #endregion
            // Any resultCode other than "200" is treated as failure: its resultMsg is shown and
            // nothing on the form or order changes.
            loadOrderRetResult loadOrder = _bus.GetlistPosPayInfo(param);
            if (loadOrder.resultCode != "200")
            {
                MessageBox.Show(loadOrder.resultMsg);
                return;
            }

            // The dialog gets the order and the type "6" response, and reports its choice through
            // fPosDiscount; an empty value means no second request is made.
            zhekouPay fzhekoucode = new zhekouPay(_order, loadOrder);
            fzhekoucode.ShowDialog();

            if (!string.IsNullOrEmpty(fzhekoucode.fPosDiscount))
            {
                #region 获取组合支付明细参数

                // The same param object is reused, so every field is rewritten; only fType and the
                // added fPosDiscount differ from the first request.
                param.fMerAndfShopCode = _order.fShopCode;
                param.fType = "7";//支付类型
                param.fOrderMoney = _order.fFee.ToString();
                param.fOrderNum = _order.fOrderNum;
                param.fCusCode = _order.fCusCode;
                param.fThirdOrderNum = _order.fThirdOrderNum;
                param.fDeskNo = _order.fDeskNo;
                param.fTaskNum = _order.fTaskNum;
                param.fBusinessModel = _order.fBusinessModel;
                param.fOrderType = _order.fOrderType;
                param.isKzShop = _order.isKzShop;
                param.fOperId = _order.fOperId;
                param.fPosDiscount = fzhekoucode.fPosDiscount;
                // The discount is kept on the order so that a later toggle in zhengchangpay_Click
                // sends it again.
                _order.fPosDiscount = param.fPosDiscount;
                #endregion
                loadOrderRetResult loadOrderpos = _bus.GetlistPosPayInfo(param);
                if (loadOrderpos.resultCode != "200")
                {
                    MessageBox.Show(loadOrderpos.resultMsg);
                    return;
                }

               
                // fOrderMoneyNew is in hundredths: a value of "1250" is shown as 12.50.
                lbMoney.Text = (Convert.ToDouble(loadOrderpos.basePlatformResponseData.baseMapResponse.fOrderMoneyNew) / 100d).ToString("0.00");
                // All three order amounts take the new price, so fOrderMoney in later requests,
                // read from fFee, is the discounted amount.
                _order.fOrderMoneyNew = loadOrderpos.basePlatformResponseData.baseMapResponse.fOrderMoneyNew;
                _order.fFeeAll = loadOrderpos.basePlatformResponseData.baseMapResponse.fOrderMoneyNew;
                _order.fFee = loadOrderpos.basePlatformResponseData.baseMapResponse.fOrderMoneyNew;
   

                // The detail button is shown only when the response lists at least one item.
                _vipGoodInfos = loadOrderpos.basePlatformResponseData.baseMapResponse.vipGoodInfos;
                if (_vipGoodInfos != null && _vipGoodInfos.Count > 0)
                {
                    btnDetail.Visible = true;
                }
                else
                {
                    btnDetail.Visible = false;
                }

                ComputeMoeny();
                // Coupons are reloaded only when the order has a customer code and its type is
                // neither "1" nor "2".
                if (!string.IsNullOrEmpty(_order.fCusCode) && _order.fOrderType!="1"&&_order.fOrderType!="2")
                {
                    ReadCoupon("", "0", tabControl1.SelectedIndex, "", "7");
                }
            }
        }

        private void zhengchangpay_Click(object sender, EventArgs e)
        {
            if (!isPay)
            {
                MessageBox.Show("请先刷卡或扫码");
                return;
            }

            if (_fPaySubInfoList != null && _fPaySubInfoList.Count > 0)
            {
                MessageBox.Show("已存在支付方式，请先删除");
                return;
            }
            
            
            loadOrderRetSend param2 = new loadOrderRetSend();
            // These values are saved first so that a failed request can undo the switch made
            // below.
            object oldTag = zhengchangpay.Tag;
            var oldImage = zhengchangpay.BackgroundImage;
            bool oldDetailVisible = btnDetail.Visible;
            #region 获取组合支付明细参数

            // Tag is set back to an int, whose ToString gives "1" or "2", so the next click takes
            // the other branch.
            if (zhengchangpay.Tag.ToString() == "1")
            {
                zhengchangpay.Tag = 2;
                param2.fType = "9";
                zhengchangpay.BackgroundImage = Properties.Resources.zhengchang;
                btnDetail.Visible = true;
            }
            else if (zhengchangpay.Tag.ToString() == "2")
            {
                zhengchangpay.Tag = 1;
                param2.fType = "10";
                zhengchangpay.BackgroundImage = Properties.Resources.chuzhi;
                btnDetail.Visible = false;
            }

            param2.fMerAndfShopCode = _order.fShopCode;
            param2.fOrderMoney = _order.fFee.ToString();
            param2.fOrderNum = _order.fOrderNum;
            param2.fCusCode = _order.fCusCode;
            param2.fThirdOrderNum = _order.fThirdOrderNum;
            param2.fDeskNo = _order.fDeskNo;

            param2.fTaskNum = _order.fTaskNum;
            param2.fBusinessModel = _order.fBusinessModel;
            param2.fOrderType = _order.fOrderType;
            param2.isKzShop = _order.isKzShop;
            // This carries any discount chosen earlier in btzhekou_Click.
            param2.fPosDiscount = _order.fPosDiscount;
            param2.fPayType = "2";//支付方式（1、支付宝2、维融3、组合）
            // The unpaid label is converted to hundredths as a decimal, so "12.50" is sent as
            // "1250.00".
            param2.fOrderPayMoney = (Convert.ToDecimal(lbUnPay.Text) * 100).ToString();
            #endregion
            loadOrderRetResult loadOrderpos = _bus.GetlistPosPayInfo(param2);

            if (loadOrderpos.resultCode == "200")
            {
                lbMoney.Text = (Convert.ToDouble(loadOrderpos.basePlatformResponseData.baseMapResponse.fOrderMoneyNew) / 100d).ToString("0.00");
                _order.fOrderMoneyNew = loadOrderpos.basePlatformResponseData.baseMapResponse.fOrderMoneyNew;
                _order.fFeeAll = loadOrderpos.basePlatformResponseData.baseMapResponse.fOrderMoneyNew;
                _order.fFee = loadOrderpos.basePlatformResponseData.baseMapResponse.fOrderMoneyNew;

                // Only the type "9" response refreshes _vipGoodInfos; for type "10" the detail
                // button stays hidden, as set above.
                if (param2.fType == "9")
                {
                    _vipGoodInfos = loadOrderpos.basePlatformResponseData.baseMapResponse.vipGoodInfos;
                    if (_vipGoodInfos != null && _vipGoodInfos.Count > 0)
                    {
                        btnDetail.Visible = true;
                    }
                    else
                    {
                        btnDetail.Visible = false;
                    }
                }

                ComputeMoeny();
            }
            else
            {
                // Restores the tag, image and detail-button visibility to their state before the
                // click.
                zhengchangpay.Tag = oldTag;
                zhengchangpay.BackgroundImage = oldImage;
                btnDetail.Visible = oldDetailVisible;
                MessageBox.Show(loadOrderpos.resultMsg);
            }
        }

        /// <summary>
        /// The components container is released only when disposing is true; base.Dispose runs in
        /// both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
