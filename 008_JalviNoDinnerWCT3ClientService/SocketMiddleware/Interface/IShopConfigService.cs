/*
 * Socket service for store checks, queue numbers and fixed-address takeaway QR codes.
 */
using System;
using System.Collections.Generic;
using JalviNo.Dinner.MobileShop.NetworkMiddleware.Model;
using JalviNo.Dinner.SocketMiddleware.Model;

namespace JalviNo.Dinner.SocketMiddleware.Interface
{
    /// <summary>门店服务</summary>
    public interface IShopConfigService : JALVINO.BCP.ISocketServiceBase
    {
        APIResult ShopCheck();
        /// <summary>
        /// APIResult is written out in full for these two methods, so they bind to the
        /// SocketMiddleware model type whatever the other imported namespace holds.
        /// </summary>
        JalviNo.Dinner.SocketMiddleware.Model.APIResult PaiHaoQuery(string typeno, string number);
        JalviNo.Dinner.SocketMiddleware.Model.APIResult PaiHao(string typeno, string sxid, string memberno, string moblie, int persernum);
        APIResult AddWMFixedAddressQrcode(t_wm_fixed_address_qrcode model);
        APIResult StopWMFixedAddressQrcode(string code,bool stopflag);
    }
}
