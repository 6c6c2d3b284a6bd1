/*
 * Describes one item of a recharge rollback as plain property and field pairs with no logic:
 * reward type, name and value, goods count and code, an amount, a coupon count and a coupon
 * validity window. Every backing field starts as an empty string or zero, so a detail that is
 * never filled reads back as blanks and zeros rather than null.
 */
namespace GarroZo.Model.Functions
{
    /// <summary>
    /// 充值回退详细类
    /// </summary>
    public class RechargeBackDetail
    {
        /// <summary>
        /// Unlike the other properties, fLogId has no documented meaning. It starts empty, so a
        /// detail built without it carries an empty log id rather than null.
        /// </summary>
        string _fLogId = string.Empty;

        public string fLogId
        {
            get { return _fLogId; }
            set { _fLogId = value; }
        }

        string _fRewardType = string.Empty;

        /// <summary>
        /// 赠送类型
        /// </summary>
        public string fRewardType
        {
            get { return _fRewardType; }
            set { _fRewardType = value; }
        }

        string _fRewardName = string.Empty;

        /// <summary>
        /// 赠送名
        /// </summary>
        public string fRewardName
        {
            get { return _fRewardName; }
            set { _fRewardName = value; }
        }

        string _fRewardValue = string.Empty;

        /// <summary>
        /// 赠送值
        /// </summary>
        public string fRewardValue
        {
            get { return _fRewardValue; }
            set { _fRewardValue = value; }
        }

        /// <summary>
        /// Defaults to 0, so a detail whose type is never assigned falls into the category that 0
        /// stands for.
        /// </summary>
        int _fType = 0;

        /// <summary>
        /// 赠送类型 0 积分 1 货品 2卡 3优惠券
        /// </summary>
        public int fType
        {
            get { return _fType; }
            set { _fType = value; }
        }

        /// <summary>
        /// The goods count is held as text, while fTicketCount is an int, so the reader must parse
        /// this count.
        /// </summary>
        string _fGoodsNum = string.Empty;

        /// <summary>
        /// 赠送条数
        /// </summary>
        public string fGoodsNum
        {
            get { return _fGoodsNum; }
            set { _fGoodsNum = value; }
        }

        string _fGoodsName = string.Empty;

        /// <summary>
        /// 赠送货品代码
        /// </summary>
        public string fGoodsName
        {
            get { return _fGoodsName; }
            set { _fGoodsName = value; }
        }

        /// <summary>
        /// Holds whole numbers only, unlike fRewardValue, which is free text.
        /// </summary>
        long _fMoney = 0;

        /// <summary>
        /// 金额
        /// </summary>
        public long fMoney
        {
            get { return _fMoney; }
            set { _fMoney = value; }
        }

        int _fTicketCount = 0;

        /// <summary>
        /// 消费券张数
        /// </summary>
        public int fTicketCount
        {
            get { return _fTicketCount; }
            set { _fTicketCount = value; }
        }

        /// <summary>
        /// The start and end times are plain strings, and nothing parses them or checks that the
        /// start comes before the end.
        /// </summary>
        string _fEffectEndTime = string.Empty;

        /// <summary>
        /// 消费卷失效时间
        /// </summary>
        public string fEffectEndTime
        {
            get { return _fEffectEndTime; }
            set { _fEffectEndTime = value; }
        }

        string _fEffectStartTime = string.Empty;

        /// <summary>
        /// 消费卷生效时间
        /// </summary>
        public string fEffectStartTime
        {
            get { return _fEffectStartTime; }
            set { _fEffectStartTime = value; }
        }
    }
}
