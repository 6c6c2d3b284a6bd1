/*
 * Request for loading an order page, filled from the front end and sent to the POS. It carries the
 * task and business model, the POS user code and password, ticket and order numbers, several money
 * amounts, channel data and mode flags. The fields fall into two groups by default. Those with
 * initializers never start null. Those without, namely fPosUserCode, fPosUserPwd, fTicketCode and
 * everything from fDeskNo through fCusCode, start as null. All amounts are strings, so any numeric
 * work needs parsing.
 */
namespace GarroZo.Model.Professional
{
    /// <summary>
    /// 加载订单页面 发送POS  接收 前台
    /// </summary>
    public class loadOrderRetSend
    {
        private string _fTaskNum = string.Empty;
        public string fTaskNum
        {
            get { return _fTaskNum; }
            set { _fTaskNum = value; }
        }

        private string _fBusinessModel = string.Empty;
        public string fBusinessModel
        {
            get { return _fBusinessModel; }
            set { _fBusinessModel = value; }
        }

        /// <summary>
        /// POS员工号
        /// </summary>
        private string _fPosUserCode;
        /// <summary>
        /// Null until set, unlike the ""-initialized fields above, so code calling string methods
        /// on it must allow for null.
        /// </summary>
        public string fPosUserCode
        {
            get { return _fPosUserCode; }
            set { _fPosUserCode = value; }
        }

        /// <summary>
        /// 员工密码
        /// </summary>
        private string _fPosUserPwd;
        /// <summary>
        /// The password travels as a plain property of this object; nothing here hashes or masks
        /// it.
        /// </summary>
        public string fPosUserPwd
        {
            get { return _fPosUserPwd; }
            set { _fPosUserPwd = value; }
        }

        /// <summary>
        /// 单据号
        /// </summary>
        private string _fTicketCode;
        public string fTicketCode
        {
            get { return _fTicketCode; }
            set { _fTicketCode = value; }
        }
        /// <summary>
        /// 门店软件区分 0--88  1--专业版  2--金色巫师
        /// </summary>
        private string _isKzShop = "0";
        /// <summary>
        /// Defaults to "0", the first of the three documented shop software kinds.
        /// </summary>
        public string isKzShop
        {
            get { return _isKzShop; }
            set { _isKzShop = value; }
        }
        /// <summary>
        ///  订单类型  0--应用软件 1--APP端
        /// </summary>
        private string _fOrderType = string.Empty;
        public string fOrderType
        {
            get { return _fOrderType; }
            set { _fOrderType = value; }
        }

        /// <summary>
        /// 订单金额
        /// </summary>
        private string _fOrderPayMoney = "0";
        /// <summary>
        /// fOrderPayMoney, fTicketMoney and fOrderMoney are separate string amounts. The first two
        /// default to "0", while fOrderMoney has no initializer and starts null.
        /// </summary>
        public string fOrderPayMoney
        {
            get { return _fOrderPayMoney; }
            set { _fOrderPayMoney = value; }
        }

        /// <summary>
        /// 折扣
        /// </summary>
        private string _fPosDiscount = "";
        /// <summary>
        /// Defaults to "", not "0", so an untouched discount does not parse as a number.
        /// </summary>
        public string fPosDiscount
        {
            get { return _fPosDiscount; }
            set { _fPosDiscount = value; }
        }

        /// <summary>
        /// 单据金额
        /// </summary>
        private string _fTicketMoney = "0";
        public string fTicketMoney
        {
            get { return _fTicketMoney; }
            set { _fTicketMoney = value; }
        }

        /// <summary>
        /// 服务Id
        /// </summary>
        private string _fOperId = "";
        public string fOperId
        {
            get { return _fOperId; }
            set { _fOperId = value; }
        }

        /// <summary>
        /// 是否多单据操作 0--否 1--是
        /// </summary>
        private string _fIsMoreTicket = "1";
        /// <summary>
        /// Defaults to "1", so multi-ticket mode is on unless a caller sets "0".
        /// </summary>
        public string fIsMoreTicket
        {
            get { return _fIsMoreTicket; }
            set { _fIsMoreTicket = value; }
        }

        /// <summary>
        /// 渠道终端
        /// </summary>
        private string _fDeskNo;
        public string fDeskNo
        {
            get { return _fDeskNo; }
            set { _fDeskNo = value; }
        }

        /// <summary>
        /// 渠道单据号
        /// </summary>
        private string _fThirdOrderNum;
        public string fThirdOrderNum
        {
            get { return _fThirdOrderNum; }
            set { _fThirdOrderNum = value; }
        }

        /// <summary>
        /// 交易类型
        /// </summary>
        private string _fType;
        public string fType
        {
            get { return _fType; }
            set { _fType = value; }
        }

        /// <summary>
        /// 交易渠道标识
        /// </summary>
        private string _fPayType;
        public string fPayType
        {
            get { return _fPayType; }
            set { _fPayType = value; }
        }

        /// <summary>
        /// 商户编号/充值门店编号
        /// </summary>
        private string _fMerAndfShopCode;
        /// <summary>
        /// A single string carries either the merchant code or the recharging shop's code; the
        /// class does not record which one it holds.
        /// </summary>
        public string fMerAndfShopCode
        {
            get { return _fMerAndfShopCode; }
            set { _fMerAndfShopCode = value; }
        }

        /// <summary>
        /// 0旧查询 1新查询
        /// </summary>
        private string _queryTypeNum;
        /// <summary>
        /// Null by default, which is neither documented value "0" nor "1", so callers must pick the
        /// old or new query explicitly.
        /// </summary>
        public string queryTypeNum
        {
            get { return _queryTypeNum; }
            set { _queryTypeNum = value; }
        }

        /// <summary>
        /// 平台订单号
        /// </summary>
        private string _fOrderNum;
        public string fOrderNum
        {
            get { return _fOrderNum; }
            set { _fOrderNum = value; }
        }

        /// <summary>
        /// 订单金额
        /// </summary>
        private string _fOrderMoney;
        public string fOrderMoney
        {
            get { return _fOrderMoney; }
            set { _fOrderMoney = value; }
        }

        /// <summary>
        /// 微信绑定ID
        /// </summary>
        private string _fCusCode;
        /// <summary>
        /// Null until set; the class only stores the binding id.
        /// </summary>
        public string fCusCode
        {
            get { return _fCusCode; }
            set { _fCusCode = value; }
        }
    }
}
