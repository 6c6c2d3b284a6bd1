/*
 * Describes a nested reply with three string codes at the top, then basePlatformResponseData, then
 * baseMapResponse, then a total and a list of orderPayInfos records. Every field starts as an
 * empty string, zero or a new object. A freshly built instance can therefore be walked down to the
 * list without null checks, but a JSON null assigned through a setter would break that chain.
 */
namespace GarroZo.Model
{
    using Newtonsoft.Json;
    using System.Collections.Generic;

    public class InVoiceSetRet
    {
        private InVoiceSetData _basePlatformResponseData = new InVoiceSetData();
        private string _logicCode = string.Empty;
        private string _resultCode = string.Empty;
        private string _resultMsg = string.Empty;

        public InVoiceSetData basePlatformResponseData { get { return _basePlatformResponseData; } set { _basePlatformResponseData = value; } }

        public string logicCode { get { return _logicCode; } set { _logicCode = value; } }

        public string resultCode { get { return _resultCode; } set { _resultCode = value; } }

        public string resultMsg { get { return _resultMsg; } set { _resultMsg = value; } }
    }

    public class InVoiceSetData
    {
        private InVoiceSetDataResult _baseMapResponse = new InVoiceSetDataResult();

        public InVoiceSetDataResult baseMapResponse { get { return _baseMapResponse; } set { _baseMapResponse = value; } }
    }

    public class InVoiceSetDataResult
    {
        /// <summary>
        /// total is independent of orderPayInfos.Count, and nothing here keeps the two equal.
        /// </summary>
        private int _total = 0;
        private System.Collections.Generic.List<GarroZo.Model.orderPayInfos> _orderPayInfos = new System.Collections.Generic.List<orderPayInfos>();

        public System.Collections.Generic.List<GarroZo.Model.orderPayInfos> orderPayInfos { get { return _orderPayInfos; } set { _orderPayInfos = value; } }

        public int total { get { return _total; } set { _total = value; } }
    }

    /// <summary>
    /// Each record holds one order number, a fee, a pay id, a modify time and an operation type.
    /// Unset strings are empty rather than null.
    /// </summary>
    public class orderPayInfos
    {
        private string _fOrderNum = "";
        /// <summary>
        /// fFee is a long, so it holds whole numbers only. fModifyTime and fOptType are kept as raw
        /// strings and are never parsed.
        /// </summary>
        private long _fFee = 0L;
        private string _fEvmetorPayId = "";
        private string _fModifyTime = "";
        private string _fOptType = "";

        public long fFee { get { return _fFee; } set { _fFee = value; } }

        public string fModifyTime { get { return _fModifyTime; } set { _fModifyTime = value; } }

        public string fOptType { get { return _fOptType; } set { _fOptType = value; } }

        public string fOrderNum { get { return _fOrderNum; } set { _fOrderNum = value; } }

        public string fEvmetorPayId { get { return _fEvmetorPayId; } set { _fEvmetorPayId = value; } }
    }
}
