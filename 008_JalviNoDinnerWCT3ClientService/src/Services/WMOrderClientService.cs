/*
 * Writes an order's dishes and notes for a bill, applies member pricing and discounts, reads the
 * bill back for settlement, and settles it with a bill-level checkout, one payment row per tender
 * and a final balance step, all through stored procedures and scalar functions. Every method
 * shares the inherited connection Conn. Methods that write several rows close and reopen it, begin
 * one transaction and hand it to helpers such as InsertOrderDish, CheckOut, CheckOutDetail and
 * ChechOutBalance, which neither commit nor close it. Most procedures answer with rows whose first
 * two columns are a code and a message, and only the code "N" is read as failure. Behaviour
 * branches on ClientContext flags: Isplazav5 adds booth ids and a different note path, Isissrestv8
 * adds plus-member fields, and HelperMode "3" turns the hqflag sent to member and checkout
 * procedures into "N" instead of "Y".
 */
#region

using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Text;
using Dapper;
using Newtonsoft.Json;
using JalviNo.Dinner.SocketMiddleware;
using JalviNo.Dinner.SocketMiddleware.Interface;
using JalviNo.Dinner.SocketMiddleware.Model;
using JalviNo.Dinner.WCT3.ClientMiddleWare;
using JalviNo.Dinner.WCT3.ClientMiddleWare.Model;
using JalviNo.Dinner.WCT3.ClientService.Common;
using JalviNo.Dinner.WCT3.ClientService.ServiceContainer;
#endregion

namespace JalviNo.Dinner.WCT3.ClientService.Services
{
    /// <summary>
    /// Inherits Conn and InitialCatalog from BaseService. The public methods return an APIResult
    /// whose State reports success and whose Msg carries the procedure's or the exception's
    /// message. The void methods differ: InsertOrderDish, InsertOrderDishMemo and DeleteDishMemo
    /// let exceptions reach the caller's rollback, while DeleteDish and CheckOutBalanceError log
    /// and swallow them.
    /// </summary>
    public class WMOrderClientService : BaseService, IWMOrderClientService
    {

        /// <summary>
        /// 接收云餐厅确认下单 数据提交
        /// </summary>
        /// <returns></returns>
        public APIResult Confirm(string midDishDetailJson,string midMemosJson,
        string vch_address,
        string vch_person,
        string vch_tel,
        DateTime dt_deliver,
        string payno,
        string ch_wxpayno,
        string vch_wbillno,
        string dayseq,
        string vch_memo)
        {
            // Both JSON payloads are parsed before the try block, so malformed JSON throws to the
            // caller instead of coming back as a failed APIResult. The dish list then feeds
            // InsertOrderDish with kind "1" and the note list feeds InsertOrderDishMemo, all
            // inside one transaction.
            var midDishDetailInfos = JsonConvert.DeserializeObject<List<cybr_u_tmp_orderdish>>(midDishDetailJson);
            var midDishMemoInfos = JsonConvert.DeserializeObject<List<cybr_u_orderdish_memo>>(midMemosJson);
            string billno = "";
            string tableno = "";
            var r = new APIResult();
            // Closing first resets the shared connection, whatever state an earlier call left it
            // in, so Open and BeginTransaction start from a known state.
            Conn.Close();
            Conn.Open();

            // The transaction is created outside the try block, so a failure to begin it throws to
            // the caller without reaching the catch below.
            var transaction = Conn.BeginTransaction();
            try
            {
                // Each dish is sent with kind "1". A throw from any insert skips the remaining
                // dishes and notes and lands in the catch, which rolls back every row written so
                // far.
                midDishDetailInfos.ForEach(p =>
                {
                    InsertOrderDish(p, "1", transaction);
                });

                midDishMemoInfos.ForEach(p =>
                {
                    InsertOrderDishMemo(p, transaction);
                });
                // The bill and table numbers come from the first dish, after all inserts. An empty
                // dish list makes First throw InvalidOperationException, which the catch turns
                // into a failed result with nothing committed.
                billno = midDishDetailInfos.First().billno;
                tableno = midDishDetailInfos.First().tableno;
                // The finishing step runs only after every dish and note has been inserted. It
                // reopens the connection in its own transaction, so the inserts are committed
                // first, and a result that is not successful deletes them again.
                transaction.Commit();
                // Finnish closes Conn in its finally block, so nothing after this line can rely on
                // the connection still being open.
                r  = Finnish(billno, vch_address, vch_person, vch_tel, dt_deliver, payno, ch_wxpayno, vch_wbillno, dayseq, vch_memo);
                if (!r.State)
                {
                    // DeleteDish runs without a transaction, calling pr_wct_orderdish_delete for
                    // this bill and table. It logs and swallows its own errors, so the caller
                    // receives Finnish's failure message either way.
                    DeleteDish(billno, tableno);
                    return r;
                }
            }
            catch (Exception ex)
            {
                // Reached when an insert, First on an empty list or Commit itself throws. The
                // pending inserts of this transaction are undone and the exception text becomes
                // Msg.
                transaction.Rollback();
                ClientLogger.Error("下单过程处理异常：", ex);
                return new APIResult()
                {
                    State = false,
                    Msg = ex.Message
                };
            }
            finally
            {
                Conn.Close();
            }

            // UploadWran runs only on the success path, after the connection is closed; every
            // failure above returns before it.
            APIUtil.Instance.UploadWran();
            return r;

        }


        /// <summary>
        /// Runs pr_wct_wm_finish for the bill in its own transaction, passing the address, contact
        /// person, phone, delivery time, payment numbers and memo, and commits unless the procedure
        /// answers "N". On "N" Msg holds the procedure's message; on an exception it holds the
        /// exception text.
        /// </summary>
        public APIResult Finnish(string billno,
        string vch_address,
        string vch_person,
        string vch_tel,
        DateTime dt_deliver,
        string payno,
        string ch_wxpayno,
        string vch_wbillno,
        string dayseq,
        string vch_memo)
        {
            // Confirm has already committed and left the connection open, so the reset here gives
            // Finnish a fresh transaction of its own.
            Conn.Close();
            Conn.Open();
            var transaction = Conn.BeginTransaction();
            try
            {
                var parms = new DynamicParameters();
                parms.Add("@billno", billno);
                parms.Add("@vch_address", vch_address);
                parms.Add("@vch_person", vch_person);
                parms.Add("@vch_tel", vch_tel);
                parms.Add("@dt_deliver", dt_deliver);
                parms.Add("@payno", payno);
                parms.Add("@ch_wxpayno", ch_wxpayno);
                parms.Add("@vch_wbillno", "");
                parms.Add("@dayseq", "");
                parms.Add("@vch_memo", vch_memo);
                // The booth id is added only on Isplazav5 stores, so the procedure receives one
                // more parameter there than on other stores.
                if (ClientContext.Current.Isplazav5)
                {
                    parms.Add("@boothid", ClientContext.GetBoothId());
                }
                // The logged call line is text for tracing only; the values actually sent travel
                // through parms.
                ClientLogger.Info(string.Format("pr_wct_wm_finish '{0}',{1},'{2}','{3}','{4}',{5},'{6}','{7}''{8}',{9} ",
                    billno,
                    vch_address,
                    vch_person,
                    vch_tel,
                    dt_deliver,
                    payno,
                    ch_wxpayno,"","",vch_memo));

                // The reader runs inside the transaction, so whatever the procedure writes is kept
                // or undone together with the Commit or Rollback below.
                var dr = Conn.ExecuteReader("pr_wct_wm_finish", parms, transaction, commandType: CommandType.StoredProcedure);
                var retcode = "";
                var retmess = "";
                // When several rows come back, the loop keeps the last row's code and message;
                // when none come back, both stay empty.
                while (dr.Read())
                {
                    retcode = dr.GetString(0);
                    retmess = dr.GetString(1);
                }
                dr.Close();

                ClientLogger.Info("结果 retcode:" + retcode + "retmess:" + retmess);

                // Only "N" counts as failure: an empty retcode from a procedure that returns no
                // rows falls through to Commit and a successful result.
                if (retcode == "N")
                {
                    transaction.Rollback();
                    return new APIResult()
                    {
                        State = false,
                        Msg = retmess
                    };
                }


                transaction.Commit();
                return new APIResult()
                {
                    State = true
                };
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                ClientLogger.Error("pr_wct_wm_finish", ex);
                return new APIResult()
                {
                    State = false,
                    Msg = ex.Message
                };
            }
            finally
            {
                Conn.Close();
            }

        }
        /// <summary>
        /// 插入菜品
        /// </summary>
        /// <param name="model"></param>
        /// <param name="kind"></param>
        public void InsertOrderDish(cybr_u_tmp_orderdish model,string kind,IDbTransaction transaction)
        {
            // Calls pr_wct_orderdish for one dish row inside the caller's transaction and lets any
            // exception escape so the caller rolls back. The check text comes first from
            // GetCheckText, built from the dish number and order time.
            var chektext = GetCheckText(model.dishno, model.operdate);
            var ch_consult = "0";
            var ch_presentflag = "N";
            // special sets two flags. "P" with a positive price gives consult "A" and presentflag
            // "N"; "P" with a price of 0 or below gives consult "0" and presentflag "Y"; "Y" gives
            // consult "3"; anything else keeps "0" and "N". For example special "P" at price 0
            // sends presentflag "Y" and consult "0".
            if (model.special == "P")
            {
                if (model.price > 0)
                {
                    ch_consult = "A";
                }
                else
                {
                    ch_presentflag = "Y";
                }
            }
            if (model.special == "Y")
            {
                ch_consult = "3";
            }
            // The model's own discount is not sent; the procedure always receives discount "100",
            // with the kind chosen by the caller ("1" from Confirm, "0" from
            // RequestOfflineDataV2).
            var parms = new DynamicParameters();
            parms.Add("@billno", model.billno);
            parms.Add("@tableno", model.tableno);
            parms.Add("@id", model.id);
            parms.Add("@dishno", model.dishno);
            parms.Add("@spec", model.spec);
            parms.Add("@num", model.num);
            parms.Add("@price", model.price);
            parms.Add("@price_org", model.price_org);
            parms.Add("@amt_change", model.amt_change);
            parms.Add("@amt_add", model.amt_add);
            parms.Add("@change_dish", model.change_dish);
            parms.Add("@suitflag", model.suitflag);
            parms.Add("@suitno", model.suitno);
            parms.Add("@presentflag", ch_presentflag);
            parms.Add("@consult", ch_consult);
            parms.Add("@seatflag", model.seatflag);
            parms.Add("@dishflag", model.dishflag);//手称标志
            parms.Add("@weigh", model.weigh);//称重菜
            parms.Add("@operdate", model.operdate ); //点菜实际日期
            parms.Add("@chektext", chektext);//数据校验
            parms.Add("@discount", "100");//折扣
            parms.Add("@kind", kind);
            parms.Add("@vch_waiter2", "");//下单人

            // The booth id is read for every dish, but it is sent, together with the print memo,
            // only on Isplazav5 stores; elsewhere the procedure gets neither parameter.
            var shoppingmallid = ClientContext.GetBoothId();
            if (ClientContext.Current.Isplazav5)
            {
                var vch_print_memo = model.vch_print_memo;
                // Print memos longer than 50 characters are cut to their first 50 before sending,
                // so a 60-character memo is sent as 50 characters. The debug log below still
                // prints the full model value.
                if(vch_print_memo.ToStr("").Length > 50)
                {
                    vch_print_memo = vch_print_memo.Substring(0, 50);
                }
                parms.Add("vch_print_memo", vch_print_memo);
                parms.Add("boothid", shoppingmallid);

            }
            // The full EXEC text is built and logged only when the IsDebug app setting equals "1";
            // it is for reading in logs and is never executed.
            var debug = ConfigurationManager.AppSettings["IsDebug"].ToStr();
            if (debug == "1")
            {
                var logsql = string.Format(
                    @"EXEC dbo.pr_wct_orderdish
                @billno = '{0}', --varchar(20)
                @tableno = '{1}', --varchar(4)
                @id = {2}, --int
                @dishno = N'{3}', --nvarchar(10)
                @spec = N'{4}', --nvarchar(100)
                @num = {5}, --numeric
                @price = {6}, --numeric
                @price_org = {7}, --numeric
                @amt_change = {8}, --numeric
                @amt_add = {9}, --numeric
                @change_dish = '{10}', --varchar(10)
                @suitflag = '{11}', --char(1)
                @suitno = N'{12}', --nvarchar(10)
                @presentflag = '{13}', --char(1)
                @consult = '{14}', --char(1)
                @seatflag = '{15}', --char(1)
                @dishflag = '{16}', --char(1)
                @weigh = '{17}', --char(1)
                @operdate = '{18}', --datetime
                @chektext = N'{19}', --nvarchar(200)
                @discount = {20}, --int
                @kind = '{21}'-- char(1)",
                    model.billno,
                    model.tableno,
                    model.id,
                    model.dishno,
                    model.spec,
                    model.num,
                    model.price,
                    model.price_org,
                    model.amt_change,
                    model.amt_add,
                    model.change_dish,
                    model.suitflag,
                    model.suitno,
                    ch_presentflag,
                    ch_consult,
                    model.seatflag,
                    model.dishflag,//手称标志
                    model.weigh,//称重菜
                    model.operdate,//点菜实际日期
                    chektext,//数据校验
                    model.discount,
                    kind
                    );
                if (ClientContext.Current.Isplazav5)
                {
                    logsql += " ,@vch_print_memo='" + model.vch_print_memo + "'";
                    logsql += " ,@boothid='" + shoppingmallid + "'";
                }
                ClientLogger.Info(logsql);
            }

            // Runs with the caller's transaction. No result set is read, so success here only
            // means the procedure raised no error.
            Conn.Execute("pr_wct_orderdish", parms, transaction, commandType: CommandType.StoredProcedure);
        }
        /// <summary>
        /// Writes one note row through pr_wct_orderdish_memo inside the caller's transaction,
        /// passing the model's bill, table, id, note id, type, number, text, quantity, price and
        /// flags as given. It does not catch, so a failure rolls back the caller's whole batch.
        /// </summary>
        public void InsertOrderDishMemo(cybr_u_orderdish_memo model,IDbTransaction transaction)
        {
            var parms = new DynamicParameters();
            parms.Add("@billno", model.billno);
            parms.Add("@tableno", model.tableno);
            parms.Add("@id", model.id);
            parms.Add("@int_pm_id", model.int_pm_id);
            parms.Add("@type", model.type);
            parms.Add("@no", model.no);
            parms.Add("@print_memo", model.print_memo);
            parms.Add("@num", model.num);
            parms.Add("@price", model.price);
            parms.Add("@qtyflag", model.qtyflag);
            parms.Add("@hand", model.hand);
            parms.Add("@weigh", model.weigh);
            // As in InsertOrderDish, the EXEC text is logged only when IsDebug is "1" and is never
            // run.
            var debug = ConfigurationManager.AppSettings["IsDebug"].ToStr();
            if (debug == "1")
            {
                ClientLogger.Info(string.Format(
                    @"EXEC dbo.pr_wct_orderdish_memo
                                                    @billno = '{0}', --varchar(20)
                                                    @tableno = '{1}', --varchar(10)
                                                    @id = {2}, --int
                                                    @int_pm_id = {3}, --int
                                                    @type = '{4}', --char(1)
                                                    @no = N'{5}', --nvarchar(10)
                                                    @print_memo = N'{6}', --nvarchar(200)
                                                    @num = {7}, --numeric
                                                    @price = {8}, --numeric
                                                    @qtyflag = '{9}', --char(1)
                                                    @hand = '{10}', --char(1)
                                                    @weigh = '{11}'-- char(1)",
                    model.billno,
                    model.tableno,
                    model.id,
                    model.int_pm_id,
                    model.type,
                    model.no,
                    model.print_memo,
                    model.num,
                    model.price,
                    model.qtyflag,
                    model.hand,
                    model.weigh
                    ));
            }

            // No result set is read; only an exception from the procedure marks this note as
            // failed.
            Conn.Execute("pr_wct_orderdish_memo", parms, transaction, commandType: CommandType.StoredProcedure);
        }


        /// <summary>
        /// Builds the check text for a dish row. The default is the trimmed dish number, a tab and
        /// the order time as yyyyMMddHHmmss; a null operdate becomes DateTime.MinValue, so " 1001 "
        /// with no date gives 1001, a tab, then 00010101000000. The of_cyorderstr call gets the
        /// same two values plus InitialCatalog and a 256-character buffer, and its right-trimmed
        /// output replaces the default only when it returns 0. A null itemNo throws at Trim into
        /// the caller.
        /// </summary>
        public string GetCheckText(string itemNo, DateTime? operdate)
        {
            //默认值

            string r = itemNo.Trim() + "\t" + operdate.GetValueOrDefault().ToString("yyyyMMddHHmmss");
            // size is passed both as the builder's capacity and as the buffer length argument, so
            // the callee is told exactly how much space it may fill.
            int size = 256;
            StringBuilder out_mess = new StringBuilder(size);
            int retcode = IssO2O.of_cyorderstr(1, itemNo.Trim(), operdate.GetValueOrDefault().ToString("yyyyMMddHHmmss"), InitialCatalog, out_mess, size);
            if (retcode == 0)
            {
                r = out_mess.ToString().TrimEnd();
            }
            else
            {
                // A nonzero code is only logged; the default text is still returned and the dish
                // insert goes ahead with it.
                ClientLogger.Error("点菜数据验证失败", null);
            }
            return r;
        }


        /// <summary>
        /// Asks pr_wct_get_wm_billno for a new bill number of the given kind, taken from the
        /// out_billno output parameter, then clears any dish rows stored for that bill at table
        /// "Q000" through DeleteDish. Isplazav5 stores also send the booth id and clear only when
        /// kind is "0"; other stores clear for every kind.
        /// </summary>
        public APIResult GetBillNo(string kind)
        {
            #region 普拉扎5.0
            if (ClientContext.Current.Isplazav5)
            {
                try
                {
                    var billno = "";
                    var parms = new DynamicParameters();
                    var boothid = ClientContext.GetBoothId();
                    parms.Add("kind", kind);
                    // out_billno is declared as an output parameter; the empty string only seeds
                    // it.
                    parms.Add("out_billno", billno, DbType.String, ParameterDirection.Output);
                    parms.Add("query_type", "1");
                    parms.Add("boothid", boothid);
                    var dr = Conn.ExecuteReader("pr_wct_get_wm_billno", parms, commandType: CommandType.StoredProcedure);
                    string retmess = "";
                    while (dr.Read())
                    {
                        billno = dr.GetString(0);
                        retmess = dr.GetString(1);
                    }
                    dr.Close();
                    // The value from the reader's first column is overwritten by the output
                    // parameter, which ADO.NET fills in only once the reader is closed, so this
                    // line has to stay after dr.Close.
                    billno = parms.Get<string>("out_billno");


                    ClientLogger.Info(String.Format("pr_wct_get_wm_billno '{0}','{1}','1','{2}' 结果：{3}:message:{4}", kind, billno, boothid, billno, retmess));

                    // kind "0" is the only case that clears table "Q000" on these stores; kind
                    // "1", for example, returns the new number and leaves any stored rows in
                    // place.
                    if (kind == "0")
                        DeleteDish(billno, "Q000");
                    return new APIResult()
                    {
                        State = true,
                        Data = billno
                    };

                }
                catch (Exception ex)
                {
                    ClientLogger.Error("pr_wct_get_wm_billno", ex);
                    return new APIResult()
                    {
                        State = false,
                        Msg = ex.Message
                    };
                }
                finally
                {
                    Conn.Close();
                }
            }
            #endregion
            //C3
            else
            {
                try
                {
                    var billno = "";
                    var parms = new DynamicParameters();
                    parms.Add("kind", kind);
                    parms.Add("out_billno", billno, DbType.String, ParameterDirection.Output);
                    parms.Add("query_type", "1");
                    var dr = Conn.ExecuteReader("pr_wct_get_wm_billno", parms, commandType: CommandType.StoredProcedure);
                    string retmess = "";
                    while (dr.Read())
                    {
                        billno = dr.GetString(0);
                        retmess = dr.GetString(1);
                    }
                    dr.Close();
                    billno = parms.Get<string>("out_billno");


                    ClientLogger.Info(string.Format("pr_wct_get_wm_billno '{0}','','1' 结果：{1}:message:{2}", kind, billno, retmess));
                    // This branch clears table "Q000" for any kind, unlike the Isplazav5 branch
                    // above. Errors inside DeleteDish are swallowed there, so they never turn this
                    // result into a failure.
                    DeleteDish(billno, "Q000");
                    return new APIResult()
                    {
                        State = true,
                        Data = billno
                    };

                }
                catch (Exception ex)
                {
                    ClientLogger.Error("pr_wct_get_wm_billno", ex);
                    return new APIResult()
                    {
                        State = false,
                        Msg = ex.Message
                    };
                }
                finally
                {
                    Conn.Close();
                }

            }
        }


        /// <summary>
        /// Removes the stored dish rows of a bill and table through pr_wct_orderdish_delete,
        /// outside any transaction. The code and message are only logged: neither an "N" answer nor
        /// an exception is reported to the caller, and the connection is closed in every case.
        /// </summary>
        public void DeleteDish(string billno,string tableno)
        {
            try
            {
                var parms = new DynamicParameters();
                parms.Add("billno", billno);
                parms.Add("tableno", tableno);

                // Because no transaction is passed, a caller's rollback cannot undo this delete;
                // Confirm uses it to remove dish rows it has already committed.
                var dr = Conn.ExecuteReader("pr_wct_orderdish_delete", parms, commandType: CommandType.StoredProcedure);
                string retmess = "";
                string retcode = "";
                while (dr.Read())
                {
                    retcode = dr.GetString(0);
                    retmess = dr.GetString(1);
                }
                dr.Close();

                ClientLogger.Info(String.Format("pr_wct_orderdish_delete '{0}','{1}' 结果：{2}:message:{3}", billno, tableno, retcode,retmess));
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_orderdish_delete", ex);
            }
            finally
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// Returns as Data the integer that pr_wct_get_orderintid yields for the bill and table,
        /// read from the first column of the first row. There is no try block, so a database error
        /// propagates to the caller and the Close below is skipped.
        /// </summary>
        public APIResult GetOrderIntId(string billno, string tableno)
        {
            var parmsIntid = new DynamicParameters();
            parmsIntid.Add("@billno", billno);
            parmsIntid.Add("@tableno", tableno);
            var intid = Conn.ExecuteScalar<int>("pr_wct_get_orderintid", parmsIntid, commandType: CommandType.StoredProcedure);
            Conn.Close();
            ClientLogger.Info(String.Format("pr_wct_get_orderintid '{0}','{1}' 结果:{2}",billno,tableno,intid));
            return new APIResult()
            {
                State = true,
                Data = intid
            };
        }

        /// <summary>
        /// Reads the bill's status row from pr_wct_get_wm_state and reports State true whenever no
        /// exception occurs, leaving the caller to inspect the returned codes in Data. Column 2 is
        /// read only when the first column is not "Y"; columns 3 to 5 are read for every row.
        /// </summary>
        public APIResult GetOrderState(string billno)
        {
            try
            {
                var parms = new DynamicParameters();
                parms.Add("@billno", billno);
                ClientLogger.Info(String.Format("pr_wct_get_wm_state '{0}'", billno));
                // Runs without a transaction; as in the other readers, only the last row's values
                // survive the loop.
                var dr = Conn.ExecuteReader("pr_wct_get_wm_state", parms, commandType: CommandType.StoredProcedure);
                var retcode = "";
                var retmess = "";
                var retstate = "";
                var ch_paymode = "";
                var ch_type = "";
                var deliveryno = "";
                while (dr.Read())
                {
                    retcode = dr.GetString(0);
                    retmess = dr.GetString(1);
                    if (!retcode.Equals("Y"))
                    {
                        retstate = dr.GetString(2);
                    }

                    ch_paymode = dr.GetString(3);
                    ch_type = dr.GetString(4);
                    deliveryno = dr.GetString(5);
                }
                dr.Close();

                ClientLogger.Info("结果 retorder:" + retmess + "retcode:" + retcode + "retmess:" + retstate+
                    "retstate:"+ch_paymode+"ch_type:"+ch_type+"deliveryno:"+deliveryno);

                return new APIResult()
                {
                    State = true,
                    Data = new { retorder = retcode, retcode = retmess, retmess = retstate, retstate = ch_paymode, ch_type = ch_type, deliveryno = deliveryno }
                };

            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_get_wm_state", ex);
                return new APIResult()
                {
                    State = false,
                    Msg = ex.Message
                };
            }
        }



        /// <summary>
        /// Gets a new payment number of the given kind from pr_wct_get_wm_payno. As in GetBillNo,
        /// the reader's first column is read and then replaced by the payno_out output parameter
        /// after the reader closes, and that output value is what Data carries.
        /// </summary>
        public APIResult GetPayNo(string kind)
        {
            try
            {
                string payno = "";
                var parms = new DynamicParameters();
                parms.Add("kind", kind);
                parms.Add("payno_out", payno, DbType.String, ParameterDirection.Output);
                parms.Add("query_type", "1");

                var dr = Conn.ExecuteReader("pr_wct_get_wm_payno", parms, commandType: CommandType.StoredProcedure);
                string retmess = "";
                while (dr.Read())
                {
                    payno = dr.GetString(0);
                    retmess = dr.GetString(1);
                }
                dr.Close();
                payno = parms.Get<string>("payno_out");

                ClientLogger.Info(string.Format("pr_wct_get_wm_payno '{0}','{1}','1' 结果：{2}:message:{3}", kind, payno, payno, retmess));

                return new APIResult()
                {
                    State = true,
                    Data = payno
                };

            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_get_wm_payno", ex);
                return new APIResult()
                {
                    State = false,
                    Msg = ex.Message
                };
            }
            finally
            {
                Conn.Close();
            }

        }

        /// <summary>
        /// Runs pr_wct_check_order_detail_saleout over the whole dish list before any dish is
        /// written. Unlike most procedures here, success needs the code "Y": an empty result or any
        /// other code makes State false, with the procedure's message in Msg.
        /// </summary>
        private APIResult DoWarnCheck(string billno, List<cybr_u_tmp_orderdish> dishes)
        {
            var sb = new StringBuilder();
            // Dishes are joined as dishno^spec^num with "|" between them; a dish 1001 whose spec
            // and num give "" and "2", followed by a dish 1002 giving "L" and "1", produces
            // 1001^^2|1002^L^1. A null list throws here, before the try block, so the exception
            // reaches the caller.
            foreach (var dish in dishes)
            {
                if (sb.Length > 0) sb.Append("|");
                sb.AppendFormat("{0}^{1}^{2}", dish.dishno, dish.spec.ToStr(""), dish.num.ToStr(""));
            }

            string dishes2 = sb.ToString();

            APIResult apiResult = new APIResult();
            try
            {
                ClientLogger.Info(string.Format("pr_wct_check_order_detail_saleout '{0}','{1}'", billno, dishes2));
                DynamicParameters dynamicParameters = new DynamicParameters();
                dynamicParameters.Add("@billno", billno);
                dynamicParameters.Add("@dishes", dishes2);
                // No transaction is passed, so the check runs on its own, before
                // RequestOfflineDataV2 begins its transaction.
                IDataReader dataReader = Conn.ExecuteReader("pr_wct_check_order_detail_saleout", dynamicParameters, null, null, CommandType.StoredProcedure);
                string retcode = "";
                string retmess = "";
                while (dataReader.Read())
                {
                    retcode = dataReader.GetString(0);
                    retmess = dataReader.GetString(1);
                }
                dataReader.Close();
                apiResult.State = (retcode == "Y");
                apiResult.Msg = retmess;
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_check_order_detail_saleout", ex);
                apiResult.State = false;
                apiResult.Msg = ex.Message;
            }
            return apiResult;
        }


        /// <summary>
        /// Writes an order's dishes and notes and returns its settlement rows. It checks the dishes
        /// with DoWarnCheck, inserts notes and dishes with kind "0" in one transaction, commits,
        /// applies member discounts through OrderDishDis, and finally reads the bill back with
        /// ReturnOrder, whose result becomes this method's result. Any step's failed result is
        /// returned as is, and exceptions in the outer part are logged together with both raw JSON
        /// payloads.
        /// </summary>
        public APIResult RequestOfflineDataV2(string midDishDetailJson, string midMemosJson,string memberJson, int addRessType)
        {
            var r = new APIResult();
            try
            {
                var midDishDetailInfos = JsonConvert.DeserializeObject<List<cybr_u_tmp_orderdish>>(midDishDetailJson);
                var midMemoInfos = JsonConvert.DeserializeObject<List<cybr_u_orderdish_memo>>(midMemosJson);

                var member = JsonConvert.DeserializeObject<MemberInfo>(memberJson);
                // When IsNull reports the member as missing, an empty MemberInfo takes its place,
                // so later steps can read member fields.
                if (member.IsNull()) member = new MemberInfo();

                var billno = "";
                var tableno = "";

                // billno and tableno stay empty when the list is null or empty. A null list then
                // throws inside DoWarnCheck into the outer catch; an empty list reaches the check
                // with an empty bill number, and if the check passes the inserts fail on the
                // missing first dish and roll back.
                if (midDishDetailInfos != null)
                {
                    if (midDishDetailInfos.Count() > 0)
                    {
                        billno = midDishDetailInfos.FirstOrDefault().billno;
                        tableno = midDishDetailInfos.FirstOrDefault().tableno;
                    }
                }
               

                var checkRs = DoWarnCheck(billno, midDishDetailInfos);

                if (!checkRs.State)
                {
                    return checkRs;
                }

                // The write transaction starts only after the check has passed, so a failed check
                // leaves no rows and no open transaction.
                Conn.Close();
                Conn.Open();
                var transaction = Conn.BeginTransaction();
                try
                {
                    //普拉扎4.0
                    if (!ClientContext.Current.Isplazav5)
                    {
                        //先删除餐厅自己的备注
                        DeleteDishMemo(midDishDetailInfos.FirstOrDefault().billno, midDishDetailInfos.FirstOrDefault().tableno, transaction);
                        // On stores without Isplazav5, the existing notes for the bill and table
                        // are deleted first, then one bill-level note with id 0, int_pm_id 0 and
                        // type "3" is written before the dishes with a fixed print text. The
                        // caller's own notes follow after the dishes.
                        var memo = new cybr_u_orderdish_memo()
                        {
                            billno = midDishDetailInfos.FirstOrDefault().billno,
                            tableno = midDishDetailInfos.FirstOrDefault().tableno,
                            id = 0,
                            int_pm_id = 0,
                            print_memo = "微外卖",
                            type = "3"
                        };
                        InsertOrderDishMemo(memo, transaction);
                    }

                    // Dishes go in with kind "0", in list order, after any bill-level note.
                    midDishDetailInfos.ForEach(p =>
                    {
                        InsertOrderDish(p, "0", transaction);
                    });

                    //普拉扎4.0
                    if (!ClientContext.Current.Isplazav5)
                    {
                        midMemoInfos.ForEach(p =>
                        {
                            InsertOrderDishMemo(p, transaction);
                        });
                    }
                    //插入备注dict
                    else
                    {   //取id等于0 的插入做备注
                        // On Isplazav5 stores the notes are not written as rows: the first note
                        // with id 0 is kept through MemoDictUtil under its billno, and CheckOutSum
                        // later reads it back with MemoDictUtil.Get and passes it to CheckOut.
                        // Other notes are not used, and an empty list stores nothing.
                        if(midMemoInfos.Count() > 0)
                        {
                            var memo = midMemoInfos.FirstOrDefault(a => a.id == 0);
                            if(memo!=null)
                            {
                                MemoDictUtil.Set(memo.billno, memo.print_memo);
                            }
                        }
                    }
                    // The bill and table numbers are read again from the first dish; on an empty
                    // list First throws here and the catch rolls back.
                    billno = midDishDetailInfos.First().billno;
                    tableno = midDishDetailInfos.First().tableno;

                    // The commit happens before OrderDishDis, which begins its own transaction, so
                    // a failed discount step leaves the dishes committed.
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    ClientLogger.Error("下单过程处理异常：", ex);
                    return new APIResult()
                    {
                        State = false,
                        Msg = ex.Message
                    };
                }
                finally
                {
                    Conn.Close();
                }


                // OrderDishDis parses memberJson again on its own; if it fails, its result is
                // returned and the bill is not read back.
                r = OrderDishDis(billno, memberJson, addRessType);
                if (!r.State)
                {
                    return r;
                }
                // The bill is read back with kind "0", matching the kind the dishes were inserted
                // with.
                var getr = ReturnOrder(billno, "0", tableno, member);
                return getr;
            }
            catch (Exception ex)
            {
                ClientLogger.Info("餐前临时表数据:" + midDishDetailJson+ "做法：" + midMemosJson);
                ClientLogger.Error("餐前支付请求线下菜品数据", ex);
                return new APIResult
                {
                    State = false,
                    Msg = ex.Message
                };
            }
            finally
            {
                Conn.Close();
            }
        }


        /// <summary>
        /// Deletes the notes of a bill and table through pr_wct_orderdish_memo_delete inside the
        /// caller's transaction, so a later rollback restores them; exceptions pass to the caller.
        /// </summary>
        public void DeleteDishMemo(string billno, string tableno,IDbTransaction transaction)
        {
            ClientLogger.Info(String.Format("pr_wct_orderdish_memo_delete '{0}','{1}'", billno, tableno));
            DynamicParameters parms = new DynamicParameters();
            parms.Add("@billno", billno);
            parms.Add("@tableno", tableno);
            Conn.Execute("pr_wct_orderdish_memo_delete", parms, transaction, commandType: CommandType.StoredProcedure);
        }

        /// <summary>
        /// Applies member pricing and discounts to the bill's dishes through pr_wct_orderdish_dis
        /// in its own transaction and commits unless the procedure answers "N". The member's
        /// number, type, attribute, price kind, discount, project, birthday and birthday flag come
        /// from memberJson; a missing member becomes an empty MemberInfo, so an order without a
        /// member still runs the procedure.
        /// </summary>
        public APIResult OrderDishDis(string billno,  string memberJson,int addRessType)
        {
            Conn.Close();
            Conn.Open();
            var transaction = Conn.BeginTransaction();

            try
            {
                var member = JsonConvert.DeserializeObject<MemberInfo>(memberJson);
                if (member.IsNull()) member = new MemberInfo();

                //内部员工卡交易
                var hqflag = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
                //pr_wct_orderdish_dis
                var parmsDis = new DynamicParameters();
                parmsDis.Add("@billno", billno);
                parmsDis.Add("@as_memberno", member.memberNo);
                parmsDis.Add("as_hqflag",hqflag);
                parmsDis.Add("ch_typeno", member.typeno);
                parmsDis.Add("ch_attribute", member.ch_attribute);
                parmsDis.Add("ch_favourable", member.ch_favourable);
                parmsDis.Add("ch_pricekind", member.mprice_type);
                parmsDis.Add("int_discount", member.vip_discount);
                parmsDis.Add("ch_projectno", member.ch_projectno);
                parmsDis.Add("dt_birthday", member.dt_birthday);
                parmsDis.Add("bth_flag", member.bth_flag); 

                // The logged EXEC line is text only and is extended below in step with the extra
                // parameters added for Isissrestv8 stores.
                var logsql = string.Format(
                    "EXEC dbo.pr_wct_orderdish_dis '{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}', {7}, '{8}','{9}','{10}'",
                    billno,
                    member.memberNo,
                    hqflag,
                    member.typeno, member.ch_attribute,
                    member.ch_favourable, member.mprice_type, member.vip_discount, member.ch_projectno, 
                    member.dt_birthday, member.bth_flag);
                // Isissrestv8 stores send plus-member fields as well. plus_id is sent only when
                // plus_state is "1" and is an empty string otherwise; ch_wmpricekind and an empty
                // disfav_memo are added too.
                if (ClientContext.Current.Isissrestv8)
                {
                    parmsDis.Add("plus_id", member.plus_state == "1" ? member.plus_id : "");
                    parmsDis.Add("@plus_fav_type", member.plus_fav_type);
                    parmsDis.Add("@plus_projectno", member.plus_projectno);
                    parmsDis.Add("@plus_fav_type2", member.plus_fav_type2);
                    parmsDis.Add("@plus_projectno2", member.plus_projectno2);

                    // addRessType 0 sends type "3" and any other value sends "2"; addRessType 1,
                    // for example, gives "2".
                    var wmtype= addRessType == 0 ? "3" : "2";//0堂食、1外带
                    parmsDis.Add("type", wmtype);
                    parmsDis.Add("@plus_projectno3", member.plus_projectno3);

                    parmsDis.Add("ch_wmpricekind", member.mwmprice_type);
                    parmsDis.Add("@disfav_memo","");

                    logsql += ",'" + (member.plus_state == "1" ? member.plus_id : "") + "'";
                    logsql += ",'" + member.plus_fav_type + "'";
                    logsql += ",'" + member.plus_projectno + "'";
                    logsql += ",'" + member.plus_fav_type2 + "'";
                    logsql += ",'" + member.plus_projectno2 + "'";
                    logsql += ",'" + wmtype + "'";
                    logsql += ",'" + member.plus_projectno3 + "'";
                    logsql += ",'" + member.mwmprice_type + "'";
                }

                ClientLogger.Info(logsql);

                // Runs inside this method's transaction; the last row's code and message decide
                // between Commit and Rollback.
                var dr = Conn.ExecuteReader("pr_wct_orderdish_dis", parmsDis, transaction, commandType: CommandType.StoredProcedure);
                var retcode = "";
                var retmess = "";
                while (dr.Read())
                {
                    retcode = dr.GetString(0);
                    retmess = dr.GetString(1);
                }
                dr.Close();

                // On "N" only the discount work is rolled back; the dishes committed earlier by
                // RequestOfflineDataV2 remain.
                if (retcode == "N")
                {
                    transaction.Rollback();
                    return new APIResult()
                    {
                        State = false,
                        Msg = retmess
                    };
                }

                transaction.Commit();
                ClientLogger.Info("pr_wct_orderdish_dis: retcode:" + retcode + "||message:" + retmess);
                return new APIResult()
                {
                    State = true,
                   
                };
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                ClientLogger.Error("pr_wct_orderdish_dis:"+ex,null);
                return new APIResult()
                {
                    State = false,
                    Msg = ex.Message
                };
            }
            finally
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// Reads the bill's settlement rows from pr_wct_returnorder as ReturnOrderDetailInfo
        /// objects, outside any transaction, and returns them as Data. The bill, kind, table,
        /// hqflag and the member's number, type, birthday and birthday flag are the inputs.
        /// </summary>
        public APIResult ReturnOrder(string billno, string kind, string tableno, MemberInfo member)
        {
            //获取帐单，用于结算
            try
            {
                //内部员工卡交易
                var hqflag = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
                var parmsReturn = new DynamicParameters();
                parmsReturn.Add("@billno", billno);
                parmsReturn.Add("@kind", kind);
                parmsReturn.Add("@as_memberno", member.memberNo);
                parmsReturn.Add("@as_hqflag", hqflag);
                parmsReturn.Add("@ch_typeno", member.typeno);
                parmsReturn.Add("@dt_birthday", member.dt_birthday);
                parmsReturn.Add("@bth_flag", member.bth_flag);
                parmsReturn.Add("@tableno", tableno);
                ClientLogger.Info(String.Format("pr_wct_returnorder'{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}'",
                    billno,
                    kind,
                    member.memberNo,
                    hqflag,
                    member.typeno,
                    member.dt_birthday,
                    member.bth_flag,
                    tableno));
                // ToList gives a list whose items are cleaned up in place below before being
                // returned.
                var returnDish = Conn.Query<ReturnOrderDetailInfo>("pr_wct_returnorder", parmsReturn, commandType: CommandType.StoredProcedure).ToList();
                returnDish.ForEach(p =>
                {
                    // Dish numbers are trimmed directly, so a row with a null ch_dishno throws and
                    // the method returns a failed result; spec and type go through ToStr("")
                    // before trimming.
                    p.ch_dishno = p.ch_dishno.Trim();
                    p.vch_spec = p.vch_spec.ToStr("").Trim();
                    p.ch_typeno = p.ch_typeno.ToStr("").Trim();
                });

                // On Isplazav5 stores only the first row gets payno set to the bill number; the
                // other rows keep the value read from the procedure, and an empty list is returned
                // unchanged.
                if (ClientContext.Current.Isplazav5)
                {
                    if (returnDish.Count() > 0)
                    {
                        returnDish.FirstOrDefault().payno = billno;
                    }
                }

                return new APIResult()
                {
                    State = true,
                    Data = returnDish
                };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_returnorder", ex);
                return new APIResult()
                {
                    State = false,
                    Msg = ex.Message
                };
            }
            finally
            {
                Conn.Close();
            }    
        }

        /// <summary>
        /// Applies a list of dish-level member discounts through pr_wct_orderdish_dishfav, one call
        /// per entry, all in one transaction. Every entry is tried even after one fails; the
        /// messages of all "N" answers are joined with no separator, and if any entry failed the
        /// whole batch is rolled back. For example, three entries where the second and third answer
        /// "N" with messages A and B roll back all three and return Msg "AB".
        /// </summary>
        public APIResult OrderDishDishFav(List<OrderDishDishFav> orderDishDishFavs)
        {
            bool r = true;
            var msg = "";
            Conn.Close();
            Conn.Open();
            var transaction = Conn.BeginTransaction();
            //内部员工卡交易
            var hqflag = ClientContext.Current.HelperMode == "3" ? "N" : "Y";

            try
            {
                // ForEach runs the lambda synchronously, so r and msg are fully updated before the
                // check that follows the loop.
                orderDishDishFavs.ForEach(p =>
                {

                    //pr_wct_orderdish_dishfav
                    var parmsFav = new DynamicParameters();

                    parmsFav.Add("@memberno", p.memberno);
                    parmsFav.Add("@hqflag", hqflag);
                    parmsFav.Add("@billno", p.billno);
                    parmsFav.Add("@tableno", p.tableno);
                    parmsFav.Add("@int_id", p.int_id);
                    parmsFav.Add("@fav_type", p.fav_type);
                    parmsFav.Add("@ticket_amt", p.ticket_amt);
                    parmsFav.Add("@ch_dishfavno", p.ch_dishfavno);
                    parmsFav.Add("@int_id_fav", p.int_id_fav);
                    parmsFav.Add("@num_buyprice", p.num_buyprice);
                    parmsFav.Add("@membername", p.membername);
                    parmsFav.Add("@vch_typeno", p.vch_typeno);
                    parmsFav.Add("@vch_typename", p.vch_typename);
                    parmsFav.Add("@vch_tel", p.vch_tel);
                    parmsFav.Add("@branchno", p.branchno);

                    ClientLogger.Info(string.Format("pr_wct_orderdish_dishfav '{0}','{1}','{2}','{3}',{4},'{5}',{6},'{7}',{8},{9},'{10}','{11}','{12}','{13}','{14}'",
                        p.memberno,
                        hqflag,
                        p.billno,
                        p.tableno,
                        p.int_id,
                        p.fav_type,
                        p.ticket_amt,
                        p.ch_dishfavno,
                        p.int_id_fav,
                        p.num_buyprice,
                        p.membername,
                        p.vch_typeno,
                        p.vch_typename,
                        p.vch_tel,
                        p.branchno));

                    // Every call shares the batch transaction, so an "N" answer from one entry
                    // does not stop later entries from running before the final rollback.
                    var dr = Conn.ExecuteReader("pr_wct_orderdish_dishfav", parmsFav, transaction, commandType: CommandType.StoredProcedure);
                    var retcode = "";
                    var retmess = "";
                    while (dr.Read())
                    {
                        retcode = dr.GetString(0);
                        retmess = dr.GetString(1);
                    }
                    dr.Close();

                    ClientLogger.Info(string.Format("pr_wct_orderdish_dishfav 结果：retcode:{0}:message:{1}", retcode, retmess));

                    if (retcode == "N")
                    {
                        r = false;
                        msg += retmess;
                    }
                });

                if (!r)
                {
                    transaction.Rollback();
                    return new APIResult()
                    {
                        State = false,
                        Msg = msg
                    };
                }

                transaction.Commit();
                return new APIResult()
                {
                    State = true,
                };
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                ClientLogger.Error("pr_wct_orderdish_dishfav", ex);
                return new APIResult()
                {
                    State = false,
                    Msg = ex.Message
                };
            }
            finally
            {
                Conn.Close();
            }


        }

        /// <summary>
        /// Settles a list of dish-discount tickets for a payment through
        /// pr_wct_m_checkout_dishfav_ticket, with the same all-or-nothing batch rule as
        /// OrderDishDishFav. When ProductCode is "isscyms3" the database is not touched, and the
        /// result is State true with Data 0.
        /// </summary>
        public APIResult CheckOutDishFavTicket(List<CheckOutDishFavTicket> checkOutDishFavTicket)
        {

            if(ClientContext.Current.ProductCode == "isscyms3")
            {
                return new APIResult() { State = true,Data=0 };
            }
            bool r = true;
            var msg = "";
            Conn.Close();
            Conn.Open();
            var transaction = Conn.BeginTransaction();

            try
            {
                checkOutDishFavTicket.ForEach(p =>
                {
                    //pr_wct_m_checkout_dishfav_ticket
                    var hqflag = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
                    var parmsFav = new DynamicParameters();
                    parmsFav.Add("@payno", p.payno);
                    parmsFav.Add("@memberno", p.memberno);
                    parmsFav.Add("@hqflag", hqflag);
                    parmsFav.Add("@ch_dishfavno", p.ch_dishfavno);
                    parmsFav.Add("@ch_branchno", p.ch_branchno);
                    parmsFav.Add("@al_flowid", p.al_flowid);
                    parmsFav.Add("@al_dishfavid", p.al_dishfavid);
                    ClientLogger.Info(string.Format(
                        "pr_wct_m_checkout_dishfav_ticket '{0}','{1}','{2}','{3}','{4}','{5}',{6}",
                        p.payno,
                        p.memberno,
                        hqflag,
                        p.ch_dishfavno,
                        p.ch_branchno,
                        p.al_flowid,
                        p.al_dishfavid));
                    // Each entry sends payment, member, discount number, branch, flow id and
                    // discount id within the shared transaction.
                    var dr = Conn.ExecuteReader("pr_wct_m_checkout_dishfav_ticket", parmsFav, transaction, commandType: CommandType.StoredProcedure);
                    var retcode = "";
                    var retmess = "";
                    while (dr.Read())
                    {
                        retcode = dr.GetString(0);
                        retmess = dr.GetString(1);
                    }
                    dr.Close();


                    ClientLogger.Info(string.Format("pr_wct_m_checkout_dishfav_ticket  结果：retcode:{0}:message:{1}", retcode, retmess));

                    if (retcode == "N")
                    {
                        r = false;
                        msg += retmess;
                    }
                });

                if (!r)
                {
                    transaction.Rollback();
                    return new APIResult()
                    {
                        State = false,
                        Msg = msg
                    };
                }

                transaction.Commit();
                return new APIResult()
                {
                    State = true,
                };
            }
            catch (Exception ex)
            {

                transaction.Rollback();

                ClientLogger.Error("pr_wct_m_checkout_dishfav_ticket", ex);

                return new APIResult()
                {
                    State = false,
                    Msg = ex.Message
                };
            }
            finally
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// Settles one ticket against a payment through pr_wct_m_checkout_ticket without a
        /// transaction, so each call stands alone and nothing else can roll it back. The "isscyms3"
        /// product skips it and gets State true with no Data.
        /// </summary>
        public APIResult CheckOutTicket(string payno, string memberno, string ticketno, decimal amt, string ch_branchno)
        {
            if (ClientContext.Current.ProductCode == "isscyms3")
            {
                return new APIResult() { State = true };
            }
            try
            {
                var hqflag = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
                //pr_wct_m_checkout_ticket
                var parmsFav = new DynamicParameters();
                parmsFav.Add("@payno", payno);
                parmsFav.Add("@memberno", memberno);
                parmsFav.Add("@hqflag", hqflag);
                parmsFav.Add("@ticketno", ticketno);
                parmsFav.Add("@amt", amt);
                parmsFav.Add("@ch_branchno", ch_branchno);



                ClientLogger.Info(string.Format("pr_wct_m_checkout_ticket '{0}','{1}','{2}','{3}',{4},'{5}'",
                    payno,
                    memberno,
                    hqflag,
                    ticketno,
                    amt,
                    ch_branchno));
                var dr = Conn.ExecuteReader("pr_wct_m_checkout_ticket", parmsFav, commandType: CommandType.StoredProcedure);
                var retcode = "";
                var retmess = "";
                while (dr.Read())
                {
                    retcode = dr.GetString(0);
                    retmess = dr.GetString(1);
                }
                dr.Close();

                ClientLogger.Info(string.Format("pr_wct_m_checkout_ticket  结果:{0},{1}", retcode, retmess));

                if (retcode == "N")
                {
                    return new APIResult()
                    {
                        State = false,
                        Msg = retmess
                    };
                }
                return new APIResult()
                {
                    State = true,
                };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_m_checkout_ticket", ex);
                return new APIResult()
                {
                    State = false,
                    Msg = ex.Message
                };
            }
            finally
            {
                Conn.Close();
            }
        }

      

        /// <summary>
        /// Settles a bill in one transaction. CheckOut writes the bill-level settlement,
        /// CheckOutDetail adds payment rows for the main tender and any extras, and ChechOutBalance
        /// closes the payment, whose result is returned on success. Each step runs only if the
        /// earlier ones succeeded; on the first failure the transaction is rolled back, the
        /// connection closed, and CheckOutBalanceError records the total and message outside the
        /// transaction before the failure is returned.
        /// </summary>
        public APIResult CheckOutSum(
            string billno,
            string payno,
            string tableno,
            string kind,
            decimal cost,//+ 券 + 赠送 + 整单折扣 + 服务费
            decimal present,
            decimal discount,
            string memberno,
            string out_trade_no,
            string membername,
            string cardno,
            string paymode,
            decimal card_remain,
            decimal card_point,
            int personnum,// @int_people AS INT,
            decimal MJJE,
                string ticketno,
            decimal ticketamt,
            decimal num_payrealamount, bool isRetry,
            string addRessType,
            string sxid,
            string cancelmemdis,//会员使用

            decimal mlje,
            string vch_cardnumber,
            string typeno,
            string typename,
            decimal num_buyprice,
            string vch_tel,
            string wx_sub_openid,
            decimal intducpoint,
            decimal intducamt,
            string plusid,
            MemberInfo secmember)
        {

            // UploadWran runs before any settlement work, whatever the outcome.
            APIUtil.Instance.UploadWran();
            Conn.Close();
            Conn.Open();
            var transaction = Conn.BeginTransaction();

            // pricetotal adds every amount that settles the bill, taking MJJE, present and
            // discount as absolute values. For cost 80, ticketamt 10, MJJE -5, present 3, discount
            // -2, mlje 0 and intducamt 4 it is 80 + 10 + 5 + 3 + 2 + 0 + 4 = 104. This total, not
            // cost alone, goes to CheckOut and to any error record.
            var pricetotal = cost + ticketamt + Math.Abs(MJJE) 
                + Math.Abs(present) + Math.Abs(discount) + mlje + intducamt;//要插入付款明细表的所有可用金额
            // On Isplazav5 stores this is the bill note kept by RequestOfflineDataV2; CheckOut
            // sends it only on those stores.
            var memo = MemoDictUtil.Get(billno);

            #region 结账
            var chkR = CheckOut(
                billno,
                         payno,
                         tableno,
                         kind,
                         pricetotal,
                         present,
                         discount,
                         memberno,
                         transaction,
                         sxid,
                         cancelmemdis,

                         //会员卡消费情况
                         cardno,//对应会员卡
                         vch_cardnumber,
                         membername,
                         typeno,
                         typename,
                         card_point,
                         memo,
                         plusid);
            if (!chkR.State)
            {
                // The rollback and Close come before CheckOutBalanceError, so the error record is
                // written on its own and is kept even though the settlement is undone.
                transaction.Rollback();
                Conn.Close();
                //写线下较账数据
                CheckOutBalanceError(billno, payno, tableno, pricetotal, chkR.Msg,addRessType);
                return chkR;
            }
            #endregion


            #region 入付款明细
            // Isplazav5 stores paying with "WM" write no main payment row. Every other case writes
            // one for cost, using the secondary member's details when secmember and its memberNo
            // pass IsNotNull, and the order's member details otherwise.
            if (ClientContext.Current.Isplazav5 && paymode == "WM")
            {

            }
            else
            {
                if (secmember.IsNotNull() && secmember.memberNo.IsNotNull())
                {
                    // The secondary member's amount and point stand in for the card remainder and
                    // points. num_payrealamount is passed through, but CheckOutDetail sends it
                    // only for paymode "WM" and sends 0 for any other tender.
                    var colouredRs = CheckOutDetail(payno, paymode, cost, decimal.Zero, "", secmember.memberNo, out_trade_no, secmember.vip_name, secmember.memberCard,
                        secmember.amount, secmember.point, decimal.Zero, vch_tel,billno,num_payrealamount, transaction,wx_sub_openid);
                    if (!colouredRs.State)
                    {
                        transaction.Rollback();
                        Conn.Close();
                        CheckOutBalanceError(billno, payno, tableno, pricetotal, colouredRs.Msg, addRessType);
                        return colouredRs;
                    }
                }
                else
                {
                    var colouredRs = CheckOutDetail(payno, paymode, cost, decimal.Zero, "", memberno, out_trade_no, membername, cardno,
                                              card_remain, card_point, decimal.Zero, vch_tel,billno,num_payrealamount, transaction,wx_sub_openid);
                    if (!colouredRs.State)
                    {
                        transaction.Rollback();
                        Conn.Close();
                        CheckOutBalanceError(billno, payno, tableno, pricetotal, colouredRs.Msg, addRessType);
                        return colouredRs;
                    }
                }
            }
            #endregion

            #region 入积分抵现金额(显示) 入积分(不显示)
            // A points row is written only when both the points used and their cash value are
            // positive. It uses tender "Z3" for intducamt and passes intducpoint as the point
            // change, and CheckOutDetail turns "Z3" into "Z4" when hqflag is "Y".
            if(intducpoint>0 && intducamt > 0)
            {
                var vgr = CheckOutDetail(payno, "Z3", intducamt, decimal.Zero, "", memberno, "", membername, cardno, card_remain, card_point, decimal.Zero, vch_tel, billno,0m, transaction,wx_sub_openid,intducpoint);
                if (!vgr.State)
                {
                    transaction.Rollback();
                    Conn.Close();
                    CheckOutBalanceError(billno, payno, tableno, pricetotal, vgr.Msg, addRessType);
                    return vgr;
                }
            }
            #endregion

            #region 入券抵现金额 优惠券找零金额
            // A negative MJJE is recorded as a positive "YY" amount, so MJJE -5 writes 5. A zero
            // or positive MJJE writes no row, although pricetotal already counted its absolute
            // value.
            if (MJJE < decimal.Zero)
            {
                var vouchRs = CheckOutDetail(payno, "YY", Math.Abs(MJJE), decimal.Zero, "", memberno, "", membername, cardno, card_remain, card_point, decimal.Zero, vch_tel, billno, 0m, transaction, wx_sub_openid);
                if (!vouchRs.State)
                {
                    transaction.Rollback();
                    Conn.Close();
                    CheckOutBalanceError(billno, payno, tableno, pricetotal, vouchRs.Msg, addRessType);
                    return vouchRs;
                }
            }
            #endregion

            #region 入中奖 买券金额
            // The "WW" row needs both a ticket number and a positive ticket amount, and it is the
            // only row that sends the ticket number as voucher and a nonzero num_buyprice.
            if (!string.IsNullOrEmpty(ticketno) && ticketamt > decimal.Zero)
            {
                var ticketRs = CheckOutDetail(payno, "WW", ticketamt, decimal.Zero, ticketno, memberno, "", membername, cardno, card_remain, card_point, num_buyprice, vch_tel, billno, 0m, transaction, wx_sub_openid);
                if (!ticketRs.State)
                {
                    transaction.Rollback();
                    Conn.Close();
                    CheckOutBalanceError(billno, payno, tableno, pricetotal, ticketRs.Msg, addRessType);
                    return ticketRs;
                }
            }
            #endregion

            #region 入免料理金额
            // Any nonzero mlje, negative included, writes an "XX" row for that amount.
            if (mlje != decimal.Zero)
            {
                var freeRs = CheckOutDetail(payno, "XX", mlje, decimal.Zero, "", memberno, "", membername, cardno, card_remain, card_point, decimal.Zero, vch_tel, billno, 0m, transaction, wx_sub_openid);
                if (!freeRs.State)
                {
                    transaction.Rollback();
                    Conn.Close();
                    CheckOutBalanceError(billno, payno, tableno, pricetotal, freeRs.Msg, addRessType);
                    return freeRs;
                }
            }
            #endregion

            #region 入实收

            // The balance step runs last in the same transaction, with balance_type "1" when
            // isRetry is true. Its Data, the getfoodno value possibly followed by cost and plus
            // discount, is what CheckOutSum returns on success.
            var balanceR = ChechOutBalance(payno, kind, personnum,addRessType, transaction,isRetry);
            if (!balanceR.State)
            {
                transaction.Rollback();
                Conn.Close();
                CheckOutBalanceError(billno, payno, tableno, pricetotal, balanceR.Msg, addRessType);
                return balanceR;
            }
            #endregion
            transaction.Commit();
            Conn.Close();
            return balanceR;


        }

        /// <summary>
        /// Records a settlement that could not complete through pr_wxsf_bill_abn_write_wct, with
        /// the bill, payment, table, total amount and failure message, outside any transaction.
        /// Isplazav5 stores also send addRessType as type and the booth id. Exceptions are logged
        /// and swallowed, so the original failure still reaches the caller.
        /// </summary>
        public void CheckOutBalanceError(string billno, string payno,string tableno,decimal num_amount,string retmess,string addRessType)
        {
            try
            {
                //较账异常提交处理
                DynamicParameters parms = new DynamicParameters();
                parms.Add("@ch_billno", billno);
                parms.Add("@ch_payno", payno);
                parms.Add("@ch_tableno", tableno);
                parms.Add("@num_amount", num_amount);
                parms.Add("@memo", retmess);
                if (ClientContext.Current.Isplazav5)
                {
                    parms.Add("@type",addRessType);
                    var boothid = ClientContext.GetBoothId();
                    parms.Add("@boothid", boothid);
                }

                Conn.Execute(@"pr_wxsf_bill_abn_write_wct", parms, commandType: CommandType.StoredProcedure);

            }
            catch (Exception ex)
            {
                ClientLogger.Error(@"pr_wxsf_bill_abn_write_wct", ex);
            }
        }
        /// <summary>
        /// Deducts a member's card balance for a payment. It loads the member by number through the
        /// member service, asks f_m_get_price for the discounted real amount, then runs
        /// pr_wct_m_checkout_pay in a transaction and returns that discounted amount as Data. The
        /// "isscyms3" product skips all of it and gets State true with Data 0.
        /// </summary>
        public APIResult CheckOutPay(string payno, decimal amt, string memberJson, string branchno)
        {

            if (ClientContext.Current.ProductCode == "isscyms3")
            {
                return new APIResult() { State = true, Data = 0 };
            }
            //获取金额较账/余额扣除
            MemberInfoMini miniMemebr ;
            decimal newamt;

            //计算优惠后金额
            try
            {
                // Any failure in this block, such as a null member, a service that is not a
                // MemberClientService, or an error in the lookup or the price query, returns one
                // fixed message and is not logged.
                var member = JsonConvert.DeserializeObject<MemberInfo>(memberJson);
                
                MemberClientService memberservice =
                ClientServiceContainer.Instance.GetService<IMemberClientService>() as MemberClientService;
                miniMemebr = memberservice.GetMemberMini("","", member.memberNo,"");

                //计算优惠
                if (ClientContext.Current.Isplazav5)
                {
                    // Isplazav5 stores call f_m_get_price with the member number and amount only;
                    // other stores also pass the card's amount and realamount.
                    newamt = Conn.ExecuteScalar<decimal>(
                    "SELECT dbo.f_m_get_price(@memberno,@amt)", new { memberno = miniMemebr.memberno, amt });
                }
                else
                {
                    newamt = Conn.ExecuteScalar<decimal>(
                   "SELECT dbo.f_m_get_price(@memberno,@amt,@amount,@realamount)", new { memberno = miniMemebr.memberno, amt, amount = miniMemebr.amount, realamount = miniMemebr.realamount });
                }
               

            }
            catch (Exception)
            {
                return new APIResult()
                {
                    State = false,
                    Msg = "会员信息处理失败，无法支付！"
                };
            }


            Conn.Close();
            Conn.Open();
            var transaction = Conn.BeginTransaction();

            try
            {
                // The new balances are encrypted before sending: card amount minus amt and real
                // amount minus newamt. For amount 200, amt 50, realamount 180 and newamt 45, the
                // procedure receives the encrypted forms of 150 and 135.
                string encryptAmount = DESHelper.MemAmountEncrypt(miniMemebr.amount - amt);
                string encryptRealAmount = DESHelper.MemAmountEncrypt(miniMemebr.realamount - newamt);
                var hqflag = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
                // pr_wct_m_checkout_pay
                var parmsPay = new DynamicParameters();
                parmsPay.Add("@payno", payno);
                parmsPay.Add("@memberno", miniMemebr.memberno);
                parmsPay.Add("@amt", amt);//数减券
                parmsPay.Add("@realamt", newamt);//实数减券
                parmsPay.Add("@as_hqflag", hqflag);
                parmsPay.Add("@card_amount", encryptAmount);
                parmsPay.Add("@card_realamount", encryptRealAmount);
                parmsPay.Add("@branchno", branchno);
                parmsPay.Add("@pre_amount", miniMemebr.money);
                var boothid = "";
                if (ClientContext.Current.Isplazav5)
                {
                    
                    boothid = ClientContext.GetBoothId();
                    parmsPay.Add("@boothid", boothid);
                    // The booth id is sent unquoted as a parameter and only then wrapped in single
                    // quotes for the log line, where it fills {11}; {10} there is the money value
                    // sent as pre_amount.
                    boothid = $"'{boothid}'";
                }

                var dr = Conn.ExecuteReader("pr_wct_m_checkout_pay", parmsPay, transaction, commandType: CommandType.StoredProcedure);
                var retcode = "";
                var retmess = "";
                while (dr.Read())
                {
                    retcode = dr.GetString(0);
                    retmess = dr.GetString(1);
                }
                dr.Close();



                ClientLogger.Info(string.Format(
                    "pr_wct_m_checkout_pay '{0}','{1}',{2},{3},'{4}','{5}','{6}','{7}','{10}'{11}  结果：retcode:{8}:message:{9}",
                    payno,
                    miniMemebr.memberno,
                    amt,
                    newamt,
                    hqflag,
                    encryptAmount,
                    encryptRealAmount,
                    branchno,
                    retcode,
                    retmess,
                    miniMemebr.money,
                    ClientContext.Current.Isplazav5? boothid:""));

                // "N" rolls back the deduction; any other code, an empty one included, commits it.
                if (retcode == "N")
                {
                    transaction.Rollback();
                    return new APIResult()
                    {
                        State = false,
                        Msg = retmess
                    };
                }

                transaction.Commit();
                return new APIResult()
                {
                    State = true,
                    Data = newamt//优惠后的应收
                };
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                ClientLogger.Error("pr_wct_m_checkout_pay", ex);
                return new APIResult()
                {
                    State = false,
                    Msg = ex.Message
                };
            }
            finally
            {
                Conn.Close();
            }
        }


        /// <summary>
        /// Closes a payment with pr_wct_checkout_balance inside the caller's transaction and
        /// neither commits nor closes, leaving both to CheckOutSum. It reads the bill, table,
        /// payment and getfoodno values from columns 2 to 5, plus cost and plus discount from
        /// columns 6 and 7 on Isissrestv8 stores.
        /// </summary>
        public APIResult ChechOutBalance(string payno, string kind, int personnum,string type, IDbTransaction transaction,bool isRetry)
        {
            try
            {
                var parms = new DynamicParameters();
                parms.Add("@payno", payno);
                parms.Add("@kind", kind);
                parms.Add("@int_people", personnum);
                parms.Add("@type", type);
                // A retry sends balance_type "1" and a first attempt sends "0".
                parms.Add("@balance_type", isRetry ? "1" : "0");

                ClientLogger.Info(string.Format("pr_wct_checkout_balance '{0}','{1}',{2},'{4}','{3}'", payno, kind, personnum, isRetry ? "1" : "0",type));

                var dr = Conn.ExecuteReader("pr_wct_checkout_balance", parms, transaction, commandType: CommandType.StoredProcedure);
                var retcode = "";
                var retmess = "";

                var billno = "";
                var tableno = "";
                var getfoodno = "";
                string plusdis = "";
                string cost = "";
                while (dr.Read())
                {
                    retcode = dr.GetString(0);
                    retmess = dr.GetString(1);

                    billno = dr.GetString(2);
                    tableno = dr.GetString(3);
                    // payno is overwritten with the value the procedure returns, which affects
                    // only the log line below.
                    payno = dr.GetString(4);
                    getfoodno = dr.GetValue(5).ToStr("");

                    if (ClientContext.Current.Isissrestv8)
                    {
                         cost = dr.GetValue(6).ToStr("");
                         plusdis = dr.GetValue(7).ToStr("");
                    }
                   
                }
                dr.Close();

                string log = String.Format("pr_wct_checkout_balance 返回值 retcode:{0},retmess:{1}:billno:{2},tableno:{3},payno:{4},getfoodno:{5}",
                    retcode,
                    retmess,
                    billno,
                    tableno,
                    payno,
                    getfoodno);
                // Data is the getfoodno value alone, or on Isissrestv8 stores that value, cost and
                // plusdis joined by "|"; for example "A012", "88.00" and "5.00" give
                // A012|88.00|5.00.
                string ret = getfoodno;
                if (ClientContext.Current.Isissrestv8)
                {
                    log += ",cost:"+cost;
                    log += ",plusdis:"+ plusdis;
                    ret += "|" + cost + "|" + plusdis;
                }
                ClientLogger.Info(log);
                if (retcode == "N")
                {
                    return new APIResult()
                    {
                        State = false,
                        Msg = retmess
                    };
                }
                return new APIResult()
                {
                    State = true,
                    Data = ret
                };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_checkout_balance", ex);
                return new APIResult()
                {
                    State = false,
                    Msg = ex.Message
                };
            }

        }


        /// <summary>
        /// Writes the bill-level settlement through pr_wct_checkout inside the caller's
        /// transaction, with the total, present and discount amounts, hqflag, the member and card
        /// fields, the openid and the cancel flag. It neither commits nor closes; an "N" answer or
        /// an exception comes back as a failed result for CheckOutSum to roll back.
        /// </summary>
        public APIResult CheckOut(
         string billno,
         string payno,
         string tableno,
         string kind,
         decimal cost,//+ 券 + + 赠送 + 整单折扣
         decimal present,
         decimal discount,
         string memberno,
         IDbTransaction transaction,
         string sxid,
         string cancelmemdis,//会员活动撤销
         string vch_cardno_m,
         string vch_cardnumber_m,
         string vch_member_m,
         string ch_cardtypeno_m,
         string vch_cardtype_m,
         decimal num_card_point_m,
         string memo,
        string plusid)
        {
            try
            {
                var hqflag = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
                //pr_wct_checkout
                var parmsChek = new DynamicParameters();
                parmsChek.Add("billno", billno);
                parmsChek.Add("payno", payno);
                parmsChek.Add("tableno", tableno);
                parmsChek.Add("kind", kind);
                parmsChek.Add("cost", cost);
                parmsChek.Add("present", present);
                parmsChek.Add("discount", discount);
                parmsChek.Add("hqflag", hqflag);
                parmsChek.Add("memberno", memberno);
                parmsChek.Add("vch_openid", sxid);
                parmsChek.Add("cancelmemdis", cancelmemdis);
                parmsChek.Add("vch_cardno_m", vch_cardno_m);
                parmsChek.Add("vch_cardnumber_m", vch_cardnumber_m);
                parmsChek.Add("vch_member_m", vch_member_m);
                parmsChek.Add("ch_cardtypeno_m", ch_cardtypeno_m);
                parmsChek.Add("vch_cardtype_m", vch_cardtype_m);
                parmsChek.Add("num_card_point_m", num_card_point_m);
                // Isplazav5 stores add the booth id and the bill note, and Isissrestv8 stores add
                // plus_id, so a store with both flags sends all three.
                if (ClientContext.Current.Isplazav5)
                {
                    var shoppingmallid = ClientContext.GetBoothId();
                    parmsChek.Add("boothid", shoppingmallid);
                    parmsChek.Add("vch_memo", memo);
                }
                if (ClientContext.Current.Isissrestv8)
                {
                    parmsChek.Add("plus_id", plusid);
                }

                // Rows are read to the end; the last row's code and message decide the result.
                var dr = Conn.ExecuteReader("pr_wct_checkout", parmsChek, transaction, commandType: CommandType.StoredProcedure);
                var retcode = "";
                var retmess = "";
                while (dr.Read())
                {
                    retcode = dr.GetString(0);
                    retmess = dr.GetString(1);
                }
                dr.Close();

                var sqllog = string.Format("pr_wct_checkout '{0}','{1}','{2}','{3}',{4},{5},{6},{7},'{8}','{9}','{10}','{11}','{12}','{13}','{14}','{15}','{16}'",
                    billno,
                    payno,
                    tableno,
                    kind,
                    cost,
                    present,
                    discount,
                    hqflag,
                    memberno,
                    sxid,
                    cancelmemdis,
                    vch_cardno_m,
                    vch_cardnumber_m,
                    vch_member_m,
                    ch_cardtypeno_m,
                    vch_cardtype_m,
                    num_card_point_m);
                if (ClientContext.Current.Isplazav5)
                {
                    var shoppingmallid = ClientContext.GetBoothId();
                    sqllog += ",'" + shoppingmallid + "'";
                    sqllog += ",'" + memo + "'";
                }
                if (ClientContext.Current.Isissrestv8)
                {
                    sqllog += ",'" + plusid + "'";
                }
                sqllog +=string.Format( " 结果：retcode:{0}:message:{1}", retcode, retmess);

                ClientLogger.Info(sqllog);

                if (retcode == "N")
                {
                    return new APIResult()
                    {
                        State = false,
                        Msg = retmess
                    };
                }

 
                return new APIResult()
                {
                    State = true,
                };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_checkout", ex);
                return new APIResult()
                {
                    State = false,
                    Msg = ex.Message
                };
            }


        }

        /// <summary>
        /// Writes one payment row through pr_wct_checkout_detail after mapping the caller's tender
        /// code to a pay-mode number. The transaction defaults to null, so a call without one runs
        /// on its own; CheckOutSum passes its transaction on every call. The real amount is sent
        /// only for "WM", and intducpoint goes out as num_point_change.
        /// </summary>
        public APIResult CheckOutDetail(string payno, string paymode, decimal payamount, decimal change, string voucherno,
            string memberno, string ch_trade_no, string membername, string cardno, decimal card_remain,
            decimal card_point, decimal num_buyprice, string vch_tel,string billno,
            decimal num_payrealamount = 0,IDbTransaction transaction= null,
            string wx_sub_openid = "",decimal intducpoint=0)
        {
            try
            {
                 decimal num_payrealamount_ = 0;
                var hqflag = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
                //pr_wct_checkout_detail
                string ch_paymodeno = "";
                
                //构造参数
                if (paymode == "WM")
                {

                    if (hqflag == "Y")
                        ch_paymodeno = "Z2";
                    else
                        ch_paymodeno = "02";
                    num_payrealamount_ = num_payrealamount;

                }

                if (paymode == "WX")
                    ch_paymodeno = "ZW";
                if (paymode == "ALI")
                    ch_paymodeno = "ZA";
                if (paymode == "YY")
                    ch_paymodeno = "YY";
                if (paymode == "WW")
                    ch_paymodeno = "WW";
                if (paymode == "WP")
                    ch_paymodeno = "WP";
                if (paymode == "XX")
                    ch_paymodeno = "XX";
                if (paymode == "Z3")
                {
                    //余次，对应次卡
                    ch_paymodeno = "Z3";
                    if (hqflag == "Y")
                    {//内部员工卡交易
                        ch_paymodeno = "Z4";

                    }
                }
 

                var parmsPayDetail = new DynamicParameters();
                parmsPayDetail.Add("@payno", payno);
                parmsPayDetail.Add("@paymodeno", ch_paymodeno);
                parmsPayDetail.Add("@payamount", payamount);
                parmsPayDetail.Add("@change", change);
                parmsPayDetail.Add("@voucherno", voucherno);
                parmsPayDetail.Add("@cardno", cardno);
                parmsPayDetail.Add("@card_remain", card_remain);
                parmsPayDetail.Add("@card_point", card_point);
                parmsPayDetail.Add("@hqflag", hqflag);
                // kind is fixed at 0 for every payment row.
                parmsPayDetail.Add("@kind", 0);
                parmsPayDetail.Add("@num_payrealamount", num_payrealamount_);

                parmsPayDetail.Add("@memberno", memberno);
                parmsPayDetail.Add("@membername", membername);
                parmsPayDetail.Add("@ch_trade_no", ch_trade_no); 
                parmsPayDetail.Add("@num_buyprice", num_buyprice);

                parmsPayDetail.Add("@vch_tel", vch_tel);
                parmsPayDetail.Add("@billno", billno); 
                // The branch sent is ClientContext's RealBranchNo, not a caller argument.
                parmsPayDetail.Add("@branchno", ClientContext.Current.RealBranchNo);
                parmsPayDetail.Add("@wx_sub_openid", wx_sub_openid);
                parmsPayDetail.Add("@num_point_change", intducpoint);
                

                var dr = Conn.ExecuteReader("pr_wct_checkout_detail", parmsPayDetail, transaction, commandType: CommandType.StoredProcedure);
                var retcode = "";
                var retmess = "";
                while (dr.Read())
                {
                    retcode = dr.GetString(0);
                    retmess = dr.GetString(1);
                }
                dr.Close();

                ClientLogger.Info(string.Format("pr_wct_checkout_detail '{0}','{1}',{2},{3},'{4}','{5}',{6},{7},'{8}','{9}',{12},'{13}','{14}','{15}','{16}','{17}','{18}','{19}','{20}','{21}' 结果：retcode:{10}:message:{11}",
                    payno,
                    ch_paymodeno,
                    payamount,
                    change,
                    voucherno,
                    cardno,
                    card_remain,
                    card_point,
                    hqflag,
                    0,
                    retcode,
                    retmess,
                    num_payrealamount_,
                    memberno,
                    membername,
                    ch_trade_no,
                    num_buyprice,
                    vch_tel,
                    billno,
                    ClientContext.Current.RealBranchNo,
                    wx_sub_openid,
                    intducpoint
                    ));

                if (retcode == "N")
                {
                    return new APIResult()
                    {
                        State = false,
                        Msg = retmess
                    };
                }




                return new APIResult()
                {
                    State = true
                };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_check", ex);
                return new APIResult()
                {
                    State = false,
                    Msg = ex.Message
                };
            }
        }


        /// <summary>
        /// Returns the value of the scalar function f_ub_giftamount for the bill, table and
        /// payment, with a fixed fourth argument of "1". The formatted sql string is only logged;
        /// the query that runs binds the three values as parameters.
        /// </summary>
        public APIResult GetGiftAmount(string billno, string tableno, string payno)
        {
            try
            {
                var sql = string.Format("SELECT dbo.f_ub_giftamount('{0}','{1}','{2}','1')", billno, tableno, payno);
                var amt = Conn.ExecuteScalar<decimal>("SELECT dbo.f_ub_giftamount(@billno,@tableno,@payno,'1')", new { billno, tableno, payno });

                ClientLogger.Info(sql + " 计算结果：" + amt);
                return new APIResult()
                {
                    State = true,
                    Data = amt
                };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("f_ub_giftamount", ex);
                return new APIResult()
                {
                    State = false,
                    Msg = ex.Message
                };
            }


        }



        //实收取得台帐类型：0 即时对价（提/发券） \ 1 生日（发券）\ 2 消费（提券） \ 3 积分兑换（提/发券）
        public APIResult SaleSendTicket(string memberno,
            string billno,
            string tableno,
            string payno,
            string branchNo, decimal idec_gift)
        {
            // Runs pr_wct_m_sale_send_ticket for a member's paid bill in its own transaction, with
            // query_type "0", hqflag, the branch and the gift amount idec_gift, and commits unless
            // the procedure answers "N".
            Conn.Close();
            Conn.Open();
            var transaction = Conn.BeginTransaction();

            try
            {
                var hqflag = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
                var parmsTicket = new DynamicParameters();
                parmsTicket.Add("@memberno", memberno);
                parmsTicket.Add("@as_hqflag", hqflag);
                parmsTicket.Add("@billno", billno);
                parmsTicket.Add("@tableno", tableno);
                parmsTicket.Add("@payno", payno);
                parmsTicket.Add("@branchno", branchNo);
                parmsTicket.Add("@query_type", "0");
                // out_mess is declared as an output parameter, with the table number as its
                // starting value.
                parmsTicket.Add("@out_mess", tableno, DbType.String, ParameterDirection.Output);
                parmsTicket.Add("@idec_gift", idec_gift);

                var outmess = parmsTicket.Get<string>("out_mess");
                ClientLogger.Info(string.Format("pr_wct_m_sale_send_ticket '{0}',{1},'{2}','{3}','{4}','{5}','0','{6}',{7} ",
                    memberno,
                    hqflag,
                    billno,
                    tableno,
                    payno,
                    branchNo,
                    "", idec_gift));
                // The procedure runs inside this method's transaction, so an "N" answer undoes
                // whatever it wrote.
                var dr = Conn.ExecuteReader("pr_wct_m_sale_send_ticket"
                    , parmsTicket
                     , transaction, commandType: CommandType.StoredProcedure);
                var retcode = "";
                var retmess = "";
                while (dr.Read())
                {
                    retcode = dr.GetString(0);
                    retmess = dr.GetString(1);
                }
                dr.Close();

                ClientLogger.Info("结果 retcode:" + retcode + "retmess:" + retmess);
                if (retcode == "N")
                {
                    transaction.Rollback();
                    return new APIResult()
                    {
                        State = false,
                        Msg = retmess
                    };
                }

                transaction.Commit();
                return new APIResult()
                {
                    State = true,

                };
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                ClientLogger.Error("pr_wct_m_sale_send_ticket", ex);
                return new APIResult()
                {
                    State = false,
                    Msg = ex.Message
                };
            }
            finally
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// Asks pr_wct_m_first_sale_send_ticket_check about a member and bill without a transaction
        /// and returns the procedure's code as Data. State is true whenever no exception occurs,
        /// even for "N", so the caller has to read Data to learn the answer; an empty result gives
        /// Data "".
        /// </summary>
        public APIResult SaleFirstSendTicketCheck(string memberno, string billno)
        {

            try
            {
                var hqflag = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
                var parmsTicketc = new DynamicParameters();
                parmsTicketc.Add("@memberno", memberno);
                parmsTicketc.Add("@as_hqflag", hqflag);
                parmsTicketc.Add("@billno", billno);


                ClientLogger.Info(string.Format("pr_wct_m_first_sale_send_ticket_check '{0}',{1},'{2}' ",
                    memberno,
                    hqflag,
                    billno));
                var dr = Conn.ExecuteReader("pr_wct_m_first_sale_send_ticket_check"
                    , parmsTicketc, commandType: CommandType.StoredProcedure);
                var retcode = "";
                var retmess = "";
                while (dr.Read())
                {
                    retcode = dr.GetString(0);
                    retmess = dr.GetString(1);
                }
                dr.Close();

                ClientLogger.Info("结果 retcode:" + retcode + "retmess:" + retmess);

                return new APIResult()
                {
                    State = true,
                    Data = retcode
                };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_m_first_sale_send_ticket_check", ex);
                return new APIResult()
                {
                    State = false,
                    Msg = ex.Message
                };
            }
        }
        //实收取得台帐类型：0 即时对价（提/发券） \ 1 生日（发券）\ 2 消费（提券） \ 3 积分兑换（提/发券）
        public APIResult SaleFirstSendTicket(string memberno,
            string billno,
            string tableno,
            string payno,
            string branchNo)
        {

            // Same flow as SaleSendTicket, using pr_wct_m_first_sale_send_ticket and no gift
            // amount: one transaction, query_type "0", commit unless the answer is "N".
            Conn.Close();
            Conn.Open();
            var transaction = Conn.BeginTransaction();

            try
            {
                var hqflag = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
                var parmsTicket = new DynamicParameters();
                parmsTicket.Add("@memberno", memberno);
                parmsTicket.Add("@as_hqflag", hqflag);
                parmsTicket.Add("@billno", billno);
                parmsTicket.Add("@tableno", tableno);
                parmsTicket.Add("@payno", payno);
                parmsTicket.Add("@branchno", branchNo);
                parmsTicket.Add("@query_type", "0");
                parmsTicket.Add("@out_mess", tableno, DbType.String, ParameterDirection.Output);

                var outmess = parmsTicket.Get<string>("out_mess");
                ClientLogger.Info(string.Format("pr_wct_m_first_sale_send_ticket '{0}','{1}','{2}','{3}','{4}','{5}','0','{6}' ",
                    memberno,
                    hqflag,
                    billno,
                    tableno,
                    payno,
                    branchNo,
                    ""));
                var dr = Conn.ExecuteReader("pr_wct_m_first_sale_send_ticket"
                    , parmsTicket
                     , transaction, commandType: CommandType.StoredProcedure);
                var retcode = "";
                var retmess = "";
                while (dr.Read())
                {
                    retcode = dr.GetString(0);
                    retmess = dr.GetString(1);
                }
                dr.Close();

                ClientLogger.Info("结果 retcode:" + retcode + "retmess:" + retmess);
                if (retcode == "N")
                {
                    transaction.Rollback();
                    return new APIResult()
                    {
                        State = false,
                        Msg = retmess
                    };
                }

                transaction.Commit();
                return new APIResult()
                {
                    State = true,

                };
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                ClientLogger.Error("pr_wct_m_first_sale_send_ticket", ex);
                return new APIResult()
                {
                    State = false,
                    Msg = ex.Message
                };
            }
            finally
            {
                Conn.Close();
            }
        }
        /// <summary>
        /// 结账
        /// </summary>
        /// <param name="billno"></param>
        /// <param name="tableno"></param>
        /// <param name="kind"></param>
        /// <returns></returns>
        public APIResult CheckPay(string billno, string tableno, string kind)
        {
            // Runs pr_wct_check for a bill, table and kind without a transaction and maps its
            // answer to State, with "N" giving false and the procedure's message; the connection
            // is closed afterwards in every case.
            try
            {

                var parms = new DynamicParameters();
                parms.Add("billno", billno);
                parms.Add("tableno", tableno);
                parms.Add("kind", kind);
                var dr = Conn.ExecuteReader("pr_wct_check", parms, commandType: CommandType.StoredProcedure);
                string retmess = "";
                string retcode = "";
                while (dr.Read())
                {
                    retcode = dr.GetString(0);
                    retmess = dr.GetString(1);

                }
                dr.Close();

                ClientLogger.Info(String.Format("pr_wct_check '{0}','{1}','{2}' 结果：retcode:{3}:message:{4}",
                    billno, tableno, kind, retcode, retmess));
                if (retcode == "N")
                    return new APIResult()
                    {
                        State = false,
                        Msg = retmess
                    };

                return new APIResult()
                {
                    State = true
                };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_check", ex);

                return new APIResult()
                {
                    State = false,
                    Msg = ex.Message
                };
            }
            finally
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// Checks a list of dish-discount tickets through pr_wct_m_checkout_dishfav_ticket_check
        /// with the same all-or-nothing rule as OrderDishDishFav. Every entry is tried, "N"
        /// messages are joined with no separator, and any failure rolls back the batch. Each entry
        /// sends the member, discount number, dish number and spec, discount id and branch.
        /// </summary>
        public APIResult DishFavTicketsCheck(List<DishFavTicketCheck> dishFavTicketChecks)
        {

            bool r = true;
            var msg = "";
            Conn.Close();
            Conn.Open();
            var transaction = Conn.BeginTransaction();

            var hqflag = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
            try
            {

                dishFavTicketChecks.ForEach(p =>
                {
                    var parmsFav = new DynamicParameters();
                    parmsFav.Add("@memberno", p.memberno);
                    parmsFav.Add("@hqflag", hqflag);
                    parmsFav.Add("@ch_dishfavno", p.ch_dishfavno);
                    parmsFav.Add("@dishno", p.dishno);
                    parmsFav.Add("@vch_spec", p.vch_spec);
                    parmsFav.Add("@al_dishfavid", p.al_dishfavid);
                    parmsFav.Add("@vch_branchno", p.vch_branchno);
                    ClientLogger.Info(string.Format(
                        "pr_wct_m_checkout_dishfav_ticket_check '{0}','{1}','{2}','{3}','{4}',{5}",
                        p.memberno,
                        hqflag,
                        p.ch_dishfavno,
                        p.dishno,
                        p.vch_spec,
                        p.al_dishfavid));
                    // Each check shares the batch transaction, so anything a passing check writes
                    // is undone when a later entry fails.
                    var dr = Conn.ExecuteReader("pr_wct_m_checkout_dishfav_ticket_check", parmsFav, transaction
                        , commandType: CommandType.StoredProcedure);
                    var retcode = "";
                    var retmess = "";
                    while (dr.Read())
                    {
                        retcode = dr.GetString(0);
                        retmess = dr.GetString(1);
                    }
                    dr.Close();


                    ClientLogger.Info(string.Format(@"pr_wct_m_checkout_dishfav_ticket_check 结果：retcode:{0}:message:{1}", retcode, retmess));

                    if (retcode == "N")
                    {
                        r = false;
                        msg += retmess;
                    }
                });

                if (!r)
                {
                    transaction.Rollback();
                    return new APIResult()
                    {
                        State = false,
                        Msg = msg
                    };
                }

                transaction.Commit();
                return new APIResult()
                {
                    State = true,
                };
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                ClientLogger.Error("pr_wct_m_checkout_dishfav_ticket_check", ex);
                return new APIResult()
                {
                    State = false,
                    Msg = ex.Message
                };
            }
            finally
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// Returns as Data the first column of the first row from pr_wct_m_sale_ticket_getdepositno
        /// for a member and branch, with query_type "0". The "isscyms3" product returns State true
        /// with no Data instead.
        /// </summary>
        public APIResult SaleTicketGetDepositNo(string memberno, string branchNo)
        {
            if (ClientContext.Current.ProductCode == "isscyms3")
            {
                return new APIResult() { State = true };
            }
            //获取券配套
            try
            {
                var hqflag = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
                var depositno = "";
                var parms = new DynamicParameters();
                parms.Add("@memberno", memberno);
                parms.Add("@as_hqflag", hqflag);
                parms.Add("@branchno", branchNo);
                parms.Add("@query_type", "0");
                // depositno is declared as an output parameter and seeded with an empty string;
                // Data comes from the scalar result below, not from this parameter.
                parms.Add("@depositno", depositno, DbType.String, ParameterDirection.Output);
                depositno = parms.Get<string>("depositno");


                ClientLogger.Info(string.Format("pr_wct_m_sale_ticket_getdepositno '{0}','{1}','{2}','0','' ",
                    memberno,
                    hqflag,
                    branchNo));
                var getdepositno = Conn.ExecuteScalar<string>("pr_wct_m_sale_ticket_getdepositno", parms, commandType: CommandType.StoredProcedure);


                ClientLogger.Info("结果 retcode:" + getdepositno);


                return new APIResult()
                {
                    State = true,
                    Data = getdepositno

                };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_m_sale_ticket_getdepositno", ex);
                return new APIResult()
                {
                    State = false,
                    Msg = ex.Message
                };
            }

        }

        /// <summary>
        /// Returns the value of f_get_saleticket_usetype for a deposit number. As in GetGiftAmount,
        /// the formatted string is only logged and the query binds the value as a parameter. The
        /// "isscyms3" product returns State true with no Data.
        /// </summary>
        public APIResult GetSaleTicketUseType(string ch_depositno)
        {
            if (ClientContext.Current.ProductCode == "isscyms3")
            {
                return new APIResult() { State = true };
            }
            try
            {
                string sql = String.Format("SELECT [dbo].f_get_saleticket_usetype('{0}')", ch_depositno);
                ClientLogger.Info(sql);
                var usetype = Conn.ExecuteScalar<string>("SELECT [dbo].f_get_saleticket_usetype(@ch_depositno)", new { ch_depositno });


                return new APIResult()
                {
                    State = true,
                    Data = usetype
                };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("f_get_saleticket_usetype", ex);
                return new APIResult()
                {
                    State = false,
                    Msg = ex.Message
                };
            }

        }

        /// <summary>
        /// Reads the rows of pr_wct_m_sale_ticket_dishtype_amt for a member, branch, deposit,
        /// table, payment, bill and use type, maps each row to TicketDishTypeAmt, and returns them
        /// as Data without a transaction. The model passed in supplies only these filter values.
        /// </summary>
        public APIResult SaleTicketDishTypeAmt(TicketDishTypeAmt model)
        {
            try
            {
                var hqflag = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
                var parms = new DynamicParameters();
                parms.Add("@memberno", model.memberno);
                parms.Add("@as_hqflag", hqflag);
                parms.Add("@branchno", model.branchno);
                parms.Add("@depositno", model.depositno);
                parms.Add("@as_tableno", model.tableno);
                parms.Add("@payno", model.payno);
                parms.Add("@as_billno", model.billno);
                parms.Add("@ticket_usetype", model.ticket_usetype);


                ClientLogger.Info(string.Format("pr_wct_m_sale_ticket_dishtype_amt '{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}' ",
                    model.memberno,
                    hqflag,
                    model.branchno,
                    model.depositno,
                    model.tableno,
                    model.payno,
                    model.billno,
                    model.ticket_usetype));

                var items = Conn.Query<TicketDishTypeAmt>("pr_wct_m_sale_ticket_dishtype_amt", parms,
                                    commandType: CommandType.StoredProcedure);

                return new APIResult()
                {
                    State = true,
                    Data = items
                };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_m_sale_ticket_dishtype_amt", ex);
                return new APIResult()
                {
                    State = false,
                    Msg = ex.Message
                };
            }
        }

        /// <summary>
        /// Writes a ticket task in one transaction: one pr_wct_ticket_sale_ticket_task_detail call
        /// per model with its dish type and amount, then one pr_wct_ticket_sale_ticket_task call.
        /// An empty list makes model0 null, so the second step throws and the transaction is rolled
        /// back; any exception rolls back every detail row.
        /// </summary>
        public APIResult SaleTicketTask(List<TicketDishTypeAmt> models)
        {
            Conn.Close();
            Conn.Open();
            var transaction = Conn.BeginTransaction();

            try
            {
                var hqflag = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
                models.ForEach(model =>
                {
                    var parms = new DynamicParameters();
                    parms.Add("@ch_depositno", model.depositno);
                    parms.Add("@as_hqflag", hqflag);
                    parms.Add("@branchno", model.branchno);
                    parms.Add("@payno", model.payno);
                    parms.Add("@oper_type", "0");
                    parms.Add("@ch_typeno", model.dishtypeno);
                    parms.Add("@num_amount", model.num_amout);
                    parms.Add("@ticket_usetype", model.ticket_usetype);


                    ClientLogger.Info(string.Format("pr_wct_ticket_sale_ticket_task_detail '{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}' ",
                                                        model.depositno,
                                                        hqflag,
                                                        model.branchno,
                                                        model.payno,
                                                        "0",
                                                        model.dishtypeno,
                                                        model.num_amout,
                                                        model.ticket_usetype));

                    // No result set is read, so only an exception from the procedure counts as
                    // failure for a detail row.
                    Conn.Execute("pr_wct_ticket_sale_ticket_task_detail", parms, transaction, commandType: CommandType.StoredProcedure);
                });

                // Only model0's deposit, member, branch, bill and payment values reach the header
                // call; those of later models are not sent there.
                var model0 = models.FirstOrDefault();

                var parms0 = new DynamicParameters();
                parms0.Add("@ch_depositno", model0.depositno);
                parms0.Add("@memberno", model0.memberno);
                parms0.Add("@as_hqflag", hqflag);
                parms0.Add("@branchno", model0.branchno);
                parms0.Add("@billno", model0.billno);
                parms0.Add("@payno", model0.payno);
                parms0.Add("@oper_type", "0");

                ClientLogger.Info(string.Format("pr_wct_ticket_sale_ticket_task '{0}','{1}','{2}','{3}','{4}','{5}','{6}' ",
                    model0.depositno,
                    model0.memberno,
                    hqflag,
                    model0.branchno,
                    model0.billno,
                    model0.payno,
                    "0"));
                Conn.Execute("pr_wct_ticket_sale_ticket_task", parms0, transaction, commandType: CommandType.StoredProcedure);

                transaction.Commit();
                return new APIResult()
                {
                    State = true
                };
            }
            catch (Exception ex)
            {

                transaction.Rollback();
                ClientLogger.Error("pr_wct_ticket_sale_ticket_task_detail,pr_wct_ticket_sale_ticket_task", ex);
                return new APIResult()
                {
                    State = false,
                    Msg = ex.Message
                };
            }
            finally
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// Runs pr_wct_m_sale_send_ticket_prod with query_type "0" and an empty out_mess, without a
        /// transaction. An "N" answer returns before the result is logged, so only results other
        /// than "N" appear in the log.
        /// </summary>
        public APIResult SaleSendTicketProd()
        {
            try
            {
                var parms = new DynamicParameters();
                parms.Add("@query_type", "0");
                parms.Add("@out_mess", "");
                ClientLogger.Info(string.Format("pr_wct_m_sale_send_ticket_prod '0',''"));
                var dr = Conn.ExecuteReader("pr_wct_m_sale_send_ticket_prod"
                    , parms, commandType: CommandType.StoredProcedure);
                var retcode = "";
                var retmess = "";
                while (dr.Read())
                {
                    retcode = dr.GetString(0);
                    retmess = dr.GetString(1);
                }
                dr.Close();


                if (retcode == "N")
                {
                    return new APIResult()
                    {
                        State = false,
                        Msg = retmess
                    };
                }
                ClientLogger.Info("结果 retcode:" + retcode + "retmess:" + retmess);
                return new APIResult()
                {
                    State = true,

                };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_m_sale_send_ticket_prod", ex);
                return new APIResult()
                {
                    State = false,
                    Msg = ex.Message
                };
            }
        }
    }
}
