/*
 * Drives the red-pack, shop, member and points-mall services through Store.Api against the store
 * database, with Store.WeChat recording transfers and template messages. Store.WeChat also sets
 * the balance that decides whether a transfer is refused. Test data is seeded with Store.Sql under
 * Store.Unique keys, so repeated runs do not collide. The cash tests build on a member's
 * commission row and read trade states back: "1" after a paid transfer and "2" after a refused
 * one. Tests that change ClientContext.Current restore a new context in finally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalviNo.Dinner.SocketMiddleware.Model;
using JalviNo.Dinner.WCT3.ClientMiddleWare;
using JalviNo.Dinner.WCT3.ClientService.Wx;
using Xunit;

namespace Till.Tests.P008
{
    /// <summary>Staff binding, cash withdrawal, WeChat messages, shop and points-mall jobs.</summary>
    [Collection("P008")]
    public class WxJobTests
    {
        /// <summary>
        /// The red-pack service interface, which handles employee binding and cash withdrawal.
        /// </summary>
        private const string R = "IRedPackClientService";

        [Fact]
        public void AnEmployeeIsBoundToAWeChatUserWithTheRightPassword()
        {
            var openid = Store.Unique("emp");
            // Relies on employee 001 existing with password 123, so the wrong password must be
            // refused.
            Assert.False(Store.Api(R, "BindEmp", new EmpBindInfo { empno = "001", emppwd = "wrong", branchno = "0101", sxid = openid }).State);
            var bound = Store.Api(R, "BindEmp", new EmpBindInfo { empno = "001", emppwd = "123", branchno = "0101", sxid = openid });
            Assert.True(bound.State, bound.Msg);
            // A successful bind writes the WeChat openid onto the employee row.
            Assert.Equal(openid, Store.Sql("SELECT vch_openid FROM t_employee WHERE vch_empno = '001'"));
        }

        [Fact]
        public void WithTheCyms3ProductTheEmployeePasswordGoesThroughTextEncrypt()
        {
            var empno = Store.Unique("E");
            // The stored password is the service's own TextEncrypt output for the plain text
            // "secret".
            var encrypt = (string)Store.Call("IWctConfigService", "TextEncrypt", "secret");
            Assert.NotEqual("secret", encrypt);
            Store.Sql("INSERT INTO t_employee (vch_empno, vch_name, vch_password) VALUES (@e, 'Cook', @p)", ("@e", empno), ("@p", encrypt));
            // Under the default product, the plain password does not match the encrypted one
            // stored in the row.
            Assert.False(Store.Api(R, "BindEmp", new EmpBindInfo { empno = empno, emppwd = "secret", branchno = "", sxid = "x" }).State);
            var context = Store.NewContext();
            context.ProductCode = "isscyms3";
            ClientContext.Current = context;
            try
            {
                // With ProductCode isscyms3, the same plain password is run through TextEncrypt
                // before the comparison, so the bind succeeds.
                var bound = Store.Api(R, "BindEmp", new EmpBindInfo { empno = empno, emppwd = "secret", branchno = "", sxid = "x" });
                Assert.True(bound.State, bound.Msg);
            }
            finally
            {
                ClientContext.Current = Store.NewContext();
            }
        }

        /// <summary>
        /// Gives a fresh member a commission row with zero consumption, so SendCash has that
        /// commission amount to withdraw.
        /// </summary>
        private static MemberInfo MemberWithCommission(decimal commission)
        {
            var member = MemberJobTests.NewMember();
            Store.Sql("INSERT INTO t_m_commission (vch_memberno, num_consume, num_commission) VALUES (@m, 0, @c)", ("@m", member.memberNo), ("@c", commission));
            return member;
        }

        /// <summary>
        /// Reads the first page of 10 trades with filter "0"; Single throws if the trade is missing
        /// or listed twice.
        /// </summary>
        private static string TradeState(string memberno, string tradeid) =>
            Store.Api(R, "QueryTradeInfos", memberno, 1, 10, "0").Data<List<CashTrade>>().Single(t => t.tradeid == tradeid).state;

        [Fact]
        public void ACashWithdrawalIsTransferredAndRecordedPaid()
        {
            // A balance of 100000 covers the transfer of 1000 made below.
            Store.WeChat.Balance = 100000;
            var member = MemberWithCommission(10m);
            var tradeid = Store.Unique("TR");
            var sent = Store.Api(R, "SendCash", tradeid, "wxapp1", "op" + member.memberNo, "", member.memberNo, member.vip_name, false);
            Assert.True(sent.State, sent.Msg);
            var transfer = Store.WeChat.Transfers[tradeid];
            // A commission of 10.00 goes out as 1000 in the transfer to the openid "op" plus the
            // member number.
            Assert.Equal(("op" + member.memberNo, 1000L), (transfer.Item1, transfer.Item2));
            Assert.Equal("1", TradeState(member.memberNo, tradeid));
            // Once paid, nothing is left to withdraw, so the next SendCash under a new trade id is
            // refused.
            Assert.Equal(0m, Store.Api("IMemberClientService", "GetCommissionSituation", member.memberNo).Data<CommissionSituation>().ReCashAmt);
            Assert.False(Store.Api(R, "SendCash", Store.Unique("TR"), "wxapp1", "op", "", member.memberNo, "", false).State);
        }

        [Fact]
        public void AFailedTransferIsRecordedFailedAndCanBeRetried()
        {
            // A zero balance makes the WeChat side refuse the transfer with the message checked
            // below.
            Store.WeChat.Balance = 0;
            var member = MemberWithCommission(20m);
            var tradeid = Store.Unique("TR");
            var refused = Store.Api(R, "SendCash", tradeid, "wxapp1", "op1", "", member.memberNo, "", false);
            Assert.False(refused.State);
            Assert.Equal("balance not enough", refused.Msg);
            Assert.Equal("2", TradeState(member.memberNo, tradeid));

            // The failed trade keeps its amount for the retry: no new trade can take it.
            Store.WeChat.Balance = 100000;
            Assert.Equal(0m, Store.Api("IMemberClientService", "GetCommissionSituation", member.memberNo).Data<CommissionSituation>().ReCashAmt);
            Assert.False(Store.Api(R, "SendCash", Store.Unique("TR"), "wxapp1", "op1", "", member.memberNo, "", false).State);
            // Resending under the same trade id with the final flag set to true retries the failed
            // trade; its 20.00 goes out as 2000.
            var retried = Store.Api(R, "SendCash", tradeid, "wxapp1", "op1", "", member.memberNo, "", true);
            Assert.True(retried.State, retried.Msg);
            Assert.Equal(2000L, Store.WeChat.Transfers[tradeid].Item2);
            // With filter "1" only this trade is listed for the member, so the retry reused the
            // trade and made no new one.
            Assert.Equal(tradeid, Store.Api(R, "QueryTradeInfos", member.memberNo, 1, 10, "1").Data<List<CashTrade>>().Single().tradeid);
        }

        [Fact]
        public void AQueueNumberMessageReachesWeChatAndIsFlaggedSentOnlyWhenAccepted()
        {
            var openid = Store.Unique("q");
            // A pending message row for an app the WeChat server does not know, which must stay
            // unsent.
            Store.Sql("INSERT INTO t_wx_message_send (tex_openid, tex_template_id, tex_appid) VALUES (@o, 'TPL', 'unknown-app')", ("@o", openid));
            var queued = Store.Api("IShopConfigService", "PaiHao", "A", "", "", "", 2);
            Assert.True(queued.State, queued.Msg);
            // The queue data is split on the separators, and the first non-empty piece is taken as
            // the queue number.
            var number = ((string)queued.Data).Split('|', ',', ';').First(p => p.Length > 0);
            // Linking the number to the openid sends the queue template message.
            var updated = Store.Api("IMemberClientService", "QueueUpdateMember", number, openid, "");
            Assert.True(updated.State, updated.Msg);

            Assert.Contains(Store.WeChat.Messages, m => (string)m.Item2["touser"] == openid && (string)m.Item2["template_id"] == "TPL_QUEUE");
            // After the send, a row for wxapp1 exists and is flagged 1.
            Assert.Equal("1", Store.Sql("SELECT ch_sendflag FROM t_wx_message_send WHERE tex_openid = @o AND tex_appid = 'wxapp1'", ("@o", openid)));
            // The row for the unknown app keeps flag 0.
            Assert.Equal("0", Store.Sql("SELECT ch_sendflag FROM t_wx_message_send WHERE tex_openid = @o AND tex_appid = 'unknown-app'", ("@o", openid)));
            WxSendMsgMgr.DoWork();
            // Running the send worker afterwards adds no second message for this openid.
            Assert.Single(Store.WeChat.Messages, m => (string)m.Item2["touser"] == openid);
        }

        [Fact]
        public void TheShopAnswersItsVersionQueueAndTakeawayAddressCodes()
        {
            Assert.Equal("wct3@3.0.0", Store.Api("IShopConfigService", "ShopCheck").Data);
            // Type A with a count of 9 is refused, where the same type with a count of 2 was
            // accepted in the queue message test.
            Assert.False(Store.Api("IShopConfigService", "PaiHao", "A", "", "", "", 9).State);
            Assert.True(Store.Api("IShopConfigService", "PaiHaoQuery", "A", "").State);
            var code = Store.Unique("QR");
            Assert.True(Store.Api("IShopConfigService", "AddWMFixedAddressQrcode", new t_wm_fixed_address_qrcode { code = code, address = "1 Road", shortname = "Home" }).State);
            // A takeaway address code added just before can then be stopped.
            Assert.True(Store.Api("IShopConfigService", "StopWMFixedAddressQrcode", code, true).State);
        }

        [Fact]
        public void APointsMallOrderPushedIsReadBack()
        {
            var member = MemberJobTests.NewMember();
            // Credits 150 points so that the 100-point order below can be paid.
            Store.Api("IMemberClientService", "CheckOutPoint", Store.Unique("P"), member.memberNo, 150m, "0101", 150m);
            var sn = Store.Unique("SN");
            var order = new WxSimMiddleOrder
            {
                order_sn = sn, member_no = member.memberNo, customer_name = "Ann", customer_tel = "139", payment_method = "6", order_point = 100m,
                product_cnt = 1, product_point = 100m, spu_id = "S1", sku_id = "K1", created = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), out_trade_no = sn,
            };
            var pushed = Store.Api("IIntegralMallClientService", "CreateOrderNoPay", order);
            Assert.True(pushed.State, pushed.Msg);
            // Reading the order by its number returns the member it was pushed for.
            Assert.Equal(member.memberNo, Store.Api("IIntegralMallClientService", "GetOrderDetail", sn).Data<WxSimMiddleOrder>().member_no);
            var list = Store.Api("IIntegralMallClientService", "GetOrders", member.memberNo, DateTime.Today.AddDays(-1), DateTime.Today.AddDays(1));
            Assert.Equal(sn, list.Data<List<WxSimMiddleOrder>>().Single().order_sn);
            // The newest point entry shows 150 − 100 = 50 points left after the order.
            Assert.Equal(50m, Store.Api("IMemberClientService", "GetPointList", member.memberNo, 1, 10).Data<List<Point>>().First().point_after);
        }
    }
}
