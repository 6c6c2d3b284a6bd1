/*
 * Holds the result of a stored-value card list query as three nested classes: the top object
 * carries result, logic and message strings plus a data object, whose list holds one entry per
 * card. Every property simply wraps a private field, and each field starts non-null, so a newly
 * built object reads as empty strings, an empty data object and an empty list.
 */
using System.Collections.Generic;

namespace GarroZo.Model
{
    /// <summary>
    /// 用户查询储值卡列表接口  返回Model
    /// </summary>
    public class QueryCardListByStateRet
    {
        /// <summary>
        /// Created eagerly so callers can reach basePlatformResponseData.baseMapResponse on a new
        /// instance without a null check; assigning null through the setter removes that guarantee.
        /// </summary>
        private QueryCardListByStateRetData _basePlatformResponseData = new QueryCardListByStateRetData();
        public QueryCardListByStateRetData basePlatformResponseData
        {
            get { return _basePlatformResponseData; }
            set { _basePlatformResponseData = value; }
        }

        private string _resultCode = string.Empty;
        public string resultCode
        {
            get { return _resultCode; }
            set { _resultCode = value; }
        }

        private string _logicCode = string.Empty;
        public string logicCode
        {
            get { return _logicCode; }
            set { _logicCode = value; }
        }

        private string _resultMsg = string.Empty;
        public string resultMsg
        {
            get { return _resultMsg; }
            set { _resultMsg = value; }
        }
    }

    public class QueryCardListByStateRetData
    {
        /// <summary>
        /// Starts as an empty list, so a response with no cards gives Count 0 rather than null; the
        /// setter replaces the list reference instead of copying items into it.
        /// </summary>
        private List<QueryCardListByStateRetInfo> _baseMapResponse = new List<QueryCardListByStateRetInfo>();
        public List<QueryCardListByStateRetInfo> baseMapResponse
        {
            get { return _baseMapResponse; }
            set { _baseMapResponse = value; }
        }
    }

    public class QueryCardListByStateRetInfo
    {
        private string _fId = string.Empty;
        public string fId
        {
            get { return _fId; }
            set { _fId = value; }
        }

        private string _fCardCode = string.Empty;
        public string fCardCode
        {
            get { return _fCardCode; }
            set { _fCardCode = value; }
        }

        private string _fDarkCode = string.Empty;
        public string fDarkCode
        {
            get { return _fDarkCode; }
            set { _fDarkCode = value; }
        }

        /// <summary>
        /// Money, type and state values are kept as plain strings; nothing here parses or checks
        /// them, so any numeric handling falls to the code that reads them.
        /// </summary>
        private string _fMoney = string.Empty;
        public string fMoney
        {
            get { return _fMoney; }
            set { _fMoney = value; }
        }

        private string _fCardType = string.Empty;
        public string fCardType
        {
            get { return _fCardType; }
            set { _fCardType = value; }
        }

        private string _fState = string.Empty;
        public string fState
        {
            get { return _fState; }
            set { _fState = value; }
        }

        private string _showMoney = string.Empty;
        public string showMoney
        {
            get { return _showMoney; }
            set { _showMoney = value; }
        }

        private string _showFCost = string.Empty;
        public string showFCost
        {
            get { return _showFCost; }
            set { _showFCost = value; }
        }
    }
}
