/*
 * Reads and writes red-packet, cash-withdrawal and employee-binding data by calling stored
 * procedures through Dapper on the Conn inherited from BaseService, and logs each call through
 * ClientLogger. A cash withdrawal runs in steps. SendCash reads the member's commission figures,
 * picks an amount and hands off to WxRedPackMgr. GetSendCashTradeInfoForSuccess, SubCashAmount and
 * UpdateSendCash then read a trade record, deduct the withdrawable amount and store the payment
 * outcome. The employee and WeChat red-packet methods fetch pending rows, using a batch parameter
 * of 5, and write counts and status flags back per packet.
 */
using Dapper;
using JalviNo.Dinner.SocketMiddleware.Interface;
using JalviNo.Dinner.SocketMiddleware.Model;
using JalviNo.Dinner.WCT3.ClientMiddleWare;
using JalviNo.Dinner.WCT3.ClientService.ServiceContainer;
using JalviNo.Dinner.WCT3.ClientService.Wx;
using JALVINO.BCP;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace JalviNo.Dinner.WCT3.ClientService.Services
{
    /// <summary>
    /// Declares no fields of its own, so nothing is carried between calls except through Conn and
    /// ClientLogger from BaseService.
    /// </summary>
    public class RedPackClientService : BaseService, IRedPackClientService
    {
        /// <summary>
        /// 绑定员工
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public APIResult BindEmp(EmpBindInfo info)
        {
            // Starts as a default APIResult. The try block fills State and Msg from the
            // procedure's row, and the catch overwrites them with a fixed failure text.
            APIResult result = new APIResult();

            try
            {
                // Parameter names must match the procedure's declared parameters, which the inline
                // comments list. The code/message outputs listed there are not added, and the
                // results are read as a row instead.
                DynamicParameters parmList = new DynamicParameters();
                //@empno nvarchar(20),
                parmList.Add("@empno", info.empno);
                //@password nvarchar(64),
                if (ClientContext.Current.ProductCode == "isscyms3")
                {
                    // Only for product code isscyms3 is the password passed through the config
                    // service's TextEncrypt. The encrypted text is written back into info.emppwd,
                    // so the caller's object also holds the encrypted value afterwards.
                    var service = ServiceContainer.ClientServiceContainer.Instance.GetService<IWctConfigService>();
                    info.emppwd = service.TextEncrypt(info.emppwd);
                }
                parmList.Add("@password", info.emppwd);
                //@code int = 0 OUTPUT,    --返回0失败 1为成功
                //@message nvarchar(64) =''  OUTPUT,

                //@branchno nvarchar(10),
                parmList.Add("@branchno", info.branchno);
                //@openid nvarchar(64)
                parmList.Add("@openid", info.sxid);

                // The procedure is read as a result set whose first two columns are strings, a
                // state and a message. A non-string column makes GetString throw, which ends in
                // the catch with the fixed failure text.
                IDataReader read = Conn.ExecuteReader("pr_wxsf_employee_update"
                                        , parmList
                                        , commandType: System.Data.CommandType.StoredProcedure);
                string message = "";
                string state = "";
                // If several rows come back, the last one wins. If none come back, state stays
                // empty and the call reports failure with an empty message.
                while (read.Read())
                {
                    state = read.GetString(0);
                    message = read.GetString(1);
                }
                read.Close();

                result.Msg = message;
                // Only the exact text "1" counts as success. "0", an empty string or any other
                // value gives State false.
                result.State = state == "1";

                // The password is logged as a fixed mask, while employee number, branch and sxid
                // are logged in full.
                ClientLogger.Info(
                    string.Format("pr_wxsf_employee_update '{0}','{1}','{2}','{3}' 结果：{4}:message:{5}"
                    , info.empno
                    , "******"
                    , info.branchno
                    , info.sxid
                    , state
                    , message));
            }
            catch (Exception ex)
            {
                result.State = false;
                result.Msg = "员工绑定失败";
                ClientLogger.Error("pr_wxsf_employee_update"
                                , ex);
            }
            finally
            {
                // Runs on both success and failure, so the connection is closed even after a
                // reader error.
                Conn.Close();
            }
            return result;
        }

        /// <summary>
        /// 发送现金
        /// </summary>
        /// <param name="tradeid">交易流水号</param>
        /// <param name="appid">公众号Key</param>
        /// <param name="sub_openid">微信openID</param>
        /// <param name="sxid">SXOpenID</param>
        /// <param name="memberno">会员号</param>
        /// <param name="membername">会员名称</param>
        /// <param name="isretry">是否重试（false:新的发起，true：重试发起）</param>
        /// <returns></returns>
        public APIResult SendCash(string tradeid,
                                    string appid,
                                    string sub_openid,
                                    string sxid,
                                    string memberno,
                                    string membername,
                                    bool isretry)
        {
            try
            {
                // Stays 0 on a retry, because the commission checks are skipped and WxRedPackMgr
                // receives isretry true together with a zero amount.
                decimal amt = 0.00M;
                if (!isretry)
                { //新的发起
                    // Any exception from here on is caught below and returned as a failure with
                    // the exception text. That includes a null commission when the lookup returns
                    // no row.
                    CommissionSituation commission = this.GetCommissionSituation(memberno);
                    //先判断是否可以发现金
                    //开启状态
                    //金额限制
                    if (commission.ReCashOpen == "0")
                    {
                        // ReCashOpen "0" stops the withdrawal before any amount is checked. Every
                        // other value goes on to the balance check.
                        return new APIResult() { State = false,Msg= "商家暂未开启返现" };
                    }
                    else if (commission.ReCashAmt < commission.ReCashLimit)
                    {
                        // The balance must reach ReCashLimit. For example, ReCashAmt 5 with limit
                        // 10 is refused, while 10 with limit 10 passes, because the comparison is
                        // strictly less-than.
                        return new APIResult() { State = false, Msg = "可提现金额不足" };
                    }
                    else
                    {
                        // Sends the whole balance capped at ReCashMax. With balance 150 and max
                        // 100, amt is 100. With balance 80 and max 100, amt is 80.
                        amt = commission.ReCashAmt;
                        if (commission.ReCashAmt > commission.ReCashMax)
                            amt = commission.ReCashMax;
                    }
                }
                // The APIResult from WxRedPackMgr is returned unchanged, so its State and Msg are
                // what the caller sees.
                return WxRedPackMgr.SendCash(tradeid, appid, sub_openid, amt, sxid, memberno, membername, isretry);
            }
            catch (Exception ex)
            {
                // The exception text is logged and also returned in Msg to the caller.
                this.ClientLogger.Error("提现出错" + ex.Message, ex);
                return new APIResult() { State = false, Msg = ex.Message };
            }
        }


        /// <summary>
        /// 获取会员的佣金情况
        /// </summary>
        /// <param name="memberno"></param>
        /// <returns></returns>
        public CommissionSituation GetCommissionSituation(string memberno)
        {
            DynamicParameters parmList = new DynamicParameters();
            //@memberno
            parmList.Add("@memberno", memberno);
            this.ClientLogger.Info(String.Format("exec pr_wxsf_member_Commission_situation '{0}'", memberno));
            // Returns the first mapped row, or null when the procedure returns none. Exceptions
            // are not caught here, so a caller such as SendCash receives them.
            CommissionSituation row = this.Conn.Query<CommissionSituation>("pr_wxsf_member_Commission_situation"
                                , parmList
                                , commandType: System.Data.CommandType.StoredProcedure).FirstOrDefault();


            return row;
        }

        /// <summary>
        /// 获取发送现金记录
        /// </summary>
        /// <param name="tradeid"></param>
        /// <returns></returns>
        public SendCashRecord GetSendCashTradeInfoForSuccess(string tradeid)
        {
            try
            {
                DynamicParameters parmList = new DynamicParameters();
                parmList.Add("@tradeid", tradeid);
                // Dapper's Query buffers the rows by default, so the Count and FirstOrDefault
                // calls below work on the same loaded list.
                IEnumerable<SendCashRecord> cashs = this.Conn.Query<SendCashRecord>("pr_wct_get_fin_sendcash"
                                , parmList
                                , commandType: System.Data.CommandType.StoredProcedure);
                this.ClientLogger.Info(String.Format("pr_wct_get_fin_sendcash '{0}'", tradeid));
                // Returns the first record when at least one row exists. Otherwise it falls
                // through to null.
                if (cashs.Count() > 0)
                    return cashs.FirstOrDefault();
                return null;
            }
            catch (Exception ex)
            {
                // After a logged exception the method also returns null, so callers cannot tell a
                // missing trade from a failed query.
                this.ClientLogger.Error("pr_wct_get_fin_sendcash", ex);
            }
            finally
            {
                this.Conn.Close();
            }
            return null;
        }


        /// <summary>
        /// 扣除可提现金额
        /// </summary>
        /// <param name="tradeinfo"></param>
        /// <returns></returns>
        public APIResult SubCashAmount(SendCashRecord tradeinfo)
        {
            var result = new APIResult();
            try
            {
                // Every field of the record is passed as given. A null tradeinfo throws here and
                // is reported as a failure with that exception's text.
                DynamicParameters parmList = new DynamicParameters();
                parmList.Add("@tradeid", tradeinfo.tradeid);
                parmList.Add("@appid", tradeinfo.appid);
                parmList.Add("@openid", tradeinfo.openid);
                parmList.Add("@amount", tradeinfo.amount);
                parmList.Add("@memberno", tradeinfo.memberno);
                parmList.Add("@membername", tradeinfo.membername);
                parmList.Add("@sxid", tradeinfo.sxid);
                parmList.Add("@state", tradeinfo.state);
                parmList.Add("@errmsg", tradeinfo.errmsg);
                // All nine parameters, including amount and openid, are written to the log before
                // the call.
                this.ClientLogger.Info(String.Format("pr_wct_get_subcash_amount '{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}'"
                    , tradeinfo.tradeid
                    , tradeinfo.appid
                    , tradeinfo.openid
                    , tradeinfo.amount
                    , tradeinfo.memberno
                    , tradeinfo.membername
                    , tradeinfo.sxid
                    , tradeinfo.state
                    , tradeinfo.errmsg));
                // Results are read as rows. The first column is a flag and the second is a reason,
                // and the last row read wins.
                IDataReader read = this.Conn.ExecuteReader("pr_wct_get_subcash_amount"
                                , parmList
                                , commandType: System.Data.CommandType.StoredProcedure);
                string ret = "";
                string err = "";
                while (read.Read())
                {
                    ret = read.GetString(0);
                    err = read.GetString(1);
                }
                read.Close();
                // Only the text "N" is treated as a refusal, with the second column as the reason.
                // Any other value counts as success, and so does ret left empty when no row comes
                // back.
                if (ret == "N")
                {
                    return new APIResult() { State = false, Msg = err };
                }
                else
                {
                    return new APIResult() { State = true };
                }
            }
            catch (Exception ex)
            {
                // The caller receives the exception's own message, while the log keeps the full
                // exception.
                this.ClientLogger.Error("pr_wct_get_subcash_amount", ex);
                result.State = false;
                result.Msg = ex.Message;
                return result;
            }
            finally
            {
                // Closes the connection on every path, including the early returns inside try.
                this.Conn.Close();
            }
        }

        /// <summary>
        /// 改变现金发送状态
        /// </summary>
        /// <param name="tradeinfo"></param>
        /// <returns></returns>
        public APIResult UpdateSendCash(SendCashRecord tradeinfo)
        {
            var result = new APIResult();
            try
            {
                DynamicParameters parmList = new DynamicParameters();
                parmList.Add("@tradeid", tradeinfo.tradeid);
                parmList.Add("@state", tradeinfo.state);
                parmList.Add("@paydate", tradeinfo.paydate);
                parmList.Add("@errmsg", tradeinfo.errmsg);
                parmList.Add("@payno", tradeinfo.payno);
                this.ClientLogger.Info(String.Format("pr_wct_update_sendcash '{0}','{1}','{2}','{3}','{4}'"
                                    , tradeinfo.tradeid
                                    , tradeinfo.state
                                    , tradeinfo.paydate
                                    , tradeinfo.errmsg
                                    , tradeinfo.payno));
                // Success is reported as soon as the procedure runs without throwing. The
                // affected-row count is not read, so an unknown tradeid still yields State true.
                this.Conn.Execute("pr_wct_update_sendcash"
                                , parmList
                                , commandType: System.Data.CommandType.StoredProcedure);
                result.State = true;
                return result;
            }
            catch (Exception ex)
            {
                this.ClientLogger.Error("pr_wct_update_sendcash", ex);
                // Failure carries no Msg. The details are only in the log.
                result.State = false;
                return result;
            }
            finally
            {
                this.Conn.Close();
            }
        }
        /// <summary>
        /// 查询交易记录
        /// </summary>
        /// <param name="memberno"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <param name="query_type"></param>
        /// <returns></returns>
        public APIResult QueryTradeInfos(string memberno, int pageIndex, int pageSize, string query_type)
        {
            var result = new APIResult();
            try
            {
                DynamicParameters parmList = new DynamicParameters();
                //@memberno
                parmList.Add("@memberno", memberno);
                // Paging values go straight to the procedure with no range check here, so 0 or
                // negative values reach the database as given.
                parmList.Add("@pageIndex", pageIndex);
                parmList.Add("@pageSize", pageSize);
                parmList.Add("@query_type", query_type);
                this.ClientLogger.Info(String.Format("exec pr_wct_get_sendcash_trades {0},{1},{2}",
                    memberno,
                    pageIndex,
                    pageSize,
                    query_type));
                List<CashTrade> trades = this.Conn.Query<CashTrade>("pr_wct_get_sendcash_trades"
                                    , parmList
                                    , commandType: System.Data.CommandType.StoredProcedure).ToList();
                // Data holds the list, which is empty rather than null when no trades match.
                return new APIResult() { State = true, Data = trades };
            }
            catch (Exception ex)
            {
                this.ClientLogger.Error("pr_wct_get_sendcash_trades", ex);
                // The exception text is returned to the caller.
                return new APIResult() { State = false, Msg = ex.Message };
            }
        }

        /// <summary>
        /// 获取员工红包信息
        /// </summary>
        /// <returns></returns>
        public List<EmployeeRedPackage> GetEmployeeRedPackage()
        {
            try
            {
                DynamicParameters parmList = new DynamicParameters();
                // The value 5 is fixed and is the only parameter this procedure receives.
                parmList.Add("@cnt", 5);



                List<EmployeeRedPackage> lst = Conn.Query<EmployeeRedPackage>("pr_wxsf_employee_redpag"
                                        , parmList
                                        , commandType: System.Data.CommandType.StoredProcedure).ToList();
                // The logged count lets each batch size be checked in the log.
                ClientLogger.Info("pr_wxsf_employee_redpag 5 查到条数："
                    + lst.Count);


                return lst;
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wxsf_employee_redpag"
                                , ex);
            }
            finally
            {
                Conn.Close();
            }
            // Reached only after an exception, so the caller gets an empty list instead of null.
            return new List<EmployeeRedPackage>();
        }
        /// <summary>
        /// 更新员工红包
        /// </summary>
        /// <param name="redpagno"></param>
        public void RedPagageCntUpdate(string redpagno)
        {
            // Errors are logged and swallowed, so the caller gets no sign of whether the update
            // ran.
            try
            {
                DynamicParameters parmList = new DynamicParameters();
                parmList.Add("@redpagno", redpagno);

                int ret = Conn.Execute("pr_wxsf_redpagcnt_update"
                            , parmList
                            , commandType: System.Data.CommandType.StoredProcedure);


                // The log line is written only after the procedure returns without error.
                ClientLogger.Info(
                        string.Format("pr_wxsf_redpagcnt_update '{0}'", redpagno));


            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wxsf_redpagcnt_update"
                                , ex);
            }
            finally
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// Passes result, reason, redpagno and orderno to the procedure unchanged. Errors are
        /// logged and not rethrown, so the void return hides failure from the caller.
        /// </summary>
        public void EmpRedPagageUpdate(string result,
                                        string reason,
                                        string redpagno,
                                        string orderno)
        {
            try
            {
                DynamicParameters parmList = new DynamicParameters();
                parmList.Add("@result", result);
                //@reason nvarchar(20),
                parmList.Add("@reason", reason);
                //@redpagno text,
                parmList.Add("@redpagno", redpagno);
                //@orderno text                                         
                parmList.Add("@orderno", orderno);

                Conn.Execute("pr_wxsf_employee_redpag_update"
                            , parmList
                            , commandType: System.Data.CommandType.StoredProcedure);


                // The log line is written only after the procedure succeeds.
                ClientLogger.Info(String.Format("pr_wxsf_employee_redpag_update '{0}','{1}','{2}','{3}'",
                                                result,
                                                reason,
                                                redpagno,
                                                orderno));

            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wxsf_employee_redpag_update"
                                , ex);
            }
            finally
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// 获取微信红包
        /// </summary>
        /// <returns></returns>
        public List<WXRedPackage> GetWXRedPackage()
        {
            try
            {
                DynamicParameters parmList = new DynamicParameters();
                parmList.Add("@cnt", 5);

                // Only in Iscyms3 mode is @franchiseesNo added, limiting the query to the current
                // franchisee. Otherwise the procedure gets @cnt alone. The parameter log line is
                // written only in that branch.
                if (ClientContext.Current.Iscyms3)
                {
                    parmList.Add("@franchiseesNo", ClientContext.Current.FracnchNo);
                    ClientLogger.Info(
                    String.Format("pr_wxsf_get_red_packet  5,'{0}'", ClientContext.Current.FracnchNo));
                }


                List<WXRedPackage> lst = Conn.Query<WXRedPackage>("pr_wxsf_get_red_packet"
                                        , parmList
                                        , commandType: System.Data.CommandType.StoredProcedure).ToList();
                // The count is logged in both modes.
                ClientLogger.Info("pr_wxsf_get_red_packet 5 查到条数："
                    + lst.Count);


                return lst;
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wxsf_get_red_packet"
                                , ex);
            }
            finally
            {
                Conn.Close();
            }
            // Reached only after an exception, so callers get an empty list rather than null.
            return new List<WXRedPackage>();
        }

        /// <summary>
        /// 更新微信红包
        /// </summary>
        /// <param name="branchno"></param>
        /// <param name="payno"></param>
        public void WXRedPagageCntUpdate(string branchno, string payno)
        {
            // Branchno and payno go to the procedure unchanged. Errors are logged and swallowed,
            // and the log line appears only when the call succeeded.
            try
            {
                DynamicParameters parmList = new DynamicParameters();
                parmList.Add("@branchno", branchno);
                parmList.Add("@payno", payno);

                int ret = Conn.Execute("pr_wxsf_write_red_packet_cnt"
                            , parmList
                            , commandType: System.Data.CommandType.StoredProcedure);


                ClientLogger.Info(
                        string.Format("pr_wxsf_write_red_packet_cnt '{0}','{1}'"
                        , branchno
                        , payno));


            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wxsf_write_red_packet_cnt"
                                , ex);
            }
            finally
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// 更新微信红包主表状态
        /// </summary>
        /// <param name="branchno"></param>
        /// <param name="payno"></param>
        public void WXRedPagageFlag(string branchno, string payno)
        {
            // Takes the same branchno and payno as WXRedPagageCntUpdate but calls a separate flag
            // procedure. As before, errors are logged and not reported to the caller.
            try
            {
                DynamicParameters parmList = new DynamicParameters();
                parmList.Add("@branchno", branchno);
                parmList.Add("@payno", payno);

                int ret = Conn.Execute("pr_wxsf_write_red_packet_flag"
                            , parmList
                            , commandType: System.Data.CommandType.StoredProcedure);


                ClientLogger.Info(
                        string.Format("pr_wxsf_write_red_packet_flag '{0}','{1}'"
                        , branchno
                        , payno));


            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wxsf_write_red_packet_flag"
                                , ex);
            }
            finally
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// 更新红包子表状态
        /// </summary>
        /// <param name="branchno"></param>
        /// <param name="payno"></param>
        /// <param name="orderno"></param>
        /// <param name="intorder"></param>
        /// <param name="amount"></param>
        /// <param name="status"></param>
        /// <param name="openid"></param>
        public void WXRedPagageDetailFlag(string branchno, string payno,
                                            string orderno, int intorder,
                                            decimal amount, string status, string openid)
        {
            // All seven values go to the procedure as given. A failure is logged and swallowed, so
            // the caller cannot tell whether the detail row was written.
            try
            {
                DynamicParameters parmList = new DynamicParameters();
                parmList.Add("@branchno", branchno);
                parmList.Add("@payno", payno);
                parmList.Add("@orderno", orderno);
                parmList.Add("@intorder", intorder);
                parmList.Add("@amount", amount);
                parmList.Add("@status", status);
                parmList.Add("@openid", openid);

                int ret = Conn.Execute("pr_wxsf_write_red_packetdetail_flag"
                            , parmList
                            , commandType: System.Data.CommandType.StoredProcedure);


                // Intorder and amount are logged without quotes because they are numbers, while
                // the text fields are quoted.
                ClientLogger.Info(
                        string.Format("pr_wxsf_write_red_packetdetail_flag '{0}','{1}','{2}',{3},{4},'{5}','{6}'"
                        , branchno
                        , payno
                        , orderno
                        , intorder
                        , amount
                        , status
                        , openid));


            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wxsf_write_red_packetdetail_flag"
                                , ex);
            }
            finally
            {
                // The connection is closed whether the write succeeded or failed.
                Conn.Close();
            }
        }
    }
}
