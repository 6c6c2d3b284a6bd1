/*
 * Holds one customer package or ticket record as a plain mutable object, with no logic beyond
 * get/set properties backed by private fields. Every string field starts as an empty string and
 * both long fields start at zero. A new instance therefore returns no null from a getter until a
 * caller assigns null. Start and end times are kept as strings, so any parsing or comparison is
 * left to the code that reads them.
 */
namespace GarroZo.Model.Professional
{
    public class QueryCusPackageInfo
    {
        /// <summary>
        /// String backing fields start as string.Empty so readers can compare or concatenate a new
        /// object's values without a null check; the setters do not enforce this, so assigning null
        /// stores null.
        /// </summary>
        private string _fStateName = string.Empty;

        private string _fScanCode = string.Empty;

        private string _fCardCode = string.Empty;

        private string _fCardState = string.Empty;

        private string _fCusCode = string.Empty;

        private string _fCusName = string.Empty;

        private string _fCusPhone = string.Empty;

        private string _fEndTime = string.Empty;

        private string _fMainId = string.Empty;

        /// <summary>
        /// This field is a long, unlike most of its neighbours, and defaults to 0, so a value that
        /// was never set cannot be told apart from a real zero.
        /// </summary>
        private long _fOldee = 0;

        private string _fOrderNum = string.Empty;

        private string _fPackageCode = string.Empty;

        private string _fPackageResource = string.Empty;

        private string _fShopCode = string.Empty;

        private string _fStartTime = string.Empty;

        private string _fState = string.Empty;

        private string _fTicketCode = string.Empty;

        private string _fTicketName = string.Empty;

        /// <summary>
        /// fee is a long that defaults to 0; the class states no unit and applies no sign or range
        /// check.
        /// </summary>
        private long _fee = 0;

        private string _payType = string.Empty;

        public string fStateName
        {
            get { return _fStateName; }
            set { _fStateName = value; }
        }
        /// <summary>
        /// 核销码
        /// </summary>
        public string fScanCode
        {
            get { return _fScanCode; }
            set { _fScanCode = value; }
        }

        /// <summary>
        /// 卡号
        /// </summary>
        public string fCardCode { get => _fCardCode; set => _fCardCode = value; }
        /// <summary>
        /// 卡券状态
        /// </summary>
        public string fCardState { get => _fCardState; set => _fCardState = value; }
        /// <summary>
        /// 消费者编号
        /// </summary>
        public string fCusCode { get => _fCusCode; set => _fCusCode = value; }
        /// <summary>
        /// 消费者姓名
        /// </summary>
        public string fCusName { get => _fCusName; set => _fCusName = value; }
        /// <summary>
        /// 消费者手机号
        /// </summary>
        public string fCusPhone { get => _fCusPhone; set => _fCusPhone = value; }
        /// <summary>
        /// 用户过期时间
        /// </summary>
        public string fEndTime { get => _fEndTime; set => _fEndTime = value; }
        /// <summary>
        /// These two properties carry no description and pass values through unchanged.
        /// </summary>
        public string fMainId { get => _fMainId; set => _fMainId = value; }
        public long fOldee { get => _fOldee; set => _fOldee = value; }
        /// <summary>
        /// 第三方订单号
        /// </summary>
        public string fOrderNum { get => _fOrderNum; set => _fOrderNum = value; }
        /// <summary>
        /// 卡券编号
        /// </summary>
        public string fPackageCode { get => _fPackageCode; set => _fPackageCode = value; }
        public string fPackageResource { get => _fPackageResource; set => _fPackageResource = value; }
        /// <summary>
        /// 门店编号
        /// </summary>
        public string fShopCode { get => _fShopCode; set => _fShopCode = value; }
        /// <summary>
        /// 用户生效时间
        /// </summary>
        public string fStartTime { get => _fStartTime; set => _fStartTime = value; }
        /// <summary>
        /// 卡券状态
        /// </summary>
        public string fState { get => _fState; set => _fState = value; }
        /// <summary>
        /// 卡券编号
        /// </summary>
        public string fTicketCode { get => _fTicketCode; set => _fTicketCode = value; }
        /// <summary>
        /// 卡券名称
        /// </summary>
        public string fTicketName { get => _fTicketName; set => _fTicketName = value; }
        /// <summary>
        /// Both properties accept any value as is, so a negative fee or an empty payType is stored
        /// without complaint.
        /// </summary>
        public long fee { get => _fee; set => _fee = value; }
        public string payType { get => _payType; set => _payType = value; }
    }
}
