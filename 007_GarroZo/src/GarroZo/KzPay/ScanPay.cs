using System.Collections.Generic;
using System.Windows.Forms;
using GarroZo.Model;

namespace GarroZo.KzPay
{
    /// <summary>
    /// The customer's payment code, scanned: a WeChat code (18 digits from 10 to 15) or an Alipay
    /// code (16 to 24 digits from 25 to 30) pays what is still due as an online tender (type "5").
    /// </summary>
    public class ScanPay : SettleForm
    {
        public ScanPay(Order order, List<PaySubInfoList> list, string unpaidYuan)
            : base("扫码支付", order, list, unpaidYuan, "付款码")
        {
            lbHint.Text = "请扫描顾客的付款码";
        }

        /// <summary>"微信", "支付宝", or null for a code of neither kind.</summary>
        public static string WalletOf(string code)
        {
            if (string.IsNullOrEmpty(code) || !System.Text.RegularExpressions.Regex.IsMatch(code, "^[0-9]+$"))
                return null;
            int head = int.Parse(code.Substring(0, 2));
            if (head >= 10 && head <= 15 && code.Length == 18)
                return "微信";
            if (head >= 25 && head <= 30 && code.Length >= 16 && code.Length <= 24)
                return "支付宝";
            return null;
        }

        protected override void Confirm()
        {
            string code = tbAmount.Text.Trim();
            string wallet = WalletOf(code);
            if (wallet == null)
            {
                MessageBox.Show("无效的付款码");
                return;
            }
            Settle(new PaySubInfoList { fCardCode = code, fPayType = "5", fPayName = wallet, fFee = Cents(unpaid), fIsOtherPay = true });
        }
    }
}
