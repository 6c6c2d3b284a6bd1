namespace JalviNo.Dinner.MobileShop.NetworkMiddleware.Model
{
    /// <summary>
    /// 请求
    /// </summary>
    /// <typeparam name="T">请求类型</typeparam>
    public class RequestBase<T>
    {
        /// <summary>
        /// 请求数据
        /// </summary>
        public T Data { get; set; }
        /// <summary>
        /// 用户ID，登录后的唯一ID
        /// </summary>
        public string sxid { get; set; }
        /// <summary>
        /// 手机号，预留
        /// </summary>
        public string phoneno { get; set; }
        /// <summary>
        /// 调用方式（暂存、提交、结账）
        /// </summary>
        public string evmetor_tno { get; set; }
        /// <summary>
        /// UUID，暂时不用，后期作为调用方的唯一识别，用以区分不同设备
        /// </summary>
        public string evmetor_uuid { get; set; }
        /// <summary>
        /// 预约单ID
        /// </summary>
        public string reserveId { get; set; }
    }
}
