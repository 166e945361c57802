/*
 * Handles online payments at the front desk for the signed-in user's hotel: refunds of earlier
 * Alipay and WeChat Pay charges, and collections that scan a customer's payment code. Each public
 * method finds the hotel through Common.User.GetUser and builds the gateway client from that
 * hotel's QlyHotelCode. It calls the gateway first and writes local rows only after the gateway
 * reports success. Refunds save either a unit-account row or a personal account row, linked back
 * to the original charge through RichId, and unit refunds also lower the matching account-book
 * balance. A successful local save is followed by a SaveHXmlUpdown call when the hotel has a
 * QlyHotelCode, and errors in that step are only logged. Each method returns a Chinese message for
 * the user, and the outer catch in each one logs any exception that escapes and rethrows it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELREVIO.Server.Common;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Service.Common;
using WxPayAPI;
using Com.Alipay.Model;
using System.ServiceModel;
using MELREVIO.Server.Models.Utils;
using System.Data;
using System.Data.SqlClient;
using System.Transactions;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models;
using static MELREVIO.Server.Models.Hotel.Bussinesstype;
using MELREVIO.Server.Business;
using Quartz;
using Newtonsoft.Json;
using MELREVIO.Server.DataAccess;
using MELREVIO.Server.DataAccess.Common;
using MsgPush.Contract;

namespace MELREVIO.Server.Service.Hotel.Impl
{
    // 注意: 如果更改此处的类名 "HotelService"，也必须更新 App.config 中对 "HotelService" 的引用。
    public partial class HotelService : BaseService,
        IBankAccountService,
        IDeptService,
        IEmplService,
        IUserService,
        IUserHotelService,
        IPermissionService,
        IRoleService,
        IRolePermService,
        IUserRoleService,
        IHotelService,
        IHLinkService,
        IUpdateLogService,
        ISysConstantService,
        IThStandardService,
        IHAccounts,
        IHBusinessService,
        IHBusinessRemarkService,
        IHSettlementService,
        IHShiftService,
        IHModuleConstService,
        IHCheckinAnalysisByGuestService,
        IHUnitAccountService,
        IHXmlUpdownService,
        IGetServerTime,
        ISysHzService,
        IHBillNoMaintenanceService,
        IHBillRelatedService,
        IHPrintHistoryService,
        IHMessageService,
        IHInvoiceRecordsService,
        IHEventMainService,
        IHEventPointExchRoomLogService,
        IHGuestcontrolService,
        IHCheckinAnalysisByRoomtypeService,
        IHCheckinAnalysisbyStandandServive,
        IHAccountBookService
    {
        /// <summary>
        /// 支付宝退款
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <param name="amount"></param>
        /// <returns></returns>
        public string AliPayRefund(THAccounts hAccounts, double? amount, string remark)
        {
            // Stays empty if the gateway returns a status other than the three handled below, and
            // that empty string is then returned.
            string result = string.Empty;
            try
            {
                // Null, zero and negative amounts are all rejected before any gateway call. The
                // exception goes to the outer catch, which logs it and rethrows it.
                if (!(amount.HasValue && amount.Value > 0))
                {
                    throw new Exception("退款金额必须大于等于0");
                }
                var user = Common.User.GetUser();
                var hotelCode = user.HotelCode;
                // The hotel row supplies QlyHotelCode, which is used to construct the Alif2fAPI
                // client.
                var thhotel = BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = hotelCode }).FirstOrDefault();
                var alipayF2F = new Alif2fAPI(thhotel.QlyHotelCode);
                
                // For a unit-account refund, the gateway call uses the unit record's OrderNo as
                // the trade number and its Remark. These values overwrite the same fields on the
                // passed-in hAccounts.
                if (hAccounts.HUnitAccount != null)
                {
                    hAccounts.CustomAccNo = hAccounts.HUnitAccount.OrderNo;
                    hAccounts.Remark = hAccounts.HUnitAccount.Remark;
                }

                // The amount is passed as given, without the ×100 conversion that the WeChat
                // methods apply.
                var f2FRefundResult = alipayF2F.AliF2FRefund(hAccounts.CustomAccNo, amount.Value, hAccounts.Remark);
                // Local bookkeeping happens only under SUCCESS. FAILED and UNKNOWN only build a
                // message and log the gateway result.
                switch (f2FRefundResult.Status)
                {
                    case ResultEnum.SUCCESS:
                        /**
                         * =============================================================================================================
                         * 支付宝接口 添加账务记录
                         * =============================================================================================================
                         */
                        //获取交班编号
                        var iClassNo = BusinessFacade.HShiftBusiness.SearchHShift(new THShift { Hotelcode = hotelCode, Whether = (short?)HAPPENING_CLAASS.NO }, null).FirstOrDefault().No;
                        // The shift number read just above comes from the shift matched by hotel
                        // and HAPPENING_CLAASS.NO. That number and this one timestamp are stamped
                        // on the refund row, so its time fields all match.
                        var date = DateTime.Now;
                        long? accountsId;
                        bool isSavesuccess;
                        // Unit-account refund: the request's unit-account record is reused as the
                        // refund row. It gets type DWJSTK_ALIPAY, the refund amount and the
                        // current shift, and RichId points at the original unit entry.
                        if (hAccounts.HUnitAccount != null)//单位记账退款
                        {
                            var hUnitAccount = new THUnitAccount();
                            accountsId = hUnitAccount.Id;
                            hUnitAccount = hAccounts.HUnitAccount;
                            hUnitAccount.HotelCode = hotelCode;
                            hUnitAccount.BusinessType = Constants.DWJSTK_ALIPAY;
                            hUnitAccount.BusinessDetail = "支付宝退款";
                            hUnitAccount.Time = date;
                            hUnitAccount.ClassNo = iClassNo;
                            hUnitAccount.Money = (float?)amount.Value;
                            hUnitAccount.Creater = user.UserId;
                            hUnitAccount.Remark = remark;
                            hUnitAccount.RichId = hAccounts.HUnitAccount.Id;
                            hUnitAccount.SettleTime = date;
                            // The save returns the new row id, and longtobool turns it into the
                            // flag that decides whether the follow-up steps run.
                            accountsId = BusinessFacade.HUnitAccountBusiness.SaveHUnitAccount(hUnitAccount);
                            isSavesuccess = accountsId.Value.longtobool();
                        }
                        else//个人记账退款
                        {
                            // Personal-account refund: a new THAccounts row copies the order, room
                            // and archive identifiers from the original charge, and RichId links
                            // it back to that charge's Id.
                            var thAccountsRefund = new THAccounts();
                            accountsId = thAccountsRefund.Id;
                            thAccountsRefund.HotelCode = hotelCode;
                            thAccountsRefund.No = hAccounts.No;
                            thAccountsRefund.RoomNo = hAccounts.RoomNo;
                            thAccountsRefund.ConsumeTime = date;
                            thAccountsRefund.BusinessType = Constants.YYXM_TK_ALIPAY;
                            thAccountsRefund.BusinessDetail = "支付宝退款";
                            thAccountsRefund.Money = (float?)amount.Value;
                            // The refund row's CustomAccNo is the refund request number read from
                            // the Alipay client after AliF2FRefund, not the original trade number.
                            thAccountsRefund.CustomAccNo = alipayF2F.f2fRefundRequestNo;
                            thAccountsRefund.Num = 1;
                            thAccountsRefund.ArchivesNo = hAccounts.ArchivesNo;
                            thAccountsRefund.ClassNo = iClassNo;
                            thAccountsRefund.Creater = user.UserId;
                            thAccountsRefund.Remark = remark;
                            thAccountsRefund.CreateTime = date;
                            thAccountsRefund.RoomCode = hAccounts.RoomCode;
                            thAccountsRefund.RichId = hAccounts.Id;
                            thAccountsRefund.PaymentMethod = Constants.ZFFS_AliPay;
                            accountsId = BusinessFacade.HAccountsBusiness.SaveHAccounts_id(thAccountsRefund);
                            isSavesuccess = accountsId.Value.longtobool();
                        }

                        // If the local row fails to save, the gateway refund has still gone
                        // through. The message therefore still reports success and adds a note
                        // that the local entry is missing.
                        if (isSavesuccess)
                        {
                            // The account-book and sync updates have their own try. An error there
                            // is only logged, and the success message is still returned.
                            try
                            {
                                #region 本地账簿信息修改

                                if (hAccounts.HUnitAccount != null)
                                {
                                    // The account book is found by book code, hotel and the unit
                                    // record's CustomAcc used as archive number. Only the first
                                    // match is updated.
                                    var bookInfos = this.SearchHAccountBook(new THAccountBook { AccountBookCode = hAccounts.HUnitAccount.AccountBookCode, HotelCode = hotelCode, ArchivesNo = hAccounts.HUnitAccount.CustomAcc }, null).List;
                                    //更新账簿余额
                                    if (bookInfos.FirstOrDefault().CheckMoney == null) bookInfos.FirstOrDefault().CheckMoney = 0;
                                    // Only Id, AccountBookCode and CheckMoney are set on the
                                    // entity passed to UpdateHAccountBook. Example: a CheckMoney
                                    // of 500 and a refund of 120 give 380. A null CheckMoney is
                                    // first set to 0, which gives -120.
                                    var bookInfo = new THAccountBook
                                    {
                                        Id = bookInfos.FirstOrDefault().Id,
                                        AccountBookCode = hAccounts.HUnitAccount.AccountBookCode,
                                        CheckMoney = bookInfos.FirstOrDefault().CheckMoney == null ? null : bookInfos.FirstOrDefault().CheckMoney - (float)amount.Value
                                    };
                                    this.UpdateHAccountBook(bookInfo);
                                }
                                #endregion

                                // The hotel is looked up again with First, which throws if none
                                // matches. Any such error lands in the inner catch, and the sync
                                // record is written only when QlyHotelCode is non-empty.
                                var qlyHotelCode = BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = hotelCode }).First().QlyHotelCode;
                                if (!string.IsNullOrEmpty(qlyHotelCode))
                                {
                                    // Records the new refund row's id and the original trade
                                    // number under BusinessType.账務. The literal "3" here differs
                                    // from the "4", "2" and "1" passed by the other methods in
                                    // this file.
                                    this.SaveHXmlUpdown(new THXmlUpdown { Hotelcode = hotelCode, QlyHotelcode = qlyHotelCode }, BusinessType.账务, "1", ((long)accountsId).ToString(), "3", hAccounts.CustomAccNo, string.Empty);
                                }
                            }
                            catch (Exception ex1)
                            {
                                log.Error(ex1.Message, ex1);
                            }
                            // RefundFee comes from the gateway response, so the message shows the
                            // amount Alipay confirmed rather than the amount that was requested.
                            result = "退款成功，退款金额：" + f2FRefundResult.response.RefundFee + "元";
                        }
                        else
                        {
                            result = "退款成功，退款金额：" + f2FRefundResult.response.RefundFee + "元【插入本地账务失败】";
                            // Logs the original charge's Id so the missing refund row can be
                            // traced back.
                            log.Error(result + "退款账务id：" + hAccounts.Id);
                        }
                        break;
                    //支付失败
                    case ResultEnum.FAILED:

                        // The gateway's SubMsg is the reason shown to the user, and the full
                        // result is logged as XML.
                        result = "退款失败，失败原因：" + f2FRefundResult.response.SubMsg;
                        log.Error("退款失败，【" + f2FRefundResult.ToXmlPrintString() + "】");
                        break;
                    //不知道是不是支付成功失败
                    case ResultEnum.UNKNOWN:
                        // Under UNKNOWN, a null response is reported as a configuration or network
                        // problem. A response that is present asks staff to use the manual refund
                        // process instead.
                        if (f2FRefundResult.response == null)
                        {
                            result = "配置或网络异常，请检查";
                            log.Error("配置或网络异常，请检查，【" + f2FRefundResult.ToXmlPrintString() + "】");
                        }
                        else
                        {
                            result = "系统异常，请走人工退款流程";
                            log.Error("系统异常，请走人工退款流程，【" + f2FRefundResult.ToXmlPrintString() + "】");
                        }
                        break;

                }

                return result;
            }
            catch (Exception ex)
            {
                // Logs the exception and rethrows it with its original stack trace, so callers
                // still see the failure.
                log.Error(ex.Message, ex);
                throw;
            }
        }
        /// <summary>
        /// 微信退款
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <param name="amount"></param>
        /// <returns></returns>
        public string WeChatPayRefund(THAccounts hAccounts, double? amount, string remark)
        {
            string result = string.Empty;
            try
            {
                // Applies the same amount rule as AliPayRefund: null, zero and negative amounts
                // are rejected before any gateway call.
                if (!(amount.HasValue && amount.Value > 0))
                {
                    throw new Exception("退款金额必须大于等于0");
                }
                var user = Common.User.GetUser();
                var hotelCode = user.HotelCode;
                var thhotel = BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = hotelCode }).FirstOrDefault();
                // The WechatAPI client is built from the hotel's QlyHotelCode.
                var wechat = new WechatAPI(thhotel.QlyHotelCode);

                // For unit-account refunds, the unit's OrderNo and Money replace the charge number
                // and the total, because WeChatRefund takes both the original total and the refund
                // amount.
                if (hAccounts.HUnitAccount != null)
                {
                    hAccounts.CustomAccNo = hAccounts.HUnitAccount.OrderNo;
                    hAccounts.Money = hAccounts.HUnitAccount.Money;
                }
                var payResult = new WxPayData();
                // Both totals are sent in fen, multiplied by 100. An original charge of 300 with a
                // refund of 120.5 sends 30000 and 12050. The first attempt uses the
                // unsettled-funds source.
                payResult = wechat.WeChatRefund(hAccounts.CustomAccNo, hAccounts.Money.Value * 100, amount.Value * 100, "REFUND_SOURCE_UNSETTLED_FUNDS", "");
                // Only a FAIL result with err_code NOTENOUGH triggers a second attempt using the
                // recharge-funds source. Any other outcome is kept as it is.
                if (payResult.GetValue("result_code") != null && payResult.GetValue("result_code").ToString() == "FAIL" && payResult.GetValue("err_code").ToString() == "NOTENOUGH")
                {
                    payResult = wechat.WeChatRefund(hAccounts.CustomAccNo, hAccounts.Money.Value * 100, amount.Value * 100, "REFUND_SOURCE_RECHARGE_FUNDS", "");
                }
                payResult.ToPrintStr();
                // Success requires both return_code and result_code to be SUCCESS. A missing
                // result_code takes the failure branch.
                if (payResult.GetValue("return_code").ToString() == "SUCCESS"&&payResult.GetValue("result_code")!=null && payResult.GetValue("result_code").ToString() == "SUCCESS")
                {
                    /**
                     * =============================================================================================================
                     * 		微信支付 添加账务记录
                     * =============================================================================================================
                     */
                    if (payResult.GetValue("return_msg").ToString()=="三次重试后仍然WebException")
                    {
                        string outrefund_no = payResult.GetValue("out_refund_no").ToString();
                        log.Info("三次重试后仍然WebException,out_refund_no：" + outrefund_no + "请走人工退款流程");
                    }
                    //获取交班编号
                    var iClassNo = BusinessFacade.HShiftBusiness.SearchHShift(new THShift { Hotelcode = hotelCode, Whether = (short?)HAPPENING_CLAASS.NO }, null).FirstOrDefault().No;
                    // The shift number and this timestamp are stamped on the refund row, as in
                    // AliPayRefund.
                    var date = DateTime.Now;
                    long? accountsId;
                    bool isSavesuccess;
                    // Unit-account refund row typed DWJSTK_WXinPAY. Apart from that, it follows
                    // the Alipay unit branch field for field.
                    if (hAccounts.HUnitAccount != null)//单位记账退款
                    {
                        var hUnitAccount = new THUnitAccount();
                        hUnitAccount = hAccounts.HUnitAccount;
                        hUnitAccount.HotelCode = hotelCode;
                        hUnitAccount.BusinessType = Constants.DWJSTK_WXinPAY;
                        hUnitAccount.BusinessDetail = "微信退款";
                        hUnitAccount.Time = date;
                        hUnitAccount.ClassNo = iClassNo;
                        hUnitAccount.Money = (float?)amount.Value;
                        hUnitAccount.Creater = user.UserId;
                        hUnitAccount.Remark = remark;
                        hUnitAccount.RichId = hAccounts.HUnitAccount.Id;
                        hUnitAccount.SettleTime = date;
                        accountsId = BusinessFacade.HUnitAccountBusiness.SaveHUnitAccount(hUnitAccount);
                        isSavesuccess = accountsId.Value.longtobool();
                    }
                    else//个人记账退款
                    {
                        var thAccountsRefund = new THAccounts();
                        thAccountsRefund.HotelCode = hotelCode;
                        thAccountsRefund.No = hAccounts.No;
                        thAccountsRefund.RoomNo = hAccounts.RoomNo;
                        thAccountsRefund.ConsumeTime = date;
                        thAccountsRefund.BusinessType = Constants.YYXM_TK_WECHATPAY;
                        thAccountsRefund.BusinessDetail = "微信退款";
                        thAccountsRefund.Money = (float?)amount.Value;
                        // CustomAccNo is the refund order number the WechatAPI client holds after
                        // the last WeChatRefund call, which is the second call when a retry
                        // happened.
                        thAccountsRefund.CustomAccNo = wechat.wechatRefundOrderNo;
                        thAccountsRefund.Num = 1;
                        thAccountsRefund.ArchivesNo = hAccounts.ArchivesNo;
                        thAccountsRefund.ClassNo = iClassNo;
                        thAccountsRefund.Creater = user.UserId;
                        thAccountsRefund.Remark = remark;
                        thAccountsRefund.CreateTime = date;
                        thAccountsRefund.RoomCode = hAccounts.RoomCode;
                        thAccountsRefund.RichId = hAccounts.Id;
                        thAccountsRefund.PaymentMethod = Constants.ZFFS_WXinPay;
                        accountsId = BusinessFacade.HAccountsBusiness.SaveHAccounts_id(thAccountsRefund);
                        isSavesuccess = accountsId.Value.longtobool();
                    }
                    // A failed local save still reports the refund as done, because the gateway
                    // accepted it. The original charge's Id is logged.
                    if (isSavesuccess)
                    {
                        try
                        {
                            #region 本地账簿信息修改

                            if (hAccounts.HUnitAccount != null)
                            {
                                // Uses the same book lookup and CheckMoney reduction as the Alipay
                                // refund. For example, a balance of 200 and a refund of 50 leave
                                // 150.
                                var bookInfos = this.SearchHAccountBook(new THAccountBook { AccountBookCode = hAccounts.HUnitAccount.AccountBookCode, HotelCode = hotelCode, ArchivesNo = hAccounts.HUnitAccount.CustomAcc }, null).List;
                                //更新账簿余额
                                if (bookInfos.FirstOrDefault().CheckMoney == null) bookInfos.FirstOrDefault().CheckMoney = 0;
                                var bookInfo = new THAccountBook
                                {
                                    Id = bookInfos.FirstOrDefault().Id,
                                    AccountBookCode = hAccounts.HUnitAccount.AccountBookCode,
                                    CheckMoney = bookInfos.FirstOrDefault().CheckMoney == null ? null : bookInfos.FirstOrDefault().CheckMoney - (float)amount.Value
                                };
                                this.UpdateHAccountBook(bookInfo);
                            }
                            #endregion

                            //添加XmlUp
                            var qlyHotelCode = BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = hotelCode }).First().QlyHotelCode;
                            if (!string.IsNullOrEmpty(qlyHotelCode))
                            {
                                // The literal "4" sets this sync call apart from the Alipay
                                // refund's "3". The id of the new refund row is passed as text.
                                this.SaveHXmlUpdown(new THXmlUpdown { Hotelcode = hotelCode, QlyHotelcode = qlyHotelCode }, BusinessType.账务, "1", ((long)accountsId).ToString(), "4", hAccounts.CustomAccNo, string.Empty);
                            }
                        }
                        catch (Exception ex1)
                        {
                            log.Error(ex1.Message, ex1);
                        }
                        // refund_fee is in fen, so 12050 is shown as 120.5.
                        result = "退款成功，退款金额：" + (Convert.ToDouble(payResult.GetValue("refund_fee").ToString()) / 100) + "元";
                    }
                    else
                    {
                        result = "退款成功，退款金额：" + (Convert.ToDouble(payResult.GetValue("refund_fee").ToString()) / 100) + "元【插入本地账务失败】";
                        log.Error(result + "退款账务id：" + hAccounts.Id);
                    }
                }
                else
                {
                    // On failure, the message shows the gateway's return_msg, plus err_code_des
                    // when present. The full response is logged as XML.
                    result = "退款失败,返回信息：" + payResult.GetValue("return_msg").ToString();
                    if (payResult.GetValue("err_code_des") != null)
                    {
                        result += ",错误代码描述：" + payResult.GetValue("err_code_des").ToString();
                    }
                    log.Error(payResult.ToXmlPrintString());
                }

                return result;
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
                throw;
            }
        }

        /// <summary>
        /// 微信付款码收款
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <param name="uMember"></param>
        /// <param name="authCode"></param>
        /// 
        /// authCode	string(128)	是	授权码，用户的刷卡条形码或者扫码枪扫描二维码的值
        /// total_fee	Int	是	 订单总金额，单位为分，只能为整数，详见支付金额
        /// <returns></returns>
        public string WeChatMicroPayCollection(THAccounts hAccounts, TUMember uMember, string authCode, double? amount)
        {
            string result = "";
            try
            {
                var user = Common.User.GetUser();
                var hotelCode = user.HotelCode;
                var thhotel = BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = hotelCode }).FirstOrDefault();
                //交班编号
                var iClassNo = BusinessFacade.HShiftBusiness.SearchHShift(new THShift { Hotelcode = hotelCode, Whether = (short?)HAPPENING_CLAASS.NO }, null).FirstOrDefault().No;
                // The current shift number is set on the incoming record before payment, so
                // SaveCollectionHAccounts stores it with the collection.
                hAccounts.ClassNo = iClassNo;
                var wechat = new WechatAPI(thhotel.QlyHotelCode);
                // There is no range check on amount, and a null amount throws on .Value and
                // reaches the outer catch. The amount goes out in fen, so 88.8 becomes 8880,
                // together with the scanned authCode.
                WxPayData payResult = wechat.WeChatMicroPay(amount.Value * 100, authCode);

                // Both return_code and result_code must be SUCCESS. Anything else takes the
                // failure branch without touching local records.
                if (payResult.GetValue("return_code").ToString() == "SUCCESS" && payResult.GetValue("result_code").ToString() == "SUCCESS")
                {
                    // The gateway's transaction_id becomes the record's CustomAccNo before saving,
                    // which ties the local row to the WeChat payment.
                    hAccounts.CustomAccNo = payResult.GetValue("transaction_id").ToString();
                    string reuslt = SaveCollectionHAccounts(hAccounts, uMember);
                    // Any return value other than Constants.SUCCESS is reported as a local save
                    // failure, even though the payment itself succeeded.
                    if (reuslt == Constants.SUCCESS)
                    {
                        try
                        {
                            var qlyHotelCode = BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = hotelCode }).First().QlyHotelCode;
                            if (!string.IsNullOrEmpty(qlyHotelCode))
                            {
                                var thXmlUpdown = new THXmlUpdown { Hotelcode = hotelCode, QlyHotelcode = qlyHotelCode };
                                // hAccounts.Id is read after the save and passed with the literal
                                // "2" and no trade number.
                                this.SaveHXmlUpdown(thXmlUpdown, BusinessType.账务, "1", hAccounts.Id.ToString(), "2", string.Empty, string.Empty);
                            }
                        }
                        catch (Exception ex1)
                        {
                            log.Error(ex1.Message, ex1);
                        }
                        // total_fee is in fen, so 8880 is shown as 88.8.
                        result = result = "收款成功,支付金额：" + (Convert.ToDouble(payResult.GetValue("total_fee").ToString()) / 100) + "元";
                    }
                    else
                    {
                        result = "收款成功,支付金额：" + (Convert.ToDouble(payResult.GetValue("total_fee").ToString()) / 100) + "元【插入本地账务失败】";
                    }
                }
                else
                {
                    // The message combines err_code and err_code_des from the response.
                    result = "支付失败,错误代码：" + payResult.GetValue("err_code").ToString() + ",错误描述：" + payResult.GetValue("err_code_des").ToString();
                }
                return result;
            }
            catch (Exception ex)
            {
                // Logs the exception and rethrows it unchanged.
                log.Error(ex.Message, ex);
                throw;
            }
        }
        /// <summary>
        /// 支付宝扫码当面付付款
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <param name="uMember"></param>
        /// <param name="authCode"></param>
        /// <param name="amount"></param>
        /// 
        /// authCode	string(128)	是	支付授权码，25~30开头的长度为16~24位的数字，实际字符串长度以开发者获取的付款码长度为准
        /// total_fee	Int	是	 订单总金额，单位为分，只能为整数，详见支付金额
        /// <returns></returns>
        public string AliF2FCollection(THAccounts hAccounts, TUMember uMember, string authCode, double? amount)
        {
            string result = "";
            try
            {
                var user = Common.User.GetUser();
                var hotelCode = user.HotelCode;
                var thhotel = BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = hotelCode }).FirstOrDefault();
                // The hotel name is passed to AliF2FPay together with the operator's UserId.
                var hname = thhotel.Name;
                //交班编号
                var iClassNo = BusinessFacade.HShiftBusiness.SearchHShift(new THShift { Hotelcode = hotelCode, Whether = (short?)HAPPENING_CLAASS.NO }, null).FirstOrDefault().No;
                // The current shift number is set on the incoming record so that the save below
                // stores it.
                hAccounts.ClassNo = iClassNo;
                var alipayF2F = new Alif2fAPI(thhotel.QlyHotelCode);

                // The amount is passed without conversion, and the first and last arguments are
                // null.
                AlipayF2FPayResult payResult = alipayF2F.AliF2FPay(null, authCode, amount.Value, user.UserId, hname, null);

                // Only SUCCESS writes local records. FAILED and UNKNOWN only build a message and
                // log.
                switch (payResult.Status)
                {
                    //支付成功
                    case ResultEnum.SUCCESS:
                        // The client's f2fPayOrderNo, read after AliF2FPay, becomes the record's
                        // CustomAccNo.
                        hAccounts.CustomAccNo = alipayF2F.f2fPayOrderNo;
                        // result first holds the save status and is then replaced by the user
                        // message in both branches below.
                        result = this.SaveCollectionHAccounts(hAccounts, uMember);
                        if (result == Constants.SUCCESS)
                        {
                            try
                            {
                                var qlyHotelCode = BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = hotelCode }).First().QlyHotelCode;
                                if (!string.IsNullOrEmpty(qlyHotelCode))
                                {
                                    var thXmlUpdown = new THXmlUpdown { Hotelcode = hotelCode, QlyHotelcode = qlyHotelCode };
                                    // Sync call with the literal "1" and the saved record's Id.
                                    this.SaveHXmlUpdown(thXmlUpdown, BusinessType.账务, "1", hAccounts.Id.ToString(), "1", string.Empty, string.Empty);
                                }
                            }
                            catch (Exception ex1)
                            {
                                log.Error(ex1.Message, ex1);
                            }
                            // BuyerLogonId and TotalAmount from the gateway response make up the
                            // success message.
                            result = "收款成功，支付宝账号：" + payResult.response.BuyerLogonId + "，金额：" + payResult.response.TotalAmount + "元";
                        }
                        else
                        {
                            result = "收款成功，支付宝账号：" + payResult.response.BuyerLogonId + "，金额：" + payResult.response.TotalAmount + "元【插入本地账务失败】";
                        }
                        break;
                    //支付失败
                    case ResultEnum.FAILED:
                         // The gateway's SubMsg is shown as it is, and a blank one falls back to a
                         // generic retry message.
                         var f2fPayFailedMsg = payResult.response.SubMsg;
                         result = f2fPayFailedMsg;
                         if (string.IsNullOrWhiteSpace(f2fPayFailedMsg))
                         {
                             result = "支付失败，请检查参数后重试";
                         }
                         // The log pairs the payment order number with the room order number
                         // hAccounts.No and the response's Body, Code, Msg, SubCode and SubMsg.
                         log.Error("支付失败【支付订单号：" + alipayF2F.f2fPayOrderNo + "，房间订单号：" + hAccounts.No + "】，Body:" + payResult.response.Body +
                             "，Code:" + payResult.response.Code + ",Msg:" + payResult.response.Msg + ",SubCode:" + payResult.response.SubCode + ",SubMsg:" + payResult.response.SubMsg);
                        break;
                    //不知道是不是支付成功失败
                    case ResultEnum.UNKNOWN:
                        // UNKNOWN asks the operator to retry with a new external order number. The
                        // log uses null-conditional access, so a missing response is tolerated
                        // here.
                        result = "网络异常，请检查网络配置后，更换外部订单号重试";
                        log.Error("支付失败【支付订单号：" + alipayF2F.f2fPayOrderNo + "，房间订单号：" + hAccounts.No + "】，Body:" + payResult.response?.Body +
                            "，Code:" + payResult.response?.Code + ",Msg:" + payResult.response?.Msg + ",SubCode:" + payResult.response?.SubCode + ",SubMsg:" + payResult.response?.SubMsg);
                        break;
                }
                // A status other than the three handled above leaves result as the empty string.
                return result;
            }
            catch (Exception ex)
            {
                // Logs the exception and rethrows it unchanged.
                log.Error(ex.Message, ex);
                throw;
            }
        }

    }
}
