/*
 * Collects a whole-order discount from the cashier and returns it as text without applying it. The
 * amount shown as discountable is the platform's fOrderMoneyNew when positive, otherwise the
 * order's fFee, both in cents. OK closes the window only after the input passes the check below.
 */
using System.Drawing;
using System.Windows.Forms;
using GarroZo.Model;
using GarroZo.Model.Professional;

namespace GarroZo.MelnoRo
{
    /// <summary>
    /// Manual whole-order discount: the cashier enters a discount in 折 (9 = 90% of the price, from
    /// 0.1 to 9.9). fPosDiscount is what was entered, empty when cancelled.
    /// </summary>
    public class zhekouPay : Form
    {
        public string fPosDiscount = string.Empty;
        private readonly TextBox tbDiscount = new TextBox();

        public zhekouPay(Order order, loadOrderRetResult loadOrder)
        {
            Text = "整单折扣";
            ClientSize = new Size(360, 190);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            // For example, fOrderMoneyNew 0 and fFee 12800 show 128.00, while any positive
            // fOrderMoneyNew is used instead of fFee.
            long money = loadOrder.basePlatformResponseData.baseMapResponse.fOrderMoneyNew > 0 ? loadOrder.basePlatformResponseData.baseMapResponse.fOrderMoneyNew : order.fFee;
            Label lbMoney = new Label { Bounds = new Rectangle(20, 15, 320, 25), Text = "可折扣金额：" + (money / 100m).ToString("0.00") };
            Label lbInput = new Label { Bounds = new Rectangle(20, 55, 90, 25), Text = "折扣(折)" };
            tbDiscount.SetBounds(115, 53, 220, 25);
            tbDiscount.Name = "tbDiscount";
            Button btnOk = new Button { Bounds = new Rectangle(130, 130, 100, 40), Text = "确定", Name = "btnOk" };
            Button btnCancel = new Button { Bounds = new Rectangle(240, 130, 100, 40), Text = "取消", Name = "btnCancel" };
            btnOk.Click += (s, e) => Confirm();
            btnCancel.Click += (s, e) => Close();
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { lbMoney, lbInput, tbDiscount, btnOk, btnCancel });
        }

        private void Confirm()
        {
            decimal d;
            // Rejects 0, 10 and anything outside them. It also rejects values such as 8.55 that
            // change when rounded to one place. 8.50 passes because decimals compare by value.
            if (!decimal.TryParse(tbDiscount.Text.Trim(), out d) || d <= 0 || d >= 10 || decimal.Round(d, 1) != d)
            {
                MessageBox.Show("请输入0.1到9.9之间的折扣");
                return;
            }
            // The format drops a trailing zero, so 8.50 becomes "8.5" and 9.0 becomes "9".
            fPosDiscount = d.ToString("0.#");
            Close();
        }
    }
}
