/*
 * Forwards point-of-sale payment, membership card, package, recharge and invoice requests to a
 * single JavaService instance and turns any exception from that call into a failure result instead
 * of letting it propagate. Each method follows one of three shapes: it passes the caller's model
 * straight through, it first writes the global shop code onto the caller's model, or it builds a
 * new request object from plain parameters. On failure every method logs the exception text and
 * returns a new result object of its declared type with resultCode "1", logicCode "001" and one
 * fixed message. Apart from constructing the class, no call order is required; the methods share
 * only the service, the logger and GlobalResource.fEvmetorShopCode.
 */
using System;
using GarroZo.Model;
using GarroZo.Model.Pay;
using GarroZo.Model.Functions;
using GarroZo.Global;
using GarroZo.Log;
using GarroZo.Model.Professional;

namespace GarroZo.Command
{
    /// <summary>
    /// Callers never receive an exception from these methods, because each body sits in a try whose
    /// catch builds its own result object. A failure shows up only in the resultCode, resultMsg and
    /// logicCode fields of what comes back. Anything else the result type carries is left as a
    /// freshly constructed object has it.
    /// </summary>
    public class Business
    {
        /// <summary>
        /// Assigned once in the constructor and shared by every method, so all requests from one
        /// Business instance go through the same JavaService object.
        /// </summary>
        JavaService jService;
        /// <summary>
        /// Receives the exception message and stack trace from every catch block in this class.
        /// </summary>
        LogHelper _log = new LogHelper();
        int count = 0;

        /// <summary>
        /// Each new Business creates its own JavaService, so two Business instances never share a
        /// service object.
        /// </summary>
        public Business()
        {
            jService = new JavaService();
        }



        /// <summary>
        /// Passes the login model to the service unchanged, without adding the shop code as the
        /// later methods do.
        /// </summary>
        internal PayLoginRet PayLogin(PayLogin model)
        {
            try
            {
                // Any exception thrown during this call, whatever its type, is caught below; the
                // caller then gets a synthetic result instead of whatever the service would have
                // returned.
                return jService.PayLogin(model);
            }
            catch (Exception ex)
            {
                // The failure result is always a new object, so callers can read resultCode
                // without a null check. They must still test for "1" to tell this fallback apart
                // from a real reply.
                PayLoginRet payloginResult = new PayLoginRet();
                payloginResult.resultCode = "1";
                payloginResult.resultMsg = "服务器不可用";
                payloginResult.logicCode = "001";

                // Message and stack trace are joined with no separator, so the log line runs
                // straight from the message into the first frame of the trace. Only the outer
                // exception's message is included.
                _log.WriteInfoFile(ex.Message + ex.StackTrace);
                return payloginResult;
            }
        }

        /// <summary>
        /// Settlement, POS cancellation, pay-info check, unfinished-order query, first-knot query
        /// and ticket cancellation all take an Order. Each passes it through untouched and returns
        /// a PayResultInfo.
        /// </summary>
        internal PayResultInfo PaySettleMent(Order model)
        {
            try
            {
                return jService.PaySettleMent(model);
            }
            catch (Exception ex)
            {
                PayResultInfo info = new PayResultInfo();
                info.resultCode = "1";
                info.resultMsg = "服务器不可用";
                info.logicCode = "001";

                _log.WriteInfoFile(ex.Message + ex.StackTrace);
                return info;
            }
        }

        /// <summary>
        /// Same pass-through shape as PaySettleMent; only the service method called differs.
        /// </summary>
        internal PayResultInfo cancelPayPos(Order model)
        {
            try
            {
                return jService.cancelPayPos(model);
            }
            catch (Exception ex)
            {
                PayResultInfo info = new PayResultInfo();
                info.resultCode = "1";
                info.resultMsg = "服务器不可用";
                info.logicCode = "001";

                _log.WriteInfoFile(ex.Message + ex.StackTrace);
                return info;
            }
        }


        /// <summary>
        /// Same pass-through shape; the Order goes to the service as the caller built it.
        /// </summary>
        internal PayResultInfo checkOrderPayInfo(Order model)
        {
            try
            {
                return jService.checkOrderPayInfo(model);
            }
            catch (Exception ex)
            {
                PayResultInfo info = new PayResultInfo();
                info.resultCode = "1";
                info.resultMsg = "服务器不可用";
                info.logicCode = "001";

                _log.WriteInfoFile(ex.Message + ex.StackTrace);
                return info;
            }
        }


        /// <summary>
        /// Same pass-through shape; on failure the caller sees resultCode "1", not an empty order
        /// list.
        /// </summary>
        internal PayResultInfo queryUnfinishPosOrder(Order model)
        {
            try
            {
                return jService.queryUnfinishPosOrder(model);
            }
            catch (Exception ex)
            {
                PayResultInfo info = new PayResultInfo();
                info.resultCode = "1";
                info.resultMsg = "服务器不可用";
                info.logicCode = "001";

                _log.WriteInfoFile(ex.Message + ex.StackTrace);
                return info;
            }
        }

        /// <summary>
        /// Same pass-through shape as the other Order-based methods above.
        /// </summary>
        internal PayResultInfo queryFastFoodFirstKnotPosOrderPay(Order model)
        {
            try
            {
                return jService.queryFastFoodFirstKnotPosOrderPay(model);
            }
            catch (Exception ex)
            {
                PayResultInfo info = new PayResultInfo();
                info.resultCode = "1";
                info.resultMsg = "服务器不可用";
                info.logicCode = "001";

                _log.WriteInfoFile(ex.Message + ex.StackTrace);
                return info;
            }
        }


        /// <summary>
        /// Same pass-through shape; the ticket cancellation result comes back as a PayResultInfo.
        /// </summary>
        internal PayResultInfo posTicketCancelPay(Order model)
        {
            try
            {
                return jService.posTicketCancelPay(model);
            }
            catch (Exception ex)
            {
                PayResultInfo info = new PayResultInfo();
                info.resultCode = "1";
                info.resultMsg = "服务器不可用";
                info.logicCode = "001";

                _log.WriteInfoFile(ex.Message + ex.StackTrace);
                return info;
            }
        }


        /// <summary>
        /// Unlike the methods above, this takes a GoodsReturnRet rather than an Order as its
        /// request, yet still returns a PayResultInfo.
        /// </summary>
        internal PayResultInfo cancelKZPay(GoodsReturnRet model)
        {
            try
            {
                return jService.cancelKZPay(model);
            }
            catch (Exception ex)
            {
                PayResultInfo info = new PayResultInfo();
                info.resultCode = "1";
                info.resultMsg = "服务器不可用";
                info.logicCode = "001";

                _log.WriteInfoFile(ex.Message + ex.StackTrace);
                return info;
            }
        }

        /// <summary>
        /// Passes the desk-number print request through unchanged; the fallback result uses the
        /// same three failure fields as the payment calls.
        /// </summary>
        internal PrintdeskResult PrintDeskNo(PrintdeskSend model)
        {
            try
            {
                return jService.PrintDeskNo(model);
            }
            catch (Exception ex)
            {
                PrintdeskResult info = new PrintdeskResult();
                info.resultCode = "1";
                info.resultMsg = "服务器不可用";
                info.logicCode = "001";

                _log.WriteInfoFile(ex.Message + ex.StackTrace);
                return info;
            }
        }

        /// <summary>
        /// Passes the load request through unchanged and returns a loadOrderRetResult.
        /// </summary>
        internal loadOrderRetResult GetlistPosPayInfo(loadOrderRetSend model)
        {
            try
            {
                return jService.GetlistPosPayInfo(model);
            }
            catch (Exception ex)
            {
                loadOrderRetResult info = new loadOrderRetResult();
                info.resultCode = "1";
                info.resultMsg = "服务器不可用";
                info.logicCode = "001";

                _log.WriteInfoFile(ex.Message + ex.StackTrace);
                return info;
            }
        }



        /// <summary>
        /// Takes a ShopCheckMoneyrequest as the caller built it and adds no shop code.
        /// ShopCheckMoney further down builds the same request type itself and adds the shop code.
        /// </summary>
        internal ShopCheckMoneyRet QueryPosAccountCheck(ShopCheckMoneyrequest model)
        {
            try
            {
                return jService.QueryPosAccountCheck(model);
            }
            catch (Exception ex)
            {
                ShopCheckMoneyRet info = new ShopCheckMoneyRet();
                info.resultCode = "1";
                info.resultMsg = "服务器不可用";
                info.logicCode = "001";

                _log.WriteInfoFile(ex.Message + ex.StackTrace);
                return info;
            }
        }

        /// <summary>
        /// This is the first method that changes the caller's model before the call. If model is
        /// null, the assignment below throws a NullReferenceException. The catch then turns it into
        /// the same failure result as a service error, and it is logged the same way.
        /// </summary>
        internal CheckfEmployeeCodeRet checkfEmployeeCode(CheckfEmployeeCodeSend model)
        {
            try
            {
                // The shop code is written into the caller's model before the call, so the
                // caller's object keeps GlobalResource.fEvmetorShopCode afterwards whether the call
                // succeeds or fails. The same holds in every method that stamps the model.
                model.shopUniqueId = GlobalResource.fEvmetorShopCode;
                return jService.checkfEmployeeCode(model);
            }
            catch (Exception ex)
            {
                CheckfEmployeeCodeRet info = new CheckfEmployeeCodeRet();
                info.resultCode = "1";
                info.resultMsg = "服务器不可用";
                info.logicCode = "001";

                _log.WriteInfoFile(ex.Message + ex.StackTrace);
                return info;
            }
        }

        /// <summary>
        /// Stamps the shop code onto the caller's model, then forwards it. The code is read from
        /// GlobalResource on each call, so a later change to it is picked up by the next request.
        /// </summary>
        internal QueryCusInfoAndRechargeRet queryCusInfoAndRecharge(QueryCusInfoAndRechargeSend model)
        {
            try
            {
                model.shopUniqueId = GlobalResource.fEvmetorShopCode;
                return jService.queryCusInfoAndRecharge(model);
            }
            catch (Exception ex)
            {
                QueryCusInfoAndRechargeRet info = new QueryCusInfoAndRechargeRet();
                info.resultCode = "1";
                info.resultMsg = "服务器不可用";
                info.logicCode = "001";

                _log.WriteInfoFile(ex.Message + ex.StackTrace);
                return info;
            }
        }


        /// <summary>
        /// Same stamping pattern: the shop code goes onto the caller's model before the service
        /// call.
        /// </summary>
        internal QueryWapSignSubInforByIdRet queryWapSignSubInforById(QueryWapSignSubInforByIdSend model)
        {
            try
            {
                model.shopUniqueId = GlobalResource.fEvmetorShopCode;
                return jService.queryWapSignSubInforById(model);
            }
            catch (Exception ex)
            {
                QueryWapSignSubInforByIdRet info = new QueryWapSignSubInforByIdRet();
                info.resultCode = "1";
                info.resultMsg = "服务器不可用";
                info.logicCode = "001";

                _log.WriteInfoFile(ex.Message + ex.StackTrace);
                return info;
            }
        }

        /// <summary>
        /// Shares its request and result types with placePosPackageOrder below; only the service
        /// method differs.
        /// </summary>
        internal AddOrderRechargeFromPOSRet addOrderRechargeFromPOS(AddOrderRechargeFromPOSSend model)
        {
            try
            {
                model.shopUniqueId = GlobalResource.fEvmetorShopCode;
                return jService.addOrderRechargeFromPOS(model);
            }
            catch (Exception ex)
            {
                AddOrderRechargeFromPOSRet info = new AddOrderRechargeFromPOSRet();
                info.resultCode = "1";
                info.resultMsg = "服务器不可用";
                info.logicCode = "001";

                _log.WriteInfoFile(ex.Message + ex.StackTrace);
                return info;
            }
        }

        /// <summary>
        /// Same request and result types as addOrderRechargeFromPOS, also stamped with the shop
        /// code, but sent to a different service method.
        /// </summary>
        internal AddOrderRechargeFromPOSRet placePosPackageOrder(AddOrderRechargeFromPOSSend model)
        {
            try
            {
                model.shopUniqueId = GlobalResource.fEvmetorShopCode;
                return jService.placePosPackageOrder(model);
            }
            catch (Exception ex)
            {
                AddOrderRechargeFromPOSRet info = new AddOrderRechargeFromPOSRet();
                info.resultCode = "1";
                info.resultMsg = "服务器不可用";
                info.logicCode = "001";

                _log.WriteInfoFile(ex.Message + ex.StackTrace);
                return info;
            }
        }


        /// <summary>
        /// Stamps the shop code onto the cancellation request and returns a RechargeBackContirmRet,
        /// or the usual failure result if anything throws.
        /// </summary>
        internal RechargeBackContirmRet CancelStoreCardRechargeForHedging(RechargeBackConfirm model)
        {
            try
            {
                model.shopUniqueId = GlobalResource.fEvmetorShopCode;
                return jService.CancelStoreCardRechargeForHedging(model);
            }
            catch (Exception ex)
            {
                RechargeBackContirmRet info = new RechargeBackContirmRet();
                info.resultCode = "1";
                info.resultMsg = "服务器不可用";
                info.logicCode = "001";

                _log.WriteInfoFile(ex.Message + ex.StackTrace);
                return info;
            }
        }


        /// <summary>
        /// Same stamping pattern as the methods above, applied to the card-retreat request.
        /// </summary>
        internal WDcardBackRet ReadRetreatMultipleCard(WDcardBackConfirm model)
        {
            try
            {
                model.shopUniqueId = GlobalResource.fEvmetorShopCode;
                return jService.ReadRetreatMultipleCard(model);
            }
            catch (Exception ex)
            {
                WDcardBackRet info = new WDcardBackRet();
                info.resultCode = "1";
                info.resultMsg = "服务器不可用";
                info.logicCode = "001";

                _log.WriteInfoFile(ex.Message + ex.StackTrace);
                return info;
            }
        }

        /// <summary>
        /// Stamps the shop code onto the package-code request before forwarding it.
        /// </summary>
        internal QueryPackageSubInfoByPackageCodeRet queryPackageSubInfoByPackageCode(QueryPackageSubInfoByPackageCodeRetSend model)
        {
            try
            {
                model.shopUniqueId = GlobalResource.fEvmetorShopCode;
                return jService.queryPackageSubInfoByPackageCode(model);
            }
            catch (Exception ex)
            {
                QueryPackageSubInfoByPackageCodeRet info = new QueryPackageSubInfoByPackageCodeRet();
                info.resultCode = "1";
                info.resultMsg = "服务器不可用";
                info.logicCode = "001";

                _log.WriteInfoFile(ex.Message + ex.StackTrace);
                return info;
            }
        }


        /// <summary>
        /// Stamps the shop code onto the package detail request before forwarding it.
        /// </summary>
        internal QueryPackageInfoRet QueryPackageInfo(QueryPackageInfoDetail model)
        {
            try
            {
                model.shopUniqueId = GlobalResource.fEvmetorShopCode;
                return jService.QueryPackageInfo(model);
            }
            catch (Exception ex)
            {
                QueryPackageInfoRet info = new QueryPackageInfoRet();
                info.resultCode = "1";
                info.resultMsg = "服务器不可用";
                info.logicCode = "001";

                _log.WriteInfoFile(ex.Message + ex.StackTrace);
                return info;
            }
        }


        /// <summary>
        /// Builds a new request from packageCode and the shop code, so the caller supplies only the
        /// code string. A null packageCode is copied as is.
        /// </summary>
        internal QueryShopInfoListRet QueryShopInfoListByPackageCode(string packageCode)
        {
            try
            {
                QueryShopInfoListRetDetail info1 = new QueryShopInfoListRetDetail();
                info1.packageCode = packageCode;
                info1.shopUniqueId = GlobalResource.fEvmetorShopCode;                 
                return jService.QueryShopInfoListByPackageCode(info1);
            }
            catch (Exception ex)
            {
                QueryShopInfoListRet info = new QueryShopInfoListRet();
                info.resultCode = "1";
                info.resultMsg = "服务器不可用";
                info.logicCode = "001";

                _log.WriteInfoFile(ex.Message + ex.StackTrace);
                return info;
            }
        }


        /// <summary>
        /// Builds a new request from fMainId and the shop code, in the same way as
        /// QueryShopInfoListByPackageCode.
        /// </summary>
        internal QueryCusPackageDetailsInfoRet QueryCusPackageDetailsInfoByIdServlet(string fMainId)
        {
            try
            {
                QueryCusPackageDetailsInfoRetDetail info1 = new QueryCusPackageDetailsInfoRetDetail();
                info1.fMainId = fMainId;
                info1.shopUniqueId = GlobalResource.fEvmetorShopCode;
                return jService.QueryCusPackageDetailsInfoByIdServlet(info1);
            }
            catch (Exception ex)
            {
                QueryCusPackageDetailsInfoRet info = new QueryCusPackageDetailsInfoRet();
                info.resultCode = "1";
                info.resultMsg = "服务器不可用";
                info.logicCode = "001";

                _log.WriteInfoFile(ex.Message + ex.StackTrace);
                return info;
            }
        }

        /// <summary>
        /// Besides the shop code, this stamps the caller's model with the current time before
        /// sending it.
        /// </summary>
        internal RepairChangeCardRet RepairChangeCard(RepairChangeCard model)
        {
            try
            {
                // Local time is formatted as a 14-digit string of year, month, day, hour, minute
                // and second. A time of 14:05:09 ends the string with "140509"; the 24-hour "HH"
                // keeps afternoon hours distinct from morning ones. The string overwrites any time
                // the caller had set.
                model.time = System.DateTime.Now.ToString("yyyyMMddHHmmss");
                model.shopUniqueId = GlobalResource.fEvmetorShopCode;
                return jService.RepairChangeCard(model);
            }
            catch (Exception ex)
            {
                RepairChangeCardRet info = new RepairChangeCardRet();
                info.resultCode = "1";
                info.resultMsg = "服务器不可用";
                info.logicCode = "001";

                _log.WriteInfoFile(ex.Message + ex.StackTrace);
                return info;
            }

        }

        /// <summary>
        /// Builds a package query from a card code and a flag, with the code going into one of two
        /// fields chosen by that flag.
        /// </summary>
        internal QueryCusPackageInfoRet QueryCusPackageInfoByCode(string cardCode, string isDarck)
        {
            try
            {
                QueryCusPackageInfoRetDetail info1 = new QueryCusPackageInfoRetDetail();
                // Only the exact lowercase string "y" selects fCardCode. "Y", "yes", an empty
                // string or null all send the code to fMcardCode instead.
                if (isDarck == "y")
                {
                    info1.fCardCode = cardCode;
                }
                else
                    info1.fMcardCode = cardCode;

                // The flag is forwarded as passed, not normalised, so a value like "Y" arrives as
                // "Y" even though the code was put in fMcardCode.
                info1.isDarkCard = isDarck;
                info1.shopUniqueId = GlobalResource.fEvmetorShopCode;
                return jService.QueryCusPackageInfoByCode(info1);
            }
            catch (Exception ex)
            {
                QueryCusPackageInfoRet info = new QueryCusPackageInfoRet();
                info.resultCode = "1";
                info.resultMsg = "服务器不可用";
                info.logicCode = "001";

                _log.WriteInfoFile(ex.Message + ex.StackTrace);
                return info;
            }
        }


        /// <summary>
        /// Builds a card-info request from the code, gift-card flag, card type and shop code. It
        /// calls the same service method as ProQueryCardInfo but sets no time.
        /// </summary>
        internal MemberBusinessCardInfoRet MemberBusinessGetCardInfo(string code, bool isGiftCard, int cardType)
        {
            try
            {
                MemberBusinessCardInfo info = new MemberBusinessCardInfo();
                info.darkCode = code;
                info.isGiftCard = isGiftCard;
                info.cardType = cardType;
                info.shopUniqueId = GlobalResource.fEvmetorShopCode;

                return jService.MemberBusinessGetCardInfo(info);
            }
            catch (Exception ex)
            {
                MemberBusinessCardInfoRet info = new MemberBusinessCardInfoRet();
                info.resultCode = "1";
                info.resultMsg = "服务器不可用";
                info.logicCode = "001";

                _log.WriteInfoFile(ex.Message + ex.StackTrace);
                return info;
            }
        }


        /// <summary>
        /// Uses the same request type and service method as MemberBusinessGetCardInfo. It sets the
        /// code, a timestamp and the shop code. isGiftCard and cardType are not set, so they keep
        /// the values a new MemberBusinessCardInfo starts with.
        /// </summary>
        internal MemberBusinessCardInfoRet ProQueryCardInfo(string code)
        {
            try
            {
                MemberBusinessCardInfo info = new MemberBusinessCardInfo();
                info.darkCode = code;
                // Same 14-digit local timestamp format as in RepairChangeCard.
                info.time = System.DateTime.Now.ToString("yyyyMMddHHmmss");
                info.shopUniqueId = GlobalResource.fEvmetorShopCode;

                return jService.MemberBusinessGetCardInfo(info);
            }
            catch (Exception ex)
            {
                MemberBusinessCardInfoRet info = new MemberBusinessCardInfoRet();
                info.resultCode = "1";
                info.resultMsg = "服务器不可用";
                info.logicCode = "001";

                _log.WriteInfoFile(ex.Message + ex.StackTrace);
                return info;
            }
        }

        /// <summary>
        /// Stamps the shop code onto the caller's card update request and returns a
        /// SendValidateRet.
        /// </summary>
        internal SendValidateRet UpdateKzCardServlet(UpdateKzCardServletRetDetail model)
        {
            try
            {
                model.shopUniqueId = GlobalResource.fEvmetorShopCode;
                return jService.UpdateKzCardServlet(model);
            }
            catch (Exception ex)
            {
                SendValidateRet info = new SendValidateRet();
                info.resultCode = "1";
                info.resultMsg = "服务器不可用";
                info.logicCode = "001";

                _log.WriteInfoFile(ex.Message + ex.StackTrace);
                return info;
            }
        }


        /// <summary>
        /// Builds a new request from the card code alone and hands it straight to the service.
        /// </summary>
        internal MultipleCardRet GetMultipleCardInfo(string cardCode)
        {
            try
            {
                MultipleCard model = new MultipleCard();
                // Only darkCode is set here; unlike the other request-building methods, no shop
                // code is written onto this request.
                model.darkCode = cardCode;


                return jService.GetMultipleCardInfo(model);
            }
            catch (Exception ex)
            {
                MultipleCardRet info = new MultipleCardRet();
                info.resultCode = "1";
                info.resultMsg = "服务器不可用";
                info.logicCode = "001";

                _log.WriteInfoFile(ex.Message + ex.StackTrace);
                return info;
            }
        }


        /// <summary>
        /// Builds the request from two time strings and the shop code. Both strings are passed as
        /// given, with no parsing, so their format and order are not checked here.
        /// </summary>
        internal CYShopCheckMoneyRet ShopCheckMoney(string startTime, string endTime)
        {
            try
            {
                // Same request type QueryPosAccountCheck accepts, but the result comes back as a
                // CYShopCheckMoneyRet from a different service method.
                ShopCheckMoneyrequest model = new ShopCheckMoneyrequest();
                model.fStartTime = startTime;
                model.fEndTime = endTime;
                model.shopUniqueId = GlobalResource.fEvmetorShopCode;

                return jService.ShopCheckMoney(model);
            }
            catch (Exception ex)
            {
                CYShopCheckMoneyRet info = new CYShopCheckMoneyRet();
                info.resultCode = "1";
                info.resultMsg = "服务器不可用";
                info.logicCode = "001";

                _log.WriteInfoFile(ex.Message + ex.StackTrace);
                return info;
            }
        }

        /// <summary>
        /// Stamps the shop code onto the invoice request before forwarding it.
        /// </summary>
        internal InVoiceSetRet inVoiceSet(InVoiceSetRetSend model)
        {
            try
            {
                model.shopUniqueId = GlobalResource.fEvmetorShopCode;
                return jService.inVoiceSet(model);
            }
            catch (Exception ex)
            {
                InVoiceSetRet info = new InVoiceSetRet();
                info.resultCode = "1";
                info.resultMsg = "服务器不可用";
                info.logicCode = "001";

                _log.WriteInfoFile(ex.Message + ex.StackTrace);
                return info;
            }
        }


        /// <summary>
        /// Uses the same request and result types as inVoiceSet but calls a different service
        /// method, so both calls fail back with the same fallback shape.
        /// </summary>
        internal InVoiceSetRet queryEvmetorPayOrderPayInfos(InVoiceSetRetSend model)
        {
            try
            {
                model.shopUniqueId = GlobalResource.fEvmetorShopCode;
                return jService.queryEvmetorPayOrderPayInfos(model);
            }
            catch (Exception ex)
            {
                InVoiceSetRet info = new InVoiceSetRet();
                info.resultCode = "1";
                info.resultMsg = "服务器不可用";
                info.logicCode = "001";

                _log.WriteInfoFile(ex.Message + ex.StackTrace);
                return info;
            }
        }
    }
}
