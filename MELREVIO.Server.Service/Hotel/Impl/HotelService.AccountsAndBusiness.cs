/*
 * Records reversal ("red") entries against unit accounts, saves waived and debt write-off account
 * entries, and reads and maintains business (营业) records. Most methods first fill a blank hotel
 * code from the current user, then pass the object to the matching BusinessFacade component and
 * turn its result into Constants.SUCCESS, an ERROR0 code or an exception. SaveUnitRichHAccounts is
 * the only multi-step flow: it validates, updates the original entry, saves a negated
 * counter-entry, and then adjusts customer or member balances. Where an exception is caught, a new
 * exception carrying only the original message is thrown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using MELREVIO.Server.Common;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Models;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Service.Common;

namespace MELREVIO.Server.Service.Hotel.Impl
{
    public partial class HotelService : BaseService, IBankAccountService, IDeptService, IEmplService, IUserService,
                                IUserHotelService, IPermissionService, IRoleService, IRolePermService, IUserRoleService,
                                IHotelService, IHLinkService, IUpdateLogService, ISysConstantService, IThStandardService,
                                IHAccounts, IHBusinessService, IHBusinessRemarkService, IHSettlementService, IHShiftService,
                                IHModuleConstService, IHCheckinAnalysisByGuestService, IHUnitAccountService,
                                IHXmlUpdownService, IGetServerTime, ISysHzService, IHBillNoMaintenanceService, IHBillRelatedService,
                                IHPrintHistoryService, IHMessageService, IHInvoiceRecordsService, IHEventMainService, IHEventPointExchRoomLogService, IHGuestcontrolService, IHCheckinAnalysisByRoomtypeService, IHCheckinAnalysisbyStandandServive, IHAccountBookService
    {
        #region 账务相关

        /// <summary>
        /// 冲红账务详情
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public string SaveUnitRichHAccounts(THUnitAccount hAccounts, string flag, string info)
        {
            try
            {
                // The amount is captured before Money is negated further down, so the balance
                // updates below use the original positive value; a null Money counts as 0 here.
                float?     hAccountsMoney = hAccounts.Money ?? 0;
                long?      richId         = hAccounts.RichId;
                // For the reservation-item type the member must exist before anything is written,
                // so a missing card aborts with no records changed.
                if (hAccounts.BusinessType.Equals(Constants.DWYYXM12) &&
                    BusinessFacade.UMemberBusiness.SearchUMember(new TUMember { AccNo = hAccounts.CardNo }).FirstOrDefault() == null)
                {
                    throw new Exception("会员不存在");
                }
                if ((string.IsNullOrWhiteSpace(hAccounts.HotelCode)))
                {
                    string hotelCode = Common.User.GetUser().HotelCode;
                    hAccounts.HotelCode = hotelCode;
                }
                // The reason text in Info is appended to the detail that is saved with the
                // reversal entry.
                hAccounts.BusinessDetail = hAccounts.BusinessDetail + ",原因：" + hAccounts.Info;
                // This partial object carries only Id (the reversed entry's id), Red and, later,
                // AccAttr, and is used to update the original entry in place.
                var hUnitAccounts = new THUnitAccount();
                //在修改单挂账单为红单时，先修改其为正常单
                hUnitAccounts.Red      = 1;
                hUnitAccounts.Id       = hAccounts.RichId;
                var data = new THUnitAccount();
                data.Id       = hAccounts.RichId;
                //查询原来的账务对象
                var huaccountsold = BusinessFacade.HUnitAccountBusiness.SearchHUnitAccount(data).FirstOrDefault();
                // Flag chooses the mode: "1" is a full reversal and "2" is a partial one. Any
                // other value skips both and goes straight to the balance adjustments, and a null
                // Flag throws.
                if (hAccounts.Flag.Equals("1"))
                {
                    //判断完全冲调数据是否被冲调过
                    var account = new THUnitAccount();
                    // Any existing entry whose RichId points at the same original means it has
                    // already been reversed in part or in full, and a full reversal is then
                    // refused.
                    account.RichId   = hAccounts.RichId;
                    List <THUnitAccount> accountslist = BusinessFacade.HUnitAccountBusiness.SearchHUnitAccount(account);
                    if (accountslist.Count > 0)
                    {
                        throw new Exception("被冲调过的数据不能再进行完全冲调");
                    }
                    //修该原账务为已冲调
                    hUnitAccounts.AccAttr = Constants.ZSX0;

                    BusinessFacade.HUnitAccountBusiness.UpdateHUnitAccount(hUnitAccounts);
                    hAccounts.Red      = 1;
                    hAccounts.AccAttr  = Constants.ZSX4;//被冲调数据

                    hAccounts.Money    = -hAccounts.Money;
                    BusinessFacade.HUnitAccountBusiness.SaveHUnitAccount(hAccounts);
                }
                else if (hAccounts.Flag.Equals("2"))
                {
                    var dbSumMoney  = 0f;
                    var hAccounts1  = new THUnitAccount();
                    var sumMoney    = 0f;

                    // The remaining reversible amount is the original's money plus all earlier
                    // reversal entries, which are stored negative.
                    dbSumMoney = dbSumMoney + (float)huaccountsold.Money;
                    hAccounts1.RichId   = richId;

                    List <THUnitAccount> accountsList1 = BusinessFacade.HUnitAccountBusiness.SearchHUnitAccount(hAccounts1);
                    foreach (THUnitAccount accounts in accountsList1)
                    {
                        sumMoney = sumMoney + (float)accounts.Money;
                    }

                    // Example: original 500 with an earlier reversal of -200 leaves 300, so a
                    // request for 350 throws and 300 is saved as -300. A null Money makes the
                    // lifted comparison false and passes the check.
                    if (hAccounts.Money > ((sumMoney) + (dbSumMoney)) && hAccounts.Money != null)
                    {
                        throw new Exception("冲调数不能大于总数");
                    }
                    //修该原账务为已冲调
                    hUnitAccounts.AccAttr = Constants.ZSX5;

                    BusinessFacade.HUnitAccountBusiness.UpdateHUnitAccount(hUnitAccounts);
                    hAccounts.Red     = 1;
                    hAccounts.AccAttr = Constants.ZSX4;//被冲调数据
                    // RichId is set again from the value captured at the start, so the
                    // counter-entry links back to the original.
                    hAccounts.RichId  = richId;
                    hAccounts.Money   = -(hAccounts.Money);

                    BusinessFacade.HUnitAccountBusiness.SaveHUnitAccount(hAccounts);
                }

                //如果生成的账务是应收款，则减少客户账户中的余额
                if (hAccounts.BusinessType.Equals("YW-DWJS-YSK"))
                {
                    if (hAccounts.CustomType == 1 && hAccounts.CustomType != null)
                    {
                        // Only the first record matching both the code and the hotel is adjusted;
                        // if none is found, the balance change is silently skipped.
                        var medi =
                            BusinessFacade.UMediBusiness.SearchUMedi(new TUMedi
                                                                         {
                                                                             MediCode = hAccounts.CustomAcc,
                                                                             HotelCode = hAccounts.HotelCode
                                                                         }).FirstOrDefault();
                        if (medi != null)
                        {
                            medi.Balance = medi.Balance + hAccountsMoney;
                            BusinessFacade.UMediBusiness.UpdateUMedi(medi);
                        }
                    }
                    else if (hAccounts.CustomType == 0)
                    {
                        var protocol =
                            BusinessFacade.UProtocolUnitBusiness.SearchUProtocolUnit(new TUProtocolUnit
                                                                                         {
                                                                                             ArchivesNo = hAccounts.CustomAcc,
                                                                                             HotelCode = hAccounts.HotelCode
                                                                                         }).FirstOrDefault();
                        if (protocol != null)
                        {
                            protocol.Balance = protocol.Balance + hAccountsMoney;
                            BusinessFacade.UProtocolUnitBusiness.UpdateUProtocolUnit(protocol);
                        }
                    }
                }

                //如果是预约项目收费保存记录
                if (hAccounts.BusinessType.Equals(Constants.DWYYXM12))
                {
                    var member = new TUMember();
                    member.AccNo = hAccounts.CardNo;
                    // The member lookup was already checked at the start, so userMember is
                    // non-null here unless it was removed in between.
                    var userMember = BusinessFacade.UMemberBusiness.SearchUMember(member).FirstOrDefault();
                    // First() throws if the hotel code has no hotel record; QlyHotelCode is passed
                    // along to the member update.
                    var qulyCode   = BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel() { HotelCode = hAccounts.HotelCode }).First().QlyHotelCode;
                    var consumeMoney = 0f;
                    var overplus     = 0f;
                    consumeMoney = userMember.ConsumeMoney ?? 0;
                    overplus     = userMember.Overage ?? 0;
                    member.Id            = userMember.Id ?? 0;
                    // Example: overage 50, total 300, consumed 100 and amount 20 give overage 70,
                    // total 280 and consumed 120, reversing an earlier charge.
                    member.Overage       = overplus + (hAccountsMoney ?? 0);
                    member.TotalConsume  = (userMember.TotalConsume ?? 0) - (hAccountsMoney ?? 0); //累计储值
                    member.ConsumeMoney  = (consumeMoney + (hAccountsMoney ?? 0));
                    BusinessFacade.UMemberBusiness.UpdateUMember(member, qulyCode, hAccounts.HotelCode);

                    //保存会员消费信息到账务表
                    var thUnitAccount = new THUnitAccount();
                    thUnitAccount.AccountBookCode = hAccounts.AccountBookCode;//根据账户类型 获取账户code
                    thUnitAccount.CustomAcc = hAccounts.CardNo;
                    // The first unit-account entry for this account book and card is fetched, and
                    // a reversal of it is built next.
                    var account = BusinessFacade.HUnitAccountBusiness.SearchHUnitAccount(thUnitAccount).FirstOrDefault();
                    // This is the same object reference as account, not a copy, so the fields set
                    // below change the fetched entry itself.
                    var thUnitAccountNew = account;
                    thUnitAccountNew.HotelCode = hAccounts.HotelCode;
                    thUnitAccountNew.IsSettle = 0;
                    thUnitAccountNew.Red = 1;
                    // The right side is read before the assignment, so Money becomes the negation
                    // of the fetched amount, and RichId points the entry at its own id.
                    thUnitAccountNew.Money = -account.Money;
                    thUnitAccountNew.RichId = account.Id;

                    Utils.longtobool(BusinessFacade.HUnitAccountBusiness.SaveHUnitAccount(thUnitAccountNew));
                }
                return Constants.SUCCESS;
            }
            catch (Exception ex)
            {
                // The failure is logged with the full exception, but callers receive only its
                // message text in a new exception.
                log.Error("冲调失败：", ex);
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 保存免单账务
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        public string SaveFreeHAccounts(THAccounts hAccounts)
        {
            // Free (waived) entries: a blank hotel code is filled from the current user, and a
            // false save result becomes an ERROR0 exception.
            try
            {

                if (string.IsNullOrEmpty(hAccounts.HotelCode))
                {
                    hAccounts.HotelCode = Common.User.GetUser().HotelCode;
                }
                bool flag = BusinessFacade.HAccountsBusiness.SaveHAccounts(hAccounts);
                if (flag)
                {
                    return Constants.SUCCESS;
                }
                else
                {
                    // This exception is caught just below and thrown again with the same message.
                    throw new Exception(Constants.ERROR0);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 保存欠款消账账务
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        public string SaveOtherHAccounts(THAccounts hAccounts)
        {
            // Debt write-off entries follow exactly the same steps as SaveFreeHAccounts and use
            // the same SaveHAccounts call.
            try
            {

                if (string.IsNullOrEmpty(hAccounts.HotelCode))
                {
                    hAccounts.HotelCode = Common.User.GetUser().HotelCode;
                }
                bool flag = BusinessFacade.HAccountsBusiness.SaveHAccounts(hAccounts);
                if (flag)
                {
                    return Constants.SUCCESS;
                }
                else
                {
                    throw new Exception(Constants.ERROR0);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion
        #region 营业管理
        /// <summary>
        /// 查询设置信息 
        /// </summary>
        /// <param name="hBusiness"></param>
        /// <returns></returns>
        public List<THBusiness> SearchHBusiness(THBusiness hBusiness)
        {
            try
            {
                // Only whitespace or empty hotel codes are replaced; a non-blank code from the
                // caller is kept, so a caller can query another hotel.
                if (string.IsNullOrWhiteSpace(hBusiness.HotelCode))
                {
                    var hotelCode = Common.User.GetUser().HotelCode; ;
                    hBusiness.HotelCode = hotelCode;
                }
                var hBusinesses = BusinessFacade.HBusinessBusiness.SearchHBusiness(hBusiness);
                // A null result from the business layer is passed through as null; an empty list
                // is returned as is.
                if (hBusinesses != null)
                {
                    return hBusinesses;
                }
                return null;

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 查询营业信息 返回hastable
        /// </summary>
        /// <param name="hBusiness"></param>
        /// <returns></returns>
        public IList<Hashtable> QueryHBusiness(THBusiness hBusiness)
        {
            try
            {

                // The rows come back as Hashtable objects built by the business layer rather than
                // as typed THBusiness objects.
                if (string.IsNullOrEmpty(hBusiness.HotelCode))
                {
                    hBusiness.HotelCode = Common.User.GetUser().HotelCode;
                }
                return BusinessFacade.HBusinessBusiness.QueryHBusiness(hBusiness);

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 按年查询营业信息
        /// </summary>
        /// <param name="hBusiness"></param>
        /// <returns></returns>
        public IList<THBusiness> QuerySumBusinessForYear(THBusiness hBusiness)
        {
            // There is no try/catch here, so exceptions from the business layer reach the caller
            // with their original type and stack.
            if (string.IsNullOrEmpty(hBusiness.HotelCode))
            {
                hBusiness.HotelCode = Common.User.GetUser().HotelCode;
            }
            IList<THBusiness> hBusinessList = BusinessFacade.HBusinessBusiness.QuerySumBusinessForYear(hBusiness);
           
            return hBusinessList;
        }

        /// <summary>
        /// 删除营业信息
        /// </summary>
        /// <param name="hBusiness"></param>
        /// <returns></returns>
        public string DeleteHBusiness(THBusiness hBusiness)
        {

            try
            {
                // Unlike the update-or-add path, a false result is returned as the ERROR0 string
                // rather than thrown, and the hotel code is not defaulted.
                bool flag = BusinessFacade.HBusinessBusiness.DeleteHBusiness(hBusiness);
                if (flag)
                {
                    return Constants.SUCCESS;

                }
                
                  return Constants.ERROR0;
                

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 修改营业信息
        /// </summary>
        /// <param name="hBusiness"></param>
        /// <returns></returns>
        public string UpdateHBusiness(THBusiness hBusiness)
        {
            try
            {
                // The object is passed through unchanged; callers must supply the id and hotel
                // code themselves, because nothing is filled here.
                bool flag = BusinessFacade.HBusinessBusiness.UpdateHBusiness(hBusiness);
                if (flag)
                {
                    return Constants.SUCCESS;
                }
               
                return Constants.ERROR0;
               

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="hBusiness"></param>
        /// <returns></returns>
        public string SaveHBusiness(THBusiness hBusiness)
        {
            try
            {

                // A false result from the business layer is reported to the caller as the ERROR0
                // string, not as an exception.
                bool flag = BusinessFacade.HBusinessBusiness.SaveHBusiness(hBusiness);
                if (flag)
                {
                    return Constants.SUCCESS;

                }
                
                  return Constants.ERROR0;
                

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 添加和修改日记
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string UpdateorAddHBusiness(THBusiness obj)
        {
            try
            {
                // The hotel code is always overwritten with the current user's, even when the
                // caller supplied one.
                string hotelCode = Common.User.GetUser().HotelCode;
                obj.HotelCode = hotelCode;
                bool result = false;
                List<THBusiness> list = null;
                // Having an Id does not guarantee an update: if no record with that Id exists in
                // this hotel, the object is saved as new.
                if (obj.Id.HasValue)//判断是否存在id 存在为更新
                {
                    //判断是否是修改
                    var model = new THBusiness { Id = obj.Id, HotelCode = obj.HotelCode };
                    list = BusinessFacade.HBusinessBusiness.SearchHBusiness(model);
                    if (list != null && list.Count > 0)
                    {
                        result = BusinessFacade.HBusinessBusiness.UpdateHBusiness(obj);
                    }
                    else
                    {
                        result = BusinessFacade.HBusinessBusiness.SaveHBusiness(obj);
                    }
                }
                else//否则为新建
                {
                    // Without an Id, an existing record for the same business date in this hotel
                    // blocks the save with ERROR2, so there is one record per date per hotel.
                    var model = new THBusiness { HotelCode = hotelCode, BusinessDate = obj.BusinessDate };
                    list = BusinessFacade.HBusinessBusiness.SearchHBusiness(model);
                    if (list.Count > 0)
                    {
                        throw new Exception(Constants.ERROR2);
                    }
                    result = BusinessFacade.HBusinessBusiness.SaveHBusiness(obj);
                }
                if (result)
                {
                    return Constants.SUCCESS;
                }
                
                    // A false update or save result becomes an ERROR0 exception, which the catch
                    // below throws again with the same message.
                    throw new Exception(Constants.ERROR0);
                

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 营业月统计报表
        /// </summary>
        /// <param name="hBusiness"></param>
        /// <returns></returns>
        public IList<Hashtable> QuerySumBusinessReport(THBusiness hBusiness)
        {
            try
            {
                // Hotel code is defaulted the same way as in the other queries, and a null report
                // list is returned as null.
                if (string.IsNullOrEmpty(hBusiness.HotelCode))
                {
                    hBusiness.HotelCode = Common.User.GetUser().HotelCode;
                }
                IList<Hashtable> list = BusinessFacade.HBusinessBusiness.QuerySumBusinessReport(hBusiness);
                if (list != null)
                {
                    return list;
                }
               
                return null;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion
    }
}
