using System;
using System.Windows.Forms;
using EVMETOR.XSK.Setup.InsHelper;

namespace EVMETOR.XSK.Setup
{
    static class Program
    {
        /// <summary>
        /// No argument installs. "-u {ProductGuid}", the UninstallString the install writes,
        /// reads the product back from the registry and uninstalls it.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            bool isUnInstall = args.Length > 1 && args[0] == "-u";
            if (isUnInstall)
            {
                Uninstall.GetUnInstallParm(args[1]);
            }
            Application.Run(new FrmInstall(isUnInstall));
        }
    }
}
