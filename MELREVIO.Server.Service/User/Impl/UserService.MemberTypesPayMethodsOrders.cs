/*
 * Handles member types, rack room prices, payment methods and order queries for the current hotel.
 * Most methods stamp the logged-in user's hotel code onto the input and hand it to a business
 * object on BusinessDataAccessFacade.BusinessFacade. Write methods return Constants.SUCCESS,
 * ERROR0 or ERROR2, and every method rethrows any failure as a plain Exception carrying only the
 * message. UpdateorAddUMemberType upserts a member type and its member-standard relation row, then
 * queues sync records through SaveHXmlUpdown when the hotel has a QlyHotelCode. QueryUOrderAcc
 * merges order relations with account totals, optionally filters and pages them, and appends one
 * summary row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Common;
using System.ServiceModel;
using MELREVIO.Server.Models.Member;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Service.Hotel;
using MELREVIO.Server.Core.Common;
using MELREVIO.Server.Service.Common;
using Constants = MELREVIO.Server.Common.Constants;

namespace MELREVIO.Server.Service.User.Impl
{
    public partial class UserService : BaseService,
        IUUserService,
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
        ICheckInService, IUReserveService,
        IUReserveRoomService,
        IUMaleModelService,
        IUProjectRelaService, IUMalePayService,
        IUTogtherService,
        IUMedRakeBackService
        , IUHistoryOrderService
        , IUProtocolPriceService
        , ISetLinkService, IUBreakfastVoucherService, IUGuestsGoodsManagementService
    {
        /// <summary>
        /// 更新或者添加或者添加会员类型
        /// </summary>
        /// <param name="uMemberType"></param>
        /// <returns></returns>
        public string UpdateorAddUMemberType(TUMemberType uMemberType)
        {
            // Any exception, including one from First() on an empty result, is caught below and
            // rethrown as a new Exception with only its message, so callers lose the original type
            // and stack trace.
            try
            {
                // Takes the LinkCode of the first row from an unfiltered HLink search. It is
                // stored on the member type and later passed to SaveHXmlUpdown for link-version
                // hotels.
                string pLinkcode = BusinessDataAccessFacade.BusinessFacade.HLinkBusiness.SearchHLink(new THLink()).First().LinkCode;
                string hotelcode = uMemberType.HotelCode;
                uMemberType.LinkCode = pLinkcode;
                // The logged-in user's hotel overrides the HotelCode sent by the caller; with no
                // user the incoming value is kept.
                if (Common.User.GetUser() != null)
                {
                    hotelcode = Common.User.GetUser().HotelCode;
                }
                uMemberType.HotelCode = hotelcode;
                bool result = false;
                // Captured before any save, because the insert path assigns Id later on, and Id
                // alone could then no longer tell inserts from updates when picking the sync
                // action.
                bool isNew = !uMemberType.Id.HasValue;
                List<TUMemberType> list = null;
                // With an Id, the existing row is looked up by that Id. A match leads to a
                // duplicate-name check and an update; no match inserts the object with the Id as
                // supplied, and it is still treated as an update for syncing.
                if (uMemberType.Id.HasValue)
                {
                    TUMemberType model = new TUMemberType();
                    model.Id = uMemberType.Id;
                    list = BusinessDataAccessFacade.BusinessFacade.UMemberTypeBusiness.SearchUMemberType(model, null);
                    if (list != null && list.Count > 0)
                    {
                        model = new TUMemberType();
                        model.TypeName = uMemberType.TypeName;
                        model.HotelCode = uMemberType.HotelCode;
                        // The duplicate check passes the type's own Id as the second argument,
                        // where the insert path passes null. Any hit aborts with ERROR2 before
                        // anything is written.
                        List<TUMemberType> sameNameList = BusinessDataAccessFacade.BusinessFacade.UMemberTypeBusiness.SearchUMemberType(model, uMemberType.Id.ToString());
                        if (sameNameList.Count > 0)
                        {
                            return Constants.ERROR2;
                        }
                        if (list != null)
                        {
                            if (list.Count() > 0)
                            {
                                // If the stored row belongs to another hotel, its hotel code is
                                // kept, so the update does not move the type to the caller's
                                // hotel.
                                if (list.First().HotelCode != hotelcode)
                                {
                                    uMemberType.HotelCode = list.First().HotelCode;
                                }
                                result = BusinessDataAccessFacade.BusinessFacade.UMemberTypeBusiness.UpdateUMemberType(uMemberType);
                            }
                        }
                        else
                        {
                            result = BusinessDataAccessFacade.BusinessFacade.UMemberTypeBusiness.UpdateUMemberType(uMemberType);
                        }
                    }
                    else
                    {
                        result = BusinessDataAccessFacade.BusinessFacade.UMemberTypeBusiness.SaveUMemberType(uMemberType);
                    }


                    //把会员类型对应的会员标准的记录保存到member表里
                    TMRelationMemberStandard rela = new TMRelationMemberStandard();
                    // The relation row uses the caller's hotel code, even when the member type
                    // kept another hotel's code above.
                    rela.HotelCode = hotelcode;
                    rela.CustomerCode = uMemberType.TypeCode;
                    // A blank CheckinStandard defaults to the StandardCode of the first standard
                    // from an unfiltered search. If no standards exist, it stays blank and is
                    // written that way.
                    if (string.IsNullOrWhiteSpace(uMemberType.CheckinStandard))
                    {
                        List<THStandard> hstandardlist = BusinessDataAccessFacade.BusinessFacade.HStandardBusiness.SearchHStandard(new THStandard());
                        if (hstandardlist.Count > 0)
                        {
                            uMemberType.CheckinStandard = hstandardlist.FirstOrDefault().StandardCode; //如果客户类型没有初始化会员标准就让他初始化分店迁入时的那个会员标准（门店默认）
                        }
                    }
                    rela.StandardCode = uMemberType.CheckinStandard;
                    rela.CustomerType = "1";
                    // Upsert keyed on hotel code plus TypeCode. An existing relation is updated
                    // through its Id; otherwise a new row is saved. The outcome of this write does
                    // not affect the method's result.
                    List<TMRelationMemberStandard> re = BusinessDataAccessFacade.BusinessFacade.TMRelationMemberStandardBusiness.SearchTMRelationMemberStandard(new TMRelationMemberStandard() { HotelCode = hotelcode, CustomerCode = uMemberType.TypeCode });
                    if (re.Count > 0)
                    {
                        rela.Id = re.First().Id;

                        BusinessDataAccessFacade.BusinessFacade.TMRelationMemberStandardBusiness.UpdateTMRelationMemberStandard(rela);
                    }
                    else
                    {

                        BusinessDataAccessFacade.BusinessFacade.TMRelationMemberStandardBusiness.SaveTMRelationMemberStandard(rela);
                    }
                }
                else
                {
                    // Insert path: a name already used in the same hotel is rejected with ERROR2
                    // before any write.
                    TUMemberType model = new TUMemberType();
                    model.TypeName = uMemberType.TypeName;
                    model.HotelCode = uMemberType.HotelCode;
                    List<TUMemberType> sameNameList = BusinessDataAccessFacade.BusinessFacade.UMemberTypeBusiness.SearchUMemberType(model, null);
                    if (sameNameList.Count > 0)
                    {
                        return Constants.ERROR2;
                    }
                    result = BusinessDataAccessFacade.BusinessFacade.UMemberTypeBusiness.SaveUMemberType(uMemberType);

                    //保存关系表
                    TMRelationMemberStandard rela = new TMRelationMemberStandard();
                    rela.HotelCode = hotelcode;
                    rela.CustomerCode = uMemberType.TypeCode;
                    // Unlike the update path, CheckinStandard is not defaulted here and is saved
                    // as received.
                    rela.StandardCode = uMemberType.CheckinStandard;
                    rela.CustomerType = "1";
                    BusinessDataAccessFacade.BusinessFacade.TMRelationMemberStandardBusiness.SaveTMRelationMemberStandard(rela);

                    // Re-reads by name and hotel to get the generated Id for the sync record. This
                    // depends on names being unique per hotel, which the check above enforces.
                    sameNameList = BusinessDataAccessFacade.BusinessFacade.UMemberTypeBusiness.SearchUMemberType(model, null);
                    uMemberType.Id = sameNameList.First().Id;
                }
                // Only the member type save or update decides success; the relation writes are not
                // checked.
                if (result)
                {
                    // When an update touched a row owned by another hotel, the sync record is
                    // filed under that hotel instead.
                    if (list != null && list.Count() > 0)
                    {
                        if (list.First().HotelCode != hotelcode)
                        {
                            hotelcode = list.First().HotelCode;
                        }
                    }

                    // Looks up the hotel's QlyHotelCode. First() throws when the hotel code
                    // matches no hotel.
                    string qlyhotelcode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel() { HotelCode = hotelcode }).First().QlyHotelCode;
                    THXmlUpdown thxmlUpdown = new THXmlUpdown();
                    thxmlUpdown.Hotelcode = hotelcode;
                    thxmlUpdown.QlyHotelcode = qlyhotelcode;
                    // Sync records are queued only for hotels that have a non-empty QlyHotelCode.
                    if (!string.IsNullOrEmpty(qlyhotelcode))
                    {

                        IHotelService hoteltService = SpringContextHolder<IHotelService>.GetObject("HotelService");
                        // Updates queue one record with action "3" and the type's Id. Link-version
                        // hotels also pass pLinkcode and "1"; otherwise both are empty.
                        if (!isNew)
                        {
                            if (hoteltService.IsLinkHotelVesion())
                            {
                                THXmlUpdown updown = new THXmlUpdown() { Hotelcode = hotelcode, QlyHotelcode = qlyhotelcode };
                                SaveHXmlUpdown(updown, Models.Hotel.Bussinesstype.BusinessType.MEMBER_TYPE_BUSINESS, "3", uMemberType.Id.ToString(), string.Empty, pLinkcode, "1");
                            }
                            else
                            {
                                THXmlUpdown updown = new THXmlUpdown() { Hotelcode = hotelcode, QlyHotelcode = qlyhotelcode };
                                SaveHXmlUpdown(updown, Models.Hotel.Bussinesstype.BusinessType.MEMBER_TYPE_BUSINESS, "3", uMemberType.Id.ToString(), string.Empty, string.Empty, string.Empty);
                            }
                        }
                        else
                        {
                            // Inserts search with the whole saved object as the filter and queue
                            // an action "1" record for each matching row.
                            List<TUMemberType> list2 = BusinessDataAccessFacade.BusinessFacade.UMemberTypeBusiness.SearchUMemberType(uMemberType, null);
                            foreach (TUMemberType temp in list2)
                            {
                                if (hoteltService.IsLinkHotelVesion())
                                {
                                    THXmlUpdown updown = new THXmlUpdown() { Hotelcode = hotelcode, QlyHotelcode = qlyhotelcode };
                                    SaveHXmlUpdown(updown, Models.Hotel.Bussinesstype.BusinessType.MEMBER_TYPE_BUSINESS, "1", temp.Id.ToString(), string.Empty, pLinkcode, "1");
                                }
                                else
                                {
                                    THXmlUpdown updown = new THXmlUpdown() { Hotelcode = hotelcode, QlyHotelcode = qlyhotelcode };
                                    SaveHXmlUpdown(updown, Models.Hotel.Bussinesstype.BusinessType.MEMBER_TYPE_BUSINESS, "1", temp.Id.ToString(), string.Empty, string.Empty, string.Empty);
                                }
                            }
                        }

                    }
                    return Constants.SUCCESS;
                }
                // Reached when the save or update returned false.
                return Constants.ERROR0;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
        public IList<System.Collections.Hashtable> QueryUMemberType(TUMemberType uMemberType)
        {
            try
            {
                // Uses GetUser() with no null check, so a call without a logged-in user fails and
                // surfaces as a plain Exception.
                string hotelcode = Common.User.GetUser().HotelCode;
                uMemberType.HotelCode = hotelcode;
                return BusinessDataAccessFacade.BusinessFacade.UMemberTypeBusiness.QueryUMemberType(uMemberType);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
        /// <summary>
        /// 删除门市价
        /// </summary>
        /// <param name="uRoomPrice"></param>
        /// <returns></returns>
        public string DeleteURoomPrice(TURoomPrice uRoomPrice)
        {
            try
            {
                // The price object is passed on unchanged, with no hotel code stamped.
                bool result = BusinessDataAccessFacade.BusinessFacade.URoomPriceBusiness.DeleteURoomPrice(uRoomPrice);
                if (result)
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
        /// 更新或者添加门市价
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string UpdateorAddURoomPrice(List<TURoomPrice> obj)
        {
            try
            {
                // The fallback hotel code comes from the first element, so an empty list throws
                // here before anything is written. All items get the same hotel code.
                string hotelcode = obj[0].HotelCode;
                if (Common.User.GetUser() != null)
                {
                    hotelcode = Common.User.GetUser().HotelCode;
                }

                bool result = false;
                foreach (var uRoomPrice in obj)
                {
                    uRoomPrice.HotelCode = hotelcode;
                    // Every item gets the current time as LastModTime, whether it is inserted or
                    // updated.
                    uRoomPrice.LastModTime = DateTime.Now;
                    // With an Id, an existing row is updated. An Id that matches nothing is
                    // inserted as given.
                    if (uRoomPrice.Id.HasValue)
                    {
                        TURoomPrice model = new TURoomPrice();
                        model.Id = uRoomPrice.Id;
                        var list = BusinessDataAccessFacade.BusinessFacade.URoomPriceBusiness.SearchURoomPrice(model, null);
                        if (list != null && list.Count > 0)
                        {
                            result = BusinessDataAccessFacade.BusinessFacade.URoomPriceBusiness.UpdateURoomPrice(uRoomPrice);
                        }
                        else
                        {
                            result = BusinessDataAccessFacade.BusinessFacade.URoomPriceBusiness.SaveURoomPrice(uRoomPrice);
                        }
                    }
                    else
                    {
                        // Without an Id, a row with the same RoomtypeCode and TypeCode (not
                        // filtered by hotel) leads to UpdateURoomPrice being called with the
                        // Id-less incoming object; otherwise the item is saved.
                        TURoomPrice temp = new TURoomPrice();
                        temp.RoomtypeCode = uRoomPrice.RoomtypeCode;
                        temp.TypeCode = uRoomPrice.TypeCode;
                        var uRoomPriceList = BusinessDataAccessFacade.BusinessFacade.URoomPriceBusiness.SearchURoomPrice(temp, null);
                        if (uRoomPriceList.Count > 0)
                        {
                            result = BusinessDataAccessFacade.BusinessFacade.URoomPriceBusiness.UpdateURoomPrice(uRoomPrice);
                        }
                        else
                        {
                            result = BusinessDataAccessFacade.BusinessFacade.URoomPriceBusiness.SaveURoomPrice(uRoomPrice);
                        }
                    }
                }
                // result holds only the last item's outcome. An earlier failed item still ends in
                // SUCCESS if the last one succeeds, and items already written are not undone.
                if (result)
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
        /// 门市价
        /// </summary>
        /// <param name="uRoomPrice"></param>
        /// <returns></returns>
        public IList<System.Collections.Hashtable> QueryURoomPrice(TURoomPrice uRoomPrice)
        {
            try
            {
                // Queries with the filter exactly as given; no hotel code is applied.
                return BusinessDataAccessFacade.BusinessFacade.URoomPriceBusiness.QueryURoomPrice(uRoomPrice);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        ///查询系统设置-支付方式
        /// </summary>
        /// <param name="uPayMethod"></param>
        public List<TUPayMethod> SearchUPayMethod(TUPayMethod uPayMethod)
        {
            try
            {

                // Passes the filter through unchanged, so results are not limited to the current
                // hotel unless the caller sets HotelCode.
                return BusinessDataAccessFacade.BusinessFacade.UPayMethodBusiness.SearchUPayMethod(uPayMethod);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        public IList<System.Collections.Hashtable> QueryUPayMethod(TUPayMethod uPayMethod)
        {
            try
            {
                return BusinessDataAccessFacade.BusinessFacade.UPayMethodBusiness.QueryUPayMethod(uPayMethod);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
        /// <summary>
        /// 添加 支付方式
        /// </summary>
        /// <param name="uPayMethod"></param>
        /// <returns></returns>
        public bool SaveUPayMethod(TUPayMethod uPayMethod)
        {
            try
            {
                // Both save and update force the logged-in user's hotel code, and they throw when
                // no user is logged in.
                string hotelcode = Common.User.GetUser().HotelCode;
                uPayMethod.HotelCode = hotelcode;
                return BusinessDataAccessFacade.BusinessFacade.UPayMethodBusiness.SaveUPayMethod(uPayMethod);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }

        }
        /// <summary>
        /// 更新支付方式
        /// </summary>
        /// <param name="uPayMethod"></param>
        /// <returns></returns>
        public bool UpdateUPayMethod(TUPayMethod uPayMethod)
        {
            try
            {
                string hotelcode = Common.User.GetUser().HotelCode;
                uPayMethod.HotelCode = hotelcode;
                return BusinessDataAccessFacade.BusinessFacade.UPayMethodBusiness.UpdateUPayMethod(uPayMethod);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
        public string DeleteUPayMethod(TUPayMethod uPayMethod)
        {
            try
            {
                string hotelcode = Common.User.GetUser().HotelCode;
                uPayMethod.HotelCode = hotelcode;
                THAccounts ac = new THAccounts();
                ac.HotelCode = hotelcode;
                ac.BusinessDetail = uPayMethod.PayCode;

                // Deletes by the incoming object with the user's hotel stamped, mapping true/false
                // to SUCCESS/ERROR0.
                bool result = BusinessDataAccessFacade.BusinessFacade.UPayMethodBusiness.DeleteUPayMethod(uPayMethod);
                if (result)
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
        public string UpdateorAddUPayMethod(TUPayMethod obj)
        {
            try
            {
                string hotelcode = Common.User.GetUser().HotelCode;

                obj.HotelCode = hotelcode;
                bool result = false;
                // Update path: the duplicate query runs on the full incoming object, Id included.
                // The update goes ahead only if that query returns null or nothing; any row
                // returns ERROR2.
                if (obj.Id.HasValue)
                {
                    TUPayMethod model = new TUPayMethod();
                    model.Id = obj.Id;
                    model.PayName = obj.PayName;
                    //查询是否重复。
                    IList<System.Collections.Hashtable> uPayMethodList = BusinessDataAccessFacade.BusinessFacade.UPayMethodBusiness.QueryUPayMethod(obj);
                    if (uPayMethodList == null || uPayMethodList.Count == 0)
                    {
                        result = BusinessDataAccessFacade.BusinessFacade.UPayMethodBusiness.UpdateUPayMethod(obj);
                    }
                    else
                    {
                        return Constants.ERROR2;
                    }
                }
                else
                {
                    TUPayMethod uPayMethod = new TUPayMethod();
                    uPayMethod.HotelCode = hotelcode;
                    uPayMethod.PayName = obj.PayName;
                    //查询是否重复。
                    IList<System.Collections.Hashtable> uPayMethodList = BusinessDataAccessFacade.BusinessFacade.UPayMethodBusiness.QueryUPayMethod(obj);
                    // Insert path: any row returned by querying the incoming object rejects it
                    // with ERROR2. There is no null check on the result here, unlike the update
                    // path.
                    if (uPayMethodList.Count > 0)
                    {
                        return Constants.ERROR2;
                    }
                    result = BusinessDataAccessFacade.BusinessFacade.UPayMethodBusiness.SaveUPayMethod(obj);

                }
                if (result)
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

        public List<TUOrder> SearchUOrder(TUOrder uOrder)
        {
            try
            {
                // Limits the order search to the logged-in user's hotel by overwriting Hotelcode.
                string hotelcode = Common.User.GetUser().HotelCode;
                uOrder.Hotelcode = hotelcode;
                return BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.SearchUOrder(uOrder);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
        /// <summary>
        /// 清算所用
        /// </summary>
        /// <param name="uOrder"></param>
        /// <returns></returns>
        public List<TUOrder> LS_SearchUOrder(TUOrder uOrder)
        {
            try
            {
                // Unlike SearchUOrder, no hotel code is stamped and no logged-in user is needed;
                // the caller's Hotelcode, if any, is the only hotel filter.
                return BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.SearchUOrder(uOrder);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        public IList<System.Collections.Hashtable> SearchAllOrderRela(TUOrder uOrder)
        {
            try
            {
                string hotelcode = Common.User.GetUser().HotelCode;
                uOrder.Hotelcode = hotelcode;
                // Overwrites Hotelcode with the user's hotel before delegating, as QueryUOrder
                // below also does.
                return BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.SearchAllOrderRela(uOrder);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
        public IList<System.Collections.Hashtable> QueryUOrder(TUOrder uOrder)
        {
            try
            {
                string hotelcode = Common.User.GetUser().HotelCode;
                uOrder.Hotelcode = hotelcode;
                return BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.QueryUOrder(uOrder, null);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        public Page<System.Collections.Hashtable> QueryUOrderAcc(TUOrder uOrder, PageUtil pageUtil)
        {
            try
            {
                Page<System.Collections.Hashtable> res = new Page<System.Collections.Hashtable>();
               var hotelcode = Common.User.GetUser().HotelCode;
                uOrder.Hotelcode = hotelcode;
                // Loads order relations for the user's hotel with InvoicState "1", narrowed by the
                // order's Name and RoomNo.
                var lstResult = BusinessDataAccessFacade.BusinessFacade.UOrderRelaBusiness.QueryUOrderRela(new TUOrderRela { Hotelcode = hotelcode, InvoicState = "1",Name=uOrder.Name,Roomn=uOrder.RoomNo},null);
                // Gets the HotelService object from the Spring context as IHAccounts to read
                // account balances for each row.
                var hotelService = SpringContextHolder<IHAccounts>.GetObject("HotelService");
                foreach (var item in lstResult)
                {
                    // Rows without rela_code get no account fields. The later filter and sums read
                    // those fields through ?? 0, so such rows count as zero.
                    if (item["rela_code"] != null)
                    {
                        // Counts rows sharing this rela_code. If it is unique, accounts are read
                        // by relation code; otherwise by this row's order_no. For example, three
                        // rows with one rela_code give a count of 3, so each is looked up by its
                        // own order number.
                        var count = lstResult.Count(itemno => item["rela_code"].Equals(itemno["rela_code"]));
                        var haccounts = new THAccounts();
                        if (1.Equals(count))
                        {
                            haccounts.RelaCode = item["rela_code"].ToString();
                        }else
                        {
                            haccounts.No = item["order_no"].ToString();
                        }
                        var accountsList = hotelService.SelectHAccountsYuee(haccounts);
                        if (accountsList != null)
                        {
                            // Every returned account row overwrites the same fields, so with
                            // several rows the last one wins.
                            foreach (var itemacc in accountsList)
                            {
                                item["ff"] = itemacc["ff"];
                                item["sp"] = itemacc["sp"];
                                item["cy"] = itemacc["cy"];
                                item["ysq"] = itemacc["ysq"];
                                item["hydb"] = itemacc["hydb"];
                                item["xj"] = itemacc["xj"];
                                item["yhk"] = itemacc["yhk"];
                                item["hyk"] = itemacc["hyk"];
                                // existDeposit is deposit minus hydb minus ysq, using the values
                                // just copied. For example, deposit 500, hydb 100 and ysq 50 give
                                // 350.
                                item["existDeposit"] = Convert.ToDecimal(itemacc["deposit"] ?? 0) - Convert.ToDecimal(item["hydb"] ?? 0)-Convert.ToDecimal(item["ysq"] ?? 0);
                                item["qtsk"] = Convert.ToDecimal(itemacc["qtsk"] ?? 0);
                                item["grc"] = itemacc["grc"];
                                item["groupc"] = itemacc["groupc"];
                                item["third"] = itemacc["third"];
                            }
                        }
                    }
                }
                // For Channel "1", a row is kept only when cy+sp+ff exceeds xj+yhk+hyk+qtsk-hydb.
                // For example, 300 consumed against 200 received with hydb 0 is kept, while 300
                // against 300 is dropped.
                if ("1".Equals(uOrder.Channel))
                {
                    //过滤退款未处理的数据
                    lstResult = lstResult.Where(cc => Convert.ToDecimal(cc["cy"] ?? 0) + Convert.ToDecimal(cc["sp"] ?? 0) + Convert.ToDecimal(cc["ff"] ?? 0) > Convert.ToDecimal(cc["xj"] ?? 0) + Convert.ToDecimal(cc["yhk"] ?? 0) + Convert.ToDecimal(cc["hyk"] ?? 0) + Convert.ToDecimal(cc["qtsk"] ?? 0) - Convert.ToDecimal(cc["hydb"] ?? 0)).ToList();
                }
                // The total count is taken before paging, and PageIndex is 1-based: index 2 with
                // size 20 skips 20 rows and takes 20. A null pageUtil returns the whole filtered
                // list.
                if (pageUtil!=null)
                {
                pageUtil.setTotalCount(lstResult.Count());
                lstResult = lstResult.Skip((pageUtil.PageIndex - 1) * pageUtil.Pagesize).Take(pageUtil.Pagesize).ToList();

                }
                // The summary is computed after paging, so the totals cover only the rows on the
                // current page.
                System.Collections.Hashtable map = new System.Collections.Hashtable();
                var sumHydb = lstResult.Sum(cc => Convert.ToDecimal(cc["hydb"] ?? 0));
                map["sumHydb"] = sumHydb;
                var sumYj = lstResult.Sum(cc => Convert.ToDecimal(cc["existDeposit"] ?? 0));
                map["sumYj"] = sumYj;
                var sumYsq = lstResult.Sum(cc => Convert.ToDecimal(cc["ysq"] ?? 0));
                map["sumYsq"] = sumYsq;
                var sumQtys = lstResult.Sum(cc => Convert.ToDecimal(cc["grc"] ?? 0) + Convert.ToDecimal(cc["groupc"] ?? 0) + Convert.ToDecimal(cc["third"] ?? 0));
                map["sumQtys"] = sumQtys;
                var sumXf = lstResult.Sum(cc => Convert.ToDecimal(cc["cy"] ?? 0) + Convert.ToDecimal(cc["sp"] ?? 0) + Convert.ToDecimal(cc["ff"] ?? 0));
                map["sumXf"] = sumXf;
                var sumXj = lstResult.Sum(cc => Convert.ToDecimal(cc["xj"] ?? 0));
                map["sumXj"] = sumXj;
                var sumYhk = lstResult.Sum(cc => Convert.ToDecimal(cc["yhk"] ?? 0));
                map["sumYhk"] = sumYhk;
                var sumHyk = lstResult.Sum(cc => Convert.ToDecimal(cc["hyk"] ?? 0));
                map["sumHyk"] = sumHyk;
                var sumQtsk = lstResult.Sum(cc => Convert.ToDecimal(cc["qtsk"] ?? 0));
                map["sumQtsk"] = sumQtsk;
                var sumSk = lstResult.Sum(cc => Convert.ToDecimal(cc["xj"] ?? 0) + Convert.ToDecimal(cc["yhk"] ?? 0) + Convert.ToDecimal(cc["hyk"] ?? 0) + Convert.ToDecimal(cc["qtsk"] ?? 0));
                map["sumSk"] = sumSk;
                // The balance is receipts minus consumption minus other charges. For example,
                // sumSk 1000, sumXf 700 and sumQtys 100 give sumYe 200.
                map["sumYe"] = sumSk - sumXf - sumQtys;
                // The summary hashtable is appended as an extra last element of the returned list.
                // It is not included in the total count set on pageUtil.
                lstResult.Add(map);
                res.List = lstResult;
                res.pageUtil = pageUtil;
                return res;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
    }
}
