/*
 * Handles order relations, check-in logs and members for the UserService partial class, mostly by
 * stamping the logged-in user's hotel code onto the incoming object and delegating to the
 * BusinessFacade business objects. Write methods map a boolean result to Constants.SUCCESS or
 * Constants.ERROR0, and catch blocks rethrow a plain Exception that carries only the original
 * message. GetOrderAccountAggregated writes per-account amounts from the HotelService accounts
 * bean into each relation row and then sums those rows into one Hashtable of totals. Member save
 * and delete add one THXmlUpdown entry per matching member, but only when the hotel's QlyHotelCode
 * is non-empty. SaveUMemberAndUGuest_ThirdParty reuses or creates the guest, assigns serial
 * numbers, saves the member and finally queues an add-member message.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MELREVIO.Server.Common;
using MELREVIO.Server.Core.Common;
using MELREVIO.Server.Models.Hotel;
using static MELREVIO.Server.Models.Hotel.Bussinesstype;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Service.Common;
using MELREVIO.Server.Service.Hotel;
using MELREVIO.Server.Service.Sms;
using Constants = MELREVIO.Server.Common.Constants;

#endregion

namespace MELREVIO.Server.Service.User.Impl
{
    /// <summary>
    /// 操作Service类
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
        /// 
        /// 获取账务汇总（房费，其他消费，付款）
        /// 对传入的多个账号进行汇总      
        /// UUserController-->FoodApp
        /// </summary>
        /// <param name="uOrderRela"></param>
        /// <returns></returns>
        public Hashtable GetOrderAccountAggregated(TUOrderRela uOrderRela)
        {
            // Receives only the seven total keys added at the end; the per-row amounts stay in the
            // rows and are not returned.
            Hashtable hash = new Hashtable();
            try
            {
                // The user's hotel code overwrites whatever the caller set, so the relation query
                // is always limited to the logged-in hotel.
                string hotelcode = Common.User.GetUser().HotelCode;
                uOrderRela.Hotelcode = hotelcode;
                // The returned rows are changed in place below, and the sums further down read the
                // keys written into them.
                IList<Hashtable> hashtables = BusinessFacade.UOrderRelaBusiness.QueryUOrderRela(uOrderRela, null);
                // The accounts service is looked up by the bean name "HotelService" on every call.
                IHAccounts ihAccounts = SpringContextHolder<IHAccounts>.GetObject("HotelService");

                foreach (Hashtable item in hashtables)
                {
                    // Rows without rela_code get no amount keys, and the sums count those missing
                    // keys as 0 through the "?? 0" fallback.
                    if (item["rela_code"] != null)
                    {
                        // Counts the rows that share this rela_code. For example, rows A and B
                        // with code R and row C with code S give a count of 2 for A and B and 1
                        // for C.
                        int count = hashtables.Count(itemno => item["rela_code"].Equals(itemno["rela_code"]));
                        THAccounts thAccounts = new THAccounts();
                        // A code held by one row is queried by RelaCode, while each row of a
                        // shared code is queried by its own order_no instead.
                        if (count.Equals(1))
                        {
                            thAccounts.RelaCode = item["rela_code"].ToString();
                        }
                        else
                        {
                            thAccounts.No = item["order_no"].ToString();
                        }
                        // A null result leaves the row without amounts, and it then adds 0 to
                        // every total.
                        IList<Hashtable> hytotall = ihAccounts.SelectHAccountsYuee(thAccounts);
                        if (hytotall != null)
                        {
                            // If several rows come back, each pass overwrites the same keys, so
                            // the values of the last row win.
                            foreach (Hashtable row in hytotall)
                            {
                                item["ff"] = row["ff"];
                                item["sp"] = row["sp"];
                                item["cy"] = row["cy"];
                                item["ysq"] = row["ysq"];
                                item["hydb"] = row["hydb"];
                                item["xj"] = row["xj"];                                                                                              
                                item["yhk"] = row["yhk"];                                                                                             
                                item["hyk"] = row["hyk"];                                                                                              
                                item["qtsk"] = row["qtsk"];
                                // The remaining deposit is deposit minus (hydb + ysq), using the
                                // values just copied onto the item. For example, deposit 500, hydb
                                // 100 and ysq 150 give 250. A null counts as 0.
                                item["existDeposit"] = Convert.ToDecimal(row["deposit"] ?? 0) - (Convert.ToDecimal(item["hydb"] ?? 0) + Convert.ToDecimal(item["ysq"] ?? 0));
                                item["grc"] = row["grc"];
                                item["groupc"] = row["groupc"];
                                item["third"] = row["third"];
                            }
                        }
                    }
                }
                // Each Sum runs over every row, including the rows skipped above.
                var sumFf = hashtables.Sum(cc => Convert.ToDecimal(cc["ff"] ?? 0));
                var sumSp = hashtables.Sum(cc => Convert.ToDecimal(cc["sp"] ?? 0));
                var sumCy = hashtables.Sum(cc => Convert.ToDecimal(cc["cy"] ?? 0));
                // sumZxf adds the three ff/sp/cy totals. It is both returned and subtracted in
                // SumYe.
                var sumZxf = sumFf + sumSp + sumCy;

                var sumxj = hashtables.Sum(cc => Convert.ToDecimal(cc["xj"] ?? 0));
                var sumyhk = hashtables.Sum(cc => Convert.ToDecimal(cc["yhk"] ?? 0));
                var sumhyk = hashtables.Sum(cc => Convert.ToDecimal(cc["hyk"] ?? 0));
                var sumqtsk = hashtables.Sum(cc => Convert.ToDecimal(cc["qtsk"] ?? 0));
                // sumzsk adds the four xj/yhk/hyk/qtsk totals.
                var sumzsk = sumxj + sumyhk + sumhyk + sumqtsk;

                var sumHydb = hashtables.Sum(cc => Convert.ToDecimal(cc["hydb"] ?? 0));


                var sumGrc = hashtables.Sum(cc => Convert.ToDecimal(cc["grc"] ?? 0));
                var sumGroupc = hashtables.Sum(cc => Convert.ToDecimal(cc["groupc"] ?? 0));
                var sumThird = hashtables.Sum(cc => Convert.ToDecimal(cc["third"] ?? 0));
                // sumqts adds the grc, groupc and third totals. It is both returned as SumQtys and
                // subtracted in SumYe.
                var sumqts = sumGrc + sumGroupc + sumThird;
                // Adds up the per-row existDeposit values computed in the loop, so each row's hydb
                // and ysq are already taken out.
                hash.Add("SumDeposit", hashtables.Sum(cc => Convert.ToDecimal(cc["existDeposit"] ?? 0)));
                hash.Add("SumYsq", hashtables.Sum(cc => Convert.ToDecimal(cc["ysq"] ?? 0)));
                hash.Add(
                    "SumQtys",
                    sumqts);

                hash.Add("SumZsk", sumzsk);
                hash.Add("SumHydb", sumHydb);

                hash.Add("SumZxf", sumZxf);
                // SumYe = sumzsk − sumZxf − sumqts. For example, 1000 − 600 − 100 gives 300. hydb,
                // ysq and the deposit do not enter this balance.
                hash.Add("SumYe", (sumzsk) - sumZxf - sumqts);
            }
            catch (Exception ex)
            {
                // Only the message survives. The exception type and stack trace of the original
                // are not passed on.
                throw new Exception(ex.Message);
            }
            return hash;
        }



        /// <summary>
        /// 
        /// 删除订单关联
        /// UUserController-->FoodApp
        /// </summary>
        /// <param name="uOrderRela"></param>
        /// <returns></returns>
        public string DeleteUOrderRela(TUOrderRela uOrderRela)
        {
            try
            {
                string hotelcode = Common.User.GetUser().HotelCode;
                uOrderRela.Hotelcode = hotelcode;
                //check order for rela,if exist order,give up operation
                // 验证该账号下是否存在账页，如果存在账页，则取消操作
                TUOrder uOrder = new TUOrder { OrderNo = uOrderRela.OrderNo, Hotelcode = hotelcode };
                // The order check filters only by OrderNo and hotel code, not by the relation's
                // own code.
                List<TUOrder> lst = BusinessFacade.UOrderBusiness.SearchUOrder(uOrder);
                if (lst.Count > 0)
                {
                    // Returns before anything is deleted when at least one order matches.
                    return Constants.ERROR2;
                }
                // Reached only when no order matched. A false result from the business layer
                // becomes ERROR0.
                bool flag = BusinessFacade.UOrderRelaBusiness.DeleteUOrderRela(uOrderRela);
                if (flag)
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
        /// 
        /// 修改订单关联
        /// UUserController---》FoodApp
        /// </summary>
        /// <param name="uOrderRela"></param>
        /// <returns></returns>
        public string UpdateUOrderRela(TUOrderRela uOrderRela)
        {
            try
            {
                string hotelcode = Common.User.GetUser().HotelCode;
                uOrderRela.Hotelcode = hotelcode;
                TUOrder tuOrder = new TUOrder { OrderNo = uOrderRela.OrderNo, Hotelcode = hotelcode };
                // The order lookup and the session step run only after the group-mark update
                // reports success.
                bool flag = BusinessFacade.UOrderRelaBusiness.UpdateTUOrderRelaToGroupMark(uOrderRela);
                if (flag)
                {
                    // FirstOrDefault means a missing order skips the session step and does not
                    // throw.
                    TUOrder tuOrder2 = BusinessFacade.UOrderBusiness.SearchUOrder(tuOrder).FirstOrDefault();
                    if (tuOrder2 != null)
                    {
                        // Adds the order's room code to the session's room list.
                        SessionEx.AddRoomListToSeeion(tuOrder2.RoomCode);
                    }
                    string qlyHotelCode = BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = hotelcode }).First().QlyHotelCode;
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
        /// 
        /// 保存订单关联
        /// UUserController-->FoodApp
        /// </summary>
        /// <param name="uOrderRela"></param>
        /// <returns></returns>
        public string SaveUOrderRela(TUOrderRela uOrderRela)
        {
            try
            {
                string hotelcode = Common.User.GetUser().HotelCode;
                uOrderRela.Hotelcode = hotelcode;
                // The whole incoming object, including the stamped hotel code, is used as the
                // search filter. Any match returns ERROR2 and nothing is saved.
                List<TUOrderRela> listRela = BusinessFacade.UOrderRelaBusiness.SearchUOrderRela(uOrderRela);
                if (listRela.Count > 0)
                {
                    return Constants.ERROR2;
                }
                bool flag = BusinessFacade.UOrderRelaBusiness.SaveUOrderRela(uOrderRela);
                if (flag)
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
        /// 
        /// 查询入住日志
        /// UUserController-->FoodApp
        /// </summary>
        /// <param name="uCheckInLog"></param>
        /// <param name="pageUtil"></param>
        /// <returns></returns>
        public Page<TUCheckInLog> SearchUCheckInLog(TUCheckInLog uCheckInLog, PageUtil pageUtil)
        {
            try
            {
                Page<TUCheckInLog> page = new Page<TUCheckInLog>();
                string hotelcode = Common.User.GetUser().HotelCode;
                uCheckInLog.HotelCode = hotelcode;
                // The first query returns the requested page of log entries.
                List<TUCheckInLog> resultlst = BusinessFacade.UCheckInLogBusiness.SearchUCheckInLog(uCheckInLog, pageUtil);
                if (pageUtil != null)
                {
                    // When paging, the same query runs again with no page limit, and only its row
                    // count is kept as the total. With a null pageUtil no count is made and the
                    // Page carries a null pageUtil.
                    pageUtil.setTotalCount(BusinessFacade.UCheckInLogBusiness.SearchUCheckInLog(uCheckInLog, null).Count);
                }
                page.List = resultlst;
                page.pageUtil = pageUtil;
                return page;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }


        /// <summary>
        /// 
        /// 删除入住日志
        /// UUserController-->UserTerminalApp
        /// </summary>
        /// <param name="uCheckInLog"></param>
        /// <returns></returns>
        public string DeleteUCheckInLog(TUCheckInLog uCheckInLog)
        {
            try
            {
                string hotelcode = Common.User.GetUser().HotelCode;
                uCheckInLog.HotelCode = hotelcode;
                // The stamped hotel code is part of the delete filter.
                bool flag = BusinessFacade.UCheckInLogBusiness.DeleteUCheckInLog(uCheckInLog);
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
        /// 
        /// 更新或添加入住日志
        /// UUserController-->UserTerminalApp
        /// </summary>
        /// <param name="uCheckInLog"></param>
        /// <returns></returns>
        public string UpdateorAddUCheckInLog(TUCheckInLog uCheckInLog)
        {
            try
            {
                string hotelcode = Common.User.GetUser().HotelCode;
                uCheckInLog.HotelCode = hotelcode;
                bool flag = false;
                // A non-null Id inserts when no row with that Id exists. For example, Id 42 with
                // no stored row 42 goes to SaveUCheckInLog, not to Update.
                if (uCheckInLog.Id != null)
                {
                    //update
                    TUCheckInLog name = new TUCheckInLog();
                    name.Id = uCheckInLog.Id;
                    // This existence lookup filters by Id alone and does not include the hotel
                    // code.
                    List<TUCheckInLog> list = BusinessFacade.UCheckInLogBusiness.SearchUCheckInLog(name, null);
                    if (list != null && list.Count > 0)
                    {
                        flag = BusinessFacade.UCheckInLogBusiness.UpdateUCheckInLog(uCheckInLog);
                    }
                    else
                    {
                        flag = BusinessFacade.UCheckInLogBusiness.SaveUCheckInLog(uCheckInLog);
                    }
                }
                else
                {
                    // A null Id always inserts.
                    flag = BusinessFacade.UCheckInLogBusiness.SaveUCheckInLog(uCheckInLog);
                }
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
        /// 
        /// 查询入住日志
        /// UUserController-->FoodApp
        /// </summary>
        /// <param name="uCheckInLog"></param>
        /// <returns></returns>
        public IList<Hashtable> QueryUCheckInLog(TUCheckInLog uCheckInLog)
        {
            try
            {
                string hotelcode = Common.User.GetUser().HotelCode;
                uCheckInLog.HotelCode = hotelcode;
                // Returns the raw rows as Hashtables with the hotel code applied.
                return BusinessFacade.UCheckInLogBusiness.QueryUCheckInLog(uCheckInLog);
            }
            catch (Exception e)
            {

                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 保存入住登记日志 UGuestOperationController
        /// </summary>
        /// <param name="tuCheckInLog"></param>
        /// <returns></returns>
        public bool SaveUCheckInLog(TUCheckInLog tuCheckInLog)
        {
            try
            {
                // Unlike the other log methods, this one does not stamp the hotel code, so the
                // caller must set it. The business result is returned unchanged: true gives true
                // and false gives false.
                bool isSuccess = BusinessFacade.UCheckInLogBusiness.SaveUCheckInLog(tuCheckInLog);
                if (isSuccess)
                {
                    return isSuccess;
                }
                return false;
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 查询会员
        /// UMemberController-->AccountManage
        /// </summary>
        /// <param name="uMember"></param>
        /// <returns></returns>        
        public List<TUMember> SearchUMember(TUMember uMember)
        {
            try
            {
                // No hotel code is stamped here; the filter is used exactly as passed.
                return BusinessFacade.UMemberBusiness.SearchUMember(uMember);
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 查询会员
        /// </summary>
        /// <param name="uMember"></param>
        /// <returns></returns>
        public IList<Hashtable> QueryUMember(TUMember uMember)
        {
            try
            {
                string hotelcode = Common.User.GetUser().HotelCode;
                uMember.HotelCode = hotelcode;
                // The hotel code is stamped before the query, unlike SearchUMember above.
                return BusinessFacade.UMemberBusiness.QueryUMember(uMember);
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 添加会员
        /// UMemberController-->AccountManage
        /// </summary>
        /// <param name="uMember"></param>
        /// <returns></returns>
        public long SaveUMember(TUMember uMember)
        {
            try
            {
                string hotelcode = Common.User.GetUser().HotelCode;
                uMember.HotelCode = hotelcode;
                // A result greater than -1 counts as saved. -1 or lower skips the queue step and
                // is returned as it is.
                long num = BusinessFacade.UMemberBusiness.SaveUMember(uMember);
                //新增保存会员进队列
                if (num > -1)
                {
                    // First() throws when no hotel row matches. The catch then rethrows it with
                    // the "添加会员" prefix.
                    string qlyCode = BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = hotelcode }).First().QlyHotelCode;
                    // An empty QlyHotelCode means the member is saved but no queue entry is
                    // written.
                    if (!string.IsNullOrEmpty(qlyCode))
                    {
                        // Searches again with the same object, now carrying the hotel code, to
                        // find Ids. Every member matching these fields gets an entry, not only the
                        // new one.
                        List<TUMember> list = BusinessFacade.UMemberBusiness.SearchUMember(uMember);
                        foreach (var v in list)
                        {
                            THXmlUpdown updown = new THXmlUpdown { Hotelcode = hotelcode, QlyHotelcode = qlyCode };
                            // The save path passes "1" as the operation argument; DeleteUMember
                            // passes "2".
                            SaveHXmlUpdown(updown, BusinessType.YYD7, "1", v.Id.ToString(), string.Empty, string.Empty, string.Empty);
                        }
                    }
                }
                return num;
            }
            catch (Exception ex)
            {
                throw new Exception("添加会员时出错：" + ex.Message);
            }
        }


        /// <summary>
        /// 修改会员
        /// UMemberController--AccountManage
        /// </summary>
        /// <param name="uMember"></param>
        /// <returns></returns>
        public bool UpdateUMember(TUMember uMember)
        {
            try
            {
                string hotelcode = Common.User.GetUser().HotelCode;
                List<TUMember> lst;
                try
                {
                    // A failed lookup is replaced with GETMEMBERERROR, hiding the original
                    // message.
                    lst = BusinessFacade.UMemberBusiness.SearchUMember(new TUMember { Id = uMember.Id, HotelCode = hotelcode });
                }
                catch (Exception)
                {
                    throw new Exception(Constants.GETMEMBERERROR);
                }
                // Exactly one member must match Id plus hotel code. Zero or several matches both
                // end in GETMEMBERERROR.
                if (lst.Any() && lst.Count == 1)
                {

                    bool flag = false;
                    try
                    {
                        string qlyCode = BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = hotelcode }).First().QlyHotelCode;
                        // The business update receives both the hotel code and its QlyHotelCode.
                        flag = BusinessFacade.UMemberBusiness.UpdateUMember(uMember, qlyCode, hotelcode);
                    }
                    catch (Exception)
                    {
                        throw new Exception(Constants.UPDATEMEMBERERROR);
                    }
                    // An exception and a false result both end in the same UPDATEMEMBERERROR
                    // message.
                    if (!flag)
                    {
                        throw new Exception(Constants.UPDATEMEMBERERROR);
                    }

                }
                else
                {
                    throw new Exception(Constants.GETMEMBERERROR);
                }
            }
            catch (Exception ex)
            {
                // Rewraps the inner exceptions while keeping their constant messages, so callers
                // see GETMEMBERERROR or UPDATEMEMBERERROR text.
                throw new Exception(ex.Message);
            }
            // The method returns true only when no exception occurred; every failure surfaces as
            // an exception and never as false.
            return true;
        }

        /// <summary>
        /// 删除会员
        /// UMemberController-->AccountManage
        /// </summary>
        /// <param name="uMember"></param>
        /// <returns></returns>
        public string DeleteUMember(TUMember uMember)
        {
            try
            {
                string hotelcode = Common.User.GetUser().HotelCode;
                uMember.HotelCode = hotelcode;
                //删除会员进队列
                string qlyCode = BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = hotelcode }).First().QlyHotelCode;
                // The queue entries are written before the delete, while SearchUMember can still
                // return the rows whose Ids go into them.
                if (!string.IsNullOrEmpty(qlyCode))
                {
                    // Uses the incoming filter with the stamped hotel code, so one entry is
                    // written for each member the delete filter also matches.
                    List<TUMember> list = BusinessFacade.UMemberBusiness.SearchUMember(uMember);
                    foreach (var v in list)
                    {
                        THXmlUpdown updown = new THXmlUpdown { Hotelcode = hotelcode, QlyHotelcode = qlyCode };
                        SaveHXmlUpdown(updown, BusinessType.YYD7, "2", v.Id.ToString(), string.Empty, string.Empty, string.Empty);
                    }
                }
                // If the queue step throws, the method stops and this delete never runs.
                bool flag = BusinessFacade.UMemberBusiness.DeleteUMember(uMember);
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
        /// 
        /// 更新或添加会员
        /// UMemberController-->FoodApp
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string UpdateorAddUMember(TUMember obj)
        {
            try
            {
                string hotelcode = Common.User.GetUser().HotelCode;
                obj.HotelCode = hotelcode;

                return "";
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }



        /// <summary>
        /// 会员信息和客户信息同时保存
        /// </summary>
        /// <param name="tuMember"></param>
        /// <param name="tuGuest"></param>
        /// <returns></returns>
        public long SaveUMemberAndUGuest_ThirdParty(TUMember tuMember, TUGuest tuGuest)
        {
            // The hotel code comes from tuMember and not from the logged-in user, so the caller
            // must supply it.
            string HotelCode = tuMember.HotelCode;
            // The hotel lookup runs outside the try and before validation. A missing hotel row
            // therefore throws from First() before any input is checked.
            string QlyHotelCode = BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = tuMember.HotelCode }).First().QlyHotelCode;
            long num = -1;
            #region '按照业务先验证'

            // Validation runs before any write, in this order: guest name, certificate number,
            // card number.
            if (string.IsNullOrWhiteSpace(tuGuest.Name))
            {
                throw new Exception(Constants.GUESTNAMENOTNULL);
            }
            if (string.IsNullOrWhiteSpace(tuGuest.CertNo))
            {
                throw new Exception(Constants.GUESTCERTIDNOTNULL);
            }
            if (string.IsNullOrWhiteSpace(tuMember.CardNo))
            {
                throw new Exception(Constants.CARDNONOTNULL);
            }

            #endregion
            try
            {
                //1.查询客户表 姓名、证件号
                var lstUGuest = BusinessFacade.UGuestBusiness.SearchUGuest(new TUGuest { Name = tuGuest.Name, CertNo = tuGuest.CertNo });
                //2.判断存在 or 不存在
                if (!lstUGuest.Any())
                {
                    #region '不存在客户信息'

                    try
                    {
                        //生成档案号
                        tuGuest.ArchivesNo = BusinessFacade.SerialNoBusiness.GetSerialNo(Core.Common.Constants.UGUEST);
                    }
                    catch (Exception)
                    {
                        throw new Exception(Constants.GETGUESTERROR);
                    }
                    long guestId = -1;
                    try
                    {
                        //3.保存客户信息
                        guestId = BusinessFacade.UGuestBusiness.SaveUGuest(tuGuest);
                    }
                    catch (Exception)
                    {
                        throw new Exception(Constants.SAVEGUESTERROR);
                    }
                    // A returned id greater than -1 counts as a saved guest; otherwise
                    // SAVEGUESTERROR is thrown below.
                    if (guestId > -1)
                    {
                        //4.查询会员信息
                        var lstUMember = BusinessFacade.UMemberBusiness.SearchUMember(new TUMember { CardNo = tuMember.CardNo, HotelCode = tuMember.HotelCode });
                        //5.判断存在 or 不存在
                        if (lstUMember.Any())
                        {
                            throw new Exception(Constants.CARDNOALREADY);
                        }

                        #region '卡号唯一不存在'

                        //会员账号
                        tuMember.AccNo = BusinessFacade.SerialNoBusiness.GetSerialNo(Core.Common.Constants.HYA);
                        // Gives the member the same archive number as the new guest, which links
                        // the two records.
                        tuMember.ArchivesNo = tuGuest.ArchivesNo;                                      //档案号设置为存档案号的
                        tuMember.MemberState = 1;     //会员状态 1、正常 0、无效
                        // GrantDate defaults to the current time only when the caller left it
                        // null.
                        if (tuMember.GrantDate == null)
                        {
                            tuMember.GrantDate = DateTime.Now;
                        }
                        long memberId = -1;
                        try
                        {
                            //6.保存会员信息
                            memberId = BusinessFacade.UMemberBusiness.SaveUMember(tuMember, QlyHotelCode, HotelCode);
                            num = memberId;
                        }
                        catch (Exception)
                        {
                            throw new Exception(Constants.SAVEMEMBERERROR);
                        }
                        // A returned id of -1 or lower is treated the same as an exception during
                        // the save.
                        if (memberId <= -1)
                        {
                            throw new Exception(Constants.SAVEMEMBERERROR);
                        }

                        #endregion
                    }
                    else
                    {
                        throw new Exception(Constants.SAVEGUESTERROR);
                    }

                    #endregion
                }
                else
                {
                    #region '客户信息存在 创建会员卡'

                    //判断会员卡唯一
                    var lstUMember = BusinessFacade.UMemberBusiness.SearchUMember(new TUMember { CardNo = tuMember.CardNo, HotelCode = tuMember.HotelCode });
                    if (lstUMember.Any())
                    {
                        throw new Exception(Constants.CARDNOALREADY);
                    }

                    //生成会员账号
                    //会员账号
                    tuMember.AccNo = BusinessFacade.SerialNoBusiness.GetSerialNo(Core.Common.Constants.HYA);
                    // When several guests match, the member is linked to the archive number of the
                    // first one returned.
                    tuMember.ArchivesNo = lstUGuest[0].ArchivesNo;                 //档案号设置为存入客户的编号
                    tuMember.MemberState = 1; //会员状态 1、正常 0、无效

                    // A member without a phone number takes the matched guest's Mobile value.
                    if (string.IsNullOrEmpty(tuMember.Tel))
                    {
                        tuMember.Tel = lstUGuest[0].Mobile;
                    }
                    if (tuMember.GrantDate == null)
                    {
                        tuMember.GrantDate = DateTime.Now;
                    }
                    long memberId = -1;
                    try
                    {
                        memberId = BusinessFacade.UMemberBusiness.SaveUMember(tuMember, QlyHotelCode, HotelCode);
                        num = memberId;
                    }
                    catch (Exception)
                    {
                        throw new Exception(Constants.SAVEMEMBERERROR);
                    }
                    if (memberId <= -1)
                    {
                        throw new Exception(Constants.SAVEMEMBERERROR);
                    }

                    #endregion
                }
            }
            catch (Exception ex)
            {
                // Rethrowing keeps the specific constant messages thrown inside the try block.
                throw new Exception(ex.Message);
            }

            //发送新增会员消息
            ICreateQueueServcie sendMessage = SpringContextHolder<ICreateQueueServcie>.GetObject("CreateSmsQueue");
            sendMessage.CreateAddMemberQueue(tuMember, tuGuest);
            // Returns the saved member id, which is always greater than -1 here.
            return num;
        }
    }
}
