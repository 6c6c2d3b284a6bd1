/*
 * Holds one entry of a payment or discount list: its discount name and ratio, the amounts paid,
 * discounted and remaining, a code, a use type, a card number and the payment type of the last
 * payment. Every property is a plain get/set over a backing field. Strings start empty and numbers
 * start at zero, except PayType, which starts null. Clone copies six fields into a new instance;
 * code, useType and cardNum are not copied and come back as empty strings.
 */
namespace GarroZo.Model
{
    /// <summary>
    /// 优惠集合
    /// </summary>
    public class DisCountInfo
    {
        private string _disCountName = string.Empty;
        private double _disCount = 0;
        private string _code = string.Empty;
        /// <summary>
        /// The money amounts here are doubles while PayModel keeps its totals as decimal, so moving
        /// a value across needs an explicit cast such as (decimal)entry.PaidMoney.
        /// </summary>
        private double _paidMoney = 0;
        private double _disCountMoney = 0;
        private string _useType = string.Empty;
        private string _cardNum = string.Empty;
        /// <summary>
        /// The remaining balance is stored as given; nothing checks it against PaidMoney or
        /// DisCountMoney.
        /// </summary>
        private double _remainMoney = 0;
        /// <summary>
        /// This field has no initializer, so PayType reads null until it is set, unlike the other
        /// strings, which read empty.
        /// </summary>
        private string _payType;
        public string cardNum
        {
            get
            {
                return _cardNum;
            }
            set
            {
                _cardNum = value;
            }
        }
        //0： 现金，1:储值卡，2：卡券
        public string useType
        {
            get
            {
                return _useType;
            }
            set
            {
                _useType = value;
            }
        }
        /// <summary>
        /// code
        /// </summary>
        public string code
        {
            set
            {
                _code = value;
            }
            get
            {
                return _code;
            }
        }

        /// <summary>
        /// 最后一笔付款方式 
        /// </summary>
        public string PayType
        {
            set
            {
                _payType = value;
            }
            get
            {
                return _payType;
            }
        }
        /// <summary>
        /// 卡券余额
        /// </summary>
        public double RemainMoney
        {
            set
            {
                _remainMoney = value;
            }
            get
            {
                return _remainMoney;
            }
        }

        /// <summary>
        /// 优惠名称
        /// </summary>
        public string DisCountName 
        {
            set
            {
                _disCountName = value;
            }
            get
            {
                return _disCountName;
            }
        }
        /// <summary>
        /// 优惠比例
        /// </summary>
        public double DisCount 
        {
            set
            {
                _disCount = value;
            }
            get
            {
                return _disCount;
            }
        }
        /// <summary>
        /// 支付价格
        /// </summary>
        public double PaidMoney
        {
            set
            {
                _paidMoney = value;
            }
            get
            {
                return _paidMoney;
            }
        }
        
        /// <summary>
        /// 优惠价格
        /// </summary>
        public double DisCountMoney
        {
            set
            {
                _disCountMoney = value;
            }
            get
            {
                return _disCountMoney;
            }
        }

        /// <summary>
        /// An object initializer can set the private fields because the code runs inside the same
        /// class. Every copied field is a string or a double, so the copy shares nothing mutable
        /// with the source. The uncopied code, useType and cardNum keep their empty-string
        /// initializers, so a caller that needs them must set them on the copy.
        /// </summary>
        public DisCountInfo Clone()
        {
            return new DisCountInfo
            {
                _disCount = this._disCount,
                _disCountMoney = this._disCountMoney,
                _disCountName = this._disCountName,
                _paidMoney = this._paidMoney,
                _payType = this._payType,
                _remainMoney = this._remainMoney
            };
        }
    }
}
