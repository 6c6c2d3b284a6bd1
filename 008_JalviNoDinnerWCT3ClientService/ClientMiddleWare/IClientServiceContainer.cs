/*
 * Contract for the service lookup used by the host: services by type or by interface name, a
 * named-method call with JSON arguments, and an online check. The namespace holders below are
 * empty.
 */
using Newtonsoft.Json.Linq;

namespace JalviNo.Dinner.WCT3.ClientMiddleWare
{
    /// <summary>
    /// 客户端服务容器：按类型或接口名取服务，按接口名与方法名执行线上调用
    /// </summary>
    public interface IClientServiceContainer
    {
        T GetService<T>();
        object GetService(string interfaceName);
        object GetServiceResult(string interfaceName, string methodName, params JToken[] pars);
        bool CheckServerOnline();
    }
}

namespace JalviNo.Dinner.WCT3.ClientMiddleWare.Model
{
    /// <summary>客户端中间件模型的命名空间</summary>
    internal static class NamespaceHolder { }
}

namespace JALVINO.Model
{
    /// <summary>公用模型的命名空间</summary>
    internal static class NamespaceHolder { }
}
