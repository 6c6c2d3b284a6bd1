/*
 * Small HTTP helpers for WeChat. The base addresses come from the current ClientContext.
 * GetAccessToken and PostJson parse JSON replies. Send makes the raw request, and WxRedPackMgr
 * also uses it for its XML call.
 */
using System;
using JalviNo.Dinner.WCT3.ClientMiddleWare;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace JalviNo.Dinner.WCT3.ClientService.Wx
{
    /// <summary>
    /// 微信接口调用：公众号接口与支付接口的地址取 ClientContext 的 WxApiBase / WxPayBase
    /// </summary>
    internal static class WxApi
    {
        /// <summary>
        /// Trailing slashes are trimmed because every caller appends a path that starts with "/". A
        /// null base leaves only the path.
        /// </summary>
        internal static string ApiBase => (ClientContext.Current.WxApiBase ?? "").TrimEnd('/');

        internal static string PayBase => (ClientContext.Current.WxPayBase ?? "").TrimEnd('/');

        /// <summary>取公众号的 access_token；失败时抛出微信返回的错误</summary>
        internal static string GetAccessToken(string appid, string secret)
        {
            var result = JObject.Parse(Send("GET", ApiBase + "/cgi-bin/token?grant_type=client_credential&appid="
                + Uri.EscapeDataString(appid ?? "") + "&secret=" + Uri.EscapeDataString(secret ?? ""), null));
            var token = (string)result["access_token"];
            if (string.IsNullOrEmpty(token))
                throw new Exception("获取access_token失败：" + (string)result["errmsg"]);
            return token;
        }

        internal static JObject PostJson(string url, object body)
        {
            return JObject.Parse(Send("POST", url, JsonConvert.SerializeObject(body)));
        }

        internal static string Send(string method, string url, string body)
        {
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                // GET ignores body, and any other method uploads body as a UTF-8 string. WebClient
                // raises a WebException on a non-success HTTP status.
                return method == "GET" ? client.DownloadString(url) : client.UploadString(url, method, body);
            }
        }
    }
}
