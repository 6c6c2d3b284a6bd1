// Stand-in for the platform's REST services (part 007, GarroZo): the data the stand-in keeps.
// Shops, members with stored value and points, coupons and packages, orders, payments, the
// buyers' payment codes (wallets) and desks. Amounts are in cents, as the till sends them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace PlatformStub
{
    public class Shop
    {
        public string shopUniqueId;
        public string fShopName;
        /// <summary>Points worth one yuan (the "ratio" the till reads).</summary>
        public int pointsPerYuan = 100;
        /// <summary>Pay types the shop has switched off (status "0" in posPayInfoVos).</summary>
        public List<string> disabledPayTypes = new List<string>();
        /// <summary>Other tender types the shop accepts (otherPayInfo).</summary>
        public List<OtherPayType> otherPayTypes = new List<OtherPayType>();
        public bool allowDiscount = true;
        /// <summary>Lowest rate a manual discount may reach (0.5 = half price).</summary>
        public decimal minDiscount = 0.5m;
        public int storeFirst = 1;
        public string fPayChannel = "0";
    }

    public class OtherPayType
    {
        public string payType;
        public string fPayName;
    }

    public class Member
    {
        public string fCusCode;
        public string fCusName;
        public string fPhone;
        public string fCardNo;
        public string fGradeCode;
        public string fGradeName;
        public long balance;
        public long givenBalance;
        public long points;
        public string fRegisterShop;
        public int fState = 1;
        public long fUpHp;
        public string fCreatetime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
    }

    /// <summary>A coupon (payType "2") or a package (payType "4"); fee is its face or left value.</summary>
    public class Coupon
    {
        public string fTicketCode;
        public string fTicketName;
        public string payType = "2";
        public long fee;
        public int fLowMoney;
        /// <summary>Owner; empty for an anonymous coupon.</summary>
        public string fCusCode;
        /// <summary>"0" free, "1" held by the order in orderNum, "2" used.</summary>
        public string state = "0";
        public string orderNum;
        public string fIsUseWithAccount = "1";
        public string fIsUseWithPackage = "1";
        public string fIsApportionment = "0";
        public string fMainId;
    }

    public class Goods
    {
        public string fGoodsNum;
        public string fGoodsName;
        public int fGoodsPrice;
        public int fVipPrice;
        public double fGoodsCount = 1;
        public string fSizeName;
        public string fPriceSignName;
    }

    public class Order
    {
        public string fOrderNum;
        public string fShopCode;
        public string fThirdOrderNum;
        public string fDeskNo;
        public string fTaskNum;
        public string fBusinessModel = "1";
        public string fCusCode;
        /// <summary>Order amount at normal prices.</summary>
        public long amount;
        public List<Goods> goods = new List<Goods>();
        /// <summary>"normal" or "member" prices.</summary>
        public string priceMode = "normal";
        /// <summary>Manual discount rate, 1 = none.</summary>
        public decimal discount = 1m;
        /// <summary>"0" unpaid, "1" paid.</summary>
        public string status = "0";
        public bool verified;
        public string settlementNo;
        public string modifyTime;
        /// <summary>A scanned-code settlement waiting for the buyer (WAIT_BUYER_PAY).</summary>
        public Settlement pending;
    }

    public class Settlement
    {
        public string settlementNo;
        public string fCusCode;
        public string fOperId;
        public List<Tender> tenders = new List<Tender>();
        public long change;
    }

    /// <summary>One tender as the till sends it (PaySubInfoList).</summary>
    public class Tender
    {
        public string fCardCode;
        public string fTicketName;
        public string payFlag;
        public string fPayType;
        public string fPayName;
        public string fFeeAll;
        public string fIntegral;
        public string fIsApportionment;
        public string fIsUseWithAccount;
        public string fIsUseWithPackage;
        public string fMainId;
        public long fFee;
        public bool fIsOtherPay;
    }

    /// <summary>A settled tender; kind "pay", or "refund" for a reversal (negative fee).</summary>
    public class Payment
    {
        public string fOrderNumber;
        public string fOrderNum;
        public string fShopCode;
        public string fPayType;
        public string fPayName;
        public string fCardCode;
        public long fFee;
        public long fIntegral;
        public string fCusCode;
        public string fOperId;
        public string kind = "pay";
        /// <summary>"4" an order's payment, "2" a package (card) refund.</summary>
        public string fOrderType = "4";
        public DateTime time = DateTime.Now;
    }

    /// <summary>A buyer's payment code (WeChat or Alipay wallet).</summary>
    public class Wallet
    {
        public string authCode;
        public string channel;
        public long balance;
        /// <summary>The buyer must confirm: the first settlement answers WAIT_BUYER_PAY.</summary>
        public bool needPassword;
        /// <summary>The buyer declines when asked to confirm.</summary>
        public bool declines;
    }

    /// <summary>A package card sold to a member, which the till may take back (退卡).</summary>
    public class PackageCard
    {
        public string fCardCode;
        public string fDarkCode;
        public string fCusCode;
        public string fPackageCode;
        public string fTicketName;
        public string fPackageType = "1";
        public string fShopCode;
        public string fShopUserCode;
        public string fShopUserName;
        public string fMainId;
        public string fOrderNum;
        /// <summary>Price paid, points given at sale, value at sale and value left.</summary>
        public long fPrice;
        public long fIntegral;
        public long fOldee;
        public long fee;
        public string fCancelType = "1";
        /// <summary>"0" in use, "1" taken back.</summary>
        public string state = "0";
        /// <summary>Valid from / to (yyyyMMdd), empty for no limit.</summary>
        public string fStartTime = "";
        public string fEndTime = "";
        public List<Reward> rewards = new List<Reward>();
        /// <summary>The package's projects, listed by the package plan.</summary>
        public List<Project> projects = new List<Project>();
    }

    public class Project
    {
        public string fGoodName;
        public string fShowValue;
        public string fShowTime;
        public string fState;
    }

    public class Reward
    {
        public string fExecLogId;
        public string fRewardType;
        public string fRewardValue;
        public string fResult;
        public string countName;
    }

    public class Employee
    {
        public string fEmployeeCode;
        public string fEmployeeName;
        public string shopUniqueId;
    }

    public class Desk
    {
        public string shopUniqueId;
        public string cusCode;
        public string deskName;
    }

    public class Store
    {
        public string appKey = "YOUR_APP_KEY";
        public string appSecret = "YOUR_APP_SECRET";
        public List<Shop> shops = new List<Shop>();
        public List<Member> members = new List<Member>();
        public List<Coupon> coupons = new List<Coupon>();
        public List<Order> orders = new List<Order>();
        public List<Payment> payments = new List<Payment>();
        public List<Wallet> wallets = new List<Wallet>();
        public List<Employee> employees = new List<Employee>();
        public List<Desk> desks = new List<Desk>();
        public List<PackageCard> packageCards = new List<PackageCard>();
        public int sequence;

        public static Store Load(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return new Store();
            return JsonConvert.DeserializeObject<Store>(File.ReadAllText(path)) ?? new Store();
        }

        public void Save(string path)
        {
            if (string.IsNullOrEmpty(path)) return;
            File.WriteAllText(path, JsonConvert.SerializeObject(this, Formatting.Indented));
        }

        /// <summary>Adds the lists of a seed to this store; keys already held are replaced.</summary>
        public void Merge(Store seed)
        {
            if (!string.IsNullOrEmpty(seed.appKey)) appKey = seed.appKey;
            if (!string.IsNullOrEmpty(seed.appSecret)) appSecret = seed.appSecret;
            Replace(shops, seed.shops, s => s.shopUniqueId);
            Replace(members, seed.members, m => m.fCusCode);
            Replace(coupons, seed.coupons, c => c.fTicketCode);
            Replace(orders, seed.orders, o => o.fOrderNum);
            Replace(wallets, seed.wallets, w => w.authCode);
            Replace(employees, seed.employees, e => e.shopUniqueId + "/" + e.fEmployeeCode);
            Replace(desks, seed.desks, d => d.shopUniqueId + "/" + d.cusCode);
            Replace(packageCards, seed.packageCards, p => p.fCardCode);
            payments.AddRange(seed.payments);
        }

        static void Replace<T>(List<T> into, List<T> from, Func<T, string> key)
        {
            foreach (var item in from)
            {
                into.RemoveAll(x => key(x) == key(item));
                into.Add(item);
            }
        }

        public string NextNumber(string prefix)
        {
            sequence++;
            return prefix + DateTime.Now.ToString("yyyyMMdd") + sequence.ToString("D5");
        }

        public Shop Shop(string code)
        {
            var shop = shops.Find(s => s.shopUniqueId == code);
            if (shop == null)
            {
                shop = new Shop { shopUniqueId = code, fShopName = code };
                shops.Add(shop);
            }
            return shop;
        }

        public string ShopName(string code)
        {
            return shops.Find(s => s.shopUniqueId == code)?.fShopName ?? code ?? "";
        }

        /// <summary>A member by code, phone or card number.</summary>
        public Member FindMember(string id)
        {
            if (string.IsNullOrEmpty(id)) return null;
            return members.Find(m => m.fCusCode == id) ?? members.Find(m => m.fPhone == id) ?? members.Find(m => m.fCardNo == id);
        }

        public Order FindOrder(string shop, string num)
        {
            if (string.IsNullOrEmpty(num)) return null;
            return orders.Find(o => (string.IsNullOrEmpty(shop) || o.fShopCode == shop)
                && (o.fOrderNum == num || o.settlementNo == num || o.fThirdOrderNum == num || (o.pending != null && o.pending.settlementNo == num)));
        }

        /// <summary>The amount the order costs now: member prices, then the manual discount.</summary>
        public long OrderMoney(Order o)
        {
            long money = o.amount;
            if (o.priceMode == "member")
                money -= (long)o.goods.Where(g => g.fVipPrice > 0 && g.fVipPrice < g.fGoodsPrice).Sum(g => (g.fGoodsPrice - g.fVipPrice) * g.fGoodsCount);
            return (long)Math.Round(money * o.discount, MidpointRounding.AwayFromZero);
        }

        /// <summary>What the order's payments (less reversals) have settled.</summary>
        public long Settled(Order o)
        {
            return payments.Where(p => p.fOrderNum == o.fOrderNum && p.fShopCode == o.fShopCode).Sum(p => p.fFee);
        }
    }
}
