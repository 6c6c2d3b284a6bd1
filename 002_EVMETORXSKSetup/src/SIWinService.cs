/*
 * Installs, starts, stops and removes Windows services. InstallService installs the service from
 * its assembly through InstallWinService when no service by that name is registered, and otherwise
 * starts it if it is neither running nor starting. A failure leads to one more attempt through the
 * overload that carries an attempt count. Installing and starting both end in StartService, which
 * polls for about 60 seconds; StopService mirrors it for stopping. ServiceIsExisted is the name
 * check that every step relies on, and UnInstallService discards any error it meets.
 */
using System;
using System.Collections.Generic;
using System.Configuration.Install;
using System.Collections;
using System.ServiceProcess;
using System.Threading;

namespace EVMETOR.XSK.Setup
{
    /// <summary>
    /// windows服务操作
    /// </summary>
    class SIWinService
    {
        /// <summary>
        /// 安装windows服务（已存在则启动）
        /// </summary>
        /// <param name="stateSaver"></param>
        /// <param name="filePath"></param>
        /// <param name="serviceName"></param>
        public static void InstallService(IDictionary stateSaver, string filePath, string serviceName)
        {
            // Counts failed attempts; the first call starts at 0.
            int i = 0;
            try
            {
                //如果服务不存在，那么安装服务
                if (!ServiceIsExisted(serviceName))
                {
                    SILogger.WriteLog("--服务安装，不存在！" + serviceName);
                    InstallWinService(stateSaver, filePath, serviceName);
                }
                else
                {
                    ServiceController service = new ServiceController(serviceName);
                    SILogger.WriteLog("--服务存在，启动：" + serviceName);

                    //已停止或者停止中则重新启动
                    if (service != null && service.Status != ServiceControllerStatus.Running
                        && service.Status != ServiceControllerStatus.StartPending)
                    {
                        SILogger.WriteLog(service.Status.ToString());
                        // StartService reads the status afresh after this Start. If the service is
                        // already StartPending or Running by then, it returns without polling, so
                        // it only waits when this first request has not yet taken effect.
                        service.Start();
                        StartService(serviceName);
                    }
                }
            }
            catch (Exception e)
            {
                // After a failure the count is 1, which is below 2, so the overload below gets
                // exactly one more attempt with tryTimes 1.
                i++;
                SILogger.WriteLog("--服务存在，启动：" + serviceName);
                if (i < 2)//如果失败尝试一次
                {
                    InstallService(stateSaver, filePath, serviceName, i);
                    return;
                }
                // The original exception is rethrown only when no retry is made; a failed
                // retry throws its own exception.
                throw e;
            }
        }


        /// <summary>
        /// 安装windows服务（已存在则启动）
        /// </summary>
        /// <param name="stateSaver"></param>
        /// <param name="filePath"></param>
        /// <param name="serviceName"></param>
        public static void InstallService(IDictionary stateSaver, string filePath, string serviceName, int tryTimes)
        {
            // The counter is seeded from the caller. A tryTimes of 1 allows this single attempt; a
            // tryTimes of 0 would allow a retry as well.
            int i = tryTimes;
            try
            {
                //如果服务不存在，那么安装服务
                if (!ServiceIsExisted(serviceName))
                {
                    SILogger.WriteLog("--服务安装，不存在！" + serviceName);
                    InstallWinService(stateSaver, filePath, serviceName);
                }
                else
                {
                    ServiceController service = new ServiceController(serviceName);
                    SILogger.WriteLog("--服务存在，启动：" + serviceName);

                    //已停止或者停止中则重新启动
                    if (service != null && service.Status != ServiceControllerStatus.Running
                        && service.Status != ServiceControllerStatus.StartPending)
                    {
                        SILogger.WriteLog(service.Status.ToString());
                        service.Start();
                        StartService(serviceName);
                    }
                }
            }
            catch (Exception e)
            {
                i++;
                // Unlike the first overload, this log line includes the exception message.
                SILogger.WriteLog("--服务存在，启动：" + serviceName + e.Message);
                if (i < 2)//如果失败尝试一次
                {
                    InstallService(stateSaver, filePath, serviceName, i);
                    return;
                }
                // Reached once the counter hits 2, so the second failure propagates to whoever
                // called the first InstallService.
                throw e;
            }
        }

        /// <summary>
        /// 安装windows服务
        /// </summary>
        /// <param name="stateSaver"></param>
        /// <param name="filePath"></param>
        /// <param name="serviceName"></param>
        public static void InstallWinService(IDictionary stateSaver, string filePath, string serviceName)
        {
            //windows服务安装
            using (AssemblyInstaller myInstaller = new AssemblyInstaller(filePath, null))
            {
                // With UseNewContext set, the installer gets its own InstallContext instead of one
                // passed in by the caller.
                myInstaller.UseNewContext = true;
                //需要安装winform文件的位置(此处文件为服务文件)
                myInstaller.Path = filePath;
                //调用自定义的服务程序进行安装
                myInstaller.Install(stateSaver);
                // Commit runs after Install with the same stateSaver dictionary, which carries the
                // state the install phase recorded.
                myInstaller.Commit(stateSaver);
            }
            //等待3秒服务安装完毕
            Thread.Sleep(3000);
            //安装完后调用需要安装服务的start方法，开启服务
            ServiceController controller = new ServiceController(serviceName);
            // Start only sends the request; StartService then polls until the service reports
            // Running or times out.
            controller.Start();
            StartService(serviceName);
        }


        /// <summary>
        /// 判断指定服务是否存在
        /// </summary>
        /// <param name="serviceName"></param>
        /// <returns></returns>
        public static bool ServiceIsExisted(string serviceName)
        {
            using (ServiceController sc = new ServiceController())
            {
                sc.Refresh();
            }
            // The comparison is an exact, case-sensitive match on ServiceName (not DisplayName)
            // across the services that GetServices returns for the local machine.
            ServiceController[] services = ServiceController.GetServices();

            foreach (ServiceController s in services)
            {
                if (s.ServiceName == serviceName)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 启动指定服务
        /// </summary>
        /// <param name="serviceName">服务名</param>
        public static void StartService(string serviceName)
        {
            // The $s$ placeholder is replaced by the service name when the timeout message is
            // built.
            string msg = "启动服务【$s$】不成功";
            //服务存在
            if (ServiceIsExisted(serviceName))
            {
                ServiceController service = new ServiceController(serviceName);
                //服务非正在执行或等待启动状态，启动服务
                if (service.Status != ServiceControllerStatus.Running && service.Status != ServiceControllerStatus.StartPending)
                {
                    service.Start();
                    //服务正在启动中，等待启动成功
                    for (int i = 0; i < 60; i++)
                    {
                        // ServiceController caches Status, so without Refresh the loop would keep
                        // seeing the state from before Start.
                        service.Refresh();
                        Thread.Sleep(1000);
                        //服务已启动
                        if (service.Status == ServiceControllerStatus.Running)
                            break;
                        //服务启动超时
                        else if (i == 59)
                        {
                            // This is only reached when this method asked for the start; an
                            // unknown service name returns silently without any error.
                            throw new Exception((msg.Replace("$s$", serviceName)));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 停止指定服务
        /// </summary>
        /// <param name="serviceName">服务名</param>
        public static void StopService(string serviceName)
        {
            string msg = "停止服务【$s$】不成功";
            //服务存在
            if (ServiceIsExisted(serviceName))
            {
                ServiceController service = new ServiceController(serviceName);
                //服务正在执行，停止服务
                if (service.Status == ServiceControllerStatus.Running)
                {
                    service.Stop();
                    //服务正在停止中，等待停止成功
                    for (int i = 0; i < 60; i++)
                    {
                        service.Refresh();
                        Thread.Sleep(1000);
                        //服务已停止
                        if (service.Status == ServiceControllerStatus.Stopped)
                            break;
                        //服务停止超时
                        else if (i == 59)
                        {
                            // This is thrown when Stopped has not been seen after 60 polls, about
                            // one minute.
                            throw new Exception((msg.Replace("$s$", serviceName)));
                        }
                    }
                }
            }
        }


        /// <summary>
        /// With the default empty name no registered service matches, so nothing is uninstalled.
        /// </summary>
        public static void UnInstallService(IDictionary stateSaver, string filePath, string serviceName = "")
        {
            // Every exception, from the existence check or from the installer, is discarded, so
            // the caller cannot tell whether the service was removed.
            try
            {
                //如果服务存在,卸载
                if (ServiceIsExisted(serviceName))
                {
                    // The installer is created empty and pointed at the service file through Path
                    // before Uninstall runs.
                    using (AssemblyInstaller myInstaller = new AssemblyInstaller())
                    {
                        myInstaller.UseNewContext = true;
                        //需要卸载的服务文件的位置
                        myInstaller.Path = filePath;
                        //调用自定义的服务程序进行卸载
                        myInstaller.Uninstall(stateSaver);
                        myInstaller.Commit(stateSaver);
                    }
                }
            }
            catch (Exception)
            {
            }
        }




    }



}
