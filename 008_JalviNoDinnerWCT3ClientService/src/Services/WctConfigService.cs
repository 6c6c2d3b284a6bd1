/*
 * Hashes the UTF-8 bytes of text with MD5 and returns the 32-character lowercase hex digest. Null
 * is hashed as an empty string.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using JalviNo.Dinner.SocketMiddleware.Interface;

namespace JalviNo.Dinner.WCT3.ClientService.Services
{
    /// <summary>
    /// 微餐厅配置服务：文本加密（员工密码以 MD5 十六进制小写存放）
    /// </summary>
    public class WctConfigService : BaseService, IWctConfigService
    {
        public string TextEncrypt(string text)
        {
            using (var md5 = MD5.Create())
            {
                var hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? ""));
                // BitConverter yields pairs such as "AB-CD", so the dashes are removed before
                // lowercasing.
                return BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
            }
        }
    }
}
