using System.Collections.Generic;
using System.Windows.Forms;
using GarroZo.Model;

namespace GarroZo.KzPay
{
    /// <summary>
    /// Cash: the amount received must cover what is still to pay; the difference is the change
    /// (Ret.zhaoling, in cents like the tenders) and the order is settled.
    /// </summary>
    public class OtherPay : SettleForm
    {
        public OtherPay(Order order, List<PaySubInfoList> list, string unpaidYuan)
            : base("现金支付", order, list, unpaidYuan, "实收金额")
        {
            tbAmount.Text = unpaid.ToString("0.00");
            lbHint.Text = "找零：0.00";
            tbAmount.TextChanged += (s, e) =>
            {
                decimal got;
                lbHint.Text = "找零：" + (decimal.TryParse(tbAmount.Text, out got) && got > unpaid ? got - unpaid : 0).ToString("0.00");
            };
        }

        protected override void Confirm()
        {
            decimal received;
            if (!ReadAmount(out received))
                return;
            if (received < unpaid)
            {
                MessageBox.Show("实收金额不能小于待付金额");
                return;
            }
            PaySubInfoList cash = new PaySubInfoList { fCardCode = "8", fPayType = "8", fPayName = "现金", fFee = Cents(unpaid), fIsOtherPay = true };
            if (Settle(cash))
                Ret.zhaoling = Cents(received - unpaid).ToString();
        }
    }
}
