/*
 * Shows the main function buttons to a logged-in shop user. Each click raises a shared static
 * event with a numeric code, and whatever subscribes to that event decides what happens next. When
 * the control loads, it may disable the recharge button, depending on global permission flags.
 */
using System;
using System.Windows.Forms;
using GarroZo.Global;

namespace GarroZo
{
    public partial class UCFunctions : UserControl
    {
        public UCFunctions(GarroZo.Model.ShopUserLoginRetInfo model)
        {
            InitializeComponent();
            _loginRet = model;
        }

        public delegate void FunctionDelegate(int flag);
        /// <summary>
        /// The event is static, so all instances share its subscribers. The codes raised are 2 for
        /// recharge, 3, 4 and 5 for the three package buttons, and 6 for the balance query.
        /// </summary>
        public static event FunctionDelegate FunctionEvent;

        /// <summary>
        /// The constructor overwrites this default with the login result it receives.
        /// </summary>
        GarroZo.Model.ShopUserLoginRetInfo _loginRet = new GarroZo.Model.ShopUserLoginRetInfo();

        private void UCFunctions_Load(object sender, EventArgs e)
        {
            // The recharge permission is checked only when AddMember is non-empty. Otherwise the
            // button keeps its designer state, which is enabled.
            if (!string.IsNullOrEmpty(GarroZo.Global.GlobalResource.AddMember))
            {
                //是否有充值功能权限
                if (!string.IsNullOrEmpty(GarroZo.Global.GlobalResource.rechargeMoney))
                {
                    // The comparison ignores case, so "True" enables the button. Any other text,
                    // such as "1", disables it.
                    if (GarroZo.Global.GlobalResource.rechargeMoney.ToLower() == "true")
                    {
                        this.btnRecharge.Enabled = true;
                    }
                    else
                    {
                        this.btnRecharge.Enabled = false;
                        this.btnRecharge.BackgroundImage = global::GarroZo.Properties.Resources.garnonix_05;
                    }
                }
                else
                {
                    // A missing flag is treated the same as false: the button is disabled and its
                    // image is replaced.
                    this.btnRecharge.Enabled = false;
                    this.btnRecharge.BackgroundImage = global::GarroZo.Properties.Resources.garnonix_05;
                }
            }
        }

        private void btnRecharge_Click(object sender, EventArgs e)
        {
            // When nothing is subscribed, the click is silently ignored.
            if (FunctionEvent != null) FunctionEvent(2);
        }

        private void btnPackageSale_Click(object sender, EventArgs e)
        {
            if (FunctionEvent != null) FunctionEvent(3);
        }

        private void btnPackageQuery_Click(object sender, EventArgs e)
        {
            if (FunctionEvent != null) FunctionEvent(4);
        }

        private void btnRePackage_Click(object sender, EventArgs e)
        {
            if (FunctionEvent != null) FunctionEvent(5);
        }

        //余额查询
        private void btCheckMoney_Click(object sender, EventArgs e)
        {
            if (FunctionEvent != null) FunctionEvent(6);
        }
    }
}
