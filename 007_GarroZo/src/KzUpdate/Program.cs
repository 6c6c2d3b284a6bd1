/*
 * Console entry point that runs one PaymentMethod job chosen by the first argument. Main creates
 * the PaymentMethod; Run parses the remaining name=value arguments, calls the matching methods and
 * prints any string the job hands back. Any exception is shown in a message box.
 */
using GarroZo.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
namespace KzUpdate
{
    class Program
    {
        /// <summary>
        /// The single-threaded apartment is what Windows Forms expects for the message box shown on
        /// failure.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            PaymentMethod app = new PaymentMethod();
            try
            {
                Run(app, args);
            }
            catch (Exception ex)
            {
                // Message and stack trace are joined without a separator, and the process then
                // ends normally.
                System.Windows.Forms.MessageBox.Show(ex.Message + ex.StackTrace);
                return;
            }
        }

        /// <summary>
        /// Plays the till: calls the PaymentMethod job named by the first argument with the
        /// values given as name=value (see the README) and prints the string the job hands back.
        /// </summary>
        static void Run(PaymentMethod app, string[] args)
        {
            Dictionary<string, string> a = new Dictionary<string, string>();
            // Arguments after the job name are split at the first '=', so "note=a=b" stores "a=b"
            // under "note". Items with no '=' or an empty name are skipped, and a repeated name
            // keeps its last value.
            foreach (string arg in args.Skip(1))
            {
                int eq = arg.IndexOf('=');
                if (eq > 0)
                    a[arg.Substring(0, eq)] = arg.Substring(eq + 1);
            }
            // Missing names read as empty strings rather than failing.
            Func<string, string> v = name => a.ContainsKey(name) ? a[name] : string.Empty;
            string ret = null;
            switch (args.Length > 0 ? args[0] : string.Empty)
            {
                case "pay":
                    // Convert.ToInt64 throws FormatException on an empty or non-numeric fee, and
                    // Main then reports it.
                    long fee = Convert.ToInt64(v("fee"));
                    // The payment object is created first, then the order is added, then the
                    // payment is started.
                    app.CreatePaymentMethod();
                    // feeAll falls back to fee, and model falls back to "1", when they are not
                    // given.
                    app.AddOrder(v("operName"), v("operCode"), v("cusCode"), v("cusName"), v("cusPhone"), fee,
                        a.ContainsKey("feeAll") ? Convert.ToInt64(v("feeAll")) : fee, v("order"), v("thirdOrder"), v("shop"),
                        v("desk"), v("optFlag"), v("task"), a.ContainsKey("model") ? v("model") : "1");
                    app.StartPay(out ret);
                    break;
                case "login":
                    app.PayLogin(v("shop"), v("optFlag"), out ret);
                    break;
                case "member":
                    app.GetMemberInfo(v("shop"), v("phone"), v("optFlag"), out ret);
                    break;
                case "printdesk":
                    app.PrintDeskNo(v("shop"), v("desk"), "4", v("deskName"), v("optFlag"), out ret);
                    break;
                case "cancelcoupon":
                    app.CancelCuopon(v("operName"), v("operCode"), v("cusCode"), v("cusName"), v("cusPhone"), v("shop"), v("optFlag"), out ret);
                    break;
                case "cancelpay":
                    app.CancelKZPay(v("shop"), v("order"), v("extOrder"), v("cusCode"), v("table"), v("optFlag"), out ret);
                    break;
                // The check, printer and main jobs hand back no string, so ret stays null and
                // nothing is printed.
                case "check":
                    app.ShopCheckMoney(v("shop"), v("optFlag"));
                    break;
                case "printer":
                    app.initKZConfig(v("name"), v("optFlag"));
                    break;
                case "main":
                    app.ChangeConfig(v("operName"), v("operCode"), v("shop"), v("optFlag"), v("optFlag2"));
                    break;
                // An unknown or missing job name prints the usage line and returns before the
                // output step.
                default:
                    Console.WriteLine("KzUpdate pay|login|member|printdesk|cancelcoupon|cancelpay|check|printer|main name=value ...");
                    return;
            }
            if (ret != null)
                Console.WriteLine(ret);
        }
    }
}
