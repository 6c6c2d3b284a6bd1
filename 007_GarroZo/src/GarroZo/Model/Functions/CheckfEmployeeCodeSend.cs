/*
 * Request sent for the employee-code check, carrying the employee code to check and the shop's
 * unique id, both defaulting to empty strings.
 */
namespace GarroZo.Model.Functions
{
    /// <summary>
    /// 校验流水显示工号接口发送
    /// </summary>
    public class CheckfEmployeeCodeSend
    {
        #region 属性
        /// <summary>
        /// 员工工号
        /// </summary>
        private string _fEmployeeCode = string.Empty;
        public string fEmployeeCode
        {
            get { return _fEmployeeCode; }
            set { _fEmployeeCode = value; }
        }

        /// <summary>
        /// 商户编号
        /// </summary>
        private string _shopUniqueId = string.Empty;
        /// <summary>
        /// Has the same name as the shopUniqueId auto-properties on MultipleCard and
        /// QueryCusPackageDetailsInfoRetDetail.
        /// </summary>
        public string shopUniqueId
        {
            get { return _shopUniqueId; }
            set { _shopUniqueId = value; }
        }
        #endregion
    }
}
