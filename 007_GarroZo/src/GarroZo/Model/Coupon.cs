using System;

namespace GarroZo.Model
{
    /// <summary>
    /// A member's means of payment as the platform lists them: stored value (payType "1"),
    /// coupon ("2"), points ("3") or package ("4"). fee is in cents, for points the point count.
    /// </summary>
    public class Coupon
    {
        public string fTicketCode { get; set; } = string.Empty;
        public string payType { get; set; } = string.Empty;
        public string fee { get; set; } = "0";
        public string fTicketName { get; set; } = string.Empty;
        public string fIsApportionment { get; set; } = string.Empty;
        public string fMainId { get; set; } = string.Empty;
        public string fIsUseWithAccount { get; set; } = string.Empty;
        public string fIsUseWithPackage { get; set; } = string.Empty;
        public string fuserFlag { get; set; } = "0";
        public string isAnonymous { get; set; } = string.Empty;
        public string fCusCode { get; set; } = string.Empty;
        public string fCusName { get; set; } = string.Empty;
        public string fCusPhone { get; set; } = string.Empty;
        public string fGradeName { get; set; } = string.Empty;
        /// <summary>最低消费 (cents)</summary>
        public int fLowMoney { get; set; }

        /// <summary>The code a grid row or list selection carries: the ticket code.</summary>
        public string cardCode { get { return fTicketCode; } }
        public string payCode { get { return fTicketCode; } }

        public string DisplayName
        {
            get
            {
                decimal f;
                decimal.TryParse(fee, out f);
                if (payType == "1")
                    return "[账户余额]" + fTicketName + "(" + (f / 100).ToString("0.00") + "元)";
                if (payType == "2")
                    return "[优惠券]" + fTicketName + "(" + (f / 100).ToString("0.00") + "元)";
                if (payType == "3")
                    return "[积分]" + fTicketName + "(" + f.ToString("0") + ")";
                if (payType == "4")
                    return "[套餐]" + fTicketName + "(" + (f / 100).ToString("0.00") + "元)";
                return fTicketName;
            }
        }
    }
}
