namespace GarroZo.Model
{
    /// <summary>Outcome holder kept by the payment windows.</summary>
    public class Result
    {
        public string resultCode { get; set; } = string.Empty;
        public string resultMsg { get; set; } = string.Empty;
    }

    /// <summary>Amount per pay type in a settlement or recharge-return reply.</summary>
    public class PayTypeInfo
    {
        public string fPayType { get; set; } = string.Empty;
        public string fPayName { get; set; } = string.Empty;
        public long fFee { get; set; }
    }

    /// <summary>Count per item in a settlement reply.</summary>
    public class ItemAccountCount
    {
        public string fItemName { get; set; } = string.Empty;
        public int fCount { get; set; }
    }

    /// <summary>Reply of queryCardInfoByDarkCard.</summary>
    public class MemberBusinessCardInfoRet
    {
        public string resultCode { get; set; } = string.Empty;
        public string resultMsg { get; set; } = string.Empty;
        public string logicCode { get; set; } = string.Empty;
        public CardInfoBean basePlatformResponseData { get; set; } = new CardInfoBean();
    }

    /// <summary>Plain status reply.</summary>
    public class SendValidateRet
    {
        public string resultCode { get; set; } = string.Empty;
        public string resultMsg { get; set; } = string.Empty;
        public string logicCode { get; set; } = string.Empty;
    }

    /// <summary>Request of UpdateKzCardServlet.</summary>
    public class UpdateKzCardServletRetDetail
    {
        public string shopUniqueId { get; set; } = string.Empty;
    }

    /// <summary>Wallet gateway reply values kept by ScanPayPro.</summary>
    public class WxPayData
    {
    }
}
