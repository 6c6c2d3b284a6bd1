using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using GarroZo.Command.Util;
using GarroZo.Model;

namespace GarroZo.KzPay
{
    /// <summary>
    /// Bank card: the bank terminal (BankPay.CARDPAY) is asked to take what is still due; on its
    /// approval the order is settled with the card as a union-pay tender (type "7").
    /// Request "00|amount in cents|order number"; reply "response code|card number|message",
    /// "00" approved.
    /// </summary>
    public class BanckPay : SettleForm
    {
        public BanckPay(Order order, List<PaySubInfoList> list, string unpaidYuan)
            : base("银行卡支付", order, list, unpaidYuan, "刷卡金额")
        {
            tbAmount.Text = unpaid.ToString("0.00");
            tbAmount.ReadOnly = true;
            lbHint.Text = "请在银行卡终端上刷卡";
        }

        protected override void Confirm()
        {
            long fee = Cents(unpaid);
            StringBuilder reply = new StringBuilder(1024);
            try
            {
                BankPay.CARDPAY("00|" + fee + "|" + order.fOrderNum, reply);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                MessageBox.Show("银行卡终端不可用");
                return;
            }
            string[] parts = reply.ToString().Split('|');
            if (parts[0] != "00")
            {
                MessageBox.Show(parts.Length > 2 ? parts[2] : "刷卡失败");
                return;
            }
            Settle(new PaySubInfoList { fCardCode = parts.Length > 1 ? parts[1] : "7", fPayType = "7", fPayName = "银联卡", fFee = fee, fIsOtherPay = true });
        }
    }
}
