using System.Collections.Generic;
using System.Windows.Forms;
using GarroZo.Model;

namespace GarroZo.KzPay
{
    /// <summary>
    /// Stored value: how much of the member's balance to spend, at most the balance and what is
    /// still due. payFee is the amount in cents, "0" when the cashier cancels.
    /// </summary>
    public class AccountPay : TenderForm
    {
        public string payFee = "0";
        private readonly decimal balance;

        public AccountPay(List<PaySubInfoList> list, string unpaidYuan, string balanceFee)
            : base("储值支付", unpaidYuan, "使用金额")
        {
            decimal cents;
            decimal.TryParse(balanceFee, out cents);
            balance = cents / 100;
            lbHint.Text = "账户余额：" + balance.ToString("0.00");
            tbAmount.Text = (balance < unpaid ? balance : unpaid).ToString("0.00");
        }

        protected override void Confirm()
        {
            decimal yuan;
            if (!ReadAmount(out yuan))
                return;
            if (yuan > balance)
            {
                MessageBox.Show("使用金额不能大于账户余额");
                return;
            }
            if (!WithinDue(yuan))
                return;
            payFee = Cents(yuan).ToString();
            Close();
        }
    }
}
