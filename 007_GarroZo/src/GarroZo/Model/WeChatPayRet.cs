/*
 * Holds a WeChat pay reply: a return code, a message, a logic code and a nested result with a pay
 * sequence, a pay key, a query value and member info. Each field starts as an empty string or a
 * new object, so getters return non-null values until a caller sets null.
 */
using System;


namespace GarroZo.Model
{
    public class WeChatPayRet
    {
        string _retCode = string.Empty;
        string _msg = string.Empty;
        /// <summary>
        /// Created up front, so result.memberInfo can be read even on a reply that fills nothing.
        /// </summary>
        WeChatPayRetInfo _result = new WeChatPayRetInfo();
        String _logicCode = string.Empty;

        public string logicCode { get { return _logicCode; } set { _logicCode = value; } }
        public string retCode { get { return _retCode; } set { _retCode = value; } }
        public string msg { get { return _msg; } set { _msg = value; } }
        public WeChatPayRetInfo result { get { return _result; } set { _result = value; } }
    }


    public class WeChatPayRetInfo
    {
        string _kzPaySeq = string.Empty;
        string _payKey = string.Empty;
        string _invokeQuery = string.Empty;
        MemberInfo _memberInfo = new MemberInfo();
        public MemberInfo memberInfo { get { return _memberInfo; } set { _memberInfo = value; } }
        public string kzPaySeq { get { return _kzPaySeq; } set { _kzPaySeq = value; } }
        public string payKey { get { return _payKey; } set { _payKey = value; } } 
        public string invokeQuery { get { return _invokeQuery; } set { _invokeQuery = value; } }
    }
}
