/*
 * Runs the dine-in (O) and takeaway (W) order services end to end through Store.Api: table setup,
 * confirming dishes with notes, previews, checkout, retries, coupons, member prices and sold-out
 * dishes. The shared helpers build on each other: NewTable makes a table, Dishes and Note build
 * the JSON the Confirm calls take, and OpenBill confirms fried rice at 18 and noodles at 12 on a
 * new table. CheckOutSum packs the long positional argument list of CheckOutSum for either
 * interface. Results are checked through the APIResult state, message and data and through direct
 * SQL on the tables the services write. The last test runs a confirm in a separate AppDomain with
 * IsDebug on to capture the procedure call in the log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalviNo.Dinner.MobileShop.NetworkMiddleware.Model;
using JalviNo.Dinner.SocketMiddleware.Model;
using JalviNo.Dinner.WCT3.ClientMiddleWare;
using Newtonsoft.Json;
using Xunit;

namespace Till.Tests.P008
{
    /// <summary>The dine-in and takeaway jobs of OrderClientService and WMOrderClientService.</summary>
    [Collection("P008")]
    public class OrderJobTests
    {
        /// <summary>
        /// Short interface names passed to Store.Api, so that dine-in calls read as O and takeaway
        /// calls as W.
        /// </summary>
        private const string O = "IOrderClientService", W = "IWMOrderClientService";

        internal static string NewTable()
        {
            // A unique number serves as both table number and name, in area A, so tests sharing
            // the database do not collide.
            var table = Store.Unique("T");
            Store.Sql("INSERT INTO t_table (ch_tableno, vch_tablename, ch_areano) VALUES (@t, @t, 'A')", ("@t", table));
            return table;
        }

        internal static string Dishes(string billno, string table, params (string dishno, decimal num, decimal price)[] dishes) =>
            JsonConvert.SerializeObject(dishes.Select((d, i) => new cybr_u_tmp_orderdish
            {
                billno = billno, tableno = table, id = i + 1, dishno = d.dishno, spec = "", num = d.num, price = d.price, price_org = d.price,
                suitflag = "N", dishflag = "N", seatflag = "N", weigh = "N", special = "", change_dish = "", suitno = "", operdate = DateTime.Now, discount = 100,
            }));

        /// <summary>A note on the first dish line.</summary>
        internal static string Note(string billno, string table, string text) =>
            JsonConvert.SerializeObject(new[] { new cybr_u_orderdish_memo { billno = billno, tableno = table, id = 1, int_pm_id = 1, type = "1", no = "M1", print_memo = text, num = 1, price = 0, qtyflag = "N", hand = "N", weigh = "N" } });

        /// <summary>Opens a bill on a new table with fried rice (18) and noodles (12).</summary>
        internal static (string table, string billno) OpenBill()
        {
            var table = NewTable();
            var billno = (string)Store.Api(O, "GetBillNo", table, "1").Data;
            var confirmed = Store.Api(O, "Confirm", Dishes(billno, table, ("1001", 1, 18), ("1002", 1, 12)), Note(billno, table, "less salt"), 2, "001", Store.Unique("uid"));
            Assert.True(confirmed.State, confirmed.Msg);
            return (table, billno);
        }

        /// <summary>
        /// Argument order matters: cost goes in both the fifth and the nineteenth place, retry is
        /// the twentieth, and only the takeaway interface takes an extra "1" right after retry
        /// before the shared trailing arguments.
        /// </summary>
        internal static APIResult CheckOutSum(string iface, string billno, string payno, string table, string kind, decimal cost, string memberno = "", string ticketno = "", decimal ticketamt = 0, bool retry = false)
        {
            var args = new List<object> { billno, payno, table, kind, cost, 0m, 0m, memberno, "", "", "", "1", 0m, 0m, 1, 0m, ticketno, ticketamt, cost, retry };
            if (iface == W) args.Add("1");
            args.AddRange(new object[] { "", "", 0m, "", "", "", 0m, "", "", 0m, 0m, "", null });
            return Store.Api(iface, "CheckOutSum", args.ToArray());
        }

        [Fact]
        public void ADineInBillIsOrderedAndCheckedOutWithCash()
        {
            // Upload count taken before the bill, so that the two uploads this checkout makes can
            // be checked at the end.
            var uploads = APIUtil.Instance.Uploads.Count;
            var (table, billno) = OpenBill();
            Assert.True(Store.Api(O, "GetTableState", table).Data<TableState>().IsOpen);
            var order = Store.Api(O, "GetOrder", table, "1", "{}", false, "").Data<List<ReturnOrderDetailInfo>>();
            Assert.Equal(new[] { "1001", "1002" }, order.Select(l => l.ch_dishno));
            Assert.Equal("less salt", order[0].dishmemo);

            Assert.Equal(3, Store.Api(O, "GetOrderIntId", billno, table).Data<int>());
            Assert.True(Store.Api(O, "TableWaitBalacnce", billno, table).State);

            var payno = (string)Store.Api(O, "GetPayNo", "1").Data;
            // 30 is the full bill, 18+12, and the returned data ends with "|" and the bill number.
            var paid = CheckOutSum(O, billno, payno, table, "1", 30m);
            Assert.True(paid.State, paid.Msg);
            Assert.EndsWith("|" + billno, (string)paid.Data);
            Assert.Equal(DateTime.Today, Store.Api(O, "GetMaxCheckDate", table).Data<DateTime>().Date);

            var finished = Store.Api(O, "ReturnOrder", billno, "1", table, new MemberInfo()).Data<List<ReturnOrderDetailInfo>>();
            Assert.All(finished, l => Assert.Equal("finished", l.ret_message));
            Assert.Equal(30m, finished.Sum(l => l.num_amt));
            // After checkout, CheckPay no longer reports the bill as payable.
            Assert.False(Store.Api(O, "CheckPay", billno, table, "1").State);
            Assert.Equal(uploads + 2, APIUtil.Instance.Uploads.Count);
        }

        [Fact]
        public void CheckingOutABillThatDoesNotExistIsRefusedAndRecorded()
        {
            var billno = Store.Unique("NOBILL");
            // The unknown bill is refused with "bill not found", and the same text is stored in
            // t_bill_abn for that bill.
            var paid = CheckOutSum(O, billno, Store.Unique("P"), "A1", "1", 30m);
            Assert.False(paid.State);
            Assert.Equal("bill not found", paid.Msg);
            Assert.Equal("bill not found", Store.Sql("SELECT vch_memo FROM t_bill_abn WHERE ch_billno = @b", ("@b", billno)));
        }

        [Fact]
        public void CheckingOutATakeawayBillThatDoesNotExistIsRefusedAndRecorded()
        {
            var billno = Store.Unique("NOBILL");
            var paid = CheckOutSum(W, billno, Store.Unique("P"), "WM", "2", 8m);
            Assert.Equal((false, "bill not found"), (paid.State, paid.Msg));
            Assert.Equal("bill not found", Store.Sql("SELECT vch_memo FROM t_bill_abn WHERE ch_billno = @b", ("@b", billno)));
        }

        [Fact]
        public void ARetriedCheckoutOfAPaidBillAnswersAsItsCheckoutDid()
        {
            var (table, billno) = OpenBill();
            var payno = (string)Store.Api(O, "GetPayNo", "1").Data;
            var paid = CheckOutSum(O, billno, payno, table, "1", 30m);
            Assert.True(paid.State, paid.Msg);
            // The same pay number with retry set gives back the first checkout's data, writes no
            // abnormal record and no second t_pay_detail row; without retry the same call is
            // refused as already finished.
            var retried = CheckOutSum(O, billno, payno, table, "1", 30m, retry: true);
            Assert.True(retried.State, retried.Msg);
            Assert.Equal(paid.Data, retried.Data);
            Assert.Equal(0L, Store.Sql("SELECT COUNT(*) FROM t_bill_abn WHERE ch_billno = @b", ("@b", billno)));
            Assert.Equal(1L, Store.Sql("SELECT COUNT(*) FROM t_pay_detail WHERE ch_payno = @p", ("@p", payno)));
            Assert.Equal("bill already finished", CheckOutSum(O, billno, payno, table, "1", 30m).Msg);
        }

        /// <summary>
        /// Takeaway bills have a single dish line here, so its memo is the bill's note.
        /// </summary>
        private static string TakeawayNotes(string billno) =>
            Store.Api(W, "ReturnOrder", billno, "1", "WM", new MemberInfo()).Data<List<ReturnOrderDetailInfo>>().Single().dishmemo;

        [Fact]
        public void ATakeawayNoteSentWithThePreviewAndWithConfirmShowsOnce()
        {
            var billno = (string)Store.Api(W, "GetBillNo", "2").Data;
            var payno = (string)Store.Api(W, "GetPayNo", "2").Data;
            var (dishes, note) = (Dishes(billno, "WM", ("2001", 1, 8)), Note(billno, "WM", "extra hot"));
            // The preview gets the same dishes and note as the Confirm that follows; the note must
            // still show once, not twice.
            var preview = Store.Api(W, "RequestOfflineDataV2", dishes, note, "{}", 2);
            Assert.True(preview.State, preview.Msg);
            Assert.True(Store.Api(W, "Confirm", dishes, note, "1 Road", "Bob", "137", DateTime.Today, payno, "", "", "", "").State);
            Assert.Equal("extra hot", TakeawayNotes(billno));
        }

        [Fact]
        public void ARefusedTakeawayConfirmTakesBackWhatItWrote()
        {
            var billno = (string)Store.Api(W, "GetBillNo", "2").Data;
            var payno = (string)Store.Api(W, "GetPayNo", "2").Data;
            var args = new object[] { Dishes(billno, "WM", ("2001", 1, 8)), Note(billno, "WM", "extra hot"), "1 Road", "Bob", "137", DateTime.Today, payno, "", "", "", "" };
            Assert.True(Store.Api(W, "Confirm", args).State);
            // The second Confirm of the same takeaway is refused; it leaves no temporary rows
            // behind, and the first confirm's note stays intact.
            var again = Store.Api(W, "Confirm", args);
            Assert.Equal((false, "takeaway order already confirmed"), (again.State, again.Msg));
            Assert.Equal(0L, Store.Sql("SELECT COUNT(*) FROM t_orderdish_tmp WHERE ch_billno = @b", ("@b", billno)));
            Assert.Equal("extra hot", TakeawayNotes(billno));
        }

        [Fact]
        public void ATakeawayOrderGoesFromConfirmToFinished()
        {
            var billno = (string)Store.Api(W, "GetBillNo", "2").Data;
            var payno = (string)Store.Api(W, "GetPayNo", "2").Data;
            // Two dishes at 8 give 16; the order is "open" after confirm and "finished" once 16 is
            // checked out.
            var confirmed = Store.Api(W, "Confirm", Dishes(billno, "WM", ("2001", 2, 8)), "[]", "1 Road", "Bob", "13700000000", DateTime.Today.AddHours(12), payno, "WX1", "", "", "no onion");
            Assert.True(confirmed.State, confirmed.Msg);
            Assert.Equal("open", Store.Api(W, "GetOrderState", billno).Data<Dictionary<string, string>>()["retcode"]);
            var paid = CheckOutSum(W, billno, payno, "WM", "2", 16m);
            Assert.True(paid.State, paid.Msg);
            Assert.Equal("finished", Store.Api(W, "GetOrderState", billno).Data<Dictionary<string, string>>()["retcode"]);
        }

        [Fact]
        public void AFreeTableShowsItsTeaFeesAndTheWaiterIsCalled()
        {
            var table = NewTable();
            // A new table is not open and shows one tea fee of type P on dish 9001; an unknown
            // table answers with code 900.
            var state = Store.Api(O, "GetTableState", table).Data<TableState>();
            Assert.False(state.IsOpen);
            Assert.Equal("P", state.TeaFee.Single().teefeetype);
            Assert.Equal("9001", ((List<TeaFee>)Store.Call(O, "GetTeaFeeList", table)).Single().ch_dishno);
            Assert.Equal(900, Store.Api(O, "GetTableState", "NO-SUCH-TABLE").Code);

            // The waiter call's text is stored in t_waiter_call against the table.
            var called = Store.Api(O, "WaiterConfirm", "1", table, "001", "more water");
            Assert.True(called.State, called.Msg);
            Assert.Equal("more water", Store.Sql("SELECT vch_memo FROM t_waiter_call WHERE ch_tableno = @t", ("@t", table)));
        }

        [Fact]
        public void AMembersBillGetsMemberPricesAndIsPaidFromTheCard()
        {
            var member = MemberJobTests.NewMember();
            // Loads 100 onto the member's card before the bill is opened.
            Store.Api("IMemberClientService", "RechargeOrPay", "0101", "", "", 100m, 0m, Store.Unique("WXF"), "", "", 0, "5", "0", member.memberNo);
            var (table, billno) = OpenBill();
            var memberJson = JsonConvert.SerializeObject(member);
            var order = Store.Api(O, "GetOrder", table, "1", memberJson, true, "").Data<List<ReturnOrderDetailInfo>>();
            // 16 for the fried rice plus 12 for the noodles gives 28, instead of the 30 charged at
            // normal prices.
            Assert.Equal(28m, order.Sum(l => l.num_amt));   // fried rice at its member price 16

            var payno = (string)Store.Api(O, "GetPayNo", "1").Data;
            // Takes 28 from the card, then the checkout of 28 carries the member number; 100-28
            // leaves 72 on the card.
            var card = Store.Api(O, "CheckOutPay", payno, 28m, memberJson, "0101");
            Assert.True(card.State, card.Msg);
            var paid = CheckOutSum(O, billno, payno, table, "1", 28m, member.memberNo);
            Assert.True(paid.State, paid.Msg);
            Assert.Equal(72m, ((MemberInfoMini)Store.Call("IMemberClientService", "GetMemberMini", "", "", member.memberNo, "")).amount);
        }

        [Fact]
        public void ACouponPaysPartOfTheBillOnceOnly()
        {
            var member = MemberJobTests.NewMember();
            var today = DateTime.Today;
            // Sends one coupon worth 10 to the member, valid from today.
            Store.Api("IMemberClientService", "SendTicket", member.memberNo, "Ten off", today, today.AddDays(30), 1m, 10m, 20m, today, today.AddDays(1).AddSeconds(-1), "test", 0m, "", "");
            var ticket = Store.Api("IMemberClientService", "GetAllTikets", member.memberNo, 1, 10).Data<List<TicketAll>>().Single();
            var (table, billno) = OpenBill();
            var payno = (string)Store.Api(O, "GetPayNo", "1").Data;
            // The coupon works once on this payment; a second use is refused, and after checking
            // out the remaining 20 the member has no coupons left.
            var used = Store.Api(O, "CheckOutTicket", payno, member.memberNo, ticket.ticketno, 10m, "0101");
            Assert.True(used.State, used.Msg);
            Assert.False(Store.Api(O, "CheckOutTicket", payno, member.memberNo, ticket.ticketno, 10m, "0101").State);
            var paid = CheckOutSum(O, billno, payno, table, "1", 20m, member.memberNo, ticket.ticketno, 10m);
            Assert.True(paid.State, paid.Msg);
            Assert.Empty(Store.Api("IMemberClientService", "GetAllTikets", member.memberNo, 1, 10).Data<List<TicketAll>>());
        }

        [Fact]
        public void AScanOrderPreviewsTheCartWithTheMembersPrices()
        {
            var member = MemberJobTests.NewMember();
            var table = NewTable();
            var billno = (string)Store.Api(O, "GetBillNo", table, "0").Data;
            // Two portions of fried rice at the member price of 16 give 32, although the lines are
            // sent at 18.
            var preview = Store.Api(O, "RequestOfflineDataV2", Dishes(billno, table, ("1001", 2, 18)), "[]", JsonConvert.SerializeObject(member), "", "");
            Assert.True(preview.State, preview.Msg);
            Assert.Equal(32m, preview.Data<List<ReturnOrderDetailInfo>>().Single().num_amt);
        }

        [Fact]
        public void ASoldOutDishStopsTheOrder()
        {
            var dish = Store.Unique("D");
            // A dish flagged as sold out is put next to fried rice, so the order has one valid and
            // one refused line.
            Store.Sql("INSERT INTO t_dish (ch_dishno, vch_dishname, ch_typeno, num_price, ch_saleout) VALUES (@d, 'Gone', '01', 5, 'Y')", ("@d", dish));
            var table = NewTable();
            var billno = (string)Store.Api(O, "GetBillNo", table, "1").Data;
            var confirmed = Store.Api(O, "Confirm", Dishes(billno, table, ("1001", 1, 18), (dish, 1, 5)), "[]", 1, "", Store.Unique("uid"));
            Assert.False(confirmed.State);
            Assert.Equal("Gone is sold out", confirmed.Msg);
            // Nothing was written to the bill, not even the valid fried rice line.
            Assert.Empty(Store.Api(O, "ReturnOrder", billno, "1", table, new MemberInfo()).Data<List<ReturnOrderDetailInfo>>());
        }

        [Fact]
        public void ADishCouponIsCheckedPutOnALineAndUsedAtCheckout()
        {
            var member = MemberJobTests.NewMember();
            var favno = Store.Unique("F");
            // A dish coupon that applies only to dish 1001.
            Store.Sql("INSERT INTO t_m_dishfav_define (ch_dishfavno, vch_dishfavname, ch_dishno, fav_type) VALUES (@f, 'Free rice', '1001', '1')", ("@f", favno));
            var sent = Store.Call("IMemberClientService", "SendDishTicket", member.memberNo, favno, 1, "", "", "", "", 0m, "", "");
            Assert.True(((APIResult)sent).State, sent.ToString());
            var ticket = Store.Api("IMemberClientService", "GetDishFavTikets", member.memberNo, "1001", "0101").Data<List<DishFavTicket>>().Single();
            var wrongDish = new DishFavTicketCheck { memberno = member.memberNo, ch_dishfavno = favno, dishno = "1002", vch_spec = "", al_dishfavid = ticket.int_id.ToString(), vch_branchno = "" };
            // The check fails for dish 1002 and passes once the same request names dish 1001.
            Assert.False(Store.Api(O, "DishFavTicketsCheck", new List<DishFavTicketCheck> { wrongDish }).State);
            wrongDish.dishno = "1001";
            Assert.True(Store.Api(O, "DishFavTicketsCheck", new List<DishFavTicketCheck> { wrongDish }).State);

            var (table, billno) = OpenBill();
            var onLine = Store.Api(O, "OrderDishDishFav", new List<OrderDishDishFav> { new OrderDishDishFav { memberno = member.memberNo, billno = billno, tableno = table, int_id = 1, fav_type = "1", ch_dishfavno = favno, int_id_fav = ticket.int_id } });
            Assert.True(onLine.State, onLine.Msg);
            Assert.Equal(12m, Store.Api(O, "ReturnOrder", billno, "1", table, new MemberInfo()).Data<List<ReturnOrderDetailInfo>>().Sum(l => l.num_amt - l.present_amt));
            var payno = (string)Store.Api(O, "GetPayNo", "1").Data;
            var use = new CheckOutDishFavTicket { payno = payno, memberno = member.memberNo, ch_dishfavno = favno, ch_branchno = "0101", al_flowid = "1", al_dishfavid = ticket.int_id.ToString() };
            // The coupon is used at checkout once; the second use is refused.
            Assert.True(Store.Api(O, "CheckOutDishFavTicket", new List<CheckOutDishFavTicket> { use }).State);
            Assert.False(Store.Api(O, "CheckOutDishFavTicket", new List<CheckOutDishFavTicket> { use }).State);
        }

        [Fact]
        public void ASaleGivesTheMemberTheCouponsOfItsRuleOnce()
        {
            var member = MemberJobTests.NewMember();
            var rule = Store.Unique("R");
            // The rule gives 2 coupons of 5 for sales of at least 25, valid from a day ago to a
            // day ahead, so the 30 bill qualifies.
            Store.Sql("INSERT INTO t_sale_ticket_rule (ch_depositno, num_min_amount, vch_ticketname, num_ticket_amt, int_num, dt_begin, dt_end) VALUES (@r, 25, @r, 5, 2, NOW() - INTERVAL 1 DAY, NOW() + INTERVAL 1 DAY)", ("@r", rule));
            var (table, billno) = OpenBill();
            var payno = (string)Store.Api(O, "GetPayNo", "1").Data;
            Assert.True(CheckOutSum(O, billno, payno, table, "1", 30m, member.memberNo).State);
            Assert.Equal(30m, Store.Api(O, "GetGiftAmount", billno, table, payno).Data<decimal>());
            var given = Store.Api(O, "SaleSendTicket", member.memberNo, billno, table, payno, "0101", 30m);
            Assert.True(given.State, given.Msg);
            // Sending a second time must not add more, so the member still has exactly 2 coupons
            // named after the rule.
            Store.Api(O, "SaleSendTicket", member.memberNo, billno, table, payno, "0101", 30m);
            Assert.Equal(2, Store.Api("IMemberClientService", "GetAllTikets", member.memberNo, 1, 10).Data<List<TicketAll>>().Count(t => t.vch_ticketname == rule));
        }

        /// <summary>Confirms a bill in a domain of its own whose config turns IsDebug on, and hands back the log.</summary>
        public class DebugRun : MarshalByRefObject
        {
            /// <summary>
            /// Runs in the separate AppDomain: log4net is set up with a memory appender there, a
            /// bill is opened, and the rendered log messages are returned with the bill number as
            /// the last item.
            /// </summary>
            public string[] ConfirmedBillLog()
            {
                var memory = new log4net.Appender.MemoryAppender();
                log4net.Config.BasicConfigurator.Configure(memory);
                var (_, billno) = OpenBill();
                return memory.GetEvents().Select(e => e.RenderedMessage).Append(billno).ToArray();
            }
        }

        [Fact]
        public void WithIsDebugTheFullProcedureCallIsLoggedAndTheCheckTextFallsBack()
        {
            var config = System.IO.Path.GetTempFileName();
            var own = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            var text = System.IO.File.Exists(own) ? System.IO.File.ReadAllText(own) : "<configuration></configuration>";
            // Copies the current config (or an empty one) and inserts an IsDebug=1 setting right
            // after the opening configuration tag.
            System.IO.File.WriteAllText(config, text.Replace("<configuration>", "<configuration><appSettings><add key=\"IsDebug\" value=\"1\" /></appSettings>"));
            // The new domain shares the test base directory so it loads the same assemblies, but
            // reads the changed config.
            var domain = AppDomain.CreateDomain("IsDebug", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
            try
            {
                // DebugRun derives from MarshalByRefObject, so this call returns a proxy and
                // ConfirmedBillLog runs inside the IsDebug domain.
                var run = (DebugRun)domain.CreateInstanceAndUnwrap(typeof(DebugRun).Assembly.FullName, typeof(DebugRun).FullName);
                var logged = run.ConfirmedBillLog();
                var billno = logged.Last();
                // The log must contain the full procedure call for the bill with dish 1002 as a
                // Unicode string literal.
                Assert.Contains(logged, m => m.Contains("EXEC dbo.pr_wct_orderdish") && m.Contains("@billno = '" + billno + "'") && m.Contains("@dishno = N'1002'"));
            }
            finally
            {
                // Unloading the domain and deleting the temp config run even when the assertion
                // fails.
                AppDomain.Unload(domain);
                System.IO.File.Delete(config);
            }
            var stamp = new DateTime(2026, 1, 2, 3, 4, 5);
            // The dish number is trimmed of its spaces and the stamp written as year to second
            // digits with no separators, joined by a tab.
            Assert.Equal("1001\t20260102030405", Store.Call(O, "GetCheckText", " 1001 ", stamp));
        }
    }
}
