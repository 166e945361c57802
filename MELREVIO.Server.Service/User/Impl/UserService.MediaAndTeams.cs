/*
 * Serves media and channel partners, their commission (rake-back) entries and guest teams, passing
 * each call to a business object reached through BusinessDataAccessFacade.BusinessFacade. Most
 * methods first overwrite the hotel code on the incoming model with the logged-in user's code from
 * Common.User.GetUser(); the methods that don't are noted where they occur. Results come back
 * either as the business layer's bool or as Constants strings: SUCCESS, ERROR0 for a failed or
 * missing write, and ERROR2 when a matching record already exists. The paged queries that report a
 * total run the business query a second time with a null PageUtil to count every row. Joining and
 * leaving a team rewrite order relations one order at a time through SearchUOrderRela and
 * UpdateUOrderRela, and nothing here undoes writes that succeeded before a later failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELREVIO.Server.Service;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Business;
using System.ServiceModel;
using MELREVIO.Server.Common;
using System.Collections;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.Service.User.Impl
{
    /// <summary>
    /// 用户相关的服务
    /// </summary>
    public partial class UserService : BaseService, IUUserService,
                                            IURoomPriceService,
                                            IUMemberTypeService,
                                            IUOrderService,
                                            IUPayMethodService,
                                            IUCheckInLogService,
                                            IUMemberService,
                                            IUGuestService,
                                            IUTeamService,
                                            IUOrderRelaService,
                                            IUnitMediService,
                                            ICheckInService,
        IUReserveService,
        IUReserveRoomService,
        IUMaleModelService,
        IUProjectRelaService,
        IUMalePayService,
        IUTogtherService,
        IUMedRakeBackService,
        IUHistoryOrderService,
        IUProtocolPriceService,
        ISetLinkService,
        IUBreakfastVoucherService,
        IUGuestsGoodsManagementService
    {
        /// <summary>
        /// 处理优客分佣合作返佣
        /// </summary>
        /// <param name="uMedi"></param>
        /// <returns></returns>
        public IList<Hashtable> QueryUnitAttcoun(TUMedi uMedi)
        {
            try
            {
                // IsDisable is forced to 0 whatever the caller set. HotelCode is left as passed,
                // unlike most methods here.
                uMedi.IsDisable = 0;
                IList<Hashtable> ulist = BusinessDataAccessFacade.BusinessFacade.UMediBusiness.QueryUnitAttcoun(uMedi);
                // An empty THHotel is the filter, and the whole result is held in memory so each
                // row's hotel name can be looked up without a query per row.
                List<THHotel> hlist = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel());
                foreach (var item in ulist)
                {
                    // Precondition: every row's hotel_code must match a loaded hotel, otherwise
                    // FirstOrDefault yields null, reading Name throws, and the catch below rewraps
                    // it. The row must also lack a hotel_name key, because Hashtable.Add throws on
                    // an existing key. For example, a row with hotel_code "H01" gains hotel_name
                    // set to the Name of the hotel whose HotelCode is "H01".
                    string hname = hlist.FirstOrDefault(X => X.HotelCode == item["hotel_code"].ToString()).Name;
                    item.Add("hotel_name", hname);
                }
                return ulist;
            }
            catch (Exception e)
            {
                // The error is rethrown as a plain Exception carrying only the message, so callers
                // see neither the original exception type nor its stack trace.
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 处理优客分佣合作返佣_分页
        /// </summary>
        /// <param name="uMedi"></param>
        /// <param name="pageUtil"></param>
        /// <returns></returns>
        public Page<Hashtable> QueryUnitAttcounPage(TUMedi uMedi, PageUtil pageUtil)
        {
            try
            {
                // As in QueryUnitAttcoun, IsDisable is forced to 0 and the caller's HotelCode is
                // kept.
                uMedi.IsDisable = 0;
                Page<Hashtable> pages = new Page<Hashtable>();
                // pageUtil goes to the business query and is returned as that call left it; unlike
                // QueryUMediPage, no second query sets a total count here.
                IList<Hashtable> ulist = BusinessDataAccessFacade.BusinessFacade.UMediBusiness.QueryUnitAttcounPage(uMedi, pageUtil);
                List<THHotel> hlist = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel());
                foreach (var item in ulist)
                {
                    // Carries the same preconditions as the unpaged version: each row's hotel_code
                    // must match a loaded hotel, and the row must not already hold hotel_name.
                    string hname = hlist.FirstOrDefault(X => X.HotelCode == item["hotel_code"].ToString()).Name;
                    item.Add("hotel_name", hname);
                }
                pages.List = ulist;
                pages.pageUtil = pageUtil;
                return pages;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 处理 合作OTA代理条目返佣列表
        /// </summary>
        /// <param name="uMedi"></param>
        /// <returns></returns>
        public IList<Hashtable> QueryOTAAttcoun(TUMedi uMedi)
        {
            try
            {
                // The filter always carries the current user's hotel code and IsDisable 0,
                // whatever the caller put in those fields.
                string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                uMedi.HotelCode = hotelCode;
                uMedi.IsDisable = 0;
                return BusinessDataAccessFacade.BusinessFacade.UMediBusiness.QueryOTAAttcoun(uMedi);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        // 处理 媒体所有方法
        #region UMedi

        /// <summary>
        /// 只处理媒体和渠道的分页查询
        /// </summary>
        /// <param name="uMedi"></param>
        /// <returns></returns>
        public Page<Hashtable> QueryUMediPage(TUMedi uMedi, PageUtil pageUtil)
        {
            try
            {
                Page<Hashtable> page = new Page<Hashtable>();
                // The caller's HotelCode is replaced by the logged-in user's before the query.
                string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                uMedi.HotelCode = hotelCode;
                IList<Hashtable> ulist = BusinessDataAccessFacade.BusinessFacade.UMediBusiness.QueryUMediPage(uMedi, pageUtil);
                // When paging is requested, the same filter runs again with a null PageUtil, and
                // only the Count of that full result is kept as the total. Example: 45 matching
                // records with a page size of 20 give a List holding one page of up to 20 rows and
                // a total count of 45. When pageUtil is null, the first call also gets null and no
                // count is set.
                if (pageUtil != null)
                {
                    pageUtil.setTotalCount(BusinessDataAccessFacade.BusinessFacade.UMediBusiness.QueryUMediPage(uMedi, null).Count);
                }
                page.List = ulist;
                page.pageUtil = pageUtil;
                return page;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Inserts under the logged-in user's hotel and returns the business layer's bool
        /// unchanged.
        /// </summary>
        public bool SaveUMedi(TUMedi uMedi)
        {
            try
            {
                //取上下文登录的账号hotelCode
                string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                uMedi.HotelCode = hotelCode;
                return BusinessDataAccessFacade.BusinessFacade.UMediBusiness.SaveUMedi(uMedi);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Any HotelCode on the input is overwritten with the current user's before the update.
        /// </summary>
        public bool UpdateUMedi(TUMedi uMedi)
        {
            try
            {
                //取上下文登录的账号hotelCode
                string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                uMedi.HotelCode = hotelCode;
                return BusinessDataAccessFacade.BusinessFacade.UMediBusiness.UpdateUMedi(uMedi);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }     
     
        /// <summary>
        /// The business layer's bool is mapped to SUCCESS or ERROR0, so a record that wasn't
        /// deleted and a failed delete look the same to the caller.
        /// </summary>
        public string DeleteUMedi(TUMedi uMedi)
        {
            try
            {
                //取上下文登录的账号hotelCode
                string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                uMedi.HotelCode = hotelCode;
                if (BusinessDataAccessFacade.BusinessFacade.UMediBusiness.DeleteUMedi(uMedi))
                {
                    return Constants.SUCCESS;
                }
                return Constants.ERROR0;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 更新或保存
        /// </summary>
        /// <param name="medi"></param>
        public string UpdateorAddUMedi(TUMedi medi, List<TUMedRakeBack> mediPriceList)
        {
            try
            {
                // Unlike the other writes here, a hotel code supplied by the caller is kept; the
                // logged-in user's hotel is used only when it is null.
                string hotelcode = medi.HotelCode;
                if (medi.HotelCode == null)
                {
                    hotelcode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                }
                medi.HotelCode = hotelcode;
                bool isSuccess = false;
                // The existence probe carries only Id, hotel and MediCode; which of these the
                // search actually filters on is decided by the business layer.
                TUMedi mediParam = new TUMedi { Id = medi.Id, HotelCode = hotelcode, MediCode = medi.MediCode };
                // With an Id, the record is updated if the probe finds it and inserted with that
                // Id if not. Without an Id, any match on the probe counts as a duplicate and
                // returns ERROR2 before anything is written.
                if (medi.Id != null)
                {
                    TUMedi mediSearch = BusinessDataAccessFacade.BusinessFacade.UMediBusiness.SearchUMedi(mediParam).FirstOrDefault();
                    if (mediSearch != null)
                    {
                        isSuccess = BusinessDataAccessFacade.BusinessFacade.UMediBusiness.UpdateUMedi(medi);
                        // Rebate entries are written only after the media write succeeds. Each
                        // goes through UpdateorAddUMedRakeBack, whose returned string is ignored,
                        // so a failed rebate doesn't change this method's result. That method also
                        // replaces each entry's hotel code with the logged-in user's, even when
                        // medi carried another one.
                        if (isSuccess && mediPriceList != null && mediPriceList.Count > 0)
                        {
                            foreach (TUMedRakeBack mediPrice in mediPriceList)
                            {
                                UpdateorAddUMedRakeBack(mediPrice);
                            }
                        }
                    }
                    else
                    {
                        // The Id was supplied but no stored record matched, so the media record is
                        // inserted with the given Id instead of updated.
                        isSuccess = BusinessDataAccessFacade.BusinessFacade.UMediBusiness.SaveUMedi(medi);
                        if (isSuccess && mediPriceList != null && mediPriceList.Count > 0)
                        {
                            foreach (TUMedRakeBack mediPrice in mediPriceList)
                            {
                                UpdateorAddUMedRakeBack(mediPrice);
                            }
                        }
                    }
                }
                else
                {
                    TUMedi mediSearch = BusinessDataAccessFacade.BusinessFacade.UMediBusiness.SearchUMedi(mediParam).FirstOrDefault();
                    if (mediSearch != null)
                    {
                        // ERROR2 is returned before any media or rebate write happens.
                        return Constants.ERROR2;
                    }
                    else
                    {
                        isSuccess = BusinessDataAccessFacade.BusinessFacade.UMediBusiness.SaveUMedi(medi);
                        if (isSuccess && mediPriceList != null && mediPriceList.Count > 0)
                        {
                            foreach (TUMedRakeBack mediPrice in mediPriceList)
                            {
                                UpdateorAddUMedRakeBack(mediPrice);
                            }
                        }
                    }
                }
                // isSuccess reflects only the media write, never the rebate writes.
                if (isSuccess)
                {
                    return Constants.SUCCESS;
                }
                return Constants.ERROR0;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 只是返佣查询方法
        /// </summary>
        /// <param name="uMedRakeBack"></param>
        /// <returns></returns>
        public List<TUMedRakeBack> SearchUMedRakeBack(TUMedRakeBack uMedRakeBack)
        {
            try
            {
                //取上下文登录的账号hotelCode
                string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                // The caller's HotelCode is replaced, so the search always runs for the current
                // user's hotel.
                uMedRakeBack.HotelCode = hotelCode;
                return BusinessDataAccessFacade.BusinessFacade.UMedRakeBackBusiness.SearchUMedRakeBack(uMedRakeBack);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 只是返佣查询方法 
        /// </summary>
        /// <param name="hasTable"></param>
        /// <returns></returns>
        public IList<Hashtable> QueryUMedRakeBack(Hashtable hasTable)
        {
            try
            {
                // The Hashtable is passed through as the filter with no hotel code added, so the
                // result depends only on the keys the caller supplies.
                return BusinessDataAccessFacade.BusinessFacade.UMedRakeBackBusiness.QueryUMedRakeBack(hasTable);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 只是返佣查询方法  分页
        /// </summary>
        /// <param name="uMedRakeBack"></param>
        /// <returns></returns>
        public Page<TUMedRakeBack> SearchUMedRakeBackPage(TUMedRakeBack uMedRakeBack, PageUtil pageUtil)
        {
            try
            {
                Page<TUMedRakeBack> page = new Page<TUMedRakeBack>();
                //取上下文登录的账号hotelCode
                string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                uMedRakeBack.HotelCode = hotelCode;
                // The total is counted the same way as in QueryUMediPage: a second, unpaged run of
                // the same filter, keeping only its Count.
                List<TUMedRakeBack> ulist = BusinessDataAccessFacade.BusinessFacade.UMedRakeBackBusiness.SearchUMedRakeBackPage(uMedRakeBack, pageUtil);
                if (pageUtil != null)
                {
                    pageUtil.setTotalCount(BusinessDataAccessFacade.BusinessFacade.UMedRakeBackBusiness.SearchUMedRakeBackPage(uMedRakeBack, null).Count);
                }
                page.List = ulist;
                page.pageUtil = pageUtil;
                return page;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 只是返佣查询方法  翻页
        /// </summary>
        /// <param name="hasTable"></param>
        /// <returns></returns>
        public Page<Hashtable> QueryUMedRakeBackPage(Hashtable hasTable, PageUtil pageUtil)
        {
            try
            {
                Page<Hashtable> page = new Page<Hashtable>();
                // No second query runs here, so the total count is whatever the business call set
                // on pageUtil.
                IList<Hashtable> ulist = BusinessDataAccessFacade.BusinessFacade.UMedRakeBackBusiness.QueryUMedRakeBackPage(hasTable, pageUtil);
                page.List = ulist;
                page.pageUtil = pageUtil;
                return page;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        public string DeleteUMedRakeBack(TUMedRakeBack uMedRakeBack)
        {
            try
            {
                //取上下文登录的账号hotelCode
                string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                uMedRakeBack.HotelCode = hotelCode;
                // SUCCESS or ERROR0 is decided only by the bool the delete call returns.
                if (BusinessDataAccessFacade.BusinessFacade.UMedRakeBackBusiness.DeleteUMedRakeBack(uMedRakeBack))
                {
                    return Constants.SUCCESS;
                }
                return Constants.ERROR0;

            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        public bool UpdateUMedRakeBack(TUMedRakeBack uMedRakeBack)
        {
            try
            {
                //取上下文登录的账号hotelCode
                string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                uMedRakeBack.HotelCode = hotelCode;
                // The hotel code is overwritten before the update, so an entry can only be written
                // under the current user's hotel.
                return BusinessDataAccessFacade.BusinessFacade.UMedRakeBackBusiness.UpdateUMedRakeBack(uMedRakeBack);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        public bool SaveUMedRakeBack(TUMedRakeBack uMedRakeBack)
        {
            try
            {
                //取上下文登录的账号hotelCode
                string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                uMedRakeBack.HotelCode = hotelCode;
                // As with update, the stored entry always gets the logged-in user's hotel code.
                return BusinessDataAccessFacade.BusinessFacade.UMedRakeBackBusiness.SaveUMedRakeBack(uMedRakeBack);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Upserts a single rebate entry; UpdateorAddUMedi calls it once per entry, and it can also
        /// be called on its own.
        /// </summary>
        public string UpdateorAddUMedRakeBack(TUMedRakeBack uMedRakeBack)
        {
            try
            {
                //取上下文登录的账号hotelCode
                string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                uMedRakeBack.HotelCode = hotelCode;
                // LastModTime is stamped with the server's local time on every insert and update.
                uMedRakeBack.LastModTime = DateTime.Now;
                bool isSuccess = false;
                TUMedRakeBack uMedRakeBackParam = new TUMedRakeBack
                {
                    Id = uMedRakeBack.Id,
                    HotelCode = hotelCode
                };
                // With an Id that is found, the entry is updated; with an Id that isn't found, it
                // is inserted keeping that Id; with no Id, it is inserted. Unlike UpdateorAddUMedi
                // there is no duplicate check, so this method never returns ERROR2.
                if (uMedRakeBack.Id != null)
                {
                    List<TUMedRakeBack> lists = BusinessDataAccessFacade.BusinessFacade.UMedRakeBackBusiness.SearchUMedRakeBack(uMedRakeBackParam);
                    if (lists != null && lists.Count > 0)
                    {
                        isSuccess = BusinessDataAccessFacade.BusinessFacade.UMedRakeBackBusiness.UpdateUMedRakeBack(uMedRakeBack);
                    }
                    else
                    {
                        isSuccess = BusinessDataAccessFacade.BusinessFacade.UMedRakeBackBusiness.SaveUMedRakeBack(uMedRakeBack);
                    }
                }
                else
                {
                    isSuccess = BusinessDataAccessFacade.BusinessFacade.UMedRakeBackBusiness.SaveUMedRakeBack(uMedRakeBack);
                }
                if (isSuccess)
                {
                    return Constants.SUCCESS;
                }
                return Constants.ERROR0;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
        #endregion

        /// <summary>
        /// 客人加团保存
        /// </summary>
        /// <param name="team"></param>
        /// <param name="orderNoList"></param>
        /// <returns></returns>
        public string JoinTeam(TUTeam team, List<string> orderNoList)
        {
            try
            {
                //取上下文登录的账号hotelCode
                string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                // The team itself is not written here; only its RelaCode is copied onto the
                // orders. The team object isn't passed to the relation lookups below.
                team.Hotelcode = hotelCode;
                bool isSuccess = true;
                // An empty list returns SUCCESS with no writes, and orders without a relation
                // record are skipped silently. A null list throws, and the catch rewraps it.
                foreach (string orderNo in orderNoList)
                {
                    // Only the first relation record found for each order number is moved into the
                    // team.
                    TUOrderRela tUOrderRela = SearchUOrderRela(new TUOrderRela() { OrderNo = orderNo }).FirstOrDefault();
                    if (tUOrderRela != null)
                    {
                        tUOrderRela.RelaCode = team.RelaCode;
                        // OutTeam resets this mark to null when a guest leaves.
                        tUOrderRela.GroupMark = "2";

                        string isSucceed = UpdateUOrderRela(tUOrderRela);
                        // The loop stops at the first failure: orders already updated keep the
                        // team's RelaCode, the rest are not touched, and ERROR0 is returned.
                        if (!isSucceed.Equals(Constants.SUCCESS))
                        {
                            isSuccess = false;
                            break;
                        }
                    }
                }
                if (isSuccess)
                {
                    return Constants.SUCCESS;
                }
                return Constants.ERROR0;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 客人退团信息保存
        /// </summary>
        /// <param name="team"></param>
        /// <param name="orderNoList"></param>
        public string OutTeam(TUTeam team, List<string> orderNoList)
        {
            try
            {
                //取上下文登录的账号hotelCode
                string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                // Setting Hotelcode doesn't reach the order or account lookups below; only
                // team.RelaCode is read from the team.
                team.Hotelcode = hotelCode;
                bool isSuccess = true;
                foreach (string orderNo in orderNoList)
                {
                    TUOrderRela tUOrderRela = SearchUOrderRela(new TUOrderRela() { OrderNo = orderNo }).FirstOrDefault();
                    if (tUOrderRela != null)
                    {
                        // Each leaving order gets a fresh relation code from the serial-number
                        // generator under the DDGX key, which separates it from the code it shared
                        // with the team.
                        tUOrderRela.RelaCode = BusinessDataAccessFacade.BusinessFacade.SerialNoBusiness.GetSerialNo(MELREVIO.Server.Core.Common.Constants.DDGX);
                        tUOrderRela.GroupMark = null;
                        // The new relation code and cleared mark are written before any account
                        // entry is touched. If this fails, the loop ends without reaching the
                        // account step for this order.
                        string isSucceed = UpdateUOrderRela(tUOrderRela);
                        if (!isSucceed.Equals(Constants.SUCCESS))
                        {
                            isSuccess = false;
                            break;
                        }
                        // 客人退团时同步账务信息已入账数据中的公司参数的账号
                        // 取出账务信息
                        List<THAccounts> accts = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(new
                        THAccounts() { No = orderNo, CustomAccNo = team.RelaCode });
                        // Only this order's entries whose CustomAccNo equals team.RelaCode are
                        // found, so the caller must pass the code the team's orders had before
                        // leaving. Each found entry is cleared through an update object holding
                        // just its Id and an empty CustomAccNo.
                        if (accts.Count > 0)
                        {
                            foreach (THAccounts _acct in accts)
                            {
                                // 同步账务入账数据
                                bool _isSucceed = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.UpdateHAccounts(new THAccounts() { Id = _acct.Id, CustomAccNo = "" });
                                // A failed clear breaks only the inner loop over account entries.
                                // The outer loop goes on to the next order, so later orders are
                                // still detached, and ERROR0 is returned at the end.
                                if (!_isSucceed)
                                {
                                    isSuccess = false;
                                    break;
                                }
                            }
                        }
                    }
                }
                if (isSuccess)
                {
                    return Constants.SUCCESS;
                }
                return Constants.ERROR0;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 更新团队信息
        /// </summary>
        /// <param name="team"></param>
        /// <returns></returns>
        public string ChangeMalePay(TUTeam team)
        {
            try
            {
                //取上下文登录的账号hotelCode
                string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                // The hotel code is overwritten, then the whole team is updated; no order
                // relations or account entries are changed here.
                team.Hotelcode = hotelCode;
                if (BusinessDataAccessFacade.BusinessFacade.UTeamBusiness.UpdateUTeam(team))
                {
                    return Constants.SUCCESS;
                }
                return Constants.ERROR0;
            }
            catch (Exception)
            {

                // A bare throw rethrows the original exception with its type and stack trace,
                // unlike the other catch blocks in this file.
                throw;
            }
        }

        /// <summary>
        /// 客人加退团时账务信息同步修改 
        /// isInTeam表示是否进团 true表示进团 false表示退团
        /// 相关公司参数从订单相关表状态查询  更改共计账务信息表
        /// </summary>
        private string UpdateAccountsforChangeMalePay(string hotelCode, TUTeam team, List<string> orderNoList, bool isInTeam = true)
        {
            // 查询是否有相关公司参数指定
            List<TUProjectRela> _projectRela = BusinessDataAccessFacade.BusinessFacade.UProjectRelaBusiness.SearchUProjectRela(new TUProjectRela()
            {
                Hotelcode = hotelCode,
                ModelCode = team.MaleCode
            });

            // 请求参数
            THAccounts request_param;
            // 请求返回数据
            List<THAccounts> response_data;
            // 修改账务数据时返回的布尔值
            bool _isSucceed;
            // For each order, the account entries are loaded by order number and hotel, and only
            // entries whose BusinessType starts with "YW-SR" are changed. The project relations
            // are loaded once, before the loop, by hotel and team.MaleCode. They are reused for
            // every order, and they are loaded even when leaving, where they are never consulted.
            foreach (string orderNo in orderNoList)
            {
                if (isInTeam)
                {
                    // 进团时使用
                    // 参数赋值
                    request_param = new THAccounts()
                    {
                        No = orderNo,
                        HotelCode = hotelCode
                    };
                    // 查询返回结果

                    response_data = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(request_param); ;
                    // 根据具体细项进入下级方法
                    foreach (THAccounts _account in response_data)
                    {
                        // 新加收入类型分为房费 餐费和杂项
                        if (_account.BusinessType.StartsWith("YW-SR"))
                        {
                            // Relations are tried in list order: each one that doesn't match
                            // clears CustomAccNo and moves on, and the first whose ProjectCode
                            // prefixes BusinessType sets it to team.RelaCode and stops. Trace with
                            // relations A then B: a type starting with B is cleared on A's turn
                            // and then set on B's, ending with RelaCode; a type starting with A is
                            // set at once. With no relations the entry is left untouched, and when
                            // nothing matches it ends cleared.
                            foreach (TUProjectRela _rela in _projectRela)
                            {
                                if (_account.BusinessType.StartsWith(_rela.ProjectCode))
                                {
                                    _isSucceed = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.UpdateHAccounts(new THAccounts() { Id = _account.Id, CustomAccNo = team.RelaCode });
                                    // 进团时把客人指定的房费等细项分类的单位改为指定协议单位
                                    if (_isSucceed)
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        // Any failed update returns ERROR0 at once, leaving
                                        // earlier entries and orders as already written.
                                        return Constants.ERROR0;
                                    }
                                }
                                // 如果没有在协议单位中指定默认清除
                                else
                                {
                                    // Each non-matching relation repeats the same clearing write,
                                    // so one entry can be cleared several times before a later
                                    // relation matches.
                                    _isSucceed = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.UpdateHAccounts(new THAccounts() { Id = _account.Id, CustomAccNo = "" });
                                    if (_isSucceed)
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        return Constants.ERROR0;
                                    }
                                }
                            }

                        }

                    }
                }
                else
                {
                    // 退团时使用
                    //退团时情况客人指定的房费等细项分类的单位将单位数据置空
                    // 忽略传入的协议单位直接清除
                    // 参数赋值
                    request_param = new THAccounts()
                    {
                        No = orderNo,
                        HotelCode = hotelCode
                    };
                    // 查询返回结果
                    response_data = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(request_param); ;
                    // 根据具体细项进入下级方法
                    foreach (THAccounts _account in response_data)
                    {
                        // 新加收入类型分为房费 餐费和杂项
                        if (_account.BusinessType.StartsWith("YW-SR"))
                        {
                            // Leaving clears every "YW-SR" entry of the order, whatever the
                            // project relations or team.RelaCode hold.
                            _isSucceed = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.UpdateHAccounts(new THAccounts() { Id = _account.Id, CustomAccNo = "" });
                            // 退团时清除客人指定的房费等细项分类的单位
                            if (!_isSucceed)
                            {
                                return Constants.ERROR0;
                            }
                        }
                    }
                }
            }
            // SUCCESS is returned when every attempted update succeeded, including when there were
            // no orders or no matching entries.
            return Constants.SUCCESS;
        }

        /// <summary>
        /// 查询团队列表
        /// </summary>
        /// <param name="team"></param>
        /// <returns></returns>
        public List<TUTeam> SearchUTeam(TUTeam team)
        {
            try
            {
                //取上下文登录的账号hotelCode
                string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                // The caller's Hotelcode is replaced, so the listing always covers the logged-in
                // user's hotel.
                team.Hotelcode = hotelCode;
                return BusinessDataAccessFacade.BusinessFacade.UTeamBusiness.SearchUTeam(team);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 查询团队列表填单元格上下文替换 地接使用
        /// </summary>
        /// <param name="team"></param>
        /// <returns></returns>
        public List<TUTeam> LS_SearchUTeam(TUTeam team)
        {
            try
            {
                // The caller's filter is used as given, with no hotel code replaced, unlike
                // SearchUTeam.
                return BusinessDataAccessFacade.BusinessFacade.UTeamBusiness.SearchUTeam(team);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 查询团队列表 分页
        /// </summary>
        /// <param name="team"></param>
        /// <returns></returns>
        public Page<TUTeam> SearchUTeamPage(TUTeam team, PageUtil pageUtil)
        {
            try
            {
                Page<TUTeam> page = new Page<TUTeam>();
                //取上下文登录的账号hotelCode
                string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                team.Hotelcode = hotelCode;
                // As with the other paged queries here, the total comes from a second, unpaged run
                // of the same filter.
                List<TUTeam> ulist = BusinessDataAccessFacade.BusinessFacade.UTeamBusiness.SearchUTeamPage(team, pageUtil);
                if (pageUtil != null)
                {
                    pageUtil.setTotalCount(BusinessDataAccessFacade.BusinessFacade.UTeamBusiness.SearchUTeamPage(team, null).Count);
                }
                page.List = ulist;
                page.pageUtil = pageUtil;
                return page;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 删除团队
        /// </summary>
        /// <param name="team"></param>
        /// <returns></returns>
        public string DeleteUTeam(TUTeam team)
        {
            try
            {
                //取上下文登录的账号hotelCode
                string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                team.Hotelcode = hotelCode;
                // The whole team object is the search filter. If nothing matches, ERROR0 is
                // returned without calling delete, so "not found" and "delete failed" give the
                // same result.
                List<TUTeam> tlist = BusinessDataAccessFacade.BusinessFacade.UTeamBusiness.SearchUTeam(team);
                if (tlist.Count == 0)
                {
                    return Constants.ERROR0;
                }
                if (BusinessDataAccessFacade.BusinessFacade.UTeamBusiness.DeleteUTeam(team))
                {
                    return Constants.SUCCESS;
                }
                return Constants.ERROR0;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 保存团队
        /// </summary>
        /// <param name="team"></param>
        /// <returns></returns>
        public string UpdateUTeam(TUTeam team)
        {
            try
            {
                //取上下文登录的账号hotelCode
                string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                team.Hotelcode = hotelCode;
                // No existence check runs first; the business layer's bool alone decides SUCCESS
                // or ERROR0.
                if (BusinessDataAccessFacade.BusinessFacade.UTeamBusiness.UpdateUTeam(team))
                {
                    return Constants.SUCCESS;
                }
                return Constants.ERROR0;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 保存团队
        /// </summary>
        /// <param name="team"></param>
        /// <returns></returns>
        public string SaveUTeam(TUTeam team)
        {
            try
            {
                //取上下文登录的账号hotelCode
                string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                team.Hotelcode = hotelCode;
                // The duplicate check uses the whole incoming team as the filter, so whether a
                // save is refused with ERROR2 depends on which of its fields are set and used by
                // the search.
                List<TUTeam> tlist = BusinessDataAccessFacade.BusinessFacade.UTeamBusiness.SearchUTeam(team);
                if (tlist.Count > 0)
                {
                    return Constants.ERROR2;
                }
                // The insert is reached only when the search above found nothing.
                if (BusinessDataAccessFacade.BusinessFacade.UTeamBusiness.SaveUTeam(team))
                {
                    return Constants.SUCCESS;
                }
                return Constants.ERROR0;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
    }
}
