/*
 * Reply shapes for that lookup: WeChatMarketInfoRet wraps retCode, msg and logicCode around a
 * WeChatPayPageResult, which carries a code, a card balance, a pay fee, a payKey and a list of
 * ChooseMarketInfo options. As in SettlementRet, strings start empty, numbers start at 0, and the
 * nested result and list are created eagerly, so a fresh instance reads without null checks.
 */
using System.Collections.Generic;

namespace GarroZo.Model
{
    public class WeChatMarketInfoRet
    {
        private string _retCode = string.Empty;
        /// <summary>
        /// 返回码
        /// </summary>
        public string retCode
        {
            get { return _retCode; }
            set { _retCode = value; }
        }
        private string _msg = string.Empty;
        /// <summary>
        /// 描述信息
        /// </summary>
        public string msg
        {
            get { return _msg; }
            set { _msg = value; }
        }
        /// <summary>
        /// Created eagerly, so result.chooseMarketList can be read on a new instance; a setter call
        /// with null removes that guarantee.
        /// </summary>
        private WeChatPayPageResult _result = new WeChatPayPageResult();
        public WeChatPayPageResult result
        {
            get { return _result; }
            set { _result = value; }
        }
        private string _logicCode = string.Empty;
        public string logicCode
        {
            get { return _logicCode; }
            set { _logicCode = value; }
        }
    }
    /// <summary>
    /// Its code property is separate from the envelope's retCode; the two are held independently.
    /// </summary>
    public class WeChatPayPageResult
    {

        private string _code = string.Empty;

        public string code
        {
            get { return _code; }
            set { _code = value; }
        }
        private double _cardbalance = 0;

        public double cardbalance
        {
            get { return _cardbalance; }
            set { _cardbalance = value; }
        }
        private double _payFee = 0;

        public double payFee
        {
            get { return _payFee; }
            set { _payFee = value; }
        }
        private string _payKey = string.Empty;

        public string payKey
        {
            get { return _payKey; }
            set { _payKey = value; }
        }
        /// <summary>
        /// A fresh instance holds an empty list rather than null.
        /// </summary>
        private List<ChooseMarketInfo> _chooseMarketList = new List<ChooseMarketInfo>();

        public List<ChooseMarketInfo> chooseMarketList
        {
            get { return _chooseMarketList; }
            set { _chooseMarketList = value; }
        }
    }
    /// <summary>
    /// One option row: a payType code, a market id and name, and two amounts stored as doubles that
    /// default to 0.
    /// </summary>
    public class ChooseMarketInfo
    {
        private string _payType = string.Empty;

        public string payType
        {
            get { return _payType; }
            set { _payType = value; }
        }
        private string _fMarketId = string.Empty;

        public string fMarketId
        {
            get { return _fMarketId; }
            set { _fMarketId = value; }
        }
        private string _fMarketName = string.Empty;

        public string fMarketName
        {
            get { return _fMarketName; }
            set { _fMarketName = value; }
        }
        private double _rechargeMoney = 0;

        public double rechargeMoney
        {
            get { return _rechargeMoney; }
            set { _rechargeMoney = value; }
        }
        private double _fRewardValue = 0;

        public double fRewardValue
        {
            get { return _fRewardValue; }
            set { _fRewardValue = value; }
        }
    }
}
