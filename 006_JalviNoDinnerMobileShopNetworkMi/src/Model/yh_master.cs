using System;
using System.Collections.Generic;

namespace JalviNo.Dinner.MobileShop.NetworkMiddleware.Model
{
    /// <summary>
    /// 价值调整单实体类对象
    /// </summary>
    public class YhDetail
    {
        /// <summary>
        /// 单号
        /// </summary>
        public string SheetNo { get; set; }
        /// <summary>
        /// 物料编码
        /// </summary>
        public string MaterialNo { get; set; }
        /// <summary>
        /// 主键Id
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// 原始价格
        /// </summary>
        public decimal StockPrice { get; set; }
        /// <summary>
        /// 新价格
        /// </summary>
        public decimal NewStockPrice { get; set; }
        /// <summary>
        /// 基础库存量
        /// </summary>
        public decimal Inventory { get; set; }
        /// <summary>
        /// 盘点量
        /// </summary>
        public decimal Apply { get; set; }
    }
    /// <summary>
    /// 价值调整单实体类对象
    /// </summary>
    [Serializable]
    public class YhMaster
    {
        /// <summary>
        /// 调价单号
        /// </summary>
        public string SheetNo { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Memo { get; set; }
        /// <summary>
        /// 操作人账号
        /// </summary>
        public string OperId { get; set; }
        /// <summary>
        /// 调价日期
        /// </summary>
        public string YhDate { get; set; }
        /// <summary>
        /// 盘点明细列表
        /// </summary>
        public IList<YhDetail> Details { get; set; }
    }
}
