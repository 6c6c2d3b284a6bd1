using System;
using System.Collections.Generic;
using GarroZo.Model.Professional;

namespace GarroZo.Model.Functions
{
    /// <summary>
    /// 充值回退传进实体类
    /// </summary>
    public class RechargeBackConfirm
    {
        /// <summary>
        /// 商户编码
        /// </summary>
        string _merchantId = string.Empty;

        /// <summary>
        /// 门店编码
        /// </summary>
        string _shopId = string.Empty;

        /// <summary>
        /// 操作员标识
        /// </summary>
        string _operId = string.Empty;

        /// <summary>
        /// 操作员名称
        /// </summary>
        string _operName = string.Empty;

        /// <summary>
        /// 计算密钥
        /// </summary>
        string _keyt = string.Empty;

        /// <summary>
        /// 暗码
        /// </summary>
        string _darkCode = string.Empty;

        /// <summary>
        /// 会员编码
        /// </summary>
        string _userCode = string.Empty;

        /// <summary>
        /// 修改后的充值金额
        /// </summary>
        string _retreatMoney = string.Empty;

        /// <summary>
        /// 备注
        /// </summary>
        string _bz = string.Empty;

        /// <summary>
        /// 充值单号
        /// </summary>
        string _rechargeId = string.Empty;

        /// <summary>
        /// 卡扣金额
        /// </summary>
        string _cardCutMoney = string.Empty;

        /// <summary>
        /// 备注
        /// </summary>
        string _Bz = string.Empty;

        /// <summary>
        /// 原ERP订单号
        /// </summary>
        string _orderNum = string.Empty;

        /// <summary>
        /// 总回收金额
        /// </summary>
        long _revokeMoney = 0;

        /// <summary>
        /// 实退金额
        /// </summary>
        long _realRetreatMoney = 0;

        /// <summary>
        /// 备注 
        /// </summary>
        string _remark = string.Empty;

        /// <summary>
        /// 总回收积分值
        /// </summary>
        int _revokeIntegral = 0;

        /// <summary>
        /// 订单类型
        /// </summary>
        string _orderType = string.Empty;

        /// <summary>
        /// 终端号
        /// </summary>
        string _terminalCode = string.Empty;

        /// <summary>
        /// 商户编码
        /// </summary>
        string _merchantCode = string.Empty;

        /// <summary>
        /// token值
        /// </summary>
        string _accessToken = string.Empty;

        /// <summary>
        /// Holds an identifier for this request that no property other than mainId reads or writes;
        /// it starts as an empty string, not null.
        /// </summary>
        string _mainId = string.Empty;

        string _fPackageCode = string.Empty;

        List<RePackageInfo> _rePackageInfo = new List<RePackageInfo>();

        /// <summary>
        /// Starts as "" rather than null, so a request built without a shop unique id still sends
        /// an empty value.
        /// </summary>
        string _shopUniqueId = "";
        /// <summary>
        /// 门店唯一标识符
        /// </summary>
        public string shopUniqueId
        {
            get { return _shopUniqueId; }
            set { _shopUniqueId = value; }
        }
        /// <summary>
        /// 包回退详细
        /// </summary>
        public List<RePackageInfo> packageReturnDetail
        {
            // Starts as an empty list, so callers can add package returns without a null check;
            // the setter can replace it with null.
            get { return _rePackageInfo; }
            set { _rePackageInfo = value; }
        }

        public String fPackageCode
        {
            get { return _fPackageCode; }
            set { _fPackageCode = value; }
        }

        public String mainId
        {
            get { return _mainId; }
            set { _mainId = value; }
        }

        /// <summary>
        /// The property is named token while the field is _accessToken, so a serializer working on
        /// properties writes the key "token".
        /// </summary>
        public String token
        {
            get { return _accessToken; }
            set { _accessToken = value; }
        }

        /// <summary>
        /// 终端号：设备号
        /// </summary>
        public string terminalCode
        {
            get { return _terminalCode; }
            set { _terminalCode = value; }
        }

        /// <summary>
        /// 商户编码
        /// </summary>
        public string merchantCode
        {
            get { return _merchantCode; }
            set { _merchantCode = value; }
        }

        /// <summary>
        /// 订单类型
        /// </summary>
        public string fOrderType
        {
            // The property name fOrderType differs from the field _orderType; renaming the
            // property changes the serialized key.
            get { return _orderType; }
            set { _orderType = value; }
        }

        /// <summary>
        /// 总回退积分
        /// </summary>
        public int revokeIntegral
        {
            // A whole number of points; unlike the money totals it is an int, so very large totals
            // would overflow where the long amounts would not.
            get { return _revokeIntegral; }
            set { _revokeIntegral = value; }
        }
        /// <summary>
        /// 原ERP订单号
        /// </summary>
        public string fOrderNum
        {
            get { return _orderNum; }
            set { _orderNum = value; }
        }

        /// <summary>
        /// 总回资金
        /// </summary>
        public Int64 revokeMoney
        {
            // Money here is a long while retreatMoney and cardCutMoney are strings, so callers
            // must convert between the two forms themselves.
            get { return _revokeMoney; }
            set { _revokeMoney = value; }
        }

        /// <summary>
        /// 实退金额
        /// </summary>
        public Int64 realRetreatMoney
        {
            get { return _realRetreatMoney; }
            set { _realRetreatMoney = value; }
        }

        /// <summary>
        /// 备注
        /// </summary>
        public string remark
        {
            get { return _remark; }
            set { _remark = value; }
        }

        /// <summary>
        /// 卡扣金额
        /// </summary>
        public string cardCutMoney
        {
            get { return _cardCutMoney; }
            set { _cardCutMoney = value; }
        }

        /// <summary>
        /// 备注
        /// </summary>
        public string Bz
        {
            // Bz, bz and remark are three separate note fields; Bz and bz differ only by case and
            // are two distinct properties.
            get { return _Bz; }
            set { _Bz = value; }
        }

        /// <summary>
        /// 充值单号
        /// </summary>
        public string rechargeId
        {
            get { return _rechargeId; }
            set { _rechargeId = value; }
        }

        /// <summary>
        /// 修改后充值金额
        /// </summary>
        public string retreatMoney
        {
            // Held as a string, so nothing here checks that the value parses as a number.
            get { return _retreatMoney; }
            set { _retreatMoney = value; }
        }

        /// <summary>
        /// 备注
        /// </summary>
        public string bz
        {
            get { return _bz; }
            set { _bz = value; }
        }

        /// <summary>
        /// 暗码
        /// </summary>
        public string darkCode
        {
            get { return _darkCode; }
            set { _darkCode = value; }
        }

        /// <summary>
        /// 会员编码
        /// </summary>
        public string userCode
        {
            get { return _userCode; }
            set { _userCode = value; }
        }

        /// <summary>
        /// 操作员名称
        /// </summary>
        public string fOperName
        {
            get { return _operName; }
            set { _operName = value; }
        }


        /// <summary>
        /// 操作员标识
        /// </summary>
        public string fOperId
        {
            get { return _operId; }
            set { _operId = value; }
        }

        /// <summary>
        /// 商户编码
        /// </summary>
        public string merchantId
        {
            get { return _merchantId; }
            set { _merchantId = value; }
        }


        /// <summary>
        /// 门店编码
        /// </summary>
        public string fShopName
        {
            // Named fShopName but it reads and writes _shopId, so it carries the shop code, not a
            // display name.
            get { return _shopId; }
            set { _shopId = value; }
        }

        /// <summary>
        /// 计算密钥
        /// </summary>
        public string keyt
        {
            // Shares the name keyt with the MemberBusinessBindCard property but lives in a
            // separate field; setting one does not set the other.
            get { return _keyt; }
            set { _keyt = value; }
        }
    }
}
