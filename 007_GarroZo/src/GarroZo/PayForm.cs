/*
 * A payment window for an order that is handed in through the constructor. The confirm button
 * starts a background worker, and the worker's completion handler runs the confirmation. The cash
 * and scan buttons share one flow. Each first checks the isPay flag, then copies the customer
 * labels onto the order and opens a payment dialog with the order, the shared sub-payment list and
 * the unpaid amount. On success, each stores the dialog's result, may print a ticket based on the
 * platform settings held in basecr, and closes the window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GarroZo.Model;
using GarroZo.Log;
using Newtonsoft.Json;
using System.Drawing.Printing;
using GarroZo.Model.Professional;

namespace GarroZo
{
    /// <summary>
    /// 支付窗口类
    /// </summary>
    partial class PayForm : Form
    {
        /// <summary>
        /// Replaced by the order passed to the constructor, so this initial instance is not the one
        /// the window works on.
        /// </summary>
        private Model.Order _order = new Model.Order();//订单
        MemberInfo _memberInfo = new MemberInfo();
        List<DisCountInfo> _disCountDataSource = new List<DisCountInfo>();//优惠数据集
        List<string> _usedCoupon = new List<string>();//已使用券列表
        PayResultInfo _ret = new PayResultInfo();
        public GoodsReturnRet returnRet = new GoodsReturnRet();
        Command.Business _bus = new Command.Business();
        private LogHelper _log = new LogHelper();
        public SettlementRet settleRet = new SettlementRet();
        public CompletionRet posSettleRet = new CompletionRet();
        private string printTicket = string.Empty;
        PayModel payModel = new PayModel();
        PayModel coupleModel = new PayModel();

        string weixinFlag = string.Empty;//微信是否启用
        string zhifubaoFlag = string.Empty;//支付宝是否启用
        string posTongFlag = string.Empty;//拉卡拉POS是否启用
        string jalvinoPayFlag = string.Empty;
        Dictionary<string, Keys> readBTNCut = new Dictionary<string, Keys>();//键盘切换定义
        private OrderRet _orderRet = new OrderRet();

        private string isClose = string.Empty;//优惠券是否允许存零
        private string money = string.Empty;//可抵现金额
        public Result resultRet = new Result();
        List<PaySubInfoList> _fPaySubInfoList = new List<PaySubInfoList>();

        /// <summary>
        /// 初始化类
        /// </summary>
        /// <param name="model"></param>
        public PayForm(Model.Order model)
        {
            _order = model;
            InitializeComponent();
        }

        /// <summary>
        /// 绘制窗口边框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PayForm_Paint(object sender, PaintEventArgs e)
        {
            // Width - 1 and Height - 1 keep the right and bottom edges of the one-pixel border
            // inside the window, because DrawRectangle covers one pixel more than the size it is
            // given.
            e.Graphics.DrawRectangle(Pens.DarkOliveGreen, 0, 0, this.Width - 1, this.Height - 1);
        }
        /// <summary>
        /// 确认支付
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnComfirm_Click(object sender, EventArgs e)
        {
            // A click while the worker is still busy is ignored, so a second click during
            // a running confirmation is not queued.
            if (this.backgroundWorker1.IsBusy)
            {
                return;
            }
            this.backgroundWorker1.RunWorkerAsync();
        }

        /// <summary>
        /// The worker has no work of its own: once it completes (on the window's thread), the
        /// confirmation the button names runs.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            btPay_Click(sender, e);
        }

        loadOrderRetResult cr = new loadOrderRetResult();
        loadOrderRetResult coupon = new loadOrderRetResult();
        /// <summary>
        /// Both payment handlers read
        /// basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos, so that chain must be
        /// filled before either button is used.
        /// </summary>
        loadOrderRetResult basecr = new loadOrderRetResult();

        bool _closeFlag = false; 
       
        private void btnCash_Click(object sender, EventArgs e)
        {
            // Cash payment is refused until isPay is true, and the window stays open.
            if (!isPay)
            {
                MessageBox.Show("请先刷卡或扫码");
                return;
            }

            // The customer number, name and phone shown on the form are copied onto the order so
            // the dialog receives them.
            _order.fCusCode = lbcusNo.Text;
            _order.fCusName = lbCusNa.Text;
            _order.fCusPhone = lbPhone.Text;
            // The remaining amount is passed as the unpaid label's text, not as a number.
            KzPay.OtherPay fm = new KzPay.OtherPay(_order, _fPaySubInfoList, lbUnPay.Text.ToString());
            fm.ShowDialog(this);
            // Only index 1 counts as a completed payment; any other value returns and leaves this
            // window open.
            if (fm.index == 1)
            {
                _ret = fm.Ret;
                // The result carries this form's own sub-payment list, which is the same list that
                // was handed to the dialog.
                _ret.fPaySubInfoList = _fPaySubInfoList;
                // A ticket is printed only when an entry with payType "5" exists and its status is
                // "1". For example, an entry with status "0", or no entry at all, skips printing.
                if (basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "5") != null && basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "5").status == "1")
                {
                    _ret.printer = "1";
                    this.printer();//打印小票
                }
                this.Close();
            }
            else
            {
                return;
            }            
        }

        string[] hh = { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10" };

        List<Model.Pay.GoodsInfo> _vipGoodInfos = new List<Model.Pay.GoodsInfo>();
        /// <summary>
        /// Gates both payment buttons; while false they only show a prompt.
        /// </summary>
        bool isPay = false;
        string mess = "";
        decimal paidMoney = 0;
        decimal disCountMoney = 0;
        decimal unpaidMoney = 0;
        private System.ComponentModel.IContainer components = null;

        private void btnJalvino_Click(object sender, EventArgs e)
        {
            if (!isPay)
            {
                MessageBox.Show("请先刷卡或扫码");
                return;
            }

            _order.fCusCode = lbcusNo.Text;
            _order.fCusName = lbCusNa.Text;
            _order.fCusPhone = lbPhone.Text;
            // Same flow as the cash button, but it opens the scan payment dialog instead.
            KzPay.ScanPay fm = new KzPay.ScanPay(_order, _fPaySubInfoList, lbUnPay.Text.ToString());
            fm.ShowDialog(this);
            if (fm.index == 1)
            {
                _ret = fm.Ret;
                _ret.fPaySubInfoList = _fPaySubInfoList;
                // Same print rule as the cash button: the payType "5" entry must exist and have
                // status "1".
                if (basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "5") != null && basecr.basePlatformResponseData.baseMapResponse.posPayInfoVos.Find(p => p.payType == "5").status == "1")
                {
                    _ret.printer = "1";
                    this.printer();//打印小票
                }
                this.Close();
            }
            else
            {
                return;
            }
        }
    }
}
