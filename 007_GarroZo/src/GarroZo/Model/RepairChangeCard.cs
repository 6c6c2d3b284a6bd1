/*
 * Carries the data for a card replacement or reissue: the member code, the old and new card
 * numbers, the fee, state and remark, plus merchant, shop, operator and terminal identifiers and a
 * key. All members are plain properties over private fields, with no validation or logic. Every
 * string starts as an empty string and cardType starts at 0, so an object built without setting a
 * member holds "" or 0 rather than null.
 */
namespace GarroZo.Model
{
        /// <summary>
        /// 卡号补换卡
        /// </summary>
        public class RepairChangeCard
        {
            /// <summary>
            /// 会员编号
            /// </summary>
            private string _cusCode = string.Empty;
            public string cusCode { get { return _cusCode; } set { _cusCode = value; } }
            /// <summary>
            /// 费用
            /// </summary>
            private string _fCost = string.Empty;
            /// <summary>
            /// The fee is stored as a string rather than a number, and nothing here checks that it
            /// parses as an amount.
            /// </summary>
            public string fCost { get { return _fCost; } set { _fCost = value; } }
            /// <summary>
            /// 状态
            /// </summary>
            private string _state = string.Empty;
            public string state { get { return _state; } set { _state = value; } }
            /// <summary>
            /// 备注
            /// </summary>
            private string _remark = string.Empty;
            public string remark { get { return _remark; } set { _remark = value; } }
            /// <summary>
            /// 旧卡号
            /// </summary>
            private string _oldCardCode = string.Empty;
            public string oldCardCode { get { return _oldCardCode; } set { _oldCardCode = value; } }
            /// <summary>
            /// 新卡号
            /// </summary>
            private string _newDarkCode = string.Empty;
            /// <summary>
            /// Pairs with oldCardCode; both are free text, and nothing here checks that they differ
            /// or are non-empty.
            /// </summary>
            public string newDarkCode { get { return _newDarkCode; } set { _newDarkCode = value; } }
            /// <summary>
            /// 商户编号
            /// </summary>
            private string _merchantId = string.Empty;
            public string merchantId { get { return _merchantId; } set { _merchantId = value; } }
            /// <summary>
            /// 门店编号
            /// </summary>
            private string _shopId = string.Empty;
            /// <summary>
            /// Holds a shop number alongside shopUniqueId below; the two are separate fields, and
            /// nothing here keeps them consistent.
            /// </summary>
            public string shopId { get { return _shopId; } set { _shopId = value; } }
            /// <summary>
            /// 加密key
            /// </summary>
            private string _keyt = string.Empty;
            public string keyt { get { return _keyt; } set { _keyt = value; } }
            /// <summary>
            /// 操作人员编号
            /// </summary>
            private string _operId = string.Empty;
            public string operId { get { return _operId; } set { _operId = value; } }
            /// <summary>
            /// 操作人员
            /// </summary>
            private string _operName = string.Empty;
            public string operName { get { return _operName; } set { _operName = value; } }
            /// <summary>
            /// 终端编号
            /// </summary>
            private string _terminalNo = string.Empty;
            public string terminalNo { get { return _terminalNo; } set { _terminalNo = value; } }
            /// <summary>
            /// 时间
            /// </summary>
            private string _time = string.Empty;
            /// <summary>
            /// The time is held as a string, and no format is enforced here.
            /// </summary>
            public string time { get { return _time; } set { _time = value; } }


            /// <summary>
            /// 卡类型 1 只办了实体卡 2 办了微信卡
            /// </summary>
            private int _cardType = 0;
            /// <summary>
            /// Starts at 0, which is neither of the two documented values 1 or 2, so a value of 0
            /// shows the type was not set to either documented case.
            /// </summary>
            public int cardType { get { return _cardType; } set { _cardType = value; } }
            /// <summary>
            /// 门店编号
            /// </summary>
            private string _shopUniqueId = "";
            public string shopUniqueId { get { return _shopUniqueId; } set { _shopUniqueId = value; } }
        }     
}
