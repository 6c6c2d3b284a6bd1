/*
 * Converts a member balance to and from its stored form. The amount is written as invariant
 * two-decimal text, DES-encrypted and Base64-encoded; decryption reverses the steps and parses the
 * text back. Both directions use the same configured eight bytes as key and IV, so data reads back
 * only under the key it was written with.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using JALVINO.Client.Exceptions;

namespace JalviNo.Dinner.WCT3.ClientMiddleWare
{
    /// <summary>
    /// 会员余额加解密：余额以两位小数文本经 DES (CBC) 加密后以 Base64 存入数据库。
    /// 密钥取 appSettings 的 "MemAmountKey"（8 个字符）。
    /// </summary>
    public static class DESHelper
    {
        private static byte[] Key
        {
            get
            {
                var key = ConfigurationManager.AppSettings["MemAmountKey"];
                // DES needs exactly eight bytes: a shorter value is padded with spaces and a
                // longer one cut, so abc becomes abc followed by five spaces.
                return Encoding.ASCII.GetBytes((string.IsNullOrEmpty(key) ? "WCT3CARD" : key).PadRight(8).Substring(0, 8));
            }
        }

        /// <summary>加密余额；失败时返回空串</summary>
        public static string MemAmountEncrypt(decimal amount)
        {
            try
            {
                using (var des = DES.Create())
                using (var ms = new MemoryStream())
                {
                    using (var cs = new CryptoStream(ms, des.CreateEncryptor(Key, Key), CryptoStreamMode.Write))
                    {
                        var plain = Encoding.UTF8.GetBytes(amount.ToString("0.00", CultureInfo.InvariantCulture));
                        cs.Write(plain, 0, plain.Length);
                    }
                    // The stream is read after the CryptoStream is disposed, which writes the
                    // padded last block; ToArray still works on the closed MemoryStream.
                    return Convert.ToBase64String(ms.ToArray());
                }
            }
            catch (Exception)
            {
                // Any failure gives an empty string, which MemAmountDecrypt reads back as 0.
                return "";
            }
        }

        /// <summary>解密余额；空值为 0，无法解密的余额为业务异常</summary>
        public static decimal MemAmountDecrypt(string text)
        {
            if (string.IsNullOrEmpty(text))
                return 0M;
            try
            {
                return Decrypt(text);
            }
            catch (Exception ex) when (ex is FormatException || ex is CryptographicException)
            {
                // Only bad Base64, unparsable text or bad padding become this exception; other
                // errors pass through unchanged.
                throw new ClientBusinessException("会员余额数据无法解密：" + text);
            }
        }

        private static decimal Decrypt(string text)
        {
            using (var des = DES.Create())
            using (var ms = new MemoryStream())
            {
                using (var cs = new CryptoStream(ms, des.CreateDecryptor(Key, Key), CryptoStreamMode.Write))
                {
                    var cipher = Convert.FromBase64String(text);
                    cs.Write(cipher, 0, cipher.Length);
                }
                return decimal.Parse(Encoding.UTF8.GetString(ms.ToArray()), CultureInfo.InvariantCulture);
            }
        }
    }
}
