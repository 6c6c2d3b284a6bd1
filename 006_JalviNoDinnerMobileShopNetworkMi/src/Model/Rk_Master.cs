using System;
using System.Collections.Generic;

namespace JalviNo.Dinner.MobileShop.NetworkMiddleware.Model
{
    /// <summary>
    /// 入库单实体对象
    /// </summary>
    [Serializable]
    public class RkMaster
    {
        /// <summary>
        /// 单号
        /// </summary>
        public string SheetNo { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Memo { get; set; }
        /// <summary>
        /// 操作人
        /// </summary>
        public string OperId { get; set; }
        /// <summary>
        /// 部门编码
        /// </summary>
        public string Deptno { get; set; }
        /// <summary>
        /// 供应商编码
        /// </summary>
        public string ProviderNo { get; set; }
        /// <summary>
        /// 明细信息
        /// </summary>
        public IList<RkDetail> Details { get; set; }
    }

    /// <summary>
    /// 入库单明细实体类
    /// </summary>
    public class RkDetail
    {
        /// <summary>
        /// 单号
        /// </summary>
        public string SheetNo { get; set; }
        /// <summary>
        /// 物料编码
        /// </summary>
        public string Materialno { get; set; }
        /// <summary>
        /// 系统量
        /// </summary>
        public decimal? SysNum { get; set; }
        /// <summary>
        /// 盘点数量
        /// </summary>
        public decimal? CheckNum { get; set; }
        /// <summary>
        /// 价格
        /// </summary>
        public decimal? Price { get; set; }
        /// <summary>
        /// 金额
        /// </summary>
        public decimal? Amount { get; set; }
        /// <summary>
        /// 单位
        /// </summary>
        public string Unit { get; set; }
        /// <summary>
        /// 单位编码
        /// </summary>
        public string UnitNo { get; set; }
        /// <summary>
        /// 单位比率
        /// </summary>
        public string UnitRate { get; set; }
        /// <summary>
        ///  原采购单位
        /// </summary>
        public string PurUnitName { get; set; }
        /// <summary>
        ///  原采购单位编码
        /// </summary>
        public string PurUnitNo { get; set; }
        /// <summary>
        ///  现领用单位
        /// </summary>
        public string PresentUnitName { get; set; }
        /// <summary>
        ///  现领用单位编码
        /// </summary>
        public string PresentUnitNo { get; set; }
    }

}
