/*
 * Each run pulls the pending template messages from ISendMsgClientService and posts each one to
 * WeChat's template-message endpoint. A message is flagged sent only when WeChat accepts it, and
 * every message is handled in its own try block.
 */
using System;
using System.Linq;
using JalviNo.Dinner.SocketMiddleware.Interface;
using JalviNo.Dinner.WCT3.ClientService.ServiceContainer;
using JALVINO.Client;
using Newtonsoft.Json.Linq;

namespace JalviNo.Dinner.WCT3.ClientService.Wx
{
    /// <summary>
    /// 发送排队中的微信模板消息：按排序号取待发消息，用消息所属公众号的 access_token 推送，
    /// 微信接受后标记为已发送
    /// </summary>
    public static class WxSendMsgMgr
    {
        public static void DoWork()
        {
            var service = ClientServiceContainer.Instance.GetService<ISendMsgClientService>();
            foreach (var msg in service.GetSendMessageList().OrderBy(m => m.int_sort))
            {
                try
                {
                    // A token is requested for every message, since each message may belong to a
                    // different app.
                    var token = WxApi.GetAccessToken(msg.tex_appid, msg.tex_appsecret);
                    var body = new JObject
                    {
                        ["touser"] = msg.tex_openid,
                        ["template_id"] = msg.tex_template_id,
                        ["url"] = msg.tex_url ?? "",
                        ["topcolor"] = msg.tex_color ?? "",
                        ["data"] = string.IsNullOrEmpty(msg.tex_params) ? new JObject() : JToken.Parse(msg.tex_params),
                    };
                    var result = WxApi.PostJson(WxApi.ApiBase + "/cgi-bin/message/template/send?access_token=" + Uri.EscapeDataString(token), body);
                    // Only errcode 0 marks the row sent. A missing errcode casts to null and is
                    // logged like any other error, which leaves the row unflagged.
                    if ((int?)result["errcode"] == 0)
                        service.SendMessageFlag((int)msg.int_id);
                    else
                        ClientLogger.Info("微信模板消息发送失败：" + msg.int_id + " " + (string)result["errmsg"]);
                }
                catch (Exception ex)
                {
                    // Catching per message lets the loop go on after a network, token or JSON
                    // failure.
                    ClientLogger.Error("微信模板消息发送失败：" + msg.int_id + " " + msg.tex_title, ex);
                }
            }
        }
    }
}
