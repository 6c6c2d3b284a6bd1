/*
 * Bundles the parameters of a member card request: the card's dark code and gift flag, merchant
 * and shop ids, keyt, operator id and name, terminal number, a time string, a numeric card type
 * and a shop unique id. Strings start empty, the flag starts false and cardType starts at 0, so a
 * fresh instance is complete but blank. Setters store values as given, with no validation.
 */
namespace GarroZo.Model
{
    public class MemberBusinessCardInfo
    {
        private string _darkCode = string.Empty;

        public string darkCode
        {
            get { return _darkCode; }
            set { _darkCode = value; }
        }

        private bool _isGiftCard = false;

        public bool isGiftCard
        {
            get { return _isGiftCard; }
            set { _isGiftCard = value; }
        }

        private string _merchantId = string.Empty;

        public string merchantId
        {
            get { return _merchantId; }
            set { _merchantId = value; }
        }

        private string _shopId = string.Empty;

        public string shopId
        {
            get { return _shopId; }
            set { _shopId = value; }
        }

        private string _keyt = string.Empty;

        public string keyt
        {
            get { return _keyt; }
            set { _keyt = value; }
        }

        private string _operId = string.Empty;

        public string operId
        {
            get { return _operId; }
            set { _operId = value; }
        }

        private string _operName = string.Empty;

        public string operName
        {
            get { return _operName; }
            set { _operName = value; }
        }

        private string _terminalNo = string.Empty;

        public string terminalNo
        {
            get { return _terminalNo; }
            set { _terminalNo = value; }
        }

        /// <summary>
        /// Held as a string, so its format is whatever the caller writes, and nothing here parses
        /// or checks it.
        /// </summary>
        private string _time = string.Empty;

        public string time
        {
            get { return _time; }
            set { _time = value; }
        }

        /// <summary>
        /// 0 is both the default and a value a caller can assign, so an unset card type looks the
        /// same as an explicit 0.
        /// </summary>
        private int _cardType = 0;

        /// <summary>
        /// 卡类型
        /// </summary>
        public int cardType
        {
            get { return _cardType; }
            set { _cardType = value; }
        }
        /// <summary>
        /// 指定门店编码，用于账户验证
        /// </summary>
        private string _shopUniqueId = "";
        /// <summary>
        /// 指定门店编码，用于账户验证
        /// </summary>
        public string shopUniqueId
        {
            get { return _shopUniqueId; }
            set { _shopUniqueId = value; }
        }
    }
}
