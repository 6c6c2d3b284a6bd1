/*
 * Checks, through the Store helper, rules that the member jobs depend on. Stored balances
 * round-trip through DESHelper encryption, and MemberCacheMgr keeps returning a cached member
 * until the entry is removed. Product flags on ClientContext change the result of a remote call.
 * Tests that replace the process-wide ClientContext.Current put a fresh Store context back in
 * finally, so later tests in the collection start from the default flags.
 */
using JalviNo.Dinner.SocketMiddleware.Model;
using JalviNo.Dinner.WCT3.ClientMiddleWare;
using Xunit;

namespace Till.Tests.P008
{
    /// <summary>The rules the member jobs rest on: balance encryption, the member cache, the product flags.</summary>
    [Collection("P008")]
    public class RuleTests
    {
        [Fact]
        public void BalancesRoundTripThroughTheirEncryptedForm()
        {
            var stored = DESHelper.MemAmountEncrypt(70.5m);
            // The encrypted text must not carry the plain digits, so 70.5 may not show up as "70".
            Assert.DoesNotContain("70", stored);
            Assert.Equal(70.5m, DESHelper.MemAmountDecrypt(stored));
            // An empty stored value reads back as a zero balance rather than failing.
            Assert.Equal(0m, DESHelper.MemAmountDecrypt(""));
        }

        [Fact]
        public void TheMemberCacheServesRepeatLookupsUntilTheMemberIsRemoved()
        {
            var member = MemberJobTests.NewMember();
            Assert.Equal(member.vip_name, MemberCacheMgr.GetMemberInfo("", "", member.memberNo, "").vip_name);
            // The rename goes straight to the table and bypasses the cache.
            Store.Sql("UPDATE t_m_member SET vch_name = 'Renamed' WHERE vch_memberno = @m", ("@m", member.memberNo));
            // The old name is returned even though the row now says Renamed, which shows the
            // lookup is served from the cache.
            Assert.Equal(member.vip_name, MemberCacheMgr.GetMemberInfo("", "", member.memberNo, "").vip_name);
            // Dropping the entry makes the next lookup read the renamed row.
            MemberCacheMgr.RemoveCacheMember(member.memberNo);
            Assert.Equal("Renamed", MemberCacheMgr.GetMemberInfo("", "", member.memberNo, "").vip_name);
        }

        [Fact]
        public void ProductFlagsAreOffUnlessTheConfigTurnsThemOn()
        {
            var fromConfig = ClientContext.FromConfig();
            // A context built from configuration has all four product flags off and names the
            // SqlClient provider.
            Assert.False(fromConfig.Isplazav5 || fromConfig.Iscyms3 || fromConfig.Isissrestv8 || fromConfig.IsFracnchisees);
            Assert.Equal("System.Data.SqlClient", fromConfig.ProviderName);

            var member = MemberJobTests.NewMember();
            var context = Store.NewContext();
            context.Iscyms3 = true;
            ClientContext.Current = context;
            try
            {
                // Only the Iscyms3 flag is switched on here, and with it the member lookup reports
                // PCode "1".
                Assert.Equal("1", Store.Api("IMemberClientService", "GetMemberInfo", "", "", member.memberNo, "").Data<MemberInfo>().PCode);
            }
            finally
            {
                ClientContext.Current = Store.NewContext();
            }
        }

        [Fact]
        public void OnPlazaV5TheBoothOfTheCallPicksItsOwnConfig()
        {
            var booth = Store.Unique("B");
            // Seeds a booth-specific config row whose paymode of 9 can be told apart from the
            // shop's default config.
            Store.Sql("INSERT INTO t_wct_config (vch_boothid, paymode, fastmode, shopmode, qucantip, isempcheck) VALUES (@b, '9', '0', '1', '', 0)", ("@b", booth));
            var context = Store.NewContext();
            context.Isplazav5 = true;
            ClientContext.Current = context;
            try
            {
                // A call without a booth marker does not pick up that row.
                Assert.NotEqual("9", Store.Api("IOrderClientService", "GetConfig").Data<ClientConfigModel>().paymode);
                // Prefixing the argument with the booth marker selects the row seeded for that
                // booth.
                Assert.Equal("9", Store.Api("IOrderClientService", "GetConfig", "[evmetor_sno]" + booth).Data<ClientConfigModel>().paymode);
            }
            finally
            {
                // Frees the CallContext slot of that name, so a booth number stored there cannot
                // reach calls made by later tests.
                System.Runtime.Remoting.Messaging.CallContext.FreeNamedDataSlot("evmetor_sno");
                ClientContext.Current = Store.NewContext();
            }
        }
    }
}
