/*
 * Holds several hotel service operations: matching and saving promotional events, the guest
 * control wall, a per-hotel operation report, a police interface call, the unit ledger page and
 * its batch book-code updates, and cash and sales reports. Most methods fill a blank hotel code
 * from the current user through Common.User.GetUser() and then hand off to a business object on
 * BusinessDataAccessFacade.BusinessFacade. Saving an event is done in two steps.
 * THEventMainAndTargetSave runs first and reports through a ref flag whether the event already
 * existed, and that flag decides whether stored room price rules are reconciled or new ones are
 * only inserted. The operation report loads hotels, rooms and orders once and then counts in
 * memory, so each report row holds one cell per hotel, in hotel order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using MELREVIO.Server.Business;
using MELREVIO.Server.Common.Utils;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Service.Common;
using MELREVIO.Server.NewModel.Common;

using System.Data;
using MELREVIO.Server.NewModel;
using MELREVIO.Server.NewModel.Hotel;
using MELREVIO.Server.NewModel.ApiPolice;
namespace MELREVIO.Server.Service.Hotel.Impl
{
    public partial class HotelService : BaseService, IBankAccountService, IDeptService, IEmplService, IUserService, IUserHotelService, IPermissionService, IRoleService, IRolePermService, IUserRoleService, IHotelService, IHLinkService, IUpdateLogService, ISysConstantService, IThStandardService, IHAccounts, IHBusinessService, IHBusinessRemarkService, IHSettlementService, IHShiftService, IHModuleConstService, IHCheckinAnalysisByGuestService, IHUnitAccountService, IHXmlUpdownService, IGetServerTime, ISysHzService, IHBillNoMaintenanceService, IHBillRelatedService, IHPrintHistoryService, IHMessageService, IHInvoiceRecordsService, IHEventMainService, IHEventPointExchRoomLogService, IHGuestcontrolService, IHCheckinAnalysisByRoomtypeService, IHCheckinAnalysisbyStandandServive, IHAccountBookService
    {
        #region 活动信息相关
        /// <summary>
        /// 活动匹配
        /// </summary>
        /// <param name="thEventByRoomType">活动匹配传入值，房型，市场细分，客户类型</param>
        /// <returns></returns>
        public IList<THEventMain> SearchTHEventMainList(THEventMainByRoomType thEventByRoomType)
        {
            #region 赋值

            // A blank hotel code falls back to the current user's hotel. This changes the caller's
            // ThEventMain object in place.
            if (string.IsNullOrWhiteSpace(thEventByRoomType.ThEventMain.HotelCode))
            {
                THUser tuser = Common.User.GetUser();
                thEventByRoomType.ThEventMain.HotelCode = tuser.HotelCode;
            }

            string typecode = null;
            List<THEventMain> thMainResult = new List<THEventMain>();
            // For members, ArchivesNo is replaced by the member's MemberType, so the target match
            // below compares target codes against the member type, not the account number. Walk-in
            // guests ("散客") get the literal "targetcode" instead. Any other market type keeps
            // ArchivesNo as sent.
            if (thEventByRoomType.MarketType == "会员" && !string.IsNullOrWhiteSpace(thEventByRoomType.ArchivesNo))
            {
                TUMember member = BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.SearchUMember(new TUMember { AccNo = thEventByRoomType.ArchivesNo }).FirstOrDefault();
                typecode = member.MemberType;
                thEventByRoomType.ArchivesNo = typecode;
            }
            else if (thEventByRoomType.MarketType == "散客")
            {
                thEventByRoomType.ArchivesNo = "targetcode";
            }
            #endregion
            // Candidate events come from the ThEventMain criteria and are then narrowed in memory
            // in two stages, first by room and then by target.
            var eventMainAll = BusinessDataAccessFacade.BusinessFacade.HEventMainBusiness.SelectTHEventMainByEventRoom(thEventByRoomType.ThEventMain);
            if (eventMainAll.Any())
            {
                // An event is kept only if at least one of its room price rows matches both the
                // requested RoomTypeCode and StandardType (compared against CheckInType).
                List<THEventMain> eventByRoom = eventMainAll.Where(X => X.THEventRoomPrice.Where(Y => Y.RoomTypeCode == thEventByRoomType.RoomTypeCode && Y.CheckInType == thEventByRoomType.StandardType).Any()).ToList();
                if (eventByRoom.Any())
                {
                    // A target row passes outright when its TargetType is 7 or equals the
                    // requested TargetType. Otherwise it passes only if its TargetCode equals
                    // ArchivesNo. For example, with a requested TargetType of 2, a row with type 3
                    // and code "A" passes only when ArchivesNo is "A". An event with no target
                    // rows is dropped, because Any() is false.
                    List<THEventMain> eventByRoomHy = eventByRoom.Where(x => x.THEventTarget.Where(y => { if (y.TargetType != 7 && y.TargetType != thEventByRoomType.TargetType) { return y.TargetCode == thEventByRoomType.ArchivesNo; } else { return true; } }).Any()).ToList();
                    thMainResult = eventByRoomHy;
                }
            }
            // Returns an empty list, never null, when no event passes both stages.
            return thMainResult;
        }
        /// <summary>
        /// 保存活动信息及活动房价规则。
        /// </summary>
        /// <param name="thEventMain"></param>
        /// <returns></returns>
        public bool SaveTHEventMainByRoomPrice(THEventMain thEventMain)
        {
            #region 保存活动信息
            // isSave holds only the outcome of the last room price save or update. It stays false
            // when no room price row is written.
            bool isSave = false;
            bool isUpdate = false;
            //获取操作用户
            THUser tuser = Common.User.GetUser();
            // The hotel's QlyHotelCode is looked up from the user's hotel and passed to the event
            // save.
            var thHotel = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = tuser.HotelCode }).First();
            string qlyHotelCode = thHotel.QlyHotelCode;
            // Saves the event and its targets first and returns the event code. isUpdate is set by
            // reference to choose the reconcile path below.
            string evnetCode = THEventMainAndTargetSave(thEventMain, tuser, qlyHotelCode, ref isUpdate);
            if (isUpdate)
            {
                // Loads the rules already stored for this event code so they can be compared with
                // the incoming list.
                var throoomPriceList = BusinessDataAccessFacade.BusinessFacade.HEventRoomPriceBusiness.SearchTHEventRoomPrice(new THEventRoomPrice { EventCode = evnetCode });
                List<THEventRoomPrice> thEventNoListAll = new List<THEventRoomPrice>();
                //遍历获取已经删除的集合
                foreach (var item in throoomPriceList)
                {
                    // If the incoming list is null, each stored rule maps to itself and nothing is
                    // marked for deletion. An empty incoming list, by contrast, marks every stored
                    // rule. A stored rule whose Id is missing from the incoming list is collected
                    // for removal.
                    var thNull = thEventMain.THEventRoomPrice == null ? item : thEventMain.THEventRoomPrice.FirstOrDefault(x => x.Id == item.Id);
                    if (thNull == null)
                    {
                        thEventNoListAll.Add(item);
                    }
                }
                //删除已经移除的集合
                foreach (var item in thEventNoListAll)
                {
                    // Removed rules are deleted before the incoming rows are inserted or updated.
                    BusinessDataAccessFacade.BusinessFacade.HEventRoomPriceBusiness.DeleteTHEventRoomPrice(item);
                }
                if (thEventMain.THEventRoomPrice != null)
                {
                    foreach (var item in thEventMain.THEventRoomPrice)
                    {
                        // A row without an Id is new: it gets an "EVRULE" serial number and is
                        // stamped with the hotel and event code before insert. A row with an Id is
                        // updated as sent.
                        if (item.Id == null)
                        {
                            item.EventRuleCode = BusinessDataAccessFacade.BusinessFacade.SerialNoBusiness.GetSerialNo("EVRULE");
                            item.HotelCode = tuser.HotelCode;
                            item.EventCode = thEventMain.EventCode;
                            isSave = BusinessDataAccessFacade.BusinessFacade.HEventRoomPriceBusiness.SaveTHEventRoomPrice(item);
                        }
                        else
                        {
                            isSave = BusinessDataAccessFacade.BusinessFacade.HEventRoomPriceBusiness.UpdateTHEventRoomPrice(item);
                        }
                    }
                }
            }
            else
            {
                // For a newly created event, only rows without an Id are inserted. Rows that
                // already carry an Id are skipped.
                if (thEventMain.THEventRoomPrice != null)
                {
                    foreach (var item in thEventMain.THEventRoomPrice)
                    {
                        if (item.Id == null)
                        {
                            item.EventRuleCode = BusinessDataAccessFacade.BusinessFacade.SerialNoBusiness.GetSerialNo("EVRULE");
                            item.EventCode = thEventMain.EventCode;
                            item.HotelCode = tuser.HotelCode;
                            isSave = BusinessDataAccessFacade.BusinessFacade.HEventRoomPriceBusiness.SaveTHEventRoomPrice(item);
                        }
                    }

                }
            }
            #endregion

            return isSave;
        }
        #endregion

        #region 宾客控制墙
        /// <summary>
        /// 查询宾客控制墙
        /// </summary>
        /// <param name="thguest"></param>
        /// <returns></returns>
        public List<THGuestcontrol> SearchGuestcontrol(THGuestcontrol thguest)
        {
            try
            {
                List<THGuestcontrol> huests = new List<THGuestcontrol>();
                string hotelcode = Common.User.GetUser().HotelCode;
                // The filter object is passed unchanged to the business layer.
                huests = BusinessDataAccessFacade.BusinessFacade.HGuestcontrolBusiness.SearchGuestcontrol(thguest);
                return huests;
            }
            catch (Exception ex)
            {
                // Callers receive a plain Exception carrying only the original message. The
                // original exception type and stack trace are not kept.
                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// 更新宾客控制墙
        /// </summary>
        /// <param name="thguestcontrol"></param>
        /// <returns></returns>
        public bool UpdateGuestcontrol(THGuestcontrol thguestcontrol)
        {
            return true;
        }

        /// <summary>
        /// 新增宾客控制墙
        /// </summary>
        /// <param name="thguestcontrol"></param>
        /// <returns></returns>
        public bool InsertGuestcontrol(THGuestcontrol thguestcontrol)
        {
            return true;
        }

        /// <summary>
        /// 删除宾客控制墙
        /// </summary>
        /// <param name="thguestcontrol"></param>
        /// <returns></returns>
        public bool DeleteGuestcontrol(THGuestcontrol thguestcontrol)
        {
            return true;
        }
        #endregion
        #region 每日运营分析报表新增方法
        /// <summary>
        /// 3.0出租率市场方式分析报表
        /// </summary>
        /// <returns></returns>
        public List<THOperation> GetHotelOperationData()
        {
            // These counters are overwritten for each hotel on every loop pass.
            int roomdb = 0;
            int checkdb = 0;
            int teamdb = 0;
            int joindb = 0;
            int rdb = 0;
            int odb = 0;
            int mdb = 0;
            int cdb = 0;
            int jdb = 0;
            int fdb = 0;
            int tdb = 0;
            int zdb = 0;
            string pvc = null;
            List<THOperation> th = new List<THOperation>();
            // All hotels, all published rooms (Publish = 1) and all orders are loaded once with
            // empty filters. Every per-hotel figure below is counted in memory from these three
            // lists.
            List<THHotel> hotels = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel());//查询门店
            List<TRRoom> rooms = BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SearchRRoom(new TRRoom { Publish = 1 });//查询可销售房间
            List<TUOrder> orders = BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.SearchUOrder(new TUOrder());//查询订单
            // Each THOperation is one report row. Its first two Content cells are labels, followed
            // by one cell per hotel in the order of hotels. The "@", "*" and "&" marks are only
            // appended as part of the cell text.
            THOperation thl1 = new THOperation();
            thl1.Content.Add("@@门店名称");
            thl1.Content.Add("@@");
            hotels.ForEach(x =>
            {
                thl1.Content.Add("@@" + x.Name);
            });
            th.Add(thl1);
            THOperation thl2 = new THOperation();
            thl2.Content.Add("@@总房数");
            thl2.Content.Add("@@");
            THOperation thr = new THOperation();
            thr.Content.Add("@@在住");
            thr.Content.Add("@@");
            THOperation thr1 = new THOperation();
            thr1.Content.Add("团队");
            thr1.Content.Add("@团队@");
            THOperation thl3 = new THOperation();
            thl3.Content.Add("联房");
            thl3.Content.Add("@联房@");
            THOperation th32 = new THOperation();
            th32.Content.Add("@客源");
            th32.Content.Add("@散客*");
            THOperation th33 = new THOperation();
            th33.Content.Add("@");
            th33.Content.Add("@中介&");
            THOperation th34 = new THOperation();
            th34.Content.Add("@");
            th34.Content.Add("@会员&");
            THOperation th35 = new THOperation();
            th35.Content.Add("@");
            th35.Content.Add("@单位&");
            THOperation th36 = new THOperation();
            th36.Content.Add("@");
            th36.Content.Add("@其他&");
            THOperation th41 = new THOperation();
            th41.Content.Add("@入住方式");
            th41.Content.Add("@全天**");
            THOperation th42 = new THOperation();
            th42.Content.Add("@");
            th42.Content.Add("@特殊&&");
            THOperation th43 = new THOperation();
            th43.Content.Add("@");
            th43.Content.Add("@钟点&&");
            THOperation th44 = new THOperation();
            th44.Content.Add("@");
            th44.Content.Add("@免费&&");
            THOperation th5 = new THOperation();
            th5.Content.Add("@@出租率");
            th5.Content.Add("@@");
            // Every row gets exactly one cell per hotel on each pass, which keeps the columns
            // lined up with the header row.
            foreach (var item in hotels)
            {
                var roomlist = rooms.Where(a => a.HotelCode == item.HotelCode);
                roomdb = roomlist.Count();
                thl2.Content.Add("@@" +roomdb);
                // The "在住" figure counts every order of the hotel, with no status or date filter.
                checkdb = orders.Where(a => a.Hotelcode == item.HotelCode).ToList().Count();
                thr.Content.Add("@@" + checkdb.ToString());
                // GroupMark "2" is counted as team and GroupMark "1" as linked rooms.
                teamdb = orders.Where(a => a.Hotelcode == item.HotelCode && a.GroupMark == "2").ToList().Count();
                thr1.Content.Add("@" + teamdb.ToString() + "@");
                joindb = orders.Where(a => a.Hotelcode == item.HotelCode && a.GroupMark == "1").ToList().Count();
                thl3.Content.Add("@" + joindb.ToString() + "@");
                rdb = orders.Where(a => a.Hotelcode == item.HotelCode && a.MarketType == "散客").ToList().Count();
                th32.Content.Add("@" + rdb.ToString() + "*");
                odb = orders.Where(a => a.Hotelcode == item.HotelCode && a.MarketType == "中介").ToList().Count();
                th33.Content.Add("@" + odb.ToString() + "&");
                mdb = orders.Where(a => a.Hotelcode == item.HotelCode && a.MarketType == "会员").ToList().Count();
                th34.Content.Add("@" + mdb.ToString() + "&");
                cdb = orders.Where(a => a.Hotelcode == item.HotelCode && a.MarketType == "单位").ToList().Count();
                th35.Content.Add("@" + cdb.ToString() + "&");
                // "Other" is every order outside the four named market types, including a null
                // MarketType. The five source rows therefore always add up to checkdb.
                cdb = orders.Where(a => a.Hotelcode == item.HotelCode && a.MarketType != "散客" && a.MarketType != "中介" && a.MarketType != "会员" && a.MarketType != "单位").ToList().Count();
                th36.Content.Add("@" + cdb.ToString() + "&");
                // StandardType values 1, 3, 2 and 4 feed the full-day, special, hourly and free
                // rows. An order with any other value appears in none of these four rows.
                fdb = orders.Where(a => a.Hotelcode == item.HotelCode && a.StandardType == 1).ToList().Count();
                th41.Content.Add("@" + fdb.ToString() + "**");
                jdb = orders.Where(a => a.Hotelcode == item.HotelCode && a.StandardType == 3).ToList().Count();
                th42.Content.Add("@" + jdb.ToString() + "&&");
                tdb = orders.Where(a => a.Hotelcode == item.HotelCode && a.StandardType == 2).ToList().Count();
                th43.Content.Add("@" + tdb.ToString() + "&&");
                zdb = orders.Where(a => a.Hotelcode == item.HotelCode && a.StandardType == 4).ToList().Count();
                th44.Content.Add("@" + zdb.ToString() + "&&");
                // Occupancy is orders divided by rooms, times 100, rounded to two decimals. For
                // example, 45 orders over 120 rooms gives "37.5%". A hotel with zero rooms gets
                // "0" with no percent sign, which avoids dividing by zero.
                if (roomdb != 0)
                {
                    pvc = (Math.Round(Convert.ToDouble(checkdb) / Convert.ToDouble(roomdb) * 100, 2).ToString() + "%");
                    th5.Content.Add("@@" + pvc + "@");
                }
                else
                {
                    pvc = "0";
                    th5.Content.Add("@@" + pvc + "@");
                }
            }
            // The header row was added before the loop. The rest are appended here in a fixed
            // order, and that order is the report's row order.
            th.Add(thl2);
            th.Add(thr);
            th.Add(thr1);
            th.Add(thl3);
            th.Add(th32);
            th.Add(th33);
            th.Add(th34);
            th.Add(th35);
            th.Add(th36);
            th.Add(th41);
            th.Add(th42);
            th.Add(th43);
            th.Add(th44);
            th.Add(th5);
            return th;
        }
        #endregion

        #region 公安接口
        /// <summary>
        /// 公安接口
        /// </summary>
        /// <returns></returns>
        public string ThirdSetsetApiPoliceType(ApiPoliceType apiPoliceType)
        {
            // Passes the request straight to Utils.setApiPoliceType and returns its string.
            return MELREVIO.Server.Common.Utils.Utils.setApiPoliceType(apiPoliceType);

        }
        #endregion
        #region 单位往来账页
        /// <summary>
        /// 单位往来账页
        /// </summary>
        /// <param name="hasTable"></param>
        /// <param name="pageUtil"></param>
        /// <returns></returns>
        public Page<System.Collections.Hashtable> SearchHAccountPage(System.Collections.Hashtable hasTable, PageUtil pageUtil)
        {
            OrderHelper oh = new OrderHelper();
            Page<System.Collections.Hashtable> page = new Page<System.Collections.Hashtable>();
            try
            {
                // Each page row is a Hashtable keyed by column names such as "order_no", "source"
                // and "hotel_code".
                IList<System.Collections.Hashtable> hunits = BusinessDataAccessFacade.BusinessFacade.HUnitAccountBusiness.SearchHUnitAccountPage(hasTable, pageUtil);
                // All hotels are loaded once so each row's hotel name can be resolved in memory.
                var hotels = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel());
                foreach (System.Collections.Hashtable hunit in hunits)
                {
                    // A row with an order number gains seven keys. Hashtable.Add throws if a key
                    // already exists, so the rows must not already contain them.
                    if (hunit["order_no"] != null)
                    {
                        // A non-empty "source" becomes the name, and the order fields are left
                        // blank or null. Without a source, the fields are read from
                        // OrderHelper.GetOrderInfoByOrderNo.
                        if (hunit["source"] != null && !string.IsNullOrEmpty(hunit["source"].ToString()))
                        {
                            hunit.Add("name", hunit["source"].ToString());
                            hunit.Add("cred_no", "");
                            hunit.Add("check_in_time", null);
                            hunit.Add("out_time", null);
                            hunit.Add("third_order_no", "");
                            hunit.Add("room_type_title", "");
                            hunit.Add("room_no", "");
                        }
                        else
                        {
                            var oo = oh.GetOrderInfoByOrderNo(hunit["order_no"].ToString());
                            hunit.Add("name", oo["name"]);
                            hunit.Add("cred_no", oo["cred_no"]);
                            hunit.Add("check_in_time", oo["check_in_time"]);
                            hunit.Add("out_time", oo["out_time"]);
                            hunit.Add("third_order_no", oo["third_order_no"]);
                            hunit.Add("room_type_title", oo["room_type_title"]);
                            hunit.Add("room_no", oo["room_no"]);
                        }
                    }
                    if (hunit["hotel_code"] != null)
                    {
                        // The hotel name is found by matching the row's hotel_code against the
                        // loaded hotels.
                        var hotel = hotels.FirstOrDefault(x => x.HotelCode == hunit["hotel_code"].ToString()).Name;
                        hunit.Add("hotelname", hotel);
                    }


                }
                page.List = hunits;
                // The same PageUtil instance that was passed to the paging query is returned with
                // the page.
                page.pageUtil = pageUtil;
                return page;
            }
            catch (Exception)
            {
                // Rethrows with the original stack trace preserved.
                throw;
            }
        }
        #endregion
        #region 收银余额表
        /// <summary>
        /// 收银余额表
        /// </summary>
        /// <param name="rip"></param>
        /// <returns></returns>
        public IList<CashFlowDetails> SelectCashFlowDetails(ReportInPutPar rip)
        {
            // A blank hotel code defaults to the current user's hotel, changing the passed
            // ReportInPutPar in place.
            if (string.IsNullOrWhiteSpace(rip.HotelCode))
            {
                string hotelcode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                rip.HotelCode = hotelcode;
            }
            return BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SelectCashFlowDetails(rip);
        }
        #endregion

        #region 接待结账明细表
        /// <summary>
        /// 接待结账明细表
        /// </summary>
        /// <param name="rip"></param>
        /// <returns></returns>
        public IList<CashFlowDetails> SelectFrontSettlementDetails(ReportInPutPar rip)
        {
            // Uses the same hotel-code default as the cash balance report before querying.
            if (string.IsNullOrWhiteSpace(rip.HotelCode))
            {
                string hotelcode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                rip.HotelCode = hotelcode;
            }
            return BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SelectFrontSettlementDetails(rip);
        }
        #endregion

        #region 单位往来账页 批量账本号更新
        /// <summary>
        /// 批量更新往来账页的账本编码
        /// </summary>
        /// <param name="acclist"></param>
        /// <param name="bookcode"></param>
        /// <returns></returns>
        public bool UpdateUnitAccBookCode(System.Collections.ObjectModel.ObservableCollection<UnitResultPara> acclist, string bookcode)
        {
            try
            {
                // result reflects only the last update in the loop. An empty list returns false
                // without touching any data.
                bool result = false;
                for (int i = 0; i < acclist.Count; i++)
                {
                    // Each entry produces a fresh THUnitAccount with only Id and AccountBookCode
                    // set.
                    MELREVIO.Server.Models.Hotel.THUnitAccount hu = new Models.Hotel.THUnitAccount();
                    hu.AccountBookCode = bookcode;
                    hu.Id = acclist[i].Id;
                    result = BusinessDataAccessFacade.BusinessFacade.HUnitAccountBusiness.UpdateHUnitAccount(hu);
                }
                return result;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 批量更新单位往来账页账本号为空
        /// </summary>
        /// <param name="acclist"></param>
        /// <param name="bookcode"></param>
        /// <returns></returns>
        public bool UpdateHUnitBookCodeToNull(System.Collections.ObjectModel.ObservableCollection<UnitResultPara> acclist, string bookcode)
        {
            try
            {
                // Same loop and result rule as the book-code update. Here each record goes to
                // UpdateHUnitBookCodeToNull, with bookcode still assigned.
                bool result = false;
                for (int i = 0; i < acclist.Count; i++)
                {
                    MELREVIO.Server.Models.Hotel.THUnitAccount hu = new Models.Hotel.THUnitAccount();
                    hu.AccountBookCode = bookcode;
                    hu.Id = acclist[i].Id;
                    result = BusinessDataAccessFacade.BusinessFacade.HUnitAccountBusiness.UpdateHUnitBookCodeToNull(hu);
                }
                return result;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion
        #region 审核账簿
        /// <summary>
        /// 审核账簿
        /// </summary>
        /// <param name="thbook"></param>
        /// <returns></returns>
        public bool UpdateHUnitAccState(MELREVIO.Server.Models.Hotel.THAccountBook thbook)
        {
            try
            {
                bool result = false;
                // The request takes the book's code and hotel, plus a fixed business type and
                // IsSettle 0. Together these identify the entries of this book that are passed to
                // UpdateHUnitAccState.
                MELREVIO.Server.Models.Hotel.THUnitAccount hu = new Models.Hotel.THUnitAccount();
                hu.AccountBookCode = thbook.AccountBookCode;
                hu.HotelCode = thbook.HotelCode;
                hu.BusinessType = "YW-JS-GZ";//结账业务代码
                hu.IsSettle = 0;//状态0未审核
                result = BusinessDataAccessFacade.BusinessFacade.HUnitAccountBusiness.UpdateHUnitAccState(hu);
                return result;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion

        #region 销售员业绩报表
        /// <summary>
        /// 销售员业绩报表
        /// </summary>
        /// <param name="rip"></param>
        /// <returns></returns>
        public IList<SalesStaffPerformance> SelectSalesStaffPerformance(ReportInPutPar rip)
        {
            // Unlike the other report methods here, rip is passed on as given, with no hotel-code
            // default.
            return BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SelectSalesStaffPerformance(rip);
        }
        #endregion
    }
}
