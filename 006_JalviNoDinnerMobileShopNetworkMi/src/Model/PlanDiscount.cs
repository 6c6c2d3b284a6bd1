using System.Collections.Generic;

namespace JalviNo.Dinner.MobileShop.NetworkMiddleware.Model
{
    /// <summary>
    /// 方案打折实体
    /// </summary>
    public class PlanDiscount
    {
        /// <summary>
        /// 方案头
        /// </summary>
        public Cybr_bt_project master { get; set; }
        /// <summary>
        /// 方案身
        /// </summary>
        public List<Cybr_bt_project_detail> details { get; set; }
    }
}
