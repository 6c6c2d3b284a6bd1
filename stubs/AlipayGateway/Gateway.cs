// Stand-in for the Alipay open-platform gateway (gateway.do) that part 007's AlipayAPI posts to
// through WebUtils.DoPost. It takes the form-encoded request, checks its RSA (SHA1) or RSA2
// (SHA256) signature with the public key registered for the app_id, and keeps the trades:
// alipay.trade.pay (bar_code), alipay.trade.query and alipay.trade.refund, paid from the buyers'
// payment codes it holds. Start: mono AlipayGateway.exe [--port 18008] [--data FILE] [--seed FILE]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;

namespace AlipayGateway
{
    public class App
    {
        public string app_id;
        /// <summary>PEM public key of the app's signing key pair.</summary>
        public string publicKey;
    }

    public class Buyer
    {
        public string auth_code;
        public string buyer_logon_id;
        public decimal balance;
        /// <summary>The buyer must confirm on the phone: pay answers 10003, the next query settles.</summary>
        public bool needPassword;
        public bool declines;
    }

    public class Trade
    {
        public string app_id, out_trade_no, trade_no, auth_code, buyer_logon_id, trade_status, gmt_payment, subject;
        public decimal total_amount, refunded;
        public List<string> refundRequests = new List<string>();
    }

    public class GatewayStore
    {
        public List<App> apps = new List<App>();
        public List<Buyer> buyers = new List<Buyer>();
        public List<Trade> trades = new List<Trade>();
        public int sequence;

        public static GatewayStore Load(string path)
        {
            return string.IsNullOrEmpty(path) || !File.Exists(path) ? new GatewayStore() : JsonConvert.DeserializeObject<GatewayStore>(File.ReadAllText(path));
        }

        public void Save(string path)
        {
            if (!string.IsNullOrEmpty(path)) File.WriteAllText(path, JsonConvert.SerializeObject(this, Formatting.Indented));
        }
    }

    public sealed class Gateway : IDisposable
    {
        HttpListener _listener;
        readonly string _dataFile;
        public GatewayStore Store { get; private set; }
        public int Port { get; private set; }
        /// <summary>The address to give AlipayAPI as its gateway setting.</summary>
        public string GatewayUrl { get { return "http://127.0.0.1:" + Port + "/gateway.do?charset=utf-8"; } }

        public Gateway(GatewayStore store = null, string dataFile = null)
        {
            Store = store ?? new GatewayStore();
            _dataFile = dataFile;
        }

        public void Start(int port)
        {
            Port = port;
            _listener = new HttpListener();
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            _listener.Start();
            var listener = _listener;
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = listener.GetContext(); } catch (Exception) { return; }
                    ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
                }
            }) { IsBackground = true, Name = "AlipayGateway" }.Start();
        }

        public void Stop()
        {
            if (_listener == null) return;
            try { _listener.Stop(); _listener.Close(); } catch (ObjectDisposedException) { }
            _listener = null;
        }

        public void Dispose() { Stop(); }

        void Serve(HttpListenerContext ctx)
        {
            // A worker thread must not let an exception out: it would end the whole process.
            try
            {
                string body;
                using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
                // Only the form body is read, so parameters in the query string, such as the
                // charset in GatewayUrl, are ignored; the real gateway also takes parameters from
                // the URL.
                var form = System.Web.HttpUtility.ParseQueryString(body, Encoding.UTF8);
                var parameters = form.AllKeys.Where(k => k != null).ToDictionary(k => k, k => form[k]);
                string answer;
                lock (Store) answer = Handle(parameters);
                var data = Encoding.UTF8.GetBytes(answer);
                ctx.Response.ContentType = "text/html;charset=utf-8";
                ctx.Response.ContentLength64 = data.Length;
                ctx.Response.OutputStream.Write(data, 0, data.Length);
                ctx.Response.OutputStream.Close();
            }
            catch (Exception)
            {
                try { ctx.Response.StatusCode = 500; ctx.Response.Close(); } catch (Exception) { }
            }
        }

        /// <summary>The gateway's answer to one request: {"&lt;method&gt;_response": {...}}.</summary>
        public string Handle(IDictionary<string, string> p)
        {
            string method;
            p.TryGetValue("method", out method);
            string responseName = (method ?? "alipay.error").Replace('.', '_') + "_response";
            JObject result;
            string appId;
            p.TryGetValue("app_id", out appId);
            var app = Store.apps.Find(a => a.app_id == appId);
            if (app == null) result = Error("40002", "Invalid Arguments", "isv.invalid-app-id", "无效的AppID参数");
            else if (!Verify(p, app.publicKey)) result = Error("40002", "Invalid Arguments", "isv.invalid-signature", "验签出错");
            else
            {
                JObject biz;
                try { biz = JObject.Parse(p.ContainsKey("biz_content") ? p["biz_content"] : "{}"); }
                catch (JsonException) { biz = null; }
                if (biz == null) result = Error("40002", "Invalid Arguments", "isv.invalid-parameter", "biz_content无效");
                else
                    switch (method)
                    {
                        case "alipay.trade.pay": result = Pay(appId, biz); break;
                        case "alipay.trade.query": result = Query(biz); break;
                        case "alipay.trade.refund": result = Refund(biz); break;
                        default: result = Error("40002", "Invalid Arguments", "isv.invalid-method", "不存在的方法名"); break;
                    }
                Store.Save(_dataFile);
            }
            // The reply has no sign field next to the response object, unlike the real gateway,
            // which signs each reply with Alipay's key.
            return new JObject { [responseName] = result }.ToString(Formatting.None);
        }

        /// <summary>The signature over the sorted "key=value&amp;…" of the non-empty parameters other than sign.</summary>
        public static bool Verify(IDictionary<string, string> p, string publicKeyPem)
        {
            string sign, type;
            // A request without a sign is answered as a bad signature (isv.invalid-signature); the
            // real gateway answers it as a missing argument, 40001 isv.missing-signature.
            if (!p.TryGetValue("sign", out sign) || string.IsNullOrEmpty(sign)) return false;
            p.TryGetValue("sign_type", out type);
            string content = string.Join("&", p.Where(kv => kv.Key != "sign" && !string.IsNullOrEmpty(kv.Value))
                .OrderBy(kv => kv.Key, StringComparer.Ordinal).Select(kv => kv.Key + "=" + kv.Value));
            try
            {
                var key = (AsymmetricKeyParameter)new PemReader(new StringReader(publicKeyPem)).ReadObject();
                var signer = SignerUtilities.GetSigner(type == "RSA2" ? "SHA256withRSA" : "SHA1withRSA");
                signer.Init(false, key);
                var bytes = Encoding.UTF8.GetBytes(content);
                signer.BlockUpdate(bytes, 0, bytes.Length);
                return signer.VerifySignature(Convert.FromBase64String(sign));
            }
            catch (Exception) { return false; }
        }

        static JObject Error(string code, string msg, string subCode, string subMsg)
        {
            return new JObject { ["code"] = code, ["msg"] = msg, ["sub_code"] = subCode, ["sub_msg"] = subMsg };
        }

        static string Amount(decimal v) { return v.ToString("0.00", CultureInfo.InvariantCulture); }

        static JObject TradeFields(Trade t, string code, string msg)
        {
            return new JObject
            {
                ["code"] = code, ["msg"] = msg, ["trade_no"] = t.trade_no, ["out_trade_no"] = t.out_trade_no,
                ["buyer_logon_id"] = t.buyer_logon_id, ["total_amount"] = Amount(t.total_amount),
            };
        }

        JObject Pay(string appId, JObject biz)
        {
            string outTradeNo = (string)biz["out_trade_no"], authCode = (string)biz["auth_code"];
            decimal amount;
            if (string.IsNullOrEmpty(outTradeNo) || !decimal.TryParse((string)biz["total_amount"], NumberStyles.Number, CultureInfo.InvariantCulture, out amount) || amount <= 0)
                return Error("40004", "Business Failed", "ACQ.INVALID_PARAMETER", "参数无效");
            var old = Store.trades.Find(t => t.out_trade_no == outTradeNo);
            if (old != null && old.trade_status == "TRADE_SUCCESS") return Error("40004", "Business Failed", "ACQ.TRADE_HAS_SUCCESS", "交易已被支付");
            var buyer = Store.buyers.Find(b => b.auth_code == authCode);
            if (buyer == null) return Error("40004", "Business Failed", "ACQ.PAYMENT_AUTH_CODE_INVALID", "付款码无效,请顾客刷新付款码后重新收款");
            if (buyer.balance < amount) return Error("40004", "Business Failed", "ACQ.BUYER_BALANCE_NOT_ENOUGH", "买家余额不足");
            Store.trades.Remove(old);
            Store.sequence++;
            var trade = new Trade
            {
                app_id = appId, out_trade_no = outTradeNo, auth_code = authCode, buyer_logon_id = buyer.buyer_logon_id, total_amount = amount,
                subject = (string)biz["subject"], trade_no = DateTime.Now.ToString("yyyyMMdd") + Store.sequence.ToString("D10"),
            };
            Store.trades.Add(trade);
            if (buyer.needPassword)
            {
                trade.trade_status = "WAIT_BUYER_PAY";
                return TradeFields(trade, "10003", "order success pay inprocess");
            }
            Settle(trade, buyer);
            var reply = TradeFields(trade, "10000", "Success");
            reply["gmt_payment"] = trade.gmt_payment;
            reply["receipt_amount"] = Amount(amount);
            return reply;
        }

        static void Settle(Trade trade, Buyer buyer)
        {
            buyer.balance -= trade.total_amount;
            trade.trade_status = "TRADE_SUCCESS";
            trade.gmt_payment = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>A query; a trade waiting for the buyer is answered by then (paid, or closed if the buyer declines or cannot pay).</summary>
        JObject Query(JObject biz)
        {
            string outTradeNo = (string)biz["out_trade_no"], tradeNo = (string)biz["trade_no"];
            var trade = Store.trades.Find(t => (outTradeNo != null && t.out_trade_no == outTradeNo) || (tradeNo != null && t.trade_no == tradeNo));
            if (trade == null) return Error("40004", "Business Failed", "ACQ.TRADE_NOT_EXIST", "交易不存在");
            // A trade waiting for the buyer is settled or closed only when it is queried, and at
            // once; on the real gateway the buyer's confirmation decides the outcome whether or
            // not a query comes.
            if (trade.trade_status == "WAIT_BUYER_PAY")
            {
                var buyer = Store.buyers.Find(b => b.auth_code == trade.auth_code);
                if (buyer == null || buyer.declines || buyer.balance < trade.total_amount) trade.trade_status = "TRADE_CLOSED";
                else Settle(trade, buyer);
            }
            var reply = TradeFields(trade, "10000", "Success");
            reply["trade_status"] = trade.trade_status;
            reply["receipt_amount"] = Amount(trade.trade_status == "TRADE_SUCCESS" ? trade.total_amount - trade.refunded : 0m);
            reply["send_pay_date"] = trade.gmt_payment ?? "";
            return reply;
        }

        JObject Refund(JObject biz)
        {
            string tradeNo = (string)biz["trade_no"], outTradeNo = (string)biz["out_trade_no"], request = (string)biz["out_request_no"];
            var trade = Store.trades.Find(t => (tradeNo != null && t.trade_no == tradeNo) || (outTradeNo != null && t.out_trade_no == outTradeNo));
            if (trade == null) return Error("40004", "Business Failed", "ACQ.TRADE_NOT_EXIST", "交易不存在");
            decimal amount;
            if (!decimal.TryParse((string)biz["refund_amount"], NumberStyles.Number, CultureInfo.InvariantCulture, out amount) || amount <= 0)
                return Error("40004", "Business Failed", "ACQ.INVALID_PARAMETER", "退款金额无效");
            // Repeats are matched on out_request_no together with the amount, so the same
            // out_request_no with another amount is taken as a new refund; the real gateway
            // rejects such a request.
            string key = (request ?? "") + "|" + Amount(amount);
            if (!trade.refundRequests.Contains(key))
            {
                if (trade.trade_status != "TRADE_SUCCESS") return Error("40004", "Business Failed", "ACQ.TRADE_STATUS_ERROR", "交易状态不合法");
                if (amount > trade.total_amount - trade.refunded) return Error("40004", "Business Failed", "ACQ.REFUND_AMT_NOT_EQUAL_TOTAL", "退款金额超限");
                var buyer = Store.buyers.Find(b => b.auth_code == trade.auth_code);
                if (buyer != null) buyer.balance += amount;
                trade.refunded += amount;
                trade.refundRequests.Add(key);
                if (trade.refunded == trade.total_amount) trade.trade_status = "TRADE_CLOSED";
            }
            var reply = TradeFields(trade, "10000", "Success");
            reply["refund_fee"] = Amount(trade.refunded);
            // fund_change is Y even for a repeated request that moved no money; the real gateway
            // answers N there.
            reply["fund_change"] = "Y";
            return reply;
        }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 18008;
            string data = null, seed = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--data": data = args[i + 1]; break;
                    case "--seed": seed = args[i + 1]; break;
                    default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
                }
            var store = GatewayStore.Load(data);
            if (seed != null)
            {
                var add = GatewayStore.Load(seed);
                store.apps.RemoveAll(a => add.apps.Any(x => x.app_id == a.app_id));
                store.apps.AddRange(add.apps);
                store.buyers.RemoveAll(b => add.buyers.Any(x => x.auth_code == b.auth_code));
                store.buyers.AddRange(add.buyers);
            }
            store.Save(data);
            var gateway = new Gateway(store, data);
            gateway.Start(port);
            Console.WriteLine("Alipay gateway stand-in at " + gateway.GatewayUrl);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
