/*
 * Holds the data for a card record: the card id and codes, money, cost and face value, batch and
 * make details, state and type. It also holds the merchant, shop, operator, terminal, customer and
 * time context, plus a card password. Every field is a string that starts empty, so unset values
 * read as empty rather than null. Each property only reads and writes its own field, with no
 * parsing or validation.
 */
namespace GarroZo.Model
{
    public class MemberBusinessBindCard
    {
        string _fId = string.Empty;

        public string fId
        {
            get { return _fId; }
            set { _fId = value; }
        }
        string _fCardCode = string.Empty;

        public string fCardCode
        {
            get { return _fCardCode; }
            set { _fCardCode = value; }
        }
        string _fDarkCode = string.Empty;

        public string fDarkCode
        {
            get { return _fDarkCode; }
            set { _fDarkCode = value; }
        }
        /// <summary>
        /// Money, cost and face value are all kept as strings, so the caller must parse them before
        /// any numeric use. An empty string, not zero, marks an unset value.
        /// </summary>
        string _fMoney = string.Empty;

        public string fMoney
        {
            get { return _fMoney; }
            set { _fMoney = value; }
        }
        string _fCost = string.Empty;

        public string fCost
        {
            get { return _fCost; }
            set { _fCost = value; }
        }
        string _fcardFaceValue = string.Empty;

        public string fcardFaceValue
        {
            get { return _fcardFaceValue; }
            set { _fcardFaceValue = value; }
        }

        string _fSendCardBatchId = string.Empty;

        public string fSendCardBatchId
        {
            get { return _fSendCardBatchId; }
            set { _fSendCardBatchId = value; }
        }
        string _fMakeBatchId = string.Empty;

        public string fMakeBatchId
        {
            get { return _fMakeBatchId; }
            set { _fMakeBatchId = value; }
        }
        /// <summary>
        /// The make time, like time below, is free text, and no format is enforced here.
        /// </summary>
        string _fMakeTime = string.Empty;

        public string fMakeTime
        {
            get { return _fMakeTime; }
            set { _fMakeTime = value; }
        }
        /// <summary>
        /// State and card type are plain strings, and the class defines no allowed values for them.
        /// </summary>
        string _fState = string.Empty;

        public string fState
        {
            get { return _fState; }
            set { _fState = value; }
        }
        string _fcardType = string.Empty;

        public string fcardType
        {
            get { return _fcardType; }
            set { _fcardType = value; }
        }

        string _merchantId = string.Empty;

        public string merchantId
        {
            get { return _merchantId; }
            set { _merchantId = value; }
        }

        string _shopId = string.Empty;

        public string shopId
        {
            get { return _shopId; }
            set { _shopId = value; }
        }

        string _keyt = string.Empty;

        public string keyt
        {
            get { return _keyt; }
            set { _keyt = value; }
        }

        string _operId = string.Empty;

        public string operId
        {
            get { return _operId; }
            set { _operId = value; }
        }

        string _operName = string.Empty;

        public string operName
        {
            get { return _operName; }
            set { _operName = value; }
        }

        string _terminalNo = string.Empty;

        public string terminalNo
        {
            get { return _terminalNo; }
            set { _terminalNo = value; }
        }

        string _fcusCode = string.Empty;

        public string fcusCode
        {
            get { return _fcusCode; }
            set { _fcusCode = value; }
        }
        string _time = string.Empty;

        public string time
        {
            get { return _time; }
            set { _time = value;}
        }
        string _cardPassWord = string.Empty;

        public string cardPassWord
        {
            get { return _cardPassWord; }
            set { _cardPassWord = value; }
        }
        /// <summary>
        /// Backs the property fIsEcard despite the different name. The flag is held as text, so the
        /// caller decides what form a true or false value takes.
        /// </summary>
        string _F_IS_ECARD = string.Empty;

        public string fIsEcard
        {
            get { return _F_IS_ECARD; }
            set { _F_IS_ECARD = value; }
        }
    }
}
