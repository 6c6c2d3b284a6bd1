using System;
using System.Collections.Generic;
using JalviNo.Dinner.MobileShop.NetworkMiddleware.Model;

namespace JalviNo.Dinner.MobileShop.NetworkMiddleware.Interface
{
    /// <summary>
    /// 库存业务接口
    /// </summary>
    public interface IStockServices : IBaseBusiness
    {
        #region 要货单
        //新增或修改
        APIResult SaveYHsheet(YhMaster data);
        //查询门店下要货单
        APIResult GetYHsheet();
        //查询门店下要货单明细
        APIResult GetYHsheetDetail(string SheetNo);
        //审核要货单
        APIResult AuthYHSheet(string branchNo, string sheetNo, string operId);
        //取消要货单
        APIResult CancelYHSheet(string branchNo, string sheetNo, string operId);
        #endregion

        #region 收货单
        //获取门店下的收货单
        APIResult GetSHsheet(string branchNo);
        //查询门店下收货单明细
        APIResult GetSHDetail(string branchNo, string sheetNo);
        #endregion

        #region 盘点单
        //添加或修改
        APIResult SavePDsheet(PdMaster data);
        //获取盘点单
        APIResult GetPDsheet();
        //获取盘点单明细
        APIResult GetPDsheetDetail(string SheetNo);
        //审核盘点单
        APIResult AuthPDSheet(string branchNo, string sheetNo, string operId);
        //取消盘点单
        APIResult CancelPDSheet(string branchNo, string sheetNo, string operId);
        #endregion

        #region 门店库存查询
        //查询部门物料信息（弹出窗口）
        APIResult ManagerQueryBranchStockSelect(string DeptNo);
        #endregion

        #region 调价单
        //新增或修改
        APIResult SavePriceAdjustSheet(YhMaster data);
        //查询门店下调价单
        APIResult QueryAdjustSheet(string branchNo);
        //查询调价单明细
        APIResult GetAdjustSheetByNo(string branchNo, string sheetNo);
        //审核调价单
        APIResult ApproveAdjustSheet(string branchNo, string sheetNo, string operId);
        //取消调价单
        APIResult CancelAdjustSheet(string branchNo, string sheetNo, string operId);
        #endregion

        #region 库存查询
        //查询物料信息
        APIResult QueryStockSelect(string ItemBigClsNo, string ItemSmallClsNo, string ItemCode, string DeptNo);
        #endregion


        #region 出库单
        //获取出库单
        APIResult GetCKSheet(string BranchNo, string BM, string Type);
        //获取出库单明细
        APIResult GetCKSheetDetail(string SheetNo, string BranchNo);
        //保存出库单
        APIResult SaveCKSheet(CkMaster data);
        //审核出库单
        APIResult AuthCKSheet(string branchNo, string sheetNo, string operId);
        //反审核出库单
        APIResult UnAuthCKSheet(string branchNo, string sheetNo);
        //取消出库单
        APIResult CancelCKSheet(string branchNo, string sheetNo, string operId);
        #endregion

        #region 统配出库单
        //主界面查询
        APIResult GetCheckList(string branchNo);
        #endregion

        #region 入库单
        //获取入库单
        APIResult GeRKSheet(string BranchNo);
        //获取入库单明细
        APIResult GetRKSheetDetail(string SheetNo, string BranchNo);
        //保存入库单
        APIResult SaveRKSheet(RkMaster data);
        //审核入库单
        APIResult AuthRKSheet(string branchNo, string sheetNo, string operId);
        //取消入库单
        APIResult CancelRKSheet(string branchNo, string sheetNo, string operId);
        #endregion


        #region 销售退回单
        //保存销售退回单
        APIResult SaveShSheet(ShMaster data);
        //审核销售退回单
        APIResult AuthShSheet(string branchNo, string sheetNo, string operId);
        //取消销售退回单
        APIResult CancelShSheet(string branchNo, string sheetNo, string operId);
        #endregion

        //获取商品对应的物料列表，计算用物料数量
        APIResult GetItemSelectedMaterial(List<PosDishModel> dishModels);

        #region 直配单
        //获取供应商名称
        APIResult GetServiceProviderList();
        //获取门店下的直配单
        APIResult GetDirectStockSheet();
        //查询门店下直配单明细
        APIResult GetDirectStockSheetDetail(string sheetNo);
        //保存直配单
        APIResult SaveDirectStockSheet(DirectMaster data);
        //审核直配单
        APIResult AuthDirectStockSheet(string sheetNo, string operId);
        //取消直配单
        APIResult CancelDirectStockSheet(string sheetNo, string operId);
        #endregion
    }
}
