/*
 * Wraps a set of stored procedures behind the shop service interface, using the connection Conn
 * supplied by BaseService. Every method follows the same pattern: it builds Dapper parameters,
 * calls one procedure, logs the call, and returns an APIResult. That result carries State true
 * with Data on success, or State false with the exception message. Conn is closed in each finally
 * block, so nothing keeps it open between calls. ShopCheck is the only method with state: it
 * caches its result in a field and fills it once under a lock.
 */
using Dapper;
using log4net;
using Newtonsoft.Json;
using JALVINO.Model;
using JalviNo.Dinner.SocketMiddleware.Interface;
using JalviNo.Dinner.SocketMiddleware.Model;
using JalviNo.Dinner.WCT3.ClientService.Common;
using System;
using System.Data;
using System.Linq;

namespace JalviNo.Dinner.WCT3.ClientService.Services
{
    public class ShopServicecs : BaseService, IShopConfigService
    {
        /// <summary>
        /// Returns the cached version text and queries the procedure only while that text is empty.
        /// Each row adds column 3, then "@", then column 2, with no separator between rows. For
        /// example, rows (col2 "y", col3 "x") and (col2 "q", col3 "p") give "x@yp@q".
        /// </summary>
        public APIResult ShopCheck()
        {
            try
            {
                // The check outside the lock skips locking once the value is filled. The repeated
                // check inside the lock stops a second waiting thread from querying again after
                // the first has filled it.
                if (string.IsNullOrEmpty(clientVersion))
                {
                    lock (LOCK_ITEM)
                    {
                        if (string.IsNullOrEmpty(clientVersion))
                        {
                            // Reset to empty before reading. The rows are gathered in a local and
                            // stored only once all are read, so a failure leaves the value empty.
                            // If the procedure returns no rows, the value stays empty and the next
                            // call queries again.
                            clientVersion = "";
                            var version = "";
                            var parameters = new DynamicParameters();
                            ClientLogger.Info("call pr_wxsf_get_prod_ver");
                            using (IDataReader reader = Conn.ExecuteReader("pr_wxsf_get_prod_ver",
                                parameters, commandType: CommandType.StoredProcedure))
                            {
                                while (reader.Read())
                                {
                                    // GetString throws if a column is null or not a string; the
                                    // catch below then returns State false and leaves
                                    // clientVersion empty.
                                    version += reader.GetString(3);
                                    version += "@";
                                    version += reader.GetString(2);
                                }
                                reader.Close();
                                clientVersion = version;
                            }
                        }
                    }
                }

                // State is true even when no rows came back, in which case Data is the empty
                // string.
                return new APIResult()
                {
                    State = true,
                    Data = clientVersion
                };
            }
            catch (Exception e)
            {
                ClientLogger.Error("pr_wxsf_get_prod_ver", e);
                return new APIResult()
                {
                    State = false,
                    Msg = e.Message
                };
            }
            finally
            {
                // This runs on every path, including the cached path where Conn was never used for
                // a query.
                Conn.Close();
            }
        }

        /// <summary>
        /// Looks up queue entries by table type and queue number. ToList reads all rows before the
        /// finally block closes Conn. The call is logged only after the query succeeds.
        /// </summary>
        public JalviNo.Dinner.SocketMiddleware.Model.APIResult PaiHaoQuery(string typeno, string number)
        {
            try
            {
                DynamicParameters parameters = new DynamicParameters();
                parameters.Add("tabletype", typeno.ToStr());
                parameters.Add("queueno", number.ToStr());
                var list = Conn.Query<JalviNo.Dinner.SocketMiddleware.Model.PaiHaoQuery>("pr_wct_queue_query", parameters, commandType: CommandType.StoredProcedure).ToList();
                ClientLogger.Info(string.Format("pr_wct_queue_query '{0}','{1}'", typeno, number));

                return new JalviNo.Dinner.SocketMiddleware.Model.APIResult()
                {
                    State = true,
                    Data = list
                };
            }
            catch (Exception e)
            {
                ClientLogger.Error("pr_wct_queue_query", e);
                return new JalviNo.Dinner.SocketMiddleware.Model.APIResult()
                {
                    State = false,
                    Msg = e.Message
                };
            }
            finally
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// Takes a queue number through the send procedure. If several rows come back, only the
        /// last row's values are kept. A status of "N" returns State false with the procedure's
        /// message. Any other status returns State true with the queue number, and this includes no
        /// rows at all, where status and the number are both empty.
        /// </summary>
        public JalviNo.Dinner.SocketMiddleware.Model.APIResult PaiHao(string typeno, string sxid, string memberno, string moblie, int persernum)
        {
            try
            {
                DynamicParameters parameters = new DynamicParameters();
                parameters.Add("@sxid", sxid);
                parameters.Add("@MemberNo", memberno);
                parameters.Add("@mobile", moblie);
                parameters.Add("@tabletype", typeno);
                parameters.Add("@person", persernum);

                using (IDataReader reader = Conn.ExecuteReader("pr_wct_queue_send",
                                parameters, commandType: CommandType.StoredProcedure))
                {
                    var status = "";
                    var queueno = "";
                    var message = "";
                    while (reader.Read())
                    {
                        status = reader.GetString(0);
                        queueno = reader.GetString(1);
                        message = reader.GetString(2);
                    }
                    reader.Close();

                    // Placeholder {7} is the person count and sits after the table type, so the
                    // log order differs from the argument order.
                    ClientLogger.Info(string.Format("pr_wct_queue_send '{0}','{1}','{2}','{3}',{7} 结果：{4}:message:{5},number:{6}",
                        sxid, memberno, moblie, typeno, status, message, queueno, persernum));
                    if (status == "N")
                    {
                        return new JalviNo.Dinner.SocketMiddleware.Model.APIResult()
                        {
                            State = false,
                            Msg = message
                        };
                    }
                    else
                    {
                        return new JalviNo.Dinner.SocketMiddleware.Model.APIResult()
                        {
                            State = true,
                            Data = queueno
                        };
                    }
                }
            }
            catch (Exception e)
            {
                ClientLogger.Error("pr_wct_queue_send", e);
                return new JalviNo.Dinner.SocketMiddleware.Model.APIResult()
                {
                    State = false,
                    Msg = e.Message
                };
            }
            finally
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// Registers a fixed address QR code from the model's code, address and short name. A null
        /// model throws inside the try block and comes back as State false.
        /// </summary>
        public APIResult AddWMFixedAddressQrcode(t_wm_fixed_address_qrcode model)
        {
            try
            {
                DynamicParameters parameters = new DynamicParameters();
                parameters.Add("@code", model.code);
                parameters.Add("@address", model.address);
                parameters.Add("@shortname", model.shortname);
                Conn.Execute("pr_wct_add_wm_fixed_address", parameters, commandType: CommandType.StoredProcedure);
                ClientLogger.Info(string.Format("pr_wct_add_wm_fixed_address '{0}','{1}','{2}'",
                    model.code, model.address, model.shortname));
                return new APIResult()
                {
                    State = true
                };
            }
            catch (Exception e)
            {
                ClientLogger.Error("pr_wct_add_wm_fixed_address", e);
                return new APIResult()
                {
                    State = false,
                    Msg = e.Message
                };
            }
            finally
            {
                Conn.Close();
            }
        }


        /// <summary>
        /// Sets the stop state of a fixed address code. The flag is sent to the procedure and
        /// written to the log as "Y" or "N".
        /// </summary>
        public APIResult StopWMFixedAddressQrcode(string code,bool stopflag)
        {
            try
            {
                DynamicParameters parameters = new DynamicParameters();
                parameters.Add("@code", code);
                parameters.Add("@stopflag", stopflag?"Y":"N");
                Conn.Execute("pr_wct_stop_wm_fixed_address", parameters, commandType: CommandType.StoredProcedure);
                ClientLogger.Info(string.Format("pr_wct_stop_wm_fixed_address '{0}','{1}'",
                    code, stopflag ? "Y":"N"));
                return new APIResult()
                {
                    State = true
                };
            }
            catch (Exception e)
            {
                ClientLogger.Error("pr_wct_stop_wm_fixed_address", e);
                return new APIResult()
                {
                    State = false,
                    Msg = e.Message
                };
            }
            finally
            {
                Conn.Close();
            }
        }
        /// <summary>
        /// Held per instance, so each service object fills its own cache on its first ShopCheck
        /// call.
        /// </summary>
        private string clientVersion = "";
        /// <summary>
        /// Static, so one lock is shared by all instances: fills from different instances run one
        /// at a time even though each instance keeps its own value.
        /// </summary>
        private static object LOCK_ITEM = new object();
    }
}
