/*
 * Shows one package record from a query result as a single grid row. The constructor stores the
 * result, and the Load handler reads its nested package info into three cells: the package name,
 * the remaining amount and the validity period.
 */
using System;
using System.Windows.Forms;
using GarroZo.Global;

namespace GarroZo.KzFunctions
{
    public partial class QueryCusPackageDetail : Form
    {
        public QueryCusPackageDetail(GarroZo.Model.Professional.QueryCusPackageInfoRet result)
        {
            InitializeComponent();
            _result = result;
        }

        /// <summary>
        /// The default instance is replaced by the constructor argument, so Load always reads
        /// whatever result the caller passed in.
        /// </summary>
        GarroZo.Model.Professional.QueryCusPackageInfoRet _result = new GarroZo.Model.Professional.QueryCusPackageInfoRet();
   
        private void QueryCusPackageDetail_Load(object sender, EventArgs e)
        {
            int num = this.dataInvincibleCardPlanDetail.Rows.Add();
            this.dataInvincibleCardPlanDetail.Rows[num].Cells[0].Value = this._result.basePlatformResponseData.baseMapResponse.packageInfo.fTicketName;
            // The fee is divided by 100 and shown with two decimals, so a fee of 1234 becomes
            // "12.34".
            this.dataInvincibleCardPlanDetail.Rows[num].Cells[1].Value = (Convert.ToDouble(this._result.basePlatformResponseData.baseMapResponse.packageInfo.fee)/100.00).ToString("0.00");
            // The "不限" text is used only when both dates are empty. If only one date is empty, the
            // code takes the else branch and formats both dates anyway.
            if (string.IsNullOrEmpty(this._result.basePlatformResponseData.baseMapResponse.packageInfo.fStartTime) && string.IsNullOrEmpty(this._result.basePlatformResponseData.baseMapResponse.packageInfo.fEndTime))
            {
                this.dataInvincibleCardPlanDetail.Rows[num].Cells[2].Value = "不限";
            }
            else
            {
                this.dataInvincibleCardPlanDetail.Rows[num].Cells[2].Value = CommonMethod.changeDate(this._result.basePlatformResponseData.baseMapResponse.packageInfo.fStartTime) + "至" + CommonMethod.changeDate(this._result.basePlatformResponseData.baseMapResponse.packageInfo.fEndTime);
            }
        }
    }
}
