using System.Drawing;
using System.Windows.Forms;
using GarroZo.KzFunctions;
using GarroZo.Model;

namespace GarroZo.MelnoRo
{
    /// <summary>
    /// The operator's main window: the function buttons (UCFunctions) and, beside them, the view
    /// of the function chosen: 5 package-card return (UCWDCardBack), 6 recharge reconciliation
    /// (UCCheckMoney).
    /// </summary>
    public class MainForm : Form
    {
        private readonly Panel plContent = new Panel();
        private readonly UCFunctions functions;

        public MainForm(ShopUserLoginRetInfo loginRet)
        {
            Text = "门店业务";
            ClientSize = new Size(1200, 650);
            StartPosition = FormStartPosition.CenterScreen;
            functions = new UCFunctions(loginRet) { Dock = DockStyle.Left, Width = 260 };
            plContent.Dock = DockStyle.Fill;
            plContent.Name = "plContent";
            Controls.Add(plContent);
            Controls.Add(functions);
            UCFunctions.FunctionEvent += ShowFunction;
            UCWDCardBack.UCWDCardBackFormEvent += CardBackConfirmed;
            FormClosed += (s, e) =>
            {
                UCFunctions.FunctionEvent -= ShowFunction;
                UCWDCardBack.UCWDCardBackFormEvent -= CardBackConfirmed;
            };
        }

        /// <summary>The view shown for a function, or null where this part has none.</summary>
        public Control Current { get; private set; }

        private void ShowFunction(int flag)
        {
            Control view = null;
            if (flag == 5)
                view = new UCWDCardBack(null);
            else if (flag == 6)
                view = new UCCheckMoney();
            if (view == null)
                return;
            plContent.Controls.Clear();
            view.Dock = DockStyle.Fill;
            plContent.Controls.Add(view);
            Current = view;
        }

        /// <summary>After a package-card return the view starts afresh for the next card.</summary>
        private void CardBackConfirmed(Model.Functions.RechargeBackContirmRet ret)
        {
            ShowFunction(5);
        }
    }
}
