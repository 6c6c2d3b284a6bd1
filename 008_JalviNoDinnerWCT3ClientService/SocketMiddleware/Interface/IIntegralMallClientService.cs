/*
 * Contract for points-mall order calls: create an order without payment, read one by order_sn, and
 * list a user's orders within optional date bounds.
 */
using System;
using System.Collections.Generic;
using JalviNo.Dinner.MobileShop.NetworkMiddleware.Model;
using JalviNo.Dinner.SocketMiddleware.Model;

namespace JalviNo.Dinner.SocketMiddleware.Interface
{
    /// <summary>积分商城服务</summary>
    public interface IIntegralMallClientService
    {
        APIResult CreateOrderNoPay(WxSimMiddleOrder pushWxSimOrder);
        APIResult GetOrderDetail(string order_sn);
        APIResult GetOrders(string userid, DateTime? begindata, DateTime? enddata);
    }
}
