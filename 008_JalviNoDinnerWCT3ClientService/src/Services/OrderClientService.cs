/*
 * Runs the ordering, discount, coupon and settlement work of the client against the database
 * through Dapper. Most methods call a stored procedure or scalar function on the inherited
 * connection Conn and wrap the outcome in an APIResult. The procedures that report a status return
 * rows whose first column is a code and second a message; the last row read decides, and a code of
 * "N" becomes State = false with that message. An order goes through DoWarnCheck, then a
 * transaction that clears old memos and inserts dishes and memos, then OrderDishDis and
 * ReturnOrder, while CheckOutSum writes the header, payment rows and balance in one transaction
 * and records failures through CheckOutBalanceError. Behaviour switches on ClientContext.Current
 * flags, and the headquarters flag passed to procedures is "N" only when HelperMode is "3".
 */
using Dapper;
using JalviNo.Dinner.SocketMiddleware;
using JalviNo.Dinner.SocketMiddleware.Common;
using JalviNo.Dinner.SocketMiddleware.Interface;
using JalviNo.Dinner.SocketMiddleware.Model;
using JalviNo.Dinner.WCT3.ClientMiddleWare;
using JalviNo.Dinner.WCT3.ClientMiddleWare.Model;
using JalviNo.Dinner.WCT3.ClientService.Common;
using JalviNo.Dinner.WCT3.ClientService.ServiceContainer;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Text;
namespace JalviNo.Dinner.WCT3.ClientService.Services
{
    /// <summary>
    /// Declares no fields of its own, so all state lives in the database and in the Conn connection
    /// inherited from BaseService. Every method runs on that one connection object. A method that
    /// closes Conn in its finally block therefore also closes it for whatever comes next. The
    /// methods that start a transaction close and reopen Conn first, so BeginTransaction always
    /// starts on a freshly opened connection. Calls made on a closed Conn still work, because
    /// Dapper opens a closed connection for the command and closes it again afterwards.
    /// </summary>
    public class OrderClientService : BaseService, IOrderClientService
    {
        /// <summary>
        /// 取配置
        /// </summary>
        /// <returns></returns>
        public APIResult GetConfig()
        {
            // Any failure in the queries below is logged and returned as State = false with the
            // exception message. This includes pr_wct_getconfig returning no row: FirstOrDefault
            // then yields null, and the first property assignment on configModel throws a
            // NullReferenceException. That exception lands in this catch rather than reaching the
            // caller.
            try
            {
                // In Isplazav5 mode each read is scoped to the booth id from
                // ClientContext.GetBoothId. The id is passed to pr_wct_getconfig and also as the
                // second argument of every f_wx_get_parameter_soh lookup. The else branch reads
                // the same values with one-argument lookups and a parameterless procedure call.
                // Both branches fill UnneceType, sub_mch_id and WMUnneceType onto the model before
                // returning it.
                if (ClientContext.Current.Isplazav5)
                {
                    string boothid = ClientContext.GetBoothId();
                    ClientConfigModel configModel = Conn.Query<ClientConfigModel>("exec pr_wct_getconfig @boothid", new { boothid }).FirstOrDefault();

                    //无需审核单据
                    string sql = "SELECT dbo.f_wx_get_parameter_soh('wct_unnece_type',@boothid)";
                    string UnneceType = Conn.ExecuteScalar<string>(sql, new { boothid });

                    // The same sql variable is reused for the second parameter lookup. Each
                    // f_wx_get_parameter_soh call returns one scalar string. Dapper maps a NULL
                    // result to null, so a missing parameter leaves the model property null rather
                    // than failing the whole call.
                    sql = "SELECT dbo.f_wx_get_parameter_soh('wct3_sub_mch_id',@boothid)";
                    configModel.sub_mch_id = Conn.ExecuteScalar<string>(sql, new { boothid });

                    configModel.UnneceType = UnneceType;

                    //外卖无需审核单据
                    string wmsql = "SELECT dbo.f_wx_get_parameter_soh('wct_wm_unnece_type',@boothid)";
                    string WMUnneceType = Conn.ExecuteScalar<string>(wmsql, new { boothid });
                    configModel.WMUnneceType = WMUnneceType;

                    return new APIResult() { State = true, Data = configModel };

                }
                else
                {
                    // Without a booth id the procedure takes no arguments. Its first row becomes
                    // the model, or null when there is none, and a null model makes the next
                    // assignment throw into the catch below.
                    ClientConfigModel configModel = Conn.Query<ClientConfigModel>("exec pr_wct_getconfig").FirstOrDefault();

                    //无需审核单据
                    string sql = "SELECT dbo.f_wx_get_parameter_soh('wct_unnece_type')";
                    string UnneceType = Conn.ExecuteScalar<string>(sql);

                    sql = "SELECT dbo.f_wx_get_parameter_soh('wct3_sub_mch_id')";
                    configModel.sub_mch_id = Conn.ExecuteScalar<string>(sql);



                    configModel.UnneceType = UnneceType;

                    //外卖无需审核单据
                    string wmsql = "SELECT dbo.f_wx_get_parameter_soh('wct_wm_unnece_type')";
                    string WMUnneceType = Conn.ExecuteScalar<string>(wmsql);
                    configModel.WMUnneceType = WMUnneceType;

                    return new APIResult() { State = true, Data = configModel };
                }

            }
            catch (Exception ex)
            {
                ClientLogger.Error("GetConfig", ex);
                return new APIResult() { State = false, Msg = ex.Message };
            }
        }

        /// <summary>
        /// 获取门店总部模式配置
        /// </summary>
        /// <returns></returns>
        public APIResult GetHQConfig()
        {
            // Unlike most methods here this one has no try/catch. A database error propagates to
            // the caller instead of becoming State = false, and the method also leaves Conn
            // exactly as the Dapper calls left it.
            var model = new ClientHQConfigModel();
            // hqorbr is "N" only when HelperMode is exactly "3". Any other value, including null,
            // gives "Y", and "Y" selects the parameter names ending in _hq in both branches below.
            // For example, HelperMode "3" reads 'sisspay_wct3_id', while HelperMode "1" reads
            // 'sisspay_wct3_id_hq'.
            string hqorbr = ClientContext.Current.HelperMode == "3" ? "N" : "Y";


            // In Isplazav5 mode every parameter lookup passes an empty string as its second
            // argument and binds no parameters. The else branch may instead splice a bound branch
            // number into the hq lookups.
            if (ClientContext.Current.Isplazav5)
            {
                string sql = "SELECT dbo.f_wx_get_parameter_soh('sisspay_wct3_id','')";
                string mchidsql = "SELECT dbo.f_wx_get_parameter_soh('wct3_sub_mch_id','')";
                if (hqorbr == "Y")
                {
                    sql = "SELECT dbo.f_wx_get_parameter_soh('sisspay_wct3_id_hq','')";
                    mchidsql = "SELECT dbo.f_wx_get_parameter_soh('wct3_sub_mch_id_hq','')";
                }
                string ch_sisspaymerchantcode = Conn.ExecuteScalar<string>(sql);
                string mchid = Conn.ExecuteScalar<string>(mchidsql);

                // This is a fallback for the merchant code only. When the wct3-specific merchant
                // code comes back null or empty, the generic sisspay_id parameter is read instead,
                // or sisspay_id_hq in hq mode. mchid gets no fallback and keeps whatever its first
                // lookup returned, which may be null.
                if (string.IsNullOrEmpty(ch_sisspaymerchantcode))
                {
                    sql = "SELECT dbo.f_wx_get_parameter_soh('sisspay_id','')";
                    if (hqorbr == "Y")
                    {
                        sql = "SELECT dbo.f_wx_get_parameter_soh('sisspay_id_hq','')";
                    }
                    ch_sisspaymerchantcode = Conn.ExecuteScalar<string>(sql);
                }
                model.EvmetorPayMerchantCode = ch_sisspaymerchantcode;

                model.sub_mch_id = mchid;
            }
            else
            {
             
                // The SQL fragment starts as an empty string and the parameter object as null.
                // Outside Iscyms3 mode every lookup therefore has one argument, and Dapper sends
                // no parameters at all.
                string branchno = string.Empty;
                object branchparam = null;
                if (ClientContext.Current.Iscyms3)
                {
                    // In Iscyms3 mode the fragment ",@branchno" is placed after the parameter
                    // name, and the value is bound from ClientContext.Current.FracnchNo. The
                    // fragment is only concatenated into the hq variants. With hqorbr "Y" the
                    // first lookup becomes SELECT
                    // dbo.f_wx_get_parameter_soh('sisspay_wct3_id_hq',@branchno). With hqorbr "N"
                    // the non-hq SQL has no placeholder, although branchparam is still handed to
                    // Dapper.
                    branchno = ",@branchno";
                    branchparam = new { branchno = ClientContext.Current.FracnchNo };
                }
                string sql = "SELECT dbo.f_wx_get_parameter_soh('sisspay_wct3_id')";
                string mchidsql = "SELECT dbo.f_wx_get_parameter_soh('wct3_sub_mch_id')";
                if (hqorbr == "Y")
                {
                    sql = "SELECT dbo.f_wx_get_parameter_soh('sisspay_wct3_id_hq'" + branchno + ")";
                    mchidsql = "SELECT dbo.f_wx_get_parameter_soh('wct3_sub_mch_id_hq'" + branchno + ")";
                }
                string ch_sisspaymerchantcode = Conn.ExecuteScalar<string>(sql, branchparam);
                string mchid = Conn.ExecuteScalar<string>(mchidsql, branchparam);

                // This is the same merchant-code fallback as in the Isplazav5 branch. The branch
                // fragment and bound parameter are kept, so an hq lookup under Iscyms3 stays
                // scoped to the branch number.
                if (string.IsNullOrEmpty(ch_sisspaymerchantcode))
                {
                    sql = "SELECT dbo.f_wx_get_parameter_soh('sisspay_id'" + branchno + ")";
                    if (hqorbr == "Y")
                    {
                        sql = "SELECT dbo.f_wx_get_parameter_soh('sisspay_id_hq'" + branchno + ")";
                    }
                    ch_sisspaymerchantcode = Conn.ExecuteScalar<string>(sql, branchparam);
                }
                model.EvmetorPayMerchantCode = ch_sisspaymerchantcode;

                model.sub_mch_id = mchid;
            }
            return new APIResult() { State = true, Data = model };

        }

        /// <summary>
        /// 保存门店配置
        /// </summary>
        /// <param name="shopmode">门店模式</param>
        /// <param name="paymode">支付模式</param>
        /// <param name="fastmode">极速模式</param>
        /// <returns></returns>
        public APIResult SaveConfig(string shopmode, string paymode, string fastmode, string qucantip, Boolean isempcheck)
        {
            try
            {
                // The parameters are bound by name to pr_wct_saveconfig. isempcheck is sent as a
                // boolean, while the log line writes it as 1 or 0 so the logged text reads like a
                // manual EXEC.
                DynamicParameters dp = new DynamicParameters();
                dp.Add("@paymode", paymode);
                dp.Add("@fastmode", fastmode);
                dp.Add("@shopmode", shopmode);
                dp.Add("@qucantip", qucantip);
                dp.Add("@isempcheck", isempcheck);
                // The logged call lists paymode, fastmode, shopmode, qucantip, isempcheck in that
                // order. This differs from the method's own argument order, which starts with
                // shopmode. Binding is by name, so the order matters only when reading the log.
                ClientLogger.Info(string.Format("pr_wct_saveconfig '{0}','{1}','{2}','{3}',{4}", paymode, fastmode, shopmode, qucantip, (isempcheck ? 1 : 0)));
                // Nothing is read back from the procedure. Success is reported whenever the call
                // completes without throwing, and any exception becomes State = false with its
                // message.
                Conn.Execute("pr_wct_saveconfig", dp, null, null, CommandType.StoredProcedure);
                return new APIResult() { State = true };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_saveconfig", ex);
                return new APIResult() { State = false, Msg = ex.Message };
            }
        }

        /// <summary>
        /// 根据菜品编号获取校验串
        /// </summary>
        /// <param name="itemNo">菜品编号</param>
        /// <param name="operdate">操作日期</param>
        /// <returns></returns>
        public string GetCheckText(string itemNo, DateTime? operdate)
        {

            // The default check text is the trimmed dish number, a tab, and operdate formatted as
            // yyyyMMddHHmmss. A null operdate formats as DateTime.MinValue, giving
            // "00010101000000". A null itemNo throws here, before anything else runs.
            string chktext = itemNo.Trim() + "\t" + operdate.GetValueOrDefault().ToString("yyyyMMddHHmmss");
            // The builder's capacity and the size passed to IssO2O.of_cyorderstr are the same
            // value, 256. The callee is therefore told exactly how much room stringBuilder has.
            // InitialCatalog is passed alongside the dish number and the formatted date.
            int MAXSIZE = 256;
            StringBuilder stringBuilder = new StringBuilder(MAXSIZE);

            int ret = IssO2O.of_cyorderstr(1, itemNo.Trim(), operdate.GetValueOrDefault().ToString("yyyyMMddHHmmss"), InitialCatalog, stringBuilder, MAXSIZE);
            // Only a return value of 0 replaces the default text, using the builder's contents
            // with trailing whitespace removed. Any other code logs an error and keeps the
            // tab-joined default. A non-zero result never throws, so InsertOrderDish goes on and
            // writes the dish with the default text.
            if (ret == 0)
            {
                chktext = stringBuilder.ToString().TrimEnd();
            }
            else
            {
                ClientLogger.Error("点菜数据验证失败", null);
            }

            return chktext;
        }

        /// <summary>
        /// 获取当前账单号
        /// </summary>
        /// <param name="tableno">台号</param>
        /// <param name="kind">账单类型 0 联机 1 脱机 2 外卖</param>
        /// <returns></returns>
        public APIResult GetBillNo(string tableno, string kind)
        {
            // Both branches call a bill-number procedure with an Output parameter out_billno and
            // query_type "1", and take the bill number from that output. Isplazav5 uses
            // pr_wct_get_wm_billno keyed by the booth id and sends no table number. The other
            // branch uses pr_wct_get_billno keyed by tableno.
            if (ClientContext.Current.Isplazav5)
            {
                try
                {
                    string out_billno = "";
                    var param = new DynamicParameters();
                    string boothid = ClientContext.GetBoothId();
                    //kind=2 处理账单号取自该门店内所有岛台共用
                    param.Add("kind", kind);
                    param.Add("out_billno", out_billno, DbType.String, ParameterDirection.Output);
                    param.Add("query_type", "1");
                    param.Add("boothid", boothid);
                    var reader = Conn.ExecuteReader("pr_wct_get_wm_billno", param, null, null, CommandType.StoredProcedure);
                    string message = "";
                    // The loop assigns column 0 of each row to out_billno, but that value is
                    // replaced by the Output parameter right after. From the rows, only message
                    // survives, and it is used just for the log line.
                    while (reader.Read())
                    {
                        out_billno = reader.GetString(0);
                        message = reader.GetString(1);
                    }
                    reader.Close();
                    // With ADO.NET, output parameter values are only available once the reader has
                    // been closed. That is why Get<string> comes after reader.Close(); reading it
                    // earlier would not see the value the procedure set.
                    out_billno = param.Get<string>("out_billno");
                    ClientLogger.Info(string.Format("pr_wct_get_wm_billno '{0}','{1}','1','{2}' 结果：{3}:message:{4}", kind, out_billno, boothid, out_billno, message));

                    // For kind "0" the bill and table are passed to DeleteDish before the number
                    // is returned, which runs pr_wct_orderdish_delete. DeleteDish swallows its own
                    // errors, so a failed delete still yields State = true with the bill number.
                    if (kind == "0")
                    {
                        DeleteDish(out_billno, tableno);
                    }

                    return new APIResult() { State = true, Data = out_billno };

                }
                catch (Exception ex)
                {
                    ClientLogger.Error("pr_wct_get_wm_billno", ex);
                    return new APIResult() { State = false, Msg = ex.Message };
                }
                finally
                {
                    // Conn is closed whether the call succeeded or failed. Callers such as
                    // GetOrder then run their next commands on a closed Conn, and Dapper opens it
                    // for each command.
                    Conn.Close();
                }

            }
            else
            {
                try
                {
                    string out_billno = "";
                    var param = new DynamicParameters();
                    param.Add("tableno", tableno);
                    param.Add("kind", kind);
                    param.Add("out_billno", out_billno, DbType.String, ParameterDirection.Output);
                    param.Add("query_type", "1");
                    var reader = Conn.ExecuteReader("pr_wct_get_billno", param, null, null, CommandType.StoredProcedure);
                    string message = "";
                    while (reader.Read())
                    {
                        out_billno = reader.GetString(0);
                        message = reader.GetString(1);
                    }
                    reader.Close();
                    out_billno = param.Get<string>("out_billno");
                    ClientLogger.Info(string.Format("pr_wct_get_billno '{0}','{1}','','1' 结果：{2}:message:{3}", tableno, kind, out_billno, message));
                    // This branch has the same kind "0" cleanup as the Isplazav5 branch, with the
                    // table number supplied by the caller.
                    if (kind == "0")
                    {
                        DeleteDish(out_billno, tableno);
                    }
                    return new APIResult() { State = true, Data = out_billno };
                }
                catch (Exception ex)
                {
                    ClientLogger.Error("pr_wct_get_billno", ex);
                    return new APIResult() { State = false, Msg = ex.Message };
                }
                finally
                {
                    Conn.Close();
                }
            }
        }



        /// <summary>
        /// Runs pr_wct_orderdish_delete for a bill and table outside any transaction, then closes
        /// Conn. Errors are only logged, never returned or rethrown, so the caller cannot tell
        /// whether the delete took place. result and message from the last row are kept only for
        /// the log line.
        /// </summary>
        public void DeleteDish(string billno, string tableno)
        {
            try
            {
                var param = new DynamicParameters();
                param.Add("billno", billno);
                param.Add("tableno", tableno);
                var reader = Conn.ExecuteReader("pr_wct_orderdish_delete", param, null, null, CommandType.StoredProcedure);
                string message = "";
                string result = "";
                while (reader.Read())
                {
                    result = reader.GetString(0);
                    message = reader.GetString(1);
                }
                reader.Close();
                ClientLogger.Info(string.Format("pr_wct_orderdish_delete '{0}','{1}' 结果：{2}:message:{3}", billno, tableno, result, message));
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
        /// Writes one dish through pr_wct_orderdish inside the caller's transaction, so the caller
        /// must already have opened Conn and begun that transaction. Any exception is thrown on to
        /// the caller. This lets Confirm and RequestOfflineDataV2 roll back every dish and memo
        /// written so far in the batch.
        /// </summary>
        public void InsertOrderDish(cybr_u_tmp_orderdish model, string kind, string empno, IDbTransaction transaction)
        {
            try
            {
                // The check text is computed per dish from its dish number and operdate. When the
                // external check fails, the tab-joined default from GetCheckText is stored
                // instead.
                string chktext = GetCheckText(model.dishno, model.operdate);
                string consult = "0";
                string presentflag = "N";

                // special "P" with a price above zero sets consult "A"; a price of zero or less
                // marks the dish presented with presentflag "Y". special "Y" sets consult "3". Any
                // other value keeps consult "0" and presentflag "N". For example, special "P" with
                // price 0 and price_org 18 gives presentflag "Y", consult "0", and @price sent as
                // 18.
                if (model.special == "P")
                {
                    if (model.price > 0M)
                        consult = "A";
                    else
                        presentflag = "Y";
                }

                if (model.special == "Y")
                    consult = "3";

                var param = new DynamicParameters();
                param.Add("@billno", model.billno);
                param.Add("@tableno", model.tableno);
                param.Add("@id", model.id);
                param.Add("@dishno", model.dishno);
                param.Add("@spec", model.spec);
                param.Add("@num", model.num);
                // A presented dish is sent at its original price price_org instead of its zero or
                // negative price. Every other dish keeps model.price. The same choice is repeated
                // in the debug EXEC text so the log shows the bound value.
                param.Add("@price", presentflag == "Y" ? model.price_org : model.price);
                param.Add("@price_org", model.price_org);
                param.Add("@amt_change", model.amt_change);
                param.Add("@amt_add", model.amt_add);
                param.Add("@change_dish", model.change_dish);
                param.Add("@suitflag", model.suitflag);
                param.Add("@suitno", model.suitno);
                param.Add("@presentflag", presentflag);
                param.Add("@consult", consult);
                param.Add("@seatflag", model.seatflag);
                param.Add("@dishflag", model.dishflag);
                param.Add("@weigh", model.weigh);
                param.Add("@operdate", model.operdate);
                param.Add("@chektext", chktext);
                // @discount is bound as "100" for every dish whatever model.discount holds. The
                // debug text below prints model.discount, so the log and the bound value can
                // differ.
                param.Add("@discount", "100");// 最小折扣
                param.Add("@kind", kind);
                // vch_waiter2 is added without the @ prefix. Dapper's DynamicParameters strips a
                // leading @ from names, so both forms bind the same way.
                param.Add("vch_waiter2", empno);

                // The booth id is fetched for every dish, but it is only bound, and only appended
                // to the debug text, in Isplazav5 mode.
                var boothid = ClientContext.GetBoothId();
                if (ClientContext.Current.Isplazav5)
                {

                    string vch_print_memo = model.vch_print_memo;
                    // The print memo is cut to its first 50 characters. For example, a
                    // 60-character memo is bound as its first 50 characters, and a memo of 50
                    // characters or fewer is bound unchanged.
                    if (vch_print_memo.ToStr().Length > 50)
                    {
                        vch_print_memo = vch_print_memo.Substring(0, 50);
                    }
                    param.Add("vch_print_memo", vch_print_memo);
                    param.Add("boothid", boothid);
                }

                // IsDebug is read from the application settings on each call and compared as a
                // string. Only "1" builds the EXEC text below, which is written to the log and
                // never executed. The real write always uses the named parameters.
                var isDebug = ConfigurationManager.AppSettings["IsDebug"].ToStr();

                if (isDebug == "1")
                {
                    string sql = string.Format(@"EXEC dbo.pr_wct_orderdish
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
                @kind = '{21}',-- char(1)
                @vch_waiter2='{22}' ", model.billno, model.tableno, model.id, model.dishno, model.spec, model.num, presentflag == "Y" ? model.price_org : model.price, model.price_org, model.amt_change, model.amt_add, model.change_dish, model.suitflag, model.suitno, presentflag, consult, model.seatflag, model.dishflag, model.weigh, model.operdate, chktext, model.discount, kind, empno);
                    // This is the same 50-character cut as in the bound parameters, so the logged
                    // memo matches what is sent. The booth id is appended the same way.
                    if (ClientContext.Current.Isplazav5)
                    {

                        string vch_print_memo = model.vch_print_memo;
                        if (vch_print_memo.ToStr().Length > 50)
                        {
                            vch_print_memo = vch_print_memo.Substring(0, 50);
                        }
                        sql = sql + " ,@vch_print_memo='" + vch_print_memo + "'";

                        sql = sql + " ,@boothid='" + boothid + "'";
                    }
                    ClientLogger.Info(sql);
                }


                // The real write uses the named parameters and the caller's transaction, with or
                // without the debug text. It is the only statement here that changes data.
                Conn.Execute("pr_wct_orderdish", param, transaction, null, CommandType.StoredProcedure);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Writes one memo row through pr_wct_orderdish_memo inside the caller's transaction. There
        /// is no try/catch, so a failure propagates. The catch in Confirm or RequestOfflineDataV2
        /// then rolls back every dish and memo inserted in that batch.
        /// </summary>
        public void InsertOrderDishMemo(cybr_u_orderdish_memo model, IDbTransaction transaction)
        {
            var param = new DynamicParameters();
            param.Add("@billno", model.billno);
            param.Add("@tableno", model.tableno);
            param.Add("@id", model.id);
            param.Add("@int_pm_id", model.int_pm_id);
            param.Add("@type", model.type);
            param.Add("@no", model.no);
            param.Add("@print_memo", model.print_memo);
            param.Add("@num", model.num);
            param.Add("@price", model.price);
            param.Add("@qtyflag", model.qtyflag);
            param.Add("@hand", model.hand);
            param.Add("@weigh", model.weigh);

            // This is the same IsDebug switch as in InsertOrderDish: with "1" a ready-to-read EXEC
            // text is logged, and execution still uses the named parameters.
            var isDebug = ConfigurationManager.AppSettings["IsDebug"].ToStr();

            if (isDebug == "1")
            {
                ClientLogger.Info(string.Format(@"EXEC dbo.pr_wct_orderdish_memo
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
                                                    @weigh = '{11}'-- char(1)", model.billno, model.tableno, model.id, model.int_pm_id, model.type, model.no, model.print_memo, model.num, model.price, model.qtyflag, model.hand, model.weigh));
            }


            Conn.Execute("pr_wct_orderdish_memo", param, transaction, null, CommandType.StoredProcedure);
        }

        /// <summary>
        /// 优惠重算
        /// </summary>
        /// <param name="billno">账单号</param>
        /// <param name="memberJson">会员信息</param>
        /// <returns></returns>
        public APIResult OrderDishDis(string billno, string memberJson, string disfav_memo)
        {
            // Conn is closed and reopened so the transaction below starts on a freshly opened
            // connection, whatever the previous call left. The finally block closes it again. A
            // caller that needs Conn afterwards, such as ReturnOrder, runs on a closed connection.
            Conn.Close();
            Conn.Open();
            IDbTransaction transaction = Conn.BeginTransaction();
            try
            {
                // An empty JSON string or "null" deserializes to null, which is replaced by an
                // empty MemberInfo when member.IsNull() holds. A member with IsTempMember "1" is
                // also discarded. A temporary member is therefore discounted exactly like a
                // non-member, with null member fields sent to the procedure.
                MemberInfo member = Newtonsoft.Json.JsonConvert.DeserializeObject<MemberInfo>(memberJson);
                if (member.IsNull()) member = new MemberInfo();
                if (member.IsTempMember == "1") member = new MemberInfo();
                string hqorbr = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
                DynamicParameters param = new DynamicParameters();
                param.Add("@billno", billno);
                //会员信息
                param.Add("@as_memberno", member.memberNo);
                param.Add("as_hqflag", hqorbr);
                param.Add("ch_typeno", member.typeno);
                param.Add("ch_attribute", member.ch_attribute);
                param.Add("ch_favourable", member.ch_favourable);
                param.Add("ch_pricekind", member.mprice_type);
                param.Add("int_discount", member.vip_discount);
                //会员项目标志
                param.Add("ch_projectno", member.ch_projectno);
                param.Add("dt_birthday", member.dt_birthday);
                param.Add("bth_flag", member.bth_flag);

                // sql is only a log text showing the call in positional form. Execution uses the
                // named parameters in param, so the two need to be kept in step by hand when
                // parameters change.
                string sql = string.Format("EXEC dbo.pr_wct_orderdish_dis '{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}', {7}, '{8}','{9}','{10}'", billno, member.memberNo, hqorbr, member.typeno, member.ch_attribute, member.ch_favourable, member.mprice_type, member.vip_discount, member.ch_projectno, member.dt_birthday, member.bth_flag);



                // Isissrestv8 adds the plus-member fields. plus_id is sent only when plus_state is
                // "1", otherwise as an empty string, and type is fixed at "1". The log text
                // appends the same values, though there the fixed '1' sits before plus_projectno3
                // while the binding is by name.
                if (ClientContext.Current.Isissrestv8)
                {
                    //plus会员信息
                    param.Add("plus_id", member.plus_state == "1" ? member.plus_id : "");
                    param.Add("@plus_fav_type", member.plus_fav_type);
                    param.Add("@plus_projectno", member.plus_projectno);
                    param.Add("@plus_fav_type2", member.plus_fav_type2);
                    param.Add("@plus_projectno2", member.plus_projectno2);
                    param.Add("@plus_projectno3", member.plus_projectno3);
                    param.Add("type", "1");//外卖方式 1外卖 2自取
                    param.Add("ch_wmpricekind", member.mwmprice_type);
                    param.Add("@disfav_memo", disfav_memo);

                    sql += string.Format(",'{0}'", member.plus_state == "1" ? member.plus_id : "");
                    sql += string.Format(",'{0}'", member.plus_fav_type);
                    sql += string.Format(",'{0}'", member.plus_projectno);
                    sql += string.Format(",'{0}'", member.plus_fav_type2);
                    sql += string.Format(",'{0}'", member.plus_projectno2);
                    sql += string.Format(",'1'", "");//外卖方式 1外卖 2自取
                    sql += string.Format(",'{0}'", member.plus_projectno3);
                    sql += string.Format(",'{0}'", member.mwmprice_type);
                    sql += string.Format(",'{0}'", disfav_memo);
                }

                ClientLogger.Info(sql);

                // The procedure runs in the transaction started above. Every row read overwrites
                // retcode and retmess, so the last row decides.
                var reader = Conn.ExecuteReader("pr_wct_orderdish_dis", param, transaction, null, CommandType.StoredProcedure);
                string retcode = "";
                string retmess = "";
                while (reader.Read())
                {
                    retcode = reader.GetString(0);
                    retmess = reader.GetString(1);
                }
                reader.Close();
                // Only a code of exactly "N" counts as failure and rolls back the discount work.
                // Any other code commits and reports success, including an empty code when the
                // procedure returned no rows.
                if (retcode == "N")
                {
                    transaction.Rollback();
                    return new APIResult() { State = false, Msg = retmess };
                }
                transaction.Commit();
                ClientLogger.Info("pr_wct_orderdish_dis: retcode:" + retcode + "||message:" + retmess);
                return new APIResult() { State = true };
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                ClientLogger.Error("pr_wct_orderdish_dis:" + ex, null);
                return new APIResult() { State = false, Msg = ex.Message };
            }
            finally
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// 获取账单菜品明细
        /// </summary>
        /// <param name="billno">账单号</param>
        /// <param name="kind">单据类型 0现场账单 1正式账单</param>
        /// <returns></returns>
        public APIResult ReturnOrder(string billno, string kind, string tableno, MemberInfo member)
        {
            try
            {
                // This call is read-only and uses no transaction. member must not be null: a null
                // member throws at member.memberNo, and the catch returns that as State = false.
                string hqorbr = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
                DynamicParameters param = new DynamicParameters();
                param.Add("@billno", billno);
                param.Add("@kind", kind);
                param.Add("@as_memberno", member.memberNo);
                param.Add("@as_hqflag", hqorbr);
                param.Add("@ch_typeno", member.typeno);
                param.Add("@dt_birthday", member.dt_birthday);
                param.Add("@bth_flag", member.bth_flag);
                param.Add("@tableno", tableno);
                ClientLogger.Info(string.Format("pr_wct_returnorder'{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}'", billno, kind, member.memberNo, hqorbr, member.typeno, member.dt_birthday, member.bth_flag, tableno));
                // Dapper maps each row to a ReturnOrderDetailInfo with buffering on, so the list
                // is complete before the connection is closed in finally.
                var result = Conn.Query<ReturnOrderDetailInfo>("pr_wct_returnorder", param, null, true, null, CommandType.StoredProcedure).ToList();
                // The dish number, spec and type number of each row are trimmed. ch_dishno is
                // trimmed directly, so a null dish number throws and fails the whole call. spec
                // and type go through ToStr("") before Trim.
                result.ForEach(p =>
                {
                    p.ch_dishno = p.ch_dishno.Trim();
                    p.vch_spec = p.vch_spec.ToStr("").Trim();
                    p.ch_typeno = p.ch_typeno.ToStr("").Trim();

                });

                #region 针对应用v5桌台菜品返回账单号在payno
                if (ClientContext.Current.Isplazav5)
                {
                    // Only the first row gets payno set, to the bill number. An empty list is
                    // returned unchanged, so callers cannot read the bill number from it.
                    if (result.Count() > 0)
                    {
                        result.FirstOrDefault().payno = billno;
                    }
                }
                #endregion

                return new APIResult() { State = true, Data = result };

            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_returnorder", ex);
                return new APIResult() { State = false, Msg = ex.Message };
            }
            finally
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// 获取购买折扣券
        /// </summary>
        /// <param name="memberno">会员卡号</param>
        /// <param name="branchNo">分店号</param>
        /// <returns></returns>
        public APIResult GetDishFavDisTicket(string memberno, string branchno)
        {

            try
            {
                // Uses the same hqorbr rule as the other methods. ExecuteScalar returns the first
                // column of the first row as a string, and null when nothing comes back; that
                // value is returned as Data with State true.
                string hqorbr = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
                DynamicParameters param = new DynamicParameters();
                param.Add("@memberno", memberno);
                param.Add("@as_hqflag", hqorbr);
                param.Add("@vch_branchno", branchno);
                ClientLogger.Info(string.Format("pr_wct_m_get_dishfav_disticket'{0}','{1}','{2}'", memberno, hqorbr, branchno));
                var result = Conn.ExecuteScalar<string>("pr_wct_m_get_dishfav_disticket", param, null, null, CommandType.StoredProcedure);

                return new APIResult() { State = true, Data = result };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_m_get_dishfav_disticket", ex);
                return new APIResult() { State = false, Msg = ex.Message };
            }
            finally
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// 验证菜折优惠券
        /// </summary>
        /// <param name="memberno">会员卡号</param>
        /// <param name="branchNo">分店号</param>
        /// <param name="payno">账单号</param>
        /// <param name="tableno">台号</param>
        /// <returns></returns>
        public APIResult CheckDisTicket(string memberno, string branchno, string billno, string tableno)
        {
            try
            {
                string hqorbr = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
                DynamicParameters param = new DynamicParameters();
                param.Add("@memberno", memberno);
                param.Add("@as_hqflag", hqorbr);
                param.Add("@vch_branchno", branchno);
                param.Add("@billno", billno);
                param.Add("@tableno", tableno);
                ClientLogger.Info(string.Format("pr_wct_m_check_disticket'{0}','{1}','{2}','{3}','{4}'", memberno, hqorbr, branchno, billno, tableno));
                // Returns the first row mapped to DisTicket, or null when there is none. A null
                // ticket still gives State = true, so callers must test Data rather than State.
                var result = Conn.Query<DisTicket>("pr_wct_m_check_disticket", param, null, true, null, CommandType.StoredProcedure).FirstOrDefault();

                return new APIResult() { State = true, Data = result };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_m_check_disticket", ex);
                return new APIResult() { State = false, Msg = ex.Message };
            }
            finally
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// 核销菜折优惠券
        /// </summary>
        /// <param name="model">菜折优惠封装类</param>
        /// <returns></returns>
        public APIResult HxDishDisFav(DisTicket disTicket)
        {
            try
            {
                string hqorbr = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
                DynamicParameters param = new DynamicParameters();
                param.Add("@memberno", disTicket.memberno);
                param.Add("@hqflag", hqorbr);
                param.Add("@payno", disTicket.payno);
                param.Add("@ch_dishfavno", disTicket.dishfavno);
                param.Add("@int_id", disTicket.int_id);
                param.Add("@branchno", disTicket.branchno);

                // Runs outside any transaction, so a redemption is not undone by later failures
                // elsewhere. The last row decides and only "N" fails. The log line is written
                // after the call so it carries the result.
                var reader = Conn.ExecuteReader("pr_wct_hx_dishdisfav", param, null, null, CommandType.StoredProcedure);
                string retcode = "";
                string retmess = "";
                while (reader.Read())
                {
                    retcode = reader.GetString(0);
                    retmess = reader.GetString(1);
                }
                reader.Close();
                ClientLogger.Info(string.Format("pr_wct_hx_dishdisfav '{0}','{1}','{2}','{3}','{4}','{5}' 结果：{6}:message:{7}", disTicket.memberno, hqorbr, disTicket.payno, disTicket.dishfavno, disTicket.int_id, disTicket.branchno, retcode, retmess));
                if (retcode == "N")
                    return new APIResult() { State = false, Msg = retmess };
                return new APIResult() { State = true };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_hx_dishdisfav", ex);
                return new APIResult() { State = false, Msg = ex.Message };
            }
            finally
            {
                Conn.Close();
            }

        }

        /// <summary>
        /// 餐前线上点餐，线下点菜后选择支付方式提交订单
        /// </summary>
        /// <param name="midDishDetailJson">mid数据json</param>
        /// <param name="midMemosJson">做法json</param>
        /// <param name="memberJson">会员信息json</param>
        /// <returns></returns>
        public APIResult RequestOfflineDataV2(string midDishDetailJson, string midMemosJson, string memberJson, string empno, string disfav_memo)
        {
            try
            {
                // Both JSON lists and the member are deserialized before any database work. A
                // malformed string throws into the outer catch, which logs the raw dish and memo
                // JSON along with the error.
                List<cybr_u_tmp_orderdish> dishitems = Newtonsoft.Json.JsonConvert.DeserializeObject<List<cybr_u_tmp_orderdish>>(midDishDetailJson);
                List<cybr_u_orderdish_memo> dishmemoitems = Newtonsoft.Json.JsonConvert.DeserializeObject<List<cybr_u_orderdish_memo>>(midMemosJson);
                MemberInfo member = Newtonsoft.Json.JsonConvert.DeserializeObject<MemberInfo>(memberJson);
                if (member.IsNull()) member = new MemberInfo();

                string billno = "";
                string tableno = "";
                // billno and tableno come from the first dish only, and the other items' bill and
                // table numbers are not read. With a null or empty list both stay empty strings.
                if (dishitems != null)
                {
                    if (dishitems.Count() > 0)
                    {
                        billno = dishitems.FirstOrDefault().billno;
                        tableno = dishitems.FirstOrDefault().tableno;
                    }
                }


                //脱机销售菜品判断当销售菜上限时进行提示
                var warncheck = DoWarnCheck(billno, dishitems);
                // DoWarnCheck runs before any write, so a refusal returns its message with nothing
                // inserted. A null dish list throws in DoWarnCheck's foreach, which is outside its
                // try, and ends in the outer catch here.
                if (!warncheck.State)
                {
                    return warncheck;
                }


                // Conn is closed first when it is open, because Open throws on a connection that
                // is already open. The transaction is then begun on the freshly opened connection.
                if (Conn.State == ConnectionState.Open)
                {
                    Conn.Close();
                }
                Conn.Open();
                IDbTransaction transaction = Conn.BeginTransaction();

                try
                {
                    // Outside Isplazav5, the existing memo rows for the bill and table are deleted
                    // before new ones are inserted, so a resubmitted order does not duplicate
                    // memos. Isplazav5 neither deletes nor inserts memo rows.
                    if (!ClientContext.Current.Isplazav5)
                    {
                        DeleteDishMemo(billno, tableno, transaction);
                    }


                    // Every dish is inserted with kind "0" and the waiter number empno. The first
                    // exception from InsertOrderDish stops the loop, and the catch below rolls
                    // back everything written so far.
                    dishitems.ForEach(p =>
                    {
                        InsertOrderDish(p, "0", empno, transaction);
                    });

                    if (!ClientContext.Current.Isplazav5)
                    {
                        dishmemoitems.ForEach(p =>
                        {
                            InsertOrderDishMemo(p, transaction);
                        });
                    }
                    else
                    {
                        // In Isplazav5 mode only the memo whose id is 0 is kept, stored as text in
                        // MemoDictUtil under its billno. CheckOutSum later reads it back with
                        // MemoDictUtil.Get(billno) and passes it to CheckOut. A null memo list
                        // throws here in either mode and rolls back the dishes.
                        if (dishmemoitems.Count() > 0)
                        {
                            //保存销售释意到 字典
                            var body = dishmemoitems.FirstOrDefault(a => a.id == 0);
                            if (body != null)
                            {
                                MemoDictUtil.Set(body.billno, body.print_memo);
                            }

                        }
                    }

                    // The commit happens before discounting. The dishes stay written even if
                    // OrderDishDis or ReturnOrder fails afterwards, and those failures are
                    // returned to the caller as they are.
                    transaction.Commit();


                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    ClientLogger.Error("下单过程处理异常：", ex);
                    return new APIResult() { State = false, Msg = ex.Message };
                }
                finally
                {
                    Conn.Close();
                }

                #region 优惠计算
                // Discounts are recalculated on the bill just written, using OrderDishDis's own
                // connection and transaction. A failure returns that result, with the dishes
                // already committed.
                var rdis = OrderDishDis(billno, memberJson, disfav_memo);
                if (!rdis.State)
                {
                    return rdis;
                }
                #endregion

                #region 返回账单
                // The bill is returned with kind "0" and the deserialized member. In Isplazav5
                // mode the first row's payno carries billno.
                var ret = ReturnOrder(billno, "0", tableno, member);
                return ret;
                #endregion
            }
            catch (Exception ex)
            {
                // The raw JSON inputs are logged only when a failure reaches this outer catch.
                // Failures caught by the inner try or by the called methods do not log them.
                ClientLogger.Info("餐前临时表数据:" + midDishDetailJson + "做法：" + midMemosJson);
                ClientLogger.Error("餐前支付请求线下菜品数据", ex);
                return new APIResult() { State = false, Msg = ex.Message };
            }
            finally
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// 支付方式获取支付账单号
        /// </summary>
        /// <param name="kind">账单类型</param>
        /// <returns></returns>
        public APIResult GetPayNo(string kind)
        {
            try
            {
                // Follows the same pattern as GetBillNo. The Output parameter payno_out is the
                // result, read after the reader is closed, and the row values only feed the log.
                // No table number or booth id is sent, only kind and query_type "1".
                string payno_out = "";
                var param = new DynamicParameters();
                param.Add("kind", kind);
                param.Add("payno_out", payno_out, DbType.String, ParameterDirection.Output);
                param.Add("query_type", "1");
                var reader = Conn.ExecuteReader("pr_wct_get_payno", param, null, null, CommandType.StoredProcedure);
                string message = "";
                while (reader.Read())
                {
                    payno_out = reader.GetString(0);
                    message = reader.GetString(1);
                }
                reader.Close();
                payno_out = param.Get<string>("payno_out");
                ClientLogger.Info(string.Format("pr_wct_get_payno '{0}','{1}','1' 结果：{2}:message:{3}", kind, payno_out, payno_out, message));

                return new APIResult() { State = true, Data = payno_out };

            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_get_payno", ex);
                return new APIResult() { State = false, Msg = ex.Message };
            }
            finally
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// 支付前执行支付账单信息与优惠检测
        /// </summary>
        /// <param name="billno">账单号</param>
        /// <param name="tableno">台号</param>
        /// <param name="kind">账单类型</param>
        /// <returns></returns>
        public APIResult CheckPay(string billno, string tableno, string kind)
        {
            try
            {
                // A pre-payment check that runs outside any transaction. The last row's code
                // decides, and only "N" fails. GetOrder runs this before waiting on the balance
                // and before discounting.
                var param = new DynamicParameters();
                param.Add("billno", billno);
                param.Add("tableno", tableno);
                param.Add("kind", kind);
                var reader = Conn.ExecuteReader("pr_wct_check", param, null, null, CommandType.StoredProcedure);
                string retcode = "";
                string retmess = "";
                while (reader.Read())
                {
                    retcode = reader.GetString(0);
                    retmess = reader.GetString(1);
                }
                reader.Close();
                ClientLogger.Info(string.Format("pr_wct_check '{0}','{1}','{2}' 结果：retcode:{3}:message:{4}", billno, tableno, kind, retcode, retmess));
                if (retcode == "N")
                    return new APIResult() { State = false, Msg = retmess };
                return new APIResult() { State = true };

            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_check", ex);
                return new APIResult() { State = false, Msg = ex.Message };
            }
            finally
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// 结账 
        /// </summary>
        /// <param name="billno">账单编号</param>
        /// <param name="payno">支付单号</param>
        /// <param name="tableno">台号</param>
        /// <param name="kind">单据类别 0：零点菜单 1：生成帐单 2：外卖单据 3：加菜单 4：预点菜单</param>
        /// <param name="cost">本金</param>
        /// <param name="present">赠金</param>
        /// <param name="discount">折扣</param>
        /// <param name="transaction">分布式事物</param>
        /// <returns></returns>
        public APIResult CheckOut(string billno, string payno, string tableno, string kind, decimal cost, decimal present, decimal discount, string memberno, IDbTransaction transaction, string sxid, string cancelmemdis, string vch_cardno_m, string vch_cardnumber_m, string vch_member_m, string ch_cardtypeno_m, string vch_cardtype_m, decimal num_card_point_m, string memo, string plusid)
        {
            try
            {
                // Writes the checkout header through pr_wct_checkout inside the caller's
                // transaction, and does not close Conn. CheckOutSum goes on to write payment rows
                // on the same transaction and connection. The cost received here is the total
                // CheckOutSum computed, not the plain principal.
                string hqorbr = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
                DynamicParameters param = new DynamicParameters();
                param.Add("billno", billno);
                param.Add("payno", payno);
                param.Add("tableno", tableno);
                param.Add("kind", kind);
                param.Add("cost", cost);
                param.Add("present", present);
                param.Add("discount", discount);
                param.Add("hqflag", hqorbr);
                param.Add("memberno", memberno);
                param.Add("vch_openid", sxid);
                param.Add("cancelmemdis", cancelmemdis);
                param.Add("vch_cardno_m", vch_cardno_m);
                param.Add("vch_cardnumber_m", vch_cardnumber_m);
                param.Add("vch_member_m", vch_member_m);
                param.Add("ch_cardtypeno_m", ch_cardtypeno_m);
                param.Add("vch_cardtype_m", vch_cardtype_m);
                param.Add("num_card_point_m", num_card_point_m);
                // Isplazav5 adds the booth id and the memo, and Isissrestv8 adds plus_id. Both
                // flags can hold at once, in which case all three are bound.
                if (ClientContext.Current.Isplazav5)
                {
                    string boothid = ClientContext.GetBoothId();
                    param.Add("boothid", boothid);
                    param.Add("vch_memo", memo);
                }

                if (ClientContext.Current.Isissrestv8)
                {
                    param.Add("plus_id", plusid);
                }
                var reader = Conn.ExecuteReader("pr_wct_checkout", param, transaction, null, CommandType.StoredProcedure);
                string retcode = "";
                string retmess = "";
                while (reader.Read())
                {
                    retcode = reader.GetString(0);
                    retmess = reader.GetString(1);
                }
                reader.Close();

                // msginfo mirrors the call for the log only, with values appended under the same
                // flags as the binding. The result code and message are added last.
                string msginfo = string.Format("pr_wct_checkout '{0}','{1}','{2}','{3}',{4},{5},{6},{7},'{8}','{9}','{10}','{11}','{12}','{13}','{14}','{15}','{16}'", billno, payno, tableno, kind, cost, present, discount, hqorbr, memberno, sxid, cancelmemdis, vch_cardno_m, vch_cardnumber_m, vch_member_m, ch_cardtypeno_m, vch_cardtype_m, num_card_point_m);
                if (ClientContext.Current.Isplazav5)
                {
                    string boothid = ClientContext.GetBoothId();
                    msginfo = msginfo + ", '" + boothid + "','" + memo + "'";
                    msginfo = msginfo + ",'" + memo + "'";
                }
                if (ClientContext.Current.Isissrestv8)
                {
                    msginfo = msginfo + ",'" + plusid + "'";
                }
                msginfo += string.Format(" 结果：retcode:{0}:message:{1}", retcode, retmess);
                ClientLogger.Info(msginfo);

                // A failure returns State = false without touching the transaction, and so does
                // the catch below. CheckOutSum owns the transaction and rolls it back itself.
                if (retcode == "N")
                    return new APIResult() { State = false, Msg = retmess };
                return new APIResult() { State = true };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_checkout", ex);
                return new APIResult() { State = false, Msg = ex.Message };
            }
        }

        /// <summary>
        /// 账单明细账 无优惠
        /// </summary>
        /// <param name="payno">收银单号</param>
        /// <param name="paymode">付款方式</param>
        /// <param name="payamount">付款金额</param>
        /// <param name="change">找零</param>
        /// <param name="voucherno">代金券编号</param>
        /// <param name="cardno">卡号</param>
        /// <param name="card_remain">储值卡余额</param>
        /// <param name="card_point">积分</param>
        /// <param name="hq_flag">是否总部模式</param>
        /// <param name="kind">单据类型 0 为空 1 为开账散座 2 为开账外卖 3 餐厅开账包厢 4 为服务机账单 5 为挂账</param>
        /// <param name="num_payrealamount">付款实际银行到账金额</param>
        /// <param name="memberno">会员账号</param>
        /// <param name="membername">会员名称</param>
        /// <param name="ch_trade_no">交易单号</param>
        /// <param name="num_buyprice">消费金额</param>
        /// <param name="vch_tel">手机号码</param>
        /// <param name="billno">账单编号</param>
        /// <param name="branchno">分店编号</param>
        /// <param name="wx_sub_openid">微信子商户用户唯一标识</param>
        /// <param name="transaction">分布式事物</param>
        /// <returns></returns>
        public APIResult CheckOutDetail(string payno, string paymode, decimal payamount, decimal change, string voucherno, string memberno, string ch_trade_no, string membername, string cardno, decimal card_remain, decimal card_point, decimal num_buyprice, string vch_tel, string billno, decimal num_payrealamount = 0, System.Data.IDbTransaction transaction = null, string wx_sub_openid = "", decimal intducpoint = 0)
        {
            try
            {
                // dec_payrealamount stays 0 unless paymode is "WM". num_payrealamount therefore
                // reaches the procedure only for that mode, whatever the caller passes.
                decimal dec_payrealamount = 0;
                string hqorbr = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
                string paymodeno = "";
                // paymode is mapped to the stored pay mode code. "WM" gives "Z2" in hq mode and
                // "02" otherwise; "WX" gives "ZW" and "ALI" gives "ZA". "YY", "WW", "WP" and "XX"
                // pass through unchanged, and "Z3" becomes "Z4" in hq mode. Any other paymode
                // leaves paymodeno empty, and the procedure receives an empty code.
                if (paymode == "WM")
                { if (hqorbr == "Y") paymodeno = "Z2"; else paymodeno = "02"; dec_payrealamount = num_payrealamount; }
                if (paymode == "WX")
                    paymodeno = "ZW";
                if (paymode == "ALI")
                    paymodeno = "ZA";
                if (paymode == "YY")
                    paymodeno = "YY";
                if (paymode == "WW")
                    paymodeno = "WW";
                if (paymode == "WP")
                    paymodeno = "WP";
                if (paymode == "XX")
                    paymodeno = "XX";
                if (paymode == "Z3")
                {
                    paymodeno = "Z3";
                    if (hqorbr == "Y")
                    {
                        paymodeno = "Z4";
                    }
                }

                DynamicParameters param = new DynamicParameters();
                param.Add("@payno", payno);
                param.Add("@paymodeno", paymodeno);
                param.Add("@payamount", payamount);
                param.Add("@change", change);
                param.Add("@voucherno", voucherno);
                param.Add("@cardno", cardno);
                param.Add("@card_remain", card_remain);
                param.Add("@card_point", card_point);
                param.Add("@hqflag", hqorbr);
                // @kind is bound as 0 for every detail row, whatever kind the bill has.
                param.Add("@kind", 0);
                param.Add("@num_payrealamount", dec_payrealamount);
                param.Add("@memberno", memberno);
                param.Add("@membername", membername);
                param.Add("@ch_trade_no", ch_trade_no);
                param.Add("@num_buyprice", num_buyprice);
                param.Add("@vch_tel", vch_tel);
                param.Add("@billno", billno);
                // The branch is taken from ClientContext.Current.RealBranchNo, not from a
                // parameter, so every row uses the current client's branch.
                param.Add("@branchno", ClientContext.Current.RealBranchNo);
                param.Add("@wx_sub_openid", wx_sub_openid);
                //---增加交易积分---
                param.Add("@num_point_change", intducpoint);

                // Runs on the caller's transaction. With the default null transaction it runs on
                // Conn alone and commits on its own. Conn is not closed here, so CheckOutSum can
                // keep writing on it.
                var reader = Conn.ExecuteReader("pr_wct_checkout_detail", param, transaction, null, CommandType.StoredProcedure);
                string retcode = "";
                string retmess = "";
                while (reader.Read())
                {
                    retcode = reader.GetString(0);
                    retmess = reader.GetString(1);
                }
                reader.Close();
                // The format places the result at indexes 10 and 11 and the remaining values at 12
                // onward. The printed values therefore follow the order in which the parameters
                // were added above.
                ClientLogger.Info(string.Format("pr_wct_checkout_detail '{0}','{1}',{2},{3},'{4}','{5}',{6},{7},'{8}','{9}',{12},'{13}','{14}','{15}','{16}','{17}','{18}','{19}','{20}','{21}' 结果：retcode:{10}:message:{11}", payno, paymodeno, payamount, change, voucherno, cardno, card_remain, card_point, hqorbr, 0, retcode, retmess, dec_payrealamount, memberno, membername, ch_trade_no, num_buyprice, vch_tel, billno, ClientContext.Current.RealBranchNo, wx_sub_openid, intducpoint));
                if (retcode == "N")
                    return new APIResult() { State = false, Msg = retmess };
                return new APIResult() { State = true };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_checkout_detail", ex);

                return new APIResult() { State = false, Msg = ex.Message };
            }
        }

        /// <summary>
        /// 使用礼金券
        /// </summary>
        /// <param name="payno">收银单号</param>
        /// <param name="memberno">会员</param>
        /// <param name="ticketno">礼金券</param>
        /// <param name="amt">金额</param>
        /// <param name="transaction">分布式事物</param>
        /// <returns></returns>
        public APIResult CheckOutTicket(string payno, string memberno, string ticketno, decimal amt, string ch_branchno)
        {
            // For product code "isscyms3" the ticket write is skipped and success is reported
            // without any database call.
            if (ClientContext.Current.ProductCode == "isscyms3")
            {
                return new APIResult() { State = true };
            }
            else
            {
                try
                {
                    string hqorbr = ClientContext.Current.HelperMode == "3" ? "N" : "Y";

                    DynamicParameters param = new DynamicParameters();
                    param.Add("@payno", payno);
                    param.Add("@memberno", memberno);
                    param.Add("@hqflag", hqorbr);
                    param.Add("@ticketno", ticketno);
                    param.Add("@amt", amt);
                    param.Add("@ch_branchno", ch_branchno);
                    ClientLogger.Info(string.Format("pr_wct_m_checkout_ticket '{0}','{1}','{2}','{3}',{4},'{5}'", payno, memberno, hqorbr, ticketno, amt, ch_branchno));
                    // Runs outside any transaction, and Conn is closed in finally. This write is
                    // separate from the settlement transaction in CheckOutSum. The last row
                    // decides, and only "N" fails.
                    var reader = Conn.ExecuteReader("pr_wct_m_checkout_ticket", param, null, null, CommandType.StoredProcedure);

                    string retcode = "";
                    string retmess = "";
                    while (reader.Read())
                    {
                        retcode = reader.GetString(0);
                        retmess = reader.GetString(1);
                    }
                    reader.Close();
                    ClientLogger.Info(string.Format("pr_wct_m_checkout_ticket  结果:{0},{1}", retcode, retmess));
                    if (retcode == "N")
                        return new APIResult() { State = false, Msg = retmess };
                    return new APIResult() { State = true };
                }
                catch (Exception ex)
                {
                    ClientLogger.Error("pr_wct_m_checkout_ticket", ex);
                    return new APIResult() { State = false, Msg = ex.Message };
                }
                finally
                {
                    Conn.Close();
                }
            }

        }

        /// <summary>
        /// 账单结算服务 线上
        /// </summary>
        /// <param name="billno">账单编号</param>
        /// <param name="payno">支付单号</param>
        /// <param name="tableno">台号</param>
        /// <param name="kind">单据类型：5 挂账账单 0 现金账单 2外卖报表 3 为加菜单</param>
        /// <param name="cost">本金</param>
        /// <param name="present">赠金</param>
        /// <param name="discount">折扣</param>
        /// <param name="memberno">会员卡号</param>
        /// <param name="out_trade_no">交易号</param>
        /// <param name="membername">会员名称</param>
        /// <param name="cardno">卡号</param>
        /// <param name="paymode">支付方式</param>
        /// <param name="card_remain">储值卡余额</param>
        /// <param name="card_point">积分</param>
        /// <param name="hq_flag">是否总部模式</param>
        /// <param name="personnum">人数</param>
        /// <param name="MJJE">免计金额</param>
        /// <param name="ticketno">优惠券或批次卡</param>
        /// <param name="ticketamt">金额</param>
        /// <param name="num_payrealamount">付款实际金额</param>
        /// <param name="isRetry">是否为重新生成账单检测账务 1生成账单检测账务 0正常</param>
        /// <returns></returns>
        public APIResult CheckOutSum(string billno, string payno, string tableno, string kind, decimal cost, decimal present, decimal discount, string memberno, string out_trade_no, string membername,
                string cardno, string paymode, decimal card_remain, decimal card_point, int personnum, decimal MJJE, string ticketno, decimal ticketamt,
                 decimal num_payrealamount, bool isRetry, string sxid, string cancelmemdis,
                decimal mlje, string vch_cardnumber, string typeno, string typename, decimal num_buyprice, string vch_tel, string wx_sub_openid, decimal intducpoint, decimal intducamt, string plusid
                , MemberInfo secmember)
        {
            #region 提交菜品未出沽单据

            // APIUtil.Instance.UploadWran runs before settlement starts, and its outcome is not
            // checked here.
            APIUtil.Instance.UploadWran();

            #endregion

            // One transaction covers the header, every payment row and the balance step. Each step
            // catches its own exceptions and reports failure through State, and any failing step
            // rolls all of them back.
            Conn.Close();
            Conn.Open();
            IDbTransaction transaction = Conn.BeginTransaction();
            // checkoutamt adds cost, ticketamt, the absolute values of MJJE, present and discount,
            // then mlje and intducamt. For example, cost 80, ticketamt 10, MJJE -5, present 0,
            // discount 3, mlje 2 and intducamt 0 give 80+10+5+0+3+2+0 = 100. That total, not cost,
            // goes to CheckOut and to CheckOutBalanceError.
            Decimal checkoutamt = cost + ticketamt + Math.Abs(MJJE) + Math.Abs(present) + Math.Abs(discount) + mlje + intducamt;

            // This is the memo RequestOfflineDataV2 stored under this billno in Isplazav5 mode. It
            // is read back here for the checkout header.
            string memo = MemoDictUtil.Get(billno);
            APIResult retresult = CheckOut(billno, payno, tableno, kind, checkoutamt, present, discount, memberno, transaction, sxid, cancelmemdis, cardno, vch_cardnumber, membername, typeno, typename, card_point, memo, plusid);
            // Every failure path rolls back, closes Conn, and then records the failure through
            // CheckOutBalanceError. That write comes after the rollback, so it runs outside the
            // transaction and is kept.
            if (!retresult.State)
            {
                transaction.Rollback();
                Conn.Close();
                CheckOutBalanceError(billno, payno, tableno, checkoutamt, retresult.Msg);
                return retresult;
            }


            // Isplazav5 with paymode "WM" writes no main payment row for cost. Every other case
            // writes exactly one.
            if (ClientContext.Current.Isplazav5 && paymode == "WM")
            {
                //应用v5特殊处理radpos会员折扣系统会员消费的账单
            }
            else
            {
                //当有从会员信息时使用从会员结帐
                if (secmember.IsNotNull() && secmember.memberNo.IsNotNull())
                {
                    // When a secondary member with a memberNo is given, the main payment row uses
                    // that member's number, name, card, amount and point. Otherwise it uses the
                    // caller's member fields. Either way the amount is cost, with change 0 and
                    // num_buyprice 0.
                    APIResult membercheckresult = CheckOutDetail(payno, paymode, cost, 0, "", secmember.memberNo, out_trade_no, secmember.vip_name, secmember.memberCard, secmember.amount, secmember.point, 0, vch_tel, billno, num_payrealamount, transaction, wx_sub_openid);
                    if (!membercheckresult.State)
                    {
                        transaction.Rollback();
                        Conn.Close();
                        CheckOutBalanceError(billno, payno, tableno, checkoutamt, membercheckresult.Msg);
                        return membercheckresult;
                    }
                }
                else
                {
                    APIResult membercheckresult = CheckOutDetail(payno, paymode, cost, 0, "", memberno, out_trade_no, membername, cardno, card_remain, card_point, 0, vch_tel, billno, num_payrealamount, transaction, wx_sub_openid);
                    if (!membercheckresult.State)
                    {
                        transaction.Rollback();
                        Conn.Close();
                        CheckOutBalanceError(billno, payno, tableno, checkoutamt, membercheckresult.Msg);
                        return membercheckresult;
                    }
                }
            }

            // A negative MJJE adds a "YY" row for its absolute value. For example, MJJE -5 writes
            // 5. A zero or positive MJJE writes no row.
            if (MJJE < 0)
            {
                APIResult mjresult = CheckOutDetail(payno, "YY", Math.Abs(MJJE), 0, "", memberno, "", membername, cardno, card_remain, card_point, 0, vch_tel, billno, 0, transaction, wx_sub_openid);
                if (!mjresult.State)
                {
                    transaction.Rollback();
                    Conn.Close();
                    CheckOutBalanceError(billno, payno, tableno, checkoutamt, mjresult.Msg);
                    return mjresult;
                }
            }
            // A "WW" row carrying the ticket number is written only for a non-empty ticketno and a
            // positive ticketamt. It is the only row that passes num_buyprice.
            if (!string.IsNullOrEmpty(ticketno) && ticketamt > 0)
            {

                APIResult ticketresult = CheckOutDetail(payno, "WW", ticketamt, 0, ticketno, memberno, "", membername, cardno, card_remain, card_point, num_buyprice, vch_tel, billno, 0, transaction, wx_sub_openid);
                if (!ticketresult.State)
                {
                    transaction.Rollback();
                    Conn.Close();
                    CheckOutBalanceError(billno, payno, tableno, checkoutamt, ticketresult.Msg);
                    return ticketresult;
                }
            }
            // The points payment is written only when both the points and their amount are
            // positive. A failure stops the settlement like the other rows.
            if (intducpoint > 0 && intducamt > 0)
            {
                // The points row is sent as "Z3", which CheckOutDetail turns into "Z4" in hq mode.
                // intducpoint goes in as the points change.
                APIResult ticketresult = CheckOutDetail(payno, "Z3", intducamt, 0, "", memberno, "", membername, cardno, card_remain, card_point, 0, vch_tel, billno, 0, transaction, wx_sub_openid, intducpoint);
                if (!ticketresult.State)
                {
                    transaction.Rollback();
                    Conn.Close();
                    CheckOutBalanceError(billno, payno, tableno, checkoutamt, ticketresult.Msg);
                    return ticketresult;
                }
            }

            // Any non-zero mlje, negative included, writes an "XX" row with that signed amount.
            if (mlje != 0)
            {
                APIResult mlresult = CheckOutDetail(payno, "XX", mlje, 0, "", memberno, "", membername, cardno, card_remain, card_point, 0, vch_tel, billno, 0, transaction, wx_sub_openid);
                if (!mlresult.State)
                {
                    transaction.Rollback();
                    Conn.Close();
                    CheckOutBalanceError(billno, payno, tableno, checkoutamt, mlresult.Msg);
                    return mlresult;
                }
            }

            // The balance step runs last, inside the same transaction. On success its Data is
            // returned: getfoodno|billno, with cost and plusdis appended under Isissrestv8.
            APIResult checkresult = ChechOutBalance(payno, kind, personnum, transaction, isRetry);
            if (!checkresult.State)
            {
                transaction.Rollback();
                Conn.Close();
                CheckOutBalanceError(billno, payno, tableno, checkoutamt, checkresult.Msg);
                return checkresult;
            }

            transaction.Commit();
            Conn.Close();

            return checkresult;
        }

        /// <summary>
        /// Records a failed settlement through pr_wxsf_bill_abn_write_wct, outside any transaction.
        /// Isplazav5 adds type "1" and the booth id. Errors here are only logged, so CheckOutSum
        /// still returns the original failure to its caller.
        /// </summary>
        public void CheckOutBalanceError(string billno, string payno, string tableno, decimal num_amount, string retmess)
        {
            try
            {
                var param = new DynamicParameters();
                param.Add("@ch_billno", billno);
                param.Add("@ch_payno", payno);
                param.Add("@ch_tableno", tableno);
                param.Add("@num_amount", num_amount);
                param.Add("@memo", retmess);
                if (ClientContext.Current.Isplazav5)
                {
                    param.Add("@type", "1");
                    string boothid = ClientContext.GetBoothId();
                    param.Add("@boothid", boothid);
                }
                Conn.Execute("pr_wxsf_bill_abn_write_wct", param, null, null, CommandType.StoredProcedure);
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wxsf_bill_abn_write_wct", ex);
            }
        }


        /// <summary>
        /// 会员余额处理
        /// </summary>
        /// <param name="payno"></param>
        /// <param name="amt"></param>
        /// <param name="memberJson"></param>
        /// <returns></returns>
        public APIResult CheckOutPay(string payno, decimal amt, string memberJson, string branchno)
        {
            // For product code "isscyms3" nothing is charged, and Data is 0.
            if (ClientContext.Current.ProductCode == "isscyms3")
            {
                return new APIResult() { State = true, Data = 0 };
            }
            else
            {
                MemberInfoMini member = null;

                Decimal realamount = 0;
                try
                {

                    // The member lookup and the price conversion share one catch. Any failure
                    // there, such as bad JSON or a null result from GetMemberMini, returns a fixed
                    // message without logging and before any transaction starts.
                    MemberInfo memberinfo = (MemberInfo)Newtonsoft.Json.JsonConvert.DeserializeObject<MemberInfo>(memberJson);

                    MemberClientService memberClientService = ClientServiceContainer.Instance.GetService<IMemberClientService>() as MemberClientService;
                    // GetMemberMini is called with only the member number. Its result supplies
                    // memberno, amount, realamount and money for the steps below.
                    member = memberClientService.GetMemberMini("", "", memberinfo.memberNo, "");
                    //重新转换计算
                    if (ClientContext.Current.Isplazav5)
                    {
                        // f_m_get_price derives realamount from the member and amt. Other modes
                        // also pass the member's amount and realamount, while Isplazav5 does not.
                        // This converted value, not amt, is deducted from the member's realamount
                        // below and returned as Data.
                        realamount = Conn.ExecuteScalar<decimal>("SELECT dbo.f_m_get_price(@memberno,@amt)", new { memberno = member.memberno, amt }, null, null, CommandType.Text);
                    }
                    else
                    {
                        realamount = Conn.ExecuteScalar<decimal>("SELECT dbo.f_m_get_price(@memberno,@amt,@amount,@realamount)", new { memberno = member.memberno, amt, amount = member.amount, realamount = member.realamount }, null, null, CommandType.Text);
                    }


                }
                catch (Exception)
                {
                    return new APIResult() { State = false, Msg = "会员信息处理失败，无法支付！" };
                }

                Conn.Close();
                Conn.Open();
                var transaction = Conn.BeginTransaction();
                try
                {
                    // The new balances are computed here and sent encrypted through
                    // DESHelper.MemAmountEncrypt. For example, amount 500 with amt 100 gives 400,
                    // and realamount 450 with a converted 90 gives 360.
                    string card_amount = DESHelper.MemAmountEncrypt((member.amount - amt));
                    string card_realamount = DESHelper.MemAmountEncrypt((member.realamount - realamount));
                    string hqflag = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
                    DynamicParameters param = new DynamicParameters();
                    param.Add("@payno", payno);
                    param.Add("@memberno", member.memberno);
                    param.Add("@amt", amt);
                    param.Add("@realamt", realamount);
                    param.Add("@as_hqflag", hqflag);
                    param.Add("@card_amount", card_amount);
                    param.Add("@card_realamount", card_realamount);
                    param.Add("@branchno", branchno);
                    // pre_amount carries the member's money value as read by GetMemberMini, before
                    // this payment.
                    param.Add("@pre_amount", member.money);
                    string boothidstr = "";
                    if (ClientContext.Current.Isplazav5)
                    {
                        string boothid = ClientContext.GetBoothId();
                        param.Add("@boothid", boothid);
                        boothidstr = string.Format("'{0}'", boothid);
                    }

                    var reader = Conn.ExecuteReader("pr_wct_m_checkout_pay", param, transaction, null, CommandType.StoredProcedure);
                    string retcode = "";
                    string retmess = "";
                    while (reader.Read())
                    {
                        retcode = reader.GetString(0);
                        retmess = reader.GetString(1);
                    }
                    reader.Close();
                    // Indexes 10 and 11 put the pre-payment money and the optional quoted booth id
                    // after branchno. In non-Isplazav5 mode the booth part is empty.
                    ClientLogger.Info(string.Format("pr_wct_m_checkout_pay '{0}','{1}',{2},{3},'{4}','{5}','{6}','{7}','{10}'{11} 结果：retcode:{8}:message:{9}", payno, member.memberno, amt, realamount, hqflag, card_amount, card_realamount, branchno, retcode, retmess, member.money, ClientContext.Current.Isplazav5 ? boothidstr : ""));

                    // Only "N" rolls back. Any other code commits and returns the converted
                    // amount.
                    if (retcode == "N")
                    {
                        transaction.Rollback();
                        return new APIResult() { State = false, Msg = retmess };
                    }
                    transaction.Commit();
                    return new APIResult() { State = true, Data = realamount };


                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    ClientLogger.Error("pr_wct_m_checkout_pay", ex);
                    return new APIResult() { State = false, Msg = ex.Message };
                }
                finally
                {
                    Conn.Close();
                }
            }
        }

        /// <summary>
        /// 检查结账后台处理账务
        /// </summary>
        /// <param name="payno"></param>
        /// <param name="kind"></param>
        /// <param name="personnum"></param>
        /// <param name="transaction"></param>
        /// <param name="isRetry"></param>
        /// <returns></returns>
        public APIResult ChechOutBalance(string payno, string kind, int personnum, IDbTransaction transaction, bool isRetry)
        {
            try
            {
                DynamicParameters param = new DynamicParameters();
                param.Add("@payno", payno);
                param.Add("@kind", kind);
                param.Add("@int_people", personnum);
                param.Add("@type", "1");
                // balance_type is "1" for a retry and "0" otherwise, and type is fixed at "1".
                param.Add("@balance_type", isRetry ? "1" : "0");
                ClientLogger.Info(string.Format("pr_wct_checkout_balance '{0}','{1}',{2},'1'，'{3}'", payno, kind, personnum, isRetry ? "1" : "0"));
                var reader = Conn.ExecuteReader("pr_wct_checkout_balance", param, transaction, null, CommandType.StoredProcedure);
                string retcode = "";
                string retmess = "";
                string billno = "";

                string tableno = "";
                string getfoodno = "";
                string cost = "";
                string plusdis = "";
                // Each row overwrites every field, so the last row decides, and payno is replaced
                // by the procedure's column 4. Columns 5 to 7 are read with GetValue and ToStr,
                // while columns 0 to 4 use GetString. Columns 6 and 7 are read only under
                // Isissrestv8.
                while (reader.Read())
                {
                    retcode = reader.GetString(0);
                    retmess = reader.GetString(1);
                    billno = reader.GetString(2);
                    tableno = reader.GetString(3);
                    payno = reader.GetString(4);

                    getfoodno = reader.GetValue(5).ToStr();
                    if (ClientContext.Current.Isissrestv8)
                    {
                        cost = reader.GetValue(6).ToStr();

                        plusdis = reader.GetValue(7).ToStr();
                    }

                }
                reader.Close();

                // The values are joined with "|". For example, getfoodno "12" and billno "B1" give
                // "12|B1". Under Isissrestv8, with cost "80" and plusdis "5", the result is
                // "12|B1|80|5".
                string retdata = getfoodno + "|" + billno;

                string mesg = string.Format("pr_wct_checkout_balance 返回值 retcode:{0},retmess:{1}:billno:{2},tableno:{3},payno:{4},getfoodno:{5}", retcode, retmess, billno, tableno, payno, getfoodno);

                if (ClientContext.Current.Isissrestv8)
                {
                    mesg = mesg + ",cost:" + cost;
                    mesg = mesg + ",plusdis:" + plusdis;
                    retdata = retdata + "|" + cost + "|" + plusdis;
                }
                ClientLogger.Info(mesg);
                // There is no commit or rollback here. The caller owns the transaction and decides
                // based on State.
                if (retcode == "N")
                {
                    return new APIResult() { State = false, Msg = retmess };
                }
                return new APIResult() { State = true, Data = retdata };

            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_checkout_balance", ex);
                return new APIResult() { State = false, Msg = ex.Message };
            }
        }

        /// <summary>
        /// 脱机销售菜品判断当销售菜上限时进行提示
        /// </summary>
        /// <param name="dishno"></param>
        /// <param name="num"></param>
        /// <returns></returns>
        private APIResult DoWarnCheck(string billno, List<cybr_u_tmp_orderdish> dishes)
        {


            // Dishes are packed as dishno^spec^num and joined with "|". For example, dish D1 with
            // spec S and num 2, followed by D2 with spec M and num 1, gives "D1^S^2|D2^M^1".
            StringBuilder stringBuilder = new StringBuilder();
            foreach (var p in dishes)
            {
                if (stringBuilder.Length > 0)
                    stringBuilder.Append("|");
                stringBuilder.AppendFormat("{0}^{1}^{2}", p.dishno, p.spec.ToStr(), p.num.ToStr());
            }
            string dishstr = stringBuilder.ToString();
            APIResult result = new APIResult();
            try
            {
                ClientLogger.Info(string.Format("pr_wct_check_order_detail_saleout '{0}','{1}'",billno, dishstr));
                DynamicParameters param = new DynamicParameters();
                param.Add("@billno", billno);
                param.Add("@dishes", dishstr);
                // The check runs outside any transaction and before anything is written. State is
                // true only when the last row's first column is exactly "Y". No row, or any other
                // value, blocks the order with the returned message.
                var reader = Conn.ExecuteReader("pr_wct_check_order_detail_saleout", param, null, null, CommandType.StoredProcedure);
                string sresult = "";
                string message = "";
                while (reader.Read())
                {
                    sresult = reader.GetString(0);
                    message = reader.GetString(1);
                }
                reader.Close();
                result.State = sresult == "Y" ? true : false;
                result.Msg = message;
            }
            catch (Exception ex)
            {
                // A database error also blocks the order, and the exception message is returned in
                // place of the procedure's message.
                ClientLogger.Error("pr_wct_check_order_detail_saleout", ex);
                result.State = false;
                result.Msg = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// 餐厅线下提交订单
        /// </summary>
        /// <param name="midDishDetailJson">mid数据json</param>
        /// <param name="midMemosJson">做法json</param>
        /// <param name="memberJson">会员信息json</param>
        /// <returns></returns>
        public APIResult Confirm(string midDishDetailJson, string midMemosJson, int int_people, string empno, string uid)
        {
            // ConfirmCheck must pass first. A failing check, or an error inside it, returns its
            // result with nothing deserialized or written.
            var confirmResult = ConfirmCheck(uid);
            if (confirmResult.State)
            {
                // There is no outer try here. A JSON error, or a null dish list reaching
                // DoWarnCheck, throws to the caller instead of becoming State = false.
                List<cybr_u_tmp_orderdish> dishitems = Newtonsoft.Json.JsonConvert.DeserializeObject<List<cybr_u_tmp_orderdish>>(midDishDetailJson);
                List<cybr_u_orderdish_memo> dishmemoitems = Newtonsoft.Json.JsonConvert.DeserializeObject<List<cybr_u_orderdish_memo>>(midMemosJson);

                string billno = "";
                string tableno = "";
                if (dishitems != null)
                {
                    if (dishitems.Count() > 0)
                    {
                        billno = dishitems.FirstOrDefault().billno;
                        tableno = dishitems.FirstOrDefault().tableno;
                    }
                }

                //脱机销售菜品判断当销售菜上限时进行提示
                var warncheck = DoWarnCheck(billno, dishitems);
                if (!warncheck.State)
                {
                    return warncheck;
                }


                APIResult result = new APIResult();
                if (Conn.State == ConnectionState.Open)
                {
                    Conn.Close();
                }
                Conn.Open();
                IDbTransaction transaction = Conn.BeginTransaction();
                try
                {
                    // Memos are deleted and reinserted in every mode here, with no Isplazav5
                    // branch. Dishes go in with kind "1", unlike the kind "0" used by
                    // RequestOfflineDataV2.
                    DeleteDishMemo(billno, tableno, transaction);

                    dishitems.ForEach(p =>
                    {
                        InsertOrderDish(p, "1", empno, transaction);
                    });

                    dishmemoitems.ForEach(p =>
                    {
                        InsertOrderDishMemo(p, transaction);
                    });

                    // Finnish completes the order inside the same transaction. Its "N" result
                    // rolls back every dish and memo inserted above.
                    result = Finnish(billno, int_people, tableno, empno, uid, transaction);
                    if (!result.State)
                    {
                        transaction.Rollback();
                        return result;
                    }

                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    ClientLogger.Error("下单过程处理异常：", ex);
                    return new APIResult() { State = false, Msg = ex.Message };
                }
                finally
                {
                    Conn.Close();
                }
                // After the commit, the upload runs outside the transaction. WaiterConfirm with
                // type "2" is called when empno.IsNotNull() holds. Neither outcome changes the
                // returned result, which is Finnish's.
                APIUtil.Instance.UploadWran();
                #region waiterconfirm
                if (empno.IsNotNull())
                {
                    WaiterConfirm("2", tableno, empno, "");
                }
                #endregion


                return result;
            }
            else
                return confirmResult;

        }

        /// <summary>
        /// Passes the uid key to pr_wct_check_orderfinish. Only a last-row code of "Y" lets Confirm
        /// continue, and an exception becomes State = false with its message.
        /// </summary>
        private APIResult ConfirmCheck(string onlinekey)
        {
            APIResult result = new APIResult();
            try
            {
                ClientLogger.Info(string.Format("pr_wct_check_orderfinish '{0}'", onlinekey));
                DynamicParameters param = new DynamicParameters();
                param.Add("@onlinekey", onlinekey);
                var reader = Conn.ExecuteReader("pr_wct_check_orderfinish", param, null, null, CommandType.StoredProcedure);
                string sresult = "";
                string message = "";
                while (reader.Read())
                {
                    sresult = reader.GetString(0);
                    message = reader.GetString(1);
                }
                reader.Close();
                result.State = sresult == "Y" ? true : false;
                result.Msg = message;
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_check_orderfinish", ex);
                result.State = false;
                result.Msg = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Removes memo rows for a bill and table inside the caller's transaction. There is no
        /// catch, so exceptions propagate and the caller rolls back.
        /// </summary>
        public void DeleteDishMemo(string billno, string tableno, IDbTransaction transaction)
        {
            ClientLogger.Info(string.Format("pr_wct_orderdish_memo_delete '{0}','{1}'", billno, tableno));
            var param = new DynamicParameters();
            param.Add("@billno", billno);
            param.Add("@tableno", tableno);
            Conn.Execute("pr_wct_orderdish_memo_delete", param, transaction, null, CommandType.StoredProcedure);
        }

        /// <summary>
        /// Runs pr_wct_finish with the online key uid inside the caller's transaction. It neither
        /// commits nor closes Conn, leaving both to Confirm. Only "N" fails.
        /// </summary>
        public APIResult Finnish(string billno, int int_people, string tableno, string empno, string uid, IDbTransaction transaction)
        {

            DynamicParameters param = new DynamicParameters();
            param.Add("@billno", billno);
            param.Add("@int_people", int_people);
            param.Add("@tableno", tableno);
            param.Add("@vch_waiter", empno);
            param.Add("@onlinekey", uid);


            ClientLogger.Info(string.Format("pr_wct_finish '{0}',{1},'{2}','{3}' ", billno, int_people, tableno, empno));
            var reader = Conn.ExecuteReader("pr_wct_finish", param, transaction, null, CommandType.StoredProcedure);
            string retcode = "";
            string retmess = "";

            while (reader.Read())
            {
                retcode = reader.GetString(0);
                retmess = reader.GetString(1);

            }
            reader.Close();

            ClientLogger.Info("结果 retcode:" + retcode + "retmess:" + retmess);
            if (retcode == "N")
            {
                return new APIResult() { State = false, Msg = retmess };
            }
            return new APIResult() { State = true };
        }

        /// <summary>
        /// 获取账单明细 优惠
        /// </summary>
        /// <param name="tableno">台号</param>
        /// <param name="kind">账单类型 0 脱机账单 1 正式账单 2外卖账单</param>
        /// <param name="memberno">会员卡号</param>
        /// <param name="isDiscount">是否需要优惠</param>
        /// <returns></returns>
        public APIResult GetOrder(string tableno, string kind, string memberJson, bool isDiscount, string disfav_memo)
        {
            // GetBillNo's State is not checked; its Data goes through ToStr to become billno. For
            // kind "0", GetBillNo also deletes the dishes under that bill and table.
            string billno = GetBillNo(tableno, kind).Data.ToStr();
            MemberInfo member = Newtonsoft.Json.JsonConvert.DeserializeObject<MemberInfo>(memberJson);
            if (member.IsNull()) member = new MemberInfo();
            //预结账 联机账单需要进行优惠活动
            if (isDiscount)
            {
                // With isDiscount set, the order is CheckPay, then TableWaitBalacnce, then
                // OrderDishDis. CheckPay and OrderDishDis return early on failure, while the
                // result of the wait step is not checked.
                var checkret = CheckPay(billno, tableno, kind);
                if (!checkret.State)
                    return checkret;

                //预结账等待预结账处理完成 
                TableWaitBalacnce(billno, tableno);
                //会员优惠
                var diret = OrderDishDis(billno, memberJson, disfav_memo);
                if (!diret.State)
                {
                    return diret;
                }
            }
            // The bill is always read with kind "1", whatever kind was passed in.
            var ret = ReturnOrder(billno, "1", tableno, member);
            return ret;
        }
        /// <summary>
        /// 预结账等待预结账处理完成
        /// </summary>
        /// <param name="billno">账单编号</param>
        /// <param name="tableno">台号</param>
        /// <returns></returns>
        public APIResult TableWaitBalacnce(string billno, string tableno)
        {
            // Runs pr_table_waitbalance_wct with opertype "1" in its own transaction on a reopened
            // Conn. "N" rolls back, and Conn is closed in finally.
            Conn.Close();
            Conn.Open();
            IDbTransaction transaction = Conn.BeginTransaction();
            try
            {
                var param = new DynamicParameters();
                param.Add("@billno", billno);
                param.Add("@tableno", tableno);
                param.Add("@opertype", "1");
                var reader = Conn.ExecuteReader("pr_table_waitbalance_wct", param, transaction, null, CommandType.StoredProcedure);
                string retcode = "";
                string retmess = "";
                while (reader.Read())
                {
                    retcode = reader.GetString(0);
                    retmess = reader.GetString(1);
                }
                reader.Close();
                ClientLogger.Info(string.Format("pr_table_waitbalance_wct '{0}','{1}','1' 结果：retcode:{2}:message:{3}", billno, tableno, retcode, retmess));
                if (retcode == "N")
                {
                    transaction.Rollback();
                    return new APIResult() { State = false, Msg = retmess };
                }
                transaction.Commit();
                return new APIResult() { State = true };

            }
            catch (Exception ex)
            {
                transaction.Rollback();
                ClientLogger.Error("pr_table_waitbalance_wct", ex);
                return new APIResult() { State = false, Msg = ex.Message };
            }
            finally
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// 获取账单自增标识
        /// </summary>
        /// <param name="billno">账单编号</param>
        /// <param name="tableno">台号</param>
        /// <returns></returns>
        public APIResult GetOrderIntId(string billno, string tableno)
        {
            // There is no try/catch, so a failure throws to the caller and Conn is left unclosed.
            // ExecuteScalar<int> gives 0 when the procedure returns no value.
            var param = new DynamicParameters();
            param.Add("@billno", billno);
            param.Add("@tableno", tableno);
            int result = Conn.ExecuteScalar<int>("pr_wct_get_orderintid", param, null, null, CommandType.StoredProcedure);
            Conn.Close();
            ClientLogger.Info(string.Format("pr_wct_get_orderintid '{0}','{1}' 结果:{2}", billno, tableno, result));
            return new APIResult() { State = true, Data = result };
        }

        /// <summary>
        ///  检测调用菜折优惠并且扣减菜折次数
        /// </summary>
        /// <param name="dishFavTicketChecks"></param>
        /// <returns></returns>
        public APIResult DishFavTicketsCheck(List<DishFavTicketCheck> dishFavTicketChecks)
        {
            // Every ticket is checked, even after one fails. flag and msg collect the outcomes,
            // with messages concatenated without a separator, and a single "N" rolls back the
            // whole batch. An empty list commits nothing and returns success.
            bool flag = true;
            string msg = "";
            Conn.Close();
            Conn.Open();
            IDbTransaction transaction = Conn.BeginTransaction();
            string hqorbr = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
            try
            {
                dishFavTicketChecks.ForEach(p =>
                {
                    var param = new DynamicParameters();
                    param.Add("@memberno", p.memberno);
                    param.Add("@hqflag", hqorbr);
                    param.Add("@ch_dishfavno", p.ch_dishfavno);
                    param.Add("@dishno", p.dishno);
                    param.Add("@vch_spec", p.vch_spec);
                    param.Add("@al_dishfavid", p.al_dishfavid);
                    param.Add("@vch_branchno", p.vch_branchno);
                    ClientLogger.Info(string.Format("pr_wct_m_checkout_dishfav_ticket_check '{0}','{1}','{2}','{3}','{4}',{5}", p.memberno, hqorbr, p.ch_dishfavno, p.dishno, p.vch_spec, p.al_dishfavid));
                    var reader = Conn.ExecuteReader("pr_wct_m_checkout_dishfav_ticket_check", param, transaction, null, CommandType.StoredProcedure);
                    string retcode = "";
                    string retmess = "";
                    while (reader.Read())
                    {
                        retcode = reader.GetString(0);
                        retmess = reader.GetString(1);
                    }
                    reader.Close();
                    ClientLogger.Info(string.Format("pr_wct_m_checkout_dishfav_ticket_check 结果：retcode:{0}:message:{1}", retcode, retmess));
                    if (retcode == "N")
                    {
                        flag = false;
                        msg = msg + retmess;
                    }
                });
                if (!flag)
                {
                    transaction.Rollback();
                    return new APIResult() { State = false, Msg = msg };
                }
                transaction.Commit();
                return new APIResult() { State = true };
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                ClientLogger.Error("pr_wct_m_checkout_dishfav_ticket_check", ex);
                return new APIResult() { State = false, Msg = ex.Message };

            }
            finally
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// 新增菜折优惠券
        /// </summary>
        /// <param name="dishFavTicketChecks"></param>
        /// <returns></returns>
        public APIResult OrderDishDishFav(List<OrderDishDishFav> orderDishDishFavs)
        {
            // Uses the same batch pattern as DishFavTicketsCheck. All entries run in one
            // transaction, failures accumulate their messages, and any "N" rolls back every
            // insert.
            bool flag = true;
            string msg = "";
            Conn.Close();
            Conn.Open();
            IDbTransaction transaction = Conn.BeginTransaction();
            string hqorbr = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
            try
            {
                orderDishDishFavs.ForEach(p =>
                {
                    var param = new DynamicParameters();
                    param.Add("@memberno", p.memberno);
                    param.Add("@hqflag", hqorbr);
                    param.Add("@billno", p.billno);
                    param.Add("@tableno", p.tableno);
                    param.Add("@int_id", p.int_id);
                    param.Add("@fav_type", p.fav_type);
                    param.Add("@ticket_amt", p.ticket_amt);
                    param.Add("@ch_dishfavno", p.ch_dishfavno);
                    param.Add("@int_id_fav", p.int_id_fav);
                    param.Add("@num_buyprice", p.num_buyprice);
                    param.Add("@membername", p.membername);
                    param.Add("@vch_typeno", p.vch_typeno);
                    param.Add("@vch_typename", p.vch_typename);
                    param.Add("@vch_tel", p.vch_tel);
                    param.Add("@branchno", p.branchno);
                    ClientLogger.Info(string.Format("pr_wct_orderdish_dishfav '{0}','{1}','{2}','{3}',{4},'{5}',{6},'{7}',{8},{9},'{10}','{11}','{12}','{13}','{14}'", p.memberno, hqorbr,p.billno, p.tableno, p.int_id, p.fav_type, p.ticket_amt, p.ch_dishfavno, p.int_id_fav, p.num_buyprice, p.membername, p.vch_typeno, p.vch_typename, p.vch_tel, p.branchno));
                    var reader = Conn.ExecuteReader("pr_wct_orderdish_dishfav", param, transaction, null, CommandType.StoredProcedure);
                    string retcode = "";
                    string retmess = "";
                    while (reader.Read())
                    {
                        retcode = reader.GetString(0);
                        retmess = reader.GetString(1);
                    }
                    reader.Close();
                    ClientLogger.Info(string.Format("pr_wct_orderdish_dishfav 结果：retcode:{0}:message:{1}", retcode, retmess));
                    if (retcode == "N")
                    {
                        flag = false;
                        msg = msg + retmess;
                    }
                });
                if (!flag)
                {
                    transaction.Rollback();
                    return new APIResult() { State = false, Msg = msg };
                }
                transaction.Commit();
                return new APIResult() { State = true };
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                ClientLogger.Error("pr_wct_orderdish_dishfav", ex);
                return new APIResult() { State = false, Msg = ex.Message };
            }
            finally
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// 检测结算菜折券
        /// </summary>
        /// <param name="checkOutDishFavTicket"></param>
        /// <returns></returns>
        public APIResult CheckOutDishFavTicket(List<CheckOutDishFavTicket> checkOutDishFavTicket)
        {
            // For product code "isscyms3" the ticket check is skipped, and Data is 0.
            if (ClientContext.Current.ProductCode == "isscyms3")
            {
                return new APIResult() { State = true, Data = 0 };
            }
            else
            {


                // Uses the same batch pattern as DishFavTicketsCheck, keyed by payno, flow id and
                // dish-favour id. Any "N" rolls back the whole list.
                bool flag = true;
                string msg = "";
                Conn.Close();
                Conn.Open();
                IDbTransaction transaction = Conn.BeginTransaction();
                string hqorbr = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
                try
                {
                    checkOutDishFavTicket.ForEach(p =>
                    {
                        var param = new DynamicParameters();
                        param.Add("@payno", p.payno);
                        param.Add("@memberno", p.memberno);
                        param.Add("@hqflag", hqorbr);
                        param.Add("@ch_dishfavno", p.ch_dishfavno);
                        param.Add("@ch_branchno", p.ch_branchno);
                        param.Add("@al_flowid", p.al_flowid);
                        param.Add("@al_dishfavid", p.al_dishfavid);
                        ClientLogger.Info(string.Format("pr_wct_m_checkout_dishfav_ticket '{0}','{1}','{2}','{3}','{4}','{5}',{6}", p.payno, p.memberno, hqorbr, p.ch_dishfavno, p.ch_branchno, p.al_flowid, p.al_dishfavid));
                        var reader = Conn.ExecuteReader("pr_wct_m_checkout_dishfav_ticket", param, transaction, null, CommandType.StoredProcedure);
                        string retcode = "";
                        string retmess = "";
                        while (reader.Read())
                        {
                            retcode = reader.GetString(0);
                            retmess = reader.GetString(1);
                        }
                        reader.Close();
                        ClientLogger.Info(string.Format("pr_wct_m_checkout_dishfav_ticket  结果：retcode:{0}:message:{1}", retcode, retmess));
                        if (retcode == "N")
                        {
                            flag = false;
                            msg = msg + retmess;
                        }
                    });
                    if (!flag)
                    {
                        transaction.Rollback();
                        return new APIResult() { State = false, Msg = msg };
                    }
                    transaction.Commit();
                    return new APIResult() { State = true };
                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    ClientLogger.Error("pr_wct_m_checkout_dishfav_ticket", ex);
                    return new APIResult() { State = false, Msg = ex.Message };
                }
                finally
                {
                    Conn.Close();
                }
            }

        }

        /// <summary>
        /// 销售发券
        /// </summary>
        /// <param name="memberno"></param>
        /// <param name="billno"></param>
        /// <param name="tableno"></param>
        /// <param name="payno"></param>
        /// <param name="branchNo"></param>
        /// <param name="query_type"></param>
        /// <returns></returns>
        public APIResult SaleSendTicket(string memberno, string billno, string tableno, string payno, string branchNo, decimal idec_gift)
        {

            // Runs in its own transaction on a reopened Conn. @out_mess is declared as an Output
            // parameter seeded with tableno, and @query_type is "0".
            Conn.Close();
            Conn.Open();
            IDbTransaction transaction = Conn.BeginTransaction();

            try
            {
                string hqorbr = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
                var param = new DynamicParameters();
                param.Add("@memberno", memberno);
                param.Add("@as_hqflag", hqorbr);
                param.Add("@billno", billno);
                param.Add("@tableno", tableno);
                param.Add("@payno", payno);
                param.Add("@branchno", branchNo);
                param.Add("@query_type", "0");
                param.Add("@out_mess", tableno, DbType.String, ParameterDirection.Output);
                param.Add("@idec_gift", idec_gift);
                string retmess1 = param.Get<string>("out_mess");
                ClientLogger.Info(string.Format("pr_wct_m_sale_send_ticket '{0}',{1},'{2}','{3}','{4}','{5}','0','{6}',{7} ", memberno, hqorbr, billno, tableno, payno, branchNo, "", idec_gift));
                // The result comes from the last row of the reader, not from out_mess. Only "N"
                // rolls back.
                var reader = Conn.ExecuteReader("pr_wct_m_sale_send_ticket", param, transaction, null, CommandType.StoredProcedure);
                string retcode = "";
                string retmess = "";
                while (reader.Read())
                {
                    retcode = reader.GetString(0);
                    retmess = reader.GetString(1);
                }
                reader.Close();
                ClientLogger.Info("结果 retcode:" + retcode + "retmess:" + retmess);
                if (retcode == "N")
                {
                    transaction.Rollback();
                    return new APIResult() { State = false, Msg = retmess };
                }
                transaction.Commit();
                return new APIResult() { State = true };
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                ClientLogger.Error("pr_wct_m_sale_send_ticket", ex);
                return new APIResult() { State = false, Msg = ex.Message };
            }
            finally
            {
                Conn.Close();
            }

        }

        /// <summary>
        /// 销售首单发券
        /// </summary>
        /// <param name="memberno"></param>
        /// <param name="billno"></param>
        /// <param name="tableno"></param>
        /// <param name="payno"></param>
        /// <param name="branchNo"></param>
        /// <param name="query_type"></param>
        /// <returns></returns>
        public APIResult SaleFirstSendTicketCheck(string memberno, string billno)
        {

            try
            {
                // A read-only check outside any transaction, which does not close Conn. The code
                // is returned as Data with State true whatever its value, so callers must
                // interpret it themselves.
                string hqorbr = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
                var param = new DynamicParameters();
                param.Add("@memberno", memberno);
                param.Add("@as_hqflag", hqorbr);
                param.Add("@billno", billno);
                ClientLogger.Info(string.Format("pr_wct_m_first_sale_send_ticket_check '{0}',{1},'{2}' ", memberno, hqorbr, billno));
                var reader = Conn.ExecuteReader("pr_wct_m_first_sale_send_ticket_check", param, null, null, CommandType.StoredProcedure);
                string retcode = "";
                string retmess = "";
                while (reader.Read())
                {
                    retcode = reader.GetString(0);
                    retmess = reader.GetString(1);
                }
                reader.Close();
                ClientLogger.Info("结果 retcode:" + retcode + "retmess:" + retmess);

                return new APIResult() { State = true, Data = retcode };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_m_first_sale_send_ticket_check", ex);
                return new APIResult() { State = false, Msg = ex.Message };
            }

        }
        /// <summary>
        /// /销售首发礼金券
        /// </summary>
        public APIResult SaleFirstSendTicket(string memberno, string billno, string tableno, string payno, string branchNo)
        {

            // Follows the same flow as SaleSendTicket, in its own transaction with out_mess seeded
            // from tableno, but without idec_gift.
            Conn.Close();
            Conn.Open();
            IDbTransaction transaction = Conn.BeginTransaction();

            try
            {
                string hqorbr = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
                var param = new DynamicParameters();
                param.Add("@memberno", memberno);
                param.Add("@as_hqflag", hqorbr);
                param.Add("@billno", billno);
                param.Add("@tableno", tableno);
                param.Add("@payno", payno);
                param.Add("@branchno", branchNo);
                param.Add("@query_type", "0");
                param.Add("@out_mess", tableno, DbType.String, ParameterDirection.Output);
                string retmess1 = param.Get<string>("out_mess");
                ClientLogger.Info(string.Format("pr_wct_m_first_sale_send_ticket '{0}','{1}','{2}','{3}','{4}','{5}','0','{6}' ", memberno, hqorbr, billno, tableno, payno, branchNo, ""));
                var reader = Conn.ExecuteReader("pr_wct_m_first_sale_send_ticket", param, transaction, null, CommandType.StoredProcedure);
                string retcode = "";
                string retmess = "";
                while (reader.Read())
                {
                    retcode = reader.GetString(0);
                    retmess = reader.GetString(1);
                }
                reader.Close();
                ClientLogger.Info("结果 retcode:" + retcode + "retmess:" + retmess);
                if (retcode == "N")
                {
                    transaction.Rollback();
                    return new APIResult() { State = false, Msg = retmess };
                }
                transaction.Commit();
                return new APIResult() { State = true };
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                ClientLogger.Error("pr_wct_m_first_sale_send_ticket", ex);
                return new APIResult() { State = false, Msg = ex.Message };
            }
            finally
            {
                Conn.Close();
            }

        }
        /// <summary>
        /// 获取赠送的礼金券对应金额
        /// </summary>
        /// <param name="billno"></param>
        /// <param name="tableno"></param>
        /// <param name="payno"></param>
        /// <returns></returns>
        public APIResult GetGiftAmount(string billno, string tableno, string payno)
        {
            try
            {


                // f_ub_giftamount receives the bill, table and payno, with a fixed fourth argument
                // of "1". A NULL result maps to 0 through ExecuteScalar<decimal>.
                string sql = "SELECT dbo.f_ub_giftamount(@billno,@tableno,@payno,'1')";
                decimal idec_amount = Conn.ExecuteScalar<decimal>(sql, new { billno, tableno, payno });
                ClientLogger.Info(string.Format(@"SELECT dbo.f_ub_giftamount('{0}','{1}','{2}','1')", billno, tableno, payno) + " 计算结果：" + idec_amount.ToString());

                return new APIResult() { State = true, Data = idec_amount };

            }
            catch (Exception ex)
            {
                ClientLogger.Error("f_ub_giftamount", ex);
                return new APIResult() { State = false, Msg = ex.Message };
            }
        }
        /// <summary>
        /// 获取台位状态
        /// </summary>
        /// <returns></returns>
        public APIResult GetTableState(string tableno)
        {
            try
            {
                var param = new DynamicParameters();
                param.Add("@tableno", tableno);
                ClientLogger.Info(string.Format("pr_wct_m_get_table_state '{0}'", tableno));
                // There are three outcomes. "N" loads the tea fee list, and "A" fails with Code
                // 900 and the message. Any other code succeeds, with IsOpen true only for "Y". For
                // example, "N" gives IsOpen false with TeaFee filled, and "Y" gives IsOpen true
                // with TeaFee null.
                var reader = Conn.ExecuteReader("pr_wct_m_get_table_state", param, null, null, CommandType.StoredProcedure);
                string retcode = "";
                string retmess = "";
                while (reader.Read())
                {
                    retcode = reader.GetString(0);
                    retmess = reader.GetString(1);
                }
                reader.Close();

                List<TeaFee> teamfeelst = null;
                if (retcode == "N")
                {
                    teamfeelst = GetTeaFeeList(tableno);
                }
                else if (retcode == "A")
                {
                    return new APIResult() { State = false, Msg = retmess, Code = 900 };
                }

                ClientLogger.Info("结果 retcode:" + retcode + "retmess:" + retmess);
                return new APIResult() { State = true, Data = new TableState() { IsOpen = retcode == "Y", TeaFee = teamfeelst } };

            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_m_get_table_state", ex);
                return new APIResult() { State = false, Msg = ex.Message };
            }
        }
        /// <summary>
        /// 开台获取台位茶水列表
        /// </summary>
        /// <param name="tableno"></param>
        /// <returns></returns>
        public List<TeaFee> GetTeaFeeList(string tableno)
        {
            // There is no try/catch. When called from GetTableState, a failure is turned into
            // State = false by that method's catch.
            var param = new DynamicParameters();
            param.Add("@tableno", tableno);
            ClientLogger.Info(string.Format("pr_wct_m_get_teafee_list '{0}'", tableno));
            var reader = Conn.Query<TeaFee>("pr_wct_m_get_teafee_list", param, null, true, null, CommandType.StoredProcedure).ToList();

            return reader;
        }


        /// <summary>
        /// 服务员确认
        /// </summary>
        /// <param name="type"></param>
        /// <param name="tableno">台号</param>
        /// <param name="empno"></param>
        /// <param name="memo"></param>
        /// <returns></returns>
        public APIResult WaiterConfirm(string type, string tableno, string empno, string memo)
        {
            try
            {
                // The message is taken from column 2 of each row, unlike the column 1 used by the
                // other procedures here. Only "N" fails, and the result is logged only on success.
                var param = new DynamicParameters();
                param.Add("@type", type);
                param.Add("@tableno", tableno);
                param.Add("@operid", empno);
                param.Add("@memo", memo);
                ClientLogger.Info(string.Format("pr_wct_waiter_confirm '{0}','{1}','{2}','{3}',", type, tableno, empno, memo));
                var reader = Conn.ExecuteReader("pr_wct_waiter_confirm", param, null, null, CommandType.StoredProcedure);
                string retcode = "";
                string retmess = "";
                while (reader.Read())
                {
                    retcode = reader.GetString(0);
                    retmess = reader.GetString(2);
                }
                reader.Close();

                if (retcode == "N")
                {
                    return new APIResult() { State = false, Msg = retmess };

                }
                ClientLogger.Info("结果 retcode:" + retcode + "retmess:" + retmess);
                return new APIResult() { State = true };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_waiter_confirm", ex);
                return new APIResult() { State = false, Msg = ex.Message };
            }
        }
        /// <summary>
        /// 根据开台信息获取最小开台时间
        /// </summary>
        /// <param name="tableno"></param>
        /// <returns></returns>
        public APIResult GetMaxCheckDate(string tableno)
        {
            try
            {
                var param = new DynamicParameters();
                param.Add("@tableno", tableno);

                ClientLogger.Info(string.Format("pr_wct_get_max_checkdate '{0}',", tableno));
                // ExecuteScalar<DateTime?> yields null when the procedure returns no value. That
                // null is returned as Data with State true.
                var reader = Conn.ExecuteScalar<DateTime?>("pr_wct_get_max_checkdate", param, null, null, CommandType.StoredProcedure);


                return new APIResult() { State = true, Data = reader };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_get_max_checkdate", ex);
                return new APIResult() { State = false, Msg = ex.Message };
            }
        }

        /// <summary>
        /// 销售批次卡领卡
        /// </summary>
        /// <param name="memberno"></param>
        /// <param name="branchNo"></param>
        /// <returns></returns>
        public APIResult SaleTicketGetDepositNo(string memberno, string branchNo)
        {
            // For product code "isscyms3" no deposit number is requested, and Data stays null.
            if (ClientContext.Current.ProductCode == "isscyms3")
            {
                return new APIResult() { State = true };
            }
            else
            {

                try
                {
                    string hqorbr = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
                    string depositno = "";
                    var param = new DynamicParameters();
                    param.Add("@memberno", memberno);
                    param.Add("@as_hqflag", hqorbr);
                    param.Add("@branchno", branchNo);
                    param.Add("@query_type", "0");
                    param.Add("@depositno", depositno, DbType.String, ParameterDirection.Output);
                    depositno = param.Get<string>("depositno");
                    ClientLogger.Info(string.Format("pr_wct_m_sale_ticket_getdepositno '{0}','{1}','{2}','0','' ", memberno, hqorbr, branchNo));
                    // Data is the first column of the first row, returned through ExecuteScalar,
                    // and it is null when nothing comes back.
                    var reader = Conn.ExecuteScalar<string>("pr_wct_m_sale_ticket_getdepositno", param, null, null, CommandType.StoredProcedure);

                    ClientLogger.Info("结果 retcode:" + reader);

                    return new APIResult() { State = true, Data = reader };
                }
                catch (Exception ex)
                {
                    ClientLogger.Error("pr_wct_m_sale_ticket_getdepositno", ex);
                    return new APIResult() { State = false, Msg = ex.Message };
                }
            }
        }
        /// <summary>
        /// 获取批次卡的使用范围
        /// </summary>
        /// <param name="ch_depositno"></param>
        /// <returns></returns>
        public APIResult GetSaleTicketUseType(string ch_depositno)
        {
            // For product code "isscyms3" the lookup is skipped, and Data stays null.
            if (ClientContext.Current.ProductCode == "isscyms3")
            {
                return new APIResult() { State = true };
            }
            else
            {

                try
                {
                    string sql = "SELECT [dbo].f_get_saleticket_usetype(@ch_depositno)";
                    ClientLogger.Info(string.Format(@"SELECT [dbo].f_get_saleticket_usetype('{0}')", ch_depositno));
                    // The scalar function result is returned as Data, and a NULL result becomes
                    // null.
                    string retusetype = Conn.ExecuteScalar<string>(sql, new { ch_depositno });



                    return new APIResult() { State = true, Data = retusetype };

                }
                catch (Exception ex)
                {
                    ClientLogger.Error("f_get_saleticket_usetype", ex);
                    return new APIResult() { State = false, Msg = ex.Message };
                }
            }
        }

        /// <summary>
        /// 批次卡订阅金额备份
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public APIResult SaleTicketDishTypeAmt(TicketDishTypeAmt model)
        {
            try
            {
                string hqorbr = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
                var param = new DynamicParameters();
                param.Add("@memberno", model.memberno);
                param.Add("@as_hqflag", hqorbr);
                param.Add("@branchno", model.branchno);
                param.Add("@depositno", model.depositno);
                param.Add("@as_tableno", model.tableno);
                param.Add("@payno", model.payno);
                param.Add("@as_billno", model.billno);
                param.Add("@ticket_usetype", model.ticket_usetype);
                ClientLogger.Info(string.Format("pr_wct_m_sale_ticket_dishtype_amt '{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}' ", model.memberno, hqorbr, model.branchno, model.depositno, model.tableno, model.payno, model.billno, model.ticket_usetype));
                // Query is buffered, so every row is read before the method returns. Data holds
                // the resulting TicketDishTypeAmt rows.
                var reader = Conn.Query<TicketDishTypeAmt>("pr_wct_m_sale_ticket_dishtype_amt", param, null, true, null, CommandType.StoredProcedure); ;

                return new APIResult() { State = true, Data = reader };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_m_sale_ticket_dishtype_amt", ex);
                return new APIResult() { State = false, Msg = ex.Message };
            }
        }
        /// <summary>
        /// 批次卡订阅
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public APIResult SaleTicketTask(List<TicketDishTypeAmt> models)
        {
            Conn.Close();
            Conn.Open();
            // One transaction covers everything: a detail row per model with oper_type "0", then
            // one header call using the first model's deposit, member, branch, bill and payno. An
            // empty list leaves model1 null, which throws and rolls back.
            IDbTransaction transaction = Conn.BeginTransaction();
            try
            {
                string hqorbr = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
                models.ForEach(model =>
                {
                    var param = new DynamicParameters();
                    param.Add("@ch_depositno", model.depositno);
                    param.Add("@as_hqflag", hqorbr);
                    param.Add("@branchno", model.branchno);
                    param.Add("@payno", model.payno);
                    param.Add("@oper_type", "0");
                    param.Add("@ch_typeno", model.dishtypeno);
                    param.Add("@num_amount", model.num_amout);
                    param.Add("@ticket_usetype", model.ticket_usetype);
                    ClientLogger.Info(string.Format("pr_wct_ticket_sale_ticket_task_detail '{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}' ", model.depositno, hqorbr, model.branchno, model.payno, "0", model.dishtypeno, model.num_amout, model.ticket_usetype));

                    Conn.Execute("pr_wct_ticket_sale_ticket_task_detail", param, transaction, null, CommandType.StoredProcedure);
                });

                var model1 = models.FirstOrDefault();
                DynamicParameters param1 = new DynamicParameters();
                param1.Add("@ch_depositno", model1.depositno);
                param1.Add("@memberno", model1.memberno);
                param1.Add("@as_hqflag", hqorbr);
                param1.Add("@branchno", model1.branchno);
                param1.Add("@billno", model1.billno);
                param1.Add("@payno", model1.payno);
                param1.Add("@oper_type", "0");
                ClientLogger.Info(string.Format("pr_wct_ticket_sale_ticket_task '{0}','{1}','{2}','{3}','{4}','{5}','{6}' ", model1.depositno, model1.memberno, hqorbr, model1.branchno, model1.billno, model1.payno, "0"));
                Conn.Execute("pr_wct_ticket_sale_ticket_task", param1, transaction, null, CommandType.StoredProcedure);
                transaction.Commit();
                return new APIResult() { State = true };
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                ClientLogger.Error("pr_wct_ticket_sale_ticket_task_detail,pr_wct_ticket_sale_ticket_task", ex);
                return new APIResult() { State = false, Msg = ex.Message };
            }
            finally
            {
                Conn.Close();
            }
        }
        /// <summary>
        /// 销售发券产品处理
        /// </summary>
        /// <returns></returns>
        public APIResult SaleSendTicketProd()
        {
            try
            {
                // @out_mess is sent as an input of "" with query_type "0". Only "N" fails, and the
                // result is logged only on success.
                var param = new DynamicParameters();
                param.Add("@query_type", "0");
                param.Add("@out_mess", "");
                ClientLogger.Info("pr_wct_m_sale_send_ticket_prod '0',''");
                var reader = Conn.ExecuteReader("pr_wct_m_sale_send_ticket_prod", param, null, null, CommandType.StoredProcedure);
                string retcode = "";
                string retmess = "";
                while (reader.Read())
                {
                    retcode = reader.GetString(0);
                    retmess = reader.GetString(1);
                }
                reader.Close();
                if (retcode == "N")
                {
                    return new APIResult() { State = false, Msg = retmess };
                }
                ClientLogger.Info("结果 retcode:" + retcode + "retmess:" + retmess);
                return new APIResult() { State = true };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_m_sale_send_ticket_prod", ex);
                return new APIResult() { State = false, Msg = ex.Message };
            }
        }
    }

}
