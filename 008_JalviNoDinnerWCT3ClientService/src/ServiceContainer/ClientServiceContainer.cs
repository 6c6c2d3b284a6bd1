/*
 * Holds one Castle Windsor container, filled once on first use, and resolves services from it
 * either by generic type or by interface name. It can also call a named method on the resolved
 * service with JSON arguments. The constructor registers, as transient components, every interface
 * other than ISocketServiceBase on each ServiceAssembly type that implements ISocketServiceBase.
 * Name lookups find the interface type in the middleware assembly, so those interfaces must be
 * defined there and registered here. GetServiceResult turns failures into strings prefixed
 * "[MSG:]" or "[ERR:]" instead of throwing.
 */
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using Newtonsoft.Json.Linq;
using JalviNo.Dinner.WCT3.ClientService.Common;
using JALVINO.BCP;
using JALVINO.Client;
using JALVINO.Client.Exceptions;
using System;
using System.Configuration;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using JalviNo.Dinner.WCT3.ClientMiddleWare;
using System.Runtime.Remoting.Messaging;
using System.Windows.Forms;

namespace JalviNo.Dinner.WCT3.ClientService.ServiceContainer
{
    public class ClientServiceContainer : IClientServiceContainer
    {


        private WindsorContainer windsor;

        /// <summary>
        /// Loaded by name on every GetService(string) call to find interface types.
        /// </summary>
        private string middlewareAssembly = "JalviNo.Dinner.SocketMiddleware";

        /// <summary>
        /// 服务器命名空间注入（ClientService 为通用接口返回命名空间）
        /// </summary>
        public static Assembly ServiceAssembly { get; set; }

        bool isDebug;
        /// <summary>
        /// Private, so instances come only from Instance. ServiceAssembly must be assigned before
        /// the first Instance access, since the scan runs only here and a null value falls back to
        /// the executing assembly.
        /// </summary>
        private ClientServiceContainer()
        {
            ClientLogger.Info("微餐厅3注册服务");
            windsor = new WindsorContainer();
            if (ServiceAssembly == null)
                ServiceAssembly = Assembly.GetExecutingAssembly();

            try
            {
                //扫描指定命名空间下的所有类型
                Type[] types = ServiceAssembly.GetTypes();

                foreach (Type type in types)
                {
                    //获取类型下的所有接口类型
                    Type[] interfaces = type.GetInterfaces();

                    // Only ISocketServiceBase implementers are registered. The marker interface
                    // itself is skipped, so each of the type's other interfaces maps to the type,
                    // and a new object is built on every resolve.
                    if (interfaces.Contains(typeof(ISocketServiceBase)))
                    {
                        foreach (Type i in interfaces)
                        {
                            if (i != typeof(ISocketServiceBase))
                            {
                                //将所有服务组件注入到WindsorContainer
                                windsor.Register(Castle.MicroKernel.Registration.Component.For(i).ImplementedBy(type).LifestyleTransient());
                                ClientLogger.Info("微餐厅3注册服务：" + i.FullName);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure during the scan (for example a type that cannot be loaded) is logged
                // and shown, but construction goes on with whatever was registered before it.
                ClientLogger.Error("微餐厅业务服务初始化失败：" + ServiceAssembly.FullName, ex);
                MessageBox.Show("微餐厅业务服务初始化失败：" + ServiceAssembly.FullName);
            }

            // A missing IsDebug setting becomes "" through ToStr, so debug logging is on only for
            // the exact value "1".
            isDebug = ConfigurationManager.AppSettings["IsDebug"].ToStr() == "1";

        }


        /// <summary>
        /// 通过类型获取服务
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T GetService<T>()
        {
            T result = windsor.Resolve<T>();

            if (isDebug)
            {
                if (result != null)
                    ClientLogger.Info("获取微餐厅服务：" + result.GetType().FullName);
            }

            return result;
        }

        /// <summary>
        /// 通过接口获取接口的实现类
        /// </summary>
        /// <param name="interfaceName"></param>
        /// <returns></returns>
        public object GetService(string interfaceName)
        {
            if (string.IsNullOrEmpty(interfaceName))
            {
                throw new ClientServcieException("传入的接口为空!");
            }

            // The type is looked up by full name in the middleware assembly, not in
            // ServiceAssembly; a name not found there gives the "interface not found" exception
            // below.
            Assembly asm = Assembly.Load(middlewareAssembly);
            Type type = asm.GetType(interfaceName);
            if (type != null)
            {
                object result = windsor.Resolve(type);
                if (result == null)
                {
                    throw new ClientServcieException("‘" + interfaceName + "’接口未能在IOC容器中找到对应实现!");
                }
                return result;
            }
            else
            {
                throw new ClientServcieException("未能找到‘" + interfaceName + "’对应接口!");
            }
        }

        /// <summary>
        /// 通过接口获取接口的实现类
        /// </summary>
        /// <param name="interfaceName"></param>
        /// <returns></returns>
        public object GetServiceResult(string interfaceName, string methodName, params JToken[] pars)
        {
            object service = null;
            try
            {
                // Any failure to resolve, including the empty-name and not-found exceptions, is
                // returned as "[ERR:]" plus the exception message.
                service = GetService(interfaceName);
            }
            catch (Exception ex)
            {
                ClientLogger.Error("线上调用接口" + interfaceName + " " + methodName + "失败：未获取到对应接口", null);
                return string.Format("[ERR:]{0}", ex.Message);
            }

            if (service != null)
            {
                MethodInfo minfo = null;
                try
                {
                    // GetMethod throws when the name is overloaded; that is logged and then
                    // treated like a missing method.
                    minfo = service.GetType().GetMethod(methodName);
                }
                catch (Exception e)
                {
                    ClientLogger.Error(e.Message, null);
                }
                if (minfo == null)
                {
                    ClientLogger.Error("线上调用接口" + interfaceName + " " + methodName + "失败：未获取到对应方法", null);
                    return string.Format("[ERR:]未能在接口{0}总找到对应的方法{1}", interfaceName, methodName);
                }

                object resultObj = null;
                try
                {
                    List<object> outpars = new List<object>();
                    ParameterInfo[] paraminfos = minfo.GetParameters();
                    if (paraminfos != null)
                    {
                        if (paraminfos.Length != 0)
                        {
                            // Callers may send more tokens than parameters but never fewer; only
                            // the first paraminfos.Length tokens are converted, in order.
                            if (paraminfos.Length > pars.Length)
                            {
                                return "[ERR:]线上传递参数数量不够";
                            }

                            // Extra tokens are read as a system value only when
                            // ClientContext.Current.Isplazav5 is set; otherwise they are ignored.
                            // Example: a two-parameter method called with three tokens whose last
                            // is "[evmetor_sno]42" stores "42" and converts only the first two
                            // tokens.
                            if (ClientContext.Current.Isplazav5)
                            {
                                if (pars.Length > paraminfos.Length)
                                {
                                    // 多余最后一位为系统参数，传入系统参数
                                    BuildContext(pars);
                                }
                            }


                            for (int i = 0; i < paraminfos.Length; i++)
                            {
                                outpars.Add(pars[i].ToObject(paraminfos[i].ParameterType));
                            }
                        }
                        else
                        {
                            // A parameterless method never consumes tokens, so any token is
                            // checked as the system value regardless of mode.
                            if (pars.Length > 0)
                            {
                                // 多余最后一位为系统参数，传入系统参数
                                BuildContext(pars);
                            }
                        }
                    }
                    else
                    {
                        if (pars.Length > 0)
                        {
                            // 多余最后一位为系统参数，传入系统参数
                            BuildContext(pars);
                        }
                    }

                    try
                    {
                        // Returns the method's own value, or null for a void method.
                        resultObj = minfo.Invoke(service, outpars.ToArray());
                    }
                    catch (TargetInvocationException tex) when (tex.InnerException != null)
                    {
                        // The service's own exception decides the result, not the reflection wrapper.
                        System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(tex.InnerException).Throw();
                    }
                    return resultObj;
                }
                catch (ClientBusinessException mex)
                {
                    // Business exceptions, including those unwrapped from the invocation, give
                    // "[MSG:]" plus the message; every other failure gives "[ERR:]".
                    ClientLogger.Error("[MSG:]线上调用接口" + interfaceName + " " + methodName + "失败 错误信息：" + mex.Message, null);
                    return string.Format("[MSG:]{0}", mex.Message);
                }
                catch (Exception ex)
                {
                    ClientLogger.Error("[ERR:]线上调用接口" + interfaceName + " " + methodName + "失败 错误信息：" + ex.Message, null);
                    return string.Format("[ERR:]{0}", ex.Message);
                }
            }

            // Reached only when GetService returned null without throwing.
            return "[ERR:]获取客户端服务器失败";
        }

        /// <summary>
        /// Looks only at the last token. If its string value starts with "[evmetor_sno]", the
        /// marker is removed and the rest is stored in CallContext under "evmetor_sno" for code
        /// running in the same logical call. A token that cannot be read as a string, or a null
        /// value, throws inside the try and is only logged.
        /// </summary>
        private void BuildContext(JToken[] pars)
        {
            if (pars != null)
            {
                if (pars.Length > 0)
                {
                    try
                    {
                        var lastitem = pars[pars.Length - 1];
                        var lastparstr = lastitem.Value<string>();
                        if (lastparstr.StartsWith("[evmetor_sno]"))
                        {
                            string mysno = lastparstr.Replace("[evmetor_sno]", "");
                            CallContext.SetData("evmetor_sno", mysno);
                        }
                    }
                    catch (Exception ex)
                    {
                        ClientLogger.Info("BuildContextError" + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// 检查客户端服务器连接状态
        /// </summary>
        /// <returns></returns>
        public bool CheckServerOnline()
        {
            // Delegates to APIUtil's singleton; the container plays no part in the check.
            return APIUtil.Instance.CheckServerOnline();
        }

        private static ClientServiceContainer container;
        public static ClientServiceContainer Instance
        {
            get
            {
                // Created lazily on first access and kept for the rest of the process.
                if (container == null)
                    container = new ClientServiceContainer();
                return container;
            }
        }

        

    }
}
