using System.Collections.Generic;
using GarroZo.Model;

namespace GarroZo.Model.Professional
{
    /// <summary>
    /// Payload of the pay-info reply (loadOrderRetResult, listPosPayInfo): the tenders the shop
    /// allows and their state, the member's coupons, the order amount after member prices.
    /// </summary>
    public class BasePlatformResponseData
    {
        public string resultCode { get; set; } = string.Empty;
        public string resultMsg { get; set; } = string.Empty;
        public LoadOrderMapResponse baseMapResponse { get; set; } = new LoadOrderMapResponse();
    }

    public class LoadOrderMapResponse
    {
        public List<Coupon> array { get; set; } = new List<Coupon>();
        public Coupon pojo { get; set; }
        public List<PosPayInfoVosInfo> posPayInfoVos { get; set; } = new List<PosPayInfoVosInfo>();
        public List<PosPayInfoVosInfo> otherPayInfo { get; set; } = new List<PosPayInfoVosInfo>();
        public List<GarroZo.Model.Pay.GoodsInfo> vipGoodInfos { get; set; } = new List<GarroZo.Model.Pay.GoodsInfo>();
        public string fErrorMessage { get; set; } = string.Empty;
        public string fIsRequery { get; set; } = string.Empty;
        public string fPayChannel { get; set; } = string.Empty;
        public string fShopName { get; set; } = string.Empty;
        /// <summary>"1" below minimum spend, "true" applied, "false" refused.</summary>
        public string flag { get; set; } = string.Empty;
        /// <summary>Points per yuan.</summary>
        public string ratio { get; set; } = string.Empty;
        public string storeValueForDiscount { get; set; } = string.Empty;
        public string type { get; set; } = string.Empty;
        public int fIsFullOrderDiscount { get; set; }
        public int storeFirst { get; set; }
        public long fOrderMoneyNew { get; set; }
    }
}
