/*
 * WxSendMsgMgr uses this contract to fetch queued WeChat template messages and to mark each one
 * sent after WeChat accepts it.
 */
using System;
using System.Collections.Generic;
using JalviNo.Dinner.MobileShop.NetworkMiddleware.Model;
using JalviNo.Dinner.SocketMiddleware.Model;

namespace JalviNo.Dinner.SocketMiddleware.Interface
{
    /// <summary>微信消息服务</summary>
    public interface ISendMsgClientService : JALVINO.BCP.ISocketServiceBase
    {
        List<WxSendMessage> GetSendMessageList();
        void SendMessageFlag(int int_id);
    }
}
