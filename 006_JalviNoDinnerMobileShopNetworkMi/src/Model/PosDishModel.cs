using System;

namespace JalviNo.Dinner.MobileShop.NetworkMiddleware.Model
{
    /// <summary>
    /// pos_dish模型
    /// </summary>
    [Serializable]
    public class PosDishModel
    {
        /// <summary>
        /// 菜品编码
        /// </summary>
        public string ChDishno { get; set; }
        /// <summary>
        /// 菜品数量
        /// </summary>
        public decimal CheckNum { get; set; }
        /// <summary>
        /// 规格ID(菜规ID ch_seriesno)
        /// </summary>
        public string IntSpecRate { get; set; }
    }
}
