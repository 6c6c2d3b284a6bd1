namespace JalviNo.Dinner.MobileShop.NetworkMiddleware
{
    /// <summary>
    /// 业务接口的标记接口
    /// </summary>
    public interface IBaseBusiness
    {
    }
}
