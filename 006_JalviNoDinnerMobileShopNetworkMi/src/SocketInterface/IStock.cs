/*
 * Declares the stock operations exposed through the socket service base, grouped by sheet kind:
 * requisition, receiving, stocktake, price adjustment, issue, distribution issue, receipt, sales
 * return and direct delivery, plus stock and material lookups. Most sheet kinds follow save, list,
 * detail, approve and cancel, each returning an APIResult. IStockServices declares the same
 * members with the same signatures, so a change here normally needs the matching change there.
 */
using System;
using System.Collections.Generic;
using JalviNo.Dinner.MobileShop.NetworkMiddleware.Model;

namespace JalviNo.Dinner.MobileShop.NetworkMiddleware.SocketInterface
{
    /// <summary>
    /// Unlike IStockServices, which extends IBaseBusiness, this contract extends the socket service
    /// base.
    /// </summary>
    public interface IStock : JalviNo.SocketBase.ISocketServiceBase
    {
        #region 要货单
        APIResult SaveYHsheet(YhMaster data);
        /// <summary>
        /// Takes no branch number, unlike the receiving and adjustment list queries, so the caller
        /// cannot choose a branch here.
        /// </summary>
        APIResult GetYHsheet();
        APIResult GetYHsheetDetail(string SheetNo);
        //审核
        APIResult AuthYHSheet(string branchNo, string sheetNo, string operId);
        //取消
        APIResult CancelYHSheet(string branchNo, string sheetNo, string operId);
        #endregion
        #region 收货单
        APIResult GetSHsheet(string branchNo);//获取收货单列表
        APIResult GetSHDetail(string branchNo, string sheetNo);//查询收货单明细
        #endregion
        #region 盘点单      
        APIResult SavePDsheet(PdMaster data);//保存盘点单
        APIResult GetPDsheet();//查询盘点单
        APIResult GetPDsheetDetail(string SheetNo);//查询盘点详情
        APIResult AuthPDSheet(string branchNo, string sheetNo, string operId);//审核
        APIResult CancelPDSheet(string branchNo, string sheetNo, string operId);//取消
        #endregion


        //门店库存查询
        /// <summary>
        /// 查询物料信息（弹出窗口）
        /// </summary>
        /// <param name="DeptNo"></param>
        /// <returns></returns>
        APIResult ManagerQueryBranchStockSelect(string DeptNo);
        #region 调价单
        /// <summary>
        /// Reuses YhMaster, the requisition payload type, for price adjustment sheets.
        /// </summary>
        APIResult SavePriceAdjustSheet(YhMaster data);//添加或保存调价单
        APIResult QueryAdjustSheet(string branchNo);//查询调价单
        APIResult GetAdjustSheetByNo(string branchNo, string sheetNo);//查询调价单明细
        APIResult ApproveAdjustSheet(string branchNo, string sheetNo, string operId);//审核调价单
        APIResult CancelAdjustSheet(string branchNo, string sheetNo, string operId);//取消调价单
        #endregion

        #region 库存查询
        APIResult QueryStockSelect(string ItemBigClsNo, string ItemSmallClsNo, string ItemCode, string DeptNo);//查询物料信息
        #endregion

        #region 出库单
        /// <summary>
        /// The only sheet list query that filters on more than the branch number.
        /// </summary>
        APIResult GetCKSheet(string BranchNo, string BM, string Type);//获取出库单
        APIResult GetCKSheetDetail(string SheetNo, string BranchNo);//查询出库单明细
        APIResult SaveCKSheet(CkMaster data);//保存出库单
        APIResult AuthCKSheet(string branchNo, string sheetNo, string operId);//审核出库单
        /// <summary>
        /// The only reverse-approval call, and unlike approve and cancel it takes no operator id.
        /// </summary>
        APIResult UnAuthCKSheet(string branchNo, string sheetNo);//反审核出库单
        APIResult CancelCKSheet(string branchNo, string sheetNo, string operId);//取消出库单
        #endregion

        #region 统配出库单
        APIResult GetCheckList(string branchNo);//主界面查询
        #endregion

        #region 入库单
        APIResult GeRKSheet(string BranchNo);//查询入库单
        APIResult GetRKSheetDetail(string SheetNo, string BranchNo);//查询入库单明细
        APIResult SaveRKSheet(RkMaster data);//保存入库单
        APIResult AuthRKSheet(string branchNo, string sheetNo, string operId);//审核入库单
        APIResult CancelRKSheet(string branchNo, string sheetNo, string operId);//取消入库单
        #endregion

        #region 销售退回单
        /// <summary>
        /// Sales return sheets get save, approve and cancel only, with no list or detail query.
        /// </summary>
        APIResult SaveShSheet(ShMaster data);//保存销售退回单
        APIResult AuthShSheet(string branchNo, string sheetNo, string operId);//审核销售退回单
        APIResult CancelShSheet(string branchNo, string sheetNo, string operId);//取消销售退回单
        #endregion

        //获取商品对应的物料列表，计算用物料数量
        APIResult GetItemSelectedMaterial(List<PosDishModel> dishModels);

        #region 直配单
        /// <summary>
        /// Direct-delivery calls carry no branch number, unlike every other approve and cancel pair
        /// here.
        /// </summary>
        APIResult GetServiceProviderList();//获取供应商名称
        APIResult GetDirectStockSheet();//查询直配单列表
        APIResult GetDirectStockSheetDetail(string sheetNo);//查询直配单明细
        APIResult SaveDirectStockSheet(DirectMaster data);//保存直配单
        APIResult AuthDirectStockSheet(string sheetNo, string operId);//审核直配单
        APIResult CancelDirectStockSheet(string sheetNo, string operId);//取消直配单
        #endregion
    }
}
