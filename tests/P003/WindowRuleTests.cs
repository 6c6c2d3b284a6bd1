using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using QuariRel;
using Xunit;

namespace Till.Tests.P003
{
    [CollectionDefinition("P003 windows", DisableParallelization = true)]
    public class WindowCollection
    {
    }

    /// <summary>
    /// Rules of the windowed side, run in this process: the program's forms on this thread,
    /// with the cashier's answer to any message box given by a timer.
    /// </summary>
    [Collection("P003 windows")]
    public class WindowRuleTests
    {
        /// <summary>Runs FrmInit as Program.Main does, with the run's files in dir.</summary>
        private static void RunInit(string dir, string args, Action<Form> cashier = null)
        {
            GParam.argsStr = args;
            FrmMain._isCancel = true;
            FrmMain._transaction_id = FrmMain._refund_id = FrmMain._code_url = string.Empty;
            var init = new FrmInit();
            GParam.InputIniFullName = Path.Combine(dir, GParam.InputIniName);
            GParam.ResultIniFullName = Path.Combine(dir, GParam.ResultIniName);
            GParam.InputTXTFullName = Path.Combine(dir, GParam.InputTXTName);
            GParam.LastQueryOrderIniFname = Path.Combine(dir, GParam.LastQueryOrderIni);
            var timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                foreach (var f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        f.Close();
                    }
                    else
                    {
                        cashier?.Invoke(f);
                    }
                }
            };
            timer.Start();
            Application.Run(init);
            timer.Dispose();
        }

        // total_fee 0 stops the run after its message, before any request.
        [Fact]
        public void ZeroTotalFeeExitsWithoutCallingTheRelay()
        {
            var flow = new Random().Next(100000, 999999).ToString();
            var dir = Relay.NewDir("interface_type", "5", "auth_code", "101111111111111111", "flow_no", flow, "sell_way", "A");

            RunInit(dir, Relay.Args("", 0));

            Assert.Equal("0", Relay.Result(dir, "wxpay_tradeflag"));
            Assert.DoesNotContain(Relay.Orders().Keys, k => k.Contains(flow));
        }
    }
}
