/*
 * Request<T> wraps a typed Data payload with device and version fields and a page index.
 * DefaultRequest carries only a string Content.
 */
namespace JalviNo.Dinner.MobileShop.NetworkMiddleware.Model
{
    public class Request<T> where T : class
    {
        public string Version { get; set; }
        public string DeviceId { get; set; }
        public string DeviceType { get; set; }
        public string DeviceName { get; set; }
        /// <summary>
        /// T must be a reference type, so Data can be null.
        /// </summary>
        public T Data { get; set; }
        /// <summary>
        /// 分页索引(从1开始，如果为0则不分页)
        /// </summary>
        public int PageIndex { get; set; }
    }

    public class DefaultRequest
    {
        public string Content { get; set; }
    }
}
