/*
 * Lets the cashier release coupons already applied to an order. On load the platform is asked for
 * the member's means of payment, and only the coupons flagged in use are listed with check boxes.
 * On 释放 each ticked coupon is sent back in its own request, one at a time. Ret takes each reply's
 * codes and gains one tender per coupon released, so a caller can see which ones went through even
 * if a later one failed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GarroZo.Command;
using GarroZo.Model;
using GarroZo.Model.Professional;

namespace GarroZo.MelnoRo
{
    /// <summary>
    /// Coupon release: lists the member's coupons that are in use (listPosPayInfo fType "2") and
    /// releases the ticked ones (fOrderType "32"). Ret lists the released coupons.
    /// </summary>
    public class CouponPay : Form
    {
        private readonly Order order;
        private readonly Business _bus = new Business();
        private readonly CheckedListBox clbCoupon = new CheckedListBox();
        /// <summary>
        /// Holds the codes of the latest platform reply, whether it was the list query or a
        /// release.
        /// </summary>
        public PayResultInfo Ret = new PayResultInfo();

        public CouponPay(Order order)
        {
            this.order = order;
            Text = "取消优惠券";
            ClientSize = new Size(420, 360);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            Label lbMember = new Label { Bounds = new Rectangle(20, 10, 380, 25), Text = "会员：" + order.fCusName + " " + order.fCusPhone };
            clbCoupon.SetBounds(20, 40, 380, 250);
            clbCoupon.Name = "clbCoupon";
            clbCoupon.DisplayMember = "DisplayName";
            clbCoupon.CheckOnClick = true;
            Button btnOk = new Button { Bounds = new Rectangle(190, 300, 100, 40), Text = "释放", Name = "btnOk" };
            Button btnCancel = new Button { Bounds = new Rectangle(300, 300, 100, 40), Text = "取消", Name = "btnCancel" };
            btnOk.Click += (s, e) => Release();
            btnCancel.Click += (s, e) => Close();
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { lbMember, clbCoupon, btnOk, btnCancel });
            Load += (s, e) => LoadCoupons();
        }

        /// <summary>
        /// Each call builds a fresh request, so the release fields set in Release never carry over
        /// into the list query or the next coupon's request.
        /// </summary>
        private loadOrderRetSend Send()
        {
            return new loadOrderRetSend { fMerAndfShopCode = order.fShopCode, fType = "2", fPayType = "2", fCusCode = order.fCusCode, fOrderNum = order.fOrderNum };
        }

        private void LoadCoupons()
        {
            loadOrderRetResult r = _bus.GetlistPosPayInfo(Send());
            Ret.resultCode = r.resultCode;
            Ret.resultMsg = r.resultMsg;
            Ret.logicCode = r.logicCode;
            // A failed query closes the window before any coupon is shown, with no tender added to
            // Ret.
            if (r.resultCode != "200")
            {
                MessageBox.Show(r.resultMsg);
                Close();
                return;
            }
            foreach (Coupon c in r.basePlatformResponseData.baseMapResponse.array)
            {
                // Stored value, points and package entries in the same reply are skipped, as are
                // coupons not flagged in use.
                if (c.payType == "2" && c.fuserFlag == "1")
                    clbCoupon.Items.Add(c);
            }
        }

        private void Release()
        {
            if (clbCoupon.CheckedItems.Count == 0)
            {
                MessageBox.Show("请选择要释放的优惠券");
                return;
            }
            // The ticked items are copied first because the loop below removes released coupons
            // from the list box, which changes CheckedItems.
            List<Coupon> chosen = new List<Coupon>();
            foreach (Coupon c in clbCoupon.CheckedItems)
                chosen.Add(c);
            foreach (Coupon c in chosen)
            {
                loadOrderRetSend send = Send();
                send.fOrderType = "32";
                send.fTicketCode = c.fTicketCode;
                send.fIsMoreTicket = "1";
                send.fTicketMoney = c.fee;
                loadOrderRetResult r = _bus.GetlistPosPayInfo(send);
                Ret.resultCode = r.resultCode;
                Ret.resultMsg = r.resultMsg;
                Ret.logicCode = r.logicCode;
                // Stopping at the first failure leaves the earlier coupons released, recorded in
                // Ret and removed from the list. The window stays open with the failed coupon and
                // the rest still ticked.
                if (r.resultCode != "200")
                {
                    MessageBox.Show(r.resultMsg);
                    return;
                }
                // The fee string from the platform is stored as whole cents in the tender.
                Ret.fPaySubInfoList.Add(new PaySubInfoList { fCardCode = c.fTicketCode, fPayType = c.payType, fPayName = c.fTicketName, fFee = Convert.ToInt64(c.fee) });
                clbCoupon.Items.Remove(c);
            }
            // Reached only when every ticked coupon was released.
            Close();
        }
    }
}
