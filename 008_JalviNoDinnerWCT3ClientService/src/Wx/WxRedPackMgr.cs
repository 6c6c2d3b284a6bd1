/*
 * Handles one member withdrawal between the red-pack socket service and WeChat Pay's transfer
 * endpoint. The outcome is held in a SendCashRecord, which is written back with UpdateSendCash
 * whenever a transfer has been attempted.
 */
using System;
using System.Globalization;
using System.Xml.Linq;
using JalviNo.Dinner.SocketMiddleware.Interface;
using JalviNo.Dinner.SocketMiddleware.Model;
using JalviNo.Dinner.WCT3.ClientMiddleWare;
using JalviNo.Dinner.WCT3.ClientService.ServiceContainer;
using JALVINO.Client;

namespace JalviNo.Dinner.WCT3.ClientService.Wx
{
    /// <summary>
    /// 通过微信支付企业付款给会员发放现金：先记录并扣减可提现金额，再发起付款，最后记录付款结果。
    /// 重试时按交易号取回原记录，金额用记录中的金额。商户号取 ClientContext 的 WxMchId。
    /// </summary>
    public static class WxRedPackMgr
    {
        public static APIResult SendCash(string tradeid, string appid, string sub_openid, decimal amt, string sxid, string memberno, string membername, bool isretry)
        {
            var service = ClientServiceContainer.Instance.GetService<IRedPackClientService>();
            SendCashRecord record;
            if (isretry)
            {
                record = service.GetSendCashTradeInfoForSuccess(tradeid);
                if (record == null)
                    return new APIResult { State = false, Msg = "未找到提现记录：" + tradeid };
                // A trade already in state "1" returns its payno without paying again. Any other
                // state is sent again with the stored amount and the same partner_trade_no, and
                // SubCashAmount is not called a second time.
                if (record.state == "1")
                    return new APIResult { State = true, Data = record.payno, Msg = "已发放" };
            }
            else
            {
                record = new SendCashRecord { tradeid = tradeid, appid = appid, openid = sub_openid, amount = amt, memberno = memberno, membername = membername, sxid = sxid, state = "0", errmsg = "" };
                // The balance is reduced before any transfer. If that fails, nothing is sent and
                // the record is not updated.
                var sub = service.SubCashAmount(record);
                if (!sub.State)
                    return sub;
            }

            try
            {
                // The amount goes out in the smallest unit, so 12.34 becomes 1234. nonce_str is a
                // fresh 32-hex-digit GUID on each call.
                var request = new XElement("xml",
                    new XElement("mch_appid", record.appid),
                    new XElement("mchid", ClientContext.Current.WxMchId ?? ""),
                    new XElement("nonce_str", Guid.NewGuid().ToString("N")),
                    new XElement("partner_trade_no", record.tradeid),
                    new XElement("openid", record.openid),
                    new XElement("check_name", "NO_CHECK"),
                    new XElement("amount", ((int)Math.Round(record.amount * 100)).ToString(CultureInfo.InvariantCulture)),
                    new XElement("desc", "会员提现"));
                var reply = XElement.Parse(WxApi.Send("POST", WxApi.PayBase + "/mmpaymkttransfers/promotion/transfers", request.ToString()));
                // Both return_code and result_code must be SUCCESS. On failure err_code_des is
                // used as the message, falling back to return_msg.
                if ((string)reply.Element("return_code") == "SUCCESS" && (string)reply.Element("result_code") == "SUCCESS")
                {
                    record.state = "1";
                    record.payno = (string)reply.Element("payment_no");
                    record.paydate = DateTime.Now;
                    record.errmsg = "";
                }
                else
                {
                    record.state = "2";
                    record.errmsg = (string)reply.Element("err_code_des") ?? (string)reply.Element("return_msg");
                }
            }
            catch (Exception ex)
            {
                // Network and parse exceptions count as failure (state "2"), with the exception
                // message as errmsg.
                ClientLogger.Error("企业付款失败：" + record.tradeid, ex);
                record.state = "2";
                record.errmsg = ex.Message;
            }
            service.UpdateSendCash(record);
            // Success carries payno in Data, and failure carries errmsg in Msg.
            return record.state == "1"
                ? new APIResult { State = true, Data = record.payno }
                : new APIResult { State = false, Msg = record.errmsg };
        }
    }
}
