/*
 * Static pass-through that signs data with AlipaySignature.RSASign, passing all three arguments
 * unchanged.
 */
using System.Security.Cryptography;

namespace PayServer.Alipay20.Util
{
    public class RSAUtil
    {
        public static string RSASign(string data, string privateKeyPem, string charset)
        {
            return AlipaySignature.RSASign(data, privateKeyPem, charset);
        }
    }
}
