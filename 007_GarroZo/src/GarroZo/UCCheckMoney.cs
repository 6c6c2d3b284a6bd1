/*
 * Queries a shop's cash reconciliation for the chosen time range, shows it as text in a scrolling
 * panel, and can print it or save it as an Excel sheet. btnSearch_Click is the only method that
 * fills the shared state: it replaces ret with the service reply, splits the reply's order-type
 * and pay-type lists by fOrderType, and adds up the account-recharge income, expense and points
 * totals while building the on-screen text. btnPrint_Click and ExportExcel read the same fields,
 * so they show the results of the last search. Money values are divided by 100 and shown with two
 * decimals.
 */
using GarroZo.Global;
using GarroZo.Model;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace GarroZo
{
    public partial class UCCheckMoney : UserControl
    {
        /// <summary>
        /// Reply from the last ShopCheckMoney call. Print and export act only when its resultCode
        /// is "200", and btnSearch_Click is the only place that replaces it.
        /// </summary>
        private CYShopCheckMoneyRet ret = new CYShopCheckMoneyRet();

        /// <summary>
        /// One summary per order type, taken with List.Find from orderTypeList by fOrderType: "4"
        /// for goods, "1" for account recharge, "2" for packages and "5" for project settlement.
        /// Find returns null when the reply has no entry of that type, so every reader checks these
        /// for null.
        /// </summary>
        private ShopCashCheckStatisticResultInfo goodsSales = new ShopCashCheckStatisticResultInfo();
        private ShopCashCheckStatisticResultInfo zhangHuSales = new ShopCashCheckStatisticResultInfo();
        private ShopCashCheckStatisticResultInfo taoCanSales = new ShopCashCheckStatisticResultInfo();
        private ShopCashCheckStatisticResultInfo ProjectSales = new ShopCashCheckStatisticResultInfo();
        /// <summary>
        /// Per-payment-method rows for each order type, taken with FindAll from payTypeList.
        /// FindAll returns an empty list rather than null when nothing matches.
        /// </summary>
        private List<ShopCashPayTypeListResultInfo> goodsPayList = new List<ShopCashPayTypeListResultInfo>();
        private List<ShopCashPayTypeListResultInfo> zhangHuPayList = new List<ShopCashPayTypeListResultInfo>();
        private List<ShopCashPayTypeListResultInfo> taoCanPayList = new List<ShopCashPayTypeListResultInfo>();
        private List<ShopCashPayTypeListResultInfo> ProjectPayList = new List<ShopCashPayTypeListResultInfo>();
        /// <summary>
        /// Running money totals kept in the same hundredth units as the reply, divided by 100 only
        /// when shown. In the shown code only the zhangHu pair is added to, during btnSearch_Click.
        /// </summary>
        private long goodsxiaoshou = 0;
        private long goodsZhichu = 0;
        private long zhangHuxiaoshou = 0;
        private long zhangHuZhichu = 0;
        private long taoCanxiaoshou = 0;
        private long taoCanZhichu = 0;
        private long Projectxiaoshou = 0;
        private long ProjectZhichu = 0;

        /// <summary>
        /// Transaction counts beside the totals above. Only the zhangHu pair is summed, and only
        /// from rows whose fPayType is not "3".
        /// </summary>
        private long goodsxiaoshouCount = 0;
        private long goodsZhichuCount = 0;
        private long zhangHuxiaoshouCount = 0;
        private long zhangHuZhichuCount = 0;
        private long taoCanxiaoshouCount = 0;
        private long taoCanZhichuCount = 0;
        private long ProjectxiaoshouCount = 0;
        private long ProjectZhichuCount = 0;
        /// <summary>
        /// Totals for rows whose fPayType is "3". Their fTotalMoney is added unscaled and shown
        /// without the divide by 100, unlike the money totals.
        /// </summary>
        private long goodsxiaoshoujf = 0;
        private long goodsZhichujf = 0;
        private long zhangHuxiaoshoujf = 0;
        private long zhangHuZhichujf = 0;
        private long taoCanxiaoshoujf = 0;
        private long taoCanZhichujf = 0;
        private long Projectxiaoshoujf = 0;
        private long ProjectZhichujf = 0;

        private const int WM_KEYDOWN = 0x100;
        private const int WM_SYSKEYDOWN = 0x104;


        public UCCheckMoney()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds a plain-text slip from ret and the totals left by the last search, then sends it
        /// to one of two print paths. Each row holds a label and a value joined by "|".
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            // The confirmation box offers only an OK button, and the slip is built only when it
            // returns OK.
            if (MessageBox.Show("确认打印", "", MessageBoxButtons.OK) == DialogResult.OK)
            {
                // Nothing is printed until a search has stored a successful reply.
                if (ret.resultCode == "200")
                {
                    string printline = string.Empty;
                    // The "PirnterPaper" setting picks the separator width: "0" gives a 38-dash
                    // line, any other value a 28-dash line. The same key picks the column heading
                    // further down, so both stay matched to one paper width.
                    if (GlobalResource.UserConfig["PirnterPaper"] == "0")
                        printline = "--------------------------------------\n";
                    else
                        printline = "----------------------------\n";
                    StringBuilder printStr = new StringBuilder();
                    printStr.Append("收银对账单\n");
                    
                    printStr.Append(printline);
                    
                    // Shop name and the three times come straight from the reply as strings,
                    // without reformatting.
                    printStr.Append("门店" + "|" + ret.basePlatformResponseData.baseMapResponse.rows.shopName + "\n");
                    printStr.Append("操作时间" + "|" + ret.basePlatformResponseData.baseMapResponse.rows.operTime + "\n");
                    printStr.Append("对账开始时间" + "|" + ret.basePlatformResponseData.baseMapResponse.rows.startTime + "\n");
                    printStr.Append("对账结束时间" + "|" + ret.basePlatformResponseData.baseMapResponse.rows.endTime + "\n");
                    // Each summary line appears only if its order type was present in the reply; a
                    // missing type leaves out the line rather than printing zero.
                    if (goodsSales != null)
                    {
                        // Money arrives in hundredths: an fTotalMoney of 12345 with fTotalCount 3
                        // prints as "123.45(3笔)".
                        printStr.Append("商品销售" + "|" + (Convert.ToDouble(goodsSales.fTotalMoney) / 100).ToString("0.00") + "(" +
                            goodsSales.fTotalCount + "笔)\n");
                    }
                    if (zhangHuSales != null)
                    {
                        printStr.Append("账户充值" + "|" + (Convert.ToDouble(zhangHuSales.fTotalMoney) / 100).ToString("0.00") + "(" +
                            zhangHuSales.fTotalCount + "笔)\n");
                    }
                    if (taoCanSales != null)
                    {
                        printStr.Append("套餐销售" + "|" + (Convert.ToDouble(taoCanSales.fTotalMoney) / 100).ToString("0.00") + "(" +
                            taoCanSales.fTotalCount + "笔)\n");
                    }
                    if (ProjectSales != null)
                    {
                        printStr.Append("项目结算" + "|" + (Convert.ToDouble(ProjectSales.fTotalMoney) / 100).ToString("0.00") + "(" +
                            ProjectSales.fTotalCount + "笔)\n");
                    }
                    
                    printStr.Append(printline);

                    printStr.Append("账户充值\n");

                    
                    // Heading spacing follows the same paper setting as the separator above.
                    if (GlobalResource.UserConfig["PirnterPaper"] == "0")
                    {
                        printStr.Append("支付方式          笔数            金额\n");
                    }
                    else
                    {
                        printStr.Append("支付方式      笔数      金额\n");
                    }
                    if (zhangHuPayList != null)
                    {
                        // Only account-recharge payment rows are listed. fOptType "0" rows are
                        // income and "1" rows are expense; rows with any other fOptType print
                        // nothing.
                        foreach (var p in zhangHuPayList)
                        {
                            if (p.fOptType == "0")
                            {
                                // fPayType "3" rows print fTotalMoney as it stands, while every
                                // other pay type is divided by 100.
                                if (p.fPayType == "3")
                                {
                                    printStr.Append(p.fPayName + "|" + p.fTotalCount + "|" + p.fTotalMoney + "\n");
                                }
                                else
                                {
                                    printStr.Append(p.fPayName + "|" + p.fTotalCount + "|" + (Convert.ToDouble(p.fTotalMoney) / 100).ToString("0.00") + "\n");
                                }
                                
                            }
                            else if (p.fOptType == "1")
                            {
                                // Expense rows get the "(支出)" suffix and a negated amount.
                                if (p.fPayType == "3")
                                {
                                    printStr.Append(p.fPayName + "(支出)" + "|" + p.fTotalCount + "|" + -p.fTotalMoney + "\n");
                                }
                                else
                                {
                                    // The amount is negated before scaling: an fTotalMoney of 5000
                                    // prints as "-50.00".
                                    printStr.Append(p.fPayName + "(支出)" + "|" + p.fTotalCount + "|" + (Convert.ToDouble(-p.fTotalMoney) / 100).ToString("0.00")+ "\n");
                                }
                               
                            }
                        }
                    }
                    // These totals are not computed here; they are whatever btnSearch_Click
                    // summed, so the slip matches the on-screen text of the same search.
                    printStr.Append("收入笔数" + "|" + zhangHuxiaoshouCount + "\n");
                    printStr.Append("收入金额" + "|" + (Convert.ToDouble(zhangHuxiaoshou) / 100).ToString("0.00") + "\n");
                    printStr.Append("收入积分" + "|" + zhangHuxiaoshoujf + "\n");
                    printStr.Append("支出笔数" + "|" + zhangHuZhichuCount + "\n");
                    printStr.Append("支出金额" + "|" + (Convert.ToDouble(zhangHuZhichu) / 100).ToString("0.00") + "\n");
                    printStr.Append("支出积分" + "|" + zhangHuZhichujf + "\n");
                    // The closing total uses the server's recharge summary, not the totals summed
                    // from pay rows, so the two can be compared on the slip.
                    if (zhangHuSales != null)
                    {
                        printStr.Append("合计| " +
                                    zhangHuSales.fTotalCount + "(" +
                                    (Convert.ToDouble(zhangHuSales.fTotalMoney) / 100).ToString("0.00") + ")\n");
                    }

                    printStr.Append(printline);
                    
                    printStr.Append("完");
                    // A "PrinterName" of "Evo" uses the CommonMethod P_ calls; every other value
                    // goes through CurrentPrint with the same text.
                    if (GlobalResource.UserConfig["PrinterName"] == "Evo")
                    {
                        // The four calls run in a fixed order: open, queue the text, print, close.
                        CommonMethod.P_OpenPrint();//开启打印  
                        CommonMethod.P_PrintText(printStr.ToString());//打印内容   
                        CommonMethod.P_BeginPrint();//开始打印  
                        CommonMethod.P_ClosePrint();//关闭打印
                    }
                    else
                    {
                        CommonMethod.CurrentPrint(printStr.ToString());
                    }
                    
                    
                }
            }
        }

        /// <summary>
        /// The button is disabled and the wait cursor shown while Excel works. If ExportExcel
        /// throws, the two restoring lines after it are not reached.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            btnExport.Enabled = false;
            Cursor = Cursors.WaitCursor;
            if (ret.resultCode == "200")
            {
                ExportExcel();
            }
            btnExport.Enabled = true;
            Cursor = Cursors.Default;
        }
        /// <summary>
        /// Runs the reconciliation query, then rebuilds the panel's text and the recharge totals
        /// from the reply. The totals read by print and export are produced here, so they always
        /// match the last successful search.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            string calBStartDate = dtStart.Value.ToString("yyyyMMdd");
            string calBEndDate = dtEnd.Value.ToString("yyyyMMdd");
            // Totals are zeroed first so repeated searches do not add onto the previous result.
            goodsxiaoshou = 0;
            goodsZhichu = 0;
            zhangHuxiaoshou = 0;
            zhangHuZhichu = 0;
            taoCanxiaoshou = 0;
            taoCanZhichu = 0;
            Projectxiaoshou = 0;
            ProjectZhichu = 0;
            goodsxiaoshouCount = 0;
            goodsZhichuCount = 0;
            zhangHuxiaoshouCount = 0;
            zhangHuZhichuCount = 0;
            taoCanxiaoshouCount = 0;
            taoCanZhichuCount = 0;
            ProjectxiaoshouCount = 0;
            ProjectZhichuCount = 0;
            zhangHuxiaoshoujf = 0;
            zhangHuZhichujf = 0;
            // Removes the label from the previous search; each successful search adds a single new
            // label.
            plMain.Controls.Clear();
            GarroZo.Command.Business b = new GarroZo.Command.Business();
            // Both picker values are sent as "yyyyMMdd HH:mm" strings, so the minutes set in the
            // pickers reach the query.
            ret = b.ShopCheckMoney(dtStart.Value.ToString("yyyyMMdd HH:mm"), dtEnd.Value.ToString("yyyyMMdd HH:mm"));
            if (ret.resultCode == "200")
            {
                // Each order type is expected at most once in orderTypeList, since Find keeps only
                // the first match.
                goodsSales = ret.basePlatformResponseData.baseMapResponse.rows.orderTypeList.Find(p => p.fOrderType == "4");
                zhangHuSales = ret.basePlatformResponseData.baseMapResponse.rows.orderTypeList.Find(p => p.fOrderType == "1");
                taoCanSales = ret.basePlatformResponseData.baseMapResponse.rows.orderTypeList.Find(p => p.fOrderType == "2");
                ProjectSales = ret.basePlatformResponseData.baseMapResponse.rows.orderTypeList.Find(p => p.fOrderType == "5");
                goodsPayList = ret.basePlatformResponseData.baseMapResponse.rows.payTypeList.FindAll(p => p.fOrderType == "4");
                zhangHuPayList = ret.basePlatformResponseData.baseMapResponse.rows.payTypeList.FindAll(p => p.fOrderType == "1");
                taoCanPayList = ret.basePlatformResponseData.baseMapResponse.rows.payTypeList.FindAll(p => p.fOrderType == "2");
                ProjectPayList = ret.basePlatformResponseData.baseMapResponse.rows.payTypeList.FindAll(p => p.fOrderType == "5");
                // The whole report is one auto-sized label inside the auto-scrolling panel, so a
                // long report scrolls. Its click handler returns focus to the panel.
                System.Windows.Forms.Label lb1 = new System.Windows.Forms.Label();
                lb1.Font = new System.Drawing.Font("宋体", 10f);
                lb1.Location = new System.Drawing.Point(49, 40);
                lb1.AutoSize = true;
                lb1.Click += lb1_Click;
                // Each block ends with two Environment.NewLine pairs, which spaces out the lines
                // in the label.
                StringBuilder printStr = new StringBuilder();
                printStr.Append("收银对账单");
                printStr.Append(Environment.NewLine + Environment.NewLine);
                printStr.Append("-------------------------------------------------------------");
                printStr.Append(Environment.NewLine + Environment.NewLine);
                printStr.Append("门店：" + ret.basePlatformResponseData.baseMapResponse.rows.shopName);
                printStr.Append(Environment.NewLine + Environment.NewLine);
                printStr.Append(Environment.NewLine + Environment.NewLine);
                printStr.Append("操作时间：" + ret.basePlatformResponseData.baseMapResponse.rows.operTime);
                printStr.Append(Environment.NewLine + Environment.NewLine);
                printStr.Append("对账开始时间：" + ret.basePlatformResponseData.baseMapResponse.rows.startTime);
                printStr.Append(Environment.NewLine + Environment.NewLine);
                printStr.Append("对账结束时间：" + ret.basePlatformResponseData.baseMapResponse.rows.endTime);
                printStr.Append(Environment.NewLine + Environment.NewLine);
                if (goodsSales != null)
                {
                    printStr.Append("商品销售：" + (Convert.ToDouble(goodsSales.fTotalMoney) / 100).ToString("0.00") + "(" + goodsSales.fTotalCount + "笔)");
                    printStr.Append(Environment.NewLine + Environment.NewLine);
                }
                if (zhangHuSales != null)
                {
                    printStr.Append("账户充值：" + (Convert.ToDouble(zhangHuSales.fTotalMoney) / 100).ToString("0.00") + "(" + zhangHuSales.fTotalCount + "笔)");
                    printStr.Append(Environment.NewLine + Environment.NewLine);
                }
                if (taoCanSales != null)
                {
                    printStr.Append("套餐销售：" + (Convert.ToDouble(taoCanSales.fTotalMoney) / 100).ToString("0.00") + "(" + taoCanSales.fTotalCount + "笔)");
                    printStr.Append(Environment.NewLine + Environment.NewLine);
                }
                if (ProjectSales != null)
                {
                    printStr.Append("项目结算：" + (Convert.ToDouble(ProjectSales.fTotalMoney) / 100).ToString("0.00") + "(" + ProjectSales.fTotalCount + "笔)");
                    printStr.Append(Environment.NewLine + Environment.NewLine);
                }
                printStr.Append("-------------------------------------------------------------");
                printStr.Append(Environment.NewLine + Environment.NewLine);

                printStr.Append("【账户充值】");
                printStr.Append(Environment.NewLine + Environment.NewLine);

                // Column heading spacing is fixed text; the rows below line up with it only
                // through the padding widths passed to GetSpace.
                printStr.Append("支付方式            笔数       金额     ");
                printStr.Append(Environment.NewLine + Environment.NewLine);
                if (zhangHuPayList != null)
                {
                    foreach (var p in zhangHuPayList)
                    {
                        // Same income and expense split as the printed slip, but here each branch
                        // also adds into the totals.
                        if (p.fOptType == "0")
                        {
                            if (p.fPayType == "3")
                            {
                                // CommonMethod.GetSpace receives the text just written and a
                                // column width (20 for the name, 11 for the count) and returns the
                                // padding placed after it.
                                printStr.Append(p.fPayName + CommonMethod.GetSpace(p.fPayName, 20) + p.fTotalCount +
                                    CommonMethod.GetSpace(p.fTotalCount.ToString(), 11) +
                                    p.fTotalMoney);
                                // fPayType "3" income goes only into the points total; it adds to
                                // neither the money total nor the income count.
                                zhangHuxiaoshoujf += p.fTotalMoney;
                            }
                            else
                            {
                                printStr.Append(p.fPayName + CommonMethod.GetSpace(p.fPayName, 20) + p.fTotalCount +
                                    CommonMethod.GetSpace(p.fTotalCount.ToString(), 11) +
                                    (Convert.ToDouble(p.fTotalMoney) / 100).ToString("0.00"));
                                // Values are summed unscaled: rows of 10000 and 2550 give
                                // zhangHuxiaoshou 12550, shown later as "125.50".
                                zhangHuxiaoshou += p.fTotalMoney;
                                zhangHuxiaoshouCount += p.fTotalCount;
                            }
                            
                        }
                        else if (p.fOptType == "1")
                        {
                            if (p.fPayType == "3")
                            {
                                // The expense name already carries the "(支出)" suffix, and the
                                // suffixed text is measured against a width of 16 instead of 20.
                                printStr.Append(p.fPayName + "(支出)" + CommonMethod.GetSpace(p.fPayName + "(支出)", 16) + p.fTotalCount +
                                    CommonMethod.GetSpace(p.fTotalCount.ToString(), 11) +
                                    (-p.fTotalMoney));
                                zhangHuZhichujf += p.fTotalMoney;
                            }
                            else
                            {
                                printStr.Append(p.fPayName + "(支出)" + CommonMethod.GetSpace(p.fPayName + "(支出)", 16) + p.fTotalCount +
                                    CommonMethod.GetSpace(p.fTotalCount.ToString(), 11) +
                                    (Convert.ToDouble(-p.fTotalMoney) / 100).ToString("0.00"));
                                // The expense total adds the positive fTotalMoney; only the
                                // displayed row is negated, so "支出金额" shows a positive figure.
                                zhangHuZhichu += p.fTotalMoney;
                                zhangHuZhichuCount += p.fTotalCount;
                            }
                                
                        }
                        printStr.Append(Environment.NewLine + Environment.NewLine);
                    }
                }
                // Each summary line pairs two totals, padding the first to width 20 so the second
                // starts in a second column.
                printStr.Append("收入笔数：" + zhangHuxiaoshouCount + CommonMethod.GetSpace("收入笔数：" + zhangHuxiaoshouCount, 20) + "收入金额：" + (Convert.ToDouble(zhangHuxiaoshou) / 100).ToString("0.00"));
                printStr.Append(Environment.NewLine + Environment.NewLine);
                printStr.Append("支出笔数：" + zhangHuZhichuCount + CommonMethod.GetSpace("支出笔数：" + zhangHuZhichuCount, 20) + "支出金额：" + (Convert.ToDouble(zhangHuZhichu) / 100).ToString("0.00"));
                printStr.Append(Environment.NewLine + Environment.NewLine);
                printStr.Append("收入积分：" + zhangHuxiaoshoujf + CommonMethod.GetSpace("收入积分：" + zhangHuxiaoshoujf, 20) + "支出积分：" + zhangHuZhichujf);
                printStr.Append(Environment.NewLine + Environment.NewLine);
                if (zhangHuSales != null)
                {
                    // This line ends with "\n" and then two Environment.NewLine pairs, so it is
                    // followed by more blank space than the other lines.
                    printStr.Append("合计| " +
                                    zhangHuSales.fTotalCount + "  " +
                                    (Convert.ToDouble(zhangHuSales.fTotalMoney) / 100).ToString("0.00") + "\n");
                    printStr.Append(Environment.NewLine + Environment.NewLine);
                }
                printStr.Append("-------------------------------------------------------------");
                printStr.Append(Environment.NewLine + Environment.NewLine);
                printStr.Append("完");
                // The label gets its text only after the whole report has been built.
                lb1.Text = printStr.ToString();
                this.plMain.Controls.Add(lb1);
            }
            else
                MessageBox.Show(ret.resultMsg);
            // Runs on success and failure alike, leaving focus on the panel.
            plMain.Select();
        }

        /// <summary>
        /// Writes the recharge part of the last search into a new one-sheet workbook at a path the
        /// user chooses, using the Excel interop objects. Labels go in column 1 and values mostly
        /// in column 2. The pay rows start at row 9, and the total rows are placed after a position
        /// computed from the pay list's length.
        /// </summary>
        private void ExportExcel()
        {
            string path = "";
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.DefaultExt = "xlsx";
            dlg.Filter = "Excel 文件|*.xlsx";
            dlg.FileName = "门店收银对账";
            // The dialog result is not read. Cancelling leaves FileName at its default "门店收银对账",
            // which is not a full path, so the check below returns before Excel is started.
            dlg.ShowDialog();
            path = dlg.FileName;
            // Any path that is not rooted ends the export before Excel is started.
            if (!System.IO.Path.IsPathRooted(path)) return;
            // Excel is started only after a path is chosen, and Quit at the end closes it again.
            Microsoft.Office.Interop.Excel.Application xlApp = new Microsoft.Office.Interop.Excel.Application();
            object missing = Missing.Value;
            // The message says Excel could not be created and may not be installed.
            if (xlApp == null)
            {
                MessageBox.Show("无法创建Excel对象，可能您的机子未安装Excel");
                return;
            }
            Workbooks workbooks = xlApp.Workbooks;
            // xlWBATWorksheet creates a workbook with a single worksheet, which index 1 then
            // selects.
            Workbook workbook = workbooks.Add(XlWBATemplate.xlWBATWorksheet);
            Worksheet worksheet = (Worksheet)workbook.Worksheets[1];
            int count = 0;
            // Rows 1 to 5 hold the title, shop and the three times; row 6 the recharge summary;
            // rows 7 and 8 the section title and column headings.
            worksheet.Cells[1, 1] = "收银对账单";

            worksheet.Cells[2, 1] = "门店";
            worksheet.Cells[2, 2] = ret.basePlatformResponseData.baseMapResponse.rows.shopName;
            // A range from a cell to the same cell is one cell, so this only left-aligns the value
            // just written. The same pattern follows every value cell below.
            worksheet.Cells.get_Range(
                        worksheet.Cells[2, 2],
                        worksheet.Cells[2, 2]
                        ).HorizontalAlignment = XlHAlign.xlHAlignLeft;

            worksheet.Cells[3, 1] = "操作时间";
            worksheet.Cells[3, 2] = ret.basePlatformResponseData.baseMapResponse.rows.operTime;
            worksheet.Cells.get_Range(
                        worksheet.Cells[3, 2],
                        worksheet.Cells[3, 2]
                        ).HorizontalAlignment = XlHAlign.xlHAlignLeft;

            worksheet.Cells[4, 1] = "对账开始时间";
            worksheet.Cells[4, 2] = ret.basePlatformResponseData.baseMapResponse.rows.startTime;
            worksheet.Cells.get_Range(
                        worksheet.Cells[4, 2],
                        worksheet.Cells[4, 2]
                        ).HorizontalAlignment = XlHAlign.xlHAlignLeft;

            worksheet.Cells[5, 1] = "对账结束时间";
            worksheet.Cells[5, 2] = ret.basePlatformResponseData.baseMapResponse.rows.endTime;
            worksheet.Cells.get_Range(
                        worksheet.Cells[5, 2],
                        worksheet.Cells[5, 2]
                        ).HorizontalAlignment = XlHAlign.xlHAlignLeft;
            // The label is written even when no recharge summary exists; only the value cell is
            // skipped then.
            worksheet.Cells[6, 1] = "账户充值";
            if (zhangHuSales != null)
            {
                worksheet.Cells[6, 2] = (Convert.ToDouble(zhangHuSales.fTotalMoney) / 100).ToString("0.00") + "(" + zhangHuSales.fTotalCount + "笔)";
                worksheet.Cells.get_Range(
                        worksheet.Cells[6, 2],
                        worksheet.Cells[6, 2]
                        ).HorizontalAlignment = XlHAlign.xlHAlignLeft;
            }

            worksheet.Cells[7, 1] = "账户充值";
            worksheet.Cells[8, 1] = "支付方式";
            worksheet.Cells[8, 2] = "笔数";
            worksheet.Cells[8, 3] = "金额(元)";
            // Set here and read only after the loop, where 6 and the row count are added to it.
            count = 9;
            // Row 9 + i follows the list index, so a row whose fOptType is neither "0" nor "1"
            // leaves its row empty instead of moving later rows up.
            for (int i = 0; i < zhangHuPayList.Count; i++)
            {
                if (zhangHuPayList[i].fOptType == "0")
                {
                    // Points rows (fPayType "3") keep the raw number, written as a number into the
                    // cell.
                    if (zhangHuPayList[i].fPayType == "3")
                    {
                        worksheet.Cells[9 + i, 1] = zhangHuPayList[i].fPayName;
                        worksheet.Cells.get_Range(
                        worksheet.Cells[9 + i, 1],
                        worksheet.Cells[9 + i, 1]
                        ).HorizontalAlignment = XlHAlign.xlHAlignLeft;
                        worksheet.Cells[9 + i, 2] = zhangHuPayList[i].fTotalCount;
                        worksheet.Cells.get_Range(
                        worksheet.Cells[9 + i, 2],
                        worksheet.Cells[9 + i, 2]
                        ).HorizontalAlignment = XlHAlign.xlHAlignLeft;
                        worksheet.Cells[9 + i, 3] = zhangHuPayList[i].fTotalMoney;
                        worksheet.Cells.get_Range(
                        worksheet.Cells[9 + i, 3],
                        worksheet.Cells[9 + i, 3]
                        ).HorizontalAlignment = XlHAlign.xlHAlignLeft;
                    }
                    else
                    {
                        worksheet.Cells[9 + i, 1] = zhangHuPayList[i].fPayName;
                        worksheet.Cells.get_Range(
                        worksheet.Cells[9 + i, 1],
                        worksheet.Cells[9 + i, 1]
                        ).HorizontalAlignment = XlHAlign.xlHAlignLeft;
                        worksheet.Cells[9 + i, 2] = zhangHuPayList[i].fTotalCount;
                        worksheet.Cells.get_Range(
                        worksheet.Cells[9 + i, 2],
                        worksheet.Cells[9 + i, 2]
                        ).HorizontalAlignment = XlHAlign.xlHAlignLeft;

                        // Money is written as a formatted string such as "123.45", not as a
                        // number.
                        worksheet.Cells[9 + i, 3] = (Convert.ToDouble(
                            zhangHuPayList[i].fTotalMoney) / 100).ToString("0.00");
                        worksheet.Cells.get_Range(
                        worksheet.Cells[9 + i, 3],
                        worksheet.Cells[9 + i, 3]
                        ).HorizontalAlignment = XlHAlign.xlHAlignLeft;
                    }
                }
                else if (zhangHuPayList[i].fOptType == "1")
                {
                    if (zhangHuPayList[i].fPayType == "3")
                    {
                        worksheet.Cells[9 + i, 1] = zhangHuPayList[i].fPayName + "(支出)";
                        worksheet.Cells.get_Range(
                        worksheet.Cells[9 + i, 1],
                        worksheet.Cells[9 + i, 1]
                        ).HorizontalAlignment = XlHAlign.xlHAlignLeft;
                        worksheet.Cells[9 + i, 2] = zhangHuPayList[i].fTotalCount;
                        worksheet.Cells.get_Range(
                        worksheet.Cells[9 + i, 2],
                        worksheet.Cells[9 + i, 2]
                        ).HorizontalAlignment = XlHAlign.xlHAlignLeft;
                        // Negated points are written as a number.
                        worksheet.Cells[9 + i, 3] = -zhangHuPayList[i].fTotalMoney;
                        worksheet.Cells.get_Range(
                        worksheet.Cells[9 + i, 3],
                        worksheet.Cells[9 + i, 3]
                        ).HorizontalAlignment = XlHAlign.xlHAlignLeft;
                    }
                    else
                    {
                        worksheet.Cells[9 + i, 1] = zhangHuPayList[i].fPayName + "(支出)";
                        worksheet.Cells.get_Range(
                        worksheet.Cells[9 + i, 1],
                        worksheet.Cells[9 + i, 1]
                        ).HorizontalAlignment = XlHAlign.xlHAlignLeft;
                        worksheet.Cells[9 + i, 2] = zhangHuPayList[i].fTotalCount;
                        worksheet.Cells.get_Range(
                        worksheet.Cells[9 + i, 2],
                        worksheet.Cells[9 + i, 2]
                        ).HorizontalAlignment = XlHAlign.xlHAlignLeft;
                        // Subtracting from 0 gives the same result as negating: 5000 becomes
                        // "-50.00".
                        worksheet.Cells[9 + i, 3] = (
                            0 - Convert.ToDouble(zhangHuPayList[i].fTotalMoney) / 100).ToString("0.00");
                        worksheet.Cells.get_Range(
                        worksheet.Cells[9 + i, 3],
                        worksheet.Cells[9 + i, 3]
                        ).HorizontalAlignment = XlHAlign.xlHAlignLeft;
                    }
                }
            }
            // For 3 pay rows, count becomes 9 + 6 + 3 = 18: the pay rows fill 9 to 11, rows 12 to
            // 18 stay empty, and the total goes in row 19.
            count = count + 6 + zhangHuPayList.Count;
            if (zhangHuSales != null)
            {
                worksheet.Cells[count + 1, 1] = "合计" + zhangHuSales.fTotalCount + "(" +
                    (Convert.ToDouble(zhangHuSales.fTotalMoney) / 100).ToString("0.00") + ")";
            }
            else
            {
                // Without a recharge summary the total row shows zero count and zero money.
                worksheet.Cells[count + 1, 1] = "合计:0(0)";
            }
            // The next two rows lay out six columns as label and value pairs: count, money and
            // points, for income and then expense, using the totals from the last search.
            worksheet.Cells[count + 2, 1] = "收入笔数";
            worksheet.Cells[count + 2, 2] = zhangHuxiaoshouCount;
            worksheet.Cells.get_Range(
                        worksheet.Cells[count + 2, 2],
                        worksheet.Cells[count + 2, 2]
                        ).HorizontalAlignment = XlHAlign.xlHAlignLeft;
            worksheet.Cells[count + 2, 3] = "收入金额";
            worksheet.Cells[count + 2, 4] = (Convert.ToDouble(zhangHuxiaoshou) / 100).ToString("0.00");
            worksheet.Cells.get_Range(
                        worksheet.Cells[count + 2, 4],
                        worksheet.Cells[count + 2, 4]
                        ).HorizontalAlignment = XlHAlign.xlHAlignLeft;
            worksheet.Cells[count + 2, 5] = "收入积分";
            worksheet.Cells[count + 2, 6] = zhangHuxiaoshoujf;
            worksheet.Cells.get_Range(
                        worksheet.Cells[count + 2, 6],
                        worksheet.Cells[count + 2, 6]
                        ).HorizontalAlignment = XlHAlign.xlHAlignLeft;

            worksheet.Cells[count + 3, 1] = "支出笔数";
            worksheet.Cells[count + 3, 2] = zhangHuZhichuCount;
            worksheet.Cells.get_Range(
                        worksheet.Cells[count + 3, 2],
                        worksheet.Cells[count + 3, 2]
                        ).HorizontalAlignment = XlHAlign.xlHAlignLeft;
            worksheet.Cells[count + 3, 3] = "支出金额";
            worksheet.Cells[count + 3, 4] = (Convert.ToDouble(zhangHuZhichu) / 100).ToString("0.00");
            worksheet.Cells.get_Range(
                        worksheet.Cells[count + 3, 4],
                        worksheet.Cells[count + 3, 4]
                        ).HorizontalAlignment = XlHAlign.xlHAlignLeft;
            worksheet.Cells[count + 3, 5] = "支出积分";
            worksheet.Cells[count + 3, 6] = zhangHuZhichujf;
            worksheet.Cells.get_Range(
                        worksheet.Cells[count + 3, 6],
                        worksheet.Cells[count + 3, 6]
                        ).HorizontalAlignment = XlHAlign.xlHAlignLeft;

            worksheet.Cells[count + 4, 1] = "现金";
            // Cash comes from the reply's totalCashMoney, scaled by 100 like the other money
            // fields, and appears only in the export.
            worksheet.Cells[count + 4, 2] = (Convert.ToDouble(ret.basePlatformResponseData.baseMapResponse.rows.totalCashMoney) / 100).ToString("0.00");
            worksheet.Cells.get_Range(
                        worksheet.Cells[count + 4, 2],
                        worksheet.Cells[count + 4, 2]
                        ).HorizontalAlignment = XlHAlign.xlHAlignLeft;
            worksheet.Cells[count + 5, 1] = "完";
            // Passing Missing.Value for the optional SaveAs arguments lets Excel use its defaults,
            // with the chosen path as the file name.
            worksheet.SaveAs(path, missing, missing, missing, missing, missing, missing, missing, missing, Missing.Value);
            workbook.Close(missing, missing, missing);
            // The workbook is closed before Quit so Excel can shut down after the save.
            xlApp.Quit();

        }

        /// <summary>
        /// Sets the start of the range to midnight today; the end picker keeps the value it already
        /// holds.
        /// </summary>
        private void UCCheckMoney_Load(object sender, EventArgs e)
        {
            // DateTime.Today has no time part, so the start shows as 00:00 in the "yyyy-MM-dd
            // HH:mm" format.
            dtStart.Value = DateTime.Today;
            plMain.Focus();
        }

        /// <summary>
        /// Clicking the panel gives it focus, which lets it scroll.
        /// </summary>
        private void plMain_Click(object sender, EventArgs e)
        {
            plMain.Focus();
        }

        /// <summary>
        /// The report label sits on top of the panel, so its click is routed back to focus the
        /// panel as well.
        /// </summary>
        private void lb1_Click(object sender, EventArgs e)
        {
            plMain.Focus();
        }
    }
}
