/*
 * Client-side handlers for IntegralMall orders. One method pushes an order to the database through
 * pr_wct_push_wx_sim_order. The other two read back a single order, or a user's order list,
 * through query procedures. Each method runs its procedure with Dapper parameters on the shared
 * Conn from BaseService and wraps the outcome in an APIResult. On any exception, each method logs
 * it and returns State false with the exception message. When the IsDebug app setting is "1", the
 * push also logs an EXEC statement built from the order's fields.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using Dapper;
using JalviNo.Dinner.SocketMiddleware.Interface;
using JalviNo.Dinner.SocketMiddleware.Model;
using JalviNo.Dinner.WCT3.ClientMiddleWare;

namespace JalviNo.Dinner.WCT3.ClientService.Services
{
    public class IntegralMallClientService : BaseService, IIntegralMallClientService, JALVINO.BCP.ISocketServiceBase
    {
        /// <summary>
        /// 推送微信下单数据
        /// </summary>
        /// <param name="pushWxSimOrder"></param>
        /// <returns></returns>
        public APIResult CreateOrderNoPay(WxSimMiddleOrder pushWxSimOrder)
        {
            try
            {
             // A missing IsDebug key gives null, which fails the comparison, so the debug log is
             // skipped.
             string IsDebug = System.Configuration.ConfigurationManager.AppSettings["IsDebug"]?.ToString();
            if (IsDebug == "1")
            {

                // The format fills 25 placeholders, {0} to {24}, with the same values and in the
                // same order as the parameters below, giving a readable EXEC statement for the
                // call. This string is only written to the log and is never executed.
                ClientLogger.Info(string.Format(@"EXEC dbo.pr_wct_push_wx_sim_order
              @order_sn='{0}', --订单编号
    @memberNo='{1}',--会员编号
    @customer_name='{2}',--下单人姓名
    @customer_tel='{3}',--下单人电话
    @shipping_user='{4}',--收货人名称
    @province='{5}',--省，
    @city='{6}',--市，
    @district='{7}',--区
    @address='{8}',--地址
    @payment_method='{9}',--支付方式：1现金，2余额(储值卡)，3网银，4支付宝，5微信,6积分,7思迅pay
    @order_money='{10}',--订单金额
    @district_money='{11}',--优惠金额
    @shipping_money='{12}',--运费金额
    @payment_money='{13}',--支付金额
    @order_point='{14}',--支付积分
    @created='{15}',--下单时间
    @pay_time='{16}',--支付时间
    @spu_id='{17}',--商品编号、礼品编号
    @sku_id='{18}',
    @product_cnt='{19}',--购买商品数量
    @product_price='{20}',--购买商品单价
    @product_point='{21}',--商品分摊积分
    @product_snapshot='{22}',--商品快照
    @remark='{23}',
    @out_tradeno='{24}'",
                      pushWxSimOrder.order_sn,
                        pushWxSimOrder.member_no,
                        pushWxSimOrder.customer_name,
                        pushWxSimOrder.customer_tel,
                        pushWxSimOrder.shipping_user,
                        pushWxSimOrder.province,
                        pushWxSimOrder.city,
                        pushWxSimOrder.district,
                        pushWxSimOrder.address,
                        pushWxSimOrder.payment_method,
                        pushWxSimOrder.order_money,
                        pushWxSimOrder.district_money,
                        pushWxSimOrder.shipping_money,
                        pushWxSimOrder.payment_money,
                        pushWxSimOrder.order_point,
                        pushWxSimOrder.created,
                        pushWxSimOrder.pay_time,
                        pushWxSimOrder.spu_id,
                        pushWxSimOrder.sku_id,
                        pushWxSimOrder.product_cnt,
                        pushWxSimOrder.product_price,
                        pushWxSimOrder.product_point,
                        pushWxSimOrder.product_snapshot,
                        pushWxSimOrder.remark,
                        pushWxSimOrder.out_trade_no
                    ));
                }
                // Parameter names must match the procedure's. Note that member_no is sent as
                // @memberNo and out_trade_no as @out_tradeno, so renaming a name on either side
                // breaks that binding.
                DynamicParameters dp = new DynamicParameters();
                dp.Add("@order_sn", pushWxSimOrder.order_sn);
                dp.Add("@memberNo", pushWxSimOrder.member_no);
                dp.Add("@customer_name", pushWxSimOrder.customer_name);
                dp.Add("@customer_tel", pushWxSimOrder.customer_tel);
                dp.Add("@shipping_user", pushWxSimOrder.shipping_user);
                dp.Add("@province", pushWxSimOrder.province);
                dp.Add("@city", pushWxSimOrder.city);
                dp.Add("@district", pushWxSimOrder.district);
                dp.Add("@address", pushWxSimOrder.address);
                dp.Add("@payment_method", pushWxSimOrder.payment_method);
                dp.Add("@order_money", pushWxSimOrder.order_money);
                dp.Add("@district_money", pushWxSimOrder.district_money);
                dp.Add("@shipping_money", pushWxSimOrder.shipping_money);
                dp.Add("@payment_money", pushWxSimOrder.payment_money);
                dp.Add("@order_point", pushWxSimOrder.order_point);
                dp.Add("@created", pushWxSimOrder.created);
                dp.Add("@pay_time", pushWxSimOrder.pay_time);
                dp.Add("@spu_id", pushWxSimOrder.spu_id);
                dp.Add("@sku_id", pushWxSimOrder.sku_id);
                dp.Add("@product_cnt", pushWxSimOrder.product_cnt);
                dp.Add("@product_price", pushWxSimOrder.product_price);
                dp.Add("@product_point", pushWxSimOrder.product_point);
                dp.Add("@product_snapshot", pushWxSimOrder.product_snapshot);
                dp.Add("@remark", pushWxSimOrder.remark);
                dp.Add("@out_tradeno", pushWxSimOrder.out_trade_no);
                // The procedure is expected to return rows of two string columns, a code and a
                // message. GetString throws if a value is NULL or not a string, and that exception
                // lands in the catch below.
                IDataReader dr = Conn.ExecuteReader("pr_wct_push_wx_sim_order", dp, commandType: CommandType.StoredProcedure);
                string retcode = "";
                string retmess = "";
                // If several rows come back, only the last row's values are kept. With no rows,
                // both stay empty, which is treated as success below.
                while (dr.Read())
                {
                    retcode = dr.GetString(0);
                    retmess = dr.GetString(1);
                }
                // The reader is closed before the result is built, so the shared connection has no
                // open reader left on it.
                dr.Close();
                ClientLogger.Info(string.Format("pr_wct_push_wx_sim_order retcode:{0} retmess:{1}", retcode, retmess));
                // Only the exact code "N" counts as failure. Any other code, including an empty
                // one, gives State true with no message or data.
                if (retcode == "N")
                {
                    return new APIResult
                    {
                        State = false,
                        Msg = retmess,
                        Data = retcode
                    };
                }
                return new APIResult
                {
                    State = true
                };
            }
            catch (Exception ex)
            {
                // The procedure name is used as the log message, so failures of this call can be
                // told apart in the log.
                ClientLogger.Error("pr_wct_push_wx_sim_order", ex);
                return new APIResult
                {
                    State = false,
                    Msg = ex.Message
                };
            }
        }
         
        /// <summary>
        /// 订单明细
        /// </summary>
        /// <returns>The order detail.</returns>
        /// <param name="order_sn">Order sn.</param>
        public APIResult GetOrderDetail(string order_sn)
        {
            try
            {
                DynamicParameters dp = new DynamicParameters();
                
                // Unlike the push, this name is added without @; Dapper's DynamicParameters strips
                // a leading @, so both forms bind the same way.
                dp.Add("order_sn", order_sn);
                // FirstOrDefault means an unknown order_sn still gives State true, with Data null.
                // Callers must check Data, not State, to detect a missing order.
                var order = Conn.Query<WxSimMiddleOrder>("pr_wct_query_wx_sim_order", dp, commandType: CommandType.StoredProcedure).FirstOrDefault();

                return new APIResult
                {
                    State = true,
                    Data = order
                };


            }
            catch (Exception e)
            {
                ClientLogger.Error("", e);
                return new APIResult
                {
                    State = false,
                    Msg = e.Message
                };
            }

        }
 
        /// <summary>
        /// Null dates are passed as NULL parameters, and the procedure decides how an open range is
        /// handled.
        /// </summary>
        public APIResult GetOrders(string userid, DateTime? begindata, DateTime? enddata)
        {
            try
            {
                DynamicParameters dp = new DynamicParameters();

                dp.Add("userid", userid);
                dp.Add("begindata", begindata);
                dp.Add("enddata", enddata);

                // The franchisee number is added only when Iscyms3 is set. The procedure therefore
                // receives calls both with and without @franchiseesNo.
                if (ClientContext.Current.Iscyms3)
                {
                    dp.Add("@franchiseesNo", ClientContext.Current.FracnchNo);
                }
                // Dapper's Query buffers by default, so all rows are read before returning and
                // Data holds an in-memory sequence of orders.
                var order =
                    Conn.Query<WxSimMiddleOrder>("pr_wct_query_wx_sim_orderList", dp,
                        commandType: CommandType.StoredProcedure);

                return new APIResult
                {
                    State = true,
                    Data = order
                };
            }
            catch (Exception e)
            {
                // The log message is empty, so only the exception itself identifies the failing
                // call.
                ClientLogger.Error("", e);
                return new APIResult
                {
                    State = false,
                    Msg = e.Message
                };
            }
        }
    }
}
