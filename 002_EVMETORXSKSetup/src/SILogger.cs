using System;
using System.IO;
using System.Text;

namespace EVMETOR.XSK.Setup
{
    /// <summary>
    /// Day log files in the Log folder beside Setup.exe. Safe to call from the worker threads.
    /// </summary>
    public static class SILogger
    {
        private static readonly object _lock = new object();

        public static void WriteLog(string msg)
        {
            Write("setup", msg);
        }

        public static void WriteErrorFile(Exception ex)
        {
            Write("error", ex.ToString());
        }

        private static void Write(string kind, string msg)
        {
            try
            {
                lock (_lock)
                {
                    string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
                    Directory.CreateDirectory(dir);
                    string file = Path.Combine(dir, kind + DateTime.Now.ToString("yyyyMMdd") + ".log");
                    File.AppendAllText(file, DateTime.Now.ToString("HH:mm:ss.fff ") + msg + Environment.NewLine, Encoding.UTF8);
                }
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                // A log that cannot be written never stops the install.
            }
        }
    }
}
