namespace JalviNo.Dinner.MobileShop.NetworkMiddleware.Interface
{
    /// <summary>
    /// Business-side reservation contract, mirrored member for member by the socket interface
    /// IReservation.
    /// </summary>
    public interface IReservationService : IBaseBusiness
    {
        /// <summary>
        /// 查询预约台信息
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="busType"></param>
        /// <param name="querDate"></param>
        /// <returns></returns>
        APIResult QuerReservationTableData(string uuid, string busType, string querDate);

        /// <summary>
        /// 查询预约信息
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="querDate"></param>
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
        /// <returns></returns>
        APIResult Reservation(string uuid, string tableNo, string resDate, string city, string resPresonName, string resPhone, string presonNum, string arriveDate, string saveDate, string operId, string memo);

        /// <summary>
        /// 实施预约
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
        /// <returns></returns>
        APIResult CancelReservation(string uuid,string reservaNo, string operId,string reson);

        
        /// <summary>
        /// Cancels a reservation identified by wct3ResNo rather than by the local reservaNo used in
        /// CancelReservation; reson carries the cancellation reason.
        /// </summary>
        APIResult CancelWct3Reservation(string uuid, string wct3ResNo, string operId, string reson);

        
        /// <summary>
        /// Takes a reservation identified by wct3ResNo and links it to a local reservation on
        /// tableNo.
        /// </summary>
        APIResult Wct3ReservationToLocalRes(string uuid, string wct3ResNo, string tableNo, string operId);
    }
}
