/*
 * Starts external programs and inspects running processes for the setup code. Run launches a
 * program with arguments and returns at once without waiting. RunCmd feeds one command line to a
 * hidden cmd.exe and blocks until that shell exits. The name-based helpers wrap
 * Process.GetProcessesByName for existence checks.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace EVMETOR.XSK.Setup
{
    /// <summary>
    /// 运行exe
    /// </summary>
    public class SIRunEXE
    {
        //定义DLL 的接口函数
        [DllImport("runwait.dll")]
        public static extern uint RunWait(string command, uint style);


        /// <summary>
        /// 一般处理运行exe
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="args"></param>
        public static void Run(string filename, string args)
        {
            ProcessStartInfo info = new ProcessStartInfo(filename);
            info.Arguments = args;
            try
            {
                // Process.Start returns as soon as the program is launched, so the caller gets
                // neither an exit code nor any wait.
                Process.Start(info);
            }
            catch (Win32Exception exc)
            {
                // Only Win32Exception, such as a missing program file, is wrapped with this
                // message; any other exception from Process.Start reaches the caller unchanged.
                throw new Exception(string.Format("系统找不到指定的程序文件。\r{0}", exc));
            }
        }


        /// <summary>
        /// 通过控制台执行cmd命令
        /// </summary>
        /// <param name="cmdStr"></param>
        public static void RunCmd(string cmdStr)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo();

            startInfo.FileName = "cmd.exe";
            // UseShellExecute must be false for the standard streams to be redirected, and
            // CreateNoWindow keeps the console hidden.
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardInput = true;
            startInfo.RedirectStandardOutput = true;
            startInfo.RedirectStandardError = true;
            startInfo.CreateNoWindow = true;
            try
            {
                Process process = Process.Start(startInfo);
                // Asynchronous reading keeps the output and error pipes draining; with no
                // DataReceived handlers attached, the text is read and discarded.
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
                process.StandardInput.WriteLine(cmdStr);
                // Without the "exit" line, cmd.exe would keep waiting for more input and
                // WaitForExit below would never return.
                process.StandardInput.WriteLine("exit");
                // There is no timeout here, so a command that never finishes blocks the caller
                // indefinitely.
                process.WaitForExit();
                process.Close();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }



        /// <summary>
        /// 根据指定进程名称获取进程信息
        /// </summary>
        /// <param name="processName"></param>
        /// <returns></returns>
        public static System.Diagnostics.Process[] GetProcessesByName(string processName)
        {
            System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcessesByName(processName);
            return processes;
        }

        /// <summary>
        /// 根据指定进程名称判断是否存在
        /// </summary>
        /// <param name="processName"></param>
        /// <returns></returns>
        public static bool CheckExistByProcessName(string processName)
        {
            var processes = GetProcessesByName(processName);
            // The name is compared without the ".exe" extension; any match counts, so a single
            // instance is enough.
            if (processes.Length > 0)
            {
                return true;
            }
            return false;
        }


    }
}
