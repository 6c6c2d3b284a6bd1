namespace JalviNo.Dinner.MobileShop.NetworkMiddleware.Model
{
    /// <summary>
    /// An entry in PayConfigModel.PlanDiscountList that identifies a plan-discount project by its
    /// code and name.
    /// </summary>
    public class PlanDiscountModel
    {
        /// <summary>
        /// 方案打折项目编码
        /// </summary>
        public string ProjectNo { get; set; }
        /// <summary>
        /// 方案打折项目名称
        /// </summary>
        public string ProjectName { get; set; }
    }
    /// <summary>
    /// A pay mode shown to the mobile user. Flag and EnableChargePay are string codes such as "0",
    /// "1" and "2", not booleans.
    /// </summary>
    public class MobilePayModel
    {
        /// <summary>
        /// 支付方式编号
        /// </summary>
        public string PayModeNo { get; set; }
        /// <summary>
        /// 支付方式名称
        /// </summary>
        public string PayModeName { get; set; }
        /// <summary>
        /// 现金输入标志（0：不启用现金输入金额按钮，1：按单计算启用现金输入金额按钮，2：按支付启用现金输入金额按钮）
        /// </summary>
        public string Flag { get; set; }
        /// <summary>
        /// 是否充值支付（0-不启用  1-启用 ）
        /// </summary>
        public string EnableChargePay { get; set; }
    }
    /// <summary>
    /// All members are virtual, so a subclass or proxy can override them.
    /// </summary>
    public class VoucherInfo
    {
        /// <summary>
        /// 优惠券面额
        /// </summary>
        public virtual decimal Faceamt { get; set; }
        /// <summary>
        /// 优惠券名称
        /// </summary>
        public virtual string TicketName { get; set; }
        /// <summary>
        /// 优惠券编号
        /// </summary>
        public virtual string Genticketno { get; set; }
        /// <summary>
        /// 管控标识：1-管控，0-不管控
        /// </summary>
        public virtual string ControlFlag { get; set; }
    }
}
