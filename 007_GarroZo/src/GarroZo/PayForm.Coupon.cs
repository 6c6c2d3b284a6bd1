/*
 * Applies or removes one payment source for the open order on the payment form, and keeps the
 * on-screen payment list and totals in step. A request is built from `_order` and the
 * unpaid-amount label and sent through `_bus.GetlistPosPayInfo`. The code then either adds a
 * `PaySubInfoList` entry to `_fPaySubInfoList`, draws its row and calls `ComputeMoeny`, or
 * replaces the customer and candidate data held in `cr`. `userPayType` chooses the path: "0" looks
 * the code up on the server first, "1" uses an item already in `cr`'s array, and "3" removes an
 * applied entry. Unless a path returns early, the method ends by rebinding the three list boxes
 * from `cr` and choosing a tab. Amounts in requests and entries are integer hundredths of the
 * amounts shown in the labels.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.Xml;//XML文件相关
using GarroZo.Model;
using System.Xml.Linq;//XML文件相关
using GarroZo.Model.Professional;

namespace GarroZo
{
    partial class PayForm
    {
        /// <summary>
        /// 使用优惠券
        /// </summary>
        /// <param name="userPayType">0：表示券带出来，1：手动选择，3：删除券</param>
        private void ReadCoupon(string couponCode, string userPayType, int tabindex, string payFee,string fPayType)
        {
            // One request instance is reused for the whole call. The lookup sends it as built
            // here; the use-coupon (31) and delete-coupon (32) calls later overwrite a few fields
            // and send it again, so every field set here also goes out with those calls.
            var send = new loadOrderRetSend();
            send.queryTypeNum = couponCode;

            send.fMerAndfShopCode = _order.fShopCode;
            // With no `fPayType` from the caller (null or empty), the request falls back to "2".
            if(!string.IsNullOrEmpty(fPayType))
            {
                send.fPayType = fPayType;
            }
            else
            {
                send.fPayType = "2";
            }
            send.fType = "2";//表示页面读取
            // `fOrderMoney` is `_order.fFee` as stored. Unlike `fOrderPayMoney` below, it is not
            // scaled from a label.
            send.fOrderMoney = _order.fFee.ToString();//订单总额
            send.fOrderNum = _order.fOrderNum;//订单号
            send.fCusCode = _order.fCusCode;//会员编号
            send.fThirdOrderNum = _order.fThirdOrderNum;//第三方订单号
            send.fDeskNo = _order.fDeskNo;//桌号
            send.fTaskNum = _order.fTaskNum;//任务单号
            send.fBusinessModel = _order.fBusinessModel;//餐饮、超市
            send.fOrderType = _order.fOrderType;//餐饮订单支付0-订单支付，餐饮订单加菜支付1-加菜支付
            send.isKzShop = _order.isKzShop;
            send.fPosDiscount = _order.fPosDiscount;//折扣
            // Unpaid amount scaled by 100 with decimal arithmetic. For example, `lbUnPay` "12.50"
            // becomes 1250.00 and is sent as "1250.00".
            send.fOrderPayMoney = (Convert.ToDecimal(lbUnPay.Text) * 100).ToString();//待支付金额
            if (userPayType == "0")//方法执行不同代码块(带出)
            {
                // Server lookup of the entered code. This path reads everything it needs from the
                // response and from `cr`; a non-"200" result only shows `resultMsg`, in the outer
                // else.
                var loadOrder = _bus.GetlistPosPayInfo(send);

                if(loadOrder.resultCode=="200")
                {
                    // With `fIsRequery` "1", the single item returned in `pojo` must match an item
                    // already in `cr`'s array, or be anonymous and get added to it. Any other
                    // value takes the else branch, which replaces `cr` with this response.
                    if(loadOrder.basePlatformResponseData.baseMapResponse.fIsRequery=="1")
                    {
                        if(!string.IsNullOrEmpty(loadOrder.basePlatformResponseData.baseMapResponse.fErrorMessage))
                        {
                            MessageBox.Show(loadOrder.basePlatformResponseData.baseMapResponse.fErrorMessage);
                            return;
                        }
                        // From here on, `couponCode` is the server's ticket code rather than the
                        // text that was entered, so every later lookup and the stored `fCardCode`
                        // use the server's form.
                        couponCode = loadOrder.basePlatformResponseData.baseMapResponse.pojo.fTicketCode;
                        var foundCoupon = cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode);

                        // A package (type 4) that is not in the current list is refused unless it
                        // is anonymous; anonymous ones are inserted just below. A coupon (type 2)
                        // not in the list is refused even if anonymous, because the next check
                        // runs before the insertion.
                        if (foundCoupon == null && loadOrder.basePlatformResponseData.baseMapResponse.pojo.payType == "4" && loadOrder.basePlatformResponseData.baseMapResponse.pojo.isAnonymous != "1")
                        {
                            MessageBox.Show("套餐不可用！");
                            return;
                        }

                        if (foundCoupon == null && loadOrder.basePlatformResponseData.baseMapResponse.pojo.payType == "2")
                        {
                            MessageBox.Show("券不可用！");
                            return;
                        }

                        // Only packages get this duplicate check against applied entries. Coupons
                        // are instead hidden once used, through `fuserFlag` set further down.
                        if (_fPaySubInfoList.Find(p => p.fCardCode == couponCode) != null && loadOrder.basePlatformResponseData.baseMapResponse.pojo.payType == "4")
                        {
                            MessageBox.Show("当前套餐已被使用！");
                            return;
                        }
                        //添加匿名
                        if (loadOrder.basePlatformResponseData.baseMapResponse.pojo.isAnonymous == "1")
                        {
                            // An anonymous item is appended at most once, so a repeated scan of
                            // the same code does not add duplicates to the list.
                            if (cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode) == null)
                            {
                               cr.basePlatformResponseData.baseMapResponse.array.Add(loadOrder.basePlatformResponseData.baseMapResponse.pojo);
                            }
                        }
                        // After the anonymous insertion, any code still missing is refused. This
                        // guarantees that the many `Find` calls below, all by the same
                        // `couponCode`, return an item.
                        if (cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode) == null)
                        {
                            MessageBox.Show("不可用！");
                            return;
                        }
                        isPay = true;
                        // The entry starts as a copy of the list item: code, type, face amount,
                        // name and apportionment flag. The type blocks below may overwrite `fFee`
                        // and `fFeeAll`.
                        PaySubInfoList paySubInfoList = new PaySubInfoList();
                        paySubInfoList.fCardCode = cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).fTicketCode;
                        paySubInfoList.fPayType = cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).payType;
                        paySubInfoList.fFee = Convert.ToInt64(cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).fee);
                        paySubInfoList.fTicketName = cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).fTicketName;
                        paySubInfoList.fIsApportionment = cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).fIsApportionment;

                        // Account balance (type 1) charges `payFee`, the amount passed by the
                        // caller, and keeps the rest in `fFeeAll`. For example, a fee of 10000
                        // with payFee 3000 gives `fFeeAll` "7000". Earlier balance entries are
                        // removed first, so at most one stays after the `Add` below.
                        if (cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).payType == "1")
                        {
                            paySubInfoList.fPayName = "账户余额";
                            paySubInfoList.fFee = Convert.ToInt64(payFee);//账户只要多一个fFeeAll用于记录账户当前金额
                            paySubInfoList.fFeeAll = (Convert.ToDecimal(cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).fee) - Convert.ToDecimal(payFee)).ToString();
                            _fPaySubInfoList.RemoveAll(p => p.fPayType == "1");//将之前的储值都移除
                        }

                        if (cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).payType == "2")
                        {
                            // Minimum-spend check against the order amount, not the unpaid amount.
                            // For example, `lbMoney` "49.99" is scaled to about 4999 and rounded
                            // to an int by `Convert.ToInt32`; an `fLowMoney` of 5000 is then
                            // refused and nothing is added.
                            if(cr.basePlatformResponseData.baseMapResponse.array.Find(p=>p.fTicketCode==couponCode).fLowMoney> Convert.ToInt32(Convert.ToDouble(lbMoney.Text) * 100))
                            {
                                MessageBox.Show("支付金额小于该券最低消费金额，请重新选择");
                                return;
                            }
                            paySubInfoList.fPayName = "优惠券";
                            // Caps the coupon at what is still unpaid. For example, `lbUnPay`
                            // "12.50" gives 1250, which is below a face value of 2000, so `fFee`
                            // becomes 1250.
                            if (Convert.ToDecimal(lbUnPay.Text)*100 < Convert.ToDecimal(cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).fee))
                            {
                                paySubInfoList.fFee = Convert.ToInt64((Convert.ToDouble(lbUnPay.Text) * 100)); //当金额小于券面金额时为支付金额
                            }

                            // Sends the use-coupon request (`fOrderType` "31") with the capped
                            // amount. Setting `fOrderType` here replaces the order-type value
                            // copied from `_order` for this send.
                            send.fTicketCode = couponCode;
                            send.fIsMoreTicket = "1";
                            send.fTicketMoney =paySubInfoList.fFee.ToString();
                            send.fOrderPayMoney = (Convert.ToDecimal(lbUnPay.Text) * 100).ToString();//待支付金额
                            send.fTaskNum = _order.fTaskNum;
                            send.fOrderType = "31"; //31使用券、32删除券
                            coupon = _bus.GetlistPosPayInfo(send);

                            if(coupon.resultCode=="200")
                            {
                                // On success, every type-2 item in `cr` is replaced by the type-2
                                // items in the response. The lookups by `couponCode` that follow
                                // only find the coupon if the response still lists it.
                                cr.basePlatformResponseData.baseMapResponse.array.RemoveAll(p => p.payType == "2");//将之前的优惠券都移除
                                foreach (var item in coupon.basePlatformResponseData.baseMapResponse.array)
                                {
                                    if (item.payType == "2")
                                    {
                                        cr.basePlatformResponseData.baseMapResponse.array.Add(item);
                                    }
                                } 
                            }
                            else
                            {
                                // On failure the method returns before the entry is added, so
                                // `_fPaySubInfoList` and the grid stay unchanged.
                                MessageBox.Show(coupon.resultMsg);
                                return; 
                            }                  
                        }

                        if (cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).payType == "3")
                        {
                            // Points (type 3): `fFee` is `payFee`, and `fIntegral` is the points
                            // spent, payFee / 100 × `basecr`'s ratio. For example, payFee 500 at
                            // ratio 10 gives 50, and `fFeeAll` is the item's fee minus 50. Earlier
                            // points entries are removed so only one stays.
                            paySubInfoList.fPayName = "积分";
                            paySubInfoList.fFee = Convert.ToInt64(payFee);//账户只要多一个fFeeAll用于记录账户当前金额
                                paySubInfoList.fIntegral = (Convert.ToDecimal(payFee) / 100 * Convert.ToDecimal(basecr.basePlatformResponseData.baseMapResponse.ratio)).ToString();
                                paySubInfoList.fFeeAll = (Convert.ToDecimal(cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).fee) - Convert.ToDecimal(payFee)/100 * Convert.ToDecimal(basecr.basePlatformResponseData.baseMapResponse.ratio)).ToString();
                            _fPaySubInfoList.RemoveAll(p => p.fPayType == "3");//将之前的积分都移除
                        }

                        if (cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).payType == "4")
                        {
                            // Package (type 4) carries `fMainId`. When the unpaid amount is below
                            // the package value, `fFee` is capped and `fFeeAll` keeps the
                            // remainder. For example, a value of 3000 with 12.50 unpaid gives
                            // `fFee` 1250 and `fFeeAll` 1750; otherwise `fFeeAll` is not set.
                            paySubInfoList.fPayName = "套餐";
                            paySubInfoList.fMainId = cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).fMainId;
                            if (Convert.ToDecimal(lbUnPay.Text)*100 < Convert.ToDecimal(cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).fee))
                            {
                                paySubInfoList.fFee = Convert.ToInt64((Convert.ToDouble(lbUnPay.Text) * 100)); //当金额小于券面金额时为支付金额
                                paySubInfoList.fFeeAll = (Convert.ToDecimal(cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).fee) - Convert.ToDecimal(Convert.ToDouble(lbUnPay.Text) * 100)).ToString();
                            }
                        }

                        // Types 5 to 10 only receive a display name. Their `fFee` stays the item's
                        // fee as copied above.
                        if (cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).payType == "5")
                        {
                            paySubInfoList.fPayName = "线上支付";
                        }

                        if (cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).payType == "6")
                        {
                            paySubInfoList.fPayName = "支付宝";
                        }

                        if (cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).payType == "7") paySubInfoList.fPayName = "银联卡";

                        if (cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).payType == "8") paySubInfoList.fPayName = "现金";

                        if (cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).payType == "9") paySubInfoList.fPayName = "POS支付";

                        if (cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).payType == "10") paySubInfoList.fPayName = "砍价金额";

                        // The compatibility flags are stored on the entry so the checks in the
                        // no-requery path can inspect coupons already applied.
                        paySubInfoList.fIsUseWithAccount = cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).fIsUseWithAccount;
                        paySubInfoList.fIsUseWithPackage = cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).fIsUseWithPackage;
                        // The order matters: the entry is stored, its row drawn, then
                        // `ComputeMoeny` runs, so totals include the new payment.
                        _fPaySubInfoList.Add(paySubInfoList);
                        AddPayInfoRow(paySubInfoList);
                        ComputeMoeny();

                        // Every type except balance (1) and points (3) is marked used with
                        // `fuserFlag` "1", which removes it from `listBoxCard`; it only shows
                        // items whose flag is "0". Balance and points stay selectable so they can
                        // be re-entered with another amount.
                        if (cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).payType != "1" && cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).payType != "3")
                        {
                            cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).fuserFlag = "1";
                        }
                    }
                    else
                    {
                        //会清空已添加的适用优惠券列表
                        cr = new loadOrderRetResult();
                        // The no-requery branch empties all three list boxes before `cr` is
                        // replaced, so they never show the old list against the new data.
                        listBoxCard.DataSource = new List<GarroZo.Model.Coupon>();
                        listBox1.DataSource = new List<GarroZo.Model.Coupon>();
                        listBox2.DataSource = new List<GarroZo.Model.Coupon>();

                        // The grid is rebuilt from the entries with `payFlag` "1", the only ones
                        // kept; all others are removed from `_fPaySubInfoList`.
                        dgvPayInfo.Rows.Clear();
                        _fPaySubInfoList.RemoveAll(p => p.payFlag != "1");//将能够被减去的都移除
                        if(_fPaySubInfoList.Find(p => p.payFlag == "1")!=null)
                        {
                            foreach(var paySubinfolist in _fPaySubInfoList)
                            {
                                AddPayInfoRow(paySubinfolist);
                                ComputeMoeny();
                            }
                        }
                        // This recomputes totals even when no entry was kept and the loop above
                        // did not run.
                        ComputeMoeny();
                        // The response becomes `cr`, so its array is now the candidate list used
                        // by the list boxes and by later calls with `userPayType` "1".
                        cr = loadOrder;
                        // Customer and order fields are updated only when the response carries a
                        // `pojo`. `flag` "1" stops at the minimum-spend message before any label
                        // changes.
                        if(cr.basePlatformResponseData.baseMapResponse.pojo!=null)
                        {
                            if (cr.basePlatformResponseData.baseMapResponse.flag == "1")
                            {
                                MessageBox.Show("支付金额小于该券最低消费金额，请重新选择");
                                return;
                            }
                            // With `flag` "false`, a code already applied is refused, and then
                            // `type` "2" or "4" gives a not-usable message. Any other `type` falls
                            // through to the customer update.
                            if (cr.basePlatformResponseData.baseMapResponse.flag == "false" )
                            {
                                
                                  if(_fPaySubInfoList.Find(p => p.fCardCode == cr.basePlatformResponseData.baseMapResponse.pojo.fTicketCode)!=null)
                                    {
                                        MessageBox.Show("当前券或套餐已经使用过");
                                        return;
                                    }
                                if(cr.basePlatformResponseData.baseMapResponse.type=="2")
                                {
                                    MessageBox.Show("当前券不可用");
                                    return;
                                }
                                if (cr.basePlatformResponseData.baseMapResponse.type == "4")
                                {
                                    MessageBox.Show("当前套餐不可用");
                                    return;
                                }
                            }
                            // When the form already shows a customer code that differs from the
                            // one returned, the non-`payFlag` "1" entries are dropped and the grid
                            // redrawn a second time. An empty `lbcusNo` skips this.
                            if (!string.IsNullOrEmpty(lbcusNo.Text)&&lbcusNo.Text!= cr.basePlatformResponseData.baseMapResponse.pojo.fCusCode)
                            {
                                dgvPayInfo.Rows.Clear();
                                _fPaySubInfoList.RemoveAll(p => p.payFlag != "1");//将能够被减去的都移除
                                if (_fPaySubInfoList.Find(p => p.payFlag == "1") != null)
                                {
                                    foreach (var paySubinfolist in _fPaySubInfoList)
                                    {
                                        AddPayInfoRow(paySubinfolist);
                                        ComputeMoeny();
                                    }
                                }
                                 }
                                    isPay = true;

                            // `fOrderMoneyNew` is in hundredths. For example, 12345 is shown as
                            // "123.45" in `lbMoney`, and customer labels and `_order` customer
                            // fields follow from `pojo`.
                            lbMoney.Text = (Convert.ToDouble(cr.basePlatformResponseData.baseMapResponse.fOrderMoneyNew) / 100).ToString("0.00");
                            lbcusNo.Text = cr.basePlatformResponseData.baseMapResponse.pojo.fCusCode;
                            lbCusNa.Text = cr.basePlatformResponseData.baseMapResponse.pojo.fCusName;
                            lbPhone.Text = cr.basePlatformResponseData.baseMapResponse.pojo.fCusPhone;
                            lblevel.Text = cr.basePlatformResponseData.baseMapResponse.pojo.fGradeName;
                            _order.fCusCode = cr.basePlatformResponseData.baseMapResponse.pojo.fCusCode;

                            // `btnDetail` is visible only when the response lists at least one VIP
                            // goods item; null or an empty list hides it.
                            _vipGoodInfos = cr.basePlatformResponseData.baseMapResponse.vipGoodInfos;
                            if (_vipGoodInfos != null && _vipGoodInfos.Count > 0)
                            {
                                btnDetail.Visible = true;
                            }
                            else
                            {
                                btnDetail.Visible = false;
                            }

                            _order.fCusName = cr.basePlatformResponseData.baseMapResponse.pojo.fCusName;
                            _order.fCusPhone = cr.basePlatformResponseData.baseMapResponse.pojo.fCusPhone;

                            //_fOrderMoney的变化
                            _order.fOrderMoneyNew = cr.basePlatformResponseData.baseMapResponse.fOrderMoneyNew;
                            // `fFee` is also set to the new order money, so the next request's
                            // `fOrderMoney` uses the recalculated amount.
                            _order.fFeeAll = cr.basePlatformResponseData.baseMapResponse.fOrderMoneyNew;
                            _order.fFee = cr.basePlatformResponseData.baseMapResponse.fOrderMoneyNew;
                            ComputeMoeny();
                            }
                        // With `flag` "true", the first balance item gets ticket code "1" and the
                        // first points item "3". Those fixed codes are what `listBox1` and
                        // `listBox2` return as their value and what later lookups by `couponCode`
                        // match.
                        if (cr.basePlatformResponseData.baseMapResponse.flag == "true")
                        {
                            _order.fShopName = cr.basePlatformResponseData.baseMapResponse.fShopName;
                        
                            if (cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.payType == "1") != null)
                            {
                                cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.payType == "1").fTicketCode = "1".ToString();
                            }
                            if (cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.payType == "3") != null)
                            {
                                cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.payType == "3").fTicketCode = "3".ToString();
                            }
                            // The returned item is applied only when its fee is positive. The
                            // checks below refuse, in order: a code already applied; an
                            // account-incompatible item while a balance entry exists; a
                            // package-incompatible item while a package entry exists; a package
                            // while any applied coupon has `fIsUseWithPackage` "0".
                            if (cr.basePlatformResponseData.baseMapResponse.pojo != null && Convert.ToDecimal(cr.basePlatformResponseData.baseMapResponse.pojo.fee) > 0)
                            {
                                if (_fPaySubInfoList.Find(p => p.fCardCode == cr.basePlatformResponseData.baseMapResponse.pojo.fTicketCode) != null)
                                {
                                    MessageBox.Show("当前券或套餐已经使用过");
                                    return;
                                }
                                if (_fPaySubInfoList.Find(p => p.fPayType == "1") != null && cr.basePlatformResponseData.baseMapResponse.pojo.fIsUseWithAccount == "0")
                                {
                                    MessageBox.Show("当前券不可与储值一起使用");
                                    return;
                                }
                                if (_fPaySubInfoList.Find(p => p.fPayType == "4") != null && cr.basePlatformResponseData.baseMapResponse.pojo.fIsUseWithPackage == "0")
                                {
                                    MessageBox.Show("当前券不可与业务套餐一起使用");
                                    return;
                                }
                                if (_fPaySubInfoList.Find(p => p.fPayType == "2" && p.fIsUseWithPackage=="0") != null && cr.basePlatformResponseData.baseMapResponse.pojo.payType=="4")
                                {
                                    MessageBox.Show("已使用券包含不可与业务套餐一起使用的券");
                                    return;
                                }
                                // When nothing is left to pay, only a prompt is shown and no entry
                                // is added.
                                if (Convert.ToDecimal(lbUnPay.Text) <= 0)
                                {
                                    MessageBox.Show("支付已完成，请点击确认支付按钮！");
                                }
                                else
                                {
                                    // A package's code is also shown in `lbui`.
                                    if(cr.basePlatformResponseData.baseMapResponse.type=="4")
                                    {
                                        lbui.Text = cr.basePlatformResponseData.baseMapResponse.pojo.fTicketCode;
                                    }
                                    PaySubInfoList paySubInfoList = new PaySubInfoList();
                                    paySubInfoList.fCardCode = cr.basePlatformResponseData.baseMapResponse.pojo.fTicketCode;
                                    paySubInfoList.fPayType = cr.basePlatformResponseData.baseMapResponse.pojo.payType;
                                    paySubInfoList.fFee = Convert.ToInt64(cr.basePlatformResponseData.baseMapResponse.pojo.fee);
                                    paySubInfoList.fTicketName = cr.basePlatformResponseData.baseMapResponse.pojo.fTicketName;
                                    paySubInfoList.fIsUseWithAccount = cr.basePlatformResponseData.baseMapResponse.pojo.fIsUseWithAccount;
                                    paySubInfoList.fIsUseWithPackage = cr.basePlatformResponseData.baseMapResponse.pojo.fIsUseWithPackage;
                                    paySubInfoList.fIsApportionment = cr.basePlatformResponseData.baseMapResponse.pojo.fIsApportionment;

                                    if (cr.basePlatformResponseData.baseMapResponse.pojo.payType == "1") paySubInfoList.fPayName = "账户余额";
                                    if (cr.basePlatformResponseData.baseMapResponse.pojo.payType == "2")
                                    {
                                        // This uses the same minimum-spend check and unpaid-amount
                                        // cap as the coupon branch above, but no use-coupon
                                        // request is sent here. Earlier coupon entries are removed
                                        // from `_fPaySubInfoList`, so the new one becomes the only
                                        // coupon entry.
                                        if(cr.basePlatformResponseData.baseMapResponse.pojo.fLowMoney>Convert.ToInt32(Convert.ToDouble(lbMoney.Text)*100))
                                        {
                                            MessageBox.Show("支付金额小于该券最低消费金额，请重新选择");
                                            return;
                                        }
                                        paySubInfoList.fPayName = "优惠券";
                                        if ((Convert.ToDecimal(lbUnPay.Text)*100) < Convert.ToDecimal(cr.basePlatformResponseData.baseMapResponse.pojo.fee))
                                        {
                                            paySubInfoList.fFee = Convert.ToInt64((Convert.ToDouble(lbUnPay.Text) * 100)); //当金额小于券面金额时为支付金额
                                        }

                                        _fPaySubInfoList.RemoveAll(p => p.fPayType == "2");//移除优惠券
                                    }
                                    if (cr.basePlatformResponseData.baseMapResponse.pojo.payType == "3") paySubInfoList.fPayName = "积分";
                                    if (cr.basePlatformResponseData.baseMapResponse.pojo.payType == "4")
                                    {
                                        paySubInfoList.fPayName = "套餐";
                                        paySubInfoList.fMainId= cr.basePlatformResponseData.baseMapResponse.pojo.fMainId;

                                        // The package cap matches the one above: a value of 3000
                                        // with 12.50 unpaid gives `fFee` 1250 and `fFeeAll`
                                        // "1750".
                                        if ((Convert.ToDecimal(lbUnPay.Text) * 100) < Convert.ToDecimal(cr.basePlatformResponseData.baseMapResponse.pojo.fee))
                                        {
                                            paySubInfoList.fFee = Convert.ToInt64((Convert.ToDouble(lbUnPay.Text) * 100)); //当金额小于券面金额时为支付金额
                                            paySubInfoList.fFeeAll = (Convert.ToDecimal(cr.basePlatformResponseData.baseMapResponse.pojo.fee) - Convert.ToDecimal(Convert.ToDouble(lbUnPay.Text) * 100)).ToString();
                                        }
                                    }
                                    if (cr.basePlatformResponseData.baseMapResponse.pojo.payType == "5")
                                    {
                                        paySubInfoList.fPayName = "线上支付";
                                    }
                                    if (cr.basePlatformResponseData.baseMapResponse.pojo.payType == "6")
                                    {
                                        paySubInfoList.fPayName = "支付宝";
                                    }
                                    if (cr.basePlatformResponseData.baseMapResponse.pojo.payType == "7") paySubInfoList.fPayName = "银联卡";
                                    if (cr.basePlatformResponseData.baseMapResponse.pojo.payType == "8") paySubInfoList.fPayName = "现金";
                                    if (cr.basePlatformResponseData.baseMapResponse.pojo.payType == "9") paySubInfoList.fPayName = "POS支付";
                                    if (cr.basePlatformResponseData.baseMapResponse.pojo.payType == "10") paySubInfoList.fPayName = "砍价金额";

                                    // Unlike the requery path, no `fuserFlag` is set here.
                                    // `listBoxCard` is rebound below from the freshly replaced
                                    // `cr`.
                                    _fPaySubInfoList.Add(paySubInfoList);
                                    AddPayInfoRow(paySubInfoList);
                                    ComputeMoeny();
                                }
                            }
                        }

                    }


                }
                else
                {
                    // A lookup failure shows the server message and skips the list-box rebinding
                    // and tab selection.
                    MessageBox.Show(loadOrder.resultMsg);
                    return;
                }
            }
            else if (userPayType == "1")//方法执行不同代码块(手动选择)
            {
                // Manual selection builds the entry straight from `cr`'s array, with no server
                // lookup and no existence, duplicate or compatibility checks. `couponCode` must
                // therefore already be an item in that array.
                PaySubInfoList paySubInfoList = new PaySubInfoList();
                paySubInfoList.fCardCode = cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).fTicketCode;
                paySubInfoList.fPayType = cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).payType;
                paySubInfoList.fFee = Convert.ToInt64(cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).fee);
                paySubInfoList.fTicketName = cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).fTicketName;
                paySubInfoList.fIsApportionment = cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).fIsApportionment;
                if (cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).payType == "1")
                {
                    paySubInfoList.fPayName = "账户余额";
                    paySubInfoList.fFee = Convert.ToInt64(payFee);//账户只要多一个fFeeAll用于记录账户当前金额
                    paySubInfoList.fFeeAll = (Convert.ToDecimal(cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).fee) - Convert.ToDecimal(payFee)).ToString();
                    _fPaySubInfoList.RemoveAll(p => p.fPayType == "1");//将之前的储值都移除
                }

                if (cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).payType == "2")
                {
                    // The same minimum-spend rule as in the lookup path applies: `fLowMoney` is
                    // compared with `lbMoney` × 100, rounded to an int.
                    if (cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).fLowMoney > Convert.ToInt32(Convert.ToDouble(lbMoney.Text) * 100))
                    {
                        MessageBox.Show("支付金额小于该券最低消费金额，请重新选择");
                        return;
                    }

                    paySubInfoList.fPayName = "优惠券";
                    if ((Convert.ToDecimal(lbUnPay.Text) * 100) < Convert.ToDecimal(cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).fee))
                    {
                        paySubInfoList.fFee = Convert.ToInt64((Convert.ToDouble(lbUnPay.Text) * 100)); //当金额小于券面金额时为支付金额
                    }

                    // This is the same use-coupon call (31) as in the lookup path. On success the
                    // coupon list in `cr` is replaced with the server's type-2 items.
                    send.fTicketCode = couponCode;
                    send.fIsMoreTicket = "1";
                    send.fTicketMoney = paySubInfoList.fFee.ToString();
                    send.fOrderPayMoney = (Convert.ToDecimal(lbUnPay.Text) * 100).ToString();//待支付金额
                    send.fTaskNum = _order.fTaskNum;
                    send.fOrderType = "31"; //31使用券、32删除券
                    coupon = _bus.GetlistPosPayInfo(send);

                    if (coupon.resultCode == "200")
                    {
                        cr.basePlatformResponseData.baseMapResponse.array.RemoveAll(p => p.payType == "2");//将之前的优惠券都移除
                        foreach (var item in coupon.basePlatformResponseData.baseMapResponse.array)
                        {
                            if (item.payType == "2")
                            {
                                cr.basePlatformResponseData.baseMapResponse.array.Add(item);
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show(coupon.resultMsg);
                        return;
                    }
                }

                // Points are computed as in the lookup path. For example, payFee 500 at ratio 10
                // spends 50 points, and `fFeeAll` is the item's fee minus 50.
                if (cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).payType == "3")
                {
                    paySubInfoList.fPayName = "积分";
                    paySubInfoList.fFee = Convert.ToInt64(payFee);//账户只要多一个fFeeAll用于记录账户当前金额

                        paySubInfoList.fIntegral = (Convert.ToDecimal(payFee) / 100 * Convert.ToDecimal(basecr.basePlatformResponseData.baseMapResponse.ratio)).ToString();
                        paySubInfoList.fFeeAll = (Convert.ToDecimal(cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).fee) - Convert.ToDecimal(payFee) / 100* Convert.ToDecimal(basecr.basePlatformResponseData.baseMapResponse.ratio)).ToString();
                    _fPaySubInfoList.RemoveAll(p => p.fPayType == "3");//将之前的积分都移除
                }

                // As in the lookup path, `fFeeAll` is set only when the package value exceeds the
                // unpaid amount.
                if (cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).payType == "4")
                {
                    paySubInfoList.fPayName = "套餐";
                    paySubInfoList.fMainId = cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).fMainId;
                    if ((Convert.ToDecimal(lbUnPay.Text) * 100) < Convert.ToDecimal(cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).fee))
                    {
                        paySubInfoList.fFee = Convert.ToInt64((Convert.ToDouble(lbUnPay.Text) * 100)); //当金额小于券面金额时为支付金额
                        paySubInfoList.fFeeAll = (Convert.ToDecimal(cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).fee) - Convert.ToDecimal(Convert.ToDouble(lbUnPay.Text) * 100)).ToString();
                    }

                }

                if (cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).payType == "5")
                {
                    paySubInfoList.fPayName = "线上支付";
                }

                if (cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).payType == "6")
                {
                    paySubInfoList.fPayName = "支付宝";
                }

                if (cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).payType == "7") paySubInfoList.fPayName = "银联卡";

                if (cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).payType == "8") paySubInfoList.fPayName = "现金";

                if (cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).payType == "9") paySubInfoList.fPayName = "POS支付";

                if (cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).payType == "10") paySubInfoList.fPayName = "砍价金额";

                paySubInfoList.fIsUseWithAccount = cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).fIsUseWithAccount;
                paySubInfoList.fIsUseWithPackage = cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).fIsUseWithPackage;
                _fPaySubInfoList.Add(paySubInfoList);
                AddPayInfoRow(paySubInfoList);
                ComputeMoeny();
                // Used coupons and packages are flagged so `listBoxCard` hides them; balance and
                // points are left selectable.
                if (cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).payType != "1" && cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).payType != "3")
                {
                    cr.basePlatformResponseData.baseMapResponse.array.Find(p => p.fTicketCode == couponCode).fuserFlag = "1";
                }
            }
            else if (userPayType == "3")//方法执行不同代码块(删除券)
            {
                // Deleting requires an applied entry with this code. Only coupons (type 2) need
                // the server's delete call (32); other types go straight to `ddeleteRow`.
                if (_fPaySubInfoList.Find(p => p.fCardCode == couponCode).fPayType == "2")
                {
                    send.fTicketCode = couponCode;
                    send.fIsMoreTicket = "1";
                    // The delete request reports the amount this coupon was actually applied with,
                    // which may be the capped value rather than its face value.
                    send.fTicketMoney = _fPaySubInfoList.Find(p => p.fCardCode == couponCode).fFee.ToString();
                    send.fOrderPayMoney = (Convert.ToDecimal(lbUnPay.Text) * 100).ToString();//待支付金额
                    send.fTaskNum = _order.fTaskNum;
                    send.fOrderType = "32"; //31使用券、32删除券
                    coupon = _bus.GetlistPosPayInfo(send);

                    if(coupon.resultCode=="200")
                    {
                        // After the delete call, only the type-2 items the server marks unused
                        // (`fuserFlag` "0") come back into `cr`, so the removed coupon is
                        // selectable again if the server lists it.
                        cr.basePlatformResponseData.baseMapResponse.array.RemoveAll(p => p.payType == "2");//将之前的优惠券都移除
                        foreach(var item in coupon.basePlatformResponseData.baseMapResponse.array)
                        {
                            if (item.payType == "2"&&item.fuserFlag=="0")
                            {
                                cr.basePlatformResponseData.baseMapResponse.array.Add(item);
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show(coupon.resultMsg);
                        return;
                    }
                }
                // Runs for every deleted type, after any server step. A failed delete call returns
                // before reaching it.
                ddeleteRow();
            }
            // The lists are rebuilt from `cr`: balance items in `listBox1`, points in `listBox2`,
            // and unused coupons and packages in `listBoxCard`. Each shows `DisplayName` and
            // returns `fTicketCode` as its value.
            listBox1.DataSource = cr.basePlatformResponseData.baseMapResponse.array.FindAll(p => p.payType == "1");
            listBox1.DisplayMember = "DisplayName";
            listBox1.ValueMember = "fTicketCode";

            listBox2.DataSource = cr.basePlatformResponseData.baseMapResponse.array.FindAll(p => p.payType == "3");
            listBox2.DisplayMember = "DisplayName";
            listBox2.ValueMember = "fTicketCode";

            listBoxCard.DataSource = cr.basePlatformResponseData.baseMapResponse.array.FindAll(p => (p.payType == "2" || p.payType == "4")&&p.fuserFlag=="0");
            listBoxCard.DisplayMember = "DisplayName";
            listBoxCard.ValueMember = "fTicketCode";





            // A positive `tabindex` from the caller wins. Otherwise the first non-empty group
            // decides: balance gives tab 1 only when `storeFirst` is 1, coupons or packages give
            // tab 3, points give tab 2, and nothing gives tab 0.
            if (tabindex > 0)
            {
                tabControl1.SelectedIndex = tabindex;
                }
                else
                {
                  // When balance items exist but `storeFirst` is not 1, the tab is left as it was
                  // and the coupon and points checks are skipped.
                  if (cr.basePlatformResponseData.baseMapResponse.array.FindAll(p => p.payType == "1").Count > 0)
                {
                  if (basecr.basePlatformResponseData.baseMapResponse.storeFirst == 1) tabControl1.SelectedIndex = 1;
               }
                    else if (cr.basePlatformResponseData.baseMapResponse.array.FindAll(p => p.payType == "2").Count > 0 || cr.basePlatformResponseData.baseMapResponse.array.FindAll(p => p.payType == "4").Count > 0)
                      {
                         tabControl1.SelectedIndex = 3;
                       }
                         else if
                              (cr.basePlatformResponseData.baseMapResponse.array.FindAll(p => p.payType == "3").Count > 0)
                         {
                                tabControl1.SelectedIndex = 2;
                         }
                          else
                         {
                                tabControl1.SelectedIndex = 0;
                         }
                    }

        }
        
    }
}
