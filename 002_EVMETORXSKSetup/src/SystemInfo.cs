/*
 * Gathers hardware and operating-system facts for a setup environment check and looks up the
 * machine's public IP address. Most checks read a property of the first instance of a WMI class
 * through GetValue and the static searchers, scale the number, and write a pass, warning or
 * failure string into the ref msg argument. The CPU and memory structs come from kernel32 calls.
 * Both IP lookups scrape a public web page and return an empty string on any error.
 */
using System;
using System.Management;
using System.Runtime.InteropServices;
using System.Net;
using System.IO;
using System.Text.RegularExpressions;
using System.Text;
using System.Linq;

namespace EVMETOR.XSK.Setup
{
    /// <summary>
    /// 获取系统信息
    /// </summary>
    public class SystemInfo
    {
        private const int CHAR_COUNT = 128;

        //定义API函数
        [DllImport("kernel32")] //取的系统windows目录
        private static extern void GetWindowsDirectory(System.Text.StringBuilder WinDir, int count);

        [DllImport("kernel32")] //获得系统目录
        private static extern void GetSystemDirectory(System.Text.StringBuilder SysDir, int count);

        [DllImport("kernel32")] //获得系统信息
        private static extern void GetSystemInfo(ref CpuInfo cpuInfo);

        [DllImport("kernel32")] //获得系统全局内存状态
        private static extern void GlobalMemoryStatus(ref MemoryInfo memInfo);

        /// <summary>
        /// 获取CPU的序列号
        /// </summary>
        /// <returns></returns>
        public string GetCpuId()
        {
            // Only the first processor returned by WMI is read; with no instances the method
            // returns null.
            System.Management.ManagementClass mc = new System.Management.ManagementClass("Win32_Processor");
            System.Management.ManagementObjectCollection moc = mc.GetInstances();
            string strCpuID = null;
            foreach (System.Management.ManagementObject mo in moc)
            {
                strCpuID = mo.Properties["ProcessorId"].Value.ToString();
                break;
            }

            return strCpuID;
        }

        public CpuInfo GetCpuInfo()
        {
            //从API函数中取得系统信息
            CpuInfo info = new CpuInfo();
            // The native call fills the struct through the reference, so CpuInfo's layout must
            // match the native SYSTEM_INFO structure.
            SystemInfo.GetSystemInfo(ref info);
            return info;
        }

        public MemoryInfo GetMemoryInfo()
        {
            //从API函数中取得系统信息
            MemoryInfo info = new MemoryInfo();
            // GlobalMemoryStatus fills the struct through the reference in the same way, so
            // MemoryInfo's layout must match the native structure.
            SystemInfo.GlobalMemoryStatus(ref info);
            return info;
        }

        /// <summary>
        /// 物理内存
        /// </summary>
        /// <param name="min"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public string PhyMemory(decimal min, ref string msg)
        {
            decimal result = new decimal(0);//返回结果
            //物理内存
            WindowsName(ref msg);
            // TotalVisibleMemorySize is in kilobytes, so two divisions by 1024 give GB, rounded
            // up. For example, 8,283,000 KB gives 7.90 and then 8, shown as "8GB".
            result = Math.Ceiling(Convert.ToDecimal(GetValue(Os, "TotalVisibleMemorySize")) / 1024 / 1024);
            // The check uses the rounded-up value, so 7.1 GB of memory becomes 8 and passes a
            // minimum of 8.
            if (result >= min)
            {
                msg = "已通过";
            }
            else
            {
                msg = "警告";
            }
            return string.Format("{0}GB", Convert.ToInt64(result)) ;
        }

        /// <summary>
        /// 可用内存
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public string AvailableMemory(ref string msg)
        {
            decimal result = new decimal(0);//返回结果
            //可用内存
            WindowsName(ref msg);
            // FreePhysicalMemory is also in kilobytes and is not rounded; 1,572,864 KB gives
            // "1.50GB", and only more than 1 GB passes.
            result = Convert.ToDecimal(GetValue(Os, "FreePhysicalMemory")) / 1024 / 1024;
            if (result > 1)
            {
                msg = "已通过";
            }
            else
            {
                msg = "警告";
            }
            return string.Format("{0}GB", result.ToString("0.00"));
        }

        /// <summary>
        /// CPU
        /// </summary>
        /// <param name="min"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public string ProcessorClockSpeed(decimal min, ref string msg)
        {
            // CurrentClockSpeed is in MHz, so 2400 becomes 2.4 and is shown as "2.400GHz". The
            // comparison is strictly greater, so 2.4 against a minimum of 2.4 gives a warning.
            decimal result = Convert.ToDecimal(GetValue(Processor, "CurrentClockSpeed")) / 1000;
            if (result > min)
            {
                msg = "已通过";
            }
            else
            {
                msg = "警告";
            }
            return string.Format("{0}GHz", result.ToString("f3"));
        }

        /// <summary>
        /// 操作系统
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public string WindowsName(ref string msg)
        {
            // The WMI Name value holds the OS caption followed by '|' and path details; only the
            // caption before the first '|' is kept.
            string result = GetValue(Os, "Name").ToString().Split('|')[0];
            if (result.Contains("2008 R2") || result.Contains("2012 R2"))
            {
                msg = "已通过";
            }
            else
            {
                msg = "警告";
            }

            // This overrides the earlier verdict: a name without "Server", such as "Microsoft
            // Windows 10 Pro", fails, while "Windows Server 2016" only gets a warning.
            if (!result.Contains("Server"))
            {
                msg = "未通过";
            }
            return result;
        }

        /// <summary>
        /// 系统类型
        /// </summary>
        /// <returns></returns>
        public string Win32Or64Bit()
        {
            // The result is the WMI text as it is, such as "x64-based PC".
            return GetValue(CompSys, "SystemType").ToString();
        }

        /// <summary>
        /// Windows版本
        /// </summary>
        /// <returns></returns>
        public string WindowsVersion()
        {
            return Environment.OSVersion.Version.ToString();
        }

        /// <summary>
        /// Service Pack
        /// </summary>
        /// <returns></returns>
        public string ServicePack()
        {
            // Returns an empty string, never null, when no service pack is reported.
            if (!string.IsNullOrEmpty(Environment.OSVersion.ServicePack))
                return Environment.OSVersion.ServicePack;

            return "";
        }


        /// <summary>
        /// The searchers are created once per process; each GetValue call runs its query again
        /// through Get().
        /// </summary>
        private static ManagementObjectSearcher PhysicalMemory = new ManagementObjectSearcher("select * from Win32_PhysicalMemory");
        private static ManagementObjectSearcher AvailMemory = new ManagementObjectSearcher("select * from Win32_PhysicalMemory");
        private static ManagementObjectSearcher Processor = new ManagementObjectSearcher("select * from Win32_Processor");
        private static ManagementObjectSearcher Os = new ManagementObjectSearcher("select * from Win32_OperatingSystem");
        private static ManagementObjectSearcher VideoController = new ManagementObjectSearcher("select * from Win32_VideoController");
        private static ManagementObjectSearcher CompSys = new ManagementObjectSearcher("select * from Win32_ComputerSystem");

        public static object GetValue(ManagementObjectSearcher searcher, string propName)
        {
            // Only the first result is used; a query that returns no instances falls through to
            // NotSupportedException.
            foreach (ManagementObject mo in searcher.Get())
            {
                return mo[propName];
            }
            throw new NotSupportedException();
        }




        /// <summary>
        /// 获取客户端外网IP
        /// </summary>
        /// <returns></returns>
        public static string GetInternetPortAddress()
        {
            string tempip = string.Empty;
            // The response text is searched for the first dotted group of four numbers. There is
            // no range check, and when nothing matches, Match.ToString gives an empty string.
            string webstr = "http://www.ip138.com/ip2city.asp";//获取外网IP的网站
            Uri url = new Uri(webstr);
            try
            {
                WebRequest webreq = WebRequest.Create(url);
                webreq.Timeout = 10000;
                using (Stream s = webreq.GetResponse().GetResponseStream())
                {
                    // The page is decoded with Encoding.Default, the system's ANSI code page.
                    StreamReader sr = new StreamReader(s, System.Text.Encoding.Default);
                    var all = sr.ReadToEnd(); //读取网站的数据 
                    Match mc;
                    string strRegex = @"(\d+)\.(\d+)\.(\d+)\.(\d+)"; //匹配IP的正则表达式
                    mc = Regex.Match(all, strRegex, RegexOptions.IgnoreCase);
                    return mc.ToString();
                }
            }
            catch (Exception e)
            {
                // Errors such as timeouts after 10 seconds are only logged, and the caller sees an
                // empty string.
                SILogger.WriteLog(e.ToString());
                return String.Empty;
            }
        }

        /// <summary>
        /// 获取客户端外网IP
        /// </summary>
        /// <returns></returns>
        public static string NewGetInternetPortAddress()
        {
            try
            {
                WebClient client = new WebClient();
                client.Encoding = System.Text.Encoding.Default;
                var html = client.DownloadString("http://ip.chinaz.com/");//获取外网IP的网站
                // Captures the contents of the first dd element with class "fz24"; Singleline lets
                // the match span line breaks, and the text is returned without trimming.
                string pattern = "<dd class=\"fz24\">([\\s\\S]+?)<\\/dd>";
                var match = Regex.Match(html, pattern, RegexOptions.Singleline);//忽略换行
                if (match.Success && match.Groups.Count > 1)
                {
                    html = match.Groups[1].Value;
                    return html;
                }
                return string.Empty;
            }
            catch (Exception e)
            {
                SILogger.WriteLog(e.ToString());
                return string.Empty;
            }
        }



    }

}
