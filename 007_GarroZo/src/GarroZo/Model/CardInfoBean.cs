/*
 * Holds one card's details as string properties, each backed by a field that starts as an empty
 * string, so a new instance reads back empty text rather than null. Lists of these sit in
 * GoodOrderRetInfo.superCardInfos, and no member validates or converts what it stores.
 */
namespace GarroZo.Model
{
    /// <summary>
    /// 超级会员卡明细
    /// </summary>
    public class CardInfoBean
    {
        public string packageName   //套餐名称(可空)
        {
            get { return _packageName; }
            set { _packageName = value; }
        }
        private string _packageName = string.Empty;

        public string packageCode //套餐代码
        {
            get { return _packageCode; }
            set { _packageCode = value; }
        }
        private string _packageCode = string.Empty;

        public string fTicketOriginalNum//卡券原始编号（所有卡产品代码）
        {
            get { return _fTicketOriginalNum; }
            set { _fTicketOriginalNum = value; }
        }
        private string _fTicketOriginalNum = string.Empty;

        public string cardProductName   //卡产品名称详情(可空)
        {
            get { return _cardProductName; }
            set { _cardProductName = value; }
        }
        private string _cardProductName = string.Empty;

        /// <summary>
        /// The code keeps this as free text and never checks it against the two listed values, so
        /// any string, including an empty one, is accepted.
        /// </summary>
        public string fUseType   //购卡方式（购卡方式：1.线上，2.线下）
        {
            get { return _fUseType; }
            set { _fUseType = value; }
        }
        private string _fUseType = string.Empty;

        public string fCardCode   //卡内码
        {
            get { return _fCardCode; }
            set { _fCardCode = value; }
        }
        private string _fCardCode = string.Empty;

        /// <summary>
        /// Kept as a string, so a caller must parse it before doing arithmetic, and the empty
        /// default is not a number.
        /// </summary>
        public string fMoneyShow   //卡剩余金额
        {
            get { return _fMoneyShow; }
            set { _fMoneyShow = value; }
        }
        private string _fMoneyShow = string.Empty;
    }

}
