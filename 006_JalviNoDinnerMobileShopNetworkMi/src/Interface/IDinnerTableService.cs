using JalviNo.Dinner.MobileShop.NetworkMiddleware.Model;

namespace JalviNo.Dinner.MobileShop.NetworkMiddleware.Interface
{
    /// <summary>
    /// 餐桌服务接口
    /// </summary>
    public interface IDinnerTableService : IBaseBusiness
    {
        /// <summary>
        /// 餐桌锁定
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="tableNo">桌台编号</param>
        /// <param name="billNo">单据号</param>
        /// <returns></returns>
        APIResult TableLock(string uuid, string tableNo, string billNo);



        /// <summary>
        /// 开台状态查询(包括桌台状态、菜品打印情况、大条打印情况)
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="tableNo"></param>
        /// <returns></returns>
        APIResult OpenTableCheck(string uuid, string tableNo);


        /// <summary>
        /// 开台
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="billno"></param>
        /// <param name="tableNo"></param>
        /// <param name="personNum"></param>
        /// <param name="remark"></param>
        /// <param name="operId"></param>
        /// <param name="isReserve"></param>
        /// <returns></returns>
        APIResult OpenTable(string uuid, string billno, string tableNo, int personNum, string remark, string operId, bool isReserve);


        /// <summary>
        /// 修改开台信息，如人数、备注、预约号等
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="tableNo"></param>
        /// <param name="preson"></param>
        /// <param name="bookNo"></param>
        /// <param name="operId"></param>
        /// <param name="markid"></param>
        /// <param name="waiter"></param>
        /// <param name="memo"></param>
        /// <returns></returns>
        APIResult ModifyOpenedTable(string uuid, string tableNo, int preson, string bookNo, string operId, string markid, string waiter, string memo);

        /// <summary>
        /// 取消开台
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="tableNo"></param>
        /// <param name="billNo"></param>
        /// <param name="operId"></param>
        /// <returns></returns>
        APIResult CancelOpenedTable(string uuid, string tableNo, string billNo, string operId);

        /// <summary>
        /// 并台
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="mainTableNo"></param>
        /// <param name="subTableNo"></param>
        /// <param name="operId"></param>
        /// <returns></returns>
        APIResult MergeTable(string uuid, string mainTableNo, string subTableNo, string operId);

        /// <summary>
        /// 转台
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="originalTableNo"></param>
        /// <param name="newTableNo"></param>
        /// <param name="operId"></param>
        /// <returns></returns>
        APIResult ChangeTable(string uuid, string originalTableNo, string newTableNo, string operId);

        /// <summary>
        /// 催菜
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="tableNo"></param>
        /// <param name="operId"></param>
        /// <returns></returns>
        APIResult UrgeDishes(string uuid, string tableNo, string operId);


        /// <summary>
        /// 全部叫起
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="tableNo"></param>
        /// <returns></returns>
        APIResult CallAllDishes(string uuid, string tableNo);


        /// <summary>
        /// 查询餐桌点餐
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="tableNo"></param>
        /// <param name="isAfter"></param>
        /// <returns></returns>
        APIResult GetTableDishs(string uuid, string tableNo, bool isAfter);

        /// <summary>
        /// 查询餐桌划菜
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="tableNo"></param>
        /// <returns></returns>
        APIResult GetTableReadyDishs(string uuid, string tableNo, bool isAfter);

        /// <summary>
        /// 叫起单个菜肴
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="tableNo"></param>
        /// <param name="dishInitId"></param>
        /// <param name="dishNo"></param>
        /// <param name="operId"></param>
        /// <returns></returns>
        APIResult CallDish(string uuid, string tableNo, string dishInitId, string dishNo, string operId);
    }
}
