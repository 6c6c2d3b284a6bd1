/*
 * Request and reply shapes for a shop reconciliation query. The request names the shop and a time
 * window. The reply nests status over a data layer over a result holding two row lists and the
 * request it answers, and each layer is non-null on construction.
 */
using System.Collections.Generic;

namespace GarroZo.Model.Pay
{
    /// <summary>
    /// Shop reconciliation request (queryPosAccountCheck); times as yyyyMMddHHmm.
    /// </summary>
    public class ShopCheckMoneyrequest
    {
        public string fStartTime { get; set; } = string.Empty;
        public string fEndTime { get; set; } = string.Empty;
        public string shopUniqueId { get; set; } = string.Empty;
        public string fShopName { get; set; } = string.Empty;
    }

    /// <summary>
    /// Shop reconciliation reply: payment and verification rows per pay type; the rows with
    /// fPayType "total" hold the totals.
    /// </summary>
    public class ShopCheckMoneyRet
    {
        public string resultCode { get; set; } = string.Empty;
        public string resultMsg { get; set; } = string.Empty;
        public string logicCode { get; set; } = string.Empty;
        public ShopCheckMoneyRetBase basePlatformResponseData { get; set; } = new ShopCheckMoneyRetBase();
    }

    public class ShopCheckMoneyRetBase
    {
        public ShopCheckMoneyRetResult baseMapResponse { get; set; } = new ShopCheckMoneyRetResult();
    }

    public class ShopCheckMoneyRetResult
    {
        /// <summary>
        /// Summing every row here would count the totals twice, since they arrive as their own
        /// rows; read the row whose fPayType is total instead.
        /// </summary>
        public List<ShopCheckMoneypayment> payment { get; set; } = new List<ShopCheckMoneypayment>();
        public List<ShopCheckMoneyverification> verification { get; set; } = new List<ShopCheckMoneyverification>();
        public ShopCheckMoneyrequest request { get; set; } = new ShopCheckMoneyrequest();
    }

    public class ShopCheckMoneypayment
    {
        public string fPayName { get; set; } = string.Empty;
        public string fPayType { get; set; } = string.Empty;
        public long fFee { get; set; }
        public int fOrderCount { get; set; }
    }

    public class ShopCheckMoneyverification
    {
        public string fPayName { get; set; } = string.Empty;
        public string fPayType { get; set; } = string.Empty;
        /// <summary>
        /// Verification rows carry their amount in fPayMoney rather than fFee, so code that treats
        /// both lists alike must map the field.
        /// </summary>
        public long fPayMoney { get; set; }
        public int fOrderCount { get; set; }
    }
}
