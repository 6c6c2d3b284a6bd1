/*
 * Wraps each backend call the point-of-sale client makes as a typed method. Each wrapper looks up
 * an endpoint path in the project resources by key, appends it to one of six base addresses read
 * from user configuration, and passes the request model to HttpRequest. HttpRequest serializes the
 * model to JSON, adds header values built from the app key, secret and a timestamp, posts the
 * body, logs both directions and returns the raw response text, which the wrapper deserializes
 * into its own result type. Base addresses are fixed per instance when it is constructed, while
 * the logger and the key fields are static and shared by all instances. No wrapper catches the
 * exceptions HttpRequest rethrows, so transport failures reach whoever called the wrapper.
 */
using GarroZo.Global;
using GarroZo.Log;
using GarroZo.Model;
using GarroZo.Model.Functions;
using GarroZo.Model.Professional;
using MarketingAdministrationCommon.Common;
using Newtonsoft.Json;
using System;
using System.Data;
using System.Net;
using System.Text;

namespace GarroZo.Command
{
    public class JavaService
    {

        /// <summary>
        /// Base address for most calls here. Every field initializer runs when a JavaService is
        /// constructed, so a configuration change made afterwards is not seen by an existing
        /// instance.
        /// </summary>
        private string _remoteAddress = GarroZo.Global.GlobalResource.UserConfig["InterfaceAddress"].ToString();
        /// <summary>
        /// Base address used only by inVoiceSet and PayLogin.
        /// </summary>
        private string _memberAddress = GarroZo.Global.GlobalResource.UserConfig["MemberAddress"].ToString();
        /// <summary>
        /// Base address used only by PrintDeskNo.
        /// </summary>
        private string _shopAddress = GarroZo.Global.GlobalResource.UserConfig["ShopAddress"].ToString();
        /// <summary>
        /// Base address for addOrderRechargeFromPOS, placePosPackageOrder,
        /// CancelStoreCardRechargeForHedging and ReadRetreatMultipleCard.
        /// </summary>
        private string _orderAddress = GarroZo.Global.GlobalResource.UserConfig["OrderAddress"].ToString();
        /// <summary>
        /// Base address used only by QueryPackageInfo.
        /// </summary>
        private string _productAddress = GarroZo.Global.GlobalResource.UserConfig["ProductAddress"].ToString();
        /// <summary>
        /// Base address used by MemberBusinessGetCardInfo, QueryCusPackageInfoByCode and
        /// UpdateKzCardServlet.
        /// </summary>
        private string _activityAddress = GarroZo.Global.GlobalResource.UserConfig["ActivityAddress"].ToString();
        /// <summary>
        /// Static so the static HttpRequest can log; one logger serves every instance.
        /// </summary>
        static LogHelper _log = new LogHelper();
        /// <summary>
        /// Sent as the appKey header and also forms the first part of the string hashed for
        /// secretSign.
        /// </summary>
        private static string appkey_CRM = "YOUR_APP_KEY";
        /// <summary>
        /// Never sent as a header itself; it only goes into the string hashed for the secretSign
        /// header.
        /// </summary>
        private static string app_secret_CRM = "YOUR_APP_SECRET";
        /// <summary>
        /// Sent unchanged as the resource header on every request.
        /// </summary>
        private static string resource = "05";
        #region 【通用】

        #region --POS支付方单据查询
        /// <summary>
        /// POS支付方单据查询
        /// </summary>
        /// <param name="model">入参(请求数据)</param>
        /// <returns>返回结果(返回数据)</returns>
        internal InVoiceSetRet   queryEvmetorPayOrderPayInfos(InVoiceSetRetSend model)
        {
            // The resource key names the endpoint path. GetString returns null for a key that is
            // not in the resources, and concatenating null leaves just the base address, so a
            // missing key posts to the service root instead of failing here.
            string temp = Properties.Resources.ResourceManager.GetString("queryEvmetorPayOrderPayInfos");
            string url = _remoteAddress + temp;
            // The same model is both the JSON body and, through its shopUniqueId, the shopUniqueId
            // header.
            string result = HttpRequest(url, model, model.shopUniqueId);
            // Shares its request and result types with inVoiceSet; only the endpoint key and base
            // address differ.
            var ret = Newtonsoft.Json.JsonConvert.DeserializeObject<InVoiceSetRet>(result);
            return ret;
        }

        #endregion
        #region --租赁单提交
        /// <summary>
        /// 租赁单提交
        /// </summary>
        /// <param name="model">入参(请求数据)</param>
        /// <returns>返回结果(返回数据)</returns>
        internal InVoiceSetRet inVoiceSet(InVoiceSetRetSend model)
        {
            string temp = Properties.Resources.ResourceManager.GetString("inVoiceSet");
            // Goes to the member service address, not the general interface address.
            string url = _memberAddress + temp;
            string result = HttpRequest(url, model, model.shopUniqueId);
            var ret = Newtonsoft.Json.JsonConvert.DeserializeObject<InVoiceSetRet>(result);
            return ret;
        }

        #endregion
        #region --pos支付登录验证
        /// <summary>
        /// pos支付登录验证
        /// </summary>
        /// <param name="model">入参(请求数据)</param>
        /// <returns>返回结果(返回数据)</returns>
        internal PayLoginRet PayLogin(PayLogin model)
        {
            string temp = Properties.Resources.ResourceManager.GetString("PayLogin");
            string url = _memberAddress + temp;
            string result = HttpRequest(url, model, model.shopUniqueId);
            var ret = Newtonsoft.Json.JsonConvert.DeserializeObject<PayLoginRet>(result);
            return ret;
        }

        #endregion
        #region --取消支付

        /// <summary>
        /// 取消支付
        /// </summary>
        /// <param name="model">入参(请求数据)</param>
        /// <returns>返回结果(返回数据)</returns>
        internal PayResultInfo cancelPayPos(Order model)
        {
            string temp = Properties.Resources.ResourceManager.GetString("cancelPayPos");
            string url = _remoteAddress + temp;
            // Calls that take an Order send fShopCode as the shop header rather than shopUniqueId.
            // This holds for cancelPayPos, PaySettleMent, checkOrderPayInfo, posTicketCancelPay,
            // queryUnfinishPosOrder and queryFastFoodFirstKnotPosOrderPay.
            string result = HttpRequest(url, model, model.fShopCode);
            var ret = Newtonsoft.Json.JsonConvert.DeserializeObject<PayResultInfo>(result);
            return ret;
        }

        #endregion
        #region --支付结算

        /// <summary>
        /// 支付结算
        /// </summary>
        /// <param name="model">入参(请求数据)</param>
        /// <returns>返回结果(返回数据)</returns>
        internal PayResultInfo PaySettleMent(Order model)
        {
            string temp = Properties.Resources.ResourceManager.GetString("PaySettleMent");
            string url = _remoteAddress + temp;
            string result = HttpRequest(url, model, model.fShopCode);
            var ret = Newtonsoft.Json.JsonConvert.DeserializeObject<PayResultInfo>(result);
            return ret;
        }

        #endregion

        #region --查询订单支付信息

        /// <summary>
        /// 查询订单支付信息
        /// </summary>
        /// <param name="model">入参(请求数据)</param>
        /// <returns>返回结果(返回数据)</returns>
        internal PayResultInfo checkOrderPayInfo(Order model)
        {
            string temp = Properties.Resources.ResourceManager.GetString("checkOrderPayInfo");
            string url = _remoteAddress + temp;
            string result = HttpRequest(url, model, model.fShopCode);
            // All six Order-based calls parse into PayResultInfo, so callers read the same fields
            // whichever endpoint answered.
            PayResultInfo ret = Newtonsoft.Json.JsonConvert.DeserializeObject<PayResultInfo>(result);
            return ret;
        }

        #endregion

        #region --接口:POS存量未生成发票查询
        /// <summary>
        /// 接口:POS存量未生成发票查询
        /// </summary>
        /// <param name="model">入参(请求数据)</param>
        /// <returns>返回结果(返回数据)</returns>
        internal PayResultInfo posTicketCancelPay(Order model)
        {
            string temp = Properties.Resources.ResourceManager.GetString("posTicketCancelPay");
            string url = _remoteAddress + temp;
            string result = HttpRequest(url, model, model.fShopCode);
            PayResultInfo ret = Newtonsoft.Json.JsonConvert.DeserializeObject<PayResultInfo>(result);
            return ret;
        }
        #endregion
        #region --查询未完成订单
        /// <summary>
        /// 查询未完成订单
        /// </summary>
        /// <param name="model">入参(请求数据)</param>
        /// <returns>返回结果(返回数据)</returns>
        internal PayResultInfo queryUnfinishPosOrder(Order model)
        {

            string temp = Properties.Resources.ResourceManager.GetString("queryUnfinishPosOrder");
            string url = _remoteAddress + temp;
            string result = HttpRequest(url, model, model.fShopCode);
            PayResultInfo ret = Newtonsoft.Json.JsonConvert.DeserializeObject<PayResultInfo>(result);
            return ret;
        }
        #endregion
        #region --快餐订单一旦支付查询
        /// <summary>
        /// 快餐订单一旦支付查询
        /// </summary>
        /// <param name="model">入参(请求数据)</param>
        /// <returns>返回结果(返回数据)</returns>
        internal PayResultInfo queryFastFoodFirstKnotPosOrderPay(Order model)
        {
            string temp = Properties.Resources.ResourceManager.GetString("queryFastFoodFirstKnotPosOrderPay");
            string url = _remoteAddress + temp;
            string result = HttpRequest(url, model, model.fShopCode);
            PayResultInfo ret = Newtonsoft.Json.JsonConvert.DeserializeObject<PayResultInfo>(result);
            return ret;
        }
        #endregion
        #region --撤销退货
        /// <summary>
        /// 撤销退货
        /// </summary>
        /// <param name="model">入参(请求数据)</param>
        /// <returns>返回结果(返回数据)</returns>
        internal PayResultInfo cancelKZPay(GoodsReturnRet model)
        {
            // Takes a GoodsReturnRet and uses its shopUniqueId, but still parses into the
            // PayResultInfo shape used by the Order calls.
            string temp = Properties.Resources.ResourceManager.GetString("cancelKZPay");
            string url = _remoteAddress + temp;
            string result = HttpRequest(url, model, model.shopUniqueId);
            PayResultInfo ret = Newtonsoft.Json.JsonConvert.DeserializeObject<PayResultInfo>(result);
            return ret;
        }
        #endregion

        #region 打印机一机多单

        /// <summary>
        /// 桌号一机多单
        /// </summary>
        /// <param name="model">入参(请求数据)</param>
        /// <returns>返回结果(返回数据)</returns>
        internal PrintdeskResult PrintDeskNo(PrintdeskSend model)
        {
            // The resource key is PrintDesk, not the method name, and the call goes to the shop
            // service address.
            string temp = Properties.Resources.ResourceManager.GetString("PrintDesk");
            string url = _shopAddress + temp;
            string result = HttpRequest(url, model, model.shopUniqueId);
            PrintdeskResult ret = Newtonsoft.Json.JsonConvert.DeserializeObject<PrintdeskResult>(result);
            return ret;
        }

        #endregion
        #endregion
        #region 【专业版本】

        #region 【支付方式规则】获取维护的支付单数据
        /// <summary>
        /// 获取维护的支付单数据
        /// </summary>
        /// <param name="model">入参(请求数据)</param>
        /// <returns>返回结果(返回数据)</returns>
        internal GarroZo.Model.Professional.loadOrderRetResult GetlistPosPayInfo(loadOrderRetSend model)
        {
            // The endpoint key is listPosPayInfo; search the resources by this key when tracing
            // the call.
            string temp = Properties.Resources.ResourceManager.GetString("listPosPayInfo");
            string url = _remoteAddress + temp;
            // The shop header comes from fMerAndfShopCode here, the only wrapper that uses that
            // member.
            string result = HttpRequest(url, model, model.fMerAndfShopCode);
            GarroZo.Model.Professional.loadOrderRetResult ret = Newtonsoft.Json.JsonConvert.DeserializeObject<GarroZo.Model.Professional.loadOrderRetResult>(result);
            return ret;
        }
        #endregion

        #region POS帐户明细与支付方式合计比对--
        /// <summary>
        /// POS帐户明细与支付方式合计比对
        /// </summary>
        /// <param name="model"></param>
        /// <returns>返回结果(返回数据)</returns>
        internal GarroZo.Model.Pay.ShopCheckMoneyRet QueryPosAccountCheck(GarroZo.Model.Pay.ShopCheckMoneyrequest model)
        {

            string temp = Properties.Resources.ResourceManager.GetString("queryPosAccountCheck");
            string url = _remoteAddress + temp;
            // QueryPosAccountCheck and ShopCheckMoney take the same request type but post to
            // different endpoints and parse different result types.
            string result = HttpRequest(url, model, model.shopUniqueId);
            GarroZo.Model.Pay.ShopCheckMoneyRet ret = Newtonsoft.Json.JsonConvert.DeserializeObject<GarroZo.Model.Pay.ShopCheckMoneyRet>(result);
            return ret;
        }
        #endregion

        #region 校验提成人工号是否可以提成
        /// <summary>
        /// 校验提成人工号是否可以提成
        /// </summary>
        /// <param name="model">入参(请求数据)</param>
        /// <returns>返回结果(返回数据)</returns>
        internal CheckfEmployeeCodeRet checkfEmployeeCode(CheckfEmployeeCodeSend model)
        {
            string temp = Properties.Resources.ResourceManager.GetString("checkfEmployeeCode");
            string url = _remoteAddress + temp;
            string result = HttpRequest(url, model, model.shopUniqueId);
            CheckfEmployeeCodeRet ret = Newtonsoft.Json.JsonConvert.DeserializeObject<CheckfEmployeeCodeRet>(result);
            return ret;
        }
        #endregion

        #region 门店查询会员卡交易
        /// <summary>
        /// 门店查询会员卡交易
        /// </summary>
        /// <param name="model">入参(请求数据)</param>
        /// <returns>返回结果(返回数据)</returns>
        internal QueryCusInfoAndRechargeRet queryCusInfoAndRecharge(QueryCusInfoAndRechargeSend model)
        {
            string temp = Properties.Resources.ResourceManager.GetString("queryCusInfoAndRecharge");
            string url = _remoteAddress + temp;
            string result = HttpRequest(url, model, model.shopUniqueId);
            QueryCusInfoAndRechargeRet ret = Newtonsoft.Json.JsonConvert.DeserializeObject<QueryCusInfoAndRechargeRet>(result);
            return ret;
        }

        #endregion

        #region --门店查询会员卡交易
        /// <summary>
        /// 门店查询会员卡交易
        /// </summary>
        /// <param name="model">入参(请求数据)</param>
        /// <returns>返回结果(返回数据)</returns>
        internal QueryWapSignSubInforByIdRet queryWapSignSubInforById(QueryWapSignSubInforByIdSend model)
        {
            string temp = Properties.Resources.ResourceManager.GetString("queryWapSignSubInforById");
            string url = _remoteAddress + temp;
            string result = HttpRequest(url, model, model.shopUniqueId);
            QueryWapSignSubInforByIdRet ret = Newtonsoft.Json.JsonConvert.DeserializeObject<QueryWapSignSubInforByIdRet>(result);
            return ret;
        }

        #endregion

        #region 门店交易-补录储值
        /// <summary>
        /// 门店交易-补录储值
        /// </summary>
        /// <param name="model">入参(请求数据)</param>
        /// <returns>返回结果(返回数据)</returns>
        internal AddOrderRechargeFromPOSRet addOrderRechargeFromPOS(AddOrderRechargeFromPOSSend model)
        {
            string temp = Properties.Resources.ResourceManager.GetString("addOrderRechargeFromPOS");
            // Posts to the order service address.
            string url = _orderAddress + temp;
            string result = HttpRequest(url, model, model.shopUniqueId);
            AddOrderRechargeFromPOSRet ret = Newtonsoft.Json.JsonConvert.DeserializeObject<AddOrderRechargeFromPOSRet>(result);
            return ret;
        }

        #endregion

        #region 门店套餐。赠送规则优化
        /// <summary>
        /// 门店套餐。赠送规则优化
        /// </summary>
        /// <param name="model">入参(请求数据)</param>
        /// <returns>返回结果(返回数据)</returns>
        internal AddOrderRechargeFromPOSRet placePosPackageOrder(AddOrderRechargeFromPOSSend model)
        {
            // Reuses the request and result types of addOrderRechargeFromPOS, so both calls share
            // one JSON shape and differ only in endpoint key.
            string temp = Properties.Resources.ResourceManager.GetString("placePosPackageOrder");
            string url = _orderAddress + temp;
            string result = HttpRequest(url, model, model.shopUniqueId);
            AddOrderRechargeFromPOSRet ret = Newtonsoft.Json.JsonConvert.DeserializeObject<AddOrderRechargeFromPOSRet>(result);
            return ret;
        }

        #endregion
        #region --门店资金撤销结算
        /// <summary>
        /// 门店资金撤销结算
        /// </summary>
        /// <param name="model">入参(请求数据)</param>
        /// <returns>返回结果(返回数据)</returns>
        internal RechargeBackContirmRet CancelStoreCardRechargeForHedging(RechargeBackConfirm model)
        {
            // The endpoint key packageRefundByOrderNum differs from the method name, so trace the
            // call by this key.
            string temp = Properties.Resources.ResourceManager.GetString("packageRefundByOrderNum");
            string url = _orderAddress + temp;
            string result = HttpRequest(url, model, model.shopUniqueId);
            RechargeBackContirmRet ret = Newtonsoft.Json.JsonConvert.DeserializeObject<RechargeBackContirmRet>(result);
            return ret;
        }
        #endregion

        #region --门店回收会员卡

        /// <summary>
        /// 门店回收会员卡
        /// </summary>
        /// <param name="model">入参(请求数据)</param>
        /// <returns>返回结果(返回数据)</returns>
        internal WDcardBackRet ReadRetreatMultipleCard(WDcardBackConfirm model)
        {
            // The endpoint key is queryPackageAndCusInfoByPOS on the order service.
            string temp = Properties.Resources.ResourceManager.GetString("queryPackageAndCusInfoByPOS");
            string url = _orderAddress + temp;
            string result = HttpRequest(url, model, model.shopUniqueId);
            WDcardBackRet ret = Newtonsoft.Json.JsonConvert.DeserializeObject<WDcardBackRet>(result);
            return ret;
        }
        #endregion

        #region --通过套餐代码小券编号查询窗口
        /// <summary>
        /// 通过套餐代码小券编号查询窗口
        /// </summary>
        /// <param name="model">入参(请求数据)</param>
        /// <returns>返回结果(返回数据)</returns>
        internal QueryPackageSubInfoByPackageCodeRet queryPackageSubInfoByPackageCode(QueryPackageSubInfoByPackageCodeRetSend model)
        {
            string temp = Properties.Resources.ResourceManager.GetString("queryPackageSubInfoByPackageCode");
            string url = _remoteAddress + temp;
            string result = HttpRequest(url, model, model.shopUniqueId);
            QueryPackageSubInfoByPackageCodeRet ret = Newtonsoft.Json.JsonConvert.DeserializeObject<QueryPackageSubInfoByPackageCodeRet>(result);
            return ret;
        }
        #endregion
        #region --校验套餐编码
        /// <summary>
        /// 校验套餐编码
        /// </summary>
        /// <param name="model">入参(请求数据)</param>
        /// <returns>返回结果(返回数据)</returns>
        internal QueryPackageInfoRet QueryPackageInfo(QueryPackageInfoDetail model)
        {
            string temp = Properties.Resources.ResourceManager.GetString("QueryPackageInfo");
            // Posts to the product service address.
            string url = _productAddress + temp;
            string result = HttpRequest(url, model, model.shopUniqueId);
            QueryPackageInfoRet ret = Newtonsoft.Json.JsonConvert.DeserializeObject<QueryPackageInfoRet>(result);
            return ret;
        }
        #endregion

        #region --门店购买升级会员卡免费
        /// <summary>
        /// 门店购买升级会员卡免费
        /// </summary>
        /// <param name="model">入参(请求数据)</param>
        /// <returns>返回结果(返回数据)</returns>
        internal MemberBusinessCardInfoRet MemberBusinessGetCardInfo(MemberBusinessCardInfo model)
        {
            // The endpoint key is queryCardInfoByDarkCard on the activity service.
            string temp = Properties.Resources.ResourceManager.GetString("queryCardInfoByDarkCard");
            string url = _activityAddress + temp;
            string result = HttpRequest(url, model, model.shopUniqueId);
            MemberBusinessCardInfoRet ret = Newtonsoft.Json.JsonConvert.DeserializeObject<MemberBusinessCardInfoRet>(result);
            return ret;
        }


        #endregion
        #region --校验门店编码 
        /// <summary>
        /// 校验门店编码
        /// </summary>
        /// <param name="model">入参(请求数据)</param>
        /// <returns>返回结果(返回数据)</returns>
        internal QueryShopInfoListRet QueryShopInfoListByPackageCode(QueryShopInfoListRetDetail model)
        {
            string temp = Properties.Resources.ResourceManager.GetString("QueryShopInfoListByPackageCode");
            string url = _remoteAddress + temp;
            string result = HttpRequest(url, model, model.shopUniqueId);
            QueryShopInfoListRet ret = Newtonsoft.Json.JsonConvert.DeserializeObject<QueryShopInfoListRet>(result);
            return ret;
        }


        #endregion

        #region --小劵码查询
        /// <summary>
        /// 小劵码查询
        /// </summary>
        /// <param name="model">入参(请求数据)</param>
        /// <returns>返回结果(返回数据)</returns>
        internal QueryCusPackageDetailsInfoRet QueryCusPackageDetailsInfoByIdServlet(QueryCusPackageDetailsInfoRetDetail model)
        {
            string temp = Properties.Resources.ResourceManager.GetString("QueryCusPackageDetailsInfoByIdServlet");
            string url = _remoteAddress + temp;
            string result = HttpRequest(url, model, model.shopUniqueId);
            QueryCusPackageDetailsInfoRet ret = Newtonsoft.Json.JsonConvert.DeserializeObject<QueryCusPackageDetailsInfoRet>(result);
            return ret;
        }


        #endregion

        #region --补换卡
        /// <summary>
        /// 补换卡
        /// </summary>
        /// <param name="model">入参(请求数据)</param>
        /// <returns>返回结果(返回数据)</returns>
        internal RepairChangeCardRet RepairChangeCard(RepairChangeCard model)
        {
            // The endpoint key is RepairAndChangeCard.
            string temp = Properties.Resources.ResourceManager.GetString("RepairAndChangeCard");
            string url = _remoteAddress + temp;
            string result = HttpRequest(url, model, model.shopUniqueId);
            RepairChangeCardRet ret = Newtonsoft.Json.JsonConvert.DeserializeObject<RepairChangeCardRet>(result);
            return ret;
        }
        #endregion

        #region --根据卡号查询礼包券

        /// <summary>
        /// 根据卡号查询礼包券
        /// </summary>
        /// <param name="model">入参(请求数据)</param>
        /// <returns>返回结果(返回数据)</returns>
        internal QueryCusPackageInfoRet QueryCusPackageInfoByCode(QueryCusPackageInfoRetDetail model)
        {
            string temp = Properties.Resources.ResourceManager.GetString("QueryCusPackageInfoByCode");
            // Posts to the activity service address.
            string url = _activityAddress + temp;
            string result = HttpRequest(url, model, model.shopUniqueId);
            QueryCusPackageInfoRet ret = Newtonsoft.Json.JsonConvert.DeserializeObject<QueryCusPackageInfoRet>(result);
            return ret;
        }
        #endregion

        #region --更新储零状态
        /// <summary>
        /// 更新储零状态
        /// </summary>
        /// <param name="model">入参(请求数据)</param>
        /// <returns>返回结果(返回数据)</returns>
        internal SendValidateRet UpdateKzCardServlet(UpdateKzCardServletRetDetail model)
        {
            string temp = Properties.Resources.ResourceManager.GetString("UpdateKzCardServlet");
            string url = _activityAddress + temp;
            string result = HttpRequest(url, model, model.shopUniqueId);
            // The result parses into SendValidateRet, a type not named after this call.
            SendValidateRet ret = Newtonsoft.Json.JsonConvert.DeserializeObject<SendValidateRet>(result);
            return ret;
        }
        #endregion

        #region 门店购卡
        /// <summary>
        /// 门店购卡
        /// </summary>
        /// <param name="model">入参(请求数据)</param>
        /// <returns>返回结果(返回数据)</returns>
        internal MultipleCardRet GetMultipleCardInfo(MultipleCard model)
        {
            // The endpoint key is MultipleCard. The card data sits under
            // basePlatformResponseData.baseMapResponse in the returned MultipleCardRet.
            string temp = Properties.Resources.ResourceManager.GetString("MultipleCard");
            string url = _remoteAddress + temp;
            string result = HttpRequest(url, model, model.shopUniqueId);
            MultipleCardRet ret = Newtonsoft.Json.JsonConvert.DeserializeObject<MultipleCardRet>(result);
            return ret;
        }
        #endregion
        #region 会员挑选
        /// <summary>
        /// 接口:会员挑选
        /// </summary>
        /// <param name="model">入参(请求数据)</param>
        /// <returns>返回结果(返回数据)</returns>
        internal CYShopCheckMoneyRet ShopCheckMoney(GarroZo.Model.Pay.ShopCheckMoneyrequest model)
        {
            // The endpoint key is listPOSRechargePayInfo.
            string temp = Properties.Resources.ResourceManager.GetString("listPOSRechargePayInfo");
            string url = _remoteAddress + temp;
            string result = HttpRequest(url, model, model.shopUniqueId);
            CYShopCheckMoneyRet ret = Newtonsoft.Json.JsonConvert.DeserializeObject<CYShopCheckMoneyRet>(result);
            return ret;
        }

        #endregion

        #endregion
        #region 内部的函数
        /// <summary>
        /// 自定义HTTP请求统一处理函数
        /// </summary>
        /// <param name="url">需要请求的URL</param>
        /// <param name="model">需要请求的参数封装对象</param>
        /// <param name="fShopCode">请求URL所属饭店</param>
        /// <returns></returns>
        public static string HttpRequest(string url, object model, string fShopCode)
        {
            // A separator line carrying the URL marks the start of each call in the log, so the
            // Send and Receive lines that follow can be matched to it.
            _log.WriteInfoFile("---------------------"+url+"---------------------");
            // The model is serialized with default Newtonsoft settings, so every public property
            // goes into the body, including empty ones.
            string SendData = Newtonsoft.Json.JsonConvert.SerializeObject(model);
            // Local time at second precision. The same string is sent in the timestamp header and
            // hashed into the signature, so the two always agree.
            string timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // The key, secret and timestamp are joined with no separators. For example, key "k",
            // secret "s" and timestamp "T" give "ksT", which is then hashed.
            string secretSign = appkey_CRM + app_secret_CRM + timestamp;
            _log.WriteInfoFile("Send:" + SendData);
            string result = "{ \"logicCode\": \" 001 \", \"retCode\": \" 1 \",\"msg\": \"找不到请求 \"}";
            string _secretSign = MarketingAdministrationCommon.Common.Md5Secret.Md5HexEncryptBy32Bit(secretSign);
            try
            {
                // The using block disposes the WebClient after each call, so no client state
                // carries over between requests.
                using (WebClient webClient = new WebClient())
                {
                    // The body bytes are UTF-8, matching the charset declared in Content-Type and
                    // the decoding of the response below.
                    byte[] p_arrayValues = Encoding.UTF8.GetBytes(SendData);
                    webClient.Headers.Add("Content-Type", "text/plain;charset=UTF-8");
                    webClient.Headers.Add("ContentLength", p_arrayValues.Length.ToString());
                    webClient.Headers.Add("appKey", appkey_CRM);
                    webClient.Headers.Add("timestamp", timestamp);
                    webClient.Headers.Add("shopUniqueId", fShopCode);
                    // The timestamp is part of the hashed string, so this header value changes
                    // from one second to the next.
                    webClient.Headers.Add("secretSign", MarketingAdministrationCommon.Common.Md5Secret.Md5HexEncryptBy32Bit(secretSign));
                    webClient.Headers.Add("resource", resource);
                    // UploadData blocks until the whole response is read. It throws WebException
                    // when the server cannot be reached or answers with an error status, and that
                    // exception lands in the catch below.
                    byte[] arrayResp = webClient.UploadData(url, "POST", p_arrayValues);
                    result = Encoding.UTF8.GetString(arrayResp);
                    // The raw body is logged before any parsing, so a body that later fails to
                    // deserialize in the wrapper is still on record.
                    _log.WriteInfoFile("Receive" + result);
                }
            }
            catch (Exception err)
            {
                // The exception is logged and rethrown, so the failure always reaches the caller;
                // no wrapper in this class catches it.
                _log.WriteInfoFile("Receive异常" + err);
                throw err;
            }
            // Returns the raw text; each wrapper does its own deserialization.
            return result;

        }
        #endregion
    }
}
