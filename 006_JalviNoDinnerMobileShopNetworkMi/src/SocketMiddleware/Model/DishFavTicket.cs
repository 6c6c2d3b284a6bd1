namespace JalviNo.Dinner.SocketMiddleware.Model
{
    /// <summary>
    /// 菜品优惠券（字段为 pr_wct_m_get_dishfav_ticket 等过程返回的列）
    /// </summary>
    public class DishFavTicket
    {
    }
}
