using System.Security.Cryptography;
using System.Text;

namespace MarketingAdministrationCommon.Common
{
    /// <summary>
    /// MD5 of a text as 32 lower-case hex digits (the request signature of JavaService).
    /// </summary>
    public static class Md5Secret
    {
        public static string Md5HexEncryptBy32Bit(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                StringBuilder sb = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(text)))
                    sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }
    }
}
