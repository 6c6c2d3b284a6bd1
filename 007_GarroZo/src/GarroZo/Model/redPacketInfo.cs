/*
 * Holds one red packet from a payment reply: its activity code, which starts empty, and its
 * amount, a double starting at zero. OrderKey keeps a list of these next to its own separate
 * redPacketMoney field.
 */
namespace GarroZo.Model
{
    public class redPacketInfo
    {
        /// <summary>
        /// 活动编码
        /// </summary>
        public string activityCode
        {
            set
            {
                _activityCode = value;
            }
            get
            {
                return _activityCode;
            }
        }
        /// <summary>
        /// 红包金额
        /// </summary>
        public double redPackageMoney
        {
            set
            {
                _redPackageMoney = value;
            }
            get
            {
                return _redPackageMoney;
            }
        }

        private string _activityCode = string.Empty;


        /// <summary>
        /// The amount is a double, unlike PayModel's decimal money fields, so moving it across
        /// needs an explicit cast.
        /// </summary>
        private double _redPackageMoney = 0;
    }
}
