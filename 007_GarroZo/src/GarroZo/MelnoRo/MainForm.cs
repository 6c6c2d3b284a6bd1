using System.Drawing;
using System.Windows.Forms;
using GarroZo.Command;
using GarroZo.KzFunctions;
using GarroZo.Model;
using GarroZo.Model.Professional;

namespace GarroZo.MelnoRo
{
    /// <summary>
    /// The operator's main window: the function buttons (UCFunctions, at its designed size) and,
    /// in their place, the view of the function chosen: 4 package query (a code box whose answer
    /// opens QueryCusPackageDetail), 5 package-card return (UCWDCardBack), 6 recharge
    /// reconciliation (UCCheckMoney). 返回 goes back to the buttons.
    /// </summary>
    public class MainForm : Form
    {
        private readonly Panel plContent = new Panel();
        private readonly Button btnBack = new Button();
        private readonly UCFunctions functions;

        public MainForm(ShopUserLoginRetInfo loginRet)
        {
            Text = "门店业务";
            functions = new UCFunctions(loginRet);
            ClientSize = functions.Size;
            StartPosition = FormStartPosition.CenterScreen;
            plContent.Dock = DockStyle.Fill;
            plContent.Name = "plContent";
            btnBack.SetBounds(ClientSize.Width - 110, 10, 100, 35);
            btnBack.Name = "btnBack";
            btnBack.Text = "返回";
            btnBack.Click += (s, e) => ShowView(functions);
            Controls.Add(btnBack);
            Controls.Add(plContent);
            ShowView(functions);
            UCFunctions.FunctionEvent += ShowFunction;
            UCWDCardBack.UCWDCardBackFormEvent += CardBackConfirmed;
            FormClosed += (s, e) =>
            {
                UCFunctions.FunctionEvent -= ShowFunction;
                UCWDCardBack.UCWDCardBackFormEvent -= CardBackConfirmed;
            };
        }

        private void ShowFunction(int flag)
        {
            if (flag == 4)
                ShowView(PackageQuery());
            else if (flag == 5)
                ShowView(new UCWDCardBack(null));
            else if (flag == 6)
                ShowView(new UCCheckMoney());
        }

        /// <summary>Shows the view at its designed size in the window, in place of the one shown.</summary>
        private void ShowView(Control view)
        {
            plContent.Controls.Clear();
            plContent.Controls.Add(view);
            btnBack.Visible = view != functions;
        }

        /// <summary>Function 4: a package card or scan code is queried, the package shown.</summary>
        private Control PackageQuery()
        {
            Panel view = new Panel { Name = "plPackageQuery", Size = new Size(600, 80) };
            Label label = new Label { Text = "套餐卡号/券码", Location = new Point(20, 28), Size = new Size(100, 25) };
            TextBox tbCode = new TextBox { Name = "tbCode", Location = new Point(125, 25), Size = new Size(250, 25) };
            Button btnQuery = new Button { Name = "btnQuery", Text = "查询", Location = new Point(390, 20), Size = new Size(100, 35) };
            btnQuery.Click += (s, e) =>
            {
                QueryCusPackageInfoRet ret = new Business().QueryCusPackageInfoByCode(tbCode.Text.Trim(), "n");
                if (ret.resultCode == "200")
                    new QueryCusPackageDetail(ret).ShowDialog(this);
                else
                    MessageBox.Show(ret.resultMsg);
            };
            tbCode.KeyPress += (s, e) =>
            {
                if (e.KeyChar == '\r')
                    btnQuery.PerformClick();
            };
            view.Controls.AddRange(new Control[] { label, tbCode, btnQuery });
            return view;
        }

        /// <summary>After a package-card return the view starts afresh for the next card.</summary>
        private void CardBackConfirmed(Model.Functions.RechargeBackContirmRet ret)
        {
            ShowFunction(5);
        }
    }
}
