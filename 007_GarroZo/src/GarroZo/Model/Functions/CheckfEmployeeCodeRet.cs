/*
 * Top-level reply of the employee-code check. basePlatformResponseData carries a
 * CheckfEmployeeCodeBase, which in turn holds the CheckfEmployeeCodeResult, and three status
 * strings sit beside it.
 */
namespace GarroZo.Model.Functions
{
    public class CheckfEmployeeCodeRet
    {
        /// <summary>
        /// Created eagerly, so a chain like basePlatformResponseData.baseMapResponse.fEmployeeCode
        /// reads "" on a fresh instance instead of throwing.
        /// </summary>
        private CheckfEmployeeCodeBase _basePlatformResponseData = new CheckfEmployeeCodeBase();
        public CheckfEmployeeCodeBase basePlatformResponseData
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
}
