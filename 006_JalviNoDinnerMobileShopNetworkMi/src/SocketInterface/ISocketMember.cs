namespace JalviNo.Dinner.MobileShop.NetworkMiddleware.SocketInterface
{
    /// <summary>
    /// Socket member contract. Complex payloads arrive as strings or models rather than lists,
    /// because they cross the socket boundary.
    /// </summary>
    public interface ISocketMember : JalviNo.SocketBase.ISocketServiceBase
    {
        /// <summary>
        /// 修改会员密码
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="memberNo"></param>
        /// <param name="changeType"></param>
        /// <param name="newpassword"></param>
        /// <param name="oldpassword"></param>
        /// <param name="authcode"></param>
        /// <param name="operid"></param>
        /// <returns></returns>
        APIResult ChangePwd(string uuid,string memberNo,int changeType,string newpassword,string oldpassword,string authcode,string operid);

        /// <summary>
        /// Paged like the other list calls: pageIndex and pageSize together pick the slice.
        /// </summary>
        APIResult GetAmountList(string uuid, string memberNo, int pageIndex, int pageSize);

        /// <summary>
        /// Returns the recharge plans for memberNo.
        /// </summary>
        APIResult GetChargeList(string uuid, string memberNo);

        /// <summary>
        /// Takes one raw parameter string; the same member also appears on ISocketOrder and
        /// ISocketTable.
        /// </summary>
        APIResult GetClientData(string strParam);

        /// <summary>
        /// Paged list of invalid tickets.
        /// </summary>
        APIResult GetInvalidTicketList(string uuid, string memberNo, int pageIndex, int pageSize);

        /// <summary>
        /// The parameter is named code here but memberCode in IMemberServices; the position is the
        /// same.
        /// </summary>
        APIResult GetMember(string uuid, string code, string type);

        /// <summary>
        /// Paged operation history.
        /// </summary>
        APIResult GetOperList(string uuid, string memberNo, int pageIndex, int pageSize);

        /// <summary>
        /// Paged points history.
        /// </summary>
        APIResult GetPointList(string uuid, string memberNo, int pageIndex, int pageSize);

        /// <summary>
        /// Paged list of valid tickets.
        /// </summary>
        APIResult GetTicketList(string uuid, string memberNo, int pageIndex, int pageSize);

        /// <summary>
        /// All recharge fields come in one MemberRecharge model instead of the separate parameters
        /// of IMemberServices.MemberRecharge.
        /// </summary>
        APIResult MemberRecharge(Model.MemberRecharge request);

        /// <summary>
        /// 可用抵扣劵
        /// </summary>
        /// <param name="memberno"></param>
        /// <param name="adecamt"></param>
        /// <returns></returns>
        APIResult GetTikets(string memberno, decimal adecamt);

        /// <summary>
        /// 喜爱菜品兑换券
        /// </summary>
        /// <param name="memberno"></param>
        /// <param name="dishnos"></param>
        /// <returns></returns>
        APIResult GetDishFavTikets(string memberno, string dishnos);

        /// <summary>
        /// 会员兑换积分
        /// </summary>
        /// <param name="memberno"></param>
        /// <returns></returns>
        APIResult GetPointChange(string memberno);

        /// <summary>
        /// 会员寄酒
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="memberNo"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        APIResult GetStoringWine(string uuid, string memberNo, int pageIndex, int pageSize);

        /// <summary>
        /// 取消寄酒
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="memberNo"></param>
        /// <param name="productNo"></param>
        /// <returns></returns>
        APIResult CancelStoringWine(string uuid, string memberNo, string productNo);

        /// <summary>
        /// 寄存商品
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="name"></param>
        /// <param name="tel"></param>
        /// <param name="cardId"></param>
        /// <param name="orderNo"></param>
        /// <param name="memo"></param>
        /// <param name="address"></param>
        /// <param name="unitNo"></param>
        /// <param name="memberNo"></param>
        /// <param name="operId"></param>
        /// <param name="detial"></param>
        /// <returns></returns>
        APIResult AddStoringWine(string uuid, string name, string tel, string cardId, string orderNo, string memo, 
            string address, string unitNo, string memberNo, string operId, string detial);

        /// <summary>
        /// 商品提取
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="productNo"></param>
        /// <param name="memberNo"></param>
        /// <param name="operId"></param>
        /// <param name="detial"></param>
        /// <returns></returns>
        APIResult TakeOutStoringWine(string uuid,string productNo, string memberNo,string operId, string detial);
    }
}
