// Stand-in for the platform's REST services (part 007, GarroZo). An HttpListener on 127.0.0.1
// that answers the paths JavaService.HttpRequest posts to (base address + "/" + resource key),
// checks the request signing it sends, and answers from the data in its Store.
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PlatformStub
{
    public sealed partial class PlatformServer : IDisposable
    {
        HttpListener _listener;
        Thread _thread;
        readonly string _dataFile;

        public Store Store { get; private set; }
        public int Port { get; private set; }
        public string BaseUrl { get { return "http://127.0.0.1:" + Port; } }
        /// <summary>Accepted distance between the request's timestamp and this machine's clock.</summary>
        public TimeSpan TimestampWindow = TimeSpan.FromMinutes(10);

        /// <summary>A server over the given store; with a data file, the store is saved there after each change.</summary>
        public PlatformServer(Store store = null, string dataFile = null)
        {
            Store = store ?? new Store();
            _dataFile = dataFile;
        }

        public void Start(int port)
        {
            Port = port;
            _listener = new HttpListener();
            _listener.Prefixes.Add(BaseUrl + "/");
            _listener.Start();
            _thread = new Thread(Loop) { IsBackground = true, Name = "PlatformStub" };
            _thread.Start();
        }

        /// <summary>A port on 127.0.0.1 that is free now, for tests that start their own server.</summary>
        public static int FreePort()
        {
            var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public void Stop()
        {
            if (_listener == null) return;
            try { _listener.Stop(); _listener.Close(); } catch (ObjectDisposedException) { }
            _listener = null;
        }

        public void Dispose() { Stop(); }

        void Loop()
        {
            var listener = _listener;
            while (listener != null && listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
            }
        }

        void Serve(HttpListenerContext ctx)
        {
            try
            {
                string path = ctx.Request.Url.AbsolutePath.TrimEnd('/');
                string body;
                using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                if (path.StartsWith("/qr/"))
                {
                    Reply(ctx, "image/png", QrImage(path.Substring(4)));
                    return;
                }
                string answer;
                lock (Store)
                {
                    if (path.StartsWith("/admin/"))
                        answer = Admin(path.Substring(7), body);
                    else
                    {
                        string key = path.Substring(path.LastIndexOf('/') + 1);
                        string refused = CheckSign(ctx.Request.Headers);
                        answer = refused ?? Dispatch(key, string.IsNullOrEmpty(body) ? new JObject() : JObject.Parse(body), ctx.Request.Headers["shopUniqueId"]);
                    }
                }
                Reply(ctx, "application/json;charset=UTF-8", Encoding.UTF8.GetBytes(answer));
            }
            catch (Exception ex)
            {
                // A worker thread must not let an exception out: it would end the whole process.
                try
                {
                    ctx.Response.StatusCode = 500;
                    Reply(ctx, "text/plain;charset=UTF-8", Encoding.UTF8.GetBytes(ex.Message));
                }
                catch (Exception) { }
            }
        }

        static void Reply(HttpListenerContext ctx, string type, byte[] data)
        {
            ctx.Response.ContentType = type;
            ctx.Response.ContentLength64 = data.Length;
            ctx.Response.OutputStream.Write(data, 0, data.Length);
            ctx.Response.OutputStream.Close();
        }

        /// <summary>
        /// The signing JavaService sends: appKey, timestamp ("yyyy-MM-dd HH:mm:ss", local time) and
        /// secretSign = 32-digit hex MD5 of appKey + secret + timestamp, plus resource "05".
        /// Returns the refusal to answer, or null when the request is signed right.
        /// </summary>
        string CheckSign(System.Collections.Specialized.NameValueCollection headers)
        {
            string appKey = headers["appKey"], timestamp = headers["timestamp"], sign = headers["secretSign"];
            if (appKey != Store.appKey)
                return Fail("应用标识无效", "401");
            DateTime at;
            if (!DateTime.TryParseExact(timestamp, "yyyy-MM-dd HH:mm:ss", null, System.Globalization.DateTimeStyles.None, out at)
                || (at - DateTime.Now).Duration() > TimestampWindow)
                return Fail("时间戳无效", "401");
            if (!string.Equals(sign, Md5Hex(appKey + Store.appSecret + timestamp), StringComparison.OrdinalIgnoreCase))
                return Fail("签名校验失败", "401");
            if (headers["resource"] != "05")
                return Fail("请求来源无效", "401");
            return null;
        }

        public static string Md5Hex(string text)
        {
            using (var md5 = MD5.Create())
            {
                var sb = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(text))) sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }

        /// <summary>Admin paths (not signed): "seed" merges a store fragment, "state" dumps the store.</summary>
        string Admin(string what, string body)
        {
            if (what == "seed")
            {
                Store.Merge(JsonConvert.DeserializeObject<Store>(body));
                Changed();
            }
            return JsonConvert.SerializeObject(Store, Formatting.Indented);
        }

        void Changed()
        {
            Store.Save(_dataFile);
        }

        static string Fail(string msg, string code = "1")
        {
            return JsonConvert.SerializeObject(new { resultCode = code, resultMsg = msg, logicCode = "001" });
        }

        /// <summary>A success reply: resultCode "200" around basePlatformResponseData.baseMapResponse.</summary>
        static string Ok(object baseMapResponse, string msg = "成功", object extra = null)
        {
            var reply = new JObject
            {
                ["resultCode"] = "200",
                ["resultMsg"] = msg,
                ["logicCode"] = "000",
                ["basePlatformResponseData"] = new JObject
                {
                    ["resultCode"] = "200",
                    ["resultMsg"] = msg,
                    ["baseMapResponse"] = JToken.FromObject(baseMapResponse ?? new object()),
                },
            };
            if (extra != null) reply.Merge(JObject.FromObject(extra));
            return reply.ToString(Formatting.None);
        }
    }
}
