using System;
using System.Windows.Forms;
using QuariRel.Properties;
using System.IO;
using System.Threading;

namespace QuariRel
{
    static class Program
    {

        static Mutex appMutex; 

        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // 判断程序是否已经启动
            string mutName = "QuariRel";
            bool createdNew;
            // Named mutex keeps one running instance. It is created owned, and RelMutex releases
            // it on exit.
            appMutex = new Mutex(true, mutName, out createdNew);
            if (!createdNew)
            {
                // This instance never owned the mutex, so it only closes the handle.
                appMutex.Close();
                appMutex = null;
                MessageBox.Show("示例支付服务已开启，进程为" + mutName + "！", "提示");
                return;
            }

            if (args != null && args.Length > 0)
            {
                // Only args[0] is used, so the whole payload must arrive as one argument.
                GParam.argsStr = args[0];
            }

            try
            {
                // The exception mode must be set before any window is created, otherwise it
                // throws.
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                Application.ApplicationExit += OnApplicationExit; 

                var iniFile = Path.Combine(Application.StartupPath, "QuariRel.ini");
                // Only an explicit "0" disables visual styles. A missing key reads as "1".
                if (SIIniFile.GetLocalSysParam(GParam.IniSectionName, "EnableVisualStyles", "1", iniFile) != "0")
                {
                    GLog.WLog("EnableVisualStyles不为0");
                    Application.EnableVisualStyles();
                }
                else
                {
                    GLog.WLog("EnableVisualStyles为0");
                }
                Application.SetCompatibleTextRenderingDefault(false);

                // Under Mono, Application.Exit called from inside nested dialogs (FrmMain, FrmWaitWx)
                // posts its quit to a window already destroyed, and the loops wait for ever: once the
                // start form is gone the run is over, and the program ends here.
                var init = new FrmInit();
                Application.Idle += (s, e) =>
                {
                    if (init.IsDisposed)
                    {
                        RelMutex();
                        Environment.Exit(0);
                    }
                };
                Application.Run(init);
            }
            catch (Exception exx) {
                MessageBox.Show("Main:"+exx.Message);
            }
        }

        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            var exx = e.ExceptionObject as Exception;
            if (exx != null)
            {
                MessageBox.Show(exx.Message);
            }
        }

        static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            var exx = e.Exception;
            if (exx != null)
            {
                MessageBox.Show(exx.Message);
            }
        }

        private static void OnApplicationExit(object sender, EventArgs e)
        {
            RelMutex();
        }

        // 释放资源
        public static void RelMutex()
        {
            // ReleaseMutex throws when the calling thread does not own the mutex. The catch lets
            // exit continue.
            try
            {
                if (appMutex != null)
                {
                    appMutex.ReleaseMutex();
                    appMutex.Close();
                }
            }
            catch(Exception ex) { }
        }
    }
}
