/*
 * Exposes member-loyalty operations as a WCF service. It covers point, promotion, card-change and
 * exchange logs, member merge records, consumption and card-sales reports, and the activity rules
 * for point accrual, point exchange and recharge bonuses. Each method forwards to a business
 * object reached through BusinessDataAccessFacade.BusinessFacade, and most writes first stamp the
 * logged-in user's hotel code from Common.User.GetUser(). Report methods read query rows as
 * Hashtables, turn codes into names using lookup lists loaded per call, and wrap the results in a
 * Page. Multi-step writes run their business calls in a fixed order and turn a false or negative
 * result into an exception carrying a Constants message, or return a Constants status string. The
 * ServiceBehavior allows concurrent calls on one instance and puts exception details in faults, so
 * these messages reach the client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELREVIO.Server.Models.Member;
using MELREVIO.Server.Models.Utils;
using System.Collections;
using MELREVIO.Server.Business.Member;
using System.ServiceModel.Web;
using System.ServiceModel;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.DataAccess.Member;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Common;
using MELREVIO.Server.Models.Market;
using MELREVIO.Server.DataAccess.Hotel;
using MELREVIO.Server.Service.Common;
using MELREVIO.Server.NewModel.Member;
using MELREVIO.Server.Business.Hotel;
using MELREVIO.Server.Core;
using MELREVIO.Server.NewModel.Common;
using MELREVIO.Server.NewModel.Hotel;
namespace MELREVIO.Server.Service.Member.Impl
{
    [ServiceBehavior(IncludeExceptionDetailInFaults = true, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public partial class MemberService :BaseService, IMPromationLogService, ITMChangeCardLogService,
                             IMPointLogService, IMPointExchangeLogService,
                             IMemberConsumeService, ITMStoreValueModeService, ITMAmountPresentRuleService, 
                             ITMActivitiesService, 
                             ITMPointExchangeRuleService,
                             ITMRelationMemberStandardService
    {
        #region 会员统计积分
        /// <summary>
        /// Looks up promotion log entries for one member. A fresh filter is built holding only
        /// MemberId, so any other field set on the argument is ignored. A null argument fails
        /// inside the inner try and surfaces as the GETPROMATIONLOG message.
        /// </summary>
        public List<TMPromotionLog> SearchMPromotionLog(TMPromotionLog mPromotionLog)
        {
            try
            {
                try
                {
                    return BusinessDataAccessFacade.BusinessFacade.MPromationLogBusiness.SearchMPromotionLog(new TMPromotionLog() { MemberId = mPromotionLog.MemberId });
                }
                catch (Exception)
                {
                    // Whatever the business layer threw is replaced by a fixed Constants message,
                    // so the underlying exception text and type never leave this method.
                    throw new Exception(Constants.GETPROMATIONLOG);
                }

            }
            catch (Exception ex)
            {

                // Rethrows as a plain Exception carrying only the message, so the stack trace and
                // inner exception are not passed to the caller.
                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// Stamps the logged-in user's hotel code onto the log before saving, overwriting any value
        /// sent by the client, and returns the business layer's success flag.
        /// </summary>
        public bool SaveMPromotionLog(TMPromotionLog mPromotionLog)
        {
            try
            {
                // GetUser sits outside the inner try, so a failure reading the current user
                // reaches the caller with its own message instead of INSERTCHANGEDERROR.
                string hotelCode = Common.User.GetUser().HotelCode;
                mPromotionLog.HotelCode = hotelCode;
                try
                {
                    return BusinessDataAccessFacade.BusinessFacade.MPromationLogBusiness.SaveMPromotionLog(mPromotionLog);
                }
                catch (Exception)
                {
                    // Save failures are reported with INSERTCHANGEDERROR, the same message
                    // SaveTMChangeCardLog uses.
                    throw new Exception(Constants.INSERTCHANGEDERROR);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion

        #region 会员升级
        /// <summary>
        /// Returns the card-change history of one member. Only MemberId is copied into the filter
        /// and no hotel code is applied, so the search is not narrowed to the current hotel here.
        /// </summary>
        public List<TMChangeCardLog> SearchTMChangeCardLog(TMChangeCardLog mTmChangeCardLog)
        {
            try
            {
                try
                {
                    return BusinessDataAccessFacade.BusinessFacade.TmChangeCardLogBusiness.SearchTMChangeCardLog(new TMChangeCardLog() { MemberId = mTmChangeCardLog.MemberId });
                }
                catch (Exception)
                {
                    // Any search failure, including a null argument, is reported with
                    // GETCHAGNEDCARDERROR.
                    throw new Exception(Constants.GETCHAGNEDCARDERROR);
                }
                
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Saves a card-change log after forcing its HotelCode to the logged-in hotel and returns
        /// the business result. Failures inside the save become INSERTCHANGEDERROR.
        /// </summary>
        public bool SaveTMChangeCardLog(TMChangeCardLog mTmChangeCardLog)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                mTmChangeCardLog.HotelCode = hotelCode;
                try
                {
                    return BusinessDataAccessFacade.BusinessFacade.TmChangeCardLogBusiness.SaveTMChangeCardLog(mTmChangeCardLog);
                }
                catch (Exception)
                {
                    throw new Exception(Constants.INSERTCHANGEDERROR);
                }
                
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion

        #region 会员合并详情
        /// <summary>
        /// Finds merge records for a customer in the current hotel. The argument's HotelCode is
        /// overwritten, but the search itself uses a new filter holding only HotelCode and
        /// CustomerCode.
        /// </summary>
        public List<TMRelationMemberStandard> SearchTMRelationMemberStandard(TMRelationMemberStandard mTMRelationMemberStandard)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                mTMRelationMemberStandard.HotelCode = hotelCode;
                try
                {
                    return BusinessDataAccessFacade.BusinessFacade.TMRelationMemberStandardBusiness.SearchTMRelationMemberStandard(new TMRelationMemberStandard() { HotelCode = hotelCode, CustomerCode = mTMRelationMemberStandard.CustomerCode });
                }
                catch (Exception)
                {
                    // Search failures here reuse GETPOINTERROR, the message SearchMPointLog also
                    // uses.
                    throw new Exception(Constants.GETPOINTERROR);
                }
                
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Saves a merge record stamped with the logged-in hotel code. It has a single try, unlike
        /// the log saves above, so the business layer's own message passes through unchanged.
        /// </summary>
        public bool SaveTMRelationMemberStandard(TMRelationMemberStandard mTMRelationMemberStandard)
        {
             try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                mTMRelationMemberStandard.HotelCode = hotelCode;
              
                return BusinessDataAccessFacade.BusinessFacade.TMRelationMemberStandardBusiness.SaveTMRelationMemberStandard(mTMRelationMemberStandard);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion

        #region 会员积分日志
        /// <summary>
        /// Returns point log entries filtered by MemberId only. Any error is reported as
        /// GETPOINTERROR.
        /// </summary>
        public List<TMPointLog> SearchMPointLog(TMPointLog mPointLog)
        {
            try
            {
                try
                {
                    return BusinessDataAccessFacade.BusinessFacade.MPointLogBusiness.SearchMPointLog(new TMPointLog() { MemberId = mPointLog.MemberId });
                }
                catch (Exception)
                {
                    throw new Exception(Constants.GETPOINTERROR);
                }
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// Saves a point log under the logged-in hotel code. Any exception keeps its original
        /// message.
        /// </summary>
        public bool SaveMPointLog(TMPointLog mPointLog)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                mPointLog.HotelCode = hotelCode;
                return BusinessDataAccessFacade.BusinessFacade.MPointLogBusiness.SaveMPointLog(mPointLog);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion

        #region 会员积分兑换日志
        /// <summary>
        /// Returns the point exchange history of one member, filtered by MemberId only and not by
        /// hotel.
        /// </summary>
        public List<TMPointExchangeLog> SearchMPointExchangeLog(TMPointExchangeLog mPointExchangeLog)
        {
            try
            {
                try
                {
                    return BusinessDataAccessFacade.BusinessFacade.MPointExchangeLogBusiness.SearchMPointExchangeLog(new TMPointExchangeLog() { MemberId = mPointExchangeLog.MemberId });
                }
                catch (Exception)
                {

                    // Search failures map to GETPOINTEXLOG.
                    throw new Exception(Constants.GETPOINTEXLOG);
                }
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Saves an exchange log under the current hotel. Save failures also map to GETPOINTEXLOG,
        /// the same text a failed search gives, so the message alone does not tell the two apart.
        /// </summary>
        public bool SaveMPointExchangeLog(TMPointExchangeLog mPointExchangeLog)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                mPointExchangeLog.HotelCode = hotelCode;
                try
                {
                    return BusinessDataAccessFacade.BusinessFacade.MPointExchangeLogBusiness.SaveMPointExchangeLog(mPointExchangeLog);
                }
                catch (Exception)
                {
                    throw new Exception(Constants.GETPOINTEXLOG);
                }
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message);
            }
        }
        #endregion


        #region 会员积分兑换日志 + 扣对应会员积分
        /// <summary>
        /// Records a point exchange, then writes the member record, and returns SUCCESS. Both
        /// objects get the logged-in hotel code. Nothing here is wrapped in try, so business-layer
        /// exceptions reach the caller as thrown. The log is written first, so if the member update
        /// then returns false, ERROR0 is thrown after the log save has already returned true.
        /// </summary>
        public string SaveMPointExchLogAndMinusPoint(TMPointExchangeLog mPointExchangeLog, TUMember tuMember)
        {
            //获取当前登录的酒店Code
            string hotelCode = Common.User.GetUser().HotelCode;
            mPointExchangeLog.HotelCode = hotelCode;

            // The hotel lookup that follows uses First(), so a hotel code with no matching hotel
            // row throws InvalidOperationException before either write. Its QlyHotelCode is passed
            // to UpdateUMember together with the hotel code.
            tuMember.HotelCode = hotelCode;

            //区域公司id
            string qlyhotelid = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel() { HotelCode = hotelCode }).First().QlyHotelCode;
            //增加积分兑换记录
            bool flag = BusinessDataAccessFacade.BusinessFacade.MPointExchangeLogBusiness.SaveMPointExchangeLog(mPointExchangeLog);
            if (!flag)
            {
                throw new Exception(Constants.ERROR0);
            }

            //减去会员兑换卷的积分
            bool flagminus = BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.UpdateUMember(tuMember, qlyhotelid, hotelCode);
            // No point arithmetic happens in this method. Whatever point values the caller put on
            // tuMember are what UpdateUMember receives.
            if (!flagminus)
            {
                throw new Exception(Constants.ERROR0);
            }

            return Constants.SUCCESS;

        }
        #endregion

        #region 查询会员消费
        /// <summary>
        /// Builds a paged member-consumption report. Each row from QueryTuMembeConsume is a
        /// Hashtable keyed by column name. Member types and rooms are loaded once up front and
        /// matched in memory, while account totals and hotel names are queried per row. pageUtil is
        /// passed through as given, and no total count is set on it here.
        /// </summary>
        public Page<TMemberCousume> SearchMemberCousume(TUMember tuMember, PageUtil pageUtil)
        {
            Page<TMemberCousume> page = new Page<TMemberCousume>();

            var mCousumeInfo = BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.QueryTuMembeConsume(tuMember, pageUtil);
            page.pageUtil = pageUtil;
            page.List = new List<TMemberCousume>();

            // An empty filter with a null second argument loads the whole member type list used
            // for every row's type-name lookup.
            var memberTypeInfo = BusinessDataAccessFacade.BusinessFacade.UMemberTypeBusiness.SearchUMemberType(new TUMemberType(), null);

            var roomInfo = BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SearchRRoom(new TRRoom());

            // One report entry is built per query row, in the order the query returned them.
            for (int i = 0; i < mCousumeInfo.Count; i++)
            {
                TMemberCousume tmd1 = new TMemberCousume();

                // t holds the account lines of this row's order and stays null when the row has no
                // order number.
                List<THAccounts> t = null;
                // Hashtable enumeration order is not defined, so each key is handled on its own.
                // continue only skips the current entry when its value is null.
                foreach (DictionaryEntry memberInfo in mCousumeInfo[i])
                {
                    if (memberInfo.Key.ToString() == "order_no")
                    {
                        if (memberInfo.Value == null)
                        {
                            continue;
                        }
                        // Only a non-empty order number triggers the account query and fills the
                        // amount fields; an empty one leaves every amount at its default.
                        string str = memberInfo.Value.ToString();
                        if (!string.IsNullOrEmpty(str))
                        {
                            tmd1.OrderNo = str;
                            // Account lines are fetched by the hotel code on the tuMember
                            // argument, not the logged-in hotel, together with the order number.
                            t = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(new THAccounts() { HotelCode = tuMember.HotelCode, No = str });
                            // Each total sums Money over the account lines whose BusinessType
                            // contains a given code. Contains is a substring test, so one line can
                            // count toward several totals if its type text contains more than one
                            // code.
                            tmd1.RoomConsume = t.Where(c => c.BusinessType.Contains(Constants.YYXM30)).Select(c => c.Money).Sum();
                            tmd1.GoodConsume = t.Where(c => c.BusinessType.Contains(Constants.YYXM32)).Select(c => c.Money).Sum();
                            // Cash is the sum of YYXM10 and YYXM13 lines minus the YYXM8 lines.
                            // For example, lines of 300 and 50 with 20 deducted give 330.
                            tmd1.CashAccount = t.Where(c => c.BusinessType.Contains(Constants.YYXM10)).Select(c => c.Money).Sum() +
                                                   t.Where(c => c.BusinessType.Contains(Constants.YYXM13)).Select(c => c.Money).Sum() -
                                                   t.Where(c => c.BusinessType.Contains(Constants.YYXM8)).Select(c => c.Money).Sum();
                            // Bank card follows the same shape: YYXM11 plus YYXM14, minus YYXM9.
                            tmd1.BnkcardAccount = t.Where(c => c.BusinessType.Contains(Constants.YYXM11)).Select(c => c.Money).Sum() +
                                                      t.Where(c => c.BusinessType.Contains(Constants.YYXM14)).Select(c => c.Money).Sum() -
                                                      t.Where(c => c.BusinessType.Contains(Constants.YYXM9)).Select(c => c.Money).Sum();

                            tmd1.CardsAccount = t.Where(c => c.BusinessType.Contains(Constants.YYXM12)).Select(c => c.Money).Sum();

                            // Other is the plain sum of the seven codes YYXM1 to YYXM7, with
                            // nothing deducted.
                            tmd1.OtherAccount = t.Where(c => c.BusinessType.Contains(Constants.YYXM1)).Select(c => c.Money).Sum() +
                                                      t.Where(c => c.BusinessType.Contains(Constants.YYXM2)).Select(c => c.Money).Sum() +
                                                      t.Where(c => c.BusinessType.Contains(Constants.YYXM3)).Select(c => c.Money).Sum() +
                                                      t.Where(c => c.BusinessType.Contains(Constants.YYXM4)).Select(c => c.Money).Sum() +
                                                      t.Where(c => c.BusinessType.Contains(Constants.YYXM5)).Select(c => c.Money).Sum() +
                                                      t.Where(c => c.BusinessType.Contains(Constants.YYXM6)).Select(c => c.Money).Sum() +
                                                      t.Where(c => c.BusinessType.Contains(Constants.YYXM7)).Select(c => c.Money).Sum();
                        }
                        else
                        {
                            tmd1.OrderNo = "";
                        }
                    }

                    if (memberInfo.Key.ToString() == "member_type")
                    {
                        if (memberInfo.Value == null)
                        {
                            continue;
                        }
                        string membertype = memberInfo.Value.ToString();
                        // The type code is translated to its name, which is stored in
                        // MemberTypeCode. An unknown code yields an empty string.
                        var memberTemp = memberTypeInfo.Find(x => x.TypeCode == membertype);
                        if (memberTemp != null)
                        {
                            tmd1.MemberTypeCode = memberTemp.TypeName;
                        }
                        else
                        {
                            tmd1.MemberTypeCode = "";
                        }
                    }

                    if (memberInfo.Key.ToString() == "room_no")
                    {
                        if (memberInfo.Value == null)
                        {
                            continue;
                        }
                        string roomno = memberInfo.Value.ToString();
                        // Room numbers are matched against RRoom.RoomNo and copied back only when
                        // the room exists, so a number unknown to the room table becomes empty.
                        var roomTemp = roomInfo.Find(x => x.RoomNo == roomno);
                        if (roomTemp != null)
                        {
                            tmd1.RoomNo = roomTemp.RoomNo;
                        }
                        else
                        {
                            tmd1.RoomNo = "";
                        }
                    }

                    if (memberInfo.Key.ToString() == "card_no")
                    {
                        if (memberInfo.Value == null)
                        {
                            continue;
                        }
                        string cardno = memberInfo.Value.ToString();
                        if (!string.IsNullOrEmpty(cardno))
                        {
                            tmd1.CardNo = cardno;
                        }
                        else
                        {
                            tmd1.CardNo = "";
                        }
                    }

                    if (memberInfo.Key.ToString() == "name")
                    {
                        if (memberInfo.Value == null)
                        {
                            continue;
                        }
                        string name = memberInfo.Value.ToString();
                        if (!string.IsNullOrEmpty(name))
                        {
                            tmd1.ConsumeName = name;
                        }
                        else
                        {
                            tmd1.ConsumeName = "";
                        }
                    }

                    if (memberInfo.Key.ToString() == "remark")
                    {
                        if (memberInfo.Value == null)
                        {
                            continue;
                        }
                        string remark = memberInfo.Value.ToString();
                        if (!string.IsNullOrEmpty(remark))
                        {
                            tmd1.Remark = remark;
                        }
                        else
                        {
                            tmd1.Remark = "";
                        }
                    }

                    if (memberInfo.Key.ToString() == "create_time")
                    {
                        if (memberInfo.Value == null)
                        {
                            continue;
                        }
                        // The unboxing cast needs the value to be a boxed DateTime. Any other type
                        // throws InvalidCastException.
                        tmd1.ConsumeTime = (DateTime?)memberInfo.Value;
                    }

                    // Unlike the other keys, a null hotel code is skipped without continue and
                    // leaves HotelName unset.
                    if (memberInfo.Key.ToString() == "hotelcode")
                    {
                        if (memberInfo.Value != null)
                        {
                            string hotelcode = memberInfo.Value.ToString();
                            if (!string.IsNullOrEmpty(hotelcode))
                            {
                                // The hotel table is queried once per row. The code must exist
                                // there, because FirstOrDefault yields null otherwise and reading
                                // Name then throws NullReferenceException.
                                string hotelname = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel() { HotelCode = hotelcode }).FirstOrDefault().Name;
                                tmd1.HotelName = hotelname;
                            }
                            else
                            {
                                tmd1.HotelName = "";
                            }
                        }
                    }
                }

                // Every query row produces one entry, even if none of the expected keys were
                // present.
                page.List.Add(tmd1);
            }
            return page;
        }
        #endregion

        #region 查询会员销售报表
        /// <summary>
        /// Builds the paged member card sales report. When the caller gives no hotel code, the
        /// logged-in hotel is used. Salesmen, member types and hotels are each loaded once, and
        /// each row's codes are translated into names against these lists.
        /// </summary>
        public Page<TMemberCardSales> QueryTuMemberSales(TUMember tuMember, PageUtil pageUtil)
        {
            if (string.IsNullOrWhiteSpace(tuMember.HotelCode))
            {
                var hotelCode = Common.User.GetUser().HotelCode;
                tuMember.HotelCode = hotelCode;
            }

            Page<TMemberCardSales> page = new Page<TMemberCardSales>();
            var memberSale = BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.QueryTuMemberSales(tuMember, pageUtil);
            // With paging requested, the query runs a second time with a null PageUtil so that the
            // count of all matching rows becomes the page total. With a null pageUtil only the
            // single unpaged result is used.
            if (pageUtil != null)
            {
                pageUtil.setTotalCount(BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.QueryTuMemberSales(tuMember, null).Count);
            }
            page.pageUtil = pageUtil;
            page.List = new List<TMemberCardSales>();
            var memberTypeInfo = BusinessDataAccessFacade.BusinessFacade.UMemberTypeBusiness.SearchUMemberType(new TUMemberType(), null);
            var employeeInfo = BusinessDataAccessFacade.BusinessFacade.HUserBusiness.SearchHUser(new THUser());
            // Only users with Salesman equal to 1 are kept, so a sale recorded under any other
            // user shows an empty SalesMan.
            employeeInfo = employeeInfo.Where(x => x.Salesman == 1).ToList();
            var hotelInfo = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel());
            
            for (int i = 0; i < memberSale.Count; i++)
            {
                TMemberCardSales tmd1 = new TMemberCardSales();

                foreach (DictionaryEntry hashtable in memberSale[i])
                {
                    if (hashtable.Key.ToString() == "card_no")
                    {
                        if (hashtable.Value == null)
                        {
                            continue;
                        }
                        string cardno = hashtable.Value.ToString();
                        tmd1.CardNo = !string.IsNullOrEmpty(cardno) ? cardno : "";
                    }

                    if (hashtable.Key.ToString() == "acc_no")
                    {
                        if (hashtable.Value == null)
                        {
                            continue;
                        }
                        string accno = hashtable.Value.ToString();
                        tmd1.AccNo = !string.IsNullOrEmpty(accno) ? accno : "";
                    }

                    if (hashtable.Key.ToString() == "member_type")
                    {
                        if (hashtable.Value == null)
                        {
                            continue;
                        }
                        var membertype = hashtable.Value.ToString();
                        var memberTemp = memberTypeInfo.Find(y => y.TypeCode == membertype);
                        // An unknown member type code gives an empty CardType rather than the raw
                        // code.
                        tmd1.CardType = memberTemp != null ? memberTemp.TypeName : "";
                    }

                    if (hashtable.Key.ToString() == "name")
                    {
                        if (hashtable.Value == null)
                        {
                            continue;
                        }
                        string name = hashtable.Value.ToString();
                        tmd1.MemberName = !string.IsNullOrEmpty(name) ? name : "";
                    }

                    if (hashtable.Key.ToString() == "salesman")
                    {
                        if (hashtable.Value == null)
                        {
                            continue;
                        }
                        var salesman = hashtable.Value.ToString();
                        var temp = employeeInfo.Find(x => x.UserId == salesman);
                        tmd1.SalesMan = temp != null ? temp.Name : "";
                    }

                    if (hashtable.Key.ToString() == "tel")
                    {
                        if (hashtable.Value == null)
                        {
                            continue;
                        }
                        string tel = hashtable.Value.ToString();
                        tmd1.Tel = !string.IsNullOrEmpty(tel) ? tel : "";
                    }

                    if (hashtable.Key.ToString() == "grant_date")
                    {
                        if (hashtable.Value == null)
                        {
                            continue;
                        }
                        // grant_date becomes SellDate and, like the other date columns, must be a
                        // boxed DateTime.
                        tmd1.SellDate = (DateTime?)hashtable.Value;
                    }

                    if (hashtable.Key.ToString() == "hotel_code")
                    {
                        if (hashtable.Value == null)
                        {
                            continue;
                        }
                        var sellplace = hashtable.Value.ToString();
                        // hotel_code is resolved to the hotel's Name as the place of sale, with an
                        // empty string for an unknown code.
                        var temp = hotelInfo.Find(x => x.HotelCode == sellplace);
                        tmd1.SellPlace = temp != null ? temp.Name : "";
                    }

                    if (hashtable.Key.ToString() == "invoic_time")
                    {
                        if (hashtable.Value == null)
                        {
                            continue;
                        }
                        tmd1.ConsumeTime = (DateTime?)hashtable.Value;
                    }

                    if (hashtable.Key.ToString() == "roomcharge")
                    {
                        if (hashtable.Value == null)
                        {
                            continue;
                        }
                        // Fee and night columns go through Convert.ToSingle, which accepts the
                        // numeric types a query returns and throws FormatException on non-numeric
                        // text.
                        tmd1.RoomFee = Convert.ToSingle(hashtable.Value);
                    }

                    if (hashtable.Key.ToString() == "other")
                    {
                        if (hashtable.Value == null)
                        {
                            continue;
                        }
                        tmd1.OtherFee = Convert.ToSingle(hashtable.Value);
                    }

                    if (hashtable.Key.ToString() == "days")
                    {
                        if (hashtable.Value == null)
                        {
                            continue;
                        }
                        tmd1.Nights = Convert.ToSingle(hashtable.Value);
                    }
                    //入住标准
                    if (hashtable.Key.ToString() == "standard_type" && hashtable.Value != null)
                    {
                        // standard_type is tested for null in the same condition instead of with
                        // continue, which has the same effect.
                        string standard = hashtable.Value.ToString();
                        tmd1.CheckinStandard = !string.IsNullOrEmpty(standard) ? standard : "";
                    }
                }
                page.List.Add(tmd1);
            }
            return page;
        }
        #endregion

        #region 会员卡消费
        /// <summary>
        /// 会员卡消费
        /// 查询时，传入hoteId,memberId，卡类型，卡号
        /// </summary>
        /// <param name="tuMember"></param>
        /// <param name="pageUtil"></param>
        /// <returns></returns>
        public Page<TMemberCardConsume> QueryTuMembeCardConsume(TUMember tuMember, PageUtil pageUtil)
        {
            // Builds the paged member-card transaction report. Member types, rooms and hotels are
            // loaded once. business_type values are mapped to display project names, and after all
            // columns are read a row is flagged when it is an unreversed recharge.
            Page<TMemberCardConsume> page = new Page<TMemberCardConsume>();

            var cardconsumeInfo = BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.QueryTuMembeCardConsume(tuMember, pageUtil);
            page.pageUtil = pageUtil;
            page.List = new List<TMemberCardConsume>();

            var memberTypeInfo = BusinessDataAccessFacade.BusinessFacade.UMemberTypeBusiness.SearchUMemberType(new TUMemberType(), null);

            var roomInfo = BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SearchRRoom(new TRRoom());

            var hotelInfo = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel());

            for (int i = 0; i < cardconsumeInfo.Count; i++)
            {
                TMemberCardConsume tmd1 = new TMemberCardConsume();
                // Flag starts false and is only raised after the loop, once Red and ProjectName
                // are known.
                tmd1.Flag = false;
                foreach (DictionaryEntry result in cardconsumeInfo[i])
                {
                    if (result.Key.ToString() == "order_no")
                    {
                        if (result.Value == null)
                        {
                            continue;
                        }

                        string orderno = result.Value.ToString();
                        if (!string.IsNullOrEmpty(orderno))
                        {
                            tmd1.OrderNo = orderno;
                        }
                        else
                        {
                            tmd1.OrderNo = "";
                        }
                    }
                    if (result.Key.ToString() == "member_type")
                    {
                        if (result.Value == null)
                        {
                            continue;
                        }
                        var membertype = result.Value.ToString();
                        var memberTemp = memberTypeInfo.Find((x) => x.TypeCode == membertype);

                        tmd1.MemberTypeCode = memberTemp != null ? memberTemp.TypeName : "";
                    }

                    if (result.Key.ToString() == "room_no")
                    {
                        if (result.Value == null)
                        {
                            continue;
                        }
                        var roomno = result.Value.ToString();
                        // Here the room column is matched on RoomCode and the value shown is the
                        // room's RoomNo. SearchMemberCousume, by contrast, matches on RoomNo.
                        var roomTemp = roomInfo.Find(x => x.RoomCode == roomno);

                        tmd1.RoomNo = roomTemp != null ? roomTemp.RoomNo : "";
                    }

                    if (result.Key.ToString() == "card_no")
                    {
                        if (result.Value == null)
                        {
                            continue;
                        }
                        string cardno = result.Value.ToString();
                        if (!string.IsNullOrEmpty(cardno))
                        {
                            tmd1.CardNo = cardno;
                        }
                        else
                        {
                            tmd1.CardNo = "";
                        }
                    }

                    if (result.Key.ToString() == "name")
                    {
                        if (result.Value == null)
                        {
                            continue;
                        }
                        string name = result.Value.ToString();
                        if (!string.IsNullOrEmpty(name))
                        {
                            tmd1.MemberName = name;
                        }
                        else
                        {
                            tmd1.MemberName = "";
                        }
                    }

                    // ordername fills ConsumeName, which is separate from the member's own name
                    // held in MemberName.
                    if (result.Key.ToString() == "ordername")
                    {
                        if (result.Value == null)
                        {
                            continue;
                        }
                        string name = result.Value.ToString();
                        tmd1.ConsumeName = !string.IsNullOrEmpty(name) ? name : "";
                    }

                    if (result.Key.ToString() == "business_type")
                    {
                        if (result.Value == null)
                        {
                            continue;
                        }
                        var castname = result.Value.ToString();
                        // Four business types are recognised. The two recharge types also mark the
                        // row as invoiceable, the gift recharge type and YYXM12 only get a display
                        // name, and every other type maps to an empty name.
                        bool isBeInvoice = false;
                        if (castname.Equals(Constants.YWCZSRYHK))
                        {
                            castname = Constants.YHKCZ;
                            isBeInvoice = true;
                        }
                        else if (castname.Equals(Constants.YWCZ))
                        {
                            castname = Constants.DYWCZ;
                            isBeInvoice = true;
                        }
                        else if (castname.Equals(Constants.YWCZZS))
                        {
                            castname = Constants.DYWCZZS;
                        }
                        else if (castname.Equals(Constants.YYXM12))
                        {
                            castname = Constants.KZF;
                        }
                        else
                        {
                            castname = "";
                        }
                        // A recognised name is written only if ProjectName is still empty, so a
                        // value set earlier from business_detail survives. An unrecognised type
                        // sets ProjectName to empty in any case. Because Hashtable order is not
                        // fixed, which of the two columns wins can depend on the order the entries
                        // come back in.
                        tmd1.ProjectName = !string.IsNullOrEmpty(castname) ? (string.IsNullOrEmpty(tmd1.ProjectName) ? castname : tmd1.ProjectName) : "";
                        // IsBeInvoice is set on every row that has a business_type value and is
                        // false for all types except the two recharge ones.
                        tmd1.IsBeInvoice = isBeInvoice;
                    }
                    if (result.Key.ToString() == "business_detail")
                    {
                        if (result.Value != null)
                        {
                            // A detail containing this fixed text replaces ProjectName with the
                            // whole detail string. Other details are ignored.
                            if (result.Value.ToString().Contains("账务结算-会员卡收款"))
                            {
                                tmd1.ProjectName = result.Value.ToString();
                            }
                        }
                    }
                    // This block resolves hotel_code from the preloaded hotel list. The code must
                    // exist there, because FirstOrDefault yields null otherwise and reading Name
                    // throws NullReferenceException.
                    if (result.Key.ToString() == "hotel_code")
                    {
                        if (result.Value == null)
                        {
                            continue;
                        }
                        var hotelcode = result.Value.ToString();
                        if (!string.IsNullOrEmpty(hotelcode))
                        {
                            var hotelname = hotelInfo.FirstOrDefault(X => X.HotelCode == result.Value.ToString()).Name;
                            tmd1.HotelName = hotelname;
                        }
                    }


                    if (result.Key.ToString() == "red")
                    {
                        if (result.Value != null)
                        {
                            // short.Parse throws FormatException for non-integer text and
                            // OverflowException for values outside the short range.
                            short red = short.Parse(result.Value.ToString());
                            tmd1.Red = red;
                        }
                    }

                    // Handles hotel_code a second time for the same entry, this time querying the
                    // hotel table per row. Its result overwrites the name set above, and an empty
                    // code clears it.
                    if (result.Key.ToString() == "hotel_code")
                    {
                        if (result.Value == null)
                        {
                            continue;
                        }
                        var hotelcode = result.Value.ToString();
                        if (!string.IsNullOrEmpty(hotelcode))
                        {
                            string hotelname = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel() { HotelCode = hotelcode }).FirstOrDefault().Name;
                            tmd1.HotelName = hotelname;
                        }
                        else
                        {
                            tmd1.HotelName = "";
                        }
                    }

                    if (result.Key.ToString() == "money")
                    {
                        if (result.Value == null)
                        {
                            continue;
                        }
                        // Money is converted to float, so amounts are held with single precision.
                        float money = Convert.ToSingle(result.Value);
                        tmd1.Money = money;
                    }

                    if (result.Key.ToString() == "time")
                    {
                        if (result.Value == null)
                        {
                            continue;
                        }
                        tmd1.ConsumeTime = (DateTime?)result.Value;
                    }
                }
                // A row is flagged only when Red is not 1 and its ProjectName equals one of the
                // three recharge display names set from business_type.
                if (tmd1.Red != 1)
                {
                    if (tmd1.ProjectName == Constants.YHKCZ || tmd1.ProjectName == Constants.DYWCZ || tmd1.ProjectName == Constants.DYWCZZS)
                    {
                        tmd1.Flag = true;
                    }
                }

                page.List.Add(tmd1);
            }                       
            return page;
        }
        #endregion

        #region 储值方式维护
        /// <summary>
        /// Lists the store-value modes of one activity, filtered by ActivitiesId only. Failures are
        /// reported with GETPROMATIONLOG, the same text a failed promotion-log search gives.
        /// </summary>
        public List<TMStoreValueMode> SearchTMStoreValueMode(TMStoreValueMode mTMStoreValueMode)
        {
            try
            {
                try
                {
                    return BusinessDataAccessFacade.BusinessFacade.TMStoreValueModeBusiness.SearchTMStoreValueMode(new TMStoreValueMode() { ActivitiesId = mTMStoreValueMode.ActivitiesId });
                }
                catch (Exception)
                {
                    throw new Exception(Constants.GETPROMATIONLOG);
                }

            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message);
            }

        }
        #endregion


        #region 赠送金额规则维护
        /// <summary>
        /// Searches bonus amount rules with the caller's filter after forcing HotelCode to the
        /// logged-in hotel.
        /// </summary>
        public List<TMAmountPresentRule> SearchTMAmountPresentRule(TMAmountPresentRule mTMAmountPresentRule)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                mTMAmountPresentRule.HotelCode = hotelCode;
                return BusinessDataAccessFacade.BusinessFacade.TMAmountPresentRuleBusiness.SearchTMAmountPresentRule(mTMAmountPresentRule);
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message);
            }

        }
        #endregion


        #region 活动信息管理维护
        /// <summary>
        /// Searches activities with the caller's filter, with HotelCode forced to the logged-in
        /// hotel. ComputePresnetMoney calls this too, so its activity list is limited to the
        /// current hotel as well.
        /// </summary>
        public List<TMActivities> SearchTMActivities(TMActivities mTMActivities)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                mTMActivities.HotelCode = hotelCode;
                return BusinessDataAccessFacade.BusinessFacade.TMActivitiesBusiness.SearchTMActivities(mTMActivities);
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// Returns activity rows as Hashtables, matched by Id and the caller-supplied HotelCode.
        /// The logged-in hotel is not applied here.
        /// </summary>
        public IList<Hashtable> QueryTMActivities(TMActivities mTMActivities)
        {
            try
            {
                return BusinessDataAccessFacade.BusinessFacade.TMActivitiesBusiness.QueryTMActivities(new TMActivities { Id = mTMActivities.Id, HotelCode = mTMActivities.HotelCode });
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// Returns the effective activities for a card type and activity type. When a user is
        /// logged in, that user's hotel replaces the argument's HotelCode. Without one, the
        /// caller's HotelCode is used as sent.
        /// </summary>
        public IList<Hashtable> QueryEffectiveTMActivities(TMActivities mTMActivities)
        {
            try
            {
                if (Common.User.GetUser() != null)
                {
                    mTMActivities.HotelCode = Common.User.GetUser().HotelCode;
                }

                return BusinessDataAccessFacade.BusinessFacade.TMActivitiesBusiness.QueryEffectiveTMActivities(new TMActivities { HotelCode = mTMActivities.HotelCode, CardTypeId = mTMActivities.CardTypeId, ActivityType = mTMActivities.ActivityType });
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Returns exchange-rule rows for an activity, applying the same hotel-code rule as
        /// QueryEffectiveTMActivities.
        /// </summary>
        public IList<Hashtable> QueryTmPointExchangeRule(TMActivities mTMActivities)
        {
            try
            {
                if (Common.User.GetUser() != null)
                {
                    mTMActivities.HotelCode = Common.User.GetUser().HotelCode;
                }
                return BusinessDataAccessFacade.BusinessFacade.TMActivitiesBusiness.QueryTmPointExchangeRule(new TMActivities { Id = mTMActivities.Id, HotelCode = mTMActivities.HotelCode, ActivityType = mTMActivities.ActivityType });
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Creates or updates a point-exchange activity together with its exchange rule and returns
        /// SUCCESS; any failure throws. A non-null Id means update: the activity first, then the
        /// rule, and neither is given a hotel code here. Without an Id, the method rejects a
        /// duplicate activity, inserts the activity, rejects a duplicate rule for that activity and
        /// then inserts the rule.
        /// </summary>
        public string SavePointExchangeRuleActivivies(TMPointExchangeRule mTMPointExchangeRule, TMActivities mTMActivities)
        {
            //获取当前登录的酒店Code
            string hotelCode = Common.User.GetUser().HotelCode;

            if (mTMActivities.Id != null)
            {
                //修改活动信息
                bool flag = BusinessDataAccessFacade.BusinessFacade.TMActivitiesBusiness.UpdateTMActivities(mTMActivities);
                if (!flag)
                {
                    throw new Exception(Constants.ERROR0);
                }
                //修改积分兑换规则信息
                bool flag2 = BusinessDataAccessFacade.BusinessFacade.TMPointExchangeRuleBusiness.UpdateTMPointExchangeRule(mTMPointExchangeRule);
                if (!flag2)
                {
                    throw new Exception(Constants.ERROR0);
                }

                return Constants.SUCCESS;
            }
            else
            {
                // The duplicate check matches name, type, card type and both times against the
                // hotel code the caller sent. The logged-in hotel is applied only afterwards, on
                // insert.
                List<TMActivities> list = BusinessDataAccessFacade.BusinessFacade.TMActivitiesBusiness.SearchTMActivities(new TMActivities() { HotelCode = mTMActivities.HotelCode, ActivitiesName = mTMActivities.ActivitiesName, ActivityType = mTMActivities.ActivityType, CardTypeId = mTMActivities.CardTypeId, BeginTime = mTMActivities.BeginTime, EndTime = mTMActivities.EndTime });

                if (list.Any())
                {
                    //存在
                    throw new Exception(Constants.ERROR2);
                }
                else
                {
                    mTMActivities.HotelCode = hotelCode;
                    long flag = BusinessDataAccessFacade.BusinessFacade.TMActivitiesBusiness.SaveTMActivities(mTMActivities);
                    // A result of -1 or below counts as a failed insert.
                    if (flag <= -1)
                    {
                        throw new Exception(Constants.ERROR0);
                    }

                    // The rule duplicate check reads mTMActivities.Id as it stands after the save,
                    // not the value returned in flag, and matches gift voucher and exchange type
                    // within that activity.
                    List<TMPointExchangeRule> ptList = BusinessDataAccessFacade.BusinessFacade.TMPointExchangeRuleBusiness.SearchTMPointExchangeRule(new TMPointExchangeRule() { GiftVoucher = mTMPointExchangeRule.GiftVoucher, ExchangeType = mTMPointExchangeRule.ExchangeType, ActivitiesId = mTMActivities.Id });

                    // A duplicate rule throws ERROR2 after the activity has already been inserted
                    // above.
                    if (ptList.Any())
                    {
                        //存在
                        throw new Exception(Constants.ERROR2);
                    }
                    else
                    {
                        // The rule is linked through mTMActivities.Id and stamped with the
                        // logged-in hotel before saving.
                        mTMPointExchangeRule.ActivitiesId = mTMActivities.Id;
                        mTMPointExchangeRule.HotelCode = hotelCode;
                        bool flag2 = BusinessDataAccessFacade.BusinessFacade.TMPointExchangeRuleBusiness.SaveTMPointExchangeRule(mTMPointExchangeRule);
                        if (!flag2)
                        {
                            throw new Exception(Constants.ERROR0);
                        }

                        return Constants.SUCCESS;
                    }

                }
            }

        }

        /// <summary>
        /// Deletes one activity by Id within the logged-in hotel. Any exception, including one from
        /// reading the current user, becomes false.
        /// </summary>
        public bool DeleteTMActivities(TMActivities mTMActivities)
        {
            try
            {

                string hotelCode = Common.User.GetUser().HotelCode;
                mTMActivities.HotelCode = hotelCode;

                bool flag = BusinessDataAccessFacade.BusinessFacade.TMActivitiesBusiness.DeleteTMActivities(new TMActivities { Id = mTMActivities.Id, HotelCode = mTMActivities.HotelCode });

                return flag;
            }
            catch (Exception)
            {

                return false;
            }
        }

        /// <summary>
        /// Inserts an activity under the logged-in hotel and returns the business layer's long
        /// result, or -1 if anything throws.
        /// </summary>
        public long SaveTMActivities(TMActivities mTMActivities)
        {
            try
            {
                //获取当前登录的酒店Code
                string hotelCode = Common.User.GetUser().HotelCode;
                mTMActivities.HotelCode = hotelCode;

                long flag = BusinessDataAccessFacade.BusinessFacade.TMActivitiesBusiness.SaveTMActivities(mTMActivities);

                return flag;
            }
            catch (Exception)
            {
                return -1;
            }
        }
        #endregion


        #region 积分兑换规则维护
        /// <summary>
        /// Lists the exchange rules of one activity, filtering by ActivitiesId only.
        /// </summary>
        public List<TMPointExchangeRule> SearchTMPointExchangeRule(TMPointExchangeRule mTMPointExchangeRule)
        {
            try
            {
                try
                {
                    return BusinessDataAccessFacade.BusinessFacade.TMPointExchangeRuleBusiness.SearchTMPointExchangeRule(new TMPointExchangeRule() { ActivitiesId = mTMPointExchangeRule.ActivitiesId });
                }
                catch (Exception)
                {
                    throw new Exception(Constants.GETPROMATIONLOG);
                }

            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Deletes an exchange rule by Id alone, with no hotel scope. Exceptions become false.
        /// </summary>
        public bool DeleteTMPointExchangeRule(TMPointExchangeRule mTMPointExchangeRule)
        {
            try
            {
                bool flag = BusinessDataAccessFacade.BusinessFacade.TMPointExchangeRuleBusiness.DeleteTMPointExchangeRule(new TMPointExchangeRule() { Id = mTMPointExchangeRule.Id });

                return flag;
            }
            catch (Exception)
            {

                return false;
            }
        }

        /// <summary>
        /// Deletes an exchange rule and then its activity, returning SUCCESS. The rule goes first,
        /// by Id only. The activity is then deleted by the rule's ActivitiesId within the logged-in
        /// hotel. A false result from either step throws ERROR0, and if the second step fails the
        /// rule is already gone.
        /// </summary>
        public string DeletePointExchangeRuleActivivies(TMPointExchangeRule mTMPointExchangeRule)
        {
            string hotelCode = Common.User.GetUser().HotelCode;

            //删除积分兑换规则信息
            bool flag = BusinessDataAccessFacade.BusinessFacade.TMPointExchangeRuleBusiness.DeleteTMPointExchangeRule(new TMPointExchangeRule() { Id = mTMPointExchangeRule.Id});
            if (!flag)
            {
                throw new Exception(Constants.ERROR0);
            }

            //删除活动信息
            bool flag2 = BusinessDataAccessFacade.BusinessFacade.TMActivitiesBusiness.DeleteTMActivities(new TMActivities() { Id = mTMPointExchangeRule.ActivitiesId, HotelCode = hotelCode });
            if (!flag2)
            {
                throw new Exception(Constants.ERROR0);
            }

            return Constants.SUCCESS;
        }

        /// <summary>
        /// Saves an exchange rule as given, with no hotel code applied. Exceptions become false.
        /// </summary>
        public bool SaveTMPointExchangeRule(TMPointExchangeRule mTMPointExchangeRule)
        {
            try
            {
                return BusinessDataAccessFacade.BusinessFacade.TMPointExchangeRuleBusiness.SaveTMPointExchangeRule(mTMPointExchangeRule);
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        #region 积分累积规则维护
        /// <summary>
        /// 查询积分累计
        /// </summary>
        /// <param name="mTMActivities"></param>
        /// <returns></returns>
        public IList<Hashtable> QueryTMPointAccrule(TMActivities mTMActivities)
        {

            // GetUser runs before the try, so a failure there propagates as thrown. The query uses
            // the logged-in hotel, not the argument's.
            string hotelCode = Common.User.GetUser().HotelCode;

            try
            {
                return BusinessDataAccessFacade.BusinessFacade.TMActivitiesBusiness.QueryTMPointAccrule(new TMActivities() { Id = mTMActivities.Id, HotelCode = hotelCode, ActivityType = mTMActivities.ActivityType });
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Deletes an accrual rule by Id, then its activity by ActivitiesId within the logged-in
        /// hotel. Either step returning false throws ERROR0.
        /// </summary>
        public string DeletePointActivivies(TMAccrule mTMAccrule)
        {

            string hotelCode = Common.User.GetUser().HotelCode;
            //删除积分累计规则信息
            bool flag = BusinessDataAccessFacade.BusinessFacade.MAccruleBusiness.DeleteMAccrule(new TMAccrule() { Id = mTMAccrule.Id });
            if (!flag)
            {
                throw new Exception(Constants.ERROR0);
            }

            //删除活动信息
            bool flag2 = BusinessDataAccessFacade.BusinessFacade.TMActivitiesBusiness.DeleteTMActivities(new TMActivities() { Id = mTMAccrule.ActivitiesId, HotelCode = hotelCode });
            if (!flag2)
            {
                throw new Exception(Constants.ERROR0);
            }

            return Constants.SUCCESS;
        }

        /// <summary>
        /// Creates or updates a point-accrual activity together with its accrual rule. An activity
        /// is keyed by hotel, activity type and card type. Duplicates are reported by returning
        /// ERROR2 rather than by throwing, unlike SavePointExchangeRuleActivivies, while write
        /// failures still throw ERROR0.
        /// </summary>
        public string SavePointActivivies(TMAccrule mTMAccrule, TMActivities mTMActivities)
        {
            //获取当前登录的酒店Code
            string hotelCode = Common.User.GetUser().HotelCode;
            mTMActivities.HotelCode = hotelCode;

            // Update path: the stored activity's card type decides whether a uniqueness check is
            // needed. First() throws InvalidOperationException if the Id is not found in this
            // hotel, and .Value throws if either card type is null.
            if (mTMActivities.Id != null)
            {
                //修改前卡类型
                long? cardTypeId =
                    BusinessDataAccessFacade.BusinessFacade.TMActivitiesBusiness.SearchTMActivities(
                        new TMActivities()
                        {
                            HotelCode = mTMActivities.HotelCode,
                            Id = mTMActivities.Id
                        }).First().CardTypeId;
                // 等于未修改卡类型
                if (cardTypeId.Value.Equals(mTMActivities.CardTypeId.Value))
                {
                    //修改活动信息
                    bool flag = BusinessDataAccessFacade.BusinessFacade.TMActivitiesBusiness.UpdateTMActivities(mTMActivities);
                    if (!flag)
                    {
                        throw new Exception(Constants.ERROR0);
                    }

                    bool flag2 = BusinessDataAccessFacade.BusinessFacade.MAccruleBusiness.UpdateMAccrule(mTMAccrule);
                    if (!flag2)
                    {
                        throw new Exception(Constants.ERROR0);
                    }
                }
                else
                {
                    // The card type was changed, so the code looks for another activity of the
                    // same type that already uses the new card type.
                    List<TMActivities> list =
                        BusinessDataAccessFacade.BusinessFacade.TMActivitiesBusiness.SearchTMActivities(
                            new TMActivities()
                            {
                                HotelCode = mTMActivities.HotelCode,
                                ActivityType = mTMActivities.ActivityType,
                                CardTypeId = mTMActivities.CardTypeId
                            });
                    // When a match exists, ERROR2 is returned if its card type differs from the
                    // stored one; otherwise nothing is written and SUCCESS is returned below. The
                    // activity and rule are updated only when no activity uses the new card type.
                    if (list.Count > 0)
                    {
                        //说明修改了会员类型，卡类型+活动类型存在
                        if (!list.First().CardTypeId.Equals(cardTypeId))
                        {
                            return Constants.ERROR2;
                        }
                    }
                    else
                    {
                        //修改活动信息
                        bool flag = BusinessDataAccessFacade.BusinessFacade.TMActivitiesBusiness.UpdateTMActivities(mTMActivities);
                        if (!flag)
                        {
                            throw new Exception(Constants.ERROR0);
                        }

                        bool flag2 = BusinessDataAccessFacade.BusinessFacade.MAccruleBusiness.UpdateMAccrule(mTMAccrule);
                        if (!flag2)
                        {
                            throw new Exception(Constants.ERROR0);
                        }
                    }
                }
                return Constants.SUCCESS;
            }
            else
            {
                // Insert path: an existing activity with the same hotel, activity type and card
                // type blocks the insert with ERROR2.
                List<TMActivities> list =
                BusinessDataAccessFacade.BusinessFacade.TMActivitiesBusiness.SearchTMActivities(
                    new TMActivities()
                    {
                        HotelCode = mTMActivities.HotelCode,
                        ActivityType = mTMActivities.ActivityType,
                        CardTypeId = mTMActivities.CardTypeId
                    });
                if (list.Any())
                {
                    //存在
                    return Constants.ERROR2;
                }
                else
                {
                    mTMActivities.HotelCode = hotelCode;
                    long flag = BusinessDataAccessFacade.BusinessFacade.TMActivitiesBusiness.SaveTMActivities(mTMActivities);
                    if (flag <= -1)
                    {
                        throw new Exception(Constants.ERROR0);
                    }
                    // The rule is linked through mTMActivities.Id rather than the long returned by
                    // SaveTMActivities.
                    mTMAccrule.ActivitiesId = mTMActivities.Id;
                    mTMAccrule.HotelCode = hotelCode;
                    bool flag2 = BusinessDataAccessFacade.BusinessFacade.MAccruleBusiness.SaveMAccrule(mTMAccrule);
                    if (!flag2)
                    {
                        throw new Exception(Constants.ERROR0);
                    }

                    return Constants.SUCCESS;
                }
            }
        }
        #endregion

        #region 活动充值维护
        /// <summary>
        /// Creates or updates a recharge activity (ActivityType 1) together with its store-value
        /// modes and bonus rules. ruleList is index-aligned with modeList, so the rule at position
        /// i belongs to the mode at position i. Date conflicts with other recharge activities of
        /// the same card type are checked day by day before any write and are reported by returning
        /// INVALIDACTIVITY or EXISTSACTIVITY; write failures throw ERROR0.
        /// </summary>
        public string SaveRechargeActivivies(TMActivities mTMActivities, List<TMAmountPresentRule> ruleList, List<TMStoreValueMode> modeList, List<TMAmountPresentRule> deleteRuleList, List<TMStoreValueMode> deleteModeList)
        {
            //获取当前登录的酒店Code
            string hotelCode = Common.User.GetUser().HotelCode;

            if (mTMActivities.Id != null)
            {
                // With both dates set, each calendar day from begin to end is checked. ts.Days
                // counts whole days, so a begin and end two and a half days apart give days = 2
                // and the loop checks offsets 0, 1 and 2.
                if (mTMActivities.BeginTime != null && mTMActivities.EndTime != null)
                {
                    //校验同一卡类型的会员充值活动时间是否重合（避免重叠）
                    DateTime begiTime = mTMActivities.BeginTime ?? Convert.ToDateTime("1900-01-01 00:00:00");
                    DateTime endTime = mTMActivities.EndTime ?? Convert.ToDateTime("1900-01-01 00:00:00");
                    TimeSpan ts = endTime - begiTime;
                    int days = ts.Days;
                    for (int i = 0; i <= days; i++)
                    {
                        DateTime begTime = mTMActivities.BeginTime ?? Convert.ToDateTime("1900-01-01 00:00:00");
                        DateTime compareDate = begTime.AddDays(i);
                        //查询开始时间到结束时间
                        List<TMActivities> list =
                            BusinessDataAccessFacade.BusinessFacade.TMActivitiesBusiness.QueryActDate(
                                new TMActivities
                                {
                                    HotelCode = hotelCode,
                                    ActivityType = 1,
                                    CardTypeId = mTMActivities.CardTypeId,
                                    QueryDate = compareDate
                                });
                        if (list.Count > 0)
                        {
                            // On update, a conflicting date only blocks the save when Flag is 0.
                            // Any other Flag lets the update go ahead.
                            if (mTMActivities.Flag == 0)
                            {
                                return Constants.INVALIDACTIVITY;
                            }
                        }

                    }
                }
                else
                {
                    //查询开始时间为空结束时间为空
                    List<TMActivities> listNull =
                            BusinessDataAccessFacade.BusinessFacade.TMActivitiesBusiness.QueryActDateNull(
                                new TMActivities
                                {
                                    HotelCode = hotelCode,
                                    ActivityType = 1,
                                    CardTypeId = mTMActivities.CardTypeId
                                });
                    // Without both dates, the check looks for any open-ended recharge activity for
                    // this card type. On update this too blocks only when Flag is 0.
                    if (listNull.Count > 0)
                    {
                        if (mTMActivities.Flag == 0)
                        {
                            return Constants.EXISTSACTIVITY;
                        }
                    }
                }

                // The update keeps the hotel code the caller sent; only LastModTime is set here.
                mTMActivities.LastModTime = DateTime.Now;
                //修改活动信息
                bool flag = BusinessDataAccessFacade.BusinessFacade.TMActivitiesBusiness.UpdateTMActivities(mTMActivities);
                if (!flag)
                {
                    throw new Exception(Constants.ERROR0);
                }

                //修改赠送规则信息
                if (ruleList.Count > 0)
                {
                    foreach (TMAmountPresentRule rule in ruleList)
                    {
                        // Only rules that already have an Id are updated in this pass. New rules,
                        // which have no Id, are inserted further down together with their new
                        // modes.
                        if (rule.Id != null)
                        {
                            bool flag1 = BusinessDataAccessFacade.BusinessFacade.TMAmountPresentRuleBusiness.UpdateTMAmountPresentRule(rule);
                            if (!flag1)
                            {
                                throw new Exception(Constants.ERROR0);
                            }
                        }

                    }
                }

                //修改赠送储值方式信息
                if (modeList.Count > 0)
                {
                    foreach (TMStoreValueMode mode in modeList)
                    {
                        if (mode.Id != null)
                        {
                            bool flag2 = BusinessDataAccessFacade.BusinessFacade.TMStoreValueModeBusiness.UpdateTMStoreValueMode(mode);
                            if (!flag2)
                            {
                                throw new Exception(Constants.ERROR0);
                            }
                        }

                    }
                }

                //删除赠送规则信息
                if (deleteRuleList.Count > 0)
                {
                    // Rules and modes listed for deletion are removed after the updates and before
                    // any insert.
                    foreach (TMAmountPresentRule rule in deleteRuleList)
                    {
                        bool flag1 = BusinessDataAccessFacade.BusinessFacade.TMAmountPresentRuleBusiness.DeleteTMAmountPresentRule(rule);
                        if (!flag1)
                        {
                            throw new Exception(Constants.ERROR0);
                        }

                    }
                }

                //删除赠送储值方式信息
                if (deleteModeList.Count > 0)
                {
                    foreach (TMStoreValueMode mode in deleteModeList)
                    {
                        bool flag2 = BusinessDataAccessFacade.BusinessFacade.TMStoreValueModeBusiness.DeleteTMStoreValueMode(mode);
                        if (!flag2)
                        {
                            throw new Exception(Constants.ERROR0);
                        }

                    }
                }

                //保存储值方式
                if (modeList.Count > 0)
                {
                    //获取对应储值方式的索引。
                    int i = 0;
                    // i follows the position in modeList, counting modes that already exist, so
                    // ruleList[i] stays aligned with its mode even when earlier modes were
                    // skipped. For example, with modes [existing, new] the new mode at i = 1 gets
                    // ruleList[1].
                    foreach (TMStoreValueMode mode in modeList)
                    {
                        if (mode.Id == null)
                        {
                            mode.ActivitiesId = mTMActivities.Id;
                            // The returned long is taken as the new mode's id and written into the
                            // paired rule's StoreValueModeId.
                            long modeFlag = BusinessDataAccessFacade.BusinessFacade.TMStoreValueModeBusiness.SaveTMStoreValueMode(mode);
                            if (modeFlag <= -1)
                            {
                                throw new Exception(Constants.ERROR0);
                            }

                            //保存规则
                            if (ruleList.Count > 0)
                            {
                                // If ruleList is non-empty but shorter than modeList, this
                                // indexing throws ArgumentOutOfRangeException.
                                ruleList[i].StoreValueModeId = modeFlag;
                                bool rulFlag = BusinessDataAccessFacade.BusinessFacade.TMAmountPresentRuleBusiness.SaveTMAmountPresentRule(ruleList[i]);
                                if (!rulFlag)
                                {
                                    throw new Exception(Constants.ERROR0);
                                }
                            }
                        }
                        i++;
                    }
                }

                return Constants.SUCCESS;
            }
            else
            {
                // The insert path repeats the same date checks, but here any conflict blocks the
                // insert regardless of Flag.
                if (mTMActivities.BeginTime != null && mTMActivities.EndTime != null)
                {
                    //校验同一卡类型的会员充值活动时间是否重合（避免重叠）
                    DateTime begiTime = mTMActivities.BeginTime ?? Convert.ToDateTime("1900-01-01 00:00:00");
                    DateTime endTime = mTMActivities.EndTime ?? Convert.ToDateTime("1900-01-01 00:00:00");
                    TimeSpan ts = endTime - begiTime;
                    int days = ts.Days;
                    for (int i = 0; i <= days; i++)
                    {
                        DateTime begTime = mTMActivities.BeginTime ?? Convert.ToDateTime("1900-01-01 00:00:00");
                        DateTime compareDate = begTime.AddDays(i);
                        //查询开始时间到结束时间
                        List<TMActivities> list =
                            BusinessDataAccessFacade.BusinessFacade.TMActivitiesBusiness.QueryActDate(
                                new TMActivities
                                {
                                    HotelCode = hotelCode,
                                    ActivityType = 1,
                                    CardTypeId = mTMActivities.CardTypeId,
                                    QueryDate = compareDate
                                });
                        if (list.Count > 0)
                        {
                            return Constants.INVALIDACTIVITY;
                        }

                    }
                }
                else
                {
                    //查询开始时间为空结束时间为空
                    List<TMActivities> listNull =
                            BusinessDataAccessFacade.BusinessFacade.TMActivitiesBusiness.QueryActDateNull(
                                new TMActivities
                                {
                                    HotelCode = hotelCode,
                                    ActivityType = 1,
                                    CardTypeId = mTMActivities.CardTypeId
                                });
                    if (listNull.Count > 0)
                    {
                        return Constants.EXISTSACTIVITY;
                    }
                }

                // On insert, the activity is stamped with the logged-in hotel; the modes and rules
                // are not.
                mTMActivities.HotelCode = hotelCode;
                mTMActivities.LastModTime = DateTime.Now;
                long flag = BusinessDataAccessFacade.BusinessFacade.TMActivitiesBusiness.SaveTMActivities(mTMActivities);
                if (flag <= -1)
                {
                    throw new Exception(Constants.ERROR0);
                }

                if (modeList.Count > 0)
                {
                    //获取对应储值方式的索引。
                    int i = 0;
                    foreach (TMStoreValueMode mode in modeList)
                    {
                        // New modes are linked by the long returned from SaveTMActivities, whereas
                        // the update path uses mTMActivities.Id.
                        mode.ActivitiesId = flag;
                        long modeFlag = BusinessDataAccessFacade.BusinessFacade.TMStoreValueModeBusiness.SaveTMStoreValueMode(mode);
                        if (modeFlag <= -1)
                        {
                            throw new Exception(Constants.ERROR0);
                        }

                        //保存规则
                        if (ruleList.Count > 0)
                        {
                            ruleList[i].StoreValueModeId = modeFlag;
                            bool rulFlag = BusinessDataAccessFacade.BusinessFacade.TMAmountPresentRuleBusiness.SaveTMAmountPresentRule(ruleList[i]);
                            if (!rulFlag)
                            {
                                throw new Exception(Constants.ERROR0);
                            }
                        }
                        i++;
                    }
                }

                return Constants.SUCCESS;
            }

        }

        /// <summary>
        /// Deletes bonus rules, then store-value modes, then the activity, each by Id only and with
        /// no hotel scope. A false result from any step throws ERROR0 and leaves the earlier
        /// deletions in place. A null activity Id skips only the last step.
        /// </summary>
        public string DeleteRechargeActivivies(TMActivities mTMActivities, List<TMAmountPresentRule> ruleList, List<TMStoreValueMode> modeList)
        {

            //删除赠送规则信息
            if (ruleList.Count > 0)
            {
                foreach (TMAmountPresentRule rule in ruleList)
                {
                    bool flag = BusinessDataAccessFacade.BusinessFacade.TMAmountPresentRuleBusiness.DeleteTMAmountPresentRule(new TMAmountPresentRule() { Id = rule.Id });
                    if (!flag)
                    {
                        throw new Exception(Constants.ERROR0);
                    }

                }
            }

            //删除赠送储值方式信息
            if (modeList.Count > 0)
            {
                foreach (TMStoreValueMode mode in modeList)
                {
                    //删除储值方式信息
                    bool flag = BusinessDataAccessFacade.BusinessFacade.TMStoreValueModeBusiness.DeleteTMStoreValueMode(new TMStoreValueMode() { Id = mode.Id });
                    if (!flag)
                    {
                        throw new Exception(Constants.ERROR0);
                    }

                }
            }

            //删除活动信息
            if (mTMActivities.Id != null)
            {
                //删除活动信息
                bool flag2 = BusinessDataAccessFacade.BusinessFacade.TMActivitiesBusiness.DeleteTMActivities(new TMActivities() { Id = mTMActivities.Id });
                if (!flag2)
                {
                    throw new Exception(Constants.ERROR0);
                }
            }

            return Constants.SUCCESS;
        }

        /// <summary>
        /// Deletes one bonus rule and then one store-value mode, both by Id. Both arguments must be
        /// non-null.
        /// </summary>
        public string DeleteRechargeRule(TMAmountPresentRule rule, TMStoreValueMode mode)
        {

            //删除赠送规则信息
            bool flag = BusinessDataAccessFacade.BusinessFacade.TMAmountPresentRuleBusiness.DeleteTMAmountPresentRule(new TMAmountPresentRule() { Id = rule.Id });
            if (!flag)
            {
                throw new Exception(Constants.ERROR0);
            }

            //删除储值方式信息
            bool flag2 = BusinessDataAccessFacade.BusinessFacade.TMStoreValueModeBusiness.DeleteTMStoreValueMode(new TMStoreValueMode() { Id = mode.Id });
            if (!flag2)
            {
                throw new Exception(Constants.ERROR0);
            }

            return Constants.SUCCESS;
        }

        /// <summary>
        /// Passes the filter straight to QueryColsestAct without applying a hotel code.
        /// </summary>
        public List<TMActivities> QueryColsestAct(TMActivities mTMActivities)
        {
            try
            {
                return BusinessDataAccessFacade.BusinessFacade.TMActivitiesBusiness.QueryColsestAct(mTMActivities);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Computes the bonus for a recharge of rechargeMoney on card type cardId, returning 0 when
        /// nothing applies. It picks a recharge activity of the logged-in hotel and collects each
        /// store-value mode's first rule threshold (PresentBegin). It then takes the threshold
        /// GetColsestNum chooses for the amount and prices the bonus by that mode, either as a
        /// percentage of the recharge or as the rule's fixed amount.
        /// </summary>
        public float ComputePresnetMoney(float rechargeMoney, int cardId)
        {
            //优惠活动id
            long favActId = -1L;
            //优惠金额
            double favMoney = 0;
            //查询所有充值活动
            List<TMActivities> actList = this.SearchTMActivities(new TMActivities() { ActivityType = 1, CardTypeId = cardId });
            //储值方式集合
            List<double> modeList = new List<double>();
            //储值方式
            Dictionary<long, double> dic = new Dictionary<long, double>();
            //判断集合活动是否已存在当前时间段
            if (actList.Count > 0)
            {
                // The loop stops at the first activity whose lookup produces at least one
                // store-value mode. An activity that yields no modes lets the next one be tried.
                foreach (TMActivities atd in actList)
                {
                    // For a dated activity, the candidate is the first result of QueryColsestAct
                    // for this card type and type 1, not atd itself, so every dated activity in
                    // actList leads to the same lookup.
                    if (atd.BeginTime != null && atd.EndTime != null)
                    {
                        //查询最近的活动信息
                        List<TMActivities> acList = this.QueryColsestAct(new TMActivities() { ActivityType = 1, CardTypeId = cardId });
                        if (acList.Count > 0)
                        {
                            List<TMStoreValueMode> mList = BusinessDataAccessFacade.BusinessFacade.TMStoreValueModeBusiness.SearchTMStoreValueMode(new TMStoreValueMode() { ActivitiesId = acList[0].Id });
                            if (mList.Count > 0)
                            {
                                //先清空
                                modeList.Clear();
                                dic.Clear();
                                //遍历当前储值方式
                                foreach (TMStoreValueMode md in mList)
                                {
                                    // Only the first bonus rule of each mode is used, and modes
                                    // with no rule are left out of the choice.
                                    List<TMAmountPresentRule> rList = BusinessDataAccessFacade.BusinessFacade.TMAmountPresentRuleBusiness.SearchTMAmountPresentRule(new TMAmountPresentRule() { StoreValueModeId = md.Id });
                                    if (rList.Count == 0)
                                    {
                                        continue;
                                    }
                                    //添加储值方式内容
                                    modeList.Add(rList[0].PresentBegin ?? 0);
                                    // The dictionary maps mode id to threshold. Add throws
                                    // ArgumentException if two entries share a key, and a null
                                    // StoreValueModeId is stored as 0.
                                    dic.Add(rList[0].StoreValueModeId ?? 0, rList[0].PresentBegin ?? 0);
                                }

                                //获取与充值金额最接近的值
                                double colsestNum = GetColsestNum(modeList, Convert.ToDouble(rechargeMoney));
                                //获取对应的储值编号
                                favActId = dic.Where(d => d.Value == colsestNum).Select(d => d.Key).FirstOrDefault();
                                // If no threshold equals the value GetColsestNum returned, the
                                // lookup just above yields the long default 0, which still passes
                                // the favActId > -1 test below.
                                break;
                            }
                        }
                    }
                    else
                    {
                        //查询为空的活动

                        string hotelCode = Common.User.GetUser().HotelCode;

                        // For an undated activity, the first open-ended recharge activity of this
                        // card type in the logged-in hotel is used. Its modes are processed
                        // exactly as in the dated branch.
                        List<TMActivities> listNull =
                            BusinessDataAccessFacade.BusinessFacade.TMActivitiesBusiness.QueryActDateNull(
                                new TMActivities
                                {
                                    ActivityType = 1,
                                    CardTypeId = cardId,
                                    HotelCode = hotelCode
                                });
                        if (listNull.Count > 0)
                        {
                            List<TMStoreValueMode> mList = BusinessDataAccessFacade.BusinessFacade.TMStoreValueModeBusiness.SearchTMStoreValueMode(new TMStoreValueMode() { ActivitiesId = listNull[0].Id });
                            if (mList.Count > 0)
                            {
                                //先清空
                                modeList.Clear();
                                dic.Clear();
                                //遍历当前储值方式
                                foreach (TMStoreValueMode md in mList)
                                {
                                    List<TMAmountPresentRule> rList = BusinessDataAccessFacade.BusinessFacade.TMAmountPresentRuleBusiness.SearchTMAmountPresentRule(new TMAmountPresentRule() { StoreValueModeId = md.Id });
                                    if (rList.Count == 0)
                                    {
                                        continue;
                                    }
                                    //添加储值方式内容
                                    modeList.Add(rList[0].PresentBegin ?? 0);
                                    dic.Add(rList[0].StoreValueModeId ?? 0, rList[0].PresentBegin ?? 0);
                                }

                                //获取与充值金额最接近的值
                                double colsestNum = GetColsestNum(modeList, Convert.ToDouble(rechargeMoney));
                                //获取对应的储值编号
                                favActId = dic.Where(d => d.Value == colsestNum).Select(d => d.Key).FirstOrDefault();
                                break;
                            }
                        }
                    }

                }

                // favActId stays -1 only when no activity produced any mode, and in that case the
                // bonus stays 0.
                if (favActId > -1)
                {
                    List<TMStoreValueMode> storeValueModeList = BusinessDataAccessFacade.BusinessFacade.TMStoreValueModeBusiness.SearchTMStoreValueMode(new TMStoreValueMode() { Id = favActId });
                    // PresentMode 0 prices the bonus as Ratio percent of the recharge, so Ratio 10
                    // on 500 gives 10 * 500 / 100 = 50. Any other mode takes PresentAmount from
                    // the mode's first rule, whatever the recharge amount.
                    if (storeValueModeList.Count > 0)
                    {
                        //是否赠送金额设定方式为按储值比例
                        if (storeValueModeList[0].PresentMode == 0)
                        {
                            //计算优惠
                            favMoney = (storeValueModeList[0].Ratio ?? 0) * Convert.ToDouble(rechargeMoney) / 100;
                        }
                        else
                        {
                            //按储值、保底优惠
                            List<TMAmountPresentRule> rList = BusinessDataAccessFacade.BusinessFacade.TMAmountPresentRuleBusiness.SearchTMAmountPresentRule(new TMAmountPresentRule() { StoreValueModeId = favActId });
                            if (rList.Count > 0)
                            {
                                favMoney = rList[0].PresentAmount ?? 0;
                            }
                        }
                    }
                }
            }
            // The double result is narrowed to float for the caller.
            return Convert.ToSingle(favMoney);
        }

        /// <summary>
        /// Returns the largest value in list that does not exceed num. A one-element list returns
        /// that element if it is at most num and 0 otherwise, and an empty list gives 0. Example:
        /// list 100, 500, 1000 with num 600 gives differences 500, 100 and -400; the smallest
        /// non-negative difference is 100, at index 1, so 500 is returned.
        /// </summary>
        public double GetColsestNum(List<double> list, double num)
        {
            double reult = 0;
            if (list.Count == 1)
            {
                if (list[0] <= num)
                {
                    reult = list[0];
                }
            }
            else if (list.Count > 1)
            {
                List<double> changList = new List<double>();
                foreach (double mode in list)
                {
                    var temp = (double)mode;//储值
                    //储值方式列表赠送金额起始值减去--储值获得储存和预存之间的差值最大的那个值
                    changList.Add(num - temp);
                }

                // reult starts as the first non-negative difference, found by scanning from the
                // front. When every difference is negative, the scan ends on the last one.
                double[] arry = changList.ToArray();
                reult = arry[0];
                if (reult < 0)
                {
                    for (int i = 0; i < arry.Length; i++)
                    {
                        reult = arry[i];
                        if (reult >= 0)
                        {
                            break;
                        }
                    }
                }
                //记录差值最小的索引
                int flag = -1;
                // This pass narrows reult to the smallest non-negative difference.
                for (int i = 0; i < arry.Length; i++)
                {
                    if (arry[i] <= Math.Abs(reult) && arry[i] >= 0)
                    {
                        reult = arry[i];
                    }
                }

                // Maps that difference back to its list value by position. When every difference
                // is negative no index matches and the last negative difference is returned as it
                // is: for list 700, 900 and num 600 the result is -300.
                for (int j = 0; j < arry.Length; j++)
                {
                    if (arry[j] == reult && reult >= 0)
                    {
                        flag = j;
                        reult = list[flag];
                        break;
                    }
                }
            }
            return reult;
        }
        #endregion


        #region 报表汇总

        /// <summary>
        /// 会员消费排行
        /// </summary>
        /// <param name="rip"></param>
        /// <returns></returns>
        public IList<MemberConsumptionRanking> QueryMemberConsumptionRanking(ReportInPutPar rip)
        {
            // Passes the report parameters straight to the business layer, with no hotel code
            // applied and no error wrapping.
            return BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.QueryMemberConsumptionRanking(rip);
        }


        /// <summary>
        /// 会员消费排行详细
        /// </summary>
        /// <param name="rip"></param>
        /// <returns></returns>
        public IList<MemberConsumptionRankingDetails> QueryMemberConsumptionRankingDetails(ReportInPutPar rip)
        {
            // Returns the detail rows of the ranking, forwarded the same way.
            return BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.QueryMemberConsumptionRankingDetails(rip);
        }

        #endregion
    }
}
