/*
 * Carries the detail of a queried customer package together with merchant, shop and operator
 * values, as a plain mutable object. Every member is a private field exposed by a trivial
 * property, so no member depends on another and they can be set in any order. Strings start empty
 * and the two int fields start at 0. Several similarly named pairs, such as cardCode and
 * fCardCode, packageCode and fPackageCode, and fState and fCardState, are separate fields, and
 * nothing here keeps them in step.
 */
namespace GarroZo.Model.Professional
{
    public class QueryCusPackageInfoRetDetail
    {
        private string _cardCode = string.Empty;
        private string _fState = string.Empty;
        private string _fPackageCode = string.Empty;
        private string _fPackageName = string.Empty;
        private string _fShowTime = string.Empty;
        private string _fShowValue = string.Empty;
        /// <summary>
        /// fShopCount is an int defaulting to 0 with no range check, so a negative count is
        /// accepted.
        /// </summary>
        private int _fShopCount = 0;
        private string _fMainId = string.Empty;
        private string _fUseType = string.Empty;
        private string _packageCode = string.Empty;
        private string _fScanCode = string.Empty;

        /// <summary>
        /// isAnonymousCard is an int while isDarkCard is a string, so callers must test them
        /// differently; the class gives no meaning to particular values.
        /// </summary>
        private int _isAnonymousCard = 0;
        private string _fCardState = string.Empty;
        private string _isDarkCard = string.Empty;
        /// <summary>
        /// These three fields start from "", which is the same value as string.Empty used above, so
        /// every string in the class begins empty.
        /// </summary>
        private string _shopUniqueId = "";
        private string _fMcardCode = "";
        private string _fCardCode = "";


        /// <summary>
        /// From here on the fields hold merchant, shop and operator values rather than package
        /// data; like the rest they default to empty strings.
        /// </summary>
        private string _merchantId = string.Empty;
        private string _shopId = string.Empty;
        private string _operId = string.Empty;
        private string _operName = string.Empty;
        private string _keyt = string.Empty;

        /// <summary>
        /// Independent of cardCode: setting one leaves the other unchanged.
        /// </summary>
        public string fCardCode
        {
            get { return _fCardCode; }
            set { _fCardCode = value; }
        }

        public string fMcardCode
        {
            get { return _fMcardCode; }
            set { _fMcardCode = value; }
        }

        public string shopUniqueId
        {
            get { return _shopUniqueId; }
            set { _shopUniqueId = value; }
        }

        public string isDarkCard
        {
            get { return _isDarkCard; }
            set { _isDarkCard = value; }
        }

        public string fCardState
        {
            get { return _fCardState; }
            set { _fCardState = value; }
        }

        public int isAnonymousCard
        {
            get { return _isAnonymousCard; }
            set { _isAnonymousCard = value; }
        }

        public string fScanCode
        {
            get { return _fScanCode; }
            set { _fScanCode = value; }
        }

        public string cardCode
        {
            get { return _cardCode; }
            set { _cardCode = value; }
        }

        /// <summary>
        /// Independent of fPackageCode: each keeps its own value.
        /// </summary>
        public string packageCode
        {
            get { return _packageCode; }
            set { _packageCode = value; }
        }

        public string fState
        {
            get { return _fState; }
            set { _fState = value; }
        }

        public string fPackageCode
        {
            get { return _fPackageCode; }
            set { _fPackageCode = value; }
        }

        public string fPackageName
        {
            get { return _fPackageName; }
            set { _fPackageName = value; }
        }

        public string fShowTime
        {
            get { return _fShowTime; }
            set { _fShowTime = value; }
        }

        public string fShowValue
        {
            get { return _fShowValue; }
            set { _fShowValue = value; }
        }

        public int fShopCount
        {
            get { return _fShopCount; }
            set { _fShopCount = value; }
        }

        public string fMainId
        {
            get { return _fMainId; }
            set { _fMainId = value; }
        }

        public string fUseType
        {
            get { return _fUseType; }
            set { _fUseType = value; }
        }

        public string operName
        {
            get { return _operName; }
            set { _operName = value; }
        }

        public string operId
        {
            get { return _operId; }
            set { _operId = value; }
        }

        public string merchantId
        {
            get { return _merchantId; }
            set { _merchantId = value; }
        }

        public string shopId
        {
            get { return _shopId; }
            set { _shopId = value; }
        }

        /// <summary>
        /// keyt is stored and returned unchanged, with no validation or transformation on either
        /// side.
        /// </summary>
        public string keyt
        {
            get { return _keyt; }
            set { _keyt = value; }
        }

    }
}
