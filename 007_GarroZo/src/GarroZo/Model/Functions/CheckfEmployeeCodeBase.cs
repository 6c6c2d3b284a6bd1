/*
 * Wraps an employee-code check result under baseMapResponse, which starts as a fresh empty
 * CheckfEmployeeCodeResult rather than null.
 */
namespace GarroZo.Model.Functions
{
    /// <summary>
    /// 校验流水显示工号接口返回
    /// </summary>
    public class CheckfEmployeeCodeBase
    {
        private CheckfEmployeeCodeResult _baseMapResponse = new CheckfEmployeeCodeResult();
        public CheckfEmployeeCodeResult baseMapResponse
        {
            get { return _baseMapResponse; }
            set { _baseMapResponse = value; }
        }
    }
}
