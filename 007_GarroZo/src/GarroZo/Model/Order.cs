/*
 * Data shapes for an order and its tenders, with no behaviour of their own. An Order owns a list
 * of PaySubInfoList entries, one per tender. Strings and the list start empty, so a new order can
 * be filled field by field and tenders appended without null checks.
 */
using System.Collections.Generic;

namespace GarroZo.Model
{
    /// <summary>
    /// The order being paid, as the till hands it over and as it is posted to the platform.
    /// Amounts are in cents.
    /// </summary>
    public class Order
    {
        public string fBusinessModel { get; set; } = string.Empty;
        public string fCusCode { get; set; } = string.Empty;
        public string fCusName { get; set; } = string.Empty;
        public string fCusPhone { get; set; } = string.Empty;
        public string fDeskNo { get; set; } = string.Empty;
        public string fGradeName { get; set; } = string.Empty;
        public string fIntegral { get; set; } = string.Empty;
        public string fOperCode { get; set; } = string.Empty;
        public string fOperId { get; set; } = string.Empty;
        public string fOperName { get; set; } = string.Empty;
        public string fOrderName { get; set; } = string.Empty;
        public string fOrderNum { get; set; } = string.Empty;
        public string fOrderType { get; set; } = string.Empty;
        public string fPayChannel { get; set; } = string.Empty;
        public string fPosDiscount { get; set; } = string.Empty;
        public string fRequery { get; set; } = string.Empty;
        public string fShopCode { get; set; } = string.Empty;
        public string fShopName { get; set; } = string.Empty;
        public string fTaskNum { get; set; } = string.Empty;
        public string fThirdOrderNum { get; set; } = string.Empty;
        public string isKzShop { get; set; } = string.Empty;
        /// <summary>
        /// Whole cents are kept in a long: 12.50 is stored as 1250, so sums of tenders stay exact
        /// with no rounding.
        /// </summary>
        public long fFee { get; set; }
        public long fFeeAll { get; set; }
        public long fOrderMoneyNew { get; set; }
        /// <summary>
        /// Tenders for this order; their fFee values use the same cents unit as the order amounts
        /// above.
        /// </summary>
        public List<PaySubInfoList> fPaySubInfoList { get; set; } = new List<PaySubInfoList>();
    }

    /// <summary>
    /// One tender of an order: pay type, card or ticket code and amount (cents).
    /// </summary>
    public class PaySubInfoList
    {
        public string fCardCode { get; set; } = string.Empty;
        public string fTicketName { get; set; } = string.Empty;
        public string payFlag { get; set; } = string.Empty;
        public string fPayType { get; set; } = string.Empty;
        public string fPayName { get; set; } = string.Empty;
        /// <summary>
        /// Unlike the order's fFeeAll, the tender's fFeeAll is text, so it must be parsed before it
        /// is added to or compared with the long amounts.
        /// </summary>
        public string fFeeAll { get; set; } = string.Empty;
        public string fIntegral { get; set; } = string.Empty;
        public string fIsApportionment { get; set; } = string.Empty;
        public string fIsUseWithAccount { get; set; } = string.Empty;
        public string fIsUseWithPackage { get; set; } = string.Empty;
        public string fMainId { get; set; } = string.Empty;
        public long fFee { get; set; }
        /// <summary>
        /// A true or false flag, while the other fIs fields here are text.
        /// </summary>
        public bool fIsOtherPay { get; set; }
    }
}
