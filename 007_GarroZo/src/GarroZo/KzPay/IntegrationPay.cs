using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GarroZo.Model;

namespace GarroZo.KzPay
{
    /// <summary>
    /// Points: how many yuan to pay with the member's points, ratio points a yuan; at most what
    /// the points are worth and what is still due. payFee is the amount in cents, "0" when the
    /// cashier cancels.
    /// </summary>
    public class IntegrationPay : TenderForm
    {
        public string payFee = "0";
        private readonly decimal worth;

        public IntegrationPay(List<PaySubInfoList> list, string unpaidYuan, string points, string ratio)
            : base("积分支付", unpaidYuan, "抵扣金额")
        {
            decimal p, r;
            decimal.TryParse(points, out p);
            decimal.TryParse(ratio, out r);
            worth = r > 0 ? Math.Floor(p / r * 100) / 100 : 0;
            lbHint.Text = "可用积分：" + p.ToString("0") + "（" + r.ToString("0.##") + "积分抵1元，可抵" + worth.ToString("0.00") + "元）";
            tbAmount.Text = (worth < unpaid ? worth : unpaid).ToString("0.00");
        }

        protected override void Confirm()
        {
            decimal yuan;
            if (!ReadAmount(out yuan))
                return;
            if (yuan > worth)
            {
                MessageBox.Show("积分不足");
                return;
            }
            if (!WithinDue(yuan))
                return;
            payFee = Cents(yuan).ToString();
            Close();
        }
    }
}
