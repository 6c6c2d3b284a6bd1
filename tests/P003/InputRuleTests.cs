using System;
using System.IO;
using System.Text;
using QuariRel;
using Xunit;

namespace Till.Tests.P003
{
    /// <summary>Where a run takes its merchant data and its server from.</summary>
    public class InputRuleTests
    {
        static InputRuleTests()
        {
            Relay.LoadNativeStandIns();
        }

        // The encrypted TXT wins over args[0], and it goes through LibBarcodePay2.
        [Fact]
        public void EncryptedTxtWinsOverArgs()
        {
            var dir = Relay.NewDir("interface_type", "4", "sell_way", "A");
            var plain = "appid=wx0001\nmch_id=1900000001\nsub_mch_id=1900000002\nkey=k3y\nout_trade_no=from-txt\ntotal_fee=100\nwxpay_serverip=" + Relay.Ip;
            var sb = new StringBuilder(2000);
            RsaHelper.LibEncrypt(plain, sb, 2000);
            File.WriteAllText(Path.Combine(dir, GParam.InputTXTName), sb.ToString());

            Relay.Run(dir, Relay.Args("from-args", 5, "127.0.0.2"));

            Assert.Equal("from-txt", Relay.Result(dir, "out_trade_no"));
        }

        // A server nothing listens on fails at connect ("error"); QuariRelip.txt points the run
        // at this machine instead.
        [Fact]
        public void QuariRelIpTxtOverridesTheServer()
        {
            var dir = Relay.NewDir("interface_type", "5", "auth_code", "101111111111111111", "sell_way", "A");
            Relay.Run(dir, Relay.Args("", 1234, "127.0.0.2"));
            Assert.Equal("error", Relay.Result(dir, "err_code"));
            Assert.Equal("0", Relay.Result(dir, "wxpay_tradeflag"));

            File.WriteAllText(Path.Combine(dir, "QuariRelip.txt"), " " + Relay.Ip + "\r\n");
            Relay.Run(dir, Relay.Args("", 1234, "127.0.0.2"));
            Assert.Equal("SUCCESS", Relay.Result(dir, "result_code"));
            Assert.Equal("1", Relay.Result(dir, "wxpay_tradeflag"));
        }
    }
}
