/*
 * Holds the shop name, employee code and employee name returned by the employee-code check. Each
 * string starts empty, so unset values read as "" rather than null.
 */
namespace GarroZo.Model.Functions
{
    /// <summary>
    /// 员工信息
    /// </summary>
    public class CheckfEmployeeCodeResult
    {
        /// <summary>
        /// The backing field is named _fShopNam but serves fShopName. Its "" initializer has the
        /// same value as the string.Empty used by the other two fields.
        /// </summary>
        private string _fShopNam = "";

        /// <summary>
        /// 店铺名字
        /// </summary>
        public string fShopName
        {
            get { return _fShopNam; }
            set { _fShopNam = value; }
        }

        private string _fEmployeeCode = string.Empty;

        /// <summary>
        /// 员工编码
        /// </summary>
        public string fEmployeeCode
        {
            get { return _fEmployeeCode; }
            set { _fEmployeeCode = value; }
        }

        private string _fEmployeeName = string.Empty;

        /// <summary>
        /// 员工姓名
        /// </summary>
        public string fEmployeeName
        {
            get { return _fEmployeeName; }
            set { _fEmployeeName = value; }
        }
    }
}
