/*
 * Plain data holders that carry values between the client and a payment or login exchange.
 * WeChatOrderReverse gathers merchant, shop, terminal, operator, sequence and pay-type strings,
 * and fills its key and merchant id from Global.GlobalResource when no value is held locally.
 * MemberInfo holds a member's profile together with discount figures. ShopUserLoginRet,
 * ShopUserLoginRetData and ShopUserLoginRetInfo nest three levels deep, and each level creates its
 * child up front. This lets a fresh result be walked from top to bottom without null checks.
 */
using System;
using System.Collections.Generic;
using GarroZo.Base;

namespace GarroZo.Model
{
    /// <summary>
    /// Request values for a WeChat order operation, with every string defaulting to empty instead
    /// of null.
    /// </summary>
    public class WeChatOrderReverse
    {
        private string _merchantId = string.Empty;
        private string _shopId = string.Empty;
        private string _terminalNo = string.Empty;
        private string _operId = string.Empty;
        private string _kzPaySeq = string.Empty;
        private string _payType = string.Empty;
        /// <summary>
        /// Read once from Global.GlobalResource.PayKey when the object is built, and it has no
        /// setter. A later change to the global value does not reach an instance that already
        /// exists.
        /// </summary>
        private string _payKey = Global.GlobalResource.PayKey;
        private string _keyt = string.Empty;
        private string _time = string.Empty;

        /// <summary>
        /// Stored and returned exactly as given, with no parsing or formatting, so the caller
        /// decides the text layout of the time.
        /// </summary>
        public string time
        {
            get
            {
                return _time;
            }
            set
            {
                _time = value;
            }
        }
        /// <summary>
        /// _keyt starts empty and has no setter, so this getter reads UserConfig["Key"] again on
        /// every access. A change to the config shows up on the next read.
        /// </summary>
        public string keyt
        {
            get
            {
                if (String.IsNullOrEmpty(_keyt))
                    return Global.GlobalResource.UserConfig["Key"].ToString();
                else
                    return _keyt;
            }
        }
        /// <summary>
        /// Read-only view of the PayKey value captured at construction.
        /// </summary>
        public string payKey
        {
            get
            {
                return _payKey;
            }
        }
        public string payType
        {
            get
            {
                return _payType;
            }
            set
            {
                _payType = value;
            }
        }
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
        /// <summary>
        /// Read-only like keyt. While _merchantId is empty, each read returns
        /// UserConfig["MerchantId"] as a string, so the value follows the current user
        /// configuration.
        /// </summary>
        public string merchantId
        {
            get
            {
                if (String.IsNullOrEmpty(_merchantId))
                    return Global.GlobalResource.UserConfig["MerchantId"].ToString();
                else
                    return _merchantId;
            }
        }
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
        public string terminalNo
        {
            get
            {
                return _terminalNo;
            }
            set
            {
                _terminalNo = value;
            }
        }
        public string kzPaySeq
        {
            get
            {
                return _kzPaySeq;
            }
            set
            {
                _kzPaySeq = value;
            }
        }
    }


    /// <summary>
    /// Member profile and discount state. Strings start empty and numbers start at zero, so an
    /// unfilled member reads as blank instead of null.
    /// </summary>
    public class MemberInfo
    {
        private string _memberId = string.Empty; 
	    private string _mobileNo = string.Empty; 
	    private string _name = string.Empty; 
	    private string _birthday = string.Empty;
	    /// <summary>
	    /// Whole-number count that starts at 0.
	    /// </summary>
	    private int _integral = 0;
	    private string _level = string.Empty;
        /// <summary>
        /// Starts as "0" rather than empty, so a new member carries an explicit flag value before
        /// anything sets it.
        /// </summary>
        private string _discountflag = "0";
        /// <summary>
        /// Both amounts are double and start at 0, so a member with no discount data reports zero
        /// amounts.
        /// </summary>
        private double _discountMoney = 0;
        private double _fMoney = 0;

        public double fMoney
        {
            get { return _fMoney; }
            set { _fMoney = value; }
        }
        public double discountMoney 
        { 
            get { return _discountMoney; }
            set { _discountMoney = value; }
        }

	    public string  memberId
        {
		    get{return _memberId;}
		    set{_memberId=value;}
	    }
	    public string mobileNo
        {
		    get{return _mobileNo;}
		    set{_mobileNo=value;}
	    }
	    public string name
        {
		    get{return _name;}
		    set{_name=value;}
	    }
	    public string birthday
        {
		    get{return _birthday;}
		    set{_birthday=value;}
	    }
	    public int integral
        {
		    get{return _integral;}
		    set{_integral=value;}
	    }
	    public string level
        {
		    get{return _level;}
		    set{_level=value;}
	    }
	    public string discountflag
        {
		    get{return _discountflag;}
		    set{_discountflag=value;}
	    }
    }

    /// <summary>
    /// Outer level of the login result. It holds the result code, logic code and message strings
    /// next to the nested data object.
    /// </summary>
    public class ShopUserLoginRet
    {
        /// <summary>
        /// Created here so that basePlatformResponseData.baseMapResponse can be read on a new
        /// instance. Assigning null through the setter removes that guarantee.
        /// </summary>
        private ShopUserLoginRetData _basePlatformResponseData = new ShopUserLoginRetData();
        private string _resultCode = string.Empty;
        private string _logicCode = string.Empty;
        private string _resultMsg = string.Empty;

        public ShopUserLoginRetData basePlatformResponseData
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
    /// Middle level, whose only job is to wrap the info object under baseMapResponse.
    /// </summary>
    public class ShopUserLoginRetData
    {
        /// <summary>
        /// Pre-created for the same reason as the outer level, which keeps the chain of levels
        /// non-null by default.
        /// </summary>
        private ShopUserLoginRetInfo _baseMapResponse = new ShopUserLoginRetInfo();

        public ShopUserLoginRetInfo baseMapResponse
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
    /// Innermost login details: shop and operator identity, key strings, a permission object and a
    /// set of named switches.
    /// </summary>
    public class ShopUserLoginRetInfo
    {
        private string _shopId = string.Empty;
        private string _shopName = string.Empty;
        private string _operId = string.Empty;
        private string _operName = string.Empty;
        private string _keyt = string.Empty;
        /// <summary>
        /// Empty by default like the other strings, so readers of fEvmetorShopCode get text, not
        /// null.
        /// </summary>
        private string _fEvmetorShopCode = string.Empty;
        private string _keys = string.Empty;

        /// <summary>
        /// FunctionsRight is built here so userQXMap is never null unless a caller assigns null.
        /// </summary>
        private FunctionsRight _userQXMap = new FunctionsRight();

        /// <summary>
        /// Starts empty and uses the default string comparer, so keys match by exact,
        /// case-sensitive text. The setter swaps the whole dictionary reference rather than copying
        /// entries.
        /// </summary>
        private Dictionary<string, string> _onOff = new Dictionary<string, string>();

        public Dictionary<string, string> onOff
        {
            get
            {
                return _onOff;
            }
            set
            {
                _onOff = value;
            }
        }
        public string keys
        {
            get
            {
                return _keys;
            }
            set
            {
                _keys = value;
            }
        }
        public string fEvmetorShopCode
        {
            get
            {
                return _fEvmetorShopCode;
            }
            set
            {
                _fEvmetorShopCode = value;
            }
        }
        /// <summary>
        /// Separate from WeChatOrderReverse.keyt. Nothing in this code copies one into the other.
        /// </summary>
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
        public FunctionsRight userQXMap
        {
            get
            {
                return _userQXMap;
            }
            set
            {
                _userQXMap = value;
            }
        }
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
        public string shopName
        {
            get
            {
                return _shopName;
            }
            set
            {
                _shopName = value;
            }
        }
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
    }
}
