namespace JalviNo.Dinner.MobileShop.NetworkMiddleware.SocketInterface
{
    /// <summary>
    /// Socket counterpart of IQueuingNumServices with identical signatures.
    /// </summary>
    public interface IQueuingNum : JalviNo.SocketBase.ISocketServiceBase
    {
        /// <summary>
        /// tableType narrows the queue list to one table type.
        /// </summary>
        APIResult QuerQueuingList(string uuid, string tableType);

        /// <summary>
        /// 取排号
        /// </summary>
        /// <param name="phone"></param>
        /// <param name="memberNo"></param>
        /// <param name="presonNum"></param>
        /// <returns></returns>
        APIResult TakeQueuing(string uuid,string phone, string memberNo, string presonNum);

        /// <summary>
        /// 叫号
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="tableType"></param>
        /// <returns></returns>
        APIResult CallQueuing(string uuid, string tableType, string cellNo);

        /// <summary>
        /// 排号开台
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="tableNo"></param>
        /// <param name="operId"></param>
        /// <returns></returns>
        APIResult OpernTableToQueuing(string uuid, string cellNo, string tableNo, int presonNum, string operId);

        /// <summary>
        /// 过号重排
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="cellNo"></param>
        /// <returns></returns>
        APIResult PassQueuing(string uuid, string cellNo);

        /// <summary>
        /// 排号打印
        /// </summary>
        /// <param name="quequeno"></param>
        /// <returns></returns>
        APIResult PrintNo(string quequeno);
    }
}
