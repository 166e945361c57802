/*
 * Checks a guest order out of the hotel, or closes a whole team account. SaveOut resolves the
 * hotel and current shift, requires the relevant account balance to be zero, and marks the order
 * relation rows with the checkout states. It then copies the live order into a history record,
 * frees the room and deletes the live order. Rooms in a linked group are balanced and closed
 * together only when the last one still in state "3" leaves, while earlier rooms are marked
 * without a balance check. After archiving it posts member points and stored-value changes,
 * notifies outside services, removes the scheduled job, and on the ordinary path may push a
 * housekeeping message and drive a networked door lock on a separate thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELREVIO.Server.Common;
using MELREVIO.Server.Core.Common;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Member;
using MELREVIO.Server.Models.Market;
using MELREVIO.Server.Models.User;
using Quartz;
using MELREVIO.Server.Service.Jobs;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Service.Member;
using MELREVIO.Server.Service.Sms;
using MELREVIO.Server.Service.Common;
using MELREVIO.Server.Service.Room;
using MELREVIO.Server.Models.Room;
using System.Threading;
using MELREVIO.Server.Service.MsgPush;
using MELREVIO.Server.Business.Hotel;
using Constants = MELREVIO.Server.Common.Constants;

namespace MELREVIO.Server.Service.Hotel.Impl
{
    public partial class HotelService : BaseService, IBankAccountService, IDeptService
         , IEmplService, IUserService, IUserHotelService, IPermissionService, IRoleService, IRolePermService
         , IUserRoleService, IHotelService, IHLinkService, IUpdateLogService, ISysConstantService
         , IThStandardService, IHAccounts, IHBusinessService, IHBusinessRemarkService, IHSettlementService,
        IHShiftService, IHModuleConstService, IHCheckinAnalysisByGuestService, IHUnitAccountService, IHXmlUpdownService, IGetServerTime,
        ISysHzService, IHBillNoMaintenanceService,
        IHBillRelatedService,
        IHPrintHistoryService,
        IHMessageService,
        IHInvoiceRecordsService,
        IHEventMainService,
        IHEventPointExchRoomLogService,
        IHGuestcontrolService,
        IHCheckinAnalysisByRoomtypeService,
        IHCheckinAnalysisbyStandandServive
        , IHAccountBookService
    {

        /// <summary>
        /// uOrderRela supplies RelaCode, GroupMark and optionally the hotel code. Passing GroupMark
        /// "2" with Order, Room and historyOrder all null closes the team account itself. Any other
        /// call treats Order as the room being checked out. It returns a message string on success,
        /// null when the order is not found, or Constants.ERROR15 or ERROR16 when member points
        /// fail.
        /// </summary>
        public string SaveOut(TUOrderRela uOrderRela, TUOrder Order, MELREVIO.Server.Models.Room.TRRoom Room, TUHistoryOrder historyOrder)
        {
            try
            {
                // One timestamp is taken up front so the relation rows, the team out time and the
                // history record all carry the same checkout time.
                DateTime dt = DateTime.Now;
                string hotelcode = null;
                string qlyHotelCode = null;
                // The hotel code comes from the relation, and the logged-in user's hotel is used
                // when the relation's code is empty.
                hotelcode = uOrderRela.Hotelcode;
                if (string.IsNullOrEmpty(uOrderRela.Hotelcode))
                {
                    hotelcode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                }
                // QlyHotelCode is passed next to hotelcode to every write below. First() throws
                // when no hotel row matches, and the catch at the end rethrows that as a plain
                // exception.
                qlyHotelCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel() { HotelCode = hotelcode }).First().QlyHotelCode;

                // This object is reused as both a search filter and an update payload. Its InState
                // and OrderNo are overwritten between calls, so the order of these assignments
                // decides what each search or update touches.
                TUOrderRela uUOrderRela_dbo = new TUOrderRela();

                uUOrderRela_dbo.Hotelcode = hotelcode;
                uUOrderRela_dbo.RelaCode = uOrderRela.RelaCode;
                // This is the scope for SelectHAccountsYue balance queries: No, RelaCode or
                // WhereInNo choose which postings are summed. It is later passed on to point
                // computation.
                THAccounts thAccounts = new THAccounts();
                thAccounts.HotelCode = hotelcode;

                // The shift with Whether = 0 is taken as the current shift. Its number is stamped
                // on the relation rows and the history record.
                string shiftNo = BusinessDataAccessFacade.BusinessFacade.HShiftBusiness.SearchHShift(new THShift() { Hotelcode = hotelcode, Whether = 0 }, null).FirstOrDefault().No;

                bool isHasMsgRoom = false;
                // When HousekeepingSet() is on, messages in state 2 whose body holds braces and
                // whose linked_room parameter contains this room code are moved to state 8. This
                // runs before any other check, so it has already happened even if the method later
                // returns null or throws.
                if (HousekeepingSet())
                {
                    if (Room != null && Order != null)
                    {
                        var list = BusinessDataAccessFacade.BusinessFacade.HMessageBusiness.SearchHMessage(new THMessage() { HotelCode = hotelcode, MsgState = 2 });
                        var list2 = list.Where(y => y.MsgBody.Contains("{") && y.MsgBody.Contains("}")).Where(p => p.GetPara("linked_room") != null && p.GetPara("linked_room").ToString().Contains(Room.RoomCode));
                        list2.ToList().ForEach(p =>
                        {
                            BusinessDataAccessFacade.BusinessFacade.HMessageBusiness.UpdateHMessage(new THMessage() { Id = p.Id, MsgState = 8 });
                        });
                    }
                }

                // The team-close case applies only when no order, room or history is supplied.
                if (uOrderRela.GroupMark == "2" && Order == null && Room == null && historyOrder == null)
                {
                    uUOrderRela_dbo.InState = null;
                    thAccounts.No = null;
                    thAccounts.RelaCode = uUOrderRela_dbo.RelaCode;
                    // With No cleared, the balance is summed over the whole RelaCode. Any nonzero
                    // result, positive or negative, stops the close.
                    float topay = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SelectHAccountsYue(thAccounts);
                    if (topay != 0)
                    {
                        throw new Exception("账务未平不能退团");
                    }
                    BusinessDataAccessFacade.BusinessFacade.UTeamBusiness.UpdateUTeam(new TUTeam() { RelaCode = uOrderRela.RelaCode, OutTime = dt });

                    // The team's own relation row is keyed by its RelaCode, so OrderNo is set to
                    // that value for the update.
                    uUOrderRela_dbo.OrderNo = uOrderRela.RelaCode;
                    uUOrderRela_dbo.InState = Constants.RZZT4;
                    uUOrderRela_dbo.InvoicShift = shiftNo;
                    uUOrderRela_dbo.InvoicTime = dt;
                    uUOrderRela_dbo.InvoicState = Constants.JZZT3;
                    uUOrderRela_dbo.InvoicCreater = MELREVIO.Server.Service.Common.User.GetUser().UserId;

                    // A false result from the update becomes an exception rather than a return
                    // value.
                    bool isSuccess = BusinessDataAccessFacade.BusinessFacade.UOrderRelaBusiness.UpdateUOrderRela_no(uUOrderRela_dbo, qlyHotelCode, hotelcode);
                    if (isSuccess)

                        return "退团成功";

                    else
                    {
                        throw new Exception("退团失败");
                    }

                }

                // The order is looked up by number and hotel. When it is missing, null is returned
                // before any order, account or room writes.
                TUOrder uOrder = BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.SearchUOrder(new TUOrder() { OrderNo = Order.OrderNo, Hotelcode = hotelcode }).FirstOrDefault();
                if (uOrder == null)
                {

                    return null;
                }

                // The resolved hotel code is written back onto the inputs, because later calls
                // such as DeleteUOrder receive these objects directly.
                uOrderRela.Hotelcode = hotelcode;
                Order.Hotelcode = hotelcode;
                Room.HotelCode = hotelcode;
                // The default balance scope is this single order. The last-room linked path below
                // widens it.
                thAccounts.No = Order.OrderNo;
                if (!string.IsNullOrWhiteSpace(Order.MediCode))
                {
                    // Commission runs only for orders with a MediCode, and it runs before any of
                    // the balance checks below.
                    Commission(Order, null);
                }

                // GroupMark "1" is the linked-room path. Any other mark, including a team member
                // room with "2", falls to the else branch.
                if (uOrderRela.GroupMark == "1")
                {
                    uUOrderRela_dbo.InState = "3";

                    // This counts the relation rows under the RelaCode still in state "3". For
                    // example, with three linked rooms of which two remain, Count is 2 and this
                    // room is marked alone. When one remains, the full group is settled. When
                    // Count is 0, neither branch runs and processing continues to archiving.
                    var c = BusinessDataAccessFacade.BusinessFacade.UOrderRelaBusiness.SearchUOrderRela(uUOrderRela_dbo);
                    if (c.Count > 1)
                    {
                        // GetAuto is skipped when Cancel_Auto is "yes", and its return value is
                        // ignored on this path.
                        if (!"yes".Equals(Order.Cancel_Auto))
                        {
                            GetAuto(uOrderRela.RelaCode,Order.OrderNo,hotelcode);
                        }
                        // Only this order is marked, with JZZT1 and RZZT4, and no balance check is
                        // made. The group balance is checked when the last room leaves.
                        uUOrderRela_dbo.OrderNo = Order.OrderNo;
                        uUOrderRela_dbo.InvoicState = Constants.JZZT1;
                        uUOrderRela_dbo.InState = Constants.RZZT4;
                        bool res = BusinessDataAccessFacade.BusinessFacade.UOrderRelaBusiness.UpdateUOrderRela_no(uUOrderRela_dbo, qlyHotelCode, hotelcode);
                        // A change log is written only when auto-charging was cancelled and the
                        // relation update succeeded.
                        if ("yes".Equals(Order.Cancel_Auto))
                        {
                            if (res)
                            {
                                TUCheckInLog log = new TUCheckInLog();
                                log.HotelCode = hotelcode;
                                THUser users = MELREVIO.Server.Service.Common.User.GetUser();
                                log.Ip = users.Ip;
                                log.Creater = users.Name;
                                log.RoomNo = Order.RoomNo;
                                log.OrderNo = Order.OrderNo;
                                log.Name = Order.Name;
                                log.Price = Order.Price;
                                log.BusinessType = Logtype.GetBusinesstype("订单异动日志", "取消自动计费");
                                log.BusinessDetail = "订单异动日志（取消自动计费：房间号：" + log.RoomNo + "房间价格:" + log.Price + ")";
                                // The large business type is the first two characters of the type
                                // returned by Logtype.GetBusinesstype.
                                log.Bigbusinesstype = log.BusinessType.Substring(0, 2);
                                log.CreateTime = DateTime.Now;
                                BusinessDataAccessFacade.BusinessFacade.UCheckInLogBusiness.SaveUCheckInLog(log);
                            }
                        }
                    }
                    else if (c.Count == 1)
                    {
                        // Clearing InState widens the search to every relation row under the
                        // RelaCode. The list is then narrowed to rows whose InvoicState is "0" or
                        // "1".
                        uUOrderRela_dbo.InState = null;
                        var d = BusinessDataAccessFacade.BusinessFacade.UOrderRelaBusiness.SearchUOrderRela(uUOrderRela_dbo);
                        d = d.Where(x => x.InvoicState == "0" || x.InvoicState == "1").ToList();

                        // This builds a quoted, comma-separated list. For orders A1 and A2 the
                        // loop gives "'A1','A2',", and the trim gives "'A1','A2'". With no rows,
                        // Substring gets a length of -1 and throws.
                        string nos = "";
                        foreach (var z in d)
                        {
                            nos += "'" + z.OrderNo + "',";
                        }

                        nos = nos.Substring(0, nos.Length - 1);
                        // No is cleared so that the balance uses WhereInNo and sums across every
                        // open order in the group.
                        thAccounts.No = null;
                        thAccounts.WhereInNo = nos;
                        float topay = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SelectHAccountsYue(thAccounts);
                        float conpoint = 0;
                        if (!"yes".Equals(Order.Cancel_Auto))
                        {
                            conpoint = GetAuto(uOrderRela.RelaCode,Order.OrderNo,hotelcode);
                        }
                        // The value returned by GetAuto is subtracted from the group balance. A
                        // balance of 200 with a GetAuto result of 200 leaves 0, and checkout goes
                        // ahead.
                        topay = topay - conpoint;
                        if (topay != 0)
                        {
                            throw new Exception("账务未平不能退房");
                        }
                        // Every remaining open order in the group is marked closed with the same
                        // shift, time and operator.
                        foreach (var m in d)
                        {
                            uUOrderRela_dbo.OrderNo = m.OrderNo;
                            uUOrderRela_dbo.InState = Constants.RZZT4;
                            uUOrderRela_dbo.InvoicShift = shiftNo;
                            uUOrderRela_dbo.InvoicTime = dt;
                            uUOrderRela_dbo.InvoicState = Constants.JZZT3;
                            uUOrderRela_dbo.InvoicCreater = MELREVIO.Server.Service.Common.User.GetUser().UserId;
                            BusinessDataAccessFacade.BusinessFacade.UOrderRelaBusiness.UpdateUOrderRela_no(uUOrderRela_dbo, qlyHotelCode, hotelcode);
                        }
                        if ("yes".Equals(Order.Cancel_Auto))
                        {
                            TUCheckInLog log = new TUCheckInLog();
                            log.HotelCode = hotelcode;
                            // When no user is logged in, the log is attributed to the self-service
                            // label instead of a user.
                            if (MELREVIO.Server.Service.Common.User.GetUser() != null)
                            {
                                THUser users = MELREVIO.Server.Service.Common.User.GetUser();
                                log.Ip = users.Ip;
                                log.Creater = users.Name;
                            }
                            else
                            {
                                log.Creater = "自助机";
                            }
                            log.RoomNo = Order.RoomNo;
                            log.OrderNo = Order.OrderNo;
                            log.Name = Order.Name;
                            log.Price = Order.Price;
                            log.BusinessType = Logtype.GetBusinesstype("订单异动日志", "取消自动计费");
                            log.BusinessDetail = "订单异动日志（取消自动计费：房间号：" + log.RoomNo + "房间价格:" + log.Price + ")";
                            log.Bigbusinesstype = log.BusinessType.Substring(0, 2);
                            log.CreateTime = DateTime.Now;
                            BusinessDataAccessFacade.BusinessFacade.UCheckInLogBusiness.SaveUCheckInLog(log);
                        }
                        // This flag is set only when the last linked room closes the group, and it
                        // selects the shorter finishing path near the end.
                        isHasMsgRoom = true;

                    }
                }
                else
                {

                    // This is the single-room and team-member path. GetAuto runs unless
                    // auto-charging was cancelled, and its return value is ignored.
                    if (!"yes".Equals(Order.Cancel_Auto))
                    {
                        GetAuto(uOrderRela.RelaCode, Order.OrderNo, hotelcode);
                    }
                    if (uOrderRela.GroupMark == "2")
                    {
                        // For a team member room, charges whose type starts with "YW-SR" are
                        // matched by prefix against the project codes configured for the team's
                        // MaleCode.
                        List<THAccounts> accountList = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(new THAccounts() { HotelCode = hotelcode, No = Order.OrderNo });

                        IEnumerable<THAccounts> list = accountList.Where(x => x.BusinessType.StartsWith("YW-SR"));
                        float moneym = 0;
                        TUTeam team = BusinessDataAccessFacade.BusinessFacade.UTeamBusiness.SearchUTeam(new TUTeam() { RelaCode = uOrderRela.RelaCode }).FirstOrDefault();
                        String code = team.MaleCode;
                        List<TUProjectRela> relas = BusinessDataAccessFacade.BusinessFacade.UProjectRelaBusiness.SearchUProjectRela(new TUProjectRela() { ModelCode = code });
                        foreach (THAccounts a in list)
                        {
                            foreach (TUProjectRela r in relas)
                            {
                                // Each matching charge is tagged with the team's RelaCode and
                                // added once, because the break stops it from matching a second
                                // project.
                                if (a.BusinessType.StartsWith(r.ProjectCode))
                                {
                                    BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.UpdateHAccounts(new THAccounts() { Id = a.Id, CustomAccNo = team.RelaCode });
                                    moneym += a.Money ?? 0;
                                    break;
                                }
                            }

                        }


                        // When matched charges total a nonzero amount, two postings of that same
                        // amount are written. One is on the room order (GFR) and one is on the
                        // team account (GFC), and each points at the other through CustomAccNo.
                        // Charges of 100 and 50 give two postings of 150.
                        if (moneym != 0)
                        {
                            // The current shift is read again with the same filter used for
                            // shiftNo.
                            string classNo = BusinessDataAccessFacade.BusinessFacade.HShiftBusiness.SearchHShift(new THShift() { Whether = 0, Hotelcode = hotelcode }, null).FirstOrDefault().No;
                            THAccounts account = new THAccounts() { No = Order.OrderNo, RoomCode = Order.RoomCode, RoomNo = Order.RoomNo, BusinessType = "YW-JS-GZ-GFR", BusinessDetail = "团队(" + team.Name + ")公付入", Money = moneym, CustomAccNo = team.RelaCode, Num = 1, ClassNo = classNo, ArchivesNo = Order.ArchivesNo, Creater = Constants.DefaultId, Remark = "", PaymentMethod = "ZFFS-QT", HotelCode = hotelcode };
                            BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SaveHAccounts(account);
                            THAccounts account2 = new THAccounts() { No = team.RelaCode, RoomCode = null, RoomNo = null, BusinessType = "YW-JS-GZ-GFC", BusinessDetail = "给房间(" + Order.RoomNo + ")公付出", Money = moneym, CustomAccNo = Order.OrderNo, Num = 1, ClassNo = classNo, ArchivesNo = null, Creater = Constants.DefaultId, Remark = "", PaymentMethod = "ZFFS-QT", HotelCode = hotelcode };
                            BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SaveHAccounts(account2);
                        }
                    }

                    // The balance check runs after any transfer postings, so they are counted in
                    // the order's balance.
                    float f = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SelectHAccountsYue(thAccounts);
                    if (f != 0)
                    {
                        throw new Exception("账务未平不能退房");
                    }

                    uUOrderRela_dbo.OrderNo = Order.OrderNo;
                    uUOrderRela_dbo.InState = Constants.RZZT4;
                    uUOrderRela_dbo.InvoicShift = shiftNo;
                    uUOrderRela_dbo.InvoicTime = dt;
                    uUOrderRela_dbo.InvoicState = Constants.JZZT3;
                    // Self-service checkouts record a fixed label as the invoicing creator,
                    // because there is no user id.
                    if (MELREVIO.Server.Service.Common.User.GetUser() != null)
                    {
                        uUOrderRela_dbo.InvoicCreater = MELREVIO.Server.Service.Common.User.GetUser().UserId;
                    }
                    else
                    {
                        uUOrderRela_dbo.InvoicCreater = "自助机退房";
                    }
                    bool res = BusinessDataAccessFacade.BusinessFacade.UOrderRelaBusiness.UpdateUOrderRela_no(uUOrderRela_dbo, qlyHotelCode, hotelcode);
                    // The cancelled-auto-charge log is written only after a successful relation
                    // update.
                    if ("yes".Equals(Order.Cancel_Auto))
                    {
                        if (res)
                        {
                            TUCheckInLog log = new TUCheckInLog();
                            log.HotelCode = hotelcode;
                            THUser users = MELREVIO.Server.Service.Common.User.GetUser();
                            log.Ip = users.Ip;
                            log.Creater = users.Name;
                            log.RoomNo = Order.RoomNo;
                            log.OrderNo = Order.OrderNo;
                            log.Name = Order.Name;
                            log.Price = Order.Price;
                            log.BusinessType = Logtype.GetBusinesstype("订单异动日志", "取消自动计费");
                            log.BusinessDetail = "订单异动日志（取消自动计费：房间号：" + log.RoomNo + "房间价格:" + log.Price + ")";
                            log.Bigbusinesstype = log.BusinessType.Substring(0, 2);
                            log.CreateTime = DateTime.Now;
                            BusinessDataAccessFacade.BusinessFacade.UCheckInLogBusiness.SaveUCheckInLog(log);
                        }
                    }
                }
                TUHistoryOrder hOrder = new TUHistoryOrder();
                // The order is read again, this time without the hotel filter, so the history
                // record reflects the updates made above.
                TUOrder order = BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.SearchUOrder(new TUOrder() { OrderNo = Order.OrderNo }).FirstOrDefault();
                if (order == null)
                {
                    return null;
                }
                // The operator is the logged-in user's id, or the self-service label when nobody
                // is logged in.
                string operatorUser = string.Empty;
                if (MELREVIO.Server.Service.Common.User.GetUser() != null)
                    operatorUser = MELREVIO.Server.Service.Common.User.GetUser().UserId;
                else
                {
                    operatorUser = "自助机";
                }
                hOrder.AccountInto = order.AccountTo;
                hOrder.ActivityCode = order.ActivityCode;
                hOrder.Address = order.Address;
                hOrder.MediCode = order.ArchivesNo;
                // An empty Breakfast value becomes 0, and any other value goes through
                // Convert.ToInt16.
                hOrder.Breakfast = string.IsNullOrWhiteSpace(order.Breakfast)?0:Convert.ToInt16(order.Breakfast);
                hOrder.CallFree = order.FreeTalk;
                hOrder.CallLevel = order.CallLevel == null ? null : order.CallLevel.ToString();
                hOrder.Channel = order.Channel;
                hOrder.CheckIntime = order.CheckInTime;
                hOrder.CreateTime = order.CreateTime;
                hOrder.Idnumber = order.CredNo;
                hOrder.Type = order.CredTypeCode;
                hOrder.CheckInno = order.OrderNo;
                hOrder.Days = order.Days;
                // For an early checkout, whose due date is after today, Days is recomputed as
                // whole days since check-in with a minimum of 1. Checking in at 10:00 and leaving
                // at 09:00 the next day is 23 hours, which is 0 days, so Days becomes 1.
                if (order.DueCheckOutTime.Value.Date > DateTime.Now.Date)
                {
                    int count = (DateTime.Now.Subtract(order.CheckInTime.Value).Days);
                    hOrder.Days = count == 0 ? 1 : count;
                }
                hOrder.Duecheckouttime = order.DueCheckOutTime;
                hOrder.Email = order.Email;
                hOrder.Hotelcode = order.Hotelcode;
                hOrder.InfoSecret = order.Secrecy == null ? null : order.Secrecy.ToString();
                hOrder.Inoperator = order.InCreater;
                hOrder.Inorder = order.InClassNo;
                hOrder.InvoiceNo = order.InvoiceNo;
                hOrder.IsHandPrice = order.IsHandPrice;
                hOrder.MarketType = order.MarketType;
                hOrder.MediCode = order.MediCode;
                hOrder.MemberAccNo = order.MemberAccNo;
                hOrder.Name = order.Name;
                hOrder.NeedBreakfast = order.NeedBreakfast;
                hOrder.OtherInfo = order.Others;
                hOrder.ParkNo = order.ParkNo;
                hOrder.Price = order.Price;
                hOrder.Remark = order.Remark;
                hOrder.RoomCode = order.RoomCode;
                hOrder.RoomManageRemark = order.RoomManageRemark;
                hOrder.RoomManageState = order.RoomManageState;
                hOrder.Roomno = order.RoomNo;
                hOrder.Roomtypecode = order.RoomTypeCode;
                hOrder.Salesman = order.Salesman;
                hOrder.Spell = order.Spell;
                hOrder.Standard = order.Standard;
                hOrder.StandardType = order.StandardType == null ? null : order.StandardType.ToString();
                hOrder.UnitAccNo = order.UnitAccNo;
                hOrder.InvoicClassNo = shiftNo;
                hOrder.InvoicOperator = operatorUser;
                hOrder.InvoicTime = dt;
                // historyOrder is read here, so every path that reaches this point needs it to be
                // non-null. Only the team-close path accepts null, and it has already returned.
                hOrder.Other = historyOrder.Other;
                hOrder.Roomcharge = historyOrder.Roomcharge;
                hOrder.OutTime = dt;
                hOrder.Outoperator = operatorUser;
                hOrder.Outorder = shiftNo;
                hOrder.OrderSource = order.OrderSource;
                hOrder.OrderType = order.OrderType;
                hOrder.ThirdOrderNo = order.ThirdOrderNo;
                hOrder.CreditLimit = order.CreditLimit;
                hOrder.RoomCreditLimit = order.RoomCreditLimit;
                //==========更新房间状态
                MELREVIO.Server.Models.Room.TRRoom trroom = new MELREVIO.Server.Models.Room.TRRoom();
                trroom.RoomCode = Order.RoomCode;
                trroom.RoomStateCode = MELREVIO.Server.Common.Constants.VD;
                trroom.RoomServiceStateCode = "";
                IRRoomService objRoom = SpringContextHolder<IRRoomService>.GetObject("RoomService");
                objRoom.UpdateRRoom_code(trroom);


                TUReserveRoom reserve = new TUReserveRoom();
                reserve.OrderNo = Order.OrderNo;
                reserve.Hotelcode = hotelcode;
                // The reservation linked to this order is moved to state "3".
                reserve.State = "3";
                BusinessDataAccessFacade.BusinessFacade.UReserveRoomBusiness.UpdateUReserveRoom(reserve, qlyHotelCode, hotelcode);


                // Accounts are read after all postings above. They feed the room-charge
                // recalculation and the zero-consumption check below.
                List<THAccounts> list_accounts = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(new THAccounts() { HotelCode = hotelcode, No = Order.OrderNo });
                // The room charge from historyOrder is discarded and rebuilt by AgainRoomCharge
                // from the actual postings.
                hOrder.Roomcharge = 0;
                AgainRoomCharge(hOrder, list_accounts);
                // The history record is saved before the live order is deleted, so the order data
                // is copied across before the live row is removed.
                BusinessDataAccessFacade.BusinessFacade.UHistoryOrderBusiness.SaveUHistoryOrder_into(hOrder, qlyHotelCode, hotelcode, 1);
                BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.DeleteUOrder(Order, qlyHotelCode, hotelcode);

                // The anomaly record needs an employee id, so the self-service label is used when
                // no user is logged in.
                string userdd = string.Empty;
                if (MELREVIO.Server.Service.Common.User.GetUser() != null)
                    userdd = MELREVIO.Server.Service.Common.User.GetUser().UserId;
                else
                {
                    userdd = "自助机";
                }

                if (list_accounts.Count < 1)//无账务时保存零消费异动
                {
                    // The anomaly uses the same room as both old and new, since no room change
                    // took place.
                    BusinessDataAccessFacade.BusinessFacade.RAnomalyBusiness.SaveRAnomaly(new Models.Room.TRAnomaly() { AnomalyTypeCode = Constants.YDLXF, OldRoom = Order.RoomNo, NewRoom = Order.RoomNo, RoomCode = Order.RoomCode, Employee = userdd, HotelCode = hotelcode }, qlyHotelCode, hotelcode);
                    TUCheckInLog log = new TUCheckInLog();
                    log.HotelCode = hotelcode;
                    THUser users = MELREVIO.Server.Service.Common.User.GetUser();
                    if (users != null)
                    {
                        log.Ip = users.Ip;
                        log.Creater = users.Name;
                    }
                    else
                    {
                        log.Creater = "自助机";
                    }
                    log.RoomNo = Order.RoomNo;
                    log.OrderNo = Order.OrderNo;
                    log.Name = Order.Name;
                    log.Price = Order.Price;
                    log.BusinessType = Logtype.GetBusinesstype("订单异动日志", "零消费退房");
                    log.BusinessDetail = "订单异动日志(零消费退房/房间号:" + Order.RoomNo + ")";
                    log.Bigbusinesstype = log.BusinessType.Substring(0, 2);
                    log.CreateTime = DateTime.Now;
                    BusinessDataAccessFacade.BusinessFacade.UCheckInLogBusiness.SaveUCheckInLog(log);
                }
                // point stays 0 unless ComputeMemberPoint fills it, and that value is what the SMS
                // queue receives.
                int point = 0;
                string memberno = Order.MemberAccNo;

                TMAccrule rule = null;
                // MemberBalance runs for every order, even when memberno is empty, and rule is
                // still null when it is passed here.
                MemberBalance(Order.OrderNo,hotelcode,qlyHotelCode,  memberno,  rule);
                if (!string.IsNullOrWhiteSpace(memberno))
                {
                    rule = GetMemberPointRule(memberno);
                    // Points are computed only when the member's rule has a positive id.
                    if (!string.IsNullOrWhiteSpace(memberno) && rule.Id > 0 && rule.Id != null)
                    {
                        // The last-room linked path cleared No, so it is restored to this order
                        // before points are computed.
                        if (string.IsNullOrWhiteSpace(thAccounts.No))
                        {
                            thAccounts.No = Order.OrderNo;
                        }
                        bool pointisSuccess = ComputeMemberPoint(memberno, thAccounts, out point);
                        thAccounts.CustomAccNo = memberno;
                        if (!pointisSuccess)
                        {
                            // By this point the history has been saved and the live order deleted.
                            // Returning an error code here leaves those writes in place.
                            return Constants.ERROR15;
                        }
                        bool issuccess = InsertMemberPointLog(memberno, Order, thAccounts, point);
                        if (!issuccess)
                        {
                            return Constants.ERROR16;
                        }
                    }
                    // Only postings whose business type matches "YW-SR" are loaded for the
                    // stored-value step.
                    List<THAccounts> thList = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(new THAccounts() { No = Order.OrderNo, HotelCode = hotelcode, BusinessTypeLike = "YW-SR" });
                    if (thList.Any())
                    {
                        float mon = 0;
                        thList.ForEach(p =>
                        {
                            // A case-insensitive prefix match on YWSR_YE picks the stored-value
                            // payments. Each one is applied to the member balance and added up, so
                            // payments of 30 and 20 give mon = 50.
                            if (p.BusinessType.ToLower().StartsWith(Constants.YWSR_YE.ToLower()))
                            {
                                BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.UpdateMemberBalance(memberno, (float)p.Money, "neibu", qlyHotelCode, hotelcode);
                                mon += (float)p.Money;
                            }
                        });
                        TUMember user = BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.SearchUMember(new TUMember() { AccNo = memberno }).FirstOrDefault();
                        // One message is queued with the earned points and the stored-value total,
                        // even when that total is 0.
                        ICreateQueueServcie service = SpringContextHolder<ICreateQueueServcie>.GetObject("CreateSmsQueue");
                        service.CreateMemberConQueue(user, point, mon);
                    }
                }

                // The source fields are copied back onto the caller's Order, because SetOrderByAl
                // and the later calls read OrderSource from it.
                Order.OrderSource = hOrder.OrderSource;
                Order.OrderType = hOrder.OrderType;
                Order.ThirdOrderNo = hOrder.ThirdOrderNo;
                // The audit receives the order as read again before deletion, not the caller's
                // object.
                ZhongHuiOrderAuditing(order);
                ApiPoliceTypeComm apiPoliceTypeComm = SpringContextHolder<ApiPoliceTypeComm>.GetObject("ApiPoliceTypeComm");
                // The police-reporting update is sent with the current time for this order.
                apiPoliceTypeComm.ApiPoliceTypeUpdate(Order,DateTime.Now);
                IHXmlUpdownBusiness cget = SpringContextHolder<IHXmlUpdownBusiness>.GetObject("HXmlUpdownBusiness");
                // The last-room linked path ends here. It skips the housekeeping push, the lock
                // control and the three trailing operations that run on the other path.
                if (isHasMsgRoom)
                {
                    QuartzBusiness.GetInstance().DelJob(Order.OrderNo, hotelcode);
                    // Orders with OrderSource "6" get InState1 "9" before they are sent through
                    // SetOrderByAl.
                    if (Order.OrderSource != null && Order.OrderSource.Equals("6"))
                    {
                        Order.InState1 = "9";
                        cget.SetOrderByAl(Order, hotelcode, qlyHotelCode);
                    }
                    SaveBusiness(Order, hotelcode);
                    return "联房退房成功";
                }
                else
                {
                    if (Order.OrderSource != null && Order.OrderSource.Equals("6"))
                    {
                        Order.InState1 = "9";
                        cget.SetOrderByAl(Order, hotelcode, qlyHotelCode);
                    }
                    // The Quartz job registered under this order number and hotel is removed, and
                    // the same is done on the linked path.
                    QuartzBusiness.GetInstance().DelJob(Order.OrderNo, hotelcode);
                    SaveBusiness(Order, hotelcode);
                    // HouseTx decides whether housekeeping staff get a push message about the
                    // vacated room.
                    bool ishouse = HouseTx();
                    if (!string.IsNullOrWhiteSpace(Order.RoomNo))
                    {
                        if (ishouse)
                        {
                            // The push is addressed to the housekeeping module and reads the
                            // logged-in user's id directly.
                            ChannelManager.Instance.PushNotificationMsg(Order.RoomNo + "号房间已退房", global::MsgPush.Contract.Enums.MsgType.Personal, new List<global::MsgPush.Contract.Enums.Module>() { global::MsgPush.Contract.Enums.Module.Housekeeping }, MELREVIO.Server.Service.Common.User.GetUser().UserId, hotelcode,"无动作");
                        }
                    }
                    //联动物联设备
                    if (Room != null && !string.IsNullOrWhiteSpace(Order.RoomNo))
                    {
                        ThreadStart threadstart = null;
                        string phoneNumber = null;
                        // uOrder is the order as it was before checkout. Its archive number leads
                        // to the guest, whose mobile number is needed for the lock command.
                        if(uOrder!=null)
                        {

                            TUGuest guest=BusinessDataAccessFacade.BusinessFacade.UGuestBusiness.SearchUGuest(new TUGuest() {ArchivesNo = uOrder.ArchivesNo }).FirstOrDefault();
                            if(guest!=null)
                            {
                                phoneNumber = guest.Mobile;
                            }
                        }
                        if(!string.IsNullOrWhiteSpace(phoneNumber))
                        {
                            bool flag=true;
                            MELREVIO.Server.Models.Room.TRRoom room = BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SearchRRoom(new MELREVIO.Server.Models.Room.TRRoom() { RoomCode=Order.RoomCode,HotelCode=hotelcode}).FirstOrDefault();
                            if (room != null)
                            {
                                // The lock is driven only when the room's LockParametert is
                                // exactly "wulian" and the guest has a mobile number.
                                flag = "wulian".Equals(room.LockParametert);
                                if (flag)
                                {
                                    // threadstart is always null at this point, so the lambda is
                                    // always built. It captures the phone number, Order and both
                                    // hotel codes.
                                    if (threadstart == null)
                                    {
                                        threadstart = () =>
                                        {
                                            IRRoomService objR = SpringContextHolder<IRRoomService>.GetObject("RoomService");
                                            objR.ControlLockSync(phoneNumber, Order.RoomNo, qlyHotelCode, hotelcode, "04", "03", "用户退房电话提醒锁");
                                            
                                        };
                                    }
                                    // The lock command runs on a new named thread, so the checkout
                                    // returns without waiting for it. Exceptions thrown inside
                                    // that thread do not reach this method's catch.
                                    Thread thread = new Thread(threadstart) { Name = "物联退房" };
                                    thread.Start();
                                }
                                
                            }
                        }
                      
                    }
                    // These three follow-up operations run only on the ordinary path, after the
                    // order has already been archived and deleted.
                    OperaRegisterRoom(Order, hostname, Room);
                    OperaItvSystemRoom(Order, hostname, Room);

                    OperationPrecess(Order, hostname);
                    return "退房成功";
                }
            }
            catch (Exception ex)
            {
                // Callers receive a new Exception carrying only the message. The original
                // exception type and stack trace are not attached as an inner exception.
                throw new Exception(ex.Message);
            }
        }

        
    }
}
