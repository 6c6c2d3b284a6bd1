/*
 * Asks for a member's phone or card number, prefilled from the PayLogin model passed in, and looks
 * it up when 登录 is pressed. The trimmed number is written back into that same model before the
 * call, so the caller's object carries what was looked up. The window closes only on a "200"
 * reply; otherwise it shows the message and stays open for another try.
 */
using System.Drawing;
using System.Windows.Forms;
using GarroZo.Command;
using GarroZo.Model;

namespace GarroZo.MelnoRo
{
    /// <summary>
    /// Member login: the member's phone or card number is looked up on the platform
    /// (Business.PayLogin); LoginRet is the platform's answer, the member's fields on "200".
    /// </summary>
    public class PayLoginForm : Form
    {
        private readonly PayLogin model;
        private readonly TextBox tbPhone = new TextBox();
        /// <summary>
        /// A fresh reply rather than null when the cashier cancels at once. After a failed try and
        /// then 取消, it holds that failed reply.
        /// </summary>
        public PayLoginRet LoginRet = new PayLoginRet();

        public PayLoginForm(PayLogin model)
        {
            this.model = model;
            Text = "会员登录";
            ClientSize = new Size(360, 170);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            Label lbPhone = new Label { Bounds = new Rectangle(20, 30, 90, 25), Text = "手机号/卡号" };
            tbPhone.SetBounds(115, 28, 220, 25);
            tbPhone.Name = "tbPhone";
            tbPhone.Text = model.memberId;
            Button btnOk = new Button { Bounds = new Rectangle(130, 110, 100, 40), Text = "登录", Name = "btnOk" };
            Button btnCancel = new Button { Bounds = new Rectangle(240, 110, 100, 40), Text = "取消", Name = "btnCancel" };
            btnOk.Click += (s, e) => Login();
            btnCancel.Click += (s, e) => Close();
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { lbPhone, tbPhone, btnOk, btnCancel });
        }

        private void Login()
        {
            // Whitespace-only input counts as empty.
            if (string.IsNullOrEmpty(tbPhone.Text.Trim()))
            {
                MessageBox.Show("号码不能为空");
                return;
            }
            model.memberId = tbPhone.Text.Trim();
            LoginRet = new Business().PayLogin(model);
            if (LoginRet.resultCode == "200")
                Close();
            else
                MessageBox.Show(LoginRet.resultMsg);
        }
    }
}
