/*
 * Settles hotel guest bills by sending each account line to a save method chosen by its type, and
 * records an order-relation row and a departure log. All four entry points use the same dispatch.
 * A line with Red == 1 has its Money sign flipped and goes to the red-entry saver. Any other line
 * has its BusinessType code matched by substring against Constants values in a fixed else-if
 * order, so the first match wins. Reserve-fund lines are only collected in the loop and saved as
 * one batch afterwards. A non-success reply from a saver stops the loop and is returned, while
 * exceptions are caught and rethrown carrying only their message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.DataAccess.Hotel;
using MELREVIO.Server.Common;
using MELREVIO.Server.DataAccess;
using log4net;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.User;
using System.ServiceModel;
using MELREVIO.Server.Models.Market;
using MELREVIO.Server.Service.Common;
using System.Transactions;

namespace MELREVIO.Server.Service.Hotel.Impl
{
    public partial class HotelService : BaseService,IBankAccountService,IDeptService,IEmplService,IUserService,IUserHotelService,IPermissionService,IRoleService,IRolePermService,IUserRoleService,IHotelService,IHLinkService,IUpdateLogService,ISysConstantService,IThStandardService,IHAccounts,IHBusinessService,IHBusinessRemarkService,IHSettlementService,IHShiftService,IHModuleConstService,IHCheckinAnalysisByGuestService,IHUnitAccountService,IHXmlUpdownService,IGetServerTime,ISysHzService,IHBillNoMaintenanceService,IHBillRelatedService,IHPrintHistoryService,IHMessageService,IHInvoiceRecordsService,IHEventMainService,IHEventPointExchRoomLogService,IHGuestcontrolService,IHCheckinAnalysisByRoomtypeService,IHCheckinAnalysisbyStandandServive,IHAccountBookService
    {
        /// <summary>
        /// 保存反结账
        /// </summary>
        /// <param name="hAccountslist"></param>
        /// <param name="historyOrder"></param>
        /// <param name="relatedOrderNo"></param>
        /// <returns></returns>
        public string SaveFCheckOut(List<THAccounts> hAccountslist, string rela_code, TUHistoryOrder historyOrder,string relatedOrderNo)
        {
            // Reversed checkout. It opens a new order number, links it to the given relation code
            // and related order, and re-saves every account line under that number. It then
            // accrues member points line by line and writes a departure log. Result holds the last
            // saver's reply, or stays empty if no line matched a branch and no reserve-fund batch
            // was saved.
            string result = "";
            bool re = false;
            // Reserve-fund lines are gathered here because SaveMinibarHAccounts takes them as one
            // batch after the loop.
            List<THAccounts> minibarlist = new List<THAccounts>();
            try
            {
                string hotel_Code = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;

                THShift tHShift = new THShift();
                tHShift.Hotelcode = hotel_Code;
                tHShift.Whether = 0;//班次未交
                // Looks up this hotel's shifts that are not yet handed over (Whether = 0).
                List<THShift> tHShiftlist = BusinessDataAccessFacade.BusinessFacade.HShiftBusiness.SearchHShift(tHShift);
                // Takes the first open shift. With no open shift the index throws, and the catch
                // below rethrows it as a plain Exception.
                string shfit_no = tHShiftlist[0].No;
                // A fresh serial order number. Every account line below is re-stamped with it, so
                // the reversed entries form a new order instead of reusing the old one.
                string order_no = BusinessDataAccessFacade.BusinessFacade.SerialNoBusiness.GetSerialNo(Constants.UDDH);//获取订单号
                TUOrderRela uOrderRela = new TUOrderRela();
                uOrderRela.RelatedOrderNo = relatedOrderNo;
                uOrderRela.RelaCode = rela_code;
                uOrderRela.OrderNo = order_no;
                // The relation is marked with cashier state JZZT2 and stamped with the open shift
                // and the current time.
                uOrderRela.InvoicState = Constants.JZZT2;//收银状态
                uOrderRela.Hotelcode = hotel_Code;
                uOrderRela.InvoicShift = shfit_no;
                uOrderRela.InvoicTime = DateTime.Now;

                // A null history order becomes an empty one. Its MemberAccNo is then null, so the
                // point accrual in the loop is skipped.
                TUHistoryOrder order = historyOrder ?? new TUHistoryOrder();

                // InState is RZZT4 when a history order is supplied and RZZT5 otherwise.
                if (historyOrder != null)
                {
                    uOrderRela.InState = Constants.RZZT4;
                }
                else
                {
                    uOrderRela.InState = Constants.RZZT5;
                }
                // The relation row is saved before any account line. If that save fails, ERROR0 is
                // returned and no line is touched.
                re = BusinessDataAccessFacade.BusinessFacade.UOrderRelaBusiness.SaveUOrderRela(uOrderRela);
                if (!re)
                {
                    return Constants.ERROR0;
                }
                foreach (THAccounts hAccounts in hAccountslist)
                {
                    hAccounts.HotelCode = hotel_Code;
                    hAccounts.No = order_no;
                    // Red == 1 marks a negative entry. Money is negated on the caller's object
                    // itself, e.g. 80 becomes -80, before the red-entry saver runs.
                    if (hAccounts.Red == 1 && hAccounts.Red != null)//负数账
                    {
                        hAccounts.Money = -hAccounts.Money;
                        result = SaveRichHAccounts(hAccounts);
                    }
                    else if (hAccounts.BusinessType.IndexOf(Constants.YYXM31) > -1)//优惠
                    {
                        result = SaveYjAccounts(hAccounts);
                    }
                    else if (hAccounts.BusinessType.IndexOf(Constants.YYXM30) > -1)//消费
                    {
                        // SaveHAccounts returns a bool, which is mapped to SUCCESS or ERROR0 to
                        // fit the string replies of the other savers.
                        bool boolCons = SaveHAccounts(hAccounts);
                        if (boolCons == true)
                        {
                            result = Constants.SUCCESS;
                        }
                        else
                        {
                            result = Constants.ERROR0;
                        }
                    }
                    else if (hAccounts.BusinessType.IndexOf(Constants.YYXM33) > -1 || hAccounts.BusinessType.IndexOf(Constants.YYXM38) > -1)//收款
                    {
                        result = SaveCollectionHAccounts(hAccounts, new TUMember());
                    }
                    else if (hAccounts.BusinessType.IndexOf(Constants.YYXM34) > -1)//退款
                    {
                        result = SaveRefundHAccounts(hAccounts);
                    }
                    else if (hAccounts.BusinessType.IndexOf(Constants.YYXM35) > -1)//挂账扣款
                    {
                        // The unit-account record carried on the line gets the new order number
                        // before the charge-to-account save, so the line must carry a non-null
                        // HUnitAccount.
                        hAccounts.HUnitAccount.OrderNo = order_no;
                        result = SaveGuaHAccounts(hAccounts, new THUnitAccount(), new THAccounts());
                    }
                    else if (hAccounts.BusinessType.IndexOf(Constants.YYXM1) > -1 || hAccounts.BusinessType.IndexOf(Constants.YYXM2) > -1 || hAccounts.BusinessType.IndexOf(Constants.YYXM36) > -1)
                    {
                        result = SaveOtherHAccounts(hAccounts);//账单
                    }

                    else if (hAccounts.BusinessType.IndexOf(Constants.YYXM7) > -1)
                    {
                        result = SaveFreeHAccounts(hAccounts);
                    }
                    else if (hAccounts.BusinessType.IndexOf(Constants.YYXM32) > -1)//备用金
                    {
                        // Deferred lines leave result unchanged, so the check below sees the
                        // previous line's reply.
                        minibarlist.Add(hAccounts);
                    }


                    // An empty result passes, since no branch has matched yet. Any other
                    // non-SUCCESS reply returns at once, and lines saved earlier in the loop stay
                    // saved.
                    if (!string.IsNullOrEmpty(result) && result != Constants.SUCCESS)
                    {
                        return result;
                    }

                    #region  会员积分计算
                    // Points are accrued per line, right after that line is saved, using the
                    // member account of the supplied history order.
                    string memberaccno = order.MemberAccNo;

                    // The rule is fetched before the empty-number check, so it is requested even
                    // when there is no member account.
                    TMAccrule tMAccrule = GetMemberPointRule(memberaccno);


                    if (!string.IsNullOrWhiteSpace(memberaccno))
                    {
                        // Points are only computed when the rule has an Id. A failed computation
                        // throws ERROR15 and a failed log insert throws ERROR16, and both reach
                        // the catch below.
                        if (tMAccrule.Id.HasValue)
                        {
                            int point;
                            bool boo = ComputeMemberPoint(memberaccno, hAccounts, out point);

                            if (!boo)
                            {
                                throw new Exception(Constants.ERROR15);
                            }


                            bool boo2 = InsertMemberPointLog(memberaccno, order, hAccounts, point);

                            if (!boo2)
                            {
                                throw new Exception(Constants.ERROR16);
                            }
                        }

                    }
                    #endregion

                }
                // The batch save overwrites result, so its reply is what the method returns
                // whenever reserve-fund lines exist.
                if (minibarlist.Count > 0)//备用金保存
                {
                    result = SaveMinibarHAccounts(minibarlist);
                }

                #region  离店日志记录
                TUCheckInLog U_LOG = new TUCheckInLog();
                U_LOG.HotelCode = hotel_Code;

                THUser user = MELREVIO.Server.Service.Common.User.GetUser();
                U_LOG.Ip = user.Ip;
                U_LOG.Creater = user.Name;
                // Room number and guest name are taken from the first account line, so an empty
                // list throws here.
                U_LOG.RoomNo = hAccountslist.First().RoomNo;
                // The log refers to the related original order, not to the newly generated order
                // number.
                U_LOG.OrderNo = relatedOrderNo;
                U_LOG.Name = hAccountslist.First().Name;
                U_LOG.BusinessDetail = "离店日志（反结账：房间号：" + U_LOG.RoomNo + ")";
                U_LOG.BusinessType = Logtype.GetBusinesstype("离店日志", "反结账");
                // The broad category is the first two characters of the business type code
                // returned by Logtype.
                U_LOG.Bigbusinesstype = U_LOG.BusinessType.Substring(0, 2);
                U_LOG.CreateTime = DateTime.Now;
                BusinessDataAccessFacade.BusinessFacade.UCheckInLogBusiness.SaveUCheckInLog(U_LOG);
                #endregion
            }
            catch (Exception ex)
            {

                // Only the message is carried over; the original exception type and stack trace
                // are lost.
                throw new Exception(ex.Message);
            }

            return result;
        }
        /// <summary>
        /// 退房加账
        /// </summary>
        /// <param name="hAccountslist"></param>
        /// <returns></returns>
        public string SaveInvoicingAddAccount(List<THAccounts> hAccountslist)
        {
            // Adds charges after checkout. Unlike the other entry points, it keeps each line's own
            // No and creates no order-relation row. Afterwards it adds the room-fee and
            // reserve-fund totals to the history order found by the first line's No.
            string result = "";
            List<THAccounts> minibarlist = new List<THAccounts>();
            try
            {
                string hotellCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                foreach (THAccounts HAccounts in hAccountslist)
                {
                    HAccounts.HotelCode = hotellCode;

                    // Same dispatch as reversed checkout, including the separate consumption
                    // branch and YYXM38 counting as a collection.
                    if (HAccounts.Red == 1 && HAccounts.Red != null)//负数账
                    {
                        HAccounts.Money = -HAccounts.Money;
                        result = SaveRichHAccounts(HAccounts);
                    }
                    else if(HAccounts.BusinessType.IndexOf(Constants.YYXM31)>-1)//优惠
                    {
                        result=SaveYjAccounts(HAccounts);
                    }
                    else if (HAccounts.BusinessType.IndexOf(Constants.YYXM30) > -1)//消费
                    {
                        bool boolCons = SaveHAccounts(HAccounts);
                        if (boolCons == true)
                        {
                            result = Constants.SUCCESS;
                        }
                        else
                        {
                            result = Constants.ERROR0;
                        }
                    }
                    else if (HAccounts.BusinessType.IndexOf(Constants.YYXM33) > -1 || HAccounts.BusinessType.IndexOf(Constants.YYXM38) > -1)//收款
                    {
                        result = SaveCollectionHAccounts(HAccounts, new TUMember());
                    }
                    else if (HAccounts.BusinessType.IndexOf(Constants.YYXM34) > -1)//退款
                    {
                        result = SaveRefundHAccounts(HAccounts);
                    }
                    else if (HAccounts.BusinessType.IndexOf(Constants.YYXM35) > -1)//挂账扣款
                    {
                        // The unit-account record reuses the line's existing order number, because
                        // no new number is generated on this path.
                        HAccounts.HUnitAccount.OrderNo = HAccounts.No;
                        result = SaveGuaHAccounts(HAccounts, new THUnitAccount(), new THAccounts());
                    }
                    else if (HAccounts.BusinessType.IndexOf(Constants.YYXM1) > -1 || HAccounts.BusinessType.IndexOf(Constants.YYXM2) > -1 || HAccounts.BusinessType.IndexOf(Constants.YYXM36) > -1)
                    {
                        result = SaveOtherHAccounts(HAccounts);//账单
                    }

                    else if (HAccounts.BusinessType.IndexOf(Constants.YYXM7) > -1)
                    {
                        result = SaveFreeHAccounts(HAccounts);
                    }
                    else if (HAccounts.BusinessType.IndexOf(Constants.YYXM32) > -1)//备用金
                    {
                        minibarlist.Add(HAccounts);
                    }
                    // A failing saver returns its reply at once, so the history totals below are
                    // not updated.
                    if (!string.IsNullOrEmpty(result) && result != Constants.SUCCESS)
                    {
                        return result;
                    }
                }
                if (minibarlist.Count > 0)//备用金保存
                {
                    result = SaveMinibarHAccounts(minibarlist);
                }
                #region 退房加账，将加账金额加到更新后历史订单的消费中
                // The history order is matched by a check-in number equal to the first line's No.
                // The amounts of all lines are still added to that single order, whatever their
                // own No.
                if (hAccountslist.Count>0)
                {
                    TUHistoryOrder order = BusinessDataAccessFacade.BusinessFacade.UHistoryOrderBusiness.SearchUHistoryOrder(new TUHistoryOrder() { CheckInno = hAccountslist[0].No }).FirstOrDefault();
                    if (order!=null)
                    {
                        // Room fee sums the lines whose BusinessType contains YW-SR-FF. Red lines
                        // were negated above, so they subtract: 300 and a red 100 add 200 to
                        // Roomcharge. Null amounts are skipped, and no match sums to 0.
                        float? roomfee = hAccountslist.Where(account => account.BusinessType.Contains("YW-SR-FF")).Sum(account => account.Money);
                        float? otherfee = minibarlist.Sum(account => account.Money);
                        // This is nullable addition, so a stored Roomcharge or Other that is null
                        // stays null after the update.
                        order.Roomcharge += roomfee;
                        order.Other += otherfee;//加账之后如果不是备用金
                        BusinessDataAccessFacade.BusinessFacade.UHistoryOrderBusiness.UpdateUHistoryOrder(order);
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message);
            }

            return result;
        }

        /// <summary>
        /// 保存暂结
        /// </summary>
        /// <param name="hAccountslist"></param>
        /// <returns></returns>
        public string SaveTemporary(List<THAccounts> hAccountslist, string flag, TUOrderRela uOrderRela)
        {
            // Temporary settlement. It creates a new order number and a new relation code, saves
            // the relation, then re-saves each line under the new order. On success the reply is
            // SUCCESS joined to the order number by a hyphen, which the caller can split to get
            // the new number.
            string result = "";
            List<THAccounts> minibarlist = new List<THAccounts>();
            string order_no = "";//订单号
            try
            {
                string hotel_Code = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                //获取订单号
                order_no = BusinessDataAccessFacade.BusinessFacade.SerialNoBusiness.GetSerialNo(Constants.UDDH);
                // A second serial from the DDGX series becomes the relation code, so each
                // temporary settlement gets a new relation code rather than one passed in.
                string ordeno = BusinessDataAccessFacade.BusinessFacade.SerialNoBusiness.GetSerialNo(Constants.DDGX);
                TUOrderRela tOrderRela = new TUOrderRela();
                tOrderRela.RelaCode = ordeno;//订单关系
                tOrderRela.OrderNo = order_no;
                tOrderRela.Hotelcode = hotel_Code;
                // Flag "1" settles at once: state JZZT3, with the open shift and the current time.
                // Flag "0" sets JZZT0 with no shift or time. Any other value leaves InvoicState
                // unset, and a null flag throws.
                if (flag.Equals("1"))
                {
                    tOrderRela.InvoicState = Constants.JZZT3;//收银状态
                    THShift tHShift = new THShift();
                    tHShift.Hotelcode = hotel_Code;
                    tHShift.Whether = 0;//班次未交
                    List<THShift> tHShiftlist = BusinessDataAccessFacade.BusinessFacade.HShiftBusiness.SearchHShift(tHShift);
                    // Each open shift overwrites the previous one, so the last shift returned is
                    // kept. With no open shift, InvoicShift stays unset.
                    foreach (THShift thift in tHShiftlist)
                    {
                        tOrderRela.InvoicShift = thift.No;
                    }
                    //如果finishLog为直结,填写当前时间为收银时间
                    tOrderRela.InvoicTime = DateTime.Now;
                }
                else if (flag.Equals("0"))
                {
                    tOrderRela.InvoicState = Constants.JZZT0;//收银状态
                }

                // InState is RZZT5 on this path regardless of the flag.
                tOrderRela.InState = Constants.RZZT5;
                bool re = BusinessDataAccessFacade.BusinessFacade.UOrderRelaBusiness.SaveUOrderRela(tOrderRela);
                if (!re)
                {
                    // Unlike reversed checkout, a failed relation save throws here instead of
                    // returning ERROR0. The caller therefore gets an exception whose message is
                    // that code.
                    throw new Exception(Constants.ERROR0);
                }

                foreach (THAccounts HAccounts in hAccountslist)
                {
                    HAccounts.HotelCode = hotel_Code;
                    HAccounts.No = order_no;
                    if (HAccounts.Red == 1 && HAccounts.Red != null)//负数账
                    {
                        HAccounts.Money = -HAccounts.Money;
                        result = SaveRichHAccounts(HAccounts);
                    }
                    else if (HAccounts.BusinessType.IndexOf(Constants.YYXM30) > -1||HAccounts.BusinessType.IndexOf(Constants.YYXM31)>-1)//消费
                    {
                        result=SaveYjAccounts(HAccounts);
                    }
                    else if (HAccounts.BusinessType.IndexOf(Constants.YYXM33) > -1)//收款
                    {
                        result = SaveCollectionHAccounts(HAccounts, new TUMember());
                    }
                    else if (HAccounts.BusinessType.IndexOf(Constants.YYXM34) > -1)//退款
                    {
                        result = SaveRefundHAccounts_F(HAccounts);
                    }
                    else if (HAccounts.BusinessType.IndexOf(Constants.YYXM35) > -1)//挂账扣款
                    {
                        HAccounts.HUnitAccount.OrderNo = order_no;
                        result = SaveGuaHAccounts(HAccounts, new THUnitAccount(), new THAccounts());
                    }
                    else if (HAccounts.BusinessType.IndexOf(Constants.YYXM1) > -1 || HAccounts.BusinessType.IndexOf(Constants.YYXM2) > -1 || HAccounts.BusinessType.IndexOf(Constants.YYXM36) > -1)
                    {
                        result = SaveOtherHAccounts(HAccounts);//账单
                    }

                    else if (HAccounts.BusinessType.IndexOf(Constants.YYXM7) > -1)
                    {
                        result = SaveFreeHAccounts(HAccounts);
                    }
                    else if (HAccounts.BusinessType.IndexOf(Constants.YYXM32) > -1)//备用金
                    {
                        minibarlist.Add(HAccounts);
                    }
                    if (!string.IsNullOrEmpty(result) && result != Constants.SUCCESS)
                    {
                        return result;
                    }
                }
                if (minibarlist.Count > 0)//备用金保存
                {
                    result = SaveMinibarHAccounts(minibarlist);
                }
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message);
            }

            // Only a SUCCESS result gets the order number appended, as SUCCESS-number. An empty
            // list or an unmatched last line leaves result empty, and it is returned as is.
            if (result == Constants.SUCCESS)
            {
                result = Constants.SUCCESS + "-" + order_no;
            }
            return result;
        }

        /// <summary>
        /// 保存结账
        /// </summary>
        /// <param name="hAccountslist"></param>
        /// <param name="uOrderRela"></param>
        /// <returns></returns>
        public string SaveInvoicing(List<THAccounts> hAccountslist, TUOrderRela uOrderRela)
        {
            // Final settlement of an existing order. Lines are stamped with the caller's order
            // number, member points and member balance are updated once for the whole order, and
            // commission is computed. The relation is then moved to JZZT3, history totals are
            // raised and a departure log is written.
            string result = "";
            List<THAccounts> minibarlist = new List<THAccounts>();
            try
            {
                //获取当前班次
                string hotel_Code = uOrderRela.Hotelcode;
                // The caller's hotel code wins. The session user's code is used only when the
                // caller's is null or empty.
                if (string.IsNullOrEmpty(hotel_Code))
                {
                    hotel_Code = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                }
                // The parent hotel code is passed to the member-balance call. First() throws if
                // the hotel code matches no hotel record.
                string parentHotelcode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = hotel_Code }).First().QlyHotelCode;

                THShift tHShift = new THShift();
                // A fresh relation object carries only the fields to update: shift, cashier time,
                // relation code and state.
                TUOrderRela tOrderRela = new TUOrderRela();
                tHShift.Hotelcode = hotel_Code;
                tHShift.Whether = 0;//班次未交
                List<THShift> tHShiftlist = BusinessDataAccessFacade.BusinessFacade.HShiftBusiness.SearchHShift(tHShift);
                // The last open shift returned is kept. With none, InvoicShift stays unset and is
                // copied that way onto the history order below.
                foreach (THShift thift in tHShiftlist)
                {
                    tOrderRela.InvoicShift = thift.No;
                }
                //填写当前时间为收银时间
                tOrderRela.InvoicTime = DateTime.Now;
                tOrderRela.RelaCode = uOrderRela.RelaCode;
                tOrderRela.InvoicState = Constants.JZZT3;//收银状态

                // A null list means a deposit refund with no account flow, which is treated as
                // success.
                if (hAccountslist != null)
                {
                    foreach (THAccounts HAccounts in hAccountslist)
                    {
                        HAccounts.HotelCode = hotel_Code;
                        HAccounts.No = uOrderRela.OrderNo;
                        // All lines now share uOrderRela.OrderNo, which the log lookup at the end
                        // relies on.
                        if (HAccounts.Red == 1 && HAccounts.Red != null)//负数账
                        {
                            HAccounts.Money = -HAccounts.Money;
                            result = SaveRichHAccounts(HAccounts);
                        }
                        else if (HAccounts.BusinessType.IndexOf(Constants.YYXM30) > -1 || HAccounts.BusinessType.IndexOf(Constants.YYXM31) > -1)//消费
                        {
                            result = SaveYjAccounts(HAccounts);
                        }
                        else if (HAccounts.BusinessType.IndexOf(Constants.YYXM33) > -1)//收款
                        {
                            result = SaveCollectionHAccounts(HAccounts, new TUMember());
                        }
                        else if (HAccounts.BusinessType.IndexOf(Constants.YYXM34) > -1)//退款
                        {
                            result = SaveRefundHAccounts_F(HAccounts);
                        }
                        else if (HAccounts.BusinessType.IndexOf(Constants.YYXM35) > -1)//挂账扣款
                        {
                            HAccounts.HUnitAccount.OrderNo = uOrderRela.OrderNo;
                            result = SaveGuaHAccounts(HAccounts, new THUnitAccount(), new THAccounts());
                        }
                        else if (HAccounts.BusinessType.IndexOf(Constants.YYXM1) > -1 || HAccounts.BusinessType.IndexOf(Constants.YYXM2) > -1 || HAccounts.BusinessType.IndexOf(Constants.YYXM36) > -1)
                        {
                            result = SaveOtherHAccounts(HAccounts);//账单
                        }

                        else if (HAccounts.BusinessType.IndexOf(Constants.YYXM7) > -1)
                        {
                            result = SaveFreeHAccounts(HAccounts);
                        }
                        else if (HAccounts.BusinessType.IndexOf(Constants.YYXM32) > -1)//备用金
                        {
                            minibarlist.Add(HAccounts);
                        }
                        if (!string.IsNullOrEmpty(result) && result != Constants.SUCCESS)
                        {
                            return result;
                        }
                    }
                }
                else
                {
                    // This success is still overwritten by the reserve-fund batch only if that
                    // batch has lines, which it cannot when the list is null.
                    result = Constants.SUCCESS;//退押金没有流水
                }


                if (minibarlist.Count > 0)//备用金保存
                {
                    result = SaveMinibarHAccounts(minibarlist);
                }



                #region 修改历史单总消费金额

                // The history order is matched by a check-in number equal to the order number. If
                // none is found, points, totals and the log's name and room are skipped.
                TUHistoryOrder uuHistoryOrder = BusinessDataAccessFacade.BusinessFacade.UHistoryOrderBusiness.
                SearchUHistoryOrder(new TUHistoryOrder { CheckInno = uOrderRela.OrderNo }).FirstOrDefault();
                if (uuHistoryOrder != null)
                {
                    // Points are computed once against a placeholder line that holds only the
                    // hotel code and order number, not per real line as in reversed checkout.
                    THAccounts thAccounts = new THAccounts();
                    string memberaccno = uuHistoryOrder.MemberAccNo;
                    TMAccrule tMAccrule = GetMemberPointRule(memberaccno);
                    if (!string.IsNullOrWhiteSpace(memberaccno))
                    {
                        if (tMAccrule.Id.HasValue)
                        {
                            thAccounts.HotelCode = hotel_Code;
                            thAccounts.No = uOrderRela.OrderNo;

                            int point;
                            bool boo = ComputeMemberPoint(memberaccno, thAccounts, out point);
                            if (!boo)
                            {
                                throw new Exception(Constants.ERROR15);
                            }

                            bool boo2 = InsertMemberPointLog(memberaccno, uuHistoryOrder, thAccounts, point);

                            if (!boo2)
                            {
                                throw new Exception(Constants.ERROR16);
                            }
                        }
                    }
                }

                #endregion

                #region 会员卡调用接口修改余额
                // Runs even when no history order was found, keyed only by order number and hotel
                // codes.
                MemberBalance(uOrderRela.OrderNo, hotel_Code, parentHotelcode, null, null);
                #endregion

                // Commission receives the history order, which may be null here.
                Commission(null, uuHistoryOrder);//计算佣金

                //保存订单关系表
                bool bo = BusinessDataAccessFacade.BusinessFacade.UOrderRelaBusiness.UpdateUOrderRela_code(tOrderRela);

                // The relation update runs after the balance and commission calls. If it fails,
                // ERROR0 is thrown and the history totals and log below are not written.
                if (!bo)
                {
                    throw new Exception(Constants.ERROR0);
                }

                #region  离店日志记录
                if (uuHistoryOrder != null)
                {
                    float money1 = 0;
                    float money2 = 0;

                    if (hAccountslist != null)
                    {
                        // Same totals as the add-account path, with ?? 0 to stay in plain float.
                        // With a null list both stay 0, so only the cashier fields change.
                        money1 = hAccountslist.Where(account => account.BusinessType.Contains("YW-SR-FF")).Sum(account => account.Money) ?? 0;
                        money2 = minibarlist.Sum(account => account.Money) ?? 0;
                    }

                    uuHistoryOrder.Roomcharge += money1;
                    uuHistoryOrder.Other += money2;//结账之后如果不是备用金

                    // The shift and time written to the relation are copied onto the history order
                    // so the two agree.
                    uuHistoryOrder.InvoicClassNo = tOrderRela.InvoicShift;
                    uuHistoryOrder.InvoicOperator = tOrderRela.InvoicCreater;
                    uuHistoryOrder.InvoicTime = tOrderRela.InvoicTime;
                    BusinessDataAccessFacade.BusinessFacade.UHistoryOrderBusiness.UpdateUHistoryOrder(uuHistoryOrder);
                }

                TUCheckInLog U_LOG = new TUCheckInLog();
                if (uuHistoryOrder != null)
                {
                    U_LOG.Name = uuHistoryOrder.Name;
                    U_LOG.RoomNo = uuHistoryOrder.Roomno;
                }

                U_LOG.HotelCode = hotel_Code;

                THUser user = MELREVIO.Server.Service.Common.User.GetUser();
                U_LOG.Ip = user.Ip;
                U_LOG.Creater = user.Name;
                U_LOG.OrderNo = uOrderRela.OrderNo;

                // The detail text depends on the list. A null list gives a plain message, a
                // non-empty list adds the deposit type and amount, and an empty list leaves
                // BusinessDetail unset.
                if (hAccountslist == null)
                {
                    U_LOG.BusinessDetail = "离店日志（走结结算：房间号：" + U_LOG.RoomNo + ")";
                }
                else if (hAccountslist.Count > 0)
                {
                    // Every line was given this order number in the loop, so this picks the first
                    // line. Its Money is already negated if it was a red entry.
                    U_LOG.Price = hAccountslist.Where(p => p.No == uOrderRela.OrderNo).First().Money;
                    U_LOG.BusinessDetail = "离店日志（走结结算：/房间号：" + U_LOG.RoomNo + "/押金类型：" + hAccountslist.Where(p => p.No == U_LOG.OrderNo).First().BusinessDetail +
                        "/押金金额:" + U_LOG.Price + ")";
                }


                U_LOG.BusinessType = Logtype.GetBusinesstype("离店日志", "走结结算");
                U_LOG.Bigbusinesstype = U_LOG.BusinessType.Substring(0, 2);
                U_LOG.CreateTime = DateTime.Now;
                // The log is saved last, after all account, member and relation updates have
                // succeeded.
                BusinessDataAccessFacade.BusinessFacade.UCheckInLogBusiness.SaveUCheckInLog(U_LOG);
                #endregion

            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message);
            }

            return result;
        }
    }
}
