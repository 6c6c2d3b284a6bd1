/*
 * Runs one service call from the command line and prints the result. Logging is configured first,
 * then the interface name is completed, the remaining arguments become JSON tokens, and the
 * container performs the call.
 */
using System;
using System.Linq;
using JalviNo.Dinner.WCT3.ClientService.ServiceContainer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace JalviNo.Dinner.WCT3.ClientHost
{
    /// <summary>
    /// 示例宿主：按命令行给出的接口、方法与 JSON 参数执行一次线上调用并打印结果。
    /// ClientContext（连接串、提供程序、门店与产品标志）读自本程序的配置文件。
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: JalviNo.Dinner.WCT3.ClientHost <interface> <method> [json-argument ...]");
                // Exit code 2 signals wrong usage; success returns 0.
                return 2;
            }
            log4net.Config.XmlConfigurator.Configure();
            // A bare name such as IMemberClientService gets the default interface namespace; a
            // name with any dot is used as given.
            var interfaceName = args[0].Contains('.') ? args[0] : "JalviNo.Dinner.SocketMiddleware.Interface." + args[0];
            var pars = args.Skip(2).Select(ParseArgument).ToArray();
            var result = ClientServiceContainer.Instance.GetServiceResult(interfaceName, args[1], pars);
            Console.WriteLine(result as string ?? JsonConvert.SerializeObject(result));
            return 0;
        }

        /// <summary>参数为 JSON；不是 JSON 的按字符串传</summary>
        private static JToken ParseArgument(string arg)
        {
            try
            {
                return JToken.Parse(arg);
            }
            catch (JsonReaderException)
            {
                // Text that is not JSON, such as abc, is passed as a string, while 42 or true
                // arrive as number and boolean tokens.
                return new JValue(arg);
            }
        }
    }
}
