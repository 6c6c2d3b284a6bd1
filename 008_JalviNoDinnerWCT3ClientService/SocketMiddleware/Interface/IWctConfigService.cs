namespace JalviNo.Dinner.SocketMiddleware.Interface
{
    /// <summary>微餐厅配置服务</summary>
    public interface IWctConfigService : JALVINO.BCP.ISocketServiceBase
    {
        /// <summary>加密文本（如员工密码）</summary>
        string TextEncrypt(string text);
    }
}
