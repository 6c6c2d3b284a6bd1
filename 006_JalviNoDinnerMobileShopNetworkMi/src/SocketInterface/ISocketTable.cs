namespace JalviNo.Dinner.MobileShop.NetworkMiddleware.SocketInterface
{
    /// <summary>
    /// Socket table contract. Most actions key on tableNo within session uuid and record operId.
    /// </summary>
    public interface ISocketTable : JalviNo.SocketBase.ISocketServiceBase
    {
        /// <summary>
        /// 批量落单
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="tableNo"></param>
        /// <returns></returns>
        APIResult CallAllDishes(string uuid, string tableNo);

        /// <summary>
        /// 换台
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="tableNo"></param>
        /// <param name="targetTableNo"></param>
        /// <param name="operId"></param>
        /// <returns></returns>
        APIResult ChangeTable(string uuid, string tableNo, string targetTableNo, string operId);

        /// <summary>
        /// Raw string entry point with the same shape as on ISocketMember and ISocketOrder.
        /// </summary>
        APIResult GetClientData(string strParam);

        /// <summary>
        /// 并台
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="tableNo"></param>
        /// <param name="targetTableNo"></param>
        /// <param name="operId"></param>
        /// <returns></returns>
        APIResult MergeTable(string uuid, string tableNo, string targetTableNo, string operId);

        /// <summary>
        /// 修改台台人数
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="tableNo"></param>
        /// <param name="personNum"></param>
        /// <param name="remark"></param>
        /// <param name="operId"></param>
        /// <returns></returns>
        APIResult ModifyTable(string uuid, string tableNo, int personNum, string remark, string operId);

        /// <summary>
        /// 开台
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="billno"></param>
        /// <param name="tableNo"></param>
        /// <param name="personNum"></param>
        /// <param name="remark"></param>
        /// <param name="operId"></param>
        /// <returns></returns>
        APIResult OpenTable(string uuid, string billno, string tableNo, int personNum, string remark, string operId);

        /// <summary>
        /// 催菜
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="tableNo"></param>
        /// <param name="operId"></param>
        /// <returns></returns>
        APIResult UrgeDishes(string uuid, string tableNo, string operId);

        /// <summary>
        /// 撤台
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="tableNo"></param>
        /// <param name="operId"></param>
        /// <returns></returns>
        APIResult CancelTable(string uuid, string tableNo,string billno, string operId);

        /// <summary>
        /// 查询台台菜式
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="tableNo"></param>
        /// <param name="isAfter"></param>
        /// <returns></returns>
        APIResult GetTableDishs(string uuid, string tableNo, bool isAfter);

        /// <summary>
        /// Same parameters as GetTableDishs; isAfter plays the same role in both.
        /// </summary>
        APIResult GetTableReadyDishs(string uuid, string tableNo, bool isAfter);

        /// <summary>
        /// 沽清叫菜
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
