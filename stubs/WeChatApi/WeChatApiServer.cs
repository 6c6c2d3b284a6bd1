// Stand-in for the WeChat API that part 008's Wx code calls: the official-account API
// (access tokens, template messages) and WeChat Pay's transfer to a user (企业付款). It runs on
// 127.0.0.1, knows the apps it is given (appid -> secret), holds a merchant balance, keeps what it
// was sent and refuses what it cannot accept: an unknown app or secret, a bad token, a transfer
// above the balance.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;

namespace WeChatApi
{
    /// <summary>
    /// Serves three WeChat-style endpoints from a background HttpListener thread, handling one
    /// request at a time under a lock. Tokens issued by Token are what TemplateMessage checks, and
    /// Transfer debits Balance once per partner_trade_no. Sends and payments are recorded in
    /// Messages and Transfers for the caller to read.
    /// </summary>
    public class WeChatApiServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, string> tokens = new Dictionary<string, string>();
        private int sequence;

        /// <summary>appid -> secret of the apps this stand-in knows.</summary>
        public Dictionary<string, string> Apps { get; } = new Dictionary<string, string>();

        /// <summary>The merchant account's balance, in fen.</summary>
        public long Balance { get; set; }

        /// <summary>Template messages accepted: (appid, the JSON body).</summary>
        public List<Tuple<string, JObject>> Messages { get; } = new List<Tuple<string, JObject>>();

        /// <summary>Transfers paid: partner_trade_no -> (openid, amount in fen, payment_no).</summary>
        public Dictionary<string, Tuple<string, long, string>> Transfers { get; } = new Dictionary<string, Tuple<string, long, string>>();

        public string BaseAddress { get; }

        public WeChatApiServer(int port)
        {
            BaseAddress = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(BaseAddress);
        }

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch (Exception) { return; }
                    Handle(context);
                }
            }) { IsBackground = true }.Start();
        }

        private void Handle(HttpListenerContext context)
        {
            string reply, type = "application/json";
            try
            {
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
                var query = context.Request.QueryString;
                lock (this)
                {
                    switch (context.Request.Url.AbsolutePath)
                    {
                        case "/cgi-bin/token": reply = Token(query["appid"], query["secret"]); break;
                        case "/cgi-bin/message/template/send": reply = TemplateMessage(query["access_token"], body); break;
                        case "/mmpaymkttransfers/promotion/transfers": reply = Transfer(body); type = "text/xml"; break;
                        default: context.Response.StatusCode = 404; reply = "{\"errcode\":404,\"errmsg\":\"not found\"}"; break;
                    }
                }
            }
            catch (Exception ex)
            {
                context.Response.StatusCode = 400;
                reply = new JObject { ["errcode"] = 40000, ["errmsg"] = ex.Message }.ToString();
            }
            var bytes = Encoding.UTF8.GetBytes(reply);
            context.Response.ContentType = type + "; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private static string Error(int code, string message) => new JObject { ["errcode"] = code, ["errmsg"] = message }.ToString();

        private string Token(string appid, string secret)
        {
            string known;
            if (appid == null || !Apps.TryGetValue(appid, out known)) return Error(40013, "invalid appid");
            if (known != secret) return Error(40125, "invalid appsecret");
            var token = Guid.NewGuid().ToString("N");
            tokens[token] = appid;
            // Tokens here never lapse and stay valid after a new one is issued, whereas WeChat's
            // expire after expires_in seconds.
            return new JObject { ["access_token"] = token, ["expires_in"] = 7200 }.ToString();
        }

        private string TemplateMessage(string token, string body)
        {
            string appid;
            if (token == null || !tokens.TryGetValue(token, out appid)) return Error(40001, "invalid credential, access_token is invalid");
            var message = JObject.Parse(body);
            if (string.IsNullOrEmpty((string)message["touser"])) return Error(40003, "invalid openid");
            if (string.IsNullOrEmpty((string)message["template_id"])) return Error(40037, "invalid template_id");
            Messages.Add(Tuple.Create(appid, message));
            Console.WriteLine("template message {0} to {1} from {2}", message["template_id"], message["touser"], appid);
            return new JObject { ["errcode"] = 0, ["errmsg"] = "ok", ["msgid"] = ++sequence }.ToString();
        }

        private string Transfer(string body)
        {
            var request = XElement.Parse(body);
            string Field(string name) => (string)request.Element(name) ?? "";
            var reply = new XElement("xml", new XElement("return_code", "SUCCESS"));
            void Fail(string code, string text) => reply.Add(new XElement("result_code", "FAIL"), new XElement("err_code", code), new XElement("err_code_des", text));
            long amount;
            var tradeNo = Field("partner_trade_no");
            Tuple<string, long, string> paid;
            // No sign or mch_id field is checked here, unlike WeChat Pay, which refuses a request
            // whose signature does not verify.
            if (!Apps.ContainsKey(Field("mch_appid"))) Fail("APPID_NOT_EXIST", "unknown appid");
            else if (tradeNo == "" || Field("openid") == "") Fail("PARAM_ERROR", "partner_trade_no and openid are required");
            else if (!long.TryParse(Field("amount"), NumberStyles.None, CultureInfo.InvariantCulture, out amount) || amount <= 0) Fail("AMOUNT_LIMIT", "invalid amount");
            else if (Transfers.TryGetValue(tradeNo, out paid)) Success(paid.Item3);
            else if (amount > Balance) Fail("NOTENOUGH", "balance not enough");
            else
            {
                Balance -= amount;
                var paymentNo = "PAY" + (++sequence).ToString("D10");
                Transfers[tradeNo] = Tuple.Create(Field("openid"), amount, paymentNo);
                Console.WriteLine("transfer {0}: {1} fen to {2}, payment {3}", tradeNo, amount, Field("openid"), paymentNo);
                Success(paymentNo);
            }
            return reply.ToString();

            void Success(string paymentNo) => reply.Add(new XElement("result_code", "SUCCESS"), new XElement("partner_trade_no", tradeNo),
                new XElement("payment_no", paymentNo), new XElement("payment_time", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
        }

        public void Dispose()
        {
            listener.Close();
        }

        /// <summary>WeChatApi.exe port balance-in-fen appid:secret ...  (runs until stopped)</summary>
        public static void Main(string[] args)
        {
            var server = new WeChatApiServer(int.Parse(args[0])) { Balance = long.Parse(args[1]) };
            foreach (var app in args.Skip(2).Select(a => a.Split(':')))
                server.Apps[app[0]] = app[1];
            server.Start();
            Console.WriteLine("WeChat API stand-in on " + server.BaseAddress);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
