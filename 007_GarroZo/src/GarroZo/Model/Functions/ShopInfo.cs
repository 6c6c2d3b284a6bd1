/*
 * Holds a shop's merchant number, shop code and shop name as plain get/set properties; each
 * backing field starts as an empty string, so reading an unset property yields "" rather than
 * null.
 */
namespace GarroZo.Model.Functions
{
    /// <summary>
    /// 门店信息类
    /// </summary>
    public class ShopInfo
    {
        /// <summary>
        /// 商户号
        /// </summary>
        private string _fMer = string.Empty;
        public string fMer { get { return _fMer; } set { _fMer = value; } }

        /// <summary>
        /// 门店号
        /// </summary>
        private string _fShopCode = string.Empty;
        public string fShopCode { get { return _fShopCode; } set { _fShopCode = value; } }

        /// <summary>
        /// 门店名称
        /// </summary>
        private string _fShopName = string.Empty;
        public string fShopName { get { return _fShopName; } set { _fShopName = value; } }
    }
}
