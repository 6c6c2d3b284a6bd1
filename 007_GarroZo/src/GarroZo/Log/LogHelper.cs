using System;
using System.IO;

namespace GarroZo.Log
{
    /// <summary>
    /// Writes the library's trace lines, each with a timestamp, to a daily file under Log/ beside
    /// the assembly.
    /// </summary>
    public class LogHelper
    {
        private static readonly object _lock = new object();

        public void WriteInfoFile(string text)
        {
            try
            {
                string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
                lock (_lock)
                {
                    Directory.CreateDirectory(dir);
                    File.AppendAllText(Path.Combine(dir, DateTime.Now.ToString("yyyyMMdd") + ".log"),
                        DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + text + Environment.NewLine);
                }
            }
            catch (IOException)
            {
            }
        }
    }
}
