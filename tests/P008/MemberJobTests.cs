using System;
using System.Collections.Generic;
using System.Linq;
using JalviNo.Dinner.SocketMiddleware.Model;
using JalviNo.Dinner.WCT3.ClientMiddleWare;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Till.Tests.P008
{
    /// <summary>The member jobs of MemberClientService, as remote calls against the stand-in store database.</summary>
    [Collection("P008")]
    public class MemberJobTests
    {
        /// <summary>
        /// Interface name passed to Store.Api and Store.Call for every member job here; order jobs
        /// name IOrderClientService directly.
        /// </summary>
        private const string M = "IMemberClientService";

        /// <summary>Logs a new member in by phone, which registers it.</summary>
        internal static MemberInfo NewMember(string phone = null)
        {
            // Without a phone, a fresh one from Store.Unique is used; the openid, SX id and
            // nickname below are all built from it, so tests can look the member up again by any
            // of them.
            phone = phone ?? Store.Unique("139");
            var login = Store.Api(M, "LoginRegist", new LoginViewModel
            {
                PhoneNo = phone, SXId = "sx" + phone, OpenId = "op" + phone, NickName = "Member " + phone, Sex = "1", Birthday = "1990-01-02", BranchNo = "0101",
            });
            // A refused login fails the test with the job's own message as the failure text.
            Assert.True(login.State, login.Msg);
            return login.Data<MemberInfo>();
        }

        /// <summary>
        /// GetMemberMini takes the member number in its third argument; the raw result goes through
        /// a JToken to reach MemberInfoMini, and only its amount (the stored value) is returned.
        /// </summary>
        private static decimal Balance(string memberno) =>
            JToken.FromObject(Store.Call(M, "GetMemberMini", "", "", memberno, "")).ToObject<MemberInfoMini>().amount;

        [Fact]
        public void LoginRegistersANewMemberByPhoneAndFindsItAgain()
        {
            var phone = Store.Unique("139");
            var member = NewMember(phone);
            Assert.False(string.IsNullOrEmpty(member.memberNo));
            Assert.Equal("Member " + phone, member.vip_name);
            // A member just opened by phone comes back with PCode "0".
            Assert.Equal("0", member.PCode);
            // Logging in the same phone again must return the same member number, so a second
            // LoginRegist finds the member rather than opening another.
            Assert.Equal(member.memberNo, NewMember(phone).memberNo);

            // Looks the member up by the openid, phone and SX id that NewMember derived from the
            // phone, leaving the member-number argument empty.
            var found = Store.Api(M, "GetMemberInfo", "op" + phone, phone, "", "sx" + phone);
            Assert.True(found.State, found.Msg);
            Assert.Equal(member.memberNo, found.Data<MemberInfo>().memberNo);
            var forBind = Store.Api(M, "GetMemberInfoForBind", phone);
            Assert.True(forBind.State, forBind.Msg);
            // Only checks that the member number appears somewhere in the serialized data, so no
            // shape of the bind result is assumed.
            Assert.Contains(member.memberNo, JsonConvert.SerializeObject(forBind.Data));

            // On plaza v5 a new member is opened in branch "0000", whatever branch the caller gives.
            var context = Store.NewContext();
            context.Isplazav5 = true;
            ClientContext.Current = context;
            try
            {
                var v5 = NewMember();
                Assert.Equal("0000", Store.Sql("SELECT ch_branchno FROM t_m_member WHERE vch_memberno = @m", ("@m", v5.memberNo)));
            }
            finally
            {
                // Restoring a fresh context matters because ClientContext.Current is shared;
                // without it, tests run afterwards would still open members under plaza v5 rules.
                ClientContext.Current = Store.NewContext();
            }
        }

        [Fact]
        public void ALoginWithNoPhoneAndNoOpenidIsRefused()
        {
            // Registration with the WeChat openid (oper type 9) has neither id to open a card with.
            var login = Store.Api(M, "LoginRegist", new LoginViewModel { PhoneNo = "", OpenId = "", SXId = Store.Unique("sx"), NickName = "Nobody", OperType = "9" });
            Assert.False(login.State);
            // The refusal comes back as State false carrying this exact message text, which the
            // test pins.
            Assert.Equal("Object reference not set to an instance of an object", login.Msg);
        }

        [Fact]
        public void MemberChangeBindMovesTheOpenidToTheMember()
        {
            var member = NewMember();
            // After the bind the member's stored openid must be "sx-new", checked directly in
            // t_m_member.
            var bind = Store.Api(M, "MemberChangeBind", "sx-new", "", "S001", member.memberNo, member.memberNo, "2", "", "sx-new");
            Assert.True(bind.State, bind.Msg);
            Assert.Equal("sx-new", Store.Sql("SELECT vch_openid FROM t_m_member WHERE vch_memberno = @m", ("@m", member.memberNo)));
        }

        [Fact]
        public void RechargeThenStoredValuePayLeavesTheRestOnTheCard()
        {
            var member = NewMember();
            // Recharges 100 with a present of 0 and no plan, so the balance is exactly 100.
            var recharge = Store.Api(M, "RechargeOrPay", "0101", "sx-unused", "", 100m, 0m, Store.Unique("WXF"), "", "", 0, "5", "0", member.memberNo);
            Assert.True(recharge.State, recharge.Msg);
            Assert.Equal(100m, Balance(member.memberNo));

            // A stored-value checkout of 30 names the member inside a JSON payload; 100 − 30
            // leaves 70 on the card.
            var pay = Store.Api("IOrderClientService", "CheckOutPay", Store.Unique("P"), 30m, JsonConvert.SerializeObject(new { memberNo = member.memberNo }), "0101");
            Assert.True(pay.State, pay.Msg);
            Assert.Equal(70m, Balance(member.memberNo));

            // The histories list both.
            Assert.Equal(100m, Store.Api(M, "GetDepositlList", member.memberNo, 1, 10).Data<List<DepositPay>>().Single().amount);
            // The pay history's single row records the balance left after paying, 70.
            Assert.Equal(70m, Store.Api(M, "GetDepositlPayList", member.memberNo, 1, 10).Data<List<DepositPay>>().Single().balance);
        }

        [Fact]
        public void ARechargePlanGivesItsBonusOnTopOfTheRecharge()
        {
            var member = NewMember();
            var plan = Store.Unique("DP");
            // A plan of deposit 100 with present 20, valid from a day ago to a day ahead, so it is
            // active when the test runs.
            Store.Sql("INSERT INTO t_m_deposit_present (ch_depositno, vch_name, num_deposit, num_present, dt_begin, dt_end) VALUES (@p, 'Hundred', 100, 20, NOW() - INTERVAL 1 DAY, NOW() + INTERVAL 1 DAY)", ("@p", plan));
            Assert.Contains(Store.Api(M, "GetDepositPresent", member.memberNo, "0101", 0m).Data<List<MemberDepositPresent>>(), p => p.ch_depositno == plan);
            // GetPresent for a 100 recharge must find the plan's present of 20.
            var present = decimal.Parse(Store.Api(M, "GetPresent", member.memberNo, 100m).Data.ToString());
            Assert.Equal(20m, present);
            // The offer's coupons: two cash coupons and a dish coupon, listed before and issued with the recharge.
            var favno = Store.Unique("F");
            Store.Sql("INSERT INTO t_m_dishfav_define (ch_dishfavno, vch_dishfavname, ch_dishno) VALUES (@f, 'Free tea', '2001')", ("@f", favno));
            // Two cash coupons of 5 off with a limit of 20, valid 30 days.
            Store.Sql("INSERT INTO t_m_deposit_present_ticket (ch_depositno, vch_ticketname, num_amt, num_limit, int_num, int_days) VALUES (@p, 'Five off', 5, 20, 2, 30)", ("@p", plan));
            // One dish coupon of type '2' for the free-tea dish favour, valid 7 days.
            Store.Sql("INSERT INTO t_m_deposit_present_ticket (ch_depositno, ch_deposittype, ch_dishfavno, int_num, int_days) VALUES (@p, '2', @f, 1, 7)", ("@p", plan), ("@f", favno));
            // The preview lists two entries for the plan's two coupon definitions.
            Assert.Equal(2, Store.Api(M, "GetAllTiketsPreView", plan, "").Data<List<TicketAll>>().Count);
            // The present of 20 and the plan number are passed with the recharge, so the card ends
            // at 100 + 20 = 120.
            Assert.True(Store.Api(M, "RechargeOrPay", "0101", "", "", 100m, present, Store.Unique("WXF"), "", plan, 0, "5", "0", member.memberNo).State);
            Assert.Equal(120m, Balance(member.memberNo));
            var coupons = Store.Api(M, "GetAllTikets", member.memberNo, 1, 10).Data<List<TicketAll>>();
            // Only the two cash coupons appear in this list, each ending 30 days from today; the
            // dish coupon is checked through GetDishFavTikets below.
            Assert.Equal(new[] { (5m, 20m, DateTime.Today.AddDays(30).ToString("yyyy-MM-dd")), (5m, 20m, DateTime.Today.AddDays(30).ToString("yyyy-MM-dd")) },
                coupons.Select(t => (t.ticket_amt, t.num_amt, t.dt_end)));
            // The dish coupon ends 7 days from today, matching int_days of its definition.
            Assert.Equal(DateTime.Today.AddDays(7).ToString("yyyy-MM-dd"), Store.Api(M, "GetDishFavTikets", member.memberNo, "2001", "0101").Data<List<DishFavTicket>>().Single(t => t.ch_dishfavno == favno).dt_end);
        }

        [Fact]
        public void APaymentAboveTheBalanceIsRefusedByTheNRow()
        {
            var member = NewMember();
            Store.Api(M, "RechargeOrPay", "0101", "", "", 50m, 0m, Store.Unique("WXF"), "", "", 0, "5", "0", member.memberNo);
            // Paying 80 against a balance of 50 must be refused with a non-empty message and leave
            // the balance at 50.
            var pay = Store.Api("IOrderClientService", "CheckOutPay", Store.Unique("P"), 80m, JsonConvert.SerializeObject(new { memberNo = member.memberNo }), "0101");
            Assert.False(pay.State);
            Assert.False(string.IsNullOrEmpty(pay.Msg));
            Assert.Equal(50m, Balance(member.memberNo));
        }

        [Fact]
        public void PlusMembershipIsBoughtAndUsedAtCheckout()
        {
            var plus = Store.Unique("PL");
            // A plus type priced 99 for 30 days with discount 90, keyed by a unique id so the type
            // list can be searched for it.
            Store.Sql("INSERT INTO t_m_plus_type (plus_id, plus_name, num_price, int_days, int_discount) VALUES (@p, 'Plus', 99, 30, 90)", ("@p", plus));
            Assert.Contains(Store.Api(M, "GetPlusMemberTypes").Data<List<MPlusType>>(), t => t.plus_id == plus);
            var member = NewMember();
            var buy = Store.Api(M, "BuyPlusMember", member.memberNo, "", plus, Store.Unique("T"), DateTime.Now);
            Assert.True(buy.State, buy.Msg);
            // After buying, the member's plus_state reads "1".
            Assert.Equal("1", Store.Api(M, "GetMemberInfo", "", "", member.memberNo, "").Data<MemberInfo>().plus_state);
            // An unknown plus type id is refused.
            Assert.False(Store.Api(M, "BuyPlusMember", member.memberNo, "", "NO-SUCH-PLUS", Store.Unique("T"), DateTime.Now).State);
        }

        [Fact]
        public void CheckoutPointsAreAddedListedAndSpent()
        {
            var member = NewMember();
            var payno = Store.Unique("P");
            // Checkout of amount 30 gives 30 points, the only row in the point list.
            var add = Store.Api(M, "CheckOutPoint", payno, member.memberNo, 30m, "0101", 30m);
            Assert.True(add.State, add.Msg);
            Assert.Equal(30m, Store.Api(M, "GetPointList", member.memberNo, 1, 10).Data<List<Point>>().Single().point_after);
            // Lottery sign adds 5 and point pay spends 10, so 30 + 5 − 10 = 25 must be on the
            // first row of the list.
            Assert.True(Store.Api(M, "LotterySignPoint", member.memberNo, 5m, "3").State);
            Assert.True(Store.Api(M, "PointPay", member.memberNo, 10m, "4", Store.Unique("P"), "", "0101").State);
            Assert.Equal(25m, Store.Api(M, "GetPointList", member.memberNo, 1, 10).Data<List<Point>>().First().point_after);

            // The payment number doubles as the memo, so the inserted change rule can be picked
            // out of the list and must report the member's current 25 points.
            Store.Sql("INSERT INTO t_m_type_point_change (ch_typeno, num_point, num_amt, vch_memo) VALUES ('WX', 20, 2, @memo)", ("@memo", payno));
            Assert.Contains(Store.Api(M, "GetPointChange", member.memberNo).Data<List<t_m_type_point_change>>(), c => c.vch_memo == payno && c.member_point == 25m);
        }

        [Fact]
        public void CouponsAreIssuedListedSharedAndGivenAway()
        {
            var member = NewMember();
            var other = NewMember();
            var today = DateTime.Today;
            // Issues two coupons of 10 to the member, both valid from today for 30 days.
            var sent = Store.Api(M, "SendTicket", member.memberNo, "Ten off", today, today.AddDays(30), 2m, 10m, 50m, today, today.AddDays(1).AddSeconds(-1), "test", 0m, "", "");
            Assert.True(sent.State, sent.Msg);
            var tickets = Store.Api(M, "GetAllTikets", member.memberNo, 1, 10).Data<List<TicketAll>>();
            Assert.Equal(2, tickets.Count);
            var info = Store.Api(M, "GetTicketInfo", member.memberNo, tickets[0].ticketno);
            Assert.Equal(10m, info.Data<Ticket>().ticket_amt);
            // GetTikets for a spend of 60 must return coupons of one amount only.
            Assert.Single(Store.Api(M, "GetTikets", member.memberNo, 60m, "0101").Data<List<Ticket>>().Select(t => t.ticket_amt).Distinct());

            // Gives the first coupon to the other member, leaving one coupon each.
            var given = Store.Api(M, "SendTicketPresent", member.memberNo, other.memberNo, tickets[0].vch_tickettype, tickets[0].ticketno, tickets[0].int_id.ToString());
            Assert.True(given.State, given.Msg);
            Assert.Single(Store.Api(M, "GetAllTikets", member.memberNo, 1, 10).Data<List<TicketAll>>());
            Assert.Single(Store.Api(M, "GetAllTikets", other.memberNo, 1, 10).Data<List<TicketAll>>());

            // The other member shares a coupon, referencing the member's second coupon, which
            // brings the other member's list to two.
            var shared = Store.Api(M, "SendTicketShare", other.memberNo, "Shared", today, today.AddDays(7), 1m, 5m, 0m, today, today.AddDays(1).AddSeconds(-1), "share", "1", tickets[1].ticketno, member.memberNo);
            Assert.True(shared.State, shared.Msg);
            Assert.Equal(2, Store.Api(M, "GetAllTikets", other.memberNo, 1, 10).Data<List<TicketAll>>().Count);
        }

        [Fact]
        public void CompanyMemberTypesAndPrivilegesAreRead()
        {
            var member = NewMember();
            Assert.Equal("Demo Restaurant", Store.Api(M, "GetCompanyInfo").Data<ClientHQConfigModel>().vch_company);
            Assert.Contains(Store.Api(M, "GetMemberTypes").Data<List<VipTypeInfo>>(), t => t.ch_typeno == "WX");
            var privilege = Store.Api(M, "GetPrivilege", member.memberNo);
            Assert.True(privilege.State, privilege.Msg);
            // The privilege limit date comes back as a yyyy-MM-dd string.
            Assert.Matches(@"^\d{4}-\d{2}-\d{2}$", privilege.Data<Privilege>().dt_limit);
            Assert.Contains(Store.Api(M, "GetTicketTypeSetting").Data<List<TicketTypeSetting>>(), t => t.vch_tickettype == "1");
        }

        [Fact]
        public void CommissionComesFromReferredMembersSpending()
        {
            var member = NewMember();
            var referred = Store.Unique("138");
            // Refers a phone number, which is then registered as the friend.
            Store.Sql("INSERT INTO t_m_referral (vch_memberno, vch_tel, vch_name) VALUES (@m, @t, 'Friend')", ("@m", member.memberNo), ("@t", referred));
            var friend = NewMember(referred);
            // The friend's spending of 200 earned 10 in commission for the member, which both
            // commission jobs must report.
            Store.Sql("INSERT INTO t_m_commission (vch_memberno, vch_from_memberno, num_consume, num_commission) VALUES (@m, @f, 200, 10)", ("@m", member.memberNo), ("@f", friend.memberNo));
            var situation = Store.Api(M, "GetCommissionSituation", member.memberNo).Data<CommissionSituation>();
            Assert.Equal(10m, situation.ReCashAmt);
            Assert.Equal(10m, Store.Api(M, "GetCommissionEtc", member.memberNo).Data<List<ConsumptionMemberInfo>>().Single().num_commission);
            Assert.True(Store.Api(M, "GetCommissionUnregistered", member.memberNo).State);
        }

        [Fact]
        public void SecondaryCardsAreBoundListedAndUnbound()
        {
            var phone = Store.Unique("137");
            var member = NewMember(phone);
            var openid = Store.Unique("wx");
            // The member's number must appear among the cards that can be bound to its phone.
            Assert.Contains(member.memberNo, JsonConvert.SerializeObject(Store.Api(M, "GetCanBindSecCards", phone).Data));
            var bind = Store.Api(M, "BindSecCards", member.memberNo, openid);
            Assert.True(bind.State, bind.Msg);
            // After binding, the openid lists exactly this member as its secondary card; after
            // unbinding, none.
            Assert.Equal(member.memberNo, Store.Api(M, "GetSeccards", openid).Data<List<MemberInfo>>().Single().memberNo);
            Assert.True(Store.Api(M, "UnBindSecCards", member.memberNo, openid).State);
            Assert.Empty(Store.Api(M, "GetSeccards", openid).Data<List<MemberInfo>>());
        }

        [Fact]
        public void StoreConfigIsSavedAndReadBack()
        {
            var saved = Store.Api("IOrderClientService", "SaveConfig", "2", "3", "1", "tip", true);
            Assert.True(saved.State, saved.Msg);
            var config = Store.Api("IOrderClientService", "GetConfig").Data<ClientConfigModel>();
            // The four strings saved above must come back as shop mode, pay mode, fast mode and
            // pickup tip, in that order.
            Assert.Equal(("2", "3", "1", "tip"), (config.shopmode, config.paymode, config.fastmode, config.qucantip));
            // Updates the shared parameter table directly, so every later reader of GetHQConfig
            // sees M-HQ as the merchant code.
            Store.Sql("UPDATE t_wx_parameter SET vch_value = 'M-HQ' WHERE vch_parameter = 'sisspay_id_hq'");
            Assert.Equal("M-HQ", Store.Api("IOrderClientService", "GetHQConfig").Data<ClientHQConfigModel>().EvmetorPayMerchantCode);
        }
    }
}
