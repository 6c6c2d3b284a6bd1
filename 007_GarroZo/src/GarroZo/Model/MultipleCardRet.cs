/*
 * Holds the JSON result of the card purchase call GetMultipleCardInfo. MultipleCardRet is the
 * outer envelope with status fields; its basePlatformResponseData wraps baseMapResponse, a
 * MultipleCardRetInfo that carries the card data and lists sub-cards through a cardList of its own
 * type. Every field starts with a non-null default. After Newtonsoft fills the object, any key
 * absent from the response therefore leaves an empty string, zero, an empty list or an empty
 * nested object instead of null. Chains such as
 * ret.basePlatformResponseData.baseMapResponse.cardList can then be read without null checks,
 * unless the JSON sends an explicit null.
 */
using System.Collections.Generic;

namespace GarroZo.Model
{
    public class MultipleCardRet
    {
        /// <summary>
        /// Created up front so the nested data path exists even for a response that carries only
        /// status fields.
        /// </summary>
        private MultipleCardRetData _basePlatformResponseData = new MultipleCardRetData();
        /// <summary>
        /// 后台返回数据集
        /// </summary>
        public MultipleCardRetData basePlatformResponseData
        {
            get
            {
                return _basePlatformResponseData;
            }
            set
            {
                _basePlatformResponseData = value;
            }
        }

        /// <summary>
        /// Starts empty rather than null, so string comparisons on it still work when the key is
        /// missing.
        /// </summary>
        private string _resultCode = string.Empty;
        /// <summary>
        /// 返回状态码  ret：成功  ，error：失败 
        /// </summary>
        public string resultCode
        {
            get
            {
                return _resultCode;
            }
            set
            {
                _resultCode = value;
            }
        }

        private string _logicCode = string.Empty;
        /// <summary>
        /// 返回详细的描述  如 123(读取信息错误) 
        /// </summary>
        public string logicCode
        {
            get
            {
                return _logicCode;
            }
            set
            {
                _logicCode = value;
            }
        }

        private string _resultMsg = string.Empty;
        /// <summary>
        /// 通讯400错误
        /// </summary>
        public string resultMsg
        {
            get
            {
                return _resultMsg;
            }
            set
            {
                _resultMsg = value;
            }
        }
    }
    /// <summary>
    /// Middle layer with a single member, matching one nesting level of the JSON response.
    /// </summary>
    public class MultipleCardRetData
    {
        private MultipleCardRetInfo _baseMapResponse = new MultipleCardRetInfo();
        /// <summary>
        /// 后台返回数据集
        /// </summary>
        public MultipleCardRetInfo baseMapResponse
        {
            get
            {
                return _baseMapResponse;
            }
            set
            {
                _baseMapResponse = value;
            }
        }
    }

    /// <summary>
    /// Holds only a stored-value plan id; MultipleCardRetInfo carries the same field.
    /// </summary>
    public class MultipleCardRetPlan
    {
        private string _cardProjectId = string.Empty;
        /// <summary>
        /// 储值方案ID
        /// </summary>
        public string cardProjectId
        {
            get
            {
                return _cardProjectId;
            }
            set
            {
                _cardProjectId = value;
            }
        }
    }
    /// <summary>
    /// One card or product entry. The same type serves for the top entry and for each sub-card in
    /// cardList.
    /// </summary>
    public class MultipleCardRetInfo
    {
        /// <summary>
        /// Numeric fields start at 0, so a missing key cannot be told apart from a real zero.
        /// </summary>
        private int _fDays = 0;
        public int fDays
        {
            get
            {
                return _fDays;
            }
            set
            {
                _fDays = value;
            }
        }

        private int _fEffectDays = 0;
        /// <summary>
        /// 生效时间
        /// </summary>
        public int fEffectDays
        {
            get
            {
                return _fEffectDays;
            }
            set
            {
                _fEffectDays = value;
            }
        }

        private string _fName = string.Empty;
        public string fName
        {
            get
            {
                return _fName;
            }
            set
            {
                _fName = value;
            }
        }

        private int _fTicketNum = 0;
        public int fTicketNum
        {
            get
            {
                return _fTicketNum;
            }
            set
            {
                _fTicketNum = value;
            }
        }

        /// <summary>
        /// fee is held as a long, while fProductPrice and cardPrice are held as strings.
        /// </summary>
        private long _fee = 0;
        public long fee
        {
            get
            {
                return _fee;
            }
            set
            {
                _fee = value;
            }
        }

        private string _fDefinedCard = string.Empty;
        public string fDefinedCard
        {
            get
            {
                return _fDefinedCard;
            }
            set
            {
                _fDefinedCard = value;
            }
        }

        private string _fProductName = string.Empty;
        /// <summary>
        /// 礼包名称
        /// </summary>
        public string fProductName
        {
            get
            {
                return _fProductName;
            }
            set
            {
                _fProductName = value;
            }
        }

        /// <summary>
        /// The only string here that starts as "0" instead of empty, so it still parses as a number
        /// when the response leaves it out.
        /// </summary>
        private string _fProductPrice = "0";
        public string fProductPrice
        {
            get
            {
                return _fProductPrice;
            }
            set
            {
                _fProductPrice = value;
            }
        }

        private string _cardId = string.Empty;
        public string cardId
        {
            get
            {
                return _cardId;
            }
            set
            {
                _cardId = value;
            }
        }

        private string _cardCode = string.Empty;
        public string cardCode
        {
            get
            {
                return _cardCode;
            }
            set
            {
                _cardCode = value;
            }
        }

        private string _darkCode = string.Empty;
        public string darkCode
        {
            get
            {
                return _darkCode;
            }
            set
            {
                _darkCode = value;
            }
        }

        private string _cardName = string.Empty;
        public string cardName
        {
            get
            {
                return _cardName;
            }
            set
            {
                _cardName = value;
            }
        }

        /// <summary>
        /// Starts empty, unlike fProductPrice.
        /// </summary>
        private string _cardPrice = string.Empty;
        public string cardPrice
        {
            get
            {
                return _cardPrice;
            }
            set
            {
                _cardPrice = value;
            }
        }

        private string _cardProjectId = string.Empty;
        public string cardProjectId
        {
            get
            {
                return _cardProjectId;
            }
            set
            {
                _cardProjectId = value;
            }
        }

        private string _projectBatchId = string.Empty;
        public string projectBatchId
        {
            get
            {
                return _projectBatchId;
            }
            set
            {
                _projectBatchId = value;
            }
        }

        /// <summary>
        /// Each nested MultipleCardRetInfo builds its own empty list, so construction stops after
        /// one level. Deeper levels exist only as far as the JSON nests them.
        /// </summary>
        private List<MultipleCardRetInfo> _cardList = new List<MultipleCardRetInfo>();
        /// <summary>
        /// 子卡 
        /// </summary>
        public List<MultipleCardRetInfo> cardList
        {
            get
            {
                return _cardList;
            }
            set
            {
                _cardList = value;
            }
        }

        private string _fType = string.Empty;
        public string fType
        {
            get
            {
                return _fType;
            }
            set
            {
                _fType = value;
            }
        }

        private string _fIsECard = string.Empty;
        public string fIsECard
        {
            get
            {
                return _fIsECard;
            }
            set
            {
                _fIsECard = value;
            }
        }

        private string _temp = string.Empty;
        public string temp
        {
            get
            {
                return _temp;
            }
            set
            {
                _temp = value;
            }
        }
    }
}
