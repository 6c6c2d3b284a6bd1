/*
 * Holds one member's profile and account figures as a plain property bag with no logic or
 * validation. Identity, grade, shop and contact fields are strings that start empty. Balances and
 * experience are long, points are a float and account state is an int, all starting at 0, so a new
 * instance reads as a member with zero balances in the first listed state.
 */
namespace GarroZo.Model
{
    public class UserInfo
    {
        /// <summary>
        /// 用户标识
        /// </summary>
        public string fPackageCode
        {
            get { return _fPackageCode; }
            set { _fPackageCode = value; }
        }
        /// <summary>
        /// 用户头像地址
        /// </summary>
        public string fAvatarAddr
        {
            get { return _fAvatarAddr; }
            set { _fAvatarAddr = value; }
        }
        /// <summary>
        /// 会员注册时间
        /// </summary>
        public string fCreatetime
        {
            // Registration time is kept as a string and never parsed here, so its format is
            // whatever the source supplies, and comparisons on it are textual.
            get { return _fCreatetime; }
            set { _fCreatetime = value; }
        }
        /// <summary>
        /// 交易账户余额
        /// </summary>
        public long fCusAccountBalance
        {
            // Both balances are long and default to 0, and their unit is not stated here; the
            // trading balance and the given balance are kept apart, so any combined balance is the
            // caller's sum.
            get { return _fCusAccountBalance; }
            set { _fCusAccountBalance = value; }
        }
        /// <summary>
        /// 赠送余额
        /// </summary>
        public long fCusGivenAccountBalance
        {
            get { return _fCusGivenAccountBalance; }
            set { _fCusGivenAccountBalance = value; }
        }
        /// <summary>
        /// 会员号
        /// </summary>
        public string fCusCode
        {
            get { return _fCusCode; }
            set { _fCusCode = value; }
        }
        /// <summary>
        ///  会员当前等级关系ID
        /// </summary>
        public string fCusGradeRel
        {
            get { return _fCusGradeRel; }
            set { _fCusGradeRel = value; }
        }
        /// <summary>
        /// 会员当前绑定的等级编码
        /// </summary>
        public string fGradeCode
        {
            get { return _fGradeCode; }
            set { _fGradeCode = value; }
        }
        /// <summary>
        /// 会员当前绑定的等级名称
        /// </summary>
        public string fGradeName
        {
            get { return _fGradeName; }
            set { _fGradeName = value; }
        }
        /// <summary>
        /// 积分/次数
        /// </summary>
        public float fCusIntegral
        {
            // Stored as a float, so whole values above 16,777,216 cannot all be represented
            // exactly and fractional points carry binary rounding; it is the only float in the
            // class.
            get { return _fCusIntegral; }
            set { _fCusIntegral = value; }
        }
        /// <summary>
        /// 姓名
        /// </summary>
        public string fCusName
        {
            get { return _fCusName; }
            set { _fCusName = value; }
        }
        /// <summary>
        /// 商圈编号
        /// </summary>
        public string fMer
        {
            get { return _fMer; }
            set { _fMer = value; }
        }
        /// <summary>
        /// 会员昵称
        /// </summary>
        public string fNickName
        {
            get { return _fNickName; }
            set { _fNickName = value; }
        }
        /// <summary>
        /// 会员手机
        /// </summary>
        public string fPhone
        {
            get { return _fPhone; }
            set { _fPhone = value; }
        }
        /// <summary>
        /// 会员注册门店
        /// </summary>
        public string fRegisterShop
        {
            get { return _fRegisterShop; }
            set { _fRegisterShop = value; }
        }
        /// <summary>
        /// 会员注册门店名称
        /// </summary>
        public string fRegisterShopName
        {
            get { return _fRegisterShopName; }
            set { _fRegisterShopName = value; }
        }
        /// <summary>
        /// 会员账户状态
        /// 0 未激活
        /// 1 激活
        /// 2 冻结
        /// 3 未知
        /// 4 休眠
        /// </summary>
        public int fState
        {
            // An int with no range check, so any value is accepted, including ones outside the
            // five listed; the default of 0 makes an unset instance read as the first listed
            // state.
            get { return _fState; }
            set { _fState = value; }
        }
        /// <summary>
        /// 会员总经验值
        /// </summary>
        public long fUpHp
        {
            get { return _fUpHp; }
            set { _fUpHp = value; }
        }

        /// <summary>
        /// String fields start empty rather than null, so string methods can be called on an unset
        /// instance; the setters still accept null.
        /// </summary>
        private string _fPackageCode = string.Empty;
        private string _fAvatarAddr = string.Empty;
        private string _fCreatetime = string.Empty;
        private long _fCusAccountBalance = 0;
        private long _fCusGivenAccountBalance = 0;
        private string _fCusCode = string.Empty;
        private string _fCusGradeRel = string.Empty;
        private string _fGradeCode = string.Empty;
        private string _fGradeName = string.Empty;
        private float _fCusIntegral = 0;
        private string _fCusName = string.Empty;
        private string _fMer = string.Empty;
        private string _fNickName = string.Empty;
        private string _fPhone = string.Empty;
        private string _fRegisterShop = string.Empty;
        private string _fRegisterShopName = string.Empty;
        private int _fState = 0;
        private long _fUpHp = 0;
    }
}
