/*
 * Fetches WeChat template messages that are due to be sent and writes a sent flag back for a
 * message, using two stored procedures on the BaseService Conn. GetSendMessageList supplies the
 * rows, and SendMessageFlag takes a row's int_id. Both close the connection in finally, and both
 * log database errors instead of rethrowing them.
 */
using Dapper;
using JalviNo.Dinner.SocketMiddleware.Interface;
using JalviNo.Dinner.SocketMiddleware.Model;
using JalviNo.Dinner.WCT3.ClientMiddleWare;
using JalviNo.Dinner.WCT3.ClientService.ServiceContainer;
using JALVINO.BCP;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalviNo.Dinner.WCT3.ClientService.Services
{
    public class SendMsgClientService : BaseService, ISendMsgClientService
    {
        /// <summary>
        /// 获取服务器发送消息
        /// </summary>
        /// <returns></returns>
        public List<WxSendMessage> GetSendMessageList()
        {
            try
            {
                DynamicParameters parmList = new DynamicParameters();
                //int_houer int, //发送消息前几个小时内
                parmList.Add("@int_houer", 1);

                if (ClientContext.Current.Iscyms3)
                {
                    parmList.Add("@franchiseesNo", ClientContext.Current.FracnchNo);
                }

                //按排序号从小到大排列
                //返回记录集
                //int_id  bigint  --自动编号
                //, int_houser    int													                --发送消息前几个小时内发送
                //, tex_openid   nvarchar(64)                                           --接收消息的微信openid
                //, tex_template_id   nvarchar(64)                                      --推送消息模块ID
                //, tex_title nvarchar(64)												--数据名称
                //, tex_url   nvarchar(64)												--跳转页面
                //, tex_color nvarchar(64)												--字母颜色
                //, tex_params nvarchar(600)												--参数
                //, int_sort  int                                                       --排序号从小到大排列
                //, tex_appid nvarchar(64)												--公众号或服务号ID
                //, tex_appsecret nvarchar(128)											--公众号或服务号安全编码
                List<WxSendMessage> lst = Conn.Query<WxSendMessage>("pr_wct_get_message_send"
                                        , parmList
                                        , commandType: System.Data.CommandType.StoredProcedure).ToList();


                return lst;
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_get_message_send"
                                , ex);
            }
            finally
            {
                Conn.Close();
            }
            // Reached only after an exception, so the caller gets an empty list instead of null,
            // and the failure shows only in the log.
            return new List<WxSendMessage>();
        }

        /// <summary>
        /// 发送消息完成之后改变状态
        /// </summary>
        /// <param name="int_id"></param>
        public void SendMessageFlag(int int_id)
        {
            try
            {
                DynamicParameters parmList = new DynamicParameters();
                //int_id  bigint  --自动编号

                parmList.Add("@int_id", int_id);

                int ret = Conn.Execute("pr_wct_write_message_send_flag"
                            , parmList
                            , commandType: System.Data.CommandType.StoredProcedure);


                // Logged only after the procedure succeeds. On error the exception is logged and
                // swallowed, so a failed flag write leaves no sign to the caller.
                ClientLogger.Info("pr_wct_write_message_send_flag " + int_id);

            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_write_message_send_flag"
                                , ex);
            }
            finally
            {
                Conn.Close();
            }
        }
    }
}
