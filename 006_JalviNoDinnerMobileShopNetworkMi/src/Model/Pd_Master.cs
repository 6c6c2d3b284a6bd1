using System;
using System.Collections.Generic;

namespace JalviNo.Dinner.MobileShop.NetworkMiddleware.Model
{
    /// <summary>
    /// 盘点单实体对象
    /// </summary>
    [Serializable]
    public class PdMaster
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
        /// 门店编码
        /// </summary>
        public string BM { get; set; }
        /// <summary>
        /// 类型 1:产品库存盘点单
        /// </summary>
        public string Type { get; set; }
        /// <summary>
        /// 明细信息
        /// </summary>
        public IList<PdDetail> Details { get; set; }
    }
    /// <summary>
    /// 盘点明细实体类
    /// </summary>
    public class PdDetail
    {

        /// <summary>
        /// 单号
        /// </summary>
        public string SheetNo { get; set; }
        /// <summary>
        /// 盘点计划单号
        /// </summary>
        public string Checkno { get; set; }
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
    }
}
