namespace JalviNo.Dinner.MobileShop.NetworkMiddleware.SocketInterface
{
    /// <summary>
    /// Socket counterpart of IReservationService with identical signatures.
    /// </summary>
    public interface IReservation : JalviNo.SocketBase.ISocketServiceBase
    {
        /// <summary>
        /// 查询预约台位
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="busType"></param>
        /// <param name="querDate"></param>
        /// <returns></returns>
        APIResult QuerReservationTableData(string uuid, string busType, string querDate);

        /// <summary>
        /// 查询预约单
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="querDate"></param>
        /// <param name="queryType"></param>
        /// <returns></returns>
        APIResult QuerReservationListData(string uuid, string querDate, string queryType);
        
        /// <summary>
        /// 预约体信
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="tableNo"></param>
        /// <param name="resDate"></param>
        /// <param name="city"></param>
        /// <param name="resPresonName"></param>
        /// <param name="resPhone"></param>
        /// <param name="presonNum"></param>
        /// <param name="arriveDate"></param>
        /// <param name="saveDate"></param>
        /// <param name="operId"></param>
        /// <param name="memo"></param>
        /// <returns></returns>
        APIResult Reservation(string uuid, string tableNo, string resDate, string city, string resPresonName, string resPhone, string presonNum, string arriveDate, string saveDate, string operId, string memo);

        /// <summary>
        /// 实体预约
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="tableNo"></param>
        /// <param name="reservaNo"></param>
        /// <param name="operId"></param>
        /// <returns></returns>
        APIResult ReservationOperTable(string uuid,string tableNo, string reservaNo, string operId);

        /// <summary>
        /// 取消预约
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="reservaNo"></param>
        /// <param name="operId"></param>
        /// <param name="reson"></param>
        /// <returns></returns>
        APIResult CancelReservation(string uuid,string reservaNo, string operId,string reson);

        
        /// <summary>
        /// Uses the wct3ResNo key, not the local reservaNo.
        /// </summary>
        APIResult CancelWct3Reservation(string uuid, string wct3ResNo, string operId, string reson);

        
        /// <summary>
        /// Links the reservation identified by wct3ResNo to a local reservation on tableNo.
        /// </summary>
        APIResult Wct3ReservationToLocalRes(string uuid, string wct3ResNo, string tableNo, string operId);
    }
}
