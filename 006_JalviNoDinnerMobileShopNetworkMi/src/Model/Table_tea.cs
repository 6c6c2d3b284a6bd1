using System.Collections.Generic;

namespace JalviNo.Dinner.MobileShop.NetworkMiddleware.Model
{
    /// <summary>
    /// The tea-seat fee setup for one table: tno is the table number, and item lists each fee dish
    /// that applies to it.
    /// </summary>
    public class TableTeaFee
    {
        /// <summary>
        /// 桌号
        /// </summary>
        public string tno { get; set; }

        /// <summary>
        /// 本桌台的茶位费信息
        /// </summary>
        public List<TeaFee> item { get; set; }
    }
    /// <summary>
    /// 茶位费实体类
    /// </summary>
    public class TeaFee
    {
        /// <summary>
        /// 茶位费菜编码
        /// </summary>
        public string ch_dishno { get; set; }
        /// <summary>
        /// 茶位费菜名
        /// </summary>
        public string dishname { get; set; }
        /// <summary>
        ///  茶位费产生模式(""或者N-不跟人数走,D-按桌台跟人数走,P-按人数跟人数走)
        /// </summary>
        public string teefeetype { get; set; }
        /// <summary>
        /// 恢复产生的菜的配置规格
        /// </summary>
        public string dish_spec { get; set; }
        /// <summary>
        /// 每床价
        /// </summary>
        public decimal num_price { get; set; }
        /// <summary>
        /// 单位
        /// </summary>
        public string dish_unit { get; set; }
        /// <summary>
        /// 单位名称
        /// </summary>
        public string dish_unitname { get; set; }
        /// <summary>
        /// 所属菜品类型编号
        /// </summary>
        public string dishtypeno { get; set; }
        /// <summary>
        /// 所属菜品类型名称
        /// </summary>
        public string dishtypename { get; set; }
    }
}
