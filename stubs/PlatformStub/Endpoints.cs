// Stand-in for the platform's REST services (part 007, GarroZo): the answers of each path, in
// the shapes the 007 models deserialise, worked out from the data in the Store.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;
using QRCoder;

namespace PlatformStub
{
    public sealed partial class PlatformServer
    {
        static readonly string[] PayTypes = { "10", "1", "2", "3", "4", "5", "6", "7", "8", "9", "XX" };

        static readonly Dictionary<string, string> PayNames = new Dictionary<string, string>
        {
            ["10"] = "砍价金额", ["1"] = "账户余额", ["2"] = "优惠券", ["3"] = "积分", ["4"] = "套餐",
            ["5"] = "线上支付", ["6"] = "支付宝", ["7"] = "银联卡", ["8"] = "现金", ["9"] = "POS支付", ["XX"] = "抹零",
        };

        string Dispatch(string key, JObject body, string shopHeader)
        {
            switch (key)
            {
                case "listPosPayInfo": return ListPosPayInfo(body);
                case "PaySettleMent": return PaySettleMent(body);
                case "checkOrderPayInfo": return CheckOrderPayInfo(body);
                case "queryFastFoodFirstKnotPosOrderPay": return QueryFastFood(body);
                case "queryUnfinishPosOrder": return QueryUnfinished(body, shopHeader);
                case "cancelKZPay": return CancelKZPay(body);
                case "PayLogin": return PayLogin(body);
                case "PrintDesk": return PrintDesk(body);
                case "queryPosAccountCheck": return QueryPosAccountCheck(body);
                case "listPOSRechargePayInfo": return ListPosRechargePayInfo(body);
                case "checkfEmployeeCode": return CheckEmployee(body);
                case "queryPackageAndCusInfoByPOS": return QueryPackageCard(body);
                case "packageRefundByOrderNum": return PackageRefund(body);
                case "QueryCusPackageInfoByCode": return QueryCusPackageInfoByCode(body);
                default: return Fail("接口不存在:" + key, "404");
            }
        }

        static string S(JObject o, string name)
        {
            var t = o[name];
            return t == null || t.Type == JTokenType.Null ? "" : t.ToString();
        }

        static long L(JObject o, string name)
        {
            long v;
            return long.TryParse(S(o, name), NumberStyles.Any, CultureInfo.InvariantCulture, out v) ? v : 0;
        }

        static string Yuan(long cents) { return (cents / 100m).ToString("0.00", CultureInfo.InvariantCulture); }

        /// <summary>The order the request names, registered from the request when the platform does not hold it yet.</summary>
        Order OrderOf(JObject body, string shop, string moneyField)
        {
            string num = S(body, "fOrderNum");
            var order = Store.FindOrder(shop, num);
            if (order == null && num != "")
            {
                order = new Order
                {
                    fOrderNum = num, fShopCode = shop, fThirdOrderNum = S(body, "fThirdOrderNum"), fDeskNo = S(body, "fDeskNo"),
                    fTaskNum = S(body, "fTaskNum"), fBusinessModel = S(body, "fBusinessModel"), fCusCode = S(body, "fCusCode"),
                    amount = L(body, moneyField), modifyTime = DateTime.Now.ToString("yyyyMMddHHmmss"),
                };
                Store.orders.Add(order);
                Changed();
            }
            return order;
        }

        // ---- listPosPayInfo: the pay-info page (fType 1/5/6/7/9/10) and codes read on it (fType 2) ----

        string ListPosPayInfo(JObject body)
        {
            string shopCode = S(body, "fMerAndfShopCode"), type = S(body, "fType");
            var shop = Store.Shop(shopCode);
            var order = OrderOf(body, shopCode, "fOrderMoney");
            if (type == "2")
            {
                string orderType = S(body, "fOrderType");
                return orderType == "31" || orderType == "32" ? HoldCoupon(body, order, orderType == "31") : ReadCode(body, shop, order);
            }
            if (order == null) return Fail("订单号不能为空");
            if (order.status == "1") return Fail("订单已支付,请勿重复支付");
            string cus = S(body, "fCusCode");
            if (string.IsNullOrEmpty(order.fCusCode) && Store.FindMember(cus) != null) order.fCusCode = cus;
            var extra = new JObject();
            switch (type)
            {
                case "1": break;
                case "5": order.discount = 1m; break;
                case "6": extra["fMinDiscount"] = (shop.minDiscount * 10m).ToString("0.#", CultureInfo.InvariantCulture); break;
                case "7":
                    if (!shop.allowDiscount) return Fail("门店未开启整单折扣");
                    decimal zhe;
                    if (!decimal.TryParse(S(body, "fPosDiscount"), NumberStyles.Any, CultureInfo.InvariantCulture, out zhe)) return Fail("折扣无效");
                    decimal rate = zhe / 10m;
                    if (rate <= 0m || rate > 1m || rate < shop.minDiscount)
                        return Fail("折扣超出范围,最低" + (shop.minDiscount * 10m).ToString("0.#", CultureInfo.InvariantCulture) + "折");
                    order.discount = rate;
                    break;
                case "9":
                    if (Store.FindMember(order.fCusCode) == null) return Fail("请先读取会员");
                    order.priceMode = "member";
                    break;
                case "10": order.priceMode = "normal"; break;
                default: return Fail("不支持的查询类型:" + type);
            }
            Changed();
            var map = PayInfo(shop, order);
            map.Merge(extra);
            return Ok(map);
        }

        JObject PayInfo(Shop shop, Order order)
        {
            var vos = new JArray();
            foreach (var t in PayTypes)
            {
                var paid = Store.payments.Where(p => p.fOrderNum == order.fOrderNum && p.fShopCode == order.fShopCode && p.fPayType == t).ToList();
                var last = paid.LastOrDefault(p => p.kind == "pay");
                vos.Add(new JObject
                {
                    ["payType"] = t, ["status"] = shop.disabledPayTypes.Contains(t) ? "0" : "1", ["fee"] = paid.Sum(p => p.fFee).ToString(),
                    ["fPayName"] = PayNames[t], ["fTicketCode"] = last?.fCardCode ?? "", ["fTicketName"] = last?.fPayName ?? "", ["fFeeAll"] = "0",
                });
            }
            return new JObject
            {
                ["posPayInfoVos"] = vos,
                ["otherPayInfo"] = new JArray(shop.otherPayTypes.Select(o => new JObject { ["payType"] = o.payType, ["status"] = "1", ["fPayName"] = o.fPayName, ["fIsOther"] = "1" })),
                ["storeValueForDiscount"] = VipGoods(order).Any() ? "1" : "0",
                ["storeFirst"] = shop.storeFirst,
                ["fIsFullOrderDiscount"] = shop.allowDiscount ? 1 : 0,
                ["fPayChannel"] = shop.fPayChannel,
                ["fOrderMoneyNew"] = Store.OrderMoney(order),
                ["vipGoodInfos"] = JArray.FromObject(VipGoods(order)),
                ["fShopName"] = shop.fShopName,
                ["ratio"] = shop.pointsPerYuan.ToString(),
                ["array"] = new JArray(),
            };
        }

        static IEnumerable<Goods> VipGoods(Order order)
        {
            return order.goods.Where(g => g.fVipPrice > 0 && g.fVipPrice < g.fGoodsPrice);
        }

        /// <summary>fType 2: a scanned or typed code (coupon, package, member phone/card/code) or, empty, the order's member.</summary>
        string ReadCode(JObject body, Shop shop, Order order)
        {
            string code = S(body, "queryTypeNum"), cus = S(body, "fCusCode");
            long money = order != null ? Store.OrderMoney(order) : L(body, "fOrderMoney");
            var coupon = code == "" ? null : Store.coupons.Find(c => c.fTicketCode == code);
            Member member;
            JObject pojo;
            string flag = "true";
            if (coupon != null)
            {
                var owner = Store.FindMember(coupon.fCusCode);
                string problem = CouponProblem(coupon, order) ?? (coupon.fLowMoney > money ? "支付金额小于该券最低消费金额" : null);
                if (owner != null && owner.fCusCode == cus)
                    return Ok(new JObject { ["fIsRequery"] = "1", ["fErrorMessage"] = problem ?? "", ["pojo"] = CouponItem(coupon, owner, order), ["fOrderMoneyNew"] = money });
                member = owner ?? Store.FindMember(cus);
                pojo = CouponItem(coupon, member, order);
                if (owner == null) pojo["isAnonymous"] = "1";
                flag = CouponProblem(coupon, order) != null ? "false" : coupon.fLowMoney > money ? "1" : "true";
            }
            else
            {
                member = Store.FindMember(code == "" ? cus : code);
                if (member == null) return Fail(code == "" ? "会员不存在" : "未找到该会员或卡券:" + code);
                pojo = MemberFields(new JObject { ["fTicketCode"] = member.fCusCode, ["payType"] = "", ["fee"] = "0", ["fuserFlag"] = "1" }, member);
            }
            if (order != null && member != null && string.IsNullOrEmpty(order.fCusCode))
            {
                order.fCusCode = member.fCusCode;
                Changed();
            }
            var map = new JObject
            {
                ["fIsRequery"] = "0", ["flag"] = flag, ["type"] = pojo["payType"], ["pojo"] = pojo,
                ["array"] = MemberArray(member, order), ["fOrderMoneyNew"] = money, ["fShopName"] = shop.fShopName,
                ["ratio"] = shop.pointsPerYuan.ToString(),
                ["vipGoodInfos"] = JArray.FromObject(order == null ? Enumerable.Empty<Goods>() : VipGoods(order)),
            };
            return Ok(map);
        }

        /// <summary>fType 2 with fOrderType 31 (hold a coupon for the order) or 32 (release it).</summary>
        string HoldCoupon(JObject body, Order order, bool hold)
        {
            var coupon = Store.coupons.Find(c => c.fTicketCode == S(body, "fTicketCode"));
            if (coupon == null) return Fail("券不存在");
            if (hold)
            {
                string problem = CouponProblem(coupon, order);
                if (problem != null) return Fail(problem);
                if (coupon.fLowMoney > (order != null ? Store.OrderMoney(order) : L(body, "fOrderMoney"))) return Fail("支付金额小于该券最低消费金额");
                coupon.state = "1";
                coupon.orderNum = order?.fOrderNum;
            }
            else
            {
                if (coupon.state == "2") return Fail("券已使用,不可释放");
                coupon.state = "0";
                coupon.orderNum = null;
            }
            Changed();
            var member = Store.FindMember(coupon.fCusCode) ?? Store.FindMember(S(body, "fCusCode"));
            return Ok(new JObject
            {
                ["flag"] = "true", ["pojo"] = CouponItem(coupon, member, order), ["array"] = MemberArray(member, order),
                ["fOrderMoneyNew"] = order != null ? Store.OrderMoney(order) : L(body, "fOrderMoney"),
            });
        }

        static string CouponProblem(Coupon c, Order order)
        {
            if (c.state == "2") return c.payType == "4" ? "套餐已用完" : "券已使用";
            if (c.state == "1" && (order == null || c.orderNum != order.fOrderNum)) return "券已被其他订单占用";
            if (c.fee <= 0) return "券余额为0";
            return null;
        }

        static JObject MemberFields(JObject item, Member m)
        {
            item["fCusCode"] = m?.fCusCode ?? "";
            item["fCusName"] = m?.fCusName ?? "";
            item["fCusPhone"] = m?.fPhone ?? "";
            item["fGradeName"] = m?.fGradeName ?? "";
            return item;
        }

        static JObject CouponItem(Coupon c, Member owner, Order order)
        {
            return MemberFields(new JObject
            {
                ["fTicketCode"] = c.fTicketCode, ["fTicketName"] = c.fTicketName, ["payType"] = c.payType, ["fee"] = c.fee.ToString(),
                ["fLowMoney"] = c.fLowMoney, ["fIsApportionment"] = c.fIsApportionment, ["fMainId"] = c.fMainId ?? "",
                ["fIsUseWithAccount"] = c.fIsUseWithAccount, ["fIsUseWithPackage"] = c.fIsUseWithPackage,
                ["fuserFlag"] = c.state == "0" ? "0" : "1", ["isAnonymous"] = string.IsNullOrEmpty(c.fCusCode) ? "1" : "0",
            }, owner);
        }

        /// <summary>What a member can pay with: stored value (1), points (3), free coupons and packages, and those this order (with no order: any order) holds.</summary>
        JArray MemberArray(Member m, Order order)
        {
            var list = new JArray();
            if (m == null) return list;
            list.Add(MemberFields(new JObject { ["fTicketCode"] = "1", ["fTicketName"] = "账户余额", ["payType"] = "1", ["fee"] = m.balance.ToString(), ["fuserFlag"] = "0" }, m));
            list.Add(MemberFields(new JObject { ["fTicketCode"] = "3", ["fTicketName"] = "积分", ["payType"] = "3", ["fee"] = m.points.ToString(), ["fuserFlag"] = "0" }, m));
            foreach (var c in Store.coupons.Where(c => c.fCusCode == m.fCusCode && (c.state == "0" || (c.state == "1" && (order == null || c.orderNum == order.fOrderNum)))))
                list.Add(CouponItem(c, m, order));
            return list;
        }

        // ---- PaySettleMent: settle the tenders of an order ----

        string PaySettleMent(JObject body)
        {
            string shopCode = S(body, "fShopCode");
            var order = OrderOf(body, shopCode, "fFeeAll");
            if (order == null) return Fail("订单号不能为空");
            if (S(body, "fRequery") == "1" && order.pending != null)
                return Confirm(order);
            if (order.status == "1")
                return S(body, "fRequery") == "1" ? Settled(order, 0) : Fail("订单已支付,请勿重复支付");
            var tenders = (body["fPaySubInfoList"] as JArray ?? new JArray()).ToObject<List<Tender>>().Where(t => t.payFlag != "1").ToList();
            long due = Store.OrderMoney(order) - Store.Settled(order), sum = tenders.Sum(t => t.fFee), change = 0;
            if (sum < due) return Fail("支付金额不足,还需支付" + Yuan(due - sum) + "元");
            if (sum > due)
            {
                change = sum - due;
                if (change > tenders.Where(t => t.fPayType == "8").Sum(t => t.fFee)) return Fail("支付金额超过待付金额");
            }
            var settlement = new Settlement { settlementNo = Store.NextNumber("P"), fCusCode = S(body, "fCusCode"), fOperId = S(body, "fOperId"), tenders = tenders, change = change };
            string problem = Check(order, settlement);
            if (problem != null) return Fail(problem);
            if (tenders.Any(t => Wallet(t) != null && Wallet(t).needPassword))
            {
                order.pending = settlement;
                Changed();
                return WaitBuyer(settlement);
            }
            return Finish(order, settlement);
        }

        static string WaitBuyer(Settlement s)
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(new
            {
                resultCode = "1", resultMsg = "等待用户付款", logicCode = "002",
                basePlatformResponseData = new { resultCode = "1", resultMsg = "等待用户付款", baseMapResponse = new { code = "WAIT_BUYER_PAY", fOrderNumber = s.settlementNo } },
            });
        }

        /// <summary>A re-query of a settlement waiting for the buyer: the buyer has answered by now.</summary>
        string Confirm(Order order)
        {
            var s = order.pending;
            order.pending = null;
            Changed();
            if (s.tenders.Any(t => Wallet(t) != null && Wallet(t).declines)) return Fail("用户取消支付");
            string problem = Check(order, s);
            return problem != null ? Fail(problem) : Finish(order, s);
        }

        Wallet Wallet(Tender t)
        {
            return t.fPayType == "5" || t.fPayType == "6" ? Store.wallets.Find(w => w.authCode == t.fCardCode) : null;
        }

        long PointsOf(Tender t, Member m, string shop)
        {
            decimal points;
            if (decimal.TryParse(t.fIntegral, NumberStyles.Any, CultureInfo.InvariantCulture, out points) && points > 0) return (long)Math.Ceiling(points);
            return (long)Math.Ceiling(t.fFee / 100m * Store.Shop(shop).pointsPerYuan);
        }

        /// <summary>Whether every tender can be taken; the refusal's message, or null.</summary>
        string Check(Order order, Settlement s)
        {
            var member = Store.FindMember(s.fCusCode) ?? Store.FindMember(order.fCusCode);
            var shop = Store.Shop(order.fShopCode);
            foreach (var t in s.tenders)
            {
                if (t.fFee < 0) return "支付金额不能为负数";
                if (shop.disabledPayTypes.Contains(t.fPayType)) return (t.fPayName ?? t.fPayType) + "支付已停用";
                switch (t.fPayType)
                {
                    case "1":
                        if (member == null) return "请先读取会员";
                        if (s.tenders.Where(x => x.fPayType == "1").Sum(x => x.fFee) > member.balance) return "账户余额不足";
                        break;
                    case "3":
                        if (member == null) return "请先读取会员";
                        if (PointsOf(t, member, order.fShopCode) > member.points) return "积分不足";
                        break;
                    case "2":
                    case "4":
                        var c = Store.coupons.Find(x => x.fTicketCode == t.fCardCode && x.payType == t.fPayType);
                        if (c == null) return "券不存在:" + t.fCardCode;
                        string problem = CouponProblem(c, order);
                        if (problem != null) return problem + ":" + t.fCardCode;
                        if (!string.IsNullOrEmpty(c.fCusCode) && (member == null || member.fCusCode != c.fCusCode)) return "券不属于该会员:" + t.fCardCode;
                        if (t.fPayType == "4" && t.fFee > c.fee) return "套餐余额不足:" + t.fCardCode;
                        break;
                    case "5":
                    case "6":
                        var w = Wallet(t);
                        if (w == null) return "付款码无效:" + t.fCardCode;
                        if (w.balance < t.fFee) return "付款方余额不足";
                        break;
                    case "XX":
                        if (t.fFee >= 100) return "抹零金额不能超过1元";
                        break;
                    case "7": case "8": case "9": case "10": break;
                    default:
                        if (!shop.otherPayTypes.Any(o => o.payType == t.fPayType)) return "不支持的支付方式:" + t.fPayType;
                        break;
                }
            }
            return null;
        }

        string Finish(Order order, Settlement s)
        {
            var member = Store.FindMember(s.fCusCode) ?? Store.FindMember(order.fCusCode);
            foreach (var t in s.tenders)
            {
                long fee = t.fFee, points = 0;
                switch (t.fPayType)
                {
                    case "1": member.balance -= fee; break;
                    case "3": points = PointsOf(t, member, order.fShopCode); member.points -= points; break;
                    case "2":
                    case "4":
                        var c = Store.coupons.Find(x => x.fTicketCode == t.fCardCode && x.payType == t.fPayType);
                        c.fee -= t.fPayType == "4" ? fee : 0;
                        c.state = t.fPayType == "2" || c.fee <= 0 ? "2" : "0";
                        c.orderNum = order.fOrderNum;
                        break;
                    case "5": case "6": Wallet(t).balance -= fee; break;
                    case "8": fee -= Math.Min(fee, s.change); break;
                }
                Store.payments.Add(new Payment
                {
                    fOrderNumber = s.settlementNo, fOrderNum = order.fOrderNum, fShopCode = order.fShopCode, fPayType = t.fPayType,
                    fPayName = string.IsNullOrEmpty(t.fPayName) ? PayNames.ContainsKey(t.fPayType) ? PayNames[t.fPayType] : t.fPayType : t.fPayName,
                    fCardCode = t.fCardCode, fFee = fee, fIntegral = points, fCusCode = member?.fCusCode, fOperId = s.fOperId,
                });
            }
            if (member != null && string.IsNullOrEmpty(order.fCusCode)) order.fCusCode = member.fCusCode;
            order.status = "1";
            order.settlementNo = s.settlementNo;
            order.modifyTime = DateTime.Now.ToString("yyyyMMddHHmmss");
            Changed();
            return Settled(order, s.change);
        }

        /// <summary>The PayResultInfo of a settled order: its tenders, the change and the settlement number.</summary>
        string Settled(Order order, long change, string msg = "支付成功")
        {
            var tenders = Store.payments.Where(p => p.fOrderNumber == order.settlementNo)
                .Select(p => new JObject { ["fCardCode"] = p.fCardCode ?? "", ["fPayType"] = p.fPayType, ["fPayName"] = p.fPayName, ["fFee"] = p.fFee, ["payFlag"] = "1" });
            return Ok(new JObject { ["code"] = "SUCCESS", ["fOrderNumber"] = order.settlementNo, ["list"] = new JArray() }, msg,
                new { zhaoling = change.ToString(), fPaySubInfoList = new JArray(tenders) });
        }

        // ---- verification of orders paid online, open orders ----

        JObject OrderInfo(Order o)
        {
            var m = Store.FindMember(o.fCusCode);
            var first = Store.payments.FirstOrDefault(p => p.fOrderNumber == o.settlementNo && p.fOrderNum == o.fOrderNum);
            return new JObject
            {
                ["fOrderNum"] = o.fOrderNum, ["fThirdOrderNum"] = o.fThirdOrderNum ?? "", ["fShopCode"] = o.fShopCode,
                ["fShopName"] = Store.ShopName(o.fShopCode), ["fCusName"] = m?.fCusName ?? "", ["fCusPhone"] = m?.fPhone ?? "",
                ["fEvmetorPayId"] = o.settlementNo ?? "", ["fModifyTime"] = o.modifyTime ?? "", ["fPayer"] = first?.fPayName ?? "",
                ["fFeeAll"] = o.status == "1" ? Store.Settled(o) : Store.OrderMoney(o),
            };
        }

        /// <summary>Fast-food orders of the shop paid ahead (online) and not yet verified, of the member when one is named.</summary>
        string QueryFastFood(JObject body)
        {
            string shop = S(body, "fShopCode"), cus = S(body, "fCusCode");
            var list = Store.orders.Where(o => o.fShopCode == shop && o.fBusinessModel == "2" && o.status == "1" && !o.verified
                && (cus == "" || o.fCusCode == cus)).Select(OrderInfo);
            return Ok(new JObject { ["list"] = new JArray(list) });
        }

        /// <summary>Verifies (核销) an order that was paid ahead.</summary>
        string CheckOrderPayInfo(JObject body)
        {
            string shop = S(body, "fShopCode");
            var order = Store.FindOrder(shop, S(body, "fOrderNum")) ?? Store.FindOrder(shop, S(body, "fThirdOrderNum"));
            if (order == null) return Fail("订单不存在");
            if (order.status != "1") return Fail("订单未支付,不能核销");
            if (order.verified) return Fail("订单已核销");
            order.verified = true;
            Changed();
            return Settled(order, 0, "核销成功");
        }

        /// <summary>Orders not paid yet, of the shop named in the body or header (all shops when none is).</summary>
        string QueryUnfinished(JObject body, string shopHeader)
        {
            string shop = S(body, "fShopCode");
            if (shop == "") shop = shopHeader ?? "";
            var list = Store.orders.Where(o => o.status != "1" && (shop == "" || o.fShopCode == shop)).Select(OrderInfo);
            return Ok(new JObject { ["list"] = new JArray(list) });
        }

        // ---- cancelKZPay: settlement reversal ----

        string CancelKZPay(JObject body)
        {
            string shop = S(body, "shopUniqueId");
            var order = Store.FindOrder(shop, S(body, "fOrderNum")) ?? Store.FindOrder(shop, S(body, "fExtOrderNumber"));
            if (order == null) return Fail("订单不存在");
            if (order.status != "1") return Fail("订单未结账,不能反结账");
            var back = new JArray();
            foreach (var g in Store.payments.Where(p => p.fOrderNum == order.fOrderNum && p.fShopCode == order.fShopCode)
                .GroupBy(p => new { p.fPayType, p.fCardCode }).ToList())
            {
                long fee = g.Sum(p => p.fFee), points = g.Sum(p => p.fIntegral);
                if (fee == 0 && points == 0) continue;
                var first = g.First();
                var member = Store.FindMember(first.fCusCode);
                switch (g.Key.fPayType)
                {
                    case "1": if (member != null) member.balance += fee; break;
                    case "3": if (member != null) member.points += points; break;
                    case "2":
                    case "4":
                        var c = Store.coupons.Find(x => x.fTicketCode == g.Key.fCardCode);
                        if (c != null) { c.fee += g.Key.fPayType == "4" ? fee : 0; c.state = "0"; c.orderNum = null; }
                        break;
                    case "5":
                    case "6":
                        var w = Store.wallets.Find(x => x.authCode == g.Key.fCardCode);
                        if (w != null) w.balance += fee;
                        break;
                }
                Store.payments.Add(new Payment
                {
                    fOrderNumber = order.settlementNo, fOrderNum = order.fOrderNum, fShopCode = order.fShopCode, fPayType = g.Key.fPayType,
                    fPayName = first.fPayName, fCardCode = g.Key.fCardCode, fFee = -fee, fIntegral = -points, fCusCode = first.fCusCode, kind = "refund",
                });
                back.Add(new JObject { ["fCardCode"] = g.Key.fCardCode ?? "", ["fPayType"] = g.Key.fPayType, ["fPayName"] = first.fPayName, ["fFee"] = fee });
            }
            order.status = "0";
            order.verified = false;
            order.modifyTime = DateTime.Now.ToString("yyyyMMddHHmmss");
            Changed();
            return Ok(new JObject { ["code"] = "SUCCESS", ["fOrderNumber"] = order.fOrderNum }, "反结账成功", new { fPaySubInfoList = back });
        }

        // ---- members, desks, employees ----

        static JObject UserInfo(Member m)
        {
            return new JObject
            {
                ["fCusCode"] = m.fCusCode, ["fCusName"] = m.fCusName, ["fPhone"] = m.fPhone, ["fCusIntegral"] = m.points,
                ["fCusAccountBalance"] = m.balance, ["fCusGivenAccountBalance"] = m.givenBalance, ["fRegisterShop"] = m.fRegisterShop ?? "",
                ["fRegisterShopName"] = m.fRegisterShop ?? "", ["fUpHp"] = m.fUpHp, ["fState"] = m.fState, ["fCusGradeRel"] = m.fGradeCode ?? "",
                ["fGradeCode"] = m.fGradeCode ?? "", ["fGradeName"] = m.fGradeName ?? "", ["fCreatetime"] = m.fCreatetime ?? "",
            };
        }

        /// <summary>Member login or lookup by phone, card number or member code.</summary>
        string PayLogin(JObject body)
        {
            string id = S(body, "memberId"), shop = S(body, "shopUniqueId");
            if (id == "") return Fail("会员号不能为空");
            var m = Store.FindMember(id);
            if (m == null) return Fail("会员不存在");
            if (m.fState != 1) return Fail("会员已停用");
            var info = UserInfo(m);
            info["fRegisterShopName"] = Store.ShopName(m.fRegisterShop);
            var open = Store.orders.LastOrDefault(o => o.fCusCode == m.fCusCode && o.fShopCode == shop && o.status != "1");
            return Ok(new JObject { ["userInfo"] = info, ["fOrderNumber"] = open?.fOrderNum ?? "" }, "登录成功");
        }

        /// <summary>The desk's QR code: erPrinter is the address of its image on this server.</summary>
        string PrintDesk(JObject body)
        {
            string shop = S(body, "shopUniqueId"), code = S(body, "cusCode");
            var desk = Store.desks.Find(d => d.shopUniqueId == shop && d.cusCode == code);
            if (desk == null) return Fail("桌台不存在:" + code);
            string url = BaseUrl + "/qr/" + Uri.EscapeDataString(shop) + "/" + Uri.EscapeDataString(code) + ".png";
            return Ok(new JObject { ["deskName"] = desk.deskName ?? S(body, "deskName") }, "成功", new { erPrinter = url });
        }

        /// <summary>PNG of the QR code that leads a guest to the desk's ordering page.</summary>
        byte[] QrImage(string rest)
        {
            var parts = rest.Split('/');
            string shop = Uri.UnescapeDataString(parts[0]), code = Uri.UnescapeDataString(parts[parts.Length - 1].Replace(".png", ""));
            lock (Store)
                if (!Store.desks.Any(d => d.shopUniqueId == shop && d.cusCode == code)) throw new ArgumentException("no such desk");
            using (var gen = new QRCodeGenerator())
            using (var data = gen.CreateQrCode(BaseUrl + "/desk/" + Uri.EscapeDataString(shop) + "/" + Uri.EscapeDataString(code), QRCodeGenerator.ECCLevel.M))
                return new PngByteQRCode(data).GetGraphic(8);
        }

        string CheckEmployee(JObject body)
        {
            string shop = S(body, "shopUniqueId"), code = S(body, "fEmployeeCode");
            var e = Store.employees.Find(x => x.shopUniqueId == shop && x.fEmployeeCode == code);
            if (e == null) return Fail("员工不存在:" + code);
            return Ok(new JObject { ["fShopName"] = Store.Shop(shop).fShopName, ["fEmployeeCode"] = e.fEmployeeCode, ["fEmployeeName"] = e.fEmployeeName });
        }
    }
}
