/*
 * Sends barcode payments, order queries and refunds to the Alipay gateway, and turns each reply
 * into entries in a Hashtable that the caller supplies. Each call follows the same path: it fills
 * a business-content object and serializes it to JSON as biz_content, then adds the common request
 * fields. It signs the dictionary with the PEM private key beside the executable and posts it to
 * the gateway URL from GlobalResource.AlipayConfig. It then deserializes the JSON reply and
 * branches on its code. Results come back as a bool plus Hashtable keys, and GetErrorText turns
 * error codes into display text.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using System.Linq;
using System.Text;
using PayServer.Alipay20.Util;
using static PayServer.Alipay20.Class.PayPost;
using System.Windows.Forms;
using GarroZo.Model;
using static PayServer.Alipay20.Class.PayResponse;
using Jayrock.Json.Conversion;
using GarroZo.Log;
using static PayServer.Alipay20.Class.QueryPost;
using static PayServer.Alipay20.Class.QueryResponse;
using static PayServer.Alipay20.Class.RefundPos;
using GarroZo.Global;
using static PayServer.Alipay20.Class.RefundResponse;
namespace GarroZo.Command
{
    public class AlipayAPI
    {
        /// <summary>
        /// Shared by all the static methods, but only payment and query write to it; refund writes
        /// nothing to the log.
        /// </summary>
        private static LogHelper _log = new LogHelper();
        /// <summary>
        /// 创建阿里支付单
        /// </summary>
        /// <returns></returns>
        public static bool CreateAliOrder(Order or,PayModel _payModel, decimal totalFee, string dynamicId, Hashtable htInfo)
        {
            // Returns true for code 10000 (paid) and for 10003 (waiting for the buyer), and false
            // for any other code, so callers tell the two successes apart by RESULT_CODE. htInfo
            // must not already hold any key this method adds, because Hashtable.Add throws on a
            // duplicate key.
            bool bRet = false;
            // The amount is in yuan with two decimals, so 12.5 becomes "12.50".
            string strTotalFee = totalFee.ToString("f2");
            //支付宝支付 

            Biz_content_trade_pay bizContent = new Biz_content_trade_pay();
            // Sent as an empty list, so no goods lines are reported.
            List<GoodsDetail> lstGoodsDetail = new List<GoodsDetail>();
            // The local order number becomes the merchant trade number that QueryAliOrder later
            // looks up.
            bizContent.out_trade_no = or.fOrderNum;
            // The bar_code scene pairs with auth_code, the code scanned from the buyer's payment
            // screen.
            bizContent.scene = "bar_code";
            bizContent.auth_code = dynamicId;
            bizContent.total_amount = strTotalFee;
            // The same string as total_amount, so the whole sum is marked undiscountable.
            bizContent.undiscountable_amount = strTotalFee;
            bizContent.subject = "扫码支付";
            bizContent.goods_detail = lstGoodsDetail;

            // extend_params carries only the service provider id.
            Extend_params extendParams = new Extend_params();
            extendParams.sys_service_provider_id = "YOUR_SYS_SERVICE_PROVIDER_ID";
            bizContent.extend_params = extendParams;
            //序列化 
            string text = JsonConvert.ExportToString(bizContent);
            //通用入参
            IDictionary<String, String> dicParam = new Dictionary<String, String>();
            dicParam.Add("method", "alipay.trade.pay");
            dicParam.Add("app_id", _payModel.alipayPayConfigInfo.fAppId);
            dicParam.Add("charset", "utf-8");
            dicParam.Add("sign_type", "RSA2");
            dicParam.Add("alipay_public_key", _payModel.alipayPayConfigInfo.fPublicKey);
            // Uses the local clock in the gateway's expected text format.
            dicParam.Add("timestamp", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            dicParam.Add("version", "1.0");
            dicParam.Add("biz_content", text);

            //签名 
            string key = System.IO.Path.Combine(Application.StartupPath, "rsa_private_key.pem");
            // Signs the dictionary as it stands, so the sign entry added next is not part of what
            // is signed, and any parameter added after this point would be left out of the
            // signature.
            string strSign = AlipaySignature.RSASign(dicParam, key, null);
            dicParam.Add("sign", strSign);

            //send http
            _log.WriteInfoFile(@"---------------------支付宝支付入参---------------------");
            StringBuilder sentParams = new StringBuilder();
            foreach (KeyValuePair<string, string> para in dicParam)
            {
                // Every sent parameter, including the public key and the signature, goes to the
                // info log as key:value; pairs.
                sentParams.Append(para.Key + ":" + para.Value + ";");
            }
            _log.WriteInfoFile("Send:" + sentParams);

            WebUtils webUtils = new WebUtils();
            string gatewayUrl = GlobalResource.AlipayConfig["GatewayUrl"];
            // The reply body is taken as JSON text and parsed below.
            string str = webUtils.DoPost(gatewayUrl, dicParam, "utf-8");            

            //解析返回值
            AliPayResponse resq = new AliPayResponse();
            // The reply is read into a wrapper whose alipay_trade_pay_response holds all the
            // fields used below.
            resq = (AliPayResponse)JsonConvert.Import(typeof(AliPayResponse), str);
            string CODE = resq.alipay_trade_pay_response.code;
            string MSG = resq.alipay_trade_pay_response.msg;
            if (CODE.Equals("10000"))
            {
                bRet = true;
                htInfo.Add("RESULT_CODE", CODE);
                // Values are upper-cased before storing. BUYER_LOGON_ID and BUYER_USER_ID both
                // receive buyer_logon_id.
                htInfo.Add("BUYER_LOGON_ID", resq.alipay_trade_pay_response.buyer_logon_id.ToUpper());
                htInfo.Add("BUYER_USER_ID", resq.alipay_trade_pay_response.buyer_logon_id.ToUpper());
                htInfo.Add("OUT_TRADE_NO", resq.alipay_trade_pay_response.out_trade_no.ToUpper());
                htInfo.Add("SEND_PAY_DATE", resq.alipay_trade_pay_response.gmt_payment.ToUpper());
                htInfo.Add("TRADE_NO", resq.alipay_trade_pay_response.trade_no.ToUpper());
                // Spaces are removed from the gateway message.
                htInfo.Add("MESSAGE", resq.alipay_trade_pay_response.msg.Replace(" ", ""));
            }
            else if (CODE.Equals("10003")) // 10003表示需要输入支付密码,主扫该状态不会出现
            {
                // Also counts as success, but no SEND_PAY_DATE is stored because the trade has no
                // payment time yet.
                bRet = true;
                htInfo.Add("RESULT_CODE", CODE);
                htInfo.Add("BUYER_LOGON_ID", resq.alipay_trade_pay_response.buyer_logon_id.ToUpper());
                htInfo.Add("BUYER_USER_ID", resq.alipay_trade_pay_response.buyer_logon_id.ToUpper());
                htInfo.Add("OUT_TRADE_NO", resq.alipay_trade_pay_response.out_trade_no.ToUpper());
                htInfo.Add("TRADE_NO", resq.alipay_trade_pay_response.trade_no.ToUpper());
                htInfo.Add("MESSAGE", resq.alipay_trade_pay_response.msg.Replace(" ", ""));
            }
            else
            {
                // A failure stores the code and the upper-cased sub_msg, and MESSAGE is the
                // literal FAIL.
                bRet = false;
                htInfo.Add("ERROR_CODE", resq.alipay_trade_pay_response.code.ToUpper());
                htInfo.Add("ERROR_DES", resq.alipay_trade_pay_response.sub_msg.ToUpper());
                htInfo.Add("MESSAGE", "FAIL");
            }
            //将数据写入文件            
            StringBuilder receivedInfo = new StringBuilder();
            // Logs whatever htInfo holds, including any entries the caller put there before the
            // call.
            foreach (string key1 in htInfo.Keys)
            {
                receivedInfo.Append(key1 + ":" + Convert.ToString(htInfo[key1]) + ";");
            }

            _log.WriteInfoFile("Receive:" + receivedInfo);
            return bRet;
        }


        /// <summary>
        /// 查询阿里支付单
        /// </summary>
        /// <param name="outTradeNo">商户交易序列号</param>
        /// <returns></returns>
        public static bool QueryAliOrder(string outTradeNo,PayModel _payModel, Hashtable htInfo)
        {
            // Returns true only when the gateway answers 10000 and the trade status is
            // TRADE_SUCCESS. It logs only the received data, not what it sends.
            bool bRet = false;

            //支付宝查询
            Biz_content_query bzq = new Biz_content_query();
            // Looks the trade up by the merchant order number that CreateAliOrder sent as
            // out_trade_no.
            bzq.out_trade_no = outTradeNo;
            // 序列化
            string text = JsonConvert.ExportToString(bzq);

            // 通用入参
            IDictionary<String, String> dicParam = new Dictionary<String, String>();
            dicParam.Add("method", "alipay.trade.query");
            dicParam.Add("app_id", _payModel.alipayPayConfigInfo.fAppId);
            dicParam.Add("charset", "utf-8");
            dicParam.Add("sign_type", "RSA2");
            dicParam.Add("alipay_public_key", _payModel.alipayPayConfigInfo.fPublicKey);
            dicParam.Add("timestamp", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            dicParam.Add("version", "1.0");
            dicParam.Add("biz_content", text);

            // 签名 
            string key = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "rsa_private_key.pem");
            string strSign = AlipaySignature.RSASign(dicParam, key, null);
            dicParam.Add("sign", strSign);

            // Send Http
            WebUtils webUtils = new WebUtils();
            string gatewayUrl = GlobalResource.AlipayConfig["GatewayUrl"];
            string str = webUtils.DoPost(gatewayUrl, dicParam, "utf-8");

            //解析返回值
            AliQueryResponse resq = new AliQueryResponse();
            resq = (AliQueryResponse)JsonConvert.Import(typeof(AliQueryResponse), str);
            string CODE = resq.alipay_trade_query_response.code;
            string SUB_CODE = resq.alipay_trade_query_response.sub_code;
            string SUB_MSG = resq.alipay_trade_query_response.sub_msg;
            if (CODE.Equals("10000"))
            {
                string TRADE_STATUS = resq.alipay_trade_query_response.trade_status;
                // Any other status returns false and adds nothing to htInfo, so the caller sees no
                // error keys for that case.
                if (TRADE_STATUS.Equals("TRADE_SUCCESS"))
                {
                    bRet = true;
                    htInfo.Add("RESULT_CODE", CODE);
                    htInfo.Add("BUYER_LOGON_ID", resq.alipay_trade_query_response.buyer_logon_id.ToUpper());
                    htInfo.Add("BUYER_USER_ID", resq.alipay_trade_query_response.buyer_logon_id.ToUpper());
                    htInfo.Add("OUT_TRADE_NO", resq.alipay_trade_query_response.out_trade_no.ToUpper());
                    // Here the time comes from send_pay_date, where payment uses gmt_payment.
                    htInfo.Add("SEND_PAY_DATE", resq.alipay_trade_query_response.send_pay_date.ToUpper());
                    htInfo.Add("TRADE_NO", resq.alipay_trade_query_response.trade_no.ToUpper());
                }
                else
                {
                    bRet = false;
                }                
            }
            else
            {
                string TRADE_STATUS = resq.alipay_trade_query_response.trade_status;
                // Logs the raw code, sub code, sub message and trade status before htInfo is
                // touched.
                _log.WriteInfoFile("支付宝查询Receive3:" + CODE + "/" + SUB_CODE + "/" + SUB_MSG + "/" + TRADE_STATUS);
                bRet = false;
                // Unlike the success path, these keys are checked first. A htInfo that already
                // carries them keeps the old values instead of throwing.
                if (htInfo.Contains("ERROR_CODE"))
                {                    
                    _log.WriteInfoFile("支付宝查询Receive1:" + Convert.ToString(htInfo["ERROR_CODE"]));
                }
                else
                {
                    htInfo.Add("ERROR_CODE", resq.alipay_trade_query_response.code.ToUpper());
                    _log.WriteInfoFile("支付宝查询Receive2:" + Convert.ToString(htInfo["ERROR_CODE"]));
                }
                if (htInfo.Contains("ERROR_DES"))
                {

                }
                else
                {
                    // The description is taken from msg here, while a failed payment stores
                    // sub_msg.
                    htInfo.Add("ERROR_DES", resq.alipay_trade_query_response.msg.ToUpper());
                }
                
            }

            // 将数据写入文件
            StringBuilder receivedInfo = new StringBuilder();
            foreach (string key1 in htInfo.Keys)
            {
                receivedInfo.Append(key1 + ":" + Convert.ToString(htInfo[key1]) + ";");
            }
            _log.WriteInfoFile("支付宝查询Receive:" + receivedInfo);
            return bRet;
        }

        /// <summary>
        /// 支持宝支付失败后返回代码转换
        /// </summary>
        /// <param name="strErrorCode">要转的对象</param>
        /// <returns></returns>
        public static string GetErrorText(string strErrorCode)
        {
            string strErrorDes = string.Empty;
            // Matches the exact code string. "-1" is a local code meaning no Alipay configuration.
            // Any unlisted code, including null, falls to the default text.
            switch (strErrorCode)
            {
                case "-1":
                    strErrorDes = "没有配置支付宝信息";
                    break;
                case "ILLEGAL_SIGN":
                    strErrorDes = "签名不正确";
                    break;
                case "ILLEGAL_DYN_MD5_KEY":
                    strErrorDes = "动态密钥信息错误";
                    break;
                case "ILLEGAL_ENCRYPT":
                    strErrorDes = "加密不正确";
                    break;
                case "ILLEGAL_ARGUMENT":
                    strErrorDes = "参数不正确";
                    break;
                case "ILLEGAL_SERVICE":
                    strErrorDes = "Service参数不正确";
                    break;
                case "ILLEGAL_USER":
                    strErrorDes = "用户ID不正确";
                    break;
                case "ILLEGAL_PARTNER":
                    strErrorDes = "合作伙伴ID不正确";
                    break;
                case "ILLEGAL_EXTERFACE":
                    strErrorDes = "接口配置不正确";
                    break;
                case "ILLEGAL_PARTNER_EXTERFACE":
                    strErrorDes = "合作伙伴接口信息不正确";
                    break;
                case "ILLEGAL_SECURITY_PROFILE":
                    strErrorDes = "未找到匹配的密钥配置";
                    break;
                case "ILLEGAL_AGENT":
                    strErrorDes = "代理ID不正确";
                    break;
                case "ILLEGAL_SIGN_TYPE":
                    strErrorDes = "签名类型不正确";
                    break;
                case "ILLEGAL_CHARSET":
                    strErrorDes = "字符集不合法";
                    break;
                case "HAS_NO_PRIVILEGE":
                    strErrorDes = "无权访问";
                    break;
                case "INVALID_CHARACTER_SET":
                    strErrorDes = "字符集无效";
                    break;
                case "SYSTEM_ERROR":
                    strErrorDes = "支付宝系统错误";
                    break;
                case "SESSION_TIMEOUT":
                    strErrorDes = "session超时";
                    break;
                case "ILLEGAL_TARGET_SERVICE":
                    strErrorDes = "错误的target_service";
                    break;
                case "ILLEGAL_ACCESS_SWITCH_SYSTEM":
                    strErrorDes = "partner不允许访问该类型的系统";
                    break;
                case "EXTERFACE_IS_CLOSED":
                    strErrorDes = "partner接口已关闭";
                    break;
                default:
                    strErrorDes = "未知错误代码";
                    break;
            }
            return strErrorDes;
        }

        public static bool CreateAliRefund(string tradeNo, string outRefundNo, decimal refundFee, Hashtable htInfo)
        {
            // Finds the trade by Alipay's trade number rather than the merchant order number.
            // Unlike the other calls, it takes the app id from GlobalResource.AlipayConfig instead
            // of a PayModel, sends no alipay_public_key, signs with sign_type RSA and writes
            // nothing to the log.
            bool bRet = false;
            // The refund is in yuan with two decimals, so 8 becomes "8.00".
            string strRefundFee = refundFee.ToString("f2");

            //支付宝退款
            Biz_content_trade_Refund btr = new Biz_content_trade_Refund();
            //送支付宝交易序列号
            btr.trade_no = tradeNo;
            //送退款流水号
            btr.out_request_no = outRefundNo;
            //送退款金额，单位为元
            btr.refund_amount = strRefundFee;

            //序列化
            string text = JsonConvert.ExportToString(btr);

            //通用入参
            IDictionary<String, String> dicParam = new Dictionary<String, String>();
            dicParam.Add("method", "alipay.trade.refund");
            dicParam.Add("app_id", GlobalResource.AlipayConfig["Appid"].ToString());
            dicParam.Add("charset", "utf-8");
            dicParam.Add("sign_type", "RSA");
            dicParam.Add("timestamp", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            dicParam.Add("version", "1.0");
            dicParam.Add("biz_content", text);

            //签名
            string key = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "rsa_private_key.pem");
            string strSign = AlipaySignature.RSASign(dicParam, key, null);
            dicParam.Add("sign", strSign);

            //send http
            WebUtils webUtils = new WebUtils();
            string gatewayUrl = GlobalResource.AlipayConfig["GatewayUrl"];
            string str = webUtils.DoPost(gatewayUrl, dicParam, "utf-8");

            //解析返回值
            AliRefundResponse resq = new AliRefundResponse();
            resq = (AliRefundResponse)JsonConvert.Import(typeof(AliRefundResponse), str);
            string CODE = resq.alipay_trade_refund_response.code;
            if (CODE.Equals("10000"))
            {
                bRet = true;
                htInfo.Add("RESULT_CODE", CODE);
                htInfo.Add("BUYER_LOGON_ID", resq.alipay_trade_refund_response.buyer_logon_id.ToUpper());
                htInfo.Add("BUYER_USER_ID", resq.alipay_trade_refund_response.buyer_logon_id.ToUpper());
                // OUT_TRADE_NO holds the refund number passed in, not a value read from the reply.
                htInfo.Add("OUT_TRADE_NO", outRefundNo);
                htInfo.Add("TRADE_NO", resq.alipay_trade_refund_response.trade_no.ToUpper());
            }
            else
            {
                bRet = false;
                htInfo.Add("ERROR_CODE", resq.alipay_trade_refund_response.code.ToUpper());
                // Any code other than 10000 stores the code and the upper-cased msg. No MESSAGE
                // key is added here.
                htInfo.Add("ERROR_DES", resq.alipay_trade_refund_response.msg.ToUpper());
            }
            return bRet;
        }
    }
}
