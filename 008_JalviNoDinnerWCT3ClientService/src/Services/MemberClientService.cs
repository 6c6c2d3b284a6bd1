/*
 * Exposes member-account operations to the client: lookup, registration and openid binding,
 * recharge, point calculation and posting, tickets, privileges and secondary cards. Each operation
 * runs stored procedures or scalar functions on the shared Conn through Dapper, writes an
 * EXEC-style log line, and wraps the outcome in an APIResult. Most methods turn exceptions into
 * State=false, but the point calculations and CheckTypeUse report State=true on every path.
 * Behaviour branches on ClientContext.Current flags (Isplazav5, Iscyms3, HelperMode "3",
 * ProductCode "isscyms3"). Transactional methods close and reopen Conn and close it again in
 * finally, and later calls rely on Dapper opening a closed connection.
 */
using log4net;
using Newtonsoft.Json;
using JalviNo.Dinner.SocketMiddleware.Interface;
using JalviNo.Dinner.SocketMiddleware.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Dapper;
using JalviNo.Dinner.WCT3.ClientMiddleWare;
using JalviNo.Dinner.WCT3.ClientMiddleWare.Model;
using JalviNo.Dinner.WCT3.ClientService.Wx;

namespace JalviNo.Dinner.WCT3.ClientService.Services
{
    /// <summary>
    /// Every method follows the same pattern. It fills a DynamicParameters set, logs a readable
    /// version of the call through ClientLogger, runs one procedure or function on Conn, and maps
    /// the result onto APIResult. The logged text is built apart from the bound parameters, so
    /// changing a procedure's arguments means updating both. Members named with a leading "@" and
    /// without one address the same Dapper parameter.
    /// </summary>
    public class MemberClientService : BaseService, IMemberClientService, JALVINO.BCP.ISocketServiceBase
    {

        /// <summary>
        /// Buys a plus membership through pr_wct_m_buy_plus, sending the trade time as text in
        /// yyyy-MM-dd HH:mm:ss form (for example a time of 14:05:09 keeps its seconds). There is no
        /// try/catch here. A database error, or a NULL in the result columns, propagates to the
        /// caller instead of becoming State=false.
        /// </summary>
        public APIResult BuyPlusMember(string memberno, string sxid, string plus_id, string outtradeno, DateTime tradedate)
        {
            DynamicParameters param = new DynamicParameters();
            param.Add("memberno", memberno);
            param.Add("sxid", sxid);
            param.Add("plus_id", plus_id);
            param.Add("outtradeno", outtradeno);
            param.Add("tradedate", tradedate.ToString("yyyy-MM-dd HH:mm:ss"));
            ClientLogger.Info($"pr_wct_m_buy_plus '0','{sxid}','{plus_id}','{outtradeno}','{tradedate.ToString("yyyy-MM-dd HH:mm:ss")}'");
            // Passes no transaction and the default command timeout. If Conn is closed at this
            // point, Dapper opens it for the reader, and closing the reader closes it again.
            IDataReader reader = Conn.ExecuteReader("pr_wct_m_buy_plus", param, null, null, CommandType.StoredProcedure);
            string retcode = "";
            string retmess = "";
            // The procedure answers with rows of (code, message), and the loop keeps only the last
            // row's pair. GetString throws on a NULL column. With no rows, retcode stays empty,
            // and that counts as success because only the exact value "N" is treated as failure.
            while (reader.Read())
            {
                retcode = reader.GetString(0);
                retmess = reader.GetString(1);
            }
            // The reader is closed before the result is built so that Conn is free for the
            // caller's next command.
            reader.Close();
            ClientLogger.Info(string.Format("pr_wct_m_buy_plus执行结果 retcode:{0} retmess:{1}", retcode, retmess));
            if (retcode == "N")
            {
                return new APIResult() { State = false, Msg = retmess };
            }

            return new APIResult() { State = true };
        }

        /// <summary>
        /// 登录及会员自动注册
        /// </summary>
        /// <param name="loginViewModel"></param>
        public APIResult LoginRegist(LoginViewModel loginViewModel)
        {
            // The member is found through MemberCacheMgr and registered first when none exists or
            // when IsForce is set. Members whose isgzmember is "1" are then rebound twice, unless
            // OperType is "9". After each change the member is read again so the returned data
            // reflects it. Any exception is logged by message and returned as State=false.
            try
            {
                var member = MemberCacheMgr.GetMemberInfo(loginViewModel.SXId, loginViewModel.PhoneNo, "", loginViewModel.OpenId);

                //如果为空则主动下注册
                //如果强制注册
                if (member == null||loginViewModel.IsForce)
                {
                    // Regist's bool result is not checked. Whether registration worked shows only
                    // in the second cache lookup, which repeats the same SXId, PhoneNo, empty
                    // member number and OpenId keys as the first.
                    Regist(loginViewModel);
                    member = MemberCacheMgr.GetMemberInfo(loginViewModel.SXId, loginViewModel.PhoneNo, "", loginViewModel.OpenId);
                }

                //如果是非粉丝的线上会员则替换成粉丝会员
                if (member.isgzmember == "1"&&loginViewModel.OperType!="9")
                {
                    //同步Openid
                    MemberChangeBind(loginViewModel.SXId, loginViewModel.PhoneNo, ClientContext.Current.ShopId, member.memberNo, member.memberNo, "9", loginViewModel.Birthday,loginViewModel.OpenId);

                    //绑定
                    MemberChangeBind(loginViewModel.SXId, loginViewModel.PhoneNo, ClientContext.Current.ShopId, member.memberNo, member.memberNo, "8", loginViewModel.Birthday,loginViewModel.OpenId);
                    //直接抓取旧会员
                    member = MemberCacheMgr.GetMemberInfo(loginViewModel.SXId, loginViewModel.PhoneNo, "", loginViewModel.OpenId);
                }
                // Data is whichever lookup ran last: the first, the one after registration, or the
                // one after the rebinds. Both rebind calls pass the member's own number as old and
                // new member number, and their APIResult values are ignored.
                return new APIResult() { State = true, Data = member };
            }
            catch (Exception ex)
            {
                // Only ex.Message is logged, with a null exception object, so no stack trace is
                // recorded. Most other methods here pass the exception itself.
                ClientLogger.Error(ex.Message, null);
                return new APIResult() { State = false, Msg = ex.Message };
            }
        }

        /// <summary>
        /// 通过sxid、phoneno、memberno 获取会员信息
        /// </summary>
        /// <param name="openid"></param>
        /// <param name="phone"></param>
        /// <param name="memberno"></param>
        /// <param name="sxid"></param>
        /// <returns></returns>
        public APIResult GetMemberInfo(string openid, string phone, string memberno, string sxid)
        {
            // Reads the member from MemberCacheMgr and maps franchise card types to head-office
            // types. It then makes sure the member's stored vch_openid matches the openid
            // supplied, rebinding through MemberChangeBind when they differ. A member that is not
            // found is not an error: the result is State=true with null Data.
            try
            {
                var member = MemberCacheMgr.GetMemberInfo(openid, phone, memberno, sxid);
                if (member == null)
                {
                    ClientLogger.Info("GetMemberInfo Null:");
                    return new APIResult { State = true, Data = null };
                }

                //加盟店所有卡转换成总店的卡
                if (ClientContext.Current.IsFracnchisees)
                {
                    // With FracnchEx set to, for instance, "F1", a typeno of "F1X" is reported as
                    // "WX" and "F1U" as "WU". Other type numbers are left as they are. Nothing
                    // changes when IsFracnchisees is false or FracnchEx is null or empty.
                    if (!string.IsNullOrEmpty(ClientContext.Current.FracnchEx))
                    {
                        //普通会员
                        string ld_typeold = ClientContext.Current.FracnchEx + "X";
                        if (member.typeno == ld_typeold)
                            member.typeno = "WX";
                        //内部会员
                        string ld_typeold2 = ClientContext.Current.FracnchEx + "U";
                        if (member.typeno == ld_typeold2)
                            member.typeno = "WU";
                    }
                }

                // For members whose isgzmember is not "1", an empty vch_openid and a different
                // vch_openid lead to the same rebind with oper_type "2". A member already bound to
                // this exact openid skips the rebind. Note that the sxid argument is passed in the
                // wx_sub_openid position of MemberChangeBind.
                if (member.isgzmember != "1")//线上会员则获取绑定
                {

                    if(string.IsNullOrEmpty(member.vch_openid))
                    {
                        // The cache entry is removed before the result is checked, so even a
                        // failed rebind evicts it. The exception thrown on failure is caught below
                        // and returned as State=false with the procedure's message.
                        var res = MemberChangeBind(openid, phone, ClientContext.Current.ShopId, member.memberNo, member.memberNo, "2", string.Empty,sxid);
                        //移到新换绑之后移除，不然下次无法绑定成功
                        MemberCacheMgr.RemoveCacheMember(member.memberNo);
                        if (!res.State)
                        {
                            throw new Exception(res.Msg);
                        }
                    }
                    else if(member.vch_openid!=openid)
                    {
                        // Same rebind as the empty-openid case, reached when the member is bound
                        // to a different openid. Eviction again happens before the failure check.
                        var res = MemberChangeBind(openid, phone, ClientContext.Current.ShopId, member.memberNo, member.memberNo, "2", string.Empty,sxid);
                        //移到新换绑之后移除，不然下次无法绑定成功
                        MemberCacheMgr.RemoveCacheMember(member.memberNo);
                        if (!res.State)
                        {
                            throw new Exception(res.Msg);
                        }
                    }
                    
                }
                else
                {
                    //改绑
                    if(member.vch_openid!=openid)
                    {
                        // For isgzmember "1" members, a different openid triggers a rebind with
                        // oper_type "9". Its result is discarded and nothing is thrown, so a
                        // failed rebind still ends in State=true. The cache entry is removed
                        // either way.
                        var res = MemberChangeBind(openid, phone, ClientContext.Current.ShopId, member.memberNo, member.memberNo, "9", string.Empty, sxid);
                        MemberCacheMgr.RemoveCacheMember(member.memberNo);
                    }
                }

                // The returned member is the object read before any rebind, so vch_openid and
                // other bound fields still show the earlier values. A caller needing the new
                // binding must look the member up again; the cache was cleared for that.
                return new APIResult { State = true, Data = member };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("GetMemberInfo Error:",ex);
                return new APIResult { State = false, Msg = ex.Message };
            }
        }




        /// <summary>
        /// 通过memberno 获取会员信息,暂时用于队列服务更新
        /// </summary>
        /// <param name="memberno"></param>
        /// <returns></returns>
        public MemberInfo GetMember(string memberno)
        {
            // Looks a member up by number alone, sending empty openid, mobile and sxid to
            // pr_wct_get_memberinfo and keeping only the first row. A missing member is logged as
            // an error and returned as null. A found member has its discount and calculation
            // fields set before it is returned.
            DynamicParameters param = new DynamicParameters();
            param.Add("openid", "");
            param.Add("mobile", "");
            param.Add("memberno", memberno);
            param.Add("@sxid", "");
            var qrysql = string.Format("pr_wct_get_memberinfo '{0}','{1}','{2}','{3}'", "", "", memberno, "");
            ClientLogger.Info(qrysql);
            MemberInfo memberInfo = Conn.Query<MemberInfo>("[pr_wct_get_memberinfo]", param, null, true, null, CommandType.StoredProcedure).FirstOrDefault();

            if (memberInfo != null)
            {
            }
            else
            {

                ClientLogger.Error("GetMemberNullError", null);
                return null;
            }
            // IsTempMember "1" replaces whatever ch_favourable the procedure returned with "4".
            // Any other value, including null, leaves it unchanged.
            if (memberInfo.IsTempMember == "1")
            {
                //首次会员
                memberInfo.ch_favourable = "4";
            }
            //检查是否为plaza v5，是则新增对应的优惠计算
            if (ClientContext.Current.Isplazav5)
            {
                //v5计算方式
                memberInfo.PCode = "2";
                //属性
                memberInfo.ch_attribute = "2";
            }
            else if (ClientContext.Current.Iscyms3)
            {
                // This branch is reached only when Isplazav5 is false, so with both flags set
                // PCode becomes "2", not "1"; the final else gives "0". Only this overload also
                // forces ch_attribute to "2" under Isplazav5. The four-key GetMember leaves
                // ch_attribute as read.
                memberInfo.PCode = "1";
            }
            else
            {
                memberInfo.PCode = "0";
            }
            return memberInfo;
        }
        /// <summary>
        /// 会员入口
        /// </summary>
        /// <param name="sxid"></param>
        /// <param name="phone"></param>
        /// <param name="memberno"></param>
        /// <param name="openid"></param>
        /// <returns></returns>
        public MemberInfoMini GetMemberMini(string sxid, string phone, string memberno, string openid)
        {
            // Returns null without touching the database when all four keys are null or empty, and
            // also when the procedure yields no row. RechargeOrPay treats either null as a lookup
            // failure.
            if (string.IsNullOrEmpty(sxid) && string.IsNullOrEmpty(phone) && string.IsNullOrEmpty(memberno) && string.IsNullOrEmpty(openid))
                return null;

            DynamicParameters param = new DynamicParameters();
            // Parameter names and arguments are paired as written: the openid parameter receives
            // sxid and the @sxid parameter receives openid. The logged call lists them in the same
            // argument order.
            param.Add("openid", sxid);
            param.Add("mobile", phone);
            param.Add("memberno", memberno);
            param.Add("@sxid", openid);
            var qrysql = "";
            // Under Iscyms3 the franchise number is added as a fifth parameter and appears in the
            // logged call. Otherwise the procedure receives four arguments.
            if (ClientContext.Current.Iscyms3)
            {
                param.Add("@franchiseesNo", ClientContext.Current.FracnchNo);
                qrysql = string.Format("pr_wct_get_memberinfo_change  '{0}','{1}','{2}','{3}','{4}'", sxid, phone, memberno, openid, ClientContext.Current.FracnchNo);
            }
            else
            {
                qrysql = string.Format("pr_wct_get_memberinfo_change  '{0}','{1}','{2}','{3}'", sxid, phone, memberno, openid);
            }
            ClientLogger.Info(qrysql);
            // Only the first row is kept, even if the procedure returns several members for the
            // given keys.
            MemberInfoMini memberInfo = Conn.Query<MemberInfoMini>("pr_wct_get_memberinfo_change", param, null, true, null, CommandType.StoredProcedure).FirstOrDefault();

            if (memberInfo != null)
            {
                // money and vch_realamount are stored encrypted. Decrypting them into amount and
                // realamount lets RechargeOrPay add a recharge to the current balances.
                // RechargeOrPay also passes the still-encrypted money string on as pre_amount.
                memberInfo.amount = DESHelper.MemAmountDecrypt(memberInfo.money);
                memberInfo.realamount = DESHelper.MemAmountDecrypt(memberInfo.vch_realamount);
            }
            else
            {

                ClientLogger.Error("GetMemberMiniNullError", null);
                return null;
            }

            return memberInfo;
        }
        /// <summary>
        /// 会员入口
        /// </summary>
        /// <param name="sxid"></param>
        /// <param name="phone"></param>
        /// <param name="memberno"></param>
        /// <param name="openid"></param>
        /// <returns></returns>
        public MemberInfo GetMember(string sxid, string phone, string memberno, string openid)
        {
            // Unlike GetMemberMini, all-empty keys produce a new empty MemberInfo rather than
            // null, while a lookup that finds nothing produces null. Callers must handle both
            // outcomes. No balances are decrypted in this overload.
            if (string.IsNullOrEmpty(sxid) && string.IsNullOrEmpty(phone) && string.IsNullOrEmpty(memberno) && string.IsNullOrEmpty(openid))
                return new MemberInfo();

            DynamicParameters param = new DynamicParameters();
            param.Add("openid", sxid);
            param.Add("mobile", phone);
            param.Add("memberno", memberno);
            param.Add("@sxid", openid);
            var qrysql = string.Format("pr_wct_get_memberinfo '{0}','{1}','{2}','{3}'", sxid, phone, memberno, openid);
            ClientLogger.Info(qrysql);
            // Runs the same procedure as GetMember(memberno), but with all four keys from the
            // caller. As in GetMemberMini, sxid goes to the openid parameter and openid to @sxid.
            MemberInfo memberInfo = Conn.Query<MemberInfo>("[pr_wct_get_memberinfo]", param, null, true, null, CommandType.StoredProcedure).FirstOrDefault();

            if (memberInfo != null)
            {
            }
            else
            {

                ClientLogger.Error("GetMemberNullError", null);
                return null;
            }
            // Same rules as the number-only overload: a temporary member gets ch_favourable "4",
            // and PCode is "2", "1" or "0" by the same flag precedence. ch_attribute is never set
            // here.
            if (memberInfo.IsTempMember == "1")
            {
                //首次会员
                memberInfo.ch_favourable = "4";
            }
            //检查是否为plaza v5，是则新增对应的优惠计算
            if (ClientContext.Current.Isplazav5)
            {
                //v5计算方式
                memberInfo.PCode = "2";
            }
            else if (ClientContext.Current.Iscyms3)
            {
                memberInfo.PCode = "1";
            }
            else
            {
                memberInfo.PCode = "0";
            }
            return memberInfo;
        }

        /// <summary>
        /// 会员自动注册  该存储过程会自动判断非微信注册还是微信注册
        /// </summary>
        /// <param name="loginViewModel"></param>
        public bool Regist(LoginViewModel loginViewModel)
        {
            try
            {
                // Normalises input first. An empty BranchNo becomes "0000", and NickName is cut to
                // its first 20 characters, so a 25-character name keeps characters 0 to 19. Both
                // changes are made on the caller's LoginViewModel. A null NickName makes Length
                // throw, which the catch turns into false.
                if (string.IsNullOrEmpty(loginViewModel.BranchNo)) loginViewModel.BranchNo = "0000";
                if (loginViewModel.NickName.Length > 20) loginViewModel.NickName = loginViewModel.NickName.Substring(0, 20);
                DynamicParameters param = new DynamicParameters();
                // The same flow_no Guid is passed to both procedures. The processing call can then
                // refer to the record that the first call wrote.
                Guid flow_no = Guid.NewGuid();
                param.Add("flow_no", flow_no);
                param.Add("shopid", ShopId);
                param.Add("card_id", loginViewModel.PhoneNo);

                //新增优惠卡注册转6.0，传入微信openid
                if (loginViewModel.OperType == "9")
                {
                    param.Add("openid", loginViewModel.OpenId);
                }
                else
                {
                    // For every OperType other than "9", the SXId is sent in the openid slot.
                    param.Add("openid", loginViewModel.SXId);
                }


                param.Add("vip_name", loginViewModel.NickName);
                param.Add("birthday", loginViewModel.Birthday);
                // Sex "1" maps to the first label; any other value, including null or empty, maps
                // to the second.
                param.Add("vip_sex", loginViewModel.Sex == "1"?"男":"女");
                param.Add("mobile", loginViewModel.PhoneNo);
                param.Add("oper_type", loginViewModel.OperType);
                // ch_ver is fixed at 1 for every registration.
                param.Add("ch_ver", 1);
                param.Add("branch_no", loginViewModel.BranchNo);
                // Under plaza v5 the card type is fixed to "WX" with an empty password, and the
                // branch to "0000".
                if (ClientContext.Current.Isplazav5)
                {
                    loginViewModel.BranchNo = "0000";
                    // Dapper's DynamicParameters keeps a single entry per name, so adding
                    // branch_no again replaces the value added a few lines earlier.
                    param.Add("branch_no", loginViewModel.BranchNo);
                    param.Add("card_type", "WX");
                    param.Add("vip_pass", "");
                    // The log text repeats the openid choice made for the parameter above, so the
                    // logged call shows the value actually sent.
                    var logsql = $"pr_wxsf_member_bind_write_mid_wct '{flow_no}','{ShopId}','{(loginViewModel.OperType == "9" ? loginViewModel.OpenId : loginViewModel.SXId)}','{loginViewModel.PhoneNo}','{loginViewModel.NickName}','{loginViewModel.Birthday}','{(loginViewModel.Sex == "1" ? "男" : "女")}','WX','','{loginViewModel.PhoneNo}','{loginViewModel.OperType}',1,'{loginViewModel.BranchNo}'";

                    ClientLogger.Info(logsql);

                }
                else
                {
                    // This log line lists the phone and openid values in a different order from
                    // the plazav5 one and omits card type and password, which are not added to the
                    // parameters on this path.
                    var logsql = $"pr_wxsf_member_bind_write_mid_wct '{flow_no}','{ShopId}','{loginViewModel.PhoneNo}','{ (loginViewModel.OperType == "9" ? loginViewModel.OpenId : loginViewModel.SXId)}','{loginViewModel.NickName}','{loginViewModel.Birthday}','{(loginViewModel.Sex == "1" ? "男" : "女")}','{loginViewModel.PhoneNo}','{loginViewModel.OperType}',1,'{loginViewModel.BranchNo}'";

                    ClientLogger.Info(logsql);
                }
                // The write step runs only after the matching log line, so the attempted call is
                // logged even when the procedure throws.
                Conn.Execute("pr_wxsf_member_bind_write_mid_wct", param, null, null, CommandType.StoredProcedure);


                //充值
                string ls_card_amt = DESHelper.MemAmountEncrypt(0M);
                DynamicParameters param2 = new DynamicParameters();
                param2.Add("flow_no", flow_no);
                param2.Add("card_id", loginViewModel.PhoneNo);
                param2.Add("oper_type", loginViewModel.OperType);
                param2.Add("card_amount", ls_card_amt);
                // EmpNo is sent as vch_markid, while OldMmberNo and OpenId pass through unchanged
                // as oldmemberno and wx_sub_openid.
                param2.Add("vch_markid", loginViewModel.EmpNo);

                param2.Add("oldmemberno", loginViewModel.OldMmberNo);
                param2.Add("wx_sub_openid", loginViewModel.OpenId);

        
                if (ClientContext.Current.Iscyms3)
                {
                    // Under Iscyms3 the franchise number is added as an extra parameter and to the
                    // logged call.
                    param2.Add("@franchiseesNo", ClientContext.Current.FracnchNo);
                    var logsql = $"pr_wxsf_member_bind_proc_mid_wct '{flow_no}','{loginViewModel.PhoneNo}','{loginViewModel.OperType}','{ls_card_amt}','{loginViewModel.EmpNo}','{loginViewModel.OldMmberNo}','{loginViewModel.OpenId}','{ClientContext.Current.FracnchNo}'";
                    ClientLogger.Info(logsql);
                }
                else
                {
                    var logsql = $"pr_wxsf_member_bind_proc_mid_wct '{flow_no}','{loginViewModel.PhoneNo}','{loginViewModel.OperType}','{ls_card_amt}','{loginViewModel.EmpNo}','{loginViewModel.OldMmberNo}','{loginViewModel.OpenId}'";
                    ClientLogger.Info(logsql);
                }
                // The two procedure calls do not share a transaction. If this second call throws,
                // the first step's write stays in place, and the method logs the error and returns
                // false.
                Conn.Execute("pr_wxsf_member_bind_proc_mid_wct", param2, null, null, CommandType.StoredProcedure);
                return true;
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wxsf_member_bind_proc_mid_wct", ex);
                return false;
            }
        }

        /// <summary>
        /// 获取赠送额度及优惠券数量
        /// </summary>
        /// <param name="memberno"></param>
        /// <param name="branchNo"></param>
        /// <param name="floatRecharge_amount"></param>
        /// <returns></returns>
        public APIResult GetDepositPresent(string memberno,string branchNo, decimal floatRecharge_amount)
        {
            try
            {
                //优惠金额：就是赠送余额，优惠券的类型和数量（面值）
                DynamicParameters param = new DynamicParameters();
                param.Add("memberno", memberno);
                param.Add("@branchNo", branchNo);
                // @UseScopeInverse is always 1 here, and branchNo and the recharge amount are
                // passed as given.
                param.Add("@UseScopeInverse", 1);//客户端 各店通用
                param.Add("@floatRecharge_amount", floatRecharge_amount);
                ClientLogger.Info($"执行pr_wxsf_member_deposit_present '{memberno}','{branchNo}','1',{floatRecharge_amount}");
                // Returns every row the procedure yields as MemberDepositPresent items. An empty
                // set is still State=true with an empty sequence.
                var list = Conn.Query<MemberDepositPresent>("pr_wxsf_member_deposit_present", param, null, true, null, CommandType.StoredProcedure);
                return new APIResult { State = true, Data = list };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wxsf_member_deposit_present", ex);
                return new APIResult { State = false, Msg = ex.Message };
            }
        }

        /// <summary>
        /// 获取赠送额度及优惠券数量 有VW预览
        /// </summary>
        /// <param name="depositno"></param>
        /// <returns></returns>
        public APIResult GetDepositPresentPreView(string depositno)
        {
            try
            {
                //优惠金额：就是赠送余额，优惠券的类型和数量（面值）
                DynamicParameters param = new DynamicParameters();
                // The preview is keyed only by the deposit number and carries no member or branch.
                param.Add("@ch_depositno", depositno);
                ClientLogger.Info($"pr_wxsf_member_deposit_present_preview '{depositno}'");
                var list = Conn.Query<MemberDepositPresent>("pr_wxsf_member_deposit_present_preview", param, null, true, null, CommandType.StoredProcedure);
                return new APIResult { State = true, Data = list };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wxsf_member_deposit_present_preview", ex);
                return new APIResult { State = false, Msg = ex.Message };
            }
        }


        /// <summary>
        /// 获取充值赠送金额
        /// </summary>
        /// <param name="memberno"></param>
        /// <param name="amount"></param>
        /// <returns>赠送金额</returns>
        public APIResult GetPresent(string memberno, decimal amount)
        {
            try
            {
                // The logged SQL is formatted text, while the executed query binds memberno and
                // amount as parameters. A null memberno is sent as an empty string.
                var sql = string.Format("SELECT dbo.f_get_deposit_present('{0}',{1},NULL)", memberno, amount);
                ClientLogger.Info(sql);
                var presentstr = Conn.ExecuteScalar<string>("SELECT dbo.f_get_deposit_present(@memberno,@amount,NULL)", new { memberno = memberno ?? "", amount });
                // A null or empty result returns the integer 0 as Data. A found value is returned
                // as a string, so the runtime type of Data differs between the two outcomes.
                if (string.IsNullOrEmpty(presentstr)) return new APIResult { State = true, Data = 0 };

                // The function's result is pipe-separated and only the first field is used, so
                // "20|5" yields "20". A value without a pipe is returned whole.
                string[] retarray = presentstr.Split(new char[] { '|' });
                string present_amount = retarray[0];

                return new APIResult { State = true, Data = present_amount };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("f_get_deposit_present", ex);
                return new APIResult { State = false, Msg = ex.Message };
            }
        }

        /// <summary>
        /// Records a recharge in two steps. A write procedure stores the raw transaction, then a
        /// processing procedure applies the new encrypted balances. The member's current balances
        /// come from GetMemberMini, so the lookup must succeed before anything is written.
        /// wx_flow_no serves as the flow number for both steps and is returned as Data on success.
        /// </summary>
        public APIResult RechargeOrPay(string branchno, string sxid, string phoneno, decimal amount, decimal present_amount, string wx_flow_no, string tableno, string MarketingPlanNo, int OtherPresentID, string pay_way, string oper_type, string memberno)
        {
            /*
            先算出扎账总额=金额+赠送额度
            再算出实际金额=金额
            记录金额，生成交易流水记录
            */
            try
            {
                //扎账总额
                decimal receipt = amount + present_amount;
                //实际金额
                decimal real_amount = amount;
                //生成一个四位随机数
                Random random = new Random();
                int voucher_no = random.Next(0, 10000);
                // flow_no and wx_flow_no carry the same caller-supplied value into the write
                // procedure.
                string flow_no = wx_flow_no;
                MemberInfoMini memberInfo = null;
                // A non-empty memberno takes priority. Only when it is null or empty are sxid and
                // phoneno used, each search sending empty strings for the other keys. Either
                // failed lookup returns before any procedure runs.
                if (!string.IsNullOrEmpty(memberno))
                {
                    memberInfo = GetMemberMini("", "", memberno, "");
                    if (memberInfo == null)
                    {
                        ClientLogger.Info($"充值失败——GetMember失败：{sxid},{phoneno},{memberno}");
                        return new APIResult() { State = false, Msg = $"充值失败——GetMember失败,会员号：{memberno}" };
                    }
                }

                else
                {
                    memberInfo = GetMemberMini(sxid, phoneno, "", "");
                    if (memberInfo == null)
                    {
                        ClientLogger.Info($"充值失败——GetMember失败：{sxid},{phoneno},{memberno}");
                        return new APIResult() { State = false, Msg = $"充值失败——GetMember失败，手机号:{phoneno}" };
                    }
                }
                DynamicParameters param = new DynamicParameters();


                param.Add("flow_no", flow_no);
                // The card id comes from the lookup result, not from the memberno argument, so a
                // sxid/phone lookup still writes the member number that was found.
                param.Add("card_id", memberInfo.memberno);
                param.Add("oper_type", oper_type);
                param.Add("oper_date", DateTime.Now);
                // amt carries the credited total and receipt_amt the amount actually paid. For
                // example, amount 100 with present_amount 20 gives amt 120 and receipt_amt 100.
                param.Add("amt", receipt);
                param.Add("receipt_amt", real_amount);
                param.Add("wx_flow_no", wx_flow_no);
                param.Add("branch_no", branchno);
                param.Add("is_proc", "0");
                param.Add("ch_ver", "1");

                //支付方式
                var ls_paymode = pay_way;

                param.Add("paymode", ls_paymode);

                ClientLogger.Info($"branchno:{branchno} 执行:pr_wxsf_member_charge_write_mid_wct '{flow_no}','{memberInfo.memberno}','{oper_type}','0','{DateTime.Now}',{receipt},{real_amount},'{wx_flow_no}','{branchno}','0','1','{ls_paymode}'");
                Conn.Execute("pr_wxsf_member_charge_write_mid_wct", param, null, null, CommandType.StoredProcedure);

                // New balances: with a current amount of 50, realamount of 40, amount of 100 and
                // present of 20, card_amount encrypts 170 (50+100+20) and card_receiptamount
                // encrypts 140 (40+100). The present raises only the total balance, not the real
                // one.
                decimal ld_amount = memberInfo.amount; //当前余额
                                                       //充值记录的余额加上本次充值记录
                string amt = DESHelper.MemAmountEncrypt(ld_amount + amount + present_amount);
                //实际余额
                string receipt_amt = DESHelper.MemAmountEncrypt(memberInfo.realamount + amount);
                // An empty encryption result stops before the processing step. By then the write
                // procedure has already run.
                if (string.IsNullOrEmpty(amt) || string.IsNullOrEmpty(receipt_amt))
                {
                    ClientLogger.Info("加解密异常：余额加密失败");
                    return new APIResult { State = false, Msg = "充值失败，余额加密失败！" };
                }
                DynamicParameters param2 = new DynamicParameters();
                param2.Add("flow_no", flow_no);
                param2.Add("card_id", memberInfo.memberno);
                param2.Add("oper_type", "0");
                param2.Add("card_amount", amt);
                param2.Add("card_receiptamount", receipt_amt);
                // The previous plain balances go in as num_amount and num_receiptamount, and the
                // previous encrypted money string as pre_amount, next to the new encrypted values.
                param2.Add("num_amount", memberInfo.amount);
                param2.Add("num_receiptamount", memberInfo.realamount);
                param2.Add("vch_salebranchno", branchno);
                string ls_booth_id = "";
                // A table number is qualified by branch, so branch 0001 and table A3 give
                // "0001_A3". Without a table the value sent is empty. The log line shows the raw
                // tableno.
                if (!string.IsNullOrEmpty(tableno))
                    ls_booth_id = branchno + "_" + tableno;
                param2.Add("tableno", ls_booth_id);
                param2.Add("MarketingPlanNo", MarketingPlanNo);
                param2.Add("OtherPresentID", OtherPresentID);
                param2.Add("pre_amount", memberInfo.money);
                ClientLogger.Info($"branchno:{branchno} 执行pr_wxsf_member_charge_proc_mid_wct '{flow_no}','{memberInfo.memberno}','0','{amt}','{receipt_amt}',{memberInfo.amount},{memberInfo.realamount},'{branchno}','{tableno}','{MarketingPlanNo}',{OtherPresentID},'{memberInfo.money}' ");

                IDataReader reader = null;
                // This inner try covers only the processing step. Its catch logs under both
                // procedure names and returns the exception message, as the outer one does for
                // earlier failures.
                try
                {
                    reader = Conn.ExecuteReader("pr_wxsf_member_charge_proc_mid_wct", param2, null, null, CommandType.StoredProcedure);
                    string retcode = "";
                    string retmess = "";
                    // Same last-row rule as BuyPlusMember: only "N" fails, so an empty result set
                    // counts as success and returns flow_no.
                    while (reader.Read())
                    {
                        retcode = reader.GetString(0);
                        retmess = reader.GetString(1);
                    }
                    reader.Close();
                    ClientLogger.Info(string.Format("pr_wxsf_member_charge_proc_mid_wct执行结果 retcode:{0} retmess:{1}", retcode, retmess));
                    if (retcode == "N")
                    {
                        return new APIResult() { State = false, Msg = retmess };
                    }
                    return new APIResult { State = true, Data = flow_no };
                }
                catch (Exception ex)
                {
                    ClientLogger.Error("pr_wxsf_member_charge_write_mid_wct||pr_wxsf_member_charge_proc_mid_wct", ex);
                    return new APIResult { State = false, Msg = ex.Message };
                }
            }

            catch (Exception ex)
            {
                ClientLogger.Error("pr_wxsf_member_charge_write_mid_wct||pr_wxsf_member_charge_proc_mid_wct", ex);
                return new APIResult { State = false, Msg = ex.Message };
            }
        }

        /// <summary>
        /// 第二轮积分计算
        /// </summary>
        /// <param name="memberno"></param>
        /// <param name="ldec_point_all"></param>
        /// <returns></returns>
        public APIResult GetPointSecond(string memberno, decimal ldec_point_all)
        {

            // When ProductCode is "isscyms3", no points are computed and 0 is returned. Every path
            // of this method reports State=true.
            if (ClientContext.Current.ProductCode == "isscyms3")
            {
                return new APIResult { State = true, Data = 0 };
            }
            try
            {
                // In HelperMode "3" the first-round points pass through unchanged. A zero input
                // skips the database call.
                if (ClientContext.Current.HelperMode == "3")
                    return new APIResult { State = true, Data = ldec_point_all };
                if (ldec_point_all != 0)
                {
                    var sql = string.Format("select dbo.f_save_clear_point_calc_mul('{0}','{1}')", memberno, ldec_point_all);
                    ClientLogger.Info(sql);
                    // The point value is bound as its string form, and the scalar result replaces
                    // ldec_point_all, which is then returned and logged.
                    ldec_point_all = Conn.ExecuteScalar<decimal>("select dbo.f_save_clear_point_calc_mul(@memberno,@point)", new { memberno = memberno ?? "", point = ldec_point_all.ToString() });
                    ClientLogger.Info("第二轮计算出的积分：" + ldec_point_all.ToString());
                }
                return new APIResult { State = true, Data = ldec_point_all };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("f_save_clear_point_calc_mul", ex);
                // On failure, the value from before the failed call is returned with State=true. A
                // caller cannot tell a database error from a real result; the error appears only
                // in the log.
                return new APIResult { Data = ldec_point_all, State = true };
            }
        }

        /// <summary>
        /// 第一轮积分计算
        /// </summary>
        /// <param name="tableno"></param>
        /// <param name="billno"></param>
        /// <param name="payno"></param>
        /// <param name="memberJson"></param>
        /// <param name="payamount"></param>
        /// <returns></returns>
        public APIResult GetPointFirst(string tableno, string billno, string payno, string memberJson, decimal payamount)
        {

            // Returns 0 without calculating for ProductCode "isscyms3". Every path reports
            // State=true, and the catch also yields 0.
            if (ClientContext.Current.ProductCode == "isscyms3")
            {
                return new APIResult { State = true, Data = 0 };
            }
            try
            {

                // memberJson must deserialize to a MemberInfo. A null or malformed value ends in
                // the catch, which returns 0 points.
                MemberInfo member = JsonConvert.DeserializeObject<MemberInfo>(memberJson);
                decimal point = 0;
                // Only ch_area_flag "1", "2" or "4" leads to a calculation; any other flag leaves
                // point at 0 without a database call.
                if (member.ch_area_flag == "1" || member.ch_area_flag == "2" || member.ch_area_flag == "4")
                {
                    // Thirteen arguments, in the order the scalar function takes them: a literal
                    // 0, the order identifiers, then the member's calculation fields. With
                    // Isissrestv8, the member's pointRule replaces typeno as the sixth argument.
                    var args = new object[] { 0, tableno, billno, payno, member.memberNo, ClientContext.Current.Isissrestv8 ? member.pointRule : member.typeno, member.ch_area_flag, member.ch_calc_type, member.num_amount, member.int_calc_time, member.int_calc, member.ch_spec_calc, member.ch_int_calc };
                    var sql = string.Format("select dbo.f_wct_clear_point_calc('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}','{10}','{11}','{12}'", args);
                    var query = "select dbo.f_wct_clear_point_calc(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12";
                    DynamicParameters param = new DynamicParameters();
                    // Every argument is converted to a string and bound as p0 to p12, matching the
                    // placeholders in query. The log line quotes the same values into text
                    // instead.
                    for (int i = 0; i < args.Length; i++)
                        param.Add("p" + i, Convert.ToString(args[i]));
                    // Isplazav5 appends payamount as a fourteenth argument, p13. The closing
                    // parenthesis is added only after this step, so both strings end correctly
                    // with or without the extra argument.
                    if (ClientContext.Current.Isplazav5)
                    {
                        sql += $",'{payamount}'";
                        query += ",@p13";
                        param.Add("p13", payamount.ToString());
                    }
                    sql += ")";
                    query += ")";

                    ClientLogger.Info("执行 " + sql);
                    point = Conn.ExecuteScalar<decimal>(query, param);
                }
                ClientLogger.Info("第一轮积分：" + point.ToString());
                return new APIResult { Data = point, State = true };


            }
            catch (Exception ex)
            {
                ClientLogger.Error("f_wct_clear_point_calc", ex);
                return new APIResult { Data = 0, State = true };
            }
        }


        /// <summary>
        /// 2019-02-12 由于老的存储过程已经存在过久，现在改用sql语句计算，但是如果脱离了订单，则还是会沿用老的存储过程的计算方式
        /// </summary>
        /// <param name="payno"></param>
        /// <param name="memberJson"></param>
        /// <param name="dishTyoeCalcJson"></param>
        /// <returns></returns>
        public APIResult GetPointFirstBySeries(string payno, string memberJson, string dishTyoeCalcJson)
        {

            // Handles ch_area_flag "3" and "5", which GetPointFirst does not. For a given member,
            // at most one of the two methods computes non-zero points. ProductCode "isscyms3"
            // again short-circuits to 0.
            if (ClientContext.Current.ProductCode == "isscyms3")
            {
                return new APIResult { State = true, Data = 0 };
            }
            try
            {
                MemberInfo member = JsonConvert.DeserializeObject<MemberInfo>(memberJson);
                // The dish-type list is deserialized before the flag check, so a malformed
                // dishTyoeCalcJson fails even for members that would get 0.
                var DishTyoeCalcs = JsonConvert.DeserializeObject<List<DishTyoeCalc>>(dishTyoeCalcJson);
                decimal ldec_point_all = 0;
                if (member.ch_area_flag == "3" || member.ch_area_flag == "5")
                {
                    decimal score = 0;
                    // Calls the scalar function once per DishTyoeCalc entry and sums the results;
                    // entries scoring 5 and 7.5 give 12.5. An exception in any iteration discards
                    // the partial sum, and the catch returns 0 with State=true.
                    DishTyoeCalcs.ForEach(p =>
                    {
                        // Eight arguments per entry: the pay number, the entry's type and amount
                        // and calc value, then four member fields, each bound as a string p0 to
                        // p7.
                        var args = new object[] { payno, p.ch_type, p.num_amount, p.num_calc, member.ch_spec_calc, member.ch_calc_type, member.ch_area_flag, member.ch_int_calc };
                        var sql = string.Format("select dbo.f_wct_clear_point_calc_type('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}')", args);
                        ClientLogger.Info(sql);
                        DynamicParameters calcParam = new DynamicParameters();
                        for (int i = 0; i < args.Length; i++)
                            calcParam.Add("p" + i, Convert.ToString(args[i]));
                        score = Conn.ExecuteScalar<decimal>("select dbo.f_wct_clear_point_calc_type(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7)", calcParam);
                        ldec_point_all += score;
                        ClientLogger.Info("score:" + score + "||ldec_point_all:" + ldec_point_all);
                    });
                }
                ClientLogger.Info("第一轮积分：" + ldec_point_all.ToString());
                return new APIResult { Data = ldec_point_all, State = true };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("f_wct_clear_point_calc_type", ex);
                return new APIResult { Data = 0, State = true };
            }
        }

        /// <summary>
        /// 获取折扣大类信息 2019-02-12 彻底沿用折扣大类来计算积分的方式
        /// </summary>
        /// <param name="typeno"></param>
        /// <returns></returns>
        public APIResult GetPointSeriesType(string typeno)
        {

            if (ClientContext.Current.ProductCode == "isscyms3")
            {
                return new APIResult { State = true, Data = 0 };
            }
            try
            {
                // hqflag is "N" in HelperMode "3" and "Y" otherwise; the same mapping recurs
                // across this class. ProductCode "isscyms3" returns 0 before this point.
                var hqflag = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
                DynamicParameters param = new DynamicParameters();
                param.Add("typeno", typeno);
                param.Add("hqflag", hqflag);
                ClientLogger.Info($"pr_wct_point_series_type '{typeno}','{hqflag}'");
                List<DishTyoeCalc> list = Conn.Query<DishTyoeCalc>("pr_wct_point_series_type", param, null, true, null, CommandType.StoredProcedure).ToList();
                return new APIResult { State = true, Data = list };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_point_series_type", ex);
                // On failure State stays true and Data is the string "[]" rather than a list, so
                // Data's type differs from the success case.
                return new APIResult { State = true, Data = "[]" };
            }
        }

        /// <summary>
        /// 批量支入积分
        /// </summary>
        /// <param name="payno"></param>
        /// <param name="memberno"></param>
        /// <param name="point"></param>
        /// <param name="branchno"></param>
        /// <param name="amount"></param>
        /// <returns></returns>
        public APIResult CheckOutPoint(string payno, string memberno, decimal point, string branchno, decimal amount)
        {
            // With ProductCode "isscyms3" nothing is posted, and the method reports success with
            // Data 0.
            if (ClientContext.Current.ProductCode == "isscyms3")
            {
                return new APIResult { State = true, Data = 0 };
            }

            //重新开启连接
            Conn.Close();
            // The connection is closed and reopened outside the try, so a failure to open
            // propagates to the caller. The transaction then covers the single posting call.
            Conn.Open();
            var tran = Conn.BeginTransaction();

            try
            {

                var hqFlag = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
                DynamicParameters param = new DynamicParameters();
                param.Add("@payno", payno);
                param.Add("@memberno", memberno);
                param.Add("@point", point);
                param.Add("@as_hqflag", hqFlag);
                // as_type is fixed at "2" for checkout postings, and hqFlag follows the HelperMode
                // mapping.
                param.Add("@as_type", "2");
                param.Add("@as_branchno", branchno);
                param.Add("@ldec_amt", amount);
                IDataReader reader = Conn.ExecuteReader("pr_wct_m_checkout_point", param, tran, null, CommandType.StoredProcedure);

                string retcode = "";
                string retmess = "";
                while (reader.Read())
                {
                    retcode = reader.GetString(0);
                    retmess = reader.GetString(1);
                }
                // Closing the reader before Commit or Rollback frees the connection for those
                // calls.
                reader.Close();

                ClientLogger.Info($"pr_wct_m_checkout_point '{payno}','{memberno}',{point},'{hqFlag}','{"2"}','{branchno}',{amount} 结果：retcode:{retcode}:message:{retmess}");
                // "N" rolls back and returns the procedure's message; anything else, including an
                // empty result, commits. The finally block then leaves Conn closed.
                if (retcode == "N")
                {
                    tran.Rollback();
                    return new APIResult { State = false, Msg = retmess };


                }
                tran.Commit();
                return new APIResult { State = true };

            }
            catch (Exception ex)
            {
                tran.Rollback();
                ClientLogger.Error("pr_wct_m_checkout_point", ex);
                return new APIResult { State = false, Msg = ex.Message };
            }
            finally
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// 新增积分记录
        /// 2018-10-27 添加存储过程 用于进行积分纪录扩展
        /// </summary>
        /// <param name="branchno"></param>
        /// <param name="memberno"></param>
        /// <param name="num_point"></param>
        /// <param name="cardno"></param>
        /// <param name="payno"></param>
        /// <returns></returns>
        public void AddMemberPointRecord(string branchno, string memberno, decimal num_point, string cardno, string payno)
        {
            // Does nothing for ProductCode "isscyms3" or in HelperMode "3"; otherwise it writes
            // one point record. Errors are logged and swallowed, and the method returns nothing,
            // so the caller cannot see a failed insert. branchno appears only in the log line.
            if(ClientContext.Current.ProductCode=="isscyms3")
            {
                return;
            }
            try
            {
                var hqFlag = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
                if (hqFlag == "N") return;
                DynamicParameters param = new DynamicParameters();
                param.Add("@vch_memberno", memberno);
                param.Add("@ch_payno", payno);
                param.Add("@num_point", num_point);
                param.Add("@vch_cardno", cardno);
                ClientLogger.Info($"branchno:{branchno} 执行pr_wct_add_t_mhq_point '{memberno}', '{payno}', '{num_point}'");
                Conn.Execute("pr_wct_add_t_mhq_point", param, null, null, CommandType.StoredProcedure);
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_add_t_mhq_point", ex);
            }
        }

        /// <summary>
        /// 充值查询 
        /// </summary>
        /// <param name="memberno"></param>
        /// <returns></returns>
        public APIResult GetDepositlList(string memberno, int pageIndex, int pageSize)
        {
            try
            {
                // Only records after the same moment one month earlier are requested. AddMonths
                // clamps to month end, so a call on the 31st of a month that follows a 30-day
                // month uses that earlier month's 30th. pageIndex and pageSize pass through
                // unchanged.
                var cutoutTime = DateTime.Now.AddMonths(-1);
                var hqFlag = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
                DynamicParameters param = new DynamicParameters();
                param.Add("@memberno", memberno);
                param.Add("@as_hqflag", hqFlag);
                param.Add("@operdate", cutoutTime);
                param.Add("@pageIndex", pageIndex);
                param.Add("@pageSize", pageSize);
                ClientLogger.Info($"pr_wct_get_member_depositlist '{memberno}', '{hqFlag}', '{cutoutTime}',{pageIndex},{pageSize}");
                var list = Conn.Query<DepositPay>("pr_wct_get_member_depositlist", param, null, true, null, CommandType.StoredProcedure);
                return new APIResult { State = true, Data = list };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_get_member_depositlist", ex);
                return new APIResult { State = false, Msg = ex.Message };
            }
        }


        /// <summary>
        /// 充值消费查询 
        /// </summary>
        /// <param name="memberno"></param>
        /// <returns></returns>
        public APIResult GetDepositlPayList(string memberno, int pageIndex, int pageSize)
        {
            try
            {
                // Same one-month cutoff, HQ flag and paging as GetDepositlList, applied to the
                // deposit-and-payment listing.
                var cutoutTime = DateTime.Now.AddMonths(-1);
                var hqFlag = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
                DynamicParameters param = new DynamicParameters();
                param.Add("@memberno", memberno);
                param.Add("@as_hqflag", hqFlag);
                param.Add("@operdate", cutoutTime);
                param.Add("@pageIndex", pageIndex);
                param.Add("@pageSize", pageSize);
                ClientLogger.Info($"pr_wct_get_member_deposit_pay_list '{memberno}', '{hqFlag}', '{cutoutTime}',{pageIndex},{pageSize}");
                var list = Conn.Query<DepositPay>("pr_wct_get_member_deposit_pay_list", param, null, true, null, CommandType.StoredProcedure);
                return new APIResult { State = true, Data = list };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_get_member_deposit_pay_list", ex);
                return new APIResult { State = false, Msg = ex.Message };
            }
        }

        /// <summary>
        /// 积分查询
        /// </summary>
        /// <param name="memberno"></param>
        /// <returns></returns>
        public APIResult GetPointList(string memberno, int pageIndex, int pageSize)
        {
            try
            {
                // Same one-month cutoff, HQ flag and paging as GetDepositlList, applied to point
                // records mapped onto Point.
                var cutoutTime = DateTime.Now.AddMonths(-1);
                var hqFlag = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
                DynamicParameters param = new DynamicParameters();
                param.Add("@memberno", memberno);
                param.Add("@as_hqflag", hqFlag);
                param.Add("@operdate", cutoutTime);
                param.Add("@pageIndex", pageIndex);
                param.Add("@pageSize", pageSize);
                ClientLogger.Info($"pr_wct_get_member_pointlist '{memberno}', '{hqFlag}', '{cutoutTime}',{pageIndex},{pageSize}");
                var list = Conn.Query<Point>("pr_wct_get_member_pointlist", param, null, true, null, CommandType.StoredProcedure);
                return new APIResult { State = true, Data = list };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_get_member_pointlist", ex);
                return new APIResult { State = false, Msg = ex.Message };
            }
        }

        /// <summary>
        /// 获取总店信息
        /// </summary>
        /// <returns></returns>
        public APIResult GetCompanyInfo()
        {
            try
            {
                // Runs with no parameters and keeps the first row. No row gives State=true with
                // null Data.
                var companyinfo = Conn.Query<ClientHQConfigModel>("pr_wct_companyinfo_get", null, null, true, null, CommandType.StoredProcedure).FirstOrDefault();
                return new APIResult { State = true, Data = companyinfo };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_companyinfo_get", ex);
                return new APIResult { State = false, Msg = ex.Message };
            }
        }



        /// <summary>
        /// 发送优惠券
        /// </summary>
        /// <param name="memberno"></param>
        /// <param name="vch_ticketname"></param>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        /// <param name="num"></param>
        /// <param name="ticket_amt"></param>
        /// <param name="num_amt"></param>
        /// <param name="begin_time"></param>
        /// <param name="end_time"></param>
        /// <param name="origin"></param>
        /// <param name="num_buyprice"></param>
        /// <returns></returns>
        public APIResult SendTicket(string memberno, string vch_ticketname, DateTime begin, DateTime end, decimal num, decimal ticket_amt, decimal num_amt, DateTime begin_time, DateTime end_time, string origin, decimal num_buyprice, string ls_mess, string vch_branchno)
        {
            // Ticket issuing runs in its own transaction on a freshly reopened connection, and the
            // finally block leaves Conn closed.
            var tran = default(IDbTransaction);

            try
            {
                //重新开启连接
                Conn.Close();
                Conn.Open();
                tran = Conn.BeginTransaction();

                var hqFlag = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
                DynamicParameters param = new DynamicParameters();
                param.Add("memberno", memberno);
                param.Add("@as_hqflag", hqFlag);
                param.Add("@vch_ticketname", vch_ticketname);
                // Dates are sent as yyyy-MM-dd text and times of day as HH:mm text. Only the date
                // part of begin and end, and only the clock part of begin_time and end_time, reach
                // the procedure; a begin_time at 21:05:30 becomes "21:05".
                param.Add("@begin", begin.ToString("yyyy-MM-dd"));
                param.Add("@end", end.ToString("yyyy-MM-dd"));
                param.Add("@num", num);
                param.Add("@ticket_amt", ticket_amt);
                param.Add("@num_amt", num_amt);
                param.Add("@ls_mess", ls_mess);
                // ch_time is always "0" and send_time always empty on this path.
                param.Add("@ch_time", "0");
                param.Add("@send_time", "");
                param.Add("@begin_time", begin_time.ToString("HH:mm"));
                param.Add("@end_time", end_time.ToString("HH:mm"));
                param.Add("@origin", origin);
                param.Add("@num_buyprice", num_buyprice);
                param.Add("@vch_branchno", vch_branchno);
                ClientLogger.Info($@"EXEC dbo.pr_wct_m_send_ticket
                                                @memberno = '{memberno}', --varchar(30)
                                                @as_hqflag = '{hqFlag}', --varchar(1)
                                                @vch_ticketname = '{vch_ticketname}', --varchar(40)
                                                @begin = '{begin.ToString("yyyy-MM-dd")}', --varchar(10)
                                                @end = '{end.ToString("yyyy-MM-dd")}', --varchar(10)
                                                @num = {num}, --int
                                                @ticket_amt = {ticket_amt}, --numeric
                                                @num_amt = {num_amt}, --numeric
                                                @ls_mess = '{ls_mess}', --varchar(300)
                                                @ch_time = '0', --varchar(1)
                                                @send_time = '', --datetime
                                                @begin_time = '{begin_time.ToString("HH:mm")}', --varchar(5)
                                                @end_time = '{end_time.ToString("HH:mm")}',-- varchar(5)
                                                @origin='{origin}',
                                                @num_buyprice={num_buyprice},
                                                @vch_branchno='{vch_branchno}' ");
                IDataReader reader = Conn.ExecuteReader("pr_wct_m_send_ticket", param, tran, null, CommandType.StoredProcedure);

                string success = "";
                string message = "";
                while (reader.Read())
                {
                    success = reader.GetString(0);
                    message = reader.GetString(1);
                }
                reader.Close();
                ClientLogger.Info($"pr_wct_m_send_ticket结果:success:{success}||message:{message}");
                // "N" rolls back and returns the message; an empty result commits like any other
                // value.
                if (success == "N")
                {
                    tran.Rollback();
                    return new APIResult() { State = false, Msg = message };
                }
                tran.Commit();
                return new APIResult { State = true };
            }
            catch (Exception ex)
            {
                tran.Rollback();
                ClientLogger.Error("pr_wct_m_send_ticket", ex);
                return new APIResult { State = false, Msg = ex.Message };
            }
            finally
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// 赠送共享票给他人
        /// </summary>
        /// <param name="memberno">新用户的会员编号</param>
        /// <param name="vch_ticketname">票称</param>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        /// <param name="num"></param>
        /// <param name="ticket_amt"></param>
        /// <param name="num_amt"></param>
        /// <param name="begin_time"></param>
        /// <param name="end_time"></param>
        /// <param name="origin"></param>
        /// <param name="ticket_type"></param>
        /// <param name="share_ticketno">基础共享票编号</param>
        /// <param name="oldmemberno">赠送人的会员编号</param>
        /// <returns></returns>
        public APIResult SendTicketShare(string memberno, string vch_ticketname, DateTime begin, DateTime end, decimal num, decimal ticket_amt, decimal num_amt, DateTime begin_time, DateTime end_time, string origin, string ticket_type, string share_ticketno, string oldmemberno)
        {
            // Uses the same transaction and result handling as SendTicket, for a shared ticket
            // passed from oldmemberno to memberno. ls_mess is fixed empty, no buy price or branch
            // is sent, and the ticket type and base share ticket number are added.
            var tran = default(IDbTransaction);

            try
            {
                //重新开启连接
                Conn.Close();
                Conn.Open();
                tran = Conn.BeginTransaction();

                var hqFlag = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
                DynamicParameters param = new DynamicParameters();
                param.Add("memberno", memberno);
                param.Add("@as_hqflag", hqFlag);
                param.Add("@vch_ticketname", vch_ticketname);
                param.Add("@begin", begin.ToString("yyyy-MM-dd"));
                param.Add("@end", end.ToString("yyyy-MM-dd"));
                param.Add("@num", num);
                param.Add("@ticket_amt", ticket_amt);
                param.Add("@num_amt", num_amt);
                param.Add("@ls_mess", "");
                param.Add("@ch_time", "0");
                param.Add("@send_time", "");
                param.Add("@begin_time", begin_time.ToString("HH:mm"));
                param.Add("@end_time", end_time.ToString("HH:mm"));
                param.Add("@origin", origin);
                param.Add("@vch_tickettype", ticket_type);
                param.Add("@vch_membernoold", oldmemberno);
                param.Add("@vch_shareticket", share_ticketno);

                ClientLogger.Info($@"EXEC dbo.pr_wct_m_send_ticket_share
                                                @memberno = '{memberno}', --varchar(30)
                                                @as_hqflag = '{hqFlag}', --varchar(1)
                                                @vch_ticketname = '{vch_ticketname}', --varchar(40)
                                                @begin = '{begin.ToString("yyyy-MM-dd")}', --varchar(10)
                                                @end = '{end.ToString("yyyy-MM-dd")}', --varchar(10)
                                                @num = {num}, --int
                                                @ticket_amt = {ticket_amt}, --numeric
                                                @num_amt = {num_amt}, --numeric
                                                @ls_mess = '', --varchar(300)
                                                @ch_time = '0', --varchar(1)
                                                @send_time = '', --datetime
                                                @begin_time = '{begin_time.ToString("HH:mm")}', --varchar(5)
                                                @end_time = '{end_time.ToString("HH:mm")}',-- varchar(5)
                                                @origin='{origin}'
                                                @vch_tickettype = '{ticket_type}',
                                                @vch_membernoold = '{oldmemberno}',
                                                @vch_shareticket = '{share_ticketno}'");
                IDataReader reader = Conn.ExecuteReader("pr_wct_m_send_ticket_share", param, tran, null, CommandType.StoredProcedure);

                string success = "";
                string message = "";
                while (reader.Read())
                {
                    success = reader.GetString(0);
                    message = reader.GetString(1);
                }
                reader.Close();
                ClientLogger.Info($"pr_wct_m_send_ticket结果:success:{success}||message:{message}");
                // "N" rolls back with the message; everything else commits. The log label reuses
                // the single-ticket procedure name.
                if (success == "N")
                {
                    tran.Rollback();
                    return new APIResult() { State = false, Msg = message };
                }
                tran.Commit();
                return new APIResult { State = true };
            }
            catch (Exception ex)
            {
                tran.Rollback();
                ClientLogger.Error("pr_wct_m_send_ticket_share", ex);
                return new APIResult { State = false, Msg = ex.Message };
            }
            finally
            {
                Conn.Close();
            }
        }
        /// <summary>
        /// 获取优惠券
        /// </summary>
        /// <param name="memberno"></param>
        /// <param name="adecamt"></param>
        /// <param name="branchno"></param>
        /// <returns></returns>
        public APIResult GetTikets(string memberno, decimal adecamt, string branchno)
        {
            // Under Isplazav5 an empty Ticket list is returned without querying. Otherwise the
            // member, HQ flag, amount and branch are sent.
            if (ClientContext.Current.Isplazav5)
            {
                return new APIResult { State = true, Data = new List<Ticket>() };
            }

            try
            {
                var hqFlag = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
                DynamicParameters param = new DynamicParameters();
                param.Add("memberno", memberno);
                param.Add("@as_hqflag", hqFlag);
                param.Add("@adec_amt", adecamt);
                param.Add("@vch_branchno", branchno);
                ClientLogger.Info($"pr_wct_m_get_ticket '{memberno}','{hqFlag}',{adecamt},'{branchno}'");
                var list = Conn.Query<Ticket>("pr_wct_m_get_ticket", param, null, true, null, CommandType.StoredProcedure);
                var count = 0;
                // The logged count is the number of rows the procedure returned; the list itself
                // is returned unchanged.
                if (list != null) count = list.Count();
                ClientLogger.Info($"pr_wct_m_get_ticket, result ticket count {count}");
                return new APIResult { State = true, Data = list };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_m_get_ticket", ex);
                return new APIResult { State = false, Msg = ex.Message };
            }
        }

        /// <summary>
        /// 获取所有优惠券
        /// </summary>
        /// <param name="memberno"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public APIResult GetAllTikets(string memberno, int pageIndex, int pageSize)
        {
            try
            {
                var hqFlag = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
                DynamicParameters param = new DynamicParameters();
                param.Add("memberno", memberno);
                param.Add("@as_hqflag", hqFlag);
                param.Add("@pageIndex", pageIndex);
                param.Add("@pageSize", pageSize);
                // Under Iscyms3 the franchise number is added as an extra parameter and to the log
                // line.
                if (ClientContext.Current.Iscyms3)
                {
                    param.Add("@franchiseesNo", ClientContext.Current.FracnchNo);
                    ClientLogger.Info($"pr_wct_m_get_ticket_all '{memberno}','{hqFlag}',{pageIndex},{pageSize},'{ClientContext.Current.FracnchNo}'");
                }
                else
                {
                    ClientLogger.Info($"pr_wct_m_get_ticket_all '{memberno}','{hqFlag}',{pageIndex},{pageSize}");
                }
                
                var list = Conn.Query<TicketAll>("pr_wct_m_get_ticket_all", param, null, true, null, CommandType.StoredProcedure);
                return new APIResult { State = true, Data = list };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_m_get_ticket_all", ex);
                return new APIResult { State = false, Msg = ex.Message };
            }
        }

        /// <summary>
        /// 获取所有优惠券
        /// </summary>
        /// <param name="memberno"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public APIResult GetAllUseOrLimitTikets(string memberno, int pageIndex, int pageSize)
        {
            try
            {
                // Same parameters as GetAllTikets but never sends a franchise number, whatever
                // Iscyms3 says.
                var hqFlag = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
                DynamicParameters param = new DynamicParameters();
                param.Add("memberno", memberno);
                param.Add("@as_hqflag", hqFlag);
                param.Add("@pageIndex", pageIndex);
                param.Add("@pageSize", pageSize);

                ClientLogger.Info($"pr_wct_m_get_ticket_all_useorlimit '{memberno}','{hqFlag}',{pageIndex},{pageSize}");
                var list = Conn.Query<TicketAll>("pr_wct_m_get_ticket_all_useorlimit", param, null, true, null, CommandType.StoredProcedure);
                return new APIResult { State = true, Data = list };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_m_get_ticket_all_useorlimit", ex);
                return new APIResult { State = false, Msg = ex.Message };
            }
        }

        /// <summary>
        /// 获取所有优惠券 有VW预览
        /// </summary>
        /// <param name="ch_depositno"></param>
        /// <param name="ch_deposittype"></param>
        /// <returns></returns>
        public APIResult GetAllTiketsPreView(string ch_depositno, string ch_deposittype)
        {
            try
            {
                // The preview is keyed by deposit number and deposit type only, with no member or
                // HQ flag.
                DynamicParameters param = new DynamicParameters();
                param.Add("@ch_depositno", ch_depositno);
                param.Add("@ch_deposittype", ch_deposittype);
                ClientLogger.Info($"pr_wct_m_get_ticket_all_preview '{ch_depositno}','{ch_deposittype}',");
                var list = Conn.Query<TicketAll>("pr_wct_m_get_ticket_all_preview", param, null, true, null, CommandType.StoredProcedure);
                return new APIResult { State = true, Data = list };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_m_get_ticket_all_preview", ex);
                return new APIResult { State = false, Msg = ex.Message };
            }
        }

        /// <summary>
        /// 获取折扣后优惠券
        /// </summary>
        /// <param name="memberno"></param>
        /// <param name="dishnos"></param>
        /// <param name="branchno"></param>
        /// <returns></returns>
        public APIResult GetDishFavTikets(string memberno, string dishnos, string branchno)
        {
            // Under Isplazav5 an empty DishFavTicket list is returned without querying.
            if (ClientContext.Current.Isplazav5)
            {
                return new APIResult { State = true, Data = new List<DishFavTicket>() };
            }
            try
            {
                var hqFlag = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
                DynamicParameters param = new DynamicParameters();
                param.Add("memberno", memberno);
                param.Add("@as_hqflag", hqFlag);
                param.Add("@dishnos", dishnos);
                // Paging is fixed to the first page of 30, so at most that page is ever requested
                // here.
                param.Add("@pageIndex", 1);
                param.Add("@pageSize", 30);
                param.Add("@vch_branchno", branchno);
                ClientLogger.Info($"pr_wct_m_get_dishfav_ticket '{memberno}','{hqFlag}','{dishnos}',1,30,'{branchno}'");
                var list = Conn.Query<DishFavTicket>("pr_wct_m_get_dishfav_ticket", param, null, true, null, CommandType.StoredProcedure);
                return new APIResult { State = true, Data = list };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_m_get_dishfav_ticket", ex);
                return new APIResult { State = false, Msg = ex.Message };
            }
        }

        /// <summary>
        /// 查询会员特权
        /// </summary>
        /// <param name="memberno"></param>
        /// <returns></returns>
        public APIResult GetPrivilege(string memberno)
        {
            try
            {
                var hqFlag = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
                DynamicParameters param = new DynamicParameters();
                param.Add("memberno", memberno);
                param.Add("@as_hqflag", hqFlag);
                var privilege = Conn.Query<Privilege>("pr_wct_get_member_tequan", param, null, true, null, CommandType.StoredProcedure).FirstOrDefault();
                // dt_limit is rewritten as a date-only string. A null dt_limit converts to
                // DateTime.MinValue and becomes "0001-01-01"; an unparsable value throws and the
                // method returns State=false. No row gives State=true with null Data.
                if (privilege != null)
                {
                    DateTime dt = Convert.ToDateTime(privilege.dt_limit);
                    privilege.dt_limit = dt.ToString("yyyy-MM-dd");
                }
                return new APIResult { State = true, Data = privilege };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_get_member_tequan", ex);
                return new APIResult { State = false, Msg = ex.Message };
            }
        }

        /// <summary>
        /// 签到积分增减，as_type 积分业务类型11签到积分（>0）12幸运抽奖积分（＜0）13积分兑换抽奖（＜0） 14签到积分反扎（＜0）
        /// </summary>
        /// <param name="memberno"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        public APIResult LotterySignPoint(string memberno, decimal point, string as_type)
        {
            try
            {
                // Success means only that the procedure ran without an exception; the affected-row
                // count in res is not inspected. Nothing here checks that the sign of point
                // matches as_type.
                var hqFlag = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
                DynamicParameters param = new DynamicParameters();
                param.Add("@memberno", memberno);
                param.Add("@point", point);
                param.Add("@as_hqflag", hqFlag);
                param.Add("@as_type", as_type);
                ClientLogger.Info($"exec pr_wct_m_point '{memberno}',{point},'{hqFlag}','{as_type}'");
                var res = Conn.Execute("pr_wct_m_point", param, null, null, CommandType.StoredProcedure);
                return new APIResult { State = true };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_m_point", ex);
                return new APIResult { State = false, Msg = ex.Message };
            }
        }


        /// <summary>
        /// 支出积分 表示和pr_wct_m_point一样，只不过支出积分很多环节依赖后边会有积分分类记录表t_m_point_info
        /// </summary>
        /// <param name="memberno"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        public APIResult PointPay(string memberno, decimal point, string as_type, string payno, string as_memo_ag, string branchno)
        {
            try
            {
                // With ProductCode "isscyms3" the payment is skipped and reported as successful.
                if (ClientContext.Current.ProductCode == "isscyms3")
                {
                    return new APIResult { State = true };
                }

                var hqFlag = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
                DynamicParameters param = new DynamicParameters();
                param.Add("@memberno", memberno);
                param.Add("@point", point);
                param.Add("@as_hqflag", hqFlag);
                param.Add("@as_type", as_type);
                param.Add("@as_memo_ag", as_memo_ag);
                param.Add("@payno", payno);
                param.Add("@branchno", branchno);

                ClientLogger.Info($"exec pr_wct_m_point_pay '{memberno}',{point},'{hqFlag}','{as_type}','{as_memo_ag}','{payno}','{branchno}'");
                // As with LotterySignPoint, the returned row count is ignored and success means no
                // exception was thrown.
                var res = Conn.Execute("pr_wct_m_point_pay", param, null, null, CommandType.StoredProcedure);
                return new APIResult { State = true };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_m_point_pay", ex);
                return new APIResult { State = false, Msg = ex.Message };
            }
        }

        public APIResult GetTicketInfo(string memberno, string ticketno)
        {
            try
            {
                // Keeps the first matching ticket. No match gives State=true with null Data.
                DynamicParameters param = new DynamicParameters();
                param.Add("@memberno", memberno);
                param.Add("@ticketno", ticketno);
                ClientLogger.Info($"exec pr_wct_m_get_ticketinfo '{memberno}','{ticketno}'");
                var ticketinfo = Conn.Query<Ticket>("pr_wct_m_get_ticketinfo", param, null, true, null, CommandType.StoredProcedure).FirstOrDefault();
                return new APIResult { State = true, Data = ticketinfo };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_m_get_ticketinfo", ex);
                return new APIResult { State = false, Msg = ex.Message };
            }
        }

        /// <summary>
        /// 获取优惠券详细信息（有VW预览）
        /// </summary>
        /// <param name="ch_depositno"></param>
        /// <param name="ch_deposittype"></param>
        /// <param name="int_flowid"></param>
        /// <returns></returns>
        public APIResult GetTicketInfoPreView(string ch_depositno, string ch_deposittype, int int_flowid)
        {
            try
            {
                // Preview lookup keyed by deposit number, deposit type and flow id; it returns the
                // first row or null.
                DynamicParameters param = new DynamicParameters();
                param.Add("@ch_depositno", ch_depositno);
                param.Add("@ch_deposittype", ch_deposittype);
                param.Add("@int_flowid", int_flowid);
                ClientLogger.Info($"exec pr_wct_m_get_ticketinfo_preview '{ch_depositno}','{ch_deposittype}','{int_flowid}'");
                var ticketinfo = Conn.Query<Ticket>("pr_wct_m_get_ticketinfo_preview", param, null, true, null, CommandType.StoredProcedure).FirstOrDefault();
                return new APIResult { State = true, Data = ticketinfo };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_m_get_ticketinfo_preview", ex);
                return new APIResult { State = false, Msg = ex.Message };
            }
        }

        /// <summary>
        /// 获取单折优惠券详细信息
        /// </summary>
        /// <param name="memberno"></param>
        /// <param name="ticketno"></param>
        /// <returns></returns>
        public APIResult GetDishTicketInfo(string memberno, string ticketno, int int_id)
        {
            try
            {
                // Looks up a single-dish discount ticket by member, ticket number and int_id,
                // keeping the first row or null.
                DynamicParameters param = new DynamicParameters();
                param.Add("@memberno", memberno);
                param.Add("@ticketno", ticketno);
                param.Add("@int_id", int_id);
                ClientLogger.Info($"exec pr_wct_m_get_dishfavinfo '{memberno}','{ticketno}',{int_id}");
                var ticketinfo = Conn.Query<DishFavTicket>("pr_wct_m_get_dishfavinfo", param, null, true, null, CommandType.StoredProcedure).FirstOrDefault();
                return new APIResult { State = true, Data = ticketinfo };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_m_get_dishfavinfo", ex);
                return new APIResult { State = false, Msg = ex.Message };
            }
        }

        /// <summary>
        /// 获取单折优惠券详细信息（带预览）
        /// </summary>
        /// <param name="ch_depositno"></param>
        /// <param name="ch_deposittype"></param>
        /// <param name="int_flowid"></param>
        /// <returns></returns>
        public APIResult GetDishTicketInfoPreview(string ch_depositno, string ch_deposittype, int int_flowid)
        {
            try
            {
                // Preview variant keyed by deposit number, type and flow id, mapped onto
                // DishFavTicket.
                DynamicParameters param = new DynamicParameters();
                param.Add("@ch_depositno", ch_depositno);
                param.Add("@ch_deposittype", ch_deposittype);
                param.Add("@int_flowid", int_flowid);
                ClientLogger.Info($"exec pr_wct_m_get_dishfavinfo_preview '{ch_depositno}','{ch_deposittype}',{int_flowid}");
                var ticketinfo = Conn.Query<DishFavTicket>("pr_wct_m_get_dishfavinfo_preview", param, null, true, null, CommandType.StoredProcedure).FirstOrDefault();
                return new APIResult { State = true, Data = ticketinfo };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_m_get_dishfavinfo_preview", ex);
                return new APIResult { State = false, Msg = ex.Message };
            }
        }

        /// <summary>
        /// 获取会员信息，用于绑定接口
        /// </summary>
        /// <param name="phoneno">手机号</param>
        public APIResult GetMemberInfoForBind(string phoneno)
        {
            try
            {
                // Returns every member found for the mobile number, each with money decrypted into
                // amount. realamount is not filled here, unlike the secondary-card queries.
                DynamicParameters param = new DynamicParameters();
                param.Add("@mobile", phoneno);

                // Under Iscyms3 the franchise number is sent as well, narrowing the search.
                if (ClientContext.Current.Iscyms3)
                {
                    param.Add("@franchiseesNo", ClientContext.Current.FracnchNo);
                    ClientLogger.Info($"exec pr_wct_get_memberinfo_forbind '{phoneno}','{ClientContext.Current.FracnchNo}'");
                }
                else
                {
                    ClientLogger.Info($"exec pr_wct_get_memberinfo_forbind '{phoneno}'");
                }
               
                var memberInfos = Conn.Query<MemberInfo>("pr_wct_get_memberinfo_forbind", param, null, true, null, CommandType.StoredProcedure).ToList();

                //加盟店所有卡转换成总店的卡
                string ld_typeold = null;
                //内部会员
                string ld_typeold2 = null;
                // The franchise type numbers are computed once before the loop. ld_typeold2 is
                // only set together with ld_typeold, so the single check inside the loop guards
                // both replacements.
                if (ClientContext.Current.IsFracnchisees)
                {
                    if (!string.IsNullOrEmpty(ClientContext.Current.FracnchEx))
                    {
                        //普通会员
                        ld_typeold = ClientContext.Current.FracnchEx + "X";
                        //内部会员
                        ld_typeold2 = ClientContext.Current.FracnchEx + "U";
                    }
                }

                memberInfos.ForEach(p =>
                {
                    decimal amount = DESHelper.MemAmountDecrypt(p.money);
                    p.amount = amount;


                    //加盟店所有卡转换成总店的卡
                    if (!string.IsNullOrEmpty(ld_typeold))
                    {
                        //普通会员
                        if (p.typeno == ld_typeold)
                            p.typeno = "WX";
                        //内部会员
                        if (p.typeno == ld_typeold2)
                            p.typeno = "WU";
                    }
                });
                return new APIResult { State = true, Data = memberInfos };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_get_memberinfo_forbind", ex);
                return new APIResult { State = false, Msg = ex.Message };
            }
        }

        /// <summary>
        /// 会员改绑
        /// </summary>
        /// <param name="sxid">openid</param>
        /// <param name="phoneno">手机号</param>
        /// <param name="shopId">门店id</param>
        /// <param name="memberno_new">新会员号</param>
        /// <param name="memberno_old">旧会员号</param>
        /// <param name="oper_type">操作类型</param>
        /// <param name="birthday">生日</param>
        /// <param name="wx_sub_openid">微信openid</param>
        /// <returns></returns>        
        public APIResult MemberChangeBind(string sxid, string phoneno, string shopId, string memberno_new, string memberno_old, string oper_type, string birthday, string wx_sub_openid)
        {
            //重新开启连接
            Conn.Close();
            // Conn is closed and reopened outside the try, and the rebind runs in a transaction.
            // The finally block closes Conn again. Callers in this class use oper_type "2", "8"
            // and "9", and the same member number for old and new.
            Conn.Open();
            IDbTransaction tran = Conn.BeginTransaction();

            try
            {
                var param = new DynamicParameters();
                param.Add("@openid", sxid);
                param.Add("@memberno_new", memberno_new);
                param.Add("@memberno_old", memberno_old);
                param.Add("@oper_type", oper_type);
                param.Add("@shopid", shopId);
                param.Add("@mobile", phoneno);
                param.Add("@var_birth", birthday);
                param.Add("@wx_sub_openid", wx_sub_openid);

                //记录日志
                ClientLogger.Info(string.Format("exec pr_wxsf_member_changebind_wct '{0}','{1}','{2}','{5}','{3}','{4}','{5}','{6}'", sxid, memberno_new, memberno_old, shopId, phoneno, oper_type, birthday, wx_sub_openid));

                IDataReader reader = Conn.ExecuteReader("pr_wxsf_member_changebind_wct", param, tran, null, CommandType.StoredProcedure);
                string retcode = "";
                string retmess = "";
                while (reader.Read())
                {
                    retcode = reader.GetString(0);
                    retmess = reader.GetString(1);
                }
                reader.Close();
                ClientLogger.Info($"pr_wxsf_member_changebind_wct 执行结果：{retcode}，message：{retmess}");
                // "N" rolls back and returns the message; any other last-row code, including none,
                // commits.
                if (retcode == "N")
                {
                    tran.Rollback();
                    return new APIResult { State = false, Msg = retmess };
                }
                tran.Commit();
                return new APIResult { State = true };


            }
            catch (Exception ex)
            {
                tran.Rollback();
                ClientLogger.Error("pr_wxsf_member_changebind_wct", ex);

                return new APIResult { State = false, Msg = ex.Message };
            }
            finally
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// 查询优惠卷定义
        /// 根据已有关系，优惠下拉框= 1+ 2+ 3 + 5+ 7八种情况
        /// 这边需要处理得到 1，2，3，5，7，并且随机显示出pagesize个
        /// 需查询出2*pagesize以保证随机抽取时候不出意外
        /// </summary>
        /// <param name="pagesize">每页数量</param>
        /// <param name="pageindex">页码</param>
        /// <returns></returns>       
        public APIResult GetDishFavTicketDefine(int pagesize, int pageindex)
        {
            try
            {
                // The procedure is asked for twice the requested page size, so pagesize 5 fetches
                // up to 10 definitions, and all fetched rows are returned. Any choosing of
                // pagesize items happens outside this method. The log line shows the undoubled
                // size.
                DynamicParameters param = new DynamicParameters();
                param.Add("@pageIndex", pageindex);
                param.Add("@pageSize", pagesize * 2);
                ClientLogger.Info($"exec pr_wct_get_dishfav_info {pageindex},{pagesize}");
                var dishFavTicketDefines = Conn.Query<FavTicketDefine>("pr_wct_get_dishfav_info", param, null, true, null, CommandType.StoredProcedure).ToList();
                return new APIResult { State = true, Data = dishFavTicketDefines };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_get_dishfav_info", ex);
                return new APIResult { State = false, Msg = ex.Message };
            }
        }

        /// <summary>
        /// 发送单折优惠券
        /// </summary>
        /// <returns></returns>
        public APIResult SendDishTicket(string memberno, string dishfavno, int num, string begin, string end, string begin_time, string end_time, decimal num_buyprice, string ls_mess, string vch_branchno)
        {
            try
            {
                // Unlike SendTicket, dates and times arrive as strings and pass through as given,
                // send_time is the current local time, and no transaction is used. Rows returned
                // by the procedure are mapped onto MemberInfo and returned as a list.
                var hqFlag = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
                DynamicParameters param = new DynamicParameters();
                param.Add("@memberno", memberno);
                param.Add("@as_hqflag", hqFlag);
                param.Add("@dishfavno", dishfavno);
                param.Add("@begin", begin);
                param.Add("@end", end);
                param.Add("@num", num);
                param.Add("@ls_mess", ls_mess);
                param.Add("@ch_time", "0");
                param.Add("@send_time", DateTime.Now);

                param.Add("@begin_time", begin_time);
                param.Add("@end_time", end_time);
                param.Add("@num_buyprice", num_buyprice);
                param.Add("@vch_branchno", vch_branchno);
                ClientLogger.Info($"exec pr_wct_m_send_disfav '{memberno}','{hqFlag}','{dishfavno}','{begin}','{end}',{num},'{ls_mess}','{"0"}','{DateTime.Now}','{begin_time}','{end_time}',{num_buyprice},'{vch_branchno}'");
                var dishFavTicketDefines = Conn.Query<MemberInfo>("pr_wct_m_send_disfav", param, null, true, null, CommandType.StoredProcedure).ToList();
                return new APIResult { State = true, Data = dishFavTicketDefines };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_m_send_disfav", ex);
                return new APIResult { State = false, Msg = ex.Message };
            }
        }

        /// <summary>
        /// 积分兑换抽奖
        /// </summary>
        /// <param name="as_memberno">会员卡号</param>
        /// <param name="ldec_point">兑换的积分</param>
        /// <returns></returns>
        public APIResult PointDeal(string as_memberno, decimal ldec_point)
        {
            //重新开启连接
            Conn.Close();
            // Conn is reopened and the points deal runs in a transaction. The HQ flag here is the
            // number 0 or 1 (0 in HelperMode "3") rather than the "N"/"Y" text used elsewhere. The
            // business type is "9", or "4" under Iscyms3. The branch is always "0000".
            Conn.Open();
            IDbTransaction tran = Conn.BeginTransaction();

            try
            {
                string result = "";

                var ls_hqflag = ClientContext.Current.HelperMode == "3" ? 0 : 1;
                var type = "9";
                if (ClientContext.Current.Iscyms3)
                {
                    type = "4";
                }
                DynamicParameters param = new DynamicParameters();
                param.Add("@as_parm", ls_hqflag);
                param.Add("@as_memberno", as_memberno);//会员编号 
                param.Add("@ch_payno", "");//支付单号 
                param.Add("@ldec_point", ldec_point);//当次积分 
                param.Add("@ldec_amt", 0);//当次金额
                param.Add("@as_memo", "积分兑换抽奖一次");//备注
                param.Add("@as_type", type);//业务类型
                param.Add("@as_branchno", "0000");//门店编号
                // result is declared as a string output parameter. The empty value passed in only
                // fills the slot, and the procedure's value is read back with param.Get after
                // Execute.
                param.Add("@result", result, dbType: DbType.String, direction: ParameterDirection.Output);

                //获取存储过程中的返回值

                //记录日志
                ClientLogger.Info(string.Format("exec pr_wxsf_order_dish_point_deal '{0}','{1}','',{2},0,'积分兑换抽奖一次','{3}','0000',''", ls_hqflag, as_memberno, ldec_point, type));

                Conn.Execute("pr_wxsf_order_dish_point_deal", param, tran, null, CommandType.StoredProcedure);
                result = param.Get<string>("result");



                ClientLogger.Info($"pr_wxsf_order_dish_point_deal 执行结果：{result}");
                // Any output starting with "N" rolls back and returns the whole text as the
                // message; everything else commits. A null output makes StartsWith throw, which
                // the catch turns into a rollback and State=false.
                if (result.StartsWith("N"))
                {
                    tran.Rollback();
                    return new APIResult { State = false, Msg = result };
                }
                tran.Commit();
                return new APIResult { State = true };
            }
            catch (Exception ex)
            {
                tran.Rollback();
                ClientLogger.Error("pr_wxsf_order_dish_point_deal", ex);

                return new APIResult { State = false, Msg = ex.Message };
            }
            finally
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// 获取优惠券类型配置
        /// </summary>
        /// <returns></returns>
        public APIResult GetTicketTypeSetting()
        {
            try
            {
                // The procedure runs with no parameters, and the log line is written only after it
                // succeeds.
                List<TicketTypeSetting> dishFavTicketDefines = Conn.Query<TicketTypeSetting>("pr_wct_get_tickettype_info", null, null, true, null, CommandType.StoredProcedure).ToList();
                ClientLogger.Info($"pr_wct_get_tickettype_info");
                return new APIResult { State = true, Data = dishFavTicketDefines };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_get_tickettype_info", ex);
                return new APIResult { State = false, Msg = ex.Message };
            }
        }

        /// <summary>
        /// 获取所有会员类型
        /// </summary>
        /// <returns></returns>
        public APIResult GetMemberTypes()
        {
            try
            {
                // Same franchise mapping as GetMemberInfo, applied to every type's ch_typeno. With
                // prefix "F1", "F1X" becomes "WX" and "F1U" becomes "WU".
                List<VipTypeInfo> vipTypeInfo = Conn.Query<VipTypeInfo>("pr_wct_get_typeinfo", null, null, true, null, CommandType.StoredProcedure).ToList();
                ClientLogger.Info($"pr_wct_get_typeinfo");
                //加盟店所有卡转换成总店的卡
                if (ClientContext.Current.IsFracnchisees)
                {
                    if (!string.IsNullOrEmpty(ClientContext.Current.FracnchEx))
                    {
                        //普通会员
                        string ld_typeold = ClientContext.Current.FracnchEx + "X";
                        string ld_typeold2 = ClientContext.Current.FracnchEx + "U";
                        foreach (var item in vipTypeInfo)
                        {
                            //普通会员
                            if (item.ch_typeno == ld_typeold)
                                item.ch_typeno = "WX";
                            //内部会员
                            if (item.ch_typeno == ld_typeold2)
                                item.ch_typeno = "WU";
                        }
                    }
                }

                return new APIResult { State = true, Data = vipTypeInfo };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_get_typeinfo", ex);
                return new APIResult { State = false, Msg = ex.Message };
            }
        }

        /// <summary>
        /// 获取用于购买白金卡的类型
        /// </summary>
        /// <returns></returns>
        public APIResult GetPlusMemberTypes()
        {
            try
            {
                // Outside Iscyms3 the parameter set stays empty, so the procedure runs with no
                // arguments.
                DynamicParameters param2 = new DynamicParameters();
                if (ClientContext.Current.Iscyms3)
                {
                    param2.Add("@franchiseesNo", ClientContext.Current.FracnchNo);
                    ClientLogger.Info($"exec pr_wct_m_get_plus_types '{ClientContext.Current.FracnchNo}'");
                }
                else
                {
                    ClientLogger.Info($"pr_wct_m_get_plus_types");
                }

                List<MPlusType> res = Conn.Query<MPlusType>("pr_wct_m_get_plus_types", param2, null, true, null, CommandType.StoredProcedure).ToList();

                return new APIResult { State = true, Data = res };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_m_get_plus_types", ex);
                return new APIResult { State = false, Msg = ex.Message };
            }
        }

        /// <summary>
        /// 检查储值券
        /// </summary>
        /// <param name="vch_memberno"></param>
        /// <param name="vch_depositno"></param>
        /// <returns></returns>
        public APIResult Deposituse(string vch_memberno, string vch_depositno)
        {
            // Under Isplazav5 the check is skipped and success is returned. Otherwise the
            // procedure's scalar must be exactly "Y"; any other text, including null, becomes the
            // failure message.
            if (!ClientContext.Current.Isplazav5)
            {
                try
                {
                    DynamicParameters param2 = new DynamicParameters();
                    param2.Add("@vch_memberno", vch_memberno);
                    param2.Add("@vch_depositno", vch_depositno);
                    //input 0,output 1
                    param2.Add("@oper_type", "0");
                    ClientLogger.Info($"exec pr_wct_check_member_deposituse '{vch_memberno}','{vch_depositno}','0'");
                    string ldec_bal_deposit = Conn.ExecuteScalar<string>("pr_wct_check_member_deposituse", param2, null, null, CommandType.StoredProcedure);
                    if (ldec_bal_deposit != "Y")
                        return new APIResult { State = false, Msg = ldec_bal_deposit };
                }
                catch (Exception ex)
                {
                    ClientLogger.Error("pr_wct_check_member_deposituse", ex);
                    return new APIResult { State = false, Msg = ex.Message };
                }
            }
            return new APIResult { State = true };
        }

        /// <summary>
        /// 白金卡扣减能量值
        /// </summary>
        /// <param name="payno"></param>
        /// <param name="memberno"></param>
        /// <param name="cost"></param>
        /// <param name="plusdisc"></param>
        /// <param name="branchno"></param>
        /// <returns></returns>
        public APIResult PlusCheckOut(string payno, string memberno, decimal cost, decimal plusdisc, string branchno)
        {
            try
            {
                var hqFlag = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
                DynamicParameters param = new DynamicParameters();
                param.Add("@payno", payno);
                param.Add("@memberno", memberno);
                param.Add("@as_hqflag", hqFlag);
                param.Add("@cost", cost);
                param.Add("@plusdisc", plusdisc);
                param.Add("@branchno", branchno);
                ClientLogger.Info($"exec pr_wct_m_checkout_sum '{payno}','{memberno}','{hqFlag}','{cost}','{plusdisc}','{branchno}',");
                // Same "Y" rule: any other scalar value, including null, is returned as the
                // failure message.
                string ldec_bal = Conn.ExecuteScalar<string>("pr_wct_m_checkout_sum", param, null, null, CommandType.StoredProcedure);
                if (ldec_bal != "Y")
                    return new APIResult { State = false, Msg = ldec_bal };
                return new APIResult { State = true };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_m_checkout_sum", ex);
                return new APIResult { State = false, Msg = ex.Message };
            }
        }

        /// <summary>
        /// 编辑会员信息
        /// </summary>
        /// <param name="memberNo"></param>
        /// <param name="name"></param>
        /// <param name="birthday"></param>
        /// <param name="sex"></param>
        /// <returns></returns>
        public APIResult EditMemberInfo(string memberNo, string name, string birthday, string sex, string address)
        {
            try
            {

                DynamicParameters param = new DynamicParameters();
                param.Add("@memberno", memberNo);
                param.Add("@vipname", name);
                param.Add("@var_birth", birthday);
                param.Add("@vch_sex", sex);
                param.Add("@vch_address", address);

                var logsql = $"exec pr_wxsf_member_infoperfect_wct '{memberNo}','{name}','{birthday}','{sex}',{address}";
                ClientLogger.Info(logsql);
                var res = Conn.Execute("pr_wxsf_member_infoperfect_wct", param, null, null, CommandType.StoredProcedure);
                // Success is judged by Dapper's affected-row count, where more than zero means the
                // update happened. If the procedure suppresses row counts, Execute returns -1 and
                // the method reports failure.
                if (res > 0) return new APIResult { State = true };
                return new APIResult { State = false, Msg = "更新线下会员" + memberNo + "资料失败" };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wxsf_member_infoperfect_wct", ex);
                return new APIResult { State = false, Msg = ex.Message };
            }
        }

        /// <summary>
        /// 编辑会员信息
        /// </summary>
        /// <param name="memberNo"></param>
        /// <param name="name"></param>
        /// <param name="birthday"></param>
        /// <param name="sex"></param>
        /// <returns></returns>
        public APIResult EditMemberInfo2(string memberNo, string name, string birthday, string sex, string address, string idNumber, string email, string flavor,int is_ws)
        {
            try
            {

                // Calls the same procedure as EditMemberInfo, adding email, flavor (sent as
                // @vch_liking), id number and is_ws. The same row-count rule applies.
                DynamicParameters param = new DynamicParameters();
                param.Add("@memberno", memberNo);
                param.Add("@vipname", name);
                param.Add("@var_birth", birthday);
                param.Add("@vch_sex", sex);
                param.Add("@vch_address", address);
                param.Add("@vch_email", email);
                param.Add("@vch_liking", flavor);
                param.Add("@vch_id", idNumber);
                param.Add("@is_ws", is_ws);
                var logsql = $"exec pr_wxsf_member_infoperfect_wct '{memberNo}','{name}','{birthday}','{sex}',{address},'{email}','{flavor}','{idNumber}','{is_ws}'";
                ClientLogger.Info(logsql);
                var res = Conn.Execute("pr_wxsf_member_infoperfect_wct", param, null, null, CommandType.StoredProcedure);
                if (res > 0) return new APIResult { State = true };
                return new APIResult { State = false, Msg = "更新线下会员" + memberNo + "资料失败" };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wxsf_member_infoperfect_wct", ex);
                return new APIResult { State = false, Msg = ex.Message };
            }
        }

        /// <summary>
        /// 队列更新会员
        /// </summary>
        /// <param name="number"></param>
        /// <param name="sxidoropenid"></param>
        /// <param name="flowid"></param>
        /// <returns></returns>
        public APIResult QueueUpdateMember(string number, string sxidoropenid, string flowid)
        {
            try
            {
                DynamicParameters param = new DynamicParameters();
                param.Add("@openid", sxidoropenid);
                param.Add("@number", number);
                param.Add("@flowid", flowid);
                ClientLogger.Info($"exec pr_wct_queue_update_memberinfo '{flowid}','{number}',{sxidoropenid}");

                // The first argument is the caller's sxid or openid; the log line lists flowid
                // first.
                IDataReader reader = Conn.ExecuteReader("pr_wct_queue_update_memberinfo", param, null, null, CommandType.StoredProcedure);
                string retcode = "";
                string retmess = "";
                while (reader.Read())
                {
                    retcode = reader.GetString(0);
                    retmess = reader.GetString(1);
                }
                reader.Close();
                ClientLogger.Info($"pr_wct_queue_update_memberinfo 执行结果：{retcode}，message：{retmess}");
                // Unlike most result checks here, success requires retcode to be exactly "Y", so
                // an empty result set counts as failure. On success WxSendMsgMgr.DoWork runs
                // before returning. An exception from it is caught and reported as State=false
                // after the procedure has already updated the member.
                if (retcode == "Y")
                {
                    //主动更新一次微信消息
                    WxSendMsgMgr.DoWork();
                    return new APIResult { State = true };
                }
                return new APIResult { State = false, Msg = retmess };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_queue_update_memberinfo", ex);
                return new APIResult { State = false, Msg = ex.Message };
            }
        }

        /// <summary>
        /// 获取分享情况
        /// </summary>
        /// <param name="memberno"></param>
        /// <returns></returns>
        public APIResult GetCommissionSituation(string memberno)
        {
            try
            {
                DynamicParameters param = new DynamicParameters();
                param.Add("@memberno", memberno);
                ClientLogger.Info($"exec pr_wxsf_member_Commission_situation '{memberno}'");
                // Keeps the first row only. No row gives State=true with null Data.
                CommissionSituation sitution = Conn.Query<CommissionSituation>("pr_wxsf_member_Commission_situation", param, null, true, null, CommandType.StoredProcedure).FirstOrDefault();
                return new APIResult { State = true, Data = sitution };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wxsf_member_Commission_situation", ex);
                return new APIResult { State = false, Msg = ex.Message };
            }
        }

        /// <summary>
        /// 获取分享情况-已注册
        /// </summary>
        /// <param name="memberno"></param>
        /// <returns></returns>
        public APIResult GetCommissionEtc(string memberno)
        {
            try
            {
                DynamicParameters param = new DynamicParameters();
                param.Add("@memberno", memberno);
                ClientLogger.Info($"exec pr_wxsf_member_Consumption_etc '{memberno}'");
                // Returns all rows for the member as ConsumptionMemberInfo items; an empty list is
                // still State=true.
                List<ConsumptionMemberInfo> infos = Conn.Query<ConsumptionMemberInfo>("pr_wxsf_member_Consumption_etc", param, null, true, null, CommandType.StoredProcedure).ToList();
                return new APIResult { State = true, Data = infos };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wxsf_member_Consumption_etc", ex);
                return new APIResult { State = false, Msg = ex.Message };
            }
        }

        /// <summary>
        /// 获取用会员是否未注册，若已注册则不返回
        /// </summary>
        /// <param name="memberno"></param>
        /// <returns></returns>
        public APIResult GetCommissionUnregistered(string memberno)
        {
            try
            {
                DynamicParameters param = new DynamicParameters();
                param.Add("@memberno", memberno);
                ClientLogger.Info($"exec pr_wxsf_member_Consumption_unregistered'{memberno}'");
                // Same shape as GetCommissionEtc but against the unregistered listing.
                List<ConsumptionMemberInfo> infos = Conn.Query<ConsumptionMemberInfo>("pr_wxsf_member_Consumption_unregistered", param, null, true, null, CommandType.StoredProcedure).ToList();
                return new APIResult { State = true, Data = infos };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wxsf_member_Consumption_unregistered ", ex);
                return new APIResult { State = false, Msg = ex.Message };
            }
        }

        /// <summary>
        /// 检查会员折扣在总部配置是否可用,除自己店，其他店
        /// </summary>
        /// <param name="memberno"></param>
        /// <param name="branchno"></param>
        /// <returns></returns>
        public APIResult CheckTypeUse(string memberno, string branchno)
        {
            try
            {
                // Under Isplazav5 the caller's branchno is replaced by ClientContext.GetBoothId().
                // Every path returns State=true, and the verdict is in Data: "0" when the
                // procedure answers "N" or anything throws, "1" otherwise, including an empty
                // result.
                if (ClientContext.Current.Isplazav5)
                {
                    branchno = ClientContext.GetBoothId();
                }

                DynamicParameters param = new DynamicParameters();
                param.Add("@memberno", memberno);
                param.Add("@branchno", branchno);

                IDataReader reader = Conn.ExecuteReader("pr_wct_check_typeuse", param, null, null, CommandType.StoredProcedure);
                string retcode = "";
                string retmess = "";
                while (reader.Read())
                {
                    retcode = reader.GetString(0);
                    retmess = reader.GetString(1);
                }
                reader.Close();
                ClientLogger.Info($"pr_wct_check_typeuse 执行结果：{retcode}，message：{retmess}");
                if (retcode == "N")
                {
                    return new APIResult { State = true, Msg = retmess, Data = "0" };//进行禁折操作
                }
                return new APIResult { State = true, Data = "1" };

            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_check_typeuse", ex);
                return new APIResult { State = true, Msg = ex.Message, Data = "0" };
            }
        }

        /// <summary>
        /// Pos机结算后打印
        /// </summary>
        /// <param name="billno"></param>
        /// <param name="payno"></param>
        /// <param name="tableno"></param>
        /// <param name="memberno"></param>
        /// <param name="num_point"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public APIResult CheckOutPrint(string billno, string payno, string tableno, string memberno, decimal num_point, string type, string kind)
        {
            // Under Isplazav5 printing is skipped. The hqflag is the number 0 or 1, and the
            // procedure's code and message are only logged, so any normal completion returns
            // State=true. The finally block closes Conn.
            if (ClientContext.Current.Isplazav5)
            {
                return new APIResult { State = true };
            }

            try
            {
                var hqFlag = ClientContext.Current.HelperMode == "3" ? 0 : 1;
                DynamicParameters param = new DynamicParameters();
                param.Add("@billno", billno);
                param.Add("@payno", payno);
                param.Add("@tableno", tableno);
                param.Add("@hqflag", hqFlag);
                param.Add("@memberno", memberno);
                param.Add("@num_point", num_point);
                param.Add("@type", type);
                param.Add("@kind", kind);

                IDataReader reader = Conn.ExecuteReader("pr_wct_checkout_print", param, null, null, CommandType.StoredProcedure);
                string retcode = "";
                string retmess = "";
                while (reader.Read())
                {
                    retcode = reader.GetString(0);
                    retmess = reader.GetString(1);
                }
                reader.Close();
                ClientLogger.Info($"pr_wct_checkout_print '{billno}','{payno}','{tableno}','{hqFlag}','{memberno}',{num_point},'{type}','{kind}' 结果：{retcode}:message:{retmess}");
                return new APIResult { State = true };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_checkout_print", ex);
                return new APIResult { State = false, Msg = ex.Message };
            }
            finally
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// 储值交易
        /// </summary>
        /// <param name="memberno"></param>
        /// <param name="vch_cardno"></param>
        /// <param name="adec_deposit"></param>
        /// <param name="adec_realamount"></param>
        /// <param name="pay_mode"></param>
        /// <param name="out_trade_no"></param>
        /// <returns></returns>
        public APIResult MHQDeposit(string branchno, string memberno, string vch_cardno, decimal adec_deposit, decimal adec_realamount, string pay_mode, string out_trade_no)
        {
            // In HelperMode "3" (hqFlag "N") nothing is written and success is returned.
            var hqFlag = ClientContext.Current.HelperMode == "3" ? "N" : "Y";

            //加盟店账套不进行查询
            if (hqFlag == "N")
            {
                return new APIResult { State = true };
            }

            try
            {

                // The memo is a fixed prefix followed by out_trade_no, so out_trade_no T123 ends
                // the memo with "T123".
                string vch_memo = string.Format("交易号:{0}", out_trade_no);
                DynamicParameters param = new DynamicParameters();
                param.Add("@branchno", branchno);
                param.Add("@hqflag", hqFlag);
                param.Add("@memberno", memberno);
                param.Add("@vch_cardno", vch_cardno);
                param.Add("@adec_deposit", adec_deposit);
                param.Add("@adec_realamount", adec_realamount);
                param.Add("@pay_mode", pay_mode);
                param.Add("@vch_memo", vch_memo);

                IDataReader reader = Conn.ExecuteReader("pr_wct_t_mhq_deposit", param, null, null, CommandType.StoredProcedure);
                string retcode = "";
                string retmess = "";
                while (reader.Read())
                {
                    retcode = reader.GetString(0);
                    retmess = reader.GetString(1);
                }
                reader.Close();
                ClientLogger.Info($"pr_wct_t_mhq_deposit '{branchno}','{hqFlag}',{memberno},'{vch_cardno}',{adec_deposit},{adec_realamount},'{pay_mode}','{vch_memo}' 结果：retcode:{retcode}:message:{retmess}");
                // Same last-row rule: only "N" fails, with the procedure's message.
                if (retcode == "N")
                {
                    return new APIResult { State = false, Msg = retmess };
                }
                return new APIResult { State = true };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_t_mhq_deposit", ex);
                return new APIResult { State = false, Msg = ex.Message };
            }
        }

        /// <summary>
        /// 查询储值卡余额
        /// </summary>
        /// <param name="memberno"></param>
        /// <param name="phoneno"></param>
        /// <returns></returns>
        public APIResult MDrinkQuery(string memberno, string phoneno)
        {
            try
            {

                // The log line is written after the query, so a failed query leaves only the error
                // entry.
                var hqFlag = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
                DynamicParameters param = new DynamicParameters();
                param.Add("@memberno", memberno);
                param.Add("@vch_tel", phoneno);
                param.Add("@as_hqflag", hqFlag);
                List<m_drink> mdrinks = Conn.Query<m_drink>("pr_wct_m_drink_query", param, null, true, null, CommandType.StoredProcedure).ToList();
                ClientLogger.Info($"exec pr_wct_m_drink_query '{memberno}','{phoneno}','{hqFlag}'");
                return new APIResult { State = true, Data = mdrinks };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_m_drink_query", ex);
                return new APIResult { State = false, Msg = ex.Message };
            }
        }

        /// <summary>
        /// 票费转让
        /// </summary>
        /// <param name="memberno_old"></param>
        /// <param name="memberno_new"></param>
        /// <param name="tickettype"></param>
        /// <param name="ticketno"></param>
        /// <param name="int_id"></param>
        /// <returns></returns>
        public APIResult SendTicketPresent(string memberno_old, string memberno_new, string tickettype, string ticketno, string int_id)
        {
            // Ticket transfer runs without a transaction. int_id is passed as a string, and hqFlag
            // follows the HelperMode mapping.
            var hqFlag = ClientContext.Current.HelperMode == "3" ? "N" : "Y";
            try
            {

                DynamicParameters param = new DynamicParameters();
                param.Add("@memberno_old", memberno_old);
                param.Add("@memberno_new", memberno_new);
                param.Add("@as_hqflag", hqFlag);
                param.Add("@vch_tickettype", tickettype);
                param.Add("@as_ticketno", ticketno);
                param.Add("@int_id", int_id);

                IDataReader reader = Conn.ExecuteReader("pr_wct_m_send_ticket_present", param, null, null, CommandType.StoredProcedure);
                string retcode = "";
                string retmess = "";
                while (reader.Read())
                {
                    retcode = reader.GetString(0);
                    retmess = reader.GetString(1);
                }
                reader.Close();
                ClientLogger.Info($"pr_wct_m_send_ticket_present '{memberno_old}','{memberno_new}',{hqFlag},'{tickettype}',{ticketno},{int_id}, 结果：retcode:{retcode}:message:{retmess}");
                // "N" returns the message; any other code, including none, is success.
                if (retcode == "N")
                {
                    return new APIResult { State = false, Msg = retmess };
                }

                return new APIResult { State = true };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_m_send_ticket_present", ex);
                return new APIResult { State = false, Msg = ex.Message };
            }
        }

        /// <summary>
        /// 获取【你有X分将于X月X日过期】
        /// 2018-11-05 添加功能
        /// </summary>
        /// <returns></returns>
        public APIResult GetPointChange(string memberno)
        {
            // Under Isplazav5 nothing is queried, and the result is State=true with null Data.
            if (ClientContext.Current.Isplazav5)
            {
                return new APIResult { State = true };
            }

            try
            {
                DynamicParameters param = new DynamicParameters();
                param.Add("@memberno", memberno);
                // The type number is always empty and the point and amount inputs are always 0;
                // only the member number varies.
                param.Add("@ach_typeno", "");
                param.Add("@adec_point", 0);
                param.Add("@adec_amt", 0);

                List<t_m_type_point_change> res = null;
                res = Conn.Query<t_m_type_point_change>("pr_m_get_point_change", param, null, true, null, CommandType.StoredProcedure).ToList();
                ClientLogger.Info($"exec pr_m_get_point_change '{memberno}','',0,0");

                return new APIResult { State = true, Data = res };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_m_get_point_change", ex);
                return new APIResult { State = false, Msg = ex.Message };
            }
        }


        /// <summary>
        /// 设置参数
        /// </summary>
        /// <param name="parm"></param>
        /// <param name="value"></param>
        /// <param name="explain"></param>
        public void SetParameter(string parm, string value, string explain)
        {

            // Returns nothing. The procedure's rows are read into a list that is then discarded,
            // and errors are only logged.
            try
            {

                DynamicParameters param = new DynamicParameters();
                param.Add("@parm", parm);
                param.Add("@value", value);
                param.Add("@explain", explain);
                List<m_drink> mdrinks = Conn.Query<m_drink>("pr_wx_set_parameter", param, null, true, null, CommandType.StoredProcedure).ToList();
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wx_set_parameter", ex);

            }
        }


        public APIResult GetCanBindSecCards(string mobile)
        {
            try
            {
                // Under Iscyms3 the franchise number is also sent. Each card has both money and
                // vch_realamount decrypted into amount and realamount.
                DynamicParameters param = new DynamicParameters();
                param.Add("@mobile", mobile);

                if (ClientContext.Current.Iscyms3)
                {
                    param.Add("@franchiseesNo", ClientContext.Current.FracnchNo);
                    ClientLogger.Info($"exec pr_wct_get_canbind_seccards '{mobile}','{ClientContext.Current.FracnchNo}'");
                }
                else
                {
                    ClientLogger.Info($"exec pr_wct_get_canbind_seccards '{mobile}'");
                }
                var memberInfos = Conn.Query<MemberInfo>("pr_wct_get_canbind_seccards", param, null, true, null, CommandType.StoredProcedure).ToList();

                memberInfos.ForEach(p =>
                {
                    p.amount = DESHelper.MemAmountDecrypt(p.money);
                    p.realamount = DESHelper.MemAmountDecrypt(p.vch_realamount);
                });
                return new APIResult { State = true, Data = memberInfos };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_get_canbind_seccards", ex);
                return new APIResult { State = false, Msg = ex.Message };
            }
        }
        public APIResult GetBindedSeccards(string mobile)
        {
            try
            {
                // Same franchise handling and decryption as GetCanBindSecCards, against the _other
                // listing.
                DynamicParameters param = new DynamicParameters();
                param.Add("@mobile", mobile);
                if (ClientContext.Current.Iscyms3)
                {
                    param.Add("@franchiseesNo", ClientContext.Current.FracnchNo);
                    ClientLogger.Info($"exec pr_wct_get_canbind_seccards_other '{mobile}','{ClientContext.Current.FracnchNo}'");
                }
                else
                {
                    ClientLogger.Info($"exec pr_wct_get_canbind_seccards_other '{mobile}'");
                }
                var memberInfos = Conn.Query<MemberInfo>("pr_wct_get_canbind_seccards_other", param, null, true, null, CommandType.StoredProcedure).ToList();
                memberInfos.ForEach(p =>
                {
                    p.amount = DESHelper.MemAmountDecrypt(p.money);
                    p.realamount = DESHelper.MemAmountDecrypt(p.vch_realamount);
                });
                return new APIResult { State = true, Data = memberInfos };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_get_canbind_seccards_other", ex);
                return new APIResult { State = false, Msg = ex.Message };
            }
        }

        /// <summary>
        /// 查找已经绑定在在openid的副卡
        /// </summary>
        /// <param name="openid"></param>
        /// <returns></returns>
        public APIResult GetSeccards(string openid)
        {
            try
            {
                // Looks cards up by openid rather than mobile, with the same franchise parameter
                // and decryption of both balances.
                DynamicParameters param = new DynamicParameters();
                param.Add("@openid", openid);

                if (ClientContext.Current.Iscyms3)
                {
                    param.Add("@franchiseesNo", ClientContext.Current.FracnchNo);
                    ClientLogger.Info($"exec pr_wct_get_seccards '{openid}','{ClientContext.Current.FracnchNo}'");
                }
                else
                {
                    ClientLogger.Info($"exec pr_wct_get_seccards '{openid}'");
                }
                var memberInfos = Conn.Query<MemberInfo>("pr_wct_get_seccards", param, null, true, null, CommandType.StoredProcedure).ToList();

                memberInfos.ForEach(p =>
                {
                    p.amount = DESHelper.MemAmountDecrypt(p.money);
                    p.realamount = DESHelper.MemAmountDecrypt(p.vch_realamount);
                });
                return new APIResult { State = true, Data = memberInfos };
            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_get_seccards", ex);
                return new APIResult { State = false, Msg = ex.Message };
            }
        }
        public APIResult UnBindSecCards(string memberno, string openid)
        {
            try
            {
                DynamicParameters param = new DynamicParameters();
                param.Add("@memberno", memberno);
                param.Add("@openid", openid);

                // Same last-row result rule: only "N" fails and returns the procedure's message.
                // No transaction is used.
                IDataReader reader = Conn.ExecuteReader("pr_wct_unbind_seccards", param, null, null, CommandType.StoredProcedure);
                string retcode = "";
                string retmess = "";
                while (reader.Read())
                {
                    retcode = reader.GetString(0);
                    retmess = reader.GetString(1);
                }
                reader.Close();
                ClientLogger.Info($"pr_wct_unbind_seccards '{memberno}','{openid}' 结果：retcode:{retcode}:message:{retmess}");
                if (retcode == "N")
                {
                    return new APIResult { State = false, Msg = retmess };
                }
                return new APIResult { State = true };

            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_unbind_seccards", ex);
                return new APIResult { State = false, Msg = ex.Message };
            }

        }

        /// <summary>
        /// 绑定副卡
        /// </summary>
        /// <param name="memberno"></param>
        /// <param name="openid"></param>
        /// <returns></returns>
        public APIResult BindSecCards(string memberno, string openid)
        {
            try
            {
                DynamicParameters param = new DynamicParameters();
                param.Add("@memberNo", memberno);
                param.Add("@openid", openid);

                // Binding uses the same last-row rule as unbinding. The member number is sent as
                // @memberNo.
                IDataReader reader = Conn.ExecuteReader("pr_wct_bind_seccards", param, null, null, CommandType.StoredProcedure);
                string retcode = "";
                string retmess = "";
                while (reader.Read())
                {
                    retcode = reader.GetString(0);
                    retmess = reader.GetString(1);
                }
                reader.Close();
                ClientLogger.Info($"pr_wct_bind_seccards '{memberno}','{openid}' 结果：retcode:{retcode}:message:{retmess}");
                if (retcode == "N")
                {
                    return new APIResult { State = false, Msg = retmess };
                }
                return new APIResult { State = true };

            }
            catch (Exception ex)
            {
                ClientLogger.Error("pr_wct_bind_seccards", ex);
                return new APIResult { State = false, Msg = ex.Message };
            }

        }
    }
}
