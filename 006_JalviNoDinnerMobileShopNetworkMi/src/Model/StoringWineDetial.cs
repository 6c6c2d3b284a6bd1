namespace JalviNo.Dinner.MobileShop.NetworkMiddleware.Model
{
    /// <summary>
    /// 寄存酒请求参数
    /// </summary>
    public class StoringWineDetial
    {
        /// <summary>
        /// 寄存主表ID
        /// </summary>
        public int IntId { get; set; }
        /// <summary>
        /// 菜编号
        /// </summary>
        public string DishNo { get; set; }
        /// <summary>
        /// 菜名
        /// </summary>
        public string DishName { get; set; }
        /// <summary>
        /// 规格
        /// </summary>
        public string Spec { get; set; }
        /// <summary>
        /// 寄存总数量
        /// </summary>
        public int SaveWineNum { get; set; }
        /// <summary>
        /// 已销存数量
        /// </summary>
        public int AlreadyWineNum { get; set; }
        /// <summary>
        /// 退存数量
        /// </summary>
        public int TakeOutNum { get; set; }
        /// <summary>
        /// 预计到期日
        /// </summary>
        public string ValidityDate { get; set; }
        /// <summary>
        /// 估价
        /// </summary>
        public decimal ForecastAmount { get; set; }
        /// <summary>
        /// 总价
        /// </summary>
        public decimal ShouldFee { get; set; }
        /// <summary>
        /// 实际收取
        /// </summary>
        public decimal ActualFee { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Memo { get; set; }
        /// <summary>
        /// 领取数量
        /// </summary>
        public int TakeNum { get; set; }
    }
}
