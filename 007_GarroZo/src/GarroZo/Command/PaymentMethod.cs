/*
 * Exposes a payment, membership, coupon, reverse-checkout and table-QR-printing front end through
 * a COM-visible class whose methods mostly load configuration first, log their input as JSON, and
 * then either show a modal form or call Business, logging the result as well. Typed overloads work
 * on model objects and return model results. The overloads with an out string parameter build a
 * model from plain strings, call the typed overload or form, and flatten the result into a string
 * delimited by '|' or '\'. Payment has a required call order: CreatePaymentMethod creates the
 * shared order, AddOrder fills it, and StartPay(out string) shows the pay form for it. Several
 * methods also write the shop code into the static GlobalResource.fEvmetorShopCode before any form
 * opens.
 */
using System;
using System.Linq;
using GarroZo.Model;
using GarroZo.Global;
using GarroZo.Log;
using GarroZo.MelnoRo;
using System.Runtime.InteropServices;
using Newtonsoft.Json;

namespace GarroZo.Command
{
    /// <summary>
    /// ClassInterfaceType.None means COM generates no class interface, so COM clients reach these
    /// methods only through IPaymentMethod.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class PaymentMethod : IPaymentMethod
    {
        /// <summary>
        /// Holds the order shared between CreatePaymentMethod, AddOrder and StartPay(out string).
        /// It stays null until CreatePaymentMethod runs, so AddOrder and StartPay(out string) need
        /// that call first or they throw a NullReferenceException when they touch its fields.
        /// </summary>
        private Order model = null;

        /// <summary>
        /// 设置操作员及门店信息并打开主窗体
        /// </summary>
        /// <param name="fOperName">操作员名称</param>
        /// <param name="fOperCode">操作员ID</param>
        /// <param name="shopUniqueId">门店唯一标识</param>
        /// <param name="fOptFlag1"></param>
        /// <param name="fOptFlag2"></param>
        public void ChangeConfig(string fOperName,string fOperCode,string shopUniqueId,string fOptFlag1,string fOptFlag2)
        {
            // Every call re-runs InitConfig.Init before the operator fields are set and the main
            // form opens.
            GarroZo.Init.InitConfig init = new Init.InitConfig();
            init.Init();
            LogHelper loghelp = new LogHelper();

           
            // These static fields are written before MainForm is built, so the form and anything
            // it calls can read the operator and shop from GlobalResource.
            GlobalResource.OperId = fOperCode;
            GlobalResource.OperName = fOperName;
            GlobalResource.fEvmetorShopCode = shopUniqueId;
            loghelp.WriteInfoFile("string fOperName, string fOperCode, string shopUniqueId, string fOptFlag1, string fOptFlag2" + fOperName + fOperCode + shopUniqueId+fOptFlag1+fOptFlag2);
            // The form gets an empty ShopUserLoginRetInfo, and ShowDialog blocks until the user
            // closes it.
            MainForm mainForm = new MainForm(new ShopUserLoginRetInfo());
            mainForm.ShowDialog();
        }

        /// <summary>
        /// 门店收银对账
        /// </summary>
        /// <param name="shopUniqueId"></param>
        /// <param name="fOptFlag"></param>
        public void ShopCheckMoney(string shopUniqueId,string fOptFlag)
        {
            GarroZo.Init.InitConfig init = new Init.InitConfig();
            init.Init();
            LogHelper loghelp = new LogHelper();
            loghelp.WriteInfoFile("--------------------------------------ShopCheckMoney门店收银对账string shopUniqueId, string fOptFlag" + shopUniqueId + "-" + fOptFlag + "-----------------------------------------");
            // This serializes the instance field, which holds whatever CreatePaymentMethod and
            // AddOrder last left there, or null if they were never called; it is logged but not
            // passed on.
            string param = JsonConvert.SerializeObject(model);
            loghelp.WriteInfoFile("PosPayLogin入参" + param);
            // Only shopUniqueId reaches the reconciliation form, and the method returns nothing
            // once the modal dialog closes.
            CheckMoney checkMoneyForm = new CheckMoney(shopUniqueId);
            checkMoneyForm.ShowDialog();
        }
        #region
        /// <summary>
        /// 初始化配置，设置当前打印机
        /// </summary>
        /// <param name="printName"></param>
        /// <param name="fOptFlag"></param>
        public void initKZConfig(string printName,string fOptFlag)
        {
            GarroZo.Init.InitConfig init = new Init.InitConfig();
            init.Init();
            LogHelper loghelp = new LogHelper();
            // Below, a null or empty printName leaves the stored User/PrinterName setting as it
            // was; print later compares a PrinterName entry in GlobalResource.UserConfig with
            // "Evo".
            loghelp.WriteInfoFile("--------------------------------------initKZConfig开始-----------------------------------------");

            //当前打印
            if (!string.IsNullOrEmpty(printName))
                CommonMethod.SetConfigElement("User", "PrinterName", printName);
            loghelp.WriteInfoFile("--------------------------------------initKZConfig结束-----------------------------------------");
        }

        /// <summary>
        /// 会员登录
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public GarroZo.Model.PayLoginRet PayLogin(GarroZo.Model.PayLogin model)
        {
            GarroZo.Init.InitConfig init = new Init.InitConfig();
            init.Init();
            LogHelper loghelp = new LogHelper();
            loghelp.WriteInfoFile("--------------------------------------PayLogin云享支付会员登录-----------------------------------------");
            string param = JsonConvert.SerializeObject(model);
            loghelp.WriteInfoFile("PosPayLogin入参" + param);
            // The login happens inside a modal form, and its LoginRet property is read only after
            // ShowDialog returns.
            PayLoginForm payLogin = new PayLoginForm(model);
            payLogin.ShowDialog();
            string res = JsonConvert.SerializeObject(payLogin.LoginRet);
            loghelp.WriteInfoFile("PosPayLogin出参" + res);
            return payLogin.LoginRet;
        }
        /// <summary>
        /// 根据会员手机号获取会员信息
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public GarroZo.Model.PayLoginRet GetMemberInfo(GarroZo.Model.PayLogin model)
        {
            GarroZo.Init.InitConfig init = new Init.InitConfig();
            init.Init();
            LogHelper loghelp = new LogHelper();
            loghelp.WriteInfoFile("--------------------------------------GetMemberInfo获取会员信息-----------------------------------------");
            string param = JsonConvert.SerializeObject(model);
            loghelp.WriteInfoFile("获取会员信息入参phoneNum"+model.memberId + param);
            // A null or empty memberId returns at once with result code "1" and never reaches
            // Business.
            if (string.IsNullOrEmpty(model.memberId))
            {
                PayLoginRet payLoginRet = new PayLoginRet();
                // The chained assignment writes the same code into the outer resultCode and into
                // basePlatformResponseData.resultCode, so callers reading either level see "1".
                payLoginRet.resultCode = payLoginRet.basePlatformResponseData.resultCode = "1";
                payLoginRet.resultMsg = payLoginRet.basePlatformResponseData.resultMsg = "号码不能为空";
                return payLoginRet;
            }
            // The member lookup goes through Business.PayLogin with memberId filled in and shows
            // no form, unlike PayLogin above, which opens PayLoginForm.
            GarroZo.Command.Business bi = new GarroZo.Command.Business();
            GarroZo.Model.PayLoginRet ret = bi.PayLogin(model);
            string res = JsonConvert.SerializeObject(ret);
            loghelp.WriteInfoFile("获取会员信息出参" + res);
            return ret;
        }

        /// <summary>
        /// 打印桌台号
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public GarroZo.Model.PrintdeskResult PrintDeskNo(GarroZo.Model.PrintdeskSend model)
        {
            LogHelper loghelp = new LogHelper();
            loghelp.WriteInfoFile("--------------------------------------打印台号1-----------------------------------------");
            GarroZo.Init.InitConfig init = new Init.InitConfig();
            init.Init();
            loghelp.WriteInfoFile("--------------------------------------桌台号2-----------------------------------------");
            loghelp.WriteInfoFile("--------------------------------------PrintDeskNo打印桌台号-----------------------------------------");
            string param = JsonConvert.SerializeObject(model);
            loghelp.WriteInfoFile("获取桌台号入参cusCode" + model.cusCode + param);
            // A null or empty cusCode returns code "1" before any request or printing.
            if (string.IsNullOrEmpty(model.cusCode))
            {
                PrintdeskResult printdeskResult = new PrintdeskResult();
                printdeskResult.resultCode = "1";
                printdeskResult.resultMsg = "桌台号不能为空";
                return printdeskResult;
            }
            // cusType is forced to "4" whatever the caller sent, including the string overload's
            // cusType argument.
            model.cusType = "4";
            GarroZo.Command.Business bi = new GarroZo.Command.Business();
            GarroZo.Model.PrintdeskResult ret = bi.PrintDeskNo(model);
            string res = JsonConvert.SerializeObject(ret);
            loghelp.WriteInfoFile("获取桌台号出参" + res);
            
            // Printing happens only when the Business result code is exactly "200"; any other code
            // returns the result without printing.
            if (ret.resultCode == "200")
            {
                loghelp.WriteInfoFile("打印开始" + res);
                // Any exception from download, file or printer work is logged and swallowed, so
                // the caller still gets the Business result unchanged.
                try
                {
                    print(ret,model.deskName);
                }
                catch (Exception ex)
                {
                    loghelp.WriteInfoFile(ex.ToString());
                }
                loghelp.WriteInfoFile("打印结束" + res);
            }
            return ret;
        }

        /// <summary>
        /// 打印二维码
        /// </summary>
        /// <param name="loginRet"></param>
        /// <param name="tbName"></param>
        public void print(PrintdeskResult loginRet,string tbName)
        {

            LogHelper loghelp = new LogHelper();
            // erPrinter from the Business result is used as a URL, and its response body is
            // decoded as an image.
            System.Net.HttpWebRequest webRequest1 = (System.Net.HttpWebRequest)System.Net.HttpWebRequest.Create(loginRet.erPrinter);
            System.Net.WebResponse webResponse = webRequest1.GetResponse();
            System.IO.Stream stream1 = webResponse.GetResponseStream();
            System.Drawing.Image img = System.Drawing.Image.FromStream(stream1);

            string desktop = System.Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            // CreateDirectory does nothing if the desktop folder already exists.
            System.IO.Directory.CreateDirectory(desktop);
            string filePath = System.IO.Path.Combine(desktop, "QRCode.bmp");
            // An older QRCode.bmp is deleted first so the save below writes a new file at the
            // fixed path.
            if (System.IO.File.Exists(filePath))
                System.IO.File.Delete(filePath);
            img.Save(filePath, System.Drawing.Imaging.ImageFormat.Bmp);
            // For the "Evo" printer setting, the saved bitmap file is printed through the P_
            // sequence: open, queue the image, queue the table name with a newline, print, close.
            // Any other setting prints the in-memory image instead.
            if (GlobalResource.UserConfig["PrinterName"] == "Evo")
            {
                CommonMethod.P_OpenPrint();
                CommonMethod.P_PrintImage(filePath);
                CommonMethod.P_PrintText(tbName + "\n");
                CommonMethod.P_BeginPrint();
                CommonMethod.P_ClosePrint();
            }
            else
            {
                loghelp.WriteInfoFile("打印开始111");
                // Spaces and a newline are appended after the table name before it goes to
                // CurrentPrint.
                CommonMethod.CurrentPrint(img, tbName+"                 \n");
            }
            // The image's connection is given back, or later requests to the same host wait for one.
            webResponse.Close();
        }
        /// <summary>
        /// 关单用反结账
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public GarroZo.Model.PayResultInfo CancelKZPay(GarroZo.Model.GoodsReturnRet model)
        {
            GarroZo.Init.InitConfig init = new Init.InitConfig();
            init.Init();
            LogHelper loghelp = new LogHelper();
            loghelp.WriteInfoFile("--------------------------------------CancelKZPay开始反结账-----------------------------------------");
            string param = JsonConvert.SerializeObject(model);
            loghelp.WriteInfoFile("CancelKZPay入参" + param);
            // Pass-through to Business.cancelKZPay; the only added work is config loading and JSON
            // logging of input and output.
            GarroZo.Command.Business bi = new GarroZo.Command.Business();
            GarroZo.Model.PayResultInfo ret = bi.cancelKZPay(model);
            string res = JsonConvert.SerializeObject(ret);
            loghelp.WriteInfoFile("CancelKZPay出参" + res);
            return ret;
        }

        /// <summary>
        /// 支付接口
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public GarroZo.Model.PayResultInfo StartPay(GarroZo.Model.Order model)
        {
            GarroZo.Init.InitConfig init = new Init.InitConfig();
            init.Init();
            LogHelper loghelp = new LogHelper();
            loghelp.WriteInfoFile("--------------------------------------StartPay开始支付-----------------------------------------");
            // fOrderType is overwritten with "4" before logging and before PayForm sees the order.
            model.fOrderType = "4";
            string param = JsonConvert.SerializeObject(model);
            loghelp.WriteInfoFile("StartPay入参" + param);
            // The shop code becomes global before the fee check, so even a rejected call changes
            // GlobalResource.fEvmetorShopCode.
            GlobalResource.fEvmetorShopCode = model.fShopCode;
            // Only negative fees are rejected; a fee of 0 still opens PayForm. For example, fFee
            // -1 returns resultCode "1" on both levels.
            if (model.fFee < 0)
            {
                PayResultInfo payResultInfo = new PayResultInfo();
                payResultInfo.resultCode = payResultInfo.basePlatformResponseData.resultCode = "1";
                payResultInfo.resultMsg = payResultInfo.basePlatformResponseData.resultMsg = "代支付金额不可为负数";
                return payResultInfo;
            }
            // PayForm gets the caller's order object and sets Ret, which is read after the modal
            // dialog closes.
            PayForm payForm = new PayForm(model);
            payForm.ShowDialog();

            GarroZo.Model.PayResultInfo ret1 = payForm.Ret;
            if (ret1.resultCode == "200")
            {
                if (ret1.fPaySubInfoList != null && ret1.fPaySubInfoList.Count > 0)
                {
                    for (int i = 0; i < ret1.fPaySubInfoList.Count; i++)
                    {
                        // Only sub-payments of type "5" are relabelled, and only when resultCode
                        // is "200". A name exactly equal to "微信" stays "5", and any other name
                        // becomes "12", so "微信支付" becomes "12" here. The string StartPay does a
                        // contains-check instead.
                        if (ret1.fPaySubInfoList[i].fPayType == "5")
                        {
                            if (ret1.fPaySubInfoList[i].fPayName == "微信")
                            {
                                ret1.fPaySubInfoList[i].fPayType = "5";//微信
                            }
                            else
                            {
                                ret1.fPaySubInfoList[i].fPayType = "12"; //支付宝
                            }
                        }
                    }
                }
            }

            // ret1 is the same object as payForm.Ret, so both logged strings show the relabelled
            // types.
            string param1 = JsonConvert.SerializeObject(payForm.Ret);
            string param11 = JsonConvert.SerializeObject(ret1);
            loghelp.WriteInfoFile("StartPay出参" + param1);
            loghelp.WriteInfoFile("StartPay出参12232" + param11);
            return ret1;
        }

        /// <summary>
        /// 取消优惠劵 
        /// </summary>
        /// <param name="model"></param>
        public GarroZo.Model.PayResultInfo CancelCuopon(GarroZo.Model.Order model)
        {
            GarroZo.Init.InitConfig init = new Init.InitConfig();
            init.Init();
            // As in StartPay, the shop code from the order is made global before the coupon form
            // opens.
            GlobalResource.fEvmetorShopCode = model.fShopCode;
            LogHelper loghelp = new LogHelper();
            loghelp.WriteInfoFile("--------------------------------------CancelCuopon开始支付-----------------------------------------");
            string param = JsonConvert.SerializeObject(model);
            loghelp.WriteInfoFile("CancelCuopon入参" + param);
            // The caller's order goes straight to CouponPay, and the form's Ret is returned as it
            // is after the dialog closes.
            CouponPay cp = new CouponPay(model);
            cp.ShowDialog();
            string param1 = JsonConvert.SerializeObject(cp.Ret);
            loghelp.WriteInfoFile("CancelCuopon出参" + param1);
            return cp.Ret;
        }
        #endregion
        #region
        /// <summary>
        /// 取消优惠劵
        /// string fOperName：操作员名称
        /// string fOperCode：操作员编码
        /// string fCusCode：会员编码
        /// string fCusName：会员名称
        /// string fCusPhone：会员手机
        /// string fShopCode：门店编码
        /// </summary>
        /// <param name="fOperName"></param>
        /// <param name="fOperCode"></param>
        /// <param name="fCusCode"></param>
        /// <param name="fCusName"></param>
        /// <param name="fCusPhone"></param>
        /// <param name="fShopCode"></param>
        /// <param name="fOptFlag"></param>
        /// <param name="ret"></param>
        public void CancelCuopon(string fOperName, string fOperCode, string fCusCode, string fCusName, string fCusPhone, string fShopCode, string fOptFlag, out string ret)
        {
            GarroZo.Init.InitConfig init = new Init.InitConfig();
            init.Init();
            LogHelper loghelp = new LogHelper();
            loghelp.WriteInfoFile("---------------------CancelCuopon支付登录入参---------------------");
            loghelp.WriteInfoFile("CancelCuoponSend:string fOperName, string fOperCode, string string fCusCode, string fCusName, string fCusPhone,fShopCode, string fOptFlag" + fOperName + "-" + fOperCode + "-" + fCusCode + "-" + fCusName + "-" + fCusPhone + "-" + fShopCode + "-" + fOptFlag);
            // Only shop, operator and customer fields are filled; the other fields of the new
            // Order keep their defaults when CouponPay gets it.
            GarroZo.Model.Order order = new GarroZo.Model.Order();
            order.fShopCode = fShopCode;
            order.fOperCode = fOperCode;
            order.fOperName = fOperName;

            order.fCusCode = fCusCode;
            order.fCusName = fCusName;
            order.fCusPhone = fCusPhone;
            GlobalResource.fEvmetorShopCode = order.fShopCode;
            GarroZo.MelnoRo.CouponPay form = new CouponPay(order);
            form.ShowDialog();
            GarroZo.Model.PayResultInfo ret2 = form.Ret;
            // discountFlags stays empty when there are no sub-payments, so the last field of ret
            // is then empty.
            string discountFlags = string.Empty;
            if (ret2.fPaySubInfoList != null && ret2.fPaySubInfoList.Count > 0)
            {
                for (int i = 0; i < ret2.fPaySubInfoList.Count; i++)
                {
                    // The first entry starts with "?" and later entries start with "\", so all
                    // entries form one flat run of four-field groups with no separator of their
                    // own. Entries (A,5,100,X) and (B,12,50,Y) give "?A\5\100\X\B\12\50\Y".
                    if (i == 0)
                    {
                        discountFlags = discountFlags + "?" + string.Format("{0}\\{1}\\{2}\\{3}", ret2.fPaySubInfoList[i].fCardCode ?? "", ret2.fPaySubInfoList[i].fPayType ?? "", ret2.fPaySubInfoList[i].fFee.ToString() ?? "", ret2.fPaySubInfoList[i].fPayName ?? "");
                        loghelp.WriteInfoFile("discountFlags3:" + discountFlags);
                    }
                    else
                    {
                        discountFlags = discountFlags + string.Format("\\{0}\\{1}\\{2}\\{3}", ret2.fPaySubInfoList[i].fCardCode ?? "", ret2.fPaySubInfoList[i].fPayType ?? "", ret2.fPaySubInfoList[i].fFee.ToString() ?? "", ret2.fPaySubInfoList[i].fPayName ?? "");
                        loghelp.WriteInfoFile("discountFlags4:" + discountFlags);
                    }
                }
            }
            loghelp.WriteInfoFile("---------------------CancelCuopon出参PB---------------------");
            loghelp.WriteInfoFile("Send:" + JsonConvert.SerializeObject(ret2));
            // The reply is backslash-separated: code\msg\logicCode\discountFlags, with null text
            // fields as empty strings. For example, "200\ok\L7\?A\5\100\X".
            ret = string.Format("{0}\\{1}\\{2}\\{3}", ret2.resultCode ?? "", ret2.resultMsg ?? "", ret2.logicCode ?? "", discountFlags);
            loghelp.WriteInfoFile("Send:" + ret);
        }

        /// <summary>
        /// 支付登录
        /// </summary>
        /// <param name="fShopCode"></param>
        /// <param name="fOptFlag"></param>
        /// <param name="ret"></param>
        public void PayLogin(string fShopCode, string fOptFlag, out string ret)
        {
            GarroZo.Init.InitConfig init = new Init.InitConfig();
            init.Init();
            LogHelper loghelp = new LogHelper();
            loghelp.WriteInfoFile("---------------------PayLoginpb支付登录入参---------------------");
            loghelp.WriteInfoFile("PayLoginpbSend:string fShopCode, string fOptFlag" + fShopCode + "-" + fOptFlag);
            // ret must be assigned before the method returns, and it is built up by appending from
            // this empty start.
            ret = string.Empty;

            GarroZo.Model.PayLogin payLogin = new GarroZo.Model.PayLogin();
            payLogin.shopUniqueId = fShopCode;
            // This calls the typed PayLogin, so the login form is shown here; memberId is left
            // unset.
            GarroZo.Model.PayLoginRet ret1 = PayLogin(payLogin);
            // The three header fields each end with "|". Concatenating a null field adds nothing,
            // so a non-"200" reply looks like "1|msg||", ending in a separator.
            ret = ret + ret1.resultCode + "|";
            ret = ret + ret1.resultMsg + "|";
            ret = ret + ret1.logicCode + "|";
            // On "200", fourteen userInfo fields follow, each ending in "|", and then fOrderNumber
            // with no trailing "|", for a total of eighteen fields.
            if (ret1.resultCode == "200")
            {
                ret = ret + ret1.basePlatformResponseData.baseMapResponse.userInfo.fCusCode + "|";
                ret = ret + ret1.basePlatformResponseData.baseMapResponse.userInfo.fCusName + "|";
                ret = ret + ret1.basePlatformResponseData.baseMapResponse.userInfo.fCusIntegral + "|";
                ret = ret + ret1.basePlatformResponseData.baseMapResponse.userInfo.fCusAccountBalance + "|";
                ret = ret + ret1.basePlatformResponseData.baseMapResponse.userInfo.fPhone + "|";
                ret = ret + ret1.basePlatformResponseData.baseMapResponse.userInfo.fRegisterShop + "|";
                ret = ret + ret1.basePlatformResponseData.baseMapResponse.userInfo.fRegisterShopName + "|";
                ret = ret + ret1.basePlatformResponseData.baseMapResponse.userInfo.fUpHp + "|";
                ret = ret + ret1.basePlatformResponseData.baseMapResponse.userInfo.fState + "|";
                ret = ret + ret1.basePlatformResponseData.baseMapResponse.userInfo.fCusGivenAccountBalance + "|";
                ret = ret + ret1.basePlatformResponseData.baseMapResponse.userInfo.fCusGradeRel + "|";
                ret = ret + ret1.basePlatformResponseData.baseMapResponse.userInfo.fGradeCode + "|";
                ret = ret + ret1.basePlatformResponseData.baseMapResponse.userInfo.fGradeName + "|";
                ret = ret + ret1.basePlatformResponseData.baseMapResponse.userInfo.fCreatetime + "|";
                ret = ret + ret1.basePlatformResponseData.baseMapResponse.fOrderNumber;
            }
            loghelp.WriteInfoFile("PayLoginpb出参" + JsonConvert.SerializeObject(ret));
        }

        /// <summary>
        /// 获取会员信息接口
        /// </summary>
        /// <param name="fShopCode"></param>
        /// <param name="fCusPhone"></param>
        /// <param name="fOptFlag"></param>
        /// <param name="ret"></param>
        public void GetMemberInfo(string fShopCode, string fCusPhone, string fOptFlag, out string ret)
        {
            GarroZo.Init.InitConfig init = new Init.InitConfig();
            init.Init();
            LogHelper loghelp = new LogHelper();
            loghelp.WriteInfoFile("---------------------GetMemberInfopb支付登录入参---------------------");
            loghelp.WriteInfoFile("string fShopCode, string fCusPhone," + fShopCode + "-" + fCusPhone);
            // The reply layout is the same as in PayLogin(out string): three '|'-terminated header
            // fields, plus the member fields only on "200".
            ret = string.Empty;
            GarroZo.Model.PayLogin payLogin = new GarroZo.Model.PayLogin();
            payLogin.shopUniqueId = fShopCode;
            payLogin.memberId = fCusPhone;
            // This calls the typed GetMemberInfo, so an empty fCusPhone comes back as code "1"
            // with its message and no form or Business call.
            GarroZo.Model.PayLoginRet ret1 = GetMemberInfo(payLogin);
            ret = ret + ret1.resultCode + "|";
            ret = ret + ret1.resultMsg + "|";
            ret = ret + ret1.logicCode + "|";
            if (ret1.resultCode == "200")
            {
                ret = ret + ret1.basePlatformResponseData.baseMapResponse.userInfo.fCusCode + "|";
                ret = ret + ret1.basePlatformResponseData.baseMapResponse.userInfo.fCusName + "|";
                ret = ret + ret1.basePlatformResponseData.baseMapResponse.userInfo.fCusIntegral + "|";
                ret = ret + ret1.basePlatformResponseData.baseMapResponse.userInfo.fCusAccountBalance + "|";
                ret = ret + ret1.basePlatformResponseData.baseMapResponse.userInfo.fPhone + "|";
                ret = ret + ret1.basePlatformResponseData.baseMapResponse.userInfo.fRegisterShop + "|";
                ret = ret + ret1.basePlatformResponseData.baseMapResponse.userInfo.fRegisterShopName + "|";
                ret = ret + ret1.basePlatformResponseData.baseMapResponse.userInfo.fUpHp + "|";
                ret = ret + ret1.basePlatformResponseData.baseMapResponse.userInfo.fState + "|";
                ret = ret + ret1.basePlatformResponseData.baseMapResponse.userInfo.fCusGivenAccountBalance + "|";
                ret = ret + ret1.basePlatformResponseData.baseMapResponse.userInfo.fCusGradeRel + "|";
                ret = ret + ret1.basePlatformResponseData.baseMapResponse.userInfo.fGradeCode + "|";
                ret = ret + ret1.basePlatformResponseData.baseMapResponse.userInfo.fGradeName + "|";
                ret = ret + ret1.basePlatformResponseData.baseMapResponse.userInfo.fCreatetime + "|";
                ret = ret + ret1.basePlatformResponseData.baseMapResponse.fOrderNumber;
            }
            loghelp.WriteInfoFile("GetMemberInfo出参" + JsonConvert.SerializeObject(ret));
        }

        /// <summary>
        /// 打印桌台码
        /// </summary>
        /// <param name="fShopCode"></param>
        /// <param name="cusCode"></param>
        /// <param name="cusType"></param>
        /// <param name="deskName"></param>
        /// <param name="fOptFlag"></param>
        /// <param name="ret"></param>
        public void PrintDeskNo(string fShopCode, string cusCode, string cusType, string deskName, string fOptFlag, out string ret)
        {
            GarroZo.Init.InitConfig init = new Init.InitConfig();
            init.Init();
            LogHelper loghelp = new LogHelper();
            loghelp.WriteInfoFile("---------------------PrintDeskNo打印桌台码入参---------------------");
            loghelp.WriteInfoFile("string fShopCode, string cusCode, string cusType,string deskName" + fShopCode + "-" + cusCode + "-" + cusType + "-" + deskName);
            // Unlike the '|'-terminated member replies, this layout has no trailing separator:
            // "code|msg|logic", and on "200" "|" plus the QR URL is added.
            ret = string.Empty;
            GarroZo.Model.PrintdeskSend printdeskSend = new GarroZo.Model.PrintdeskSend();
            printdeskSend.shopUniqueId = fShopCode;
            printdeskSend.cusCode = cusCode;
            // The cusType argument is not used; "4" is set here, and the typed PrintDeskNo sets it
            // again.
            printdeskSend.cusType = "4";
            printdeskSend.deskName = deskName;
            // The typed PrintDeskNo also prints the QR code on "200" and swallows print errors, so
            // ret can report "200" even if nothing was printed.
            GarroZo.Model.PrintdeskResult ret1 = PrintDeskNo(printdeskSend);
            ret = ret + ret1.resultCode + "|";
            ret = ret + ret1.resultMsg + "|";
            ret = ret + ret1.logicCode;
            if (ret1.resultCode == "200")
            {
                ret = ret + "|" + ret1.erPrinter;
            }
            loghelp.WriteInfoFile("PrintDeskNopb出参" + ret);
        }

        /// <summary>
        /// 支付初始化对象
        /// </summary>
        public void CreatePaymentMethod()
        {
            // Replaces any previous order, so a new payment always starts from a fresh Order
            // rather than one partly filled by an earlier AddOrder.
            model = new Order();
        }

        /// <summary>
        /// 支付增加订单信息
        /// </summary>
        /// <param name="fOperName"></param>
        /// <param name="fOperCode"></param>
        /// <param name="fCusCode"></param>
        /// <param name="fCusName"></param>
        /// <param name="fCusPhone"></param>
        /// <param name="fFee"></param>
        /// <param name="fFeeAll"></param>
        /// <param name="fOrderNum"></param>
        /// <param name="fThirdOrderNum"></param>
        /// <param name="fShopCode"></param>
        /// <param name="fDeskNo"></param>
        /// <param name="fOptFlag"></param>
        /// <param name="fTaskNum"></param>
        /// <param name="fBusinessModel"></param>
        public void AddOrder(string fOperName,string fOperCode,string fCusCode,string fCusName,string fCusPhone,long fFee,long fFeeAll,string fOrderNum,
            string fThirdOrderNum,string fShopCode,string fDeskNo,string fOptFlag,string fTaskNum,string fBusinessModel)
        {
            GarroZo.Log.LogHelper loghelp = new Log.LogHelper();
            loghelp.WriteInfoFile("---------------------AddOrder支付入参---------------------");
            loghelp.WriteInfoFile("string fOperName, string fOperCode,string fCusCode,string fCusName,string fCusPhone,long fFee,long fFeeAll,string fOptType,string fOrderNum,string fThirdOrderNum,string fShopCode,string fDeskNo,string fOptFlag" + fOperName + "-" + fOperCode + "-" + fCusCode + "-" + fCusName + "-" + fCusPhone + "-" + fFee + "-" + fFeeAll + "-" + fOrderNum + "-" + fThirdOrderNum + "-" + fShopCode + "-" + fDeskNo + "-" + fOptFlag + "-"+fTaskNum+"-"+fBusinessModel);
            // Writes into the shared order created by CreatePaymentMethod. It loads no config and
            // logs only its inputs; StartPay(out string) reads these values later.
            model.fCusCode = fCusCode;
            model.fCusName = fCusName;
            model.fCusPhone = fCusPhone;
            model.fFee = fFee;
            model.fFeeAll = fFeeAll;
            model.fOrderNum = fOrderNum;
            model.fThirdOrderNum = fThirdOrderNum;
            model.fShopCode = fShopCode;
            // The shop code is also made global here, so forms opened afterwards see it even
            // before StartPay runs.
            GlobalResource.fEvmetorShopCode = model.fShopCode;
            model.fDeskNo = fDeskNo;
            model.fOperId = fOperCode;
            model.fOperName = fOperName;
            model.fTaskNum = fTaskNum;
            model.fBusinessModel = fBusinessModel;
            
        }

        /// <summary>
        /// 支付开始
        /// </summary>
        /// <param name="ret"></param>
        public void StartPay(out string ret)
        {
            GarroZo.Init.InitConfig init = new Init.InitConfig();
            init.Init();
            LogHelper loghelp = new LogHelper();
            loghelp.WriteInfoFile("---------------------支付PBStart---------------------");
            
            ret = string.Empty;
            // The same non-negative rule as the typed StartPay, but reported as the backslash
            // string "1\<message>" instead of a result object.
            if (model.fFee < 0)
            {
                ret = "1\\待支付金额不能为负数";
                return;
            }

            // The shared order goes to PayForm as AddOrder left it; fOrderType is not forced here
            // as it is in the typed StartPay.
            PayForm payForm = new PayForm(model);
            payForm.ShowDialog();

            GarroZo.Model.PayResultInfo ret1 = payForm.Ret;
            string discountFlags = string.Empty;
            // Each sub-payment is relabelled first and then appended to discountFlags, so the
            // string carries the new type codes.
            if (ret1.fPaySubInfoList != null && ret1.fPaySubInfoList.Count > 0)
            {
                for(int i=0;i<ret1.fPaySubInfoList.Count;i++)
                {
                    if (ret1.fPaySubInfoList[i].fPayType == "5")
                    {
                        // A contains-check: "微信支付" keeps "5" here, while any type-"5" name without
                        // "微信" becomes "12". A null fPayName on a type-"5" entry would throw here.
                        if (ret1.fPaySubInfoList[i].fPayName.IndexOf("微信") != -1)
                        {
                            ret1.fPaySubInfoList[i].fPayType = "5";//微信
                        }
                        else
                        {
                            ret1.fPaySubInfoList[i].fPayType = "12"; //支付宝
                        }
                    }

                    // The entries follow the same "?"-first, backslash-joined layout as in the
                    // string CancelCuopon.
                    if (i == 0)
                    {
                        discountFlags = discountFlags + "?" + string.Format("{0}\\{1}\\{2}\\{3}", ret1.fPaySubInfoList[i].fCardCode ?? "", ret1.fPaySubInfoList[i].fPayType ?? "", ret1.fPaySubInfoList[i].fFee.ToString() ?? "", ret1.fPaySubInfoList[i].fPayName ?? "");
                        loghelp.WriteInfoFile("discountFlags3:" + discountFlags);
                    }
                    else
                    {
                        discountFlags = discountFlags + string.Format("\\{0}\\{1}\\{2}\\{3}", ret1.fPaySubInfoList[i].fCardCode ?? "", ret1.fPaySubInfoList[i].fPayType ?? "", ret1.fPaySubInfoList[i].fFee.ToString() ?? "", ret1.fPaySubInfoList[i].fPayName ?? "");
                        loghelp.WriteInfoFile("discountFlags4:" + discountFlags);
                    }
                }
            }
            loghelp.WriteInfoFile("---------------------支付出参PB---------------------");
            loghelp.WriteInfoFile("receive:" + JsonConvert.SerializeObject(ret1));
            // Six backslash-separated fields: code, msg, logicCode, zhaoling (or "0" when null),
            // fOrderNumber, then discountFlags. For example, "200\ok\L\0\N1\?C\5\300\微信".
            ret = string.Format("{0}\\{1}\\{2}\\{3}\\{4}\\{5}", ret1.resultCode ?? "", ret1.resultMsg ?? "", ret1.logicCode ?? "", ret1.zhaoling ?? "0", ret1.basePlatformResponseData.baseMapResponse.fOrderNumber ?? "", discountFlags);
            loghelp.WriteInfoFile("receive:" + ret);
        }

        /// <summary>
        /// 反结账处理
        /// </summary>
        /// <param name="shopUniqueId"></param>
        /// <param name="fOrderNum"></param>
        /// <param name="fExtOrderNumber"></param>
        /// <param name="fCusCode"></param>
        /// <param name="fTableCode"></param>
        /// <param name="fOptFlag"></param>
        /// <param name="ret"></param>
        public void CancelKZPay(string shopUniqueId, string fOrderNum, string fExtOrderNumber, string fCusCode, string fTableCode, string fOptFlag, out string ret)
        {
            GarroZo.Init.InitConfig init = new Init.InitConfig();
            init.Init();
            LogHelper loghelp = new LogHelper();
            loghelp.WriteInfoFile("---------------------CancelKZPay入参---------------------");
            loghelp.WriteInfoFile("string shopUniqueId, string fOrderNum, string fExtOrderNumber, string fCusCode, string fTableCode" + shopUniqueId + "-" + fOrderNum + "-" + fExtOrderNumber + "-" + fCusCode + "-" + fTableCode + "-" + fOptFlag);
            // The string arguments are packed into a GoodsReturnRet, the model the typed
            // CancelKZPay sends to Business; fOptFlag is only logged.
            GarroZo.Model.GoodsReturnRet ret1 = new GoodsReturnRet();
            ret1.fCusCode = fCusCode;
            ret1.shopUniqueId = shopUniqueId;
            ret1.fOrderNum = fOrderNum;
            ret1.fExtOrderNumber = fExtOrderNumber;
            ret1.fTableCode = fTableCode;
            GarroZo.Model.PayResultInfo ret2 = CancelKZPay(ret1);
            // The reply is "code|msg|logic" with no trailing separator, and null fields add
            // nothing.
            ret = ret2.resultCode + "|";
            ret = ret + ret2.resultMsg + "|";
            ret = ret + ret2.logicCode;
            loghelp.WriteInfoFile("CancelKZPay出参" + JsonConvert.SerializeObject(ret));
        }

        #endregion
    }
}
