using System.Collections.Generic;

namespace JalviNo.Dinner.MobileShop.NetworkMiddleware.Interface
{
    /// <summary>
    /// Business-side member contract. Its socket counterpart ISocketMember differs in places: the
    /// socket side adds GetClientData, packs recharge into one request model, drops uuid from
    /// GetPointChange and passes storing details as a string instead of a list.
    /// </summary>
    public interface IMemberServices : IBaseBusiness
    {
        
        /// <summary>
        /// 校验会员的有效性
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="memberCode"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        APIResult GetMember(string uuid, string memberCode, string type);

        /// <summary>
        /// 查询会员账户操作记录
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="memberNo"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        APIResult GetAmountList(string uuid, string memberNo, int pageIndex, int pageSize);

        /// <summary>
        /// 查询会员积分操作记录
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="memberNo"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        APIResult GetPointList(string uuid, string memberNo, int pageIndex, int pageSize);

        /// <summary>
        /// 查询会员有效的抵用券
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="memberNo"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        APIResult GetTicketList(string uuid, string memberNo, int pageIndex, int pageSize);

        /// <summary>
        /// 查询会员无效的抵用券
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="memberNo"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        APIResult GetInvalidTicketList(string uuid, string memberNo, int pageIndex, int pageSize);

        /// <summary>
        /// 会员操作记录
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="memberNo"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        APIResult GetOperList(string uuid, string memberNo, int pageIndex, int pageSize);

        /// <summary>
        /// 修改会员密码
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="memberNo"></param>
        /// <param name="changeType"></param>
        /// <param name="newpassword"></param>
        /// <param name="oldpassword"></param>
        /// <param name="authcode"></param>
        /// <returns></returns>
        APIResult ChangePwd(string uuid, string memberNo, int changeType, string newpassword, string oldpassword, string authcode, string operId);

        /// <summary>
        /// 获取会员冲值方案列表
        /// </summary>
        /// <param name="uuid"></param>
        /// <returns></returns>
        APIResult GetChargeList(string uuid, string memberNo);

        /// <summary>
        /// 会员充值
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="rechargeAmount"></param>
        /// <param name="memberNo"></param>
        /// <param name="planid"></param>
        /// <param name="paymode"></param>
        /// <param name="payCode"></param>
        /// <param name="operId"></param>
        /// <returns></returns>
        APIResult MemberRecharge(string uuid,string rechargeAmount, string memberNo,string planid, string paymode, string payCode, string operId);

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
        APIResult GetPointChange(string uuid, string memberno);

        /// <summary>
        /// 获取商品寄存
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="memberNo"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        APIResult GetStoringWine(string uuid, string memberNo, int pageIndex, int pageSize);

        /// <summary>
        /// 取消寄存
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
            string address, string unitNo, string memberNo, string operId, List<Model.StoringWineDetial> detial);

        /// <summary>
        /// 商品提取
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="productNo"></param>
        /// <param name="memberNo"></param>
        /// <param name="operId"></param>
        /// <param name="detial"></param>
        /// <returns></returns>
        APIResult TakeOutStoringWine(string uuid,string productNo, string memberNo,string operId, List<Model.StoringWineDetial> detial);
    }
}
