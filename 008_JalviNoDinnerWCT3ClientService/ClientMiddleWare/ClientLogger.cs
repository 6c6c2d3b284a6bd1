/*
 * Thin static front over one log4net logger shared by the client code, plus two exception types
 * that carry only a message. Output goes wherever the log4net configuration sends that logger's
 * name.
 */
using System;
using log4net;

namespace JALVINO.Client
{
    /// <summary>
    /// 客户端日志（log4net，记录器 "JALVINO.Client"）
    /// </summary>
    public static class ClientLogger
    {
        private static readonly ILog log = LogManager.GetLogger("JALVINO.Client");

        public static void Info(string message)
        {
            log.Info(message);
        }

        public static void Error(string message, Exception ex)
        {
            log.Error(message, ex);
        }
    }
}

namespace JALVINO.Client.Exceptions
{
    /// <summary>客户端服务异常（取服务失败）</summary>
    public class ClientServcieException : Exception
    {
        public ClientServcieException(string message) : base(message) { }
    }

    /// <summary>业务异常：其消息作为 [MSG:] 返回给线上调用方</summary>
    public class ClientBusinessException : Exception
    {
        /// <summary>
        /// DESHelper throws this when a stored balance cannot be decrypted.
        /// </summary>
        public ClientBusinessException(string message) : base(message) { }
    }
}
