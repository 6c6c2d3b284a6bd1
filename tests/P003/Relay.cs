using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using QuariRel;

namespace Till.Tests.P003
{
    /// <summary>
    /// The pay-relay stand-in on 127.0.0.1:18916 (started here unless .ci/setup.d already did),
    /// and runs of QuariRel.exe as the till starts it, each in a folder of its own.
    /// </summary>
    public static class Relay
    {
        public const string Ip = "127.0.0.1";
        private static readonly object startLock = new object();
        /// <summary>This test run's program folders; those of runs that have ended are removed.</summary>
        private static readonly string runRoot = Path.Combine(Path.GetTempPath(), "p003-run-" + Process.GetCurrentProcess().Id);

        static Relay()
        {
            foreach (var old in Directory.GetDirectories(Path.GetTempPath(), "p003-run-*"))
            {
                int pid;
                if (int.TryParse(Path.GetFileName(old).Substring("p003-run-".Length), out pid) && !Alive(pid))
                {
                    try
                    {
                        Directory.Delete(old, true);
                    }
                    catch (IOException)
                    {
                    }
                }
            }
        }

        private static bool Alive(int pid)
        {
            try
            {
                Process.GetProcessById(pid);
                return true;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        [DllImport("libdl.so.2")]
        private static extern IntPtr dlopen(string file, int mode);

        /// <summary>
        /// xUnit runs a shadow copy of QuariRel.exe, away from the LibBarcodePay stand-ins; loaded
        /// once from the test folder, they are found by name.
        /// </summary>
        public static void LoadNativeStandIns()
        {
            dlopen(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "libLibBarcodePay.so"), 2);
            dlopen(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "libLibBarcodePay2.so"), 2);
        }

        public static string RepoDir()
        {
            var d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (d != null && !File.Exists(Path.Combine(d.FullName, "stubs", "WxPayRelay", "relay.py")))
            {
                d = d.Parent;
            }
            return d?.FullName;
        }

        public static void Ensure()
        {
            lock (startLock)
            {
                if (Listening())
                {
                    return;
                }
                Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(RepoDir(), "stubs", "WxPayRelay", "relay.py") + "\"")
                {
                    UseShellExecute = false
                });
                for (int i = 0; i < 100 && !Listening(); i++)
                {
                    Thread.Sleep(100);
                }
            }
        }

        private static bool Listening()
        {
            try
            {
                using (var c = new TcpClient())
                {
                    c.Connect(Ip, 18916);
                    return true;
                }
            }
            catch (SocketException)
            {
                return false;
            }
        }

        /// <summary>The relay's orders by out_trade_no.</summary>
        public static Dictionary<string, Dictionary<string, object>> Orders()
        {
            using (var wc = new WebClient { Encoding = Encoding.UTF8 })
            {
                return JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, object>>>(wc.DownloadString("http://" + Ip + ":18916/stub/orders"));
            }
        }

        /// <summary>Pays an order at the relay, as the customer scanning its QR code does.</summary>
        public static void PayAtRelay(string outTradeNo)
        {
            using (var wc = new WebClient { Encoding = Encoding.UTF8 })
            {
                wc.UploadString("http://" + Ip + ":18916/stub/pay", JsonConvert.SerializeObject(new { out_trade_no = outTradeNo }));
            }
        }

        /// <summary>The till's args[0]: appid, mch_id, sub_mch_id, key, out_trade_no, total_fee, server.</summary>
        public static string Args(string outTradeNo, int totalFee = 1234, string server = Ip)
        {
            return string.Join("\n", "wx0001", "1900000001", "1900000002", "k3y", outTradeNo, totalFee.ToString(), server);
        }

        /// <summary>A fresh program folder with the input INI [Wxpay] holding the given keys.</summary>
        public static string NewDir(params string[] keyValues)
        {
            Ensure();
            var dir = Path.Combine(runRoot, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            foreach (var f in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
            {
                var ext = Path.GetExtension(f);
                if (ext == ".dll" || ext == ".so" || Path.GetFileName(f) == "QuariRel.exe")
                {
                    File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
                }
            }
            var ini = Path.Combine(dir, GParam.InputIniName);
            for (int i = 0; i + 1 < keyValues.Length; i += 2)
            {
                SIIniFile.SetLocalSysParam("Wxpay", keyValues[i], keyValues[i + 1], ini);
            }
            return dir;
        }

        /// <summary>Starts QuariRel.exe in dir as the till does and waits for it to exit.</summary>
        public static void Run(string dir, string args)
        {
            var psi = new ProcessStartInfo("mono", "QuariRel.exe \"" + args + "\"")
            {
                WorkingDirectory = dir,
                UseShellExecute = false
            };
            using (var p = Process.Start(psi))
            {
                if (!p.WaitForExit(60000))
                {
                    p.Kill();
                    throw new TimeoutException("QuariRel did not exit");
                }
            }
        }

        public static string Result(string dir, string key, string section = "Wxpay")
        {
            return SIIniFile.GetLocalSysParam(section, key, null, Path.Combine(dir, GParam.ResultIniName));
        }
    }
}
