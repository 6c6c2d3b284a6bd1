// Stand-in for the platform's REST services (part 007, GarroZo): shop reconciliation over the
// payments it holds, and package cards (lookup and taking a card back).
using System;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace PlatformStub
{
    public sealed partial class PlatformServer
    {
        /// <summary>A period bound as the till sends it ("yyyyMMddHHmm", "yyyyMMdd HH:mm" or a day); an end covers its whole minute or day.</summary>
        static DateTime Bound(string text, bool end)
        {
            DateTime at;
            foreach (var f in new[] { "yyyyMMddHHmm", "yyyyMMdd HH:mm", "yyyyMMddHHmmss", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm" })
                if (DateTime.TryParseExact(text, f, CultureInfo.InvariantCulture, DateTimeStyles.None, out at))
                    return end ? at.AddMinutes(f.EndsWith("ss") ? 0 : 1) : at;
            foreach (var f in new[] { "yyyyMMdd", "yyyy-MM-dd" })
                if (DateTime.TryParseExact(text, f, CultureInfo.InvariantCulture, DateTimeStyles.None, out at))
                    return end ? at.AddDays(1) : at;
            return end ? DateTime.MaxValue : DateTime.MinValue;
        }

        System.Collections.Generic.List<Payment> InPeriod(JObject body)
        {
            string shop = S(body, "shopUniqueId");
            DateTime from = Bound(S(body, "fStartTime"), false), to = Bound(S(body, "fEndTime"), true);
            return Store.payments.Where(p => p.fShopCode == shop && p.time >= from && p.time < to).ToList();
        }

        /// <summary>queryPosAccountCheck: money taken per pay type, and coupons/packages verified, each with a "total" row.</summary>
        string QueryPosAccountCheck(JObject body)
        {
            var pays = InPeriod(body).Where(p => p.fOrderType == "4").ToList();
            var payment = new JArray();
            var verification = new JArray();
            foreach (var g in pays.GroupBy(p => p.fPayType).OrderBy(g => g.Key))
            {
                long fee = g.Sum(p => p.fFee);
                int count = g.Where(p => p.kind == "pay").Select(p => p.fOrderNum).Distinct().Count();
                string name = PayNames.ContainsKey(g.Key) ? PayNames[g.Key] : g.First().fPayName;
                if (g.Key == "2" || g.Key == "4")
                    verification.Add(new JObject { ["fPayName"] = name, ["fPayType"] = g.Key, ["fPayMoney"] = fee, ["fOrderCount"] = count });
                else
                    payment.Add(new JObject { ["fPayName"] = name, ["fPayType"] = g.Key, ["fFee"] = fee, ["fOrderCount"] = count });
            }
            Func<Payment, bool> verified = p => p.fPayType == "2" || p.fPayType == "4";
            payment.Add(new JObject
            {
                ["fPayName"] = "合计", ["fPayType"] = "total", ["fFee"] = pays.Where(p => !verified(p)).Sum(p => p.fFee),
                ["fOrderCount"] = pays.Where(p => !verified(p) && p.kind == "pay").Select(p => p.fOrderNum).Distinct().Count(),
            });
            verification.Add(new JObject
            {
                ["fPayName"] = "合计", ["fPayType"] = "total", ["fPayMoney"] = pays.Where(verified).Sum(p => p.fFee),
                ["fOrderCount"] = pays.Where(p => verified(p) && p.kind == "pay").Select(p => p.fOrderNum).Distinct().Count(),
            });
            var request = new JObject
            {
                ["fStartTime"] = S(body, "fStartTime"), ["fEndTime"] = S(body, "fEndTime"), ["shopUniqueId"] = S(body, "shopUniqueId"),
                ["fShopName"] = Store.Shop(S(body, "shopUniqueId")).fShopName,
            };
            return Ok(new JObject { ["payment"] = payment, ["verification"] = verification, ["request"] = request });
        }

        /// <summary>listPOSRechargePayInfo: totals per order type (4 goods sales, 2 packages) and per pay type, income (0) and paid out (1).</summary>
        string ListPosRechargePayInfo(JObject body)
        {
            var pays = InPeriod(body);
            var orderTypes = new JArray(pays.GroupBy(p => p.fOrderType).OrderBy(g => g.Key).Select(g => new JObject
            {
                ["fOrderType"] = g.Key, ["fTotalCount"] = g.Select(p => p.fOrderNum).Distinct().Count(), ["fTotalMoney"] = g.Sum(p => p.fFee),
            }));
            var payTypes = new JArray(pays.GroupBy(p => new { p.fOrderType, p.fPayType, out_ = p.fFee < 0 }).OrderBy(g => g.Key.fOrderType).ThenBy(g => g.Key.fPayType)
                .Select(g => new JObject
                {
                    ["fOrderType"] = g.Key.fOrderType, ["fPayType"] = g.Key.fPayType, ["fOptType"] = g.Key.out_ ? "1" : "0",
                    ["fPayName"] = PayNames.ContainsKey(g.Key.fPayType) ? PayNames[g.Key.fPayType] : g.First().fPayName,
                    ["fTotalCount"] = g.Select(p => p.fOrderNum).Distinct().Count(),
                    ["fTotalMoney"] = Math.Abs(g.Key.fPayType == "3" ? g.Sum(p => p.fIntegral) : g.Sum(p => p.fFee)),
                }));
            var rows = new JObject
            {
                ["shopName"] = Store.Shop(S(body, "shopUniqueId")).fShopName, ["startTime"] = S(body, "fStartTime"), ["endTime"] = S(body, "fEndTime"),
                ["operTime"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), ["orderTypeList"] = orderTypes, ["payTypeList"] = payTypes,
                ["totalCashMoney"] = pays.Where(p => p.fPayType == "8").Sum(p => p.fFee), ["income"] = Yuan(pays.Sum(p => p.fFee)),
            };
            return Ok(new JObject { ["rows"] = rows });
        }

        PackageCard FindCard(string id)
        {
            if (string.IsNullOrEmpty(id)) return null;
            var m = Store.FindMember(id);
            return Store.packageCards.Find(c => c.fCardCode == id || c.fDarkCode == id || c.fOrderNum == id || c.fMainId == id)
                ?? (m == null ? null : Store.packageCards.Find(c => c.fCusCode == m.fCusCode && c.state == "0"));
        }

        /// <summary>queryPackageAndCusInfoByPOS: a package card by card/dark code or its member's phone, its rewards paged 10 at a time.</summary>
        string QueryPackageCard(JObject body)
        {
            var card = FindCard(S(body, "queryTypeNum")) ?? FindCard(S(body, "darkCode"));
            if (card == null) return Fail("未找到套餐卡");
            if (card.state == "1") return Fail("套餐卡已退");
            var m = Store.FindMember(card.fCusCode);
            int page = Math.Max(1, (int)L(body, "PageNum"));
            var bean = new JObject
            {
                ["fCardCode"] = card.fCardCode, ["fCusCode"] = card.fCusCode ?? "", ["fCusPhone"] = m?.fPhone ?? "", ["fCusName"] = m?.fCusName ?? "",
                ["fShopName"] = Store.ShopName(card.fShopCode), ["fShopUserCode"] = card.fShopUserCode ?? "",
                ["fShopUserName"] = card.fShopUserName ?? "", ["fTicketName"] = card.fTicketName ?? "", ["fPackageType"] = card.fPackageType,
                ["fPrice"] = card.fPrice, ["fIntegral"] = card.fIntegral, ["fOldee"] = card.fOldee, ["fee"] = card.fee,
                ["fMainId"] = card.fMainId ?? "", ["fOrderNum"] = card.fOrderNum ?? "", ["fPackageCode"] = card.fPackageCode ?? "",
                ["fCancelType"] = card.fCancelType, ["fUseType"] = "1", ["makertingCount"] = (card.rewards.Count + 9) / 10,
                ["marketingRewordDetail"] = JArray.FromObject(card.rewards.Skip((page - 1) * 10).Take(10)),
                ["multipleCardProjectList"] = JArray.FromObject(card.projects),
                ["cardInfoBean"] = new JObject { ["fCardCode"] = card.fCardCode, ["fDarkCode"] = card.fDarkCode ?? "", ["fCusCode"] = card.fCusCode ?? "" },
            };
            return Ok(new JObject { ["posPackageBean"] = bean });
        }

        /// <summary>QueryCusPackageInfoByCode: the package of a card by its code (fMcardCode) or dark code (fCardCode).</summary>
        string QueryCusPackageInfoByCode(JObject body)
        {
            var card = FindCard(S(body, "fMcardCode")) ?? FindCard(S(body, "fCardCode"));
            if (card == null) return Fail("未找到套餐卡");
            return Ok(new JObject
            {
                ["packageInfo"] = new JObject
                {
                    ["fCardCode"] = card.fCardCode, ["fCusCode"] = card.fCusCode ?? "", ["fPackageCode"] = card.fPackageCode ?? "", ["fTicketName"] = card.fTicketName ?? "",
                    ["fee"] = card.fee, ["fOldee"] = card.fOldee, ["fStartTime"] = card.fStartTime, ["fEndTime"] = card.fEndTime, ["fState"] = card.state,
                },
            });
        }

        /// <summary>packageRefundByOrderNum: takes a package card back, paying out the money and taking back the points given at sale.</summary>
        string PackageRefund(JObject body)
        {
            var detail = (body["packageReturnDetail"] as JArray)?.FirstOrDefault() as JObject;
            if (detail == null) return Fail("退卡明细不能为空");
            var card = FindCard(S(body, "fOrderNum")) ?? FindCard(S(detail, "fCusPackageCode"));
            if (card == null) return Fail("未找到套餐卡");
            if (card.state == "1") return Fail("套餐卡已退");
            long money = L(detail, "fReturnMoney"), points = L(detail, "fReturnInteger");
            if (money < 0 || money > card.fPrice) return Fail("退卡金额不可大于卡原销售价");
            if (points < 0 || points > card.fIntegral) return Fail("退卡积分不可大于销售积分");
            var m = Store.FindMember(card.fCusCode);
            if (points > 0 && (m == null || m.points < points)) return Fail("会员积分不足");
            if (m != null) m.points -= points;
            card.state = "1";
            card.fee = 0;
            Store.payments.Add(new Payment
            {
                fOrderNumber = Store.NextNumber("R"), fOrderNum = card.fOrderNum ?? card.fCardCode, fShopCode = card.fShopCode, fPayType = "8", fPayName = "现金",
                fCardCode = card.fCardCode, fFee = -money, fIntegral = -points, fCusCode = card.fCusCode, fOperId = S(body, "fOperId"), kind = "refund", fOrderType = "2",
            });
            Changed();
            return Ok(new JObject
            {
                ["isPrint"] = "0", ["fCardCode"] = card.fCardCode, ["fCusCode"] = card.fCusCode ?? "", ["realRetreatMoney"] = money,
                ["retreatMoney"] = money.ToString(), ["payList"] = new JArray(new JObject { ["payType"] = "8", ["payName"] = "现金", ["payMoney"] = money }),
            }, "退卡成功");
        }
    }
}
