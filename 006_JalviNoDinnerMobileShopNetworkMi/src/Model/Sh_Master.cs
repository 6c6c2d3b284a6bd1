using System;
using System.Collections.Generic;

namespace JalviNo.Dinner.MobileShop.NetworkMiddleware.Model
{
    /// <summary>
    /// 损耗单实体对象
    /// </summary>
    [Serializable]
    public class ShMaster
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
        public string DeptNo { get; set; }

        /// <summary>
        /// 明细信息
        /// </summary>
        public IList<ShDetail> Details { get; set; }
    }

    /// <summary>
    /// 损耗单明细实体类
    /// </summary>
    public class ShDetail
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
        public decimal SysNum { get; set; }
        /// <summary>
        /// 盘点数量
        /// </summary>
        public decimal CheckNum { get; set; }
        /// <summary>
        /// 价格
        /// </summary>
        public decimal Price { get; set; }
        /// <summary>
        /// 金额
        /// </summary>
        public decimal? Amount { get; set; }
        /// <summary>
        /// 部门编码
        /// </summary>
        public string Deptno { get; set; }
    }
}
