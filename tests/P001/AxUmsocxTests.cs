using System;
using System.Windows.Forms;
using AxUMSOCXLib;
using Xunit;

namespace Till.Tests.P001
{
    public class AxUmsocxTests
    {
        // Without a registered OCX (there is no COM here) the wrapper has no control behind it,
        // and every member reports that invalid state instead of calling the terminal.
        [Fact]
        public void EveryMemberReportsTheMissingControl()
        {
            var ax = new AxUmsocx();
            Assert.Throws<AxHost.InvalidActiveXStateException>(() => ax.bankrequest = "0000");
            Assert.Throws<AxHost.InvalidActiveXStateException>(() => ax.bankrequest);
            Assert.Throws<AxHost.InvalidActiveXStateException>(() => ax.BankResponse);
            Assert.Throws<AxHost.InvalidActiveXStateException>(() => ax.BankResponse = "");
            Assert.Throws<AxHost.InvalidActiveXStateException>(() => ax.trans());
            Assert.Throws<AxHost.InvalidActiveXStateException>(() => ax.AboutBox());
        }
    }
}
