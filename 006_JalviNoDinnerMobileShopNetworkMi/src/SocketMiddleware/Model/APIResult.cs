namespace JalviNo.Dinner.SocketMiddleware.Model
{
    /// <summary>
    /// 接口返回结果
    /// </summary>
    public class APIResult
    {
        public bool State { get; set; }
        public string Msg { get; set; }
        public object Data { get; set; }
        public int Code { get; set; }
    }
}
