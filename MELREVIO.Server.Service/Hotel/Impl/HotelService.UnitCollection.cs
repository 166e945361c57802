/*
 * Takes a face-to-face payment for a unit or agency account through Alipay or WeChat Pay, then
 * records it locally. Both methods run in the same order: they set the hotel, the settle flag and
 * time and the current shift number on the incoming THUnitAccount, then call the payment gateway.
 * Only when the gateway reports success is the row saved. Only after a successful save is the
 * money added to the matching account book and an XmlUpdown record written, and failures in that
 * step are only logged. The caller gets a message string, while other exceptions are logged and
 * rethrown.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using MELREVIO.Server.Business.Hotel;
using MELREVIO.Server.Common;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Service.Common;
using log4net;

#endregion

namespace MELREVIO.Server.Service.Hotel.Impl
{
    /// <summary>
    /// <para>项目描述：酒店后台服务实现</para>
    /// <para>功能点：返回酒店后台服务实现结果类，后台服务器WCF服务接口的实现类</para>
    /// </summary>
    public partial class HotelService : BaseService, IBankAccountService, IDeptService, IEmplService, IUserService, IUserHotelService, IPermissionService, IRoleService, IRolePermService, IUserRoleService, IHotelService, IHLinkService, IUpdateLogService, ISysConstantService, IThStandardService, IHAccounts, IHBusinessService, IHBusinessRemarkService, IHSettlementService, IHShiftService, IHModuleConstService, IHCheckinAnalysisByGuestService, IHUnitAccountService, IHXmlUpdownService, IGetServerTime, ISysHzService, IHBillNoMaintenanceService, IHBillRelatedService, IHPrintHistoryService, IHMessageService, IHInvoiceRecordsService, IHEventMainService, IHEventPointExchRoomLogService, IHGuestcontrolService, IHCheckinAnalysisByRoomtypeService, IHCheckinAnalysisbyStandandServive, IHAccountBookService
    {
        #region 单位中介账户客户端【新】
        /// <summary>
        /// 单位中介账户支付宝当面付
        /// </summary>
        public string UnitAliF2FCollection(THUnitAccount hUnitAccounts, string authCode, double? amount)
        {
            // Stays empty if the gateway status matches none of the handled cases, so an empty
            // string is returned.
            string hResult = "";
            // Records whether the local save succeeded and decides whether the account-book step
            // runs.
            string strReturnCode = "";
            try
            {
                THUser user = Common.User.GetUser();
                string hotelCode = hUnitAccounts.HotelCode;
                // The logged-in user's hotel is used only when the account has no hotel code; the
                // WeChat method always uses the user's hotel.
                if (string.IsNullOrWhiteSpace(hUnitAccounts.HotelCode))
                {
                    hotelCode = user.HotelCode;
                }
                hUnitAccounts.HotelCode = hotelCode;
                // The row is marked settled with the current server time before the payment call,
                // so these values are what get saved on success.
                hUnitAccounts.IsSettle = Convert.ToInt16(1);
                hUnitAccounts.SettleTime = DateTime.Now;

                //获取酒店名称
                THHotel thHotel = BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = hotelCode }).FirstOrDefault();
                string hotelName = thHotel.Name;
                // The shift number comes from the first shift of this hotel whose Whether field is
                // 0, and is saved as ClassNo.
                string classNo = BusinessFacade.HShiftBusiness.SearchHShift(new THShift { Hotelcode = hotelCode, Whether = Convert.ToInt16(0) }, null).FirstOrDefault().No;

                hUnitAccounts.ClassNo = classNo;

                // The gateway client is built from the hotel's QlyHotelCode, not its HotelCode.
                var aliF2FRequester = new MELREVIO.Server.Common.Alif2fAPI(thHotel.QlyHotelCode);
                // The nullable amount is cast and passed unscaled, while the WeChat method
                // multiplies it by 100.
                var f2fPayResult = aliF2FRequester.AliF2FPay(null, authCode, (double)amount, user.UserId, hotelName, null);

                switch (f2fPayResult.Status)
                {
                    case Com.Alipay.Model.ResultEnum.SUCCESS:
                        #region 保存数据
                        // The order number is read from the requester after AliF2FPay has run, so
                        // this read must stay after the pay call.
                        hUnitAccounts.OrderNo = aliF2FRequester.f2fPayOrderNo;
                        // If the save fails, the account-book step is skipped, but the payment has
                        // already been taken, so the message still reports success with a failure
                        // suffix.
                        bool saveResult = BusinessFacade.HUnitAccountBusiness.SaveHUnitAccount(hUnitAccounts).longtobool();
                        if (saveResult)
                            strReturnCode = Constants.SUCCESS;
                        else
                            strReturnCode = Constants.ERROR0;

                        #region 创建账务账
                        if (strReturnCode == Constants.SUCCESS)
                        {
                            try
                            {
                                /////修改账务账金额
                                IList<THAccountBook> accountBooks = SearchHAccountBook(new THAccountBook
                                {
                                    AccountBookCode = hUnitAccounts.AccountBookCode,
                                    HotelCode = hUnitAccounts.HotelCode,
                                    ArchivesNo = hUnitAccounts.CustomAcc
                                }, null).List;
                                // A null CheckMoney on the first matching book counts as 0. With
                                // CheckMoney null and Money 200, the new total is 200; with
                                // CheckMoney 500, it is 700.
                                if (accountBooks.FirstOrDefault().CheckMoney == null)
                                {
                                    accountBooks.FirstOrDefault().CheckMoney = 0;
                                }
                                // A new object carrying only Id, code and the new total is passed
                                // to the update.
                                THAccountBook uTHAccountBook = new THAccountBook { Id = accountBooks.FirstOrDefault().Id, AccountBookCode = hUnitAccounts.AccountBookCode };
                                uTHAccountBook.CheckMoney = accountBooks.FirstOrDefault().CheckMoney + hUnitAccounts.Money;
                                UpdateHAccountBook(uTHAccountBook);

                                //生成XmlUpdown数据.
                                string qlyCode = BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel
                                {
                                    HotelCode = hotelCode
                                }).First().QlyHotelCode;
                                // The upload record is written only when the hotel has a non-empty
                                // QlyHotelCode.
                                if (!string.IsNullOrEmpty(qlyCode))
                                {
                                    THXmlUpdown xmlupdown = new THXmlUpdown() { Hotelcode = hotelCode, QlyHotelcode = qlyCode };
                                    // The saved row's Id links the record to this payment; the
                                    // fifth argument is "1" here and "2" in the WeChat method.
                                    SaveHXmlUpdown(xmlupdown, Models.Hotel.Bussinesstype.BusinessType.THUnitAccountService, "1", hUnitAccounts.Id.ToString(), "1", string.Empty, string.Empty);
                                }
                            }
                            catch (Exception ex)
                            {
                                // Errors in the book update or upload record are logged and
                                // swallowed, so the caller still gets a success message for a
                                // payment that was already collected.
                                log.Error(ex.Message, ex);
                            }
                            // The message is built from the buyer's logon id and the total amount
                            // in the gateway response.
                            hResult = "收款成功，支付宝账号：" + f2fPayResult.response.BuyerLogonId + "，金额：" + f2fPayResult.response.TotalAmount + "元";
                        }
                        else
                        {

                            hResult = "收款成功，支付宝账号：" + f2fPayResult.response.BuyerLogonId + "，金额：" + f2fPayResult.response.TotalAmount + "元【插入本地单位中介账务失败】";
                        }
                        #endregion
                        #endregion
                        break;
                    case Com.Alipay.Model.ResultEnum.FAILED:
                        // A failed payment returns the gateway's SubMsg, or a fixed text when that
                        // is blank; nothing is saved.
                        hResult = f2fPayResult.response.SubMsg;
                        if (string.IsNullOrWhiteSpace(hResult))
                        {
                            hResult = "支付失败，请检查参数后重试";
                        }
                        // The log line holds the order number, the account book code and all
                        // response codes and messages, for tracing the failed charge.
                        log.Error("支付失败【支付订单号：" + aliF2FRequester.f2fPayOrderNo + "，账套号：" + hUnitAccounts.AccountBookCode + "】，Body:" + f2fPayResult.response.Body + "，Code:" + f2fPayResult.response.Code + ",Msg:" + f2fPayResult.response.Msg + ",SubCode:" + f2fPayResult.response.SubCode + ",SubMsg:" + f2fPayResult.response.SubMsg);
                        break;
                    case Com.Alipay.Model.ResultEnum.UNKNOWN:
                        // An UNKNOWN status returns a fixed network-error text asking the user to
                        // retry with a new external order number; nothing is saved.
                        hResult = "网络异常，请检查网络配置后，更换外部订单号重试";
                        log.Error("支付失败【支付订单号：" + aliF2FRequester.f2fPayOrderNo + "，账套号：" + hUnitAccounts.AccountBookCode + "】，Body:" + f2fPayResult.response.Body + "，Code:" + f2fPayResult.response.Code + ",Msg:" + f2fPayResult.response.Msg + ",SubCode:" + f2fPayResult.response.SubCode + ",SubMsg:" + f2fPayResult.response.SubMsg);
                        break;
                    default:
                        break;
                }

            }
            catch (Exception e)
            {
                log.Error(e.Message, e);
                // A bare throw keeps the original stack trace after logging.
                throw;
            }
            return hResult;
        }

        /// <summary>
        /// 单位中介账户微信当面付
        /// </summary>
        public string UnitWeChatMicroPayCollection(THUnitAccount hAccounts, string authCode, double? amount)
        {
            string hResult = "";
            string strReturnCode = "";
            try
            {
                THUser user = Common.User.GetUser();
                // The user's hotel always overwrites any hotel code the caller supplied.
                string hotelCode = user.HotelCode;
                hAccounts.HotelCode = hotelCode;
                hAccounts.IsSettle = Convert.ToInt16(1);
                hAccounts.SettleTime = DateTime.Now;

                //获取酒店名称
                THHotel thHotel = BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = hotelCode }).FirstOrDefault();
                string hotelName = thHotel.Name;
                // Chosen the same way as in the Alipay method: the first shift of this hotel whose
                // Whether field is 0.
                string classNo = BusinessFacade.HShiftBusiness.SearchHShift(new THShift { Hotelcode = hotelCode, Whether = Convert.ToInt16(0) }, null).FirstOrDefault().No;

                hAccounts.ClassNo = classNo;

                var webhoxWechatService = new MELREVIO.Server.Common.WeChatPay.WechatAPI(thHotel.QlyHotelCode);
                // The amount is scaled by 100 to WeChat's smallest unit, so 12.5 becomes 1250. A
                // null amount makes the cast throw, and the outer catch logs and rethrows it.
                var microPayResult = webhoxWechatService.WeChatMicroPay((double)(amount * 100), authCode);
                // The payment counts only when both return_code and result_code equal "SUCCESS".
                if (microPayResult.GetValue("return_code").ToString() == "SUCCESS" && microPayResult.GetValue("result_code").ToString() == "SUCCESS")
                {
                    // WeChat's transaction_id becomes the saved OrderNo.
                    hAccounts.OrderNo = microPayResult.GetValue("transaction_id").ToString();

                    #region 保存数据
                    // A failed save skips the book update, and the result still reports the
                    // collected amount with a failure suffix.
                    bool saveResult = BusinessFacade.HUnitAccountBusiness.SaveHUnitAccount(hAccounts).longtobool();
                    if (saveResult)
                        strReturnCode = Constants.SUCCESS;
                    else
                        strReturnCode = Constants.ERROR0;

                    #region 创建账务账
                    if (strReturnCode == Constants.SUCCESS)
                    {
                        try
                        {
                            /////修改账务账金额
                            IList<THAccountBook> accountBooks = SearchHAccountBook(new THAccountBook
                            {
                                AccountBookCode = hAccounts.AccountBookCode,
                                HotelCode = hAccounts.HotelCode,
                                ArchivesNo = hAccounts.CustomAcc
                            }, null).List;
                            // The same null-as-zero rule as in the Alipay method is applied before
                            // the Money is added.
                            if (accountBooks.FirstOrDefault().CheckMoney == null)
                            {
                                accountBooks.FirstOrDefault().CheckMoney = 0;
                            }
                            THAccountBook uTHAccountBook = new THAccountBook { Id = accountBooks.FirstOrDefault().Id, AccountBookCode = hAccounts.AccountBookCode };
                            uTHAccountBook.CheckMoney = accountBooks.FirstOrDefault().CheckMoney + hAccounts.Money;
                            UpdateHAccountBook(uTHAccountBook);

                            //生成XmlUpdown数据.
                            string qlyCode = BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel
                            {
                                HotelCode = hotelCode
                            }).First().QlyHotelCode;
                            // Skipped when the hotel has no QlyHotelCode.
                            if (!string.IsNullOrEmpty(qlyCode))
                            {
                                THXmlUpdown xmlupdown = new THXmlUpdown() { Hotelcode = hotelCode, QlyHotelcode = qlyCode };
                                SaveHXmlUpdown(xmlupdown, Models.Hotel.Bussinesstype.BusinessType.THUnitAccountService, "1", hAccounts.Id.ToString(), "2", string.Empty, string.Empty);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Logged and swallowed so the collected payment is still reported as a
                            // success.
                            log.Error(ex.Message, ex);
                        }
                        // total_fee comes back in the smallest unit and is divided by 100, so
                        // "1250" is shown as 12.5.
                        hResult = hResult = "收款成功,支付金额：" + Convert.ToDouble(microPayResult.GetValue("total_fee").ToString()) / 100 + "元";
                    }
                    else
                    {

                        hResult = "收款成功,支付金额：" + Convert.ToDouble(microPayResult.GetValue("total_fee").ToString()) / 100 + "元【插入本地单位中介账务失败】";
                    }
                    #endregion
                    #endregion
                }
                else
                {
                    // The failure message is built from err_code and err_code_des; no local row is
                    // saved.
                    hResult = "支付失败,错误代码：" + microPayResult.GetValue("err_code").ToString() + ",错误描述：" + microPayResult.GetValue("err_code_des").ToString();
                }
            }
            catch (Exception e)
            {
                // Exceptions from the lookups, the gateway call or the save are logged here and
                // rethrown to the caller.
                log.Error(e.Message, e);
                throw;
            }
            return hResult;
        }
        #endregion
    }
}
