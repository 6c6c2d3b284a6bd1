/*
 * Holds the platform's reply to a payment call as three nested levels. PayResultInfo carries the
 * outer status and the applied payments, PayResultInfoData carries the inner status, and
 * PayResultInfoMap carries the inner code, the order number and the pending prepaid orders.
 */
using System.Collections.Generic;

namespace GarroZo.Model
{
    /// <summary>
    /// The platform's answer to a payment call (settle, check, cancel), and what PayForm hands
    /// back to the till.
    /// </summary>
    public class PayResultInfo
    {
        /// <summary>
        /// Strings start empty and lists start as new lists, so an object whose properties are
        /// never set reads as empty values rather than null.
        /// </summary>
        public string resultCode { get; set; } = string.Empty;
        public string resultMsg { get; set; } = string.Empty;
        public string logicCode { get; set; } = string.Empty;
        /// <summary>找零 (change, yuan)</summary>
        public string zhaoling { get; set; }
        public string printer { get; set; } = string.Empty;
        public List<PaySubInfoList> fPaySubInfoList { get; set; } = new List<PaySubInfoList>();
        /// <summary>
        /// The nested objects are created with their parent, so
        /// basePlatformResponseData.baseMapResponse can be reached without null checks unless
        /// something assigns null.
        /// </summary>
        public PayResultInfoData basePlatformResponseData { get; set; } = new PayResultInfoData();
    }

    public class PayResultInfoData
    {
        public string resultCode { get; set; } = string.Empty;
        public string resultMsg { get; set; } = string.Empty;
        public PayResultInfoMap baseMapResponse { get; set; } = new PayResultInfoMap();
    }

    public class PayResultInfoMap
    {
        /// <summary>"WAIT_BUYER_PAY" while the customer still confirms.</summary>
        public string code { get; set; }
        /// <summary>
        /// Unlike most strings here, fOrderNumber has no initializer and stays null until it is
        /// set.
        /// </summary>
        public string fOrderNumber { get; set; }
        public List<jalvinoPayOrderInfo> list { get; set; } = new List<jalvinoPayOrderInfo>();
    }

    /// <summary>
    /// A prepaid (fast-food) order waiting for verification.
    /// </summary>
    public class jalvinoPayOrderInfo
    {
        public string fCusName { get; set; } = string.Empty;
        public string fCusPhone { get; set; } = string.Empty;
        public string fEvmetorPayId { get; set; } = string.Empty;
        public string fModifyTime { get; set; } = string.Empty;
        public string fOrderNum { get; set; } = string.Empty;
        public string fPayer { get; set; } = string.Empty;
        public string fShopCode { get; set; } = string.Empty;
        public string fShopName { get; set; } = string.Empty;
        public string fThirdOrderNum { get; set; } = string.Empty;
        /// <summary>
        /// The amount is held as a long, while Coupon keeps its fee as a string.
        /// </summary>
        public long fFeeAll { get; set; }
    }
}
