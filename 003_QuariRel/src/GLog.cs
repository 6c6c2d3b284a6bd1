using System;
using System.Linq;
using System.IO;
using System.Reflection;

namespace QuariRel
{
    public class GLog
    {
        private static Object obLock = new Object();
        /// <summary>
        /// Appends to one file per day under WxLog beside the assembly. The lock serialises writers
        /// in this process, and every error is swallowed so logging cannot interrupt a payment.
        /// </summary>
        public static void WLog(string strLog)
        {
            lock (obLock)
            {
                try
                {
                    String path = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().ManifestModule.FullyQualifiedName);
                    string filename = Path.Combine(path, "WxLog", "WxLog" + DateTime.Today.ToString("yyyyMMdd") + ".txt");
                    String fileDir = Path.GetDirectoryName(filename);
                    if (!Directory.Exists(fileDir))
                    {
                        Directory.CreateDirectory(fileDir);
                    }
                    FileStream fs = new FileStream(filename, FileMode.Append, FileAccess.Write);
                    StreamWriter sw = new StreamWriter(fs);
                    sw.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")+ " " + strLog);
                    sw.Close();
                    fs.Close();
                }
                catch
                {
                }
            }
        }
    }
}
