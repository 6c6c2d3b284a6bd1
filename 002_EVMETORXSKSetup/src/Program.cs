using System;
using System.Windows.Forms;
using EVMETOR.XSK.Setup.InsHelper;

namespace EVMETOR.XSK.Setup
{
    static class Program
    {
        /// <summary>
        /// No argument installs. "-u {ProductGuid}", the UninstallString the install writes,
        /// reads the product back from the registry and uninstalls it, or tells the user it is
        /// not installed.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            bool isUnInstall = args.Length > 1 && args[0] == "-u";
            if (isUnInstall)
            {
                try
                {
                    Uninstall.GetUnInstallParm(args[1]);
                }
                catch (Exception ex)
                {
                    // A product that is not installed: its message is for the user.
                    MessageBox.Show(ex.Message, SetupConfig.AppName);
                    return;
                }
            }
            Application.Run(new FrmInstall(isUnInstall));
        }
    }
}
