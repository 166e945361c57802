/*
 * Handles several hotel back-office operations: closing a no-show reservation and moving its order
 * deposits into security deposits, reversing a member's recharge, message storage, and account
 * book maintenance with name uniqueness checks. The no-show and undo paths read the current
 * operator through User.GetUser and the open shift (Whether = 0) through HShiftBusiness, then
 * write their rows through BusinessFacade business objects. SaveNoShow runs in a fixed order:
 * order relation row, reservation and room states, the passed settlement entries, and finally the
 * deposit transfer pairs. Message and account book methods mostly pass straight to the matching
 * business object, adding only hotel scoping or duplicate-name checks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using MELREVIO.Server.Service.Hotel;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Service.Common;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.Service.Hotel.Impl
{
    public partial class HotelService : BaseService, IBankAccountService, IDeptService, IEmplService,IUserService,
                                IUserHotelService, IPermissionService, IRoleService, IRolePermService,IUserRoleService,IHotelService,
                                IHLinkService, IUpdateLogService, ISysConstantService, IThStandardService,IHAccounts,IHBusinessService,
                                IHBusinessRemarkService,IHSettlementService,IHShiftService,IHModuleConstService,IHCheckinAnalysisByGuestService,IHUnitAccountService,
                                IHXmlUpdownService, IGetServerTime, ISysHzService, IHBillNoMaintenanceService, IHBillRelatedService, IHPrintHistoryService,IHMessageService,IHInvoiceRecordsService, 
                                IHEventMainService ,IHEventPointExchRoomLogService, IHGuestcontrolService, IHCheckinAnalysisByRoomtypeService, IHCheckinAnalysisbyStandandServive, IHAccountBookService
    {
        #region 酒店父类服务主要调用接口

        #region 未到预定
        /// <summary>
        /// 未到预定
        /// </summary>
        public string SaveNoShow(List<THAccounts> hAccounts, string orderNo)
        {
            //保存流水(结算没有  订金有  （预定转订金）)
            try
            {
                // A null or empty list skips everything, including the reservation and room state
                // changes, and the method still returns SUCCESS.
                if (hAccounts != null && hAccounts.Count > 0)
                {
                    //获取酒店
                    string hotelCode = hAccounts.First().HotelCode;
                    //获取当前操作员
                    THUser tUser = MELREVIO.Server.Service.Common.User.GetUser();
                    // The hotel code comes from the first entry only; when it is blank the
                    // operator's hotel is used, and every row written below carries this one code.
                    if (string.IsNullOrEmpty(hotelCode))
                    {
                        hotelCode = tUser.HotelCode;
                    }
                    string userId = tUser.UserId;
                    //获取当前班次号
                    string classNo = BusinessFacade.HShiftBusiness.SearchHShift(new THShift() { Hotelcode = hotelCode, Whether = 0 }, null).FirstOrDefault().No;
                    //增加订单号关联流水
                    string relaCode = BusinessFacade.SerialNoBusiness.GetSerialNo(MELREVIO.Server.Common.Constants.DDGX);
                    // Records an order relation row under a fresh DDGX serial number, stamped with
                    // the current shift and operator; it is written before the reservation lookup,
                    // so a failure further down leaves this row in place.
                    BusinessFacade.UOrderRelaBusiness.SaveUOrderRela(new Models.User.TUOrderRela()
                    {
                        RelaCode = relaCode,
                        OrderNo = orderNo,
                        InvoicState = "3",
                        InState = "2",
                        InvoicTime = System.DateTime.Now,
                        InvoicShift = classNo,
                        InvoicCreater = userId,
                        Hotelcode = hotelCode
                    });
                    //修改预定信息
                    MELREVIO.Server.Service.User.IUReserveService service = MELREVIO.Server.Core.Common.SpringContextHolder<MELREVIO.Server.Service.User.IUReserveService>.GetObject("UserService");
                    // First() throws InvalidOperationException when no reservation has this order
                    // number, which aborts the method before any state is changed.
                    var reserve = service.SearchUReserve(new Models.User.TUReserve() { OrderNo = orderNo }).First();
                    // Sets the reservation's State to "3" by order number, passing only those two
                    // fields.
                    service.UpdateorAddUReserve(new Models.User.TUReserve() { OrderNo = orderNo, State = "3" });

                    //修改订单房间信息 状态：已结束
                    var roomList = BusinessFacade.UReserveRoomBusiness.QueryUReserveRoomJob(new Models.User.TUReserveRoom() { MainOrderNo = orderNo });
                    // Both user services are resolved from the Spring context under the object
                    // name "UserService".
                    MELREVIO.Server.Service.User.IUReserveRoomService roomService = MELREVIO.Server.Core.Common.SpringContextHolder<MELREVIO.Server.Service.User.IUReserveRoomService>.GetObject("UserService");
                    // Each room under the main order gets State "4" (marked ended in the comment
                    // above) and is saved with its own update call.
                    if (roomList.Count > 0)
                    {
                        foreach (var room in roomList)
                        {
                            room.State = "4";
                            roomService.UpdateorAddUReserveRoom(room);
                        }
                    }

                    //结算流水
                    foreach (THAccounts acc in hAccounts)
                    {
                        // Entries are routed by BusinessType prefix; an entry matching none of the
                        // three prefixes is not saved, and a null BusinessType throws
                        // NullReferenceException here. Collection entries are saved with an empty
                        // TUMember.
                        if (acc.BusinessType.StartsWith("YW-JS-SK"))
                        {
                            this.SaveCollectionHAccounts(acc, new Models.User.TUMember());
                        }
                        //退款
                        else if (acc.BusinessType.StartsWith("YW-JS-TK"))
                        {
                            this.SaveRefundHAccounts(acc);
                        }
                        else if (acc.BusinessType.StartsWith("YW-SR-FF"))
                        {
                            this.SaveHAccounts(acc);
                        }
                    }
                    //订金转押金
                    List<THAccounts> d = BusinessFacade.HAccountsBusiness.SearchHAccounts(new THAccounts() { No = orderNo, BusinessTypeLike = "YW-JS-DJ" });
                    //现金
                    List<THAccounts> cashList = d.Where(p => p.BusinessType == "YW-JS-DJ-XJ").ToList();
                    //银行卡
                    List<THAccounts> cardList = d.Where(p => p.BusinessType == "YW-JS-DJ-YHK").ToList();
                    //预授权
                    List<THAccounts> ysqList = d.Where(p => p.BusinessType == "YW-JS-DJ-YSQ").ToList();
                    // Totals are kept per payment method so each one can be transferred with its
                    // own business type and payment method.
                    float cashAmount = 0;
                    float bankAmount = 0;
                    float ysqAmount = 0;
                    float amount = 0;
                    // A null Money counts as 0. Example: cash rows of 200 and -50 and one card row
                    // of 300 give cashAmount 150, bankAmount 300, ysqAmount 0, amount 450.
                    cashList.ForEach(p => cashAmount += p.Money ?? 0);
                    cardList.ForEach(p => bankAmount += p.Money ?? 0);
                    ysqList.ForEach(p => ysqAmount += p.Money ?? 0);
                    amount = cashAmount + bankAmount + ysqAmount;
                    //保存押金和退订金流水
                    if (amount > 0)
                    {
                        // Each method with a positive total writes a pair: a positive YJ row and a
                        // negative DJ row of the same amount, so the order deposit for that method
                        // nets to zero. With cashAmount 150 this saves +150 as YW-JS-YJ-XJ and
                        // -150 as YW-JS-DJ-XJ. A method whose total is zero or negative is skipped
                        // even when amount is positive.
                        if (cashAmount > 0)
                        {
                            //由订金转押金
                            THAccounts accInto = new THAccounts()
                            {
                                HotelCode = hotelCode,
                                No = orderNo,
                                RoomNo = null,
                                BusinessType = "YW-JS-YJ-XJ",
                                BusinessDetail = "现金订金转入现金押金",
                                Money = cashAmount,
                                SerialNo = BusinessFacade.SerialNoBusiness.GetSerialNo("YJ"),
                                Num = 1,
                                ClassNo = classNo,
                                Creater = userId,
                                PaymentMethod = "ZFFS-XJ",
                                RoomCode = null
                            };
                            //订金转出
                            THAccounts accOut = new THAccounts()
                            {
                                HotelCode = hotelCode,
                                No = orderNo,
                                RoomNo = null,
                                BusinessType = "YW-JS-DJ-XJ",
                                BusinessDetail = "现金订金转出现金押金",
                                Money = -cashAmount,
                                SerialNo = BusinessFacade.SerialNoBusiness.GetSerialNo("YJ"),
                                Num = 1,
                                ClassNo = classNo,
                                Creater = userId,
                                PaymentMethod = "ZFFS-XJ",
                                RoomCode = null
                            };
                            // The two rows are saved by separate calls, the inbound row first, and
                            // each carries its own serial number drawn under the "YJ" prefix.
                            BusinessFacade.HAccountsBusiness.SaveHAccounts(accInto);
                            BusinessFacade.HAccountsBusiness.SaveHAccounts(accOut);
                        }
                        // Same transfer pair as the cash case, for bank card deposits with payment
                        // method ZFFS-YHK.
                        if (bankAmount > 0)
                        {
                            //由订金转押金
                            THAccounts accInto = new THAccounts()
                            {
                                HotelCode = hotelCode,
                                No = orderNo,
                                RoomNo = null,
                                BusinessType = "YW-JS-YJ-YHK",
                                BusinessDetail = "银行卡订金转入银行卡押金",
                                Money = bankAmount,
                                SerialNo = BusinessFacade.SerialNoBusiness.GetSerialNo("YJ"),
                                Num = 1,
                                ClassNo = classNo,
                                Creater = userId,
                                PaymentMethod = "ZFFS-YHK",
                                RoomCode = null
                            };
                            //订金转出
                            THAccounts accOut = new THAccounts()
                            {
                                HotelCode = hotelCode,
                                No = orderNo,
                                RoomNo = null,
                                BusinessType = "YW-JS-DJ-YHK",
                                BusinessDetail = "银行卡订金转出银行卡押金",
                                Money = -bankAmount,
                                SerialNo = BusinessFacade.SerialNoBusiness.GetSerialNo("YJ"),
                                Num = 1,
                                ClassNo = classNo,
                                Creater = userId,
                                PaymentMethod = "ZFFS-YHK",
                                RoomCode = null
                            };
                            BusinessFacade.HAccountsBusiness.SaveHAccounts(accInto);
                            BusinessFacade.HAccountsBusiness.SaveHAccounts(accOut);
                        }
                        // Same transfer pair again, for pre-authorisation deposits with payment
                        // method ZFFS-YSQ.
                        if (ysqAmount > 0)
                        {
                            //由订金转押金
                            THAccounts accInto = new THAccounts()
                            {
                                HotelCode = hotelCode,
                                No = orderNo,
                                RoomNo = null,
                                BusinessType = "YW-JS-YJ-YSQ",
                                BusinessDetail = "预授权订金转入预授权押金",
                                Money = ysqAmount,
                                SerialNo = BusinessFacade.SerialNoBusiness.GetSerialNo("YJ"),
                                Num = 1,
                                ClassNo = classNo,
                                Creater = userId,
                                PaymentMethod = "ZFFS-YSQ",
                                RoomCode = null
                            };
                            //订金转出
                            THAccounts accOut = new THAccounts()
                            {
                                HotelCode = hotelCode,
                                No = orderNo,
                                RoomNo = null,
                                BusinessType = "YW-JS-DJ-YSQ",
                                BusinessDetail = "预授权订金转出预授权押金",
                                Money = -ysqAmount,
                                SerialNo = BusinessFacade.SerialNoBusiness.GetSerialNo("YJ"),
                                Num = 1,
                                ClassNo = classNo,
                                Creater = userId,
                                PaymentMethod = "ZFFS-YSQ",
                                RoomCode = null
                            };
                            BusinessFacade.HAccountsBusiness.SaveHAccounts(accInto);
                            BusinessFacade.HAccountsBusiness.SaveHAccounts(accOut);
                        }
                    }
                }
                // SUCCESS is returned both after a full run and when no entries were passed.
                return MELREVIO.Server.Common.Constants.SUCCESS;


            }
            catch (Exception e)
            {
                // The exception is rethrown unchanged with its stack; rows already saved above are
                // not reverted by this method.
                throw;
            }
        }
        #endregion
        #endregion

        #region 会员撤销

        /// <summary>
        /// Reverses a member's recharge for one order: sums the unreversed rows (Red == 0) by
        /// ClassNo prefix into recharge and present amounts, subtracts them from the member's
        /// totals, writes a negating row for each unreversed entry, then marks every row of the
        /// order with Red = 1.
        /// </summary>
        public string SaveUndoCharge(string orderNo)
        {
            try
            {
                List<THUnitAccount> hUnitAccountsList = BusinessFacade.HUnitAccountBusiness.SearchHUnitAccount(new THUnitAccount()
                {
                    OrderNo = orderNo
                });
                // With no unit account rows for the order, nothing is changed and SUCCESS is
                // returned.
                if (hUnitAccountsList.Count > 0)
                {
                    // The sums are nullable, so a null Money on any matched row makes its sum
                    // null, and every member field computed from that sum becomes null too.
                    float? presentMoney = 0;
                    float? rechargeMoney = 0;
                    // Red == 0 keeps rows already reversed out of the totals; a row with a null
                    // ClassNo throws in StartsWith.
                    hUnitAccountsList.Where(x => x.ClassNo.StartsWith(MELREVIO.Server.Common.Constants.HUNITACCOUNTTYPEPREFIX) && x.Red == 0)
                        .ToList().ForEach(s => rechargeMoney += s.Money);
                    hUnitAccountsList.Where(x => x.ClassNo.StartsWith(MELREVIO.Server.Common.Constants.HUNITACCOUNTTYPEPRESENTPREFIX) && x.Red == 0)
                        .ToList().ForEach(s => presentMoney += s.Money);
                    // Only the first row's CustomAcc is used to find the member.
                    string customAcc = hUnitAccountsList.First().CustomAcc;   
                    List<Models.User.TUMember> userList = BusinessFacade.UMemberBusiness.SearchUMember(new Models.User.TUMember() { AccNo = customAcc});
                    // If no member matches, nothing is reversed and SUCCESS is still returned.
                    if (userList.Count > 0)
                    {
                        string hotelCode = userList[0].HotelCode;
                        // First() throws when the member's hotel is not found.
                        string qlyHotelCode = BusinessFacade.HHotelBusiness.SearchHHotel(new Models.Hotel.THHotel() { HotelCode = hotelCode }).First().QlyHotelCode;
                        // Example: TotalRecharge 1000, Present 100, TotalMoney 1100, Overage 800,
                        // ConsumeMoney 300 with recharge 500 and present 50 become 500, 50, 550,
                        // 250 and -250.
                        bool isOk = BusinessFacade.UMemberBusiness.UpdateUMember(
                            new Models.User.TUMember()
                            {
                                Id = userList[0].Id,
                                TotalRecharge = userList[0].TotalRecharge - rechargeMoney,
                                Present = userList[0].Present - presentMoney,
                                TotalMoney = userList[0].TotalMoney - rechargeMoney - presentMoney,
                                Overage = userList[0].Overage - rechargeMoney - presentMoney,
                                ConsumeMoney = userList[0].ConsumeMoney - rechargeMoney - presentMoney
                            }, qlyHotelCode, hotelCode);
                        if (isOk)
                        {
                            //该班次号
                            foreach (THUnitAccount acc in hUnitAccountsList.Where(x => x.Red == 0).ToList())
                            {
                                // The operator and the open shift are looked up again on each
                                // iteration; the shift always uses the hotel of the first row.
                                string userId = MELREVIO.Server.Service.Common.User.GetUser().UserId;
                                string classNo = BusinessFacade.HShiftBusiness.SearchHShift(new THShift() { Hotelcode = hUnitAccountsList[0].HotelCode, Whether = 0 }, null).FirstOrDefault().No;
                                //插入反冲记录
                                THUnitAccount acc1 = new THUnitAccount();
                                // acc1 now refers to the same object as acc, so the fields set
                                // below change the listed row itself; the freshly created
                                // THUnitAccount is discarded.
                                acc1 = acc;
                                // Clearing Id sends the row to SaveHUnitAccount as a new record
                                // carrying the current shift, operator and time.
                                acc1.Id = null;
                                acc1.ClassNo = classNo;
                                acc1.Creater = userId;
                                acc1.Time = DateTime.Now;
                                // The amount is negated, so a 500 top-up is saved as -500.
                                acc1.Money = 0 - acc.Money;
                                acc1.Remark = "会员撤销充值";
                                BusinessFacade.HUnitAccountBusiness.SaveHUnitAccount(acc1);
                            }
                            // The rows are searched again after the inserts so the new negating
                            // rows are fetched along with the originals and all of them are
                            // marked.
                            List<THUnitAccount> hUnitAccountsListRed = BusinessFacade.HUnitAccountBusiness.SearchHUnitAccount(new THUnitAccount()
                            {
                                OrderNo = orderNo
                            });
                            if (hUnitAccountsListRed.Count > 0)
                            {
                                foreach (THUnitAccount acc in hUnitAccountsListRed)
                                {
                                    // Each update passes only Id and Red = 1, so a later undo of
                                    // the same order finds no Red == 0 rows and changes no totals.
                                    BusinessFacade.HUnitAccountBusiness.UpdateHUnitAccount(
                                        new THUnitAccount()
                                        {
                                            Id = acc.Id,
                                            Red = 1
                                        });
                                }
                            }
                        }
                        else
                        {
                            // ERROR0 is returned when the member update reports failure; no
                            // negating rows have been written at that point.
                            return MELREVIO.Server.Common.Constants.ERROR0;
                        }
                    }
                }
                return MELREVIO.Server.Common.Constants.SUCCESS;
            }
            catch (Exception e)
            {
                // Rethrown unchanged; earlier writes are not reverted here.
                throw;
            }
        }
        #endregion

        #region 留言
        /// <summary>
        /// Searches are limited to the operator's hotel by overwriting the caller's HotelCode on
        /// the passed object.
        /// </summary>
        public List<THMessage> SearchHMessage(THMessage hMessage)
        {
            string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
            hMessage.HotelCode = hotelCode;
            return BusinessFacade.HMessageBusiness.SearchHMessage(hMessage);
        }

        /// <summary>
        /// Unlike the search, delete, update and save pass the message straight through without
        /// setting HotelCode.
        /// </summary>
        public bool DeleteHMessage(THMessage hMessage)
        {
            return BusinessFacade.HMessageBusiness.DeleteHMessage(hMessage);
        }

        public bool UpdateHMessage(THMessage hMessage)
        {
            return BusinessFacade.HMessageBusiness.UpdateHMessage(hMessage);
        }

        public bool SaveHMessage(THMessage hMessage)
        {
            return BusinessFacade.HMessageBusiness.SaveHMessage(hMessage);
        }
        #endregion

        #region 重写账簿的实现
        // 修改账簿名字要去重
        public bool UpdateHAccountBook(THAccountBook hMessage)
        {
            // The duplicate-name check runs only when a name is supplied; an update with a null
            // name goes straight through.
            if (hMessage.AccountBookName != null)
            {
                THAccountBook par = new THAccountBook();
                par.AccountBookName = hMessage.AccountBookName;
                // This check uses SearchHAccountBookNew, while insert uses SearchHAccountBook.
                IList<THAccountBook> ListIds = BusinessFacade.HAccountBookBusiness.SearchHAccountBookNew(par, null);//修改账簿名称是否重复
                // The book being updated is excluded, so keeping its own name passes. Example:
                // renaming Id 5 to "A" while Id 7 is named "A" returns false without updating.
                var ListIdsClo = ListIds.Where(x => x.Id != hMessage.Id).ToList();
                if (ListIdsClo.Count > 0)
                {
                    return false;
                }
                else
                {
                    return BusinessFacade.HAccountBookBusiness.UpdateHAccountBook(hMessage);
                }
            }
            else
            {
                return BusinessFacade.HAccountBookBusiness.UpdateHAccountBook(hMessage);
            }
        }

        /// <summary>
        /// Passes straight through with no duplicate-name check.
        /// </summary>
        public bool UpdateTHAccountBookNew(THAccountBook hMessage)
        {
            return BusinessFacade.HAccountBookBusiness.UpdateTHAccountBookNew(hMessage);
        }

        //插入
        public bool InsertHAccountBook(THAccountBook hMessage)
        {
            // The search filters on the name alone; any result makes the insert return false
            // without writing.
            THAccountBook par = new THAccountBook();
            par.AccountBookName = hMessage.AccountBookName;
            IList<THAccountBook> ListIds = BusinessFacade.HAccountBookBusiness.SearchHAccountBook(par, null);
            if (ListIds.Count > 0)
            {
                return false;
            }
            else
            {
                return BusinessFacade.HAccountBookBusiness.InsertHAccountBook(hMessage);
            }

        }

        public bool DeleteHAccountBook(THAccountBook hMessage)
        {
            return BusinessFacade.HAccountBookBusiness.DeleteHAccountBook(hMessage);
        }

        /// <summary>
        /// A null pageUtil returns the unpaged list with a null pageUtil on the result.
        /// </summary>
        public Page<THAccountBook> SearchHAccountBook(THAccountBook hMessage, PageUtil pageUtil)
        {
            try
            {
                Page<THAccountBook> p = new Page<THAccountBook>();
                p.List = BusinessFacade.HAccountBookBusiness.SearchHAccountBook(hMessage, pageUtil);
                if (pageUtil != null)
                {
                    // The total count comes from running the same search again without paging and
                    // counting the rows, so a paged call makes two queries.
                    pageUtil.setTotalCount(BusinessFacade.HAccountBookBusiness.SearchHAccountBook(hMessage, null).Count);
                }
                p.pageUtil = pageUtil;
                return p;
            }
            catch (Exception e)
            {
                // Only the message is carried into the new exception; the original type and stack
                // trace are not kept.
                throw new Exception(e.Message);
            }
        }
        #endregion
    }
}
