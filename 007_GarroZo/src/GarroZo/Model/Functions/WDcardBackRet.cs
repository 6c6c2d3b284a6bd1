/*
 * Reply and request shapes for package-card and order calls, filled from JSON. Each reply nests a
 * status layer over a data layer over a map layer. Every layer and string starts filled, so a new
 * instance can be walked down to posPackageBean without null checks.
 */
namespace GarroZo.Model.Functions
{
    /// <summary>
    /// Reply of queryPackageAndCusInfoByPOS: the member's package card (posPackageBean).
    /// </summary>
    public class WDcardBackRet
    {
        /// <summary>
        /// These are the outer status fields. The data layer below carries its own resultCode and
        /// resultMsg, so the two levels can differ and each may need a check.
        /// </summary>
        public string resultCode { get; set; } = string.Empty;
        public string resultMsg { get; set; } = string.Empty;
        public string logicCode { get; set; } = string.Empty;
        public WDcardBackRetData basePlatformResponseData { get; set; } = new WDcardBackRetData();
    }

    public class WDcardBackRetData
    {
        public string resultCode { get; set; } = string.Empty;
        public string resultMsg { get; set; } = string.Empty;
        public WDcardBackRetMap baseMapResponse { get; set; } = new WDcardBackRetMap();
    }

    public class WDcardBackRetMap
    {
        public ResultInfo posPackageBean { get; set; } = new ResultInfo();
    }

    /// <summary>
    /// Reply of queryWapSignSubInforById.
    /// </summary>
    public class QueryWapSignSubInforByIdRet
    {
        public string resultCode { get; set; } = string.Empty;
        public string resultMsg { get; set; } = string.Empty;
        public string logicCode { get; set; } = string.Empty;
        public QueryWapSignSubInforByIdBase basePlatformResponseData { get; set; } = new QueryWapSignSubInforByIdBase();
    }

    /// <summary>
    /// Request of addOrderRechargeFromPOS / placePosPackageOrder.
    /// </summary>
    public class AddOrderRechargeFromPOSSend
    {
        /// <summary>
        /// The request holds the shop key alone.
        /// </summary>
        public string shopUniqueId { get; set; } = string.Empty;
    }

    public class AddOrderRechargeFromPOSRet
    {
        public string resultCode { get; set; } = string.Empty;
        public string resultMsg { get; set; } = string.Empty;
        public string logicCode { get; set; } = string.Empty;
    }
}
