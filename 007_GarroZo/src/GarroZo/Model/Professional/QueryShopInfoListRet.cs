/*
 * Holds the result of QueryShopInfoListByPackageCode. The outer envelope carries the status fields
 * and basePlatformResponseData, whose baseMapResponse holds shopInfoList with one
 * QueryShopInfoListRetDetail per shop. QueryShopInfoListRetDetail is also the request model for
 * that same call: its shopUniqueId becomes the request header, and all its properties are
 * serialized into the body. Every member starts non-null, so keys absent from the response leave
 * empty strings, an empty list or empty nested objects.
 */
using System.Collections.Generic;

namespace GarroZo.Model.Professional
{
    public class QueryShopInfoListRet
    {
        /// <summary>
        /// Built up front so ret.basePlatformResponseData.baseMapResponse.shopInfoList can be
        /// walked even when the response has only status fields.
        /// </summary>
        private QueryShopInfoListRetData _basePlatformResponseData = new QueryShopInfoListRetData();
        /// <summary>
        /// 后台返回数据集
        /// </summary>
        public QueryShopInfoListRetData basePlatformResponseData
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
    /// Middle layer that mirrors one nesting level of the JSON.
    /// </summary>
    public class QueryShopInfoListRetData
    {
        private QueryShopInfoListRetDataRows _baseMapResponse = new QueryShopInfoListRetDataRows();
        /// <summary>
        /// 后台返回数据集
        /// </summary>
        public QueryShopInfoListRetDataRows baseMapResponse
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
    /// Holds the list the response places under baseMapResponse.
    /// </summary>
    public class QueryShopInfoListRetDataRows
    {
        /// <summary>
        /// An empty list rather than null when no shops come back, so a loop over it simply runs
        /// zero times.
        /// </summary>
        private List<QueryShopInfoListRetDetail> _shopInfoList = new List<QueryShopInfoListRetDetail>();
        public List<QueryShopInfoListRetDetail> shopInfoList
        {
            get
            {
                return _shopInfoList;
            }
            set
            {
                _shopInfoList = value;
            }
        }
    }

    /// <summary>
    /// When this type is sent as a request, members left unset are still serialized, as empty
    /// strings.
    /// </summary>
    public class QueryShopInfoListRetDetail
    {
        /// <summary>
        /// When this type is the request model, JavaService sends this value as the shopUniqueId
        /// header.
        /// </summary>
        private string _shopUniqueId = "";
        /// <summary>
        /// 门店编码
        /// </summary>
        public string shopUniqueId
        {
            get
            {
                return _shopUniqueId;
            }
            set
            {
                _shopUniqueId = value;
            }
        }

        /// <summary>
        /// Nothing in this type checks the leading Y noted above; the value is passed through as
        /// given.
        /// </summary>
        private string _packageCode = string.Empty;
        /// <summary>
        /// 套餐编码  输入首位为Y
        /// </summary>
        public string packageCode
        {
            get
            {
                return _packageCode;
            }
            set
            {
                _packageCode = value;
            }
        }

        private string _fShopCode = string.Empty;
        /// <summary>
        /// 门店代码
        /// </summary>
        public string fShopCode
        {
            get
            {
                return _fShopCode;
            }
            set
            {
                _fShopCode = value;
            }
        }

        private string _fShopName = string.Empty;
        /// <summary>
        /// 门店名称
        /// </summary>
        public string fShopName
        {
            get
            {
                return _fShopName;
            }
            set
            {
                _fShopName = value;
            }
        }

        private string _merchantId = string.Empty;
        /// <summary>
        /// 运营商ID
        /// </summary>
        public string merchantId
        {
            get
            {
                return _merchantId;
            }
            set
            {
                _merchantId = value;
            }
        }

        private string _shopId = string.Empty;
        /// <summary>
        /// 门店ID
        /// </summary>
        public string shopId
        {
            get
            {
                return _shopId;
            }
            set
            {
                _shopId = value;
            }
        }

        private string _operId = string.Empty;
        /// <summary>
        /// 操作员ID
        /// </summary>
        public string operId
        {
            get
            {
                return _operId;
            }
            set
            {
                _operId = value;
            }
        }

        private string _operName = string.Empty;
        /// <summary>
        /// 操作员姓名
        /// </summary>
        public string operName
        {
            get
            {
                return _operName;
            }
            set
            {
                _operName = value;
            }
        }

        private string _keyt = string.Empty;
        public string keyt
        {
            get
            {
                return _keyt;
            }
            set
            {
                _keyt = value;
            }
        }
    }
}
