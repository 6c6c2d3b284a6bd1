namespace JALVINO.BCP
{
    /// <summary>
    /// 套接字服务的标记接口：服务容器注册列出它的类型的所有接口
    /// </summary>
    public interface ISocketServiceBase
    {
    }
}

namespace JalviNo.SocketBase
{
    /// <summary>
    /// 移动端套接字接口的标记接口，与 JALVINO.BCP.ISocketServiceBase 是同一标记
    /// </summary>
    public interface ISocketServiceBase : JALVINO.BCP.ISocketServiceBase
    {
    }
}
