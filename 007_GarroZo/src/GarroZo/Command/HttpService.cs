/*
 * Sends HTTP POST requests and returns the response body as a UTF-8 string. HttpPost writes a text
 * body through a StreamWriter. Post encodes an XML payload itself, applies a timeout given in
 * seconds, and can attach a client certificate loaded from disk. Both follow the same order: write
 * and close the request stream, call GetResponse, then read the whole response. The static fields,
 * including the logger Post writes to, are filled from GlobalResource configuration when the class
 * is first used.
 */
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Security;
namespace GarroZo.Command
{
    public class HttpService
    {
        /// <summary>
        /// 证书验证回调
        /// </summary> 
        public static bool CheckValidationResult(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
        {
            // Accepts the server certificate only when no policy error was reported; a name
            // mismatch, an untrusted chain or a missing certificate makes it return false.
            return errors == SslPolicyErrors.None;
        }

        /// <summary>
        /// A non-success HTTP status makes GetResponse throw WebException, so callers get an
        /// exception rather than an empty string.
        /// </summary>
        public static string HttpPost(string url, string postDataStr)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            // StreamWriter writes UTF-8 by default, so the declared charset matches the bytes
            // sent.
            request.ContentType = "text/html;charset=UTF-8";
            Stream myRequestStream = request.GetRequestStream();
            StreamWriter myStreamWriter = new StreamWriter(myRequestStream);
            myStreamWriter.Write(postDataStr);
            // Closing the writer also closes the request stream, and that must happen before
            // GetResponse so the request body is complete.
            myStreamWriter.Close();

            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            Stream myResponseStream = response.GetResponseStream();
            // An empty string comes back both when no stream is available and when the server sent
            // an empty body, so callers cannot tell the two apart.
            if (myResponseStream != null)
            {
                StreamReader myStreamReader = new StreamReader(myResponseStream, Encoding.GetEncoding("UTF-8"));
                string retString = myStreamReader.ReadToEnd();
                myStreamReader.Close();
                myResponseStream.Close();

                return retString;
            }
            else
                return string.Empty;

        }

        public static string Post(string xml, string url, bool isUseCert, int timeout)
        {
            _log.WriteInfoFile("---------------------" + url + "---------------------");
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            // The request timeout is in milliseconds, so the seconds argument is scaled: a timeout
            // of 6 gives 6000 ms.
            request.Timeout = timeout * 1000;

            request.ContentType = "text/xml";

            //发送POST数据
            byte[] data = Encoding.UTF8.GetBytes(xml);
            // ContentLength is a byte count, not a character count: "<a>元</a>" has 8 characters
            // but 10 UTF-8 bytes.
            request.ContentLength = data.Length;
            if (isUseCert)
            {
                // The certificate password comes from BaseConfigure["ShopPayIdSecret"]. A missing
                // file or a wrong password throws here, before any request data is sent.
                X509Certificate2 cer = new X509Certificate2(@"C:/KZ/apiclient_cert.p12", GarroZo.Global.GlobalResource.BaseConfigure["ShopPayIdSecret"].ToString());
                request.ClientCertificates.Add(cer);
                _log.WriteInfoFile("WxPayApi:PostXml used cert");
            }
            // Exactly data.Length bytes are written, which matches the ContentLength set above.
            // The stream is closed before GetResponse.
            Stream reqStream = request.GetRequestStream();
            reqStream.Write(data, 0, data.Length);
            reqStream.Close();
            HttpWebResponse restHttpWebResponse = (HttpWebResponse)request.GetResponse();
            Stream myResponseStream = restHttpWebResponse.GetResponseStream();
            if (myResponseStream != null)
            {
                StreamReader myStreamReader = new StreamReader(myResponseStream, Encoding.GetEncoding("UTF-8"));
                string retString = myStreamReader.ReadToEnd();
                myStreamReader.Close();
                myResponseStream.Close();

                return retString;
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Static fields initialize in textual order on first use of the class. If any
        /// configuration lookup yields null, ToString throws and the type initializer fails, so
        /// every later use of HttpService throws TypeInitializationException.
        /// </summary>
        private static string _remoteAddress = GarroZo.Global.GlobalResource.UserConfig["InterfaceAddress"].ToString();
        private static string _userName = GarroZo.Global.GlobalResource.BaseConfig["UserName"].ToString();
        private static string _password = GarroZo.Global.GlobalResource.BaseConfig["Password"].ToString();
        private static string _desKey = GarroZo.Global.GlobalResource.BaseConfig["Des"].ToString();
        /// <summary>
        /// The logger is initialized before any static method runs, because static field
        /// initializers complete first.
        /// </summary>
        private static GarroZo.Log.LogHelper _log = new GarroZo.Log.LogHelper();
    }
}
