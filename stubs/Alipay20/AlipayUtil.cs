// Stand-in for the Alipay SDK's signing and HTTP helpers that AlipayAPI and RSAUtil use (the SDK
// is not served). The PEM key is read with BouncyCastle.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;

namespace PayServer.Alipay20.Util
{
    public class AlipaySignature
    {
        /// <summary>
        /// The text that is signed: the non-empty parameters sorted by name as k=v joined by '&amp;'.
        /// </summary>
        public static string GetSignContent(IDictionary<string, string> parameters)
        {
            return string.Join("&", parameters.Where(p => !string.IsNullOrEmpty(p.Key) && !string.IsNullOrEmpty(p.Value))
                .OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => p.Key + "=" + p.Value));
        }

        /// <summary>
        /// Signs the parameters with the PEM private key file: SHA256withRSA when sign_type is
        /// "RSA2", SHA1withRSA otherwise; Base64 output. A null charset means UTF-8.
        /// </summary>
        public static string RSASign(IDictionary<string, string> parameters, string privateKeyPemPath, string charset)
        {
            string signType;
            parameters.TryGetValue("sign_type", out signType);
            return Sign(GetSignContent(parameters), File.ReadAllText(privateKeyPemPath), charset, signType == "RSA2" ? "SHA256withRSA" : "SHA1withRSA");
        }

        /// <summary>Signs the text with the PEM private key (SHA1withRSA).</summary>
        public static string RSASign(string data, string privateKeyPem, string charset)
        {
            return Sign(data, privateKeyPem, charset, "SHA1withRSA");
        }

        private static string Sign(string data, string pem, string charset, string algorithm)
        {
            object key = new PemReader(new StringReader(pem)).ReadObject();
            AsymmetricKeyParameter priv = key is AsymmetricCipherKeyPair ? ((AsymmetricCipherKeyPair)key).Private : (AsymmetricKeyParameter)key;
            ISigner signer = SignerUtilities.GetSigner(algorithm);
            signer.Init(true, priv);
            byte[] bytes = Encoding.GetEncoding(string.IsNullOrEmpty(charset) ? "utf-8" : charset).GetBytes(data);
            signer.BlockUpdate(bytes, 0, bytes.Length);
            return Convert.ToBase64String(signer.GenerateSignature());
        }
    }

    public class WebUtils
    {
        /// <summary>Posts the parameters form-urlencoded and returns the reply body.</summary>
        public string DoPost(string url, IDictionary<string, string> parameters, string charset)
        {
            Encoding enc = Encoding.GetEncoding(string.IsNullOrEmpty(charset) ? "utf-8" : charset);
            string body = string.Join("&", parameters.Select(p => p.Key + "=" + Uri.EscapeDataString(p.Value ?? string.Empty)));
            using (WebClient client = new WebClient())
            {
                client.Encoding = enc;
                client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded;charset=" + enc.WebName;
                return client.UploadString(url, "POST", body);
            }
        }
    }
}
