/*
 * Handles a walk-out checkout, where a guest leaves without settling the bill, and returns a
 * status string. It first checks the group and linked-room rules. It then marks the linked order
 * relation as walked out and unsettled, and posts any pending self-service charge. Next it copies
 * the order into history with a recalculated stay length, deletes the live order, closes a pending
 * reservation and sets the room to VD. Only when the room update reports success does it write a
 * checkout log, remove the order's scheduled job and push the departure to the police interface.
 * Every exception is rethrown as a new Exception that carries only the original message.
 */
using System;
using Quartz;
using System.Linq;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Collections.Generic;
using MELREVIO.Server.Models;
using MELREVIO.Server.Common;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.DataAccess;
using MELREVIO.Server.Service.Common;
using System.ServiceModel;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Service.Jobs;
using MELREVIO.Server.Service.Room;
using MELREVIO.Server.Core.Common;
using MELREVIO.Server.Service.AutoCharging;
using Constants = MELREVIO.Server.Common.Constants;


namespace MELREVIO.Server.Service.Hotel.Impl
{
    /// <summary>
    /// 酒店项目系统服务类
    /// </summary>
    public partial class HotelService : BaseService, IBankAccountService, IDeptService, IEmplService, IUserService, IUserHotelService, IPermissionService
        , IRoleService, IRolePermService, IUserRoleService, IHotelService, IHLinkService, IUpdateLogService, ISysConstantService, IThStandardService, IHAccounts, IHBusinessService
        , IHBusinessRemarkService, IHSettlementService, IHShiftService, IHModuleConstService, IHCheckinAnalysisByGuestService, IHUnitAccountService, IHXmlUpdownService, IGetServerTime
        , ISysHzService, IHBillNoMaintenanceService, IHBillRelatedService, IHPrintHistoryService, IHMessageService, IHInvoiceRecordsService, IHEventMainService, IHEventPointExchRoomLogService, IHGuestcontrolService
        , IHCheckinAnalysisByRoomtypeService, IHCheckinAnalysisbyStandandServive, IHAccountBookService
    {

        #region  Service  Client

        /// <summary>
        /// Returns Constants.SUCCESS or Constants.ERROR0, or a Chinese message when a group or
        /// linked-room rule blocks the walk-out; uOrderRela supplies the relation code, reason and
        /// group mark, and historyOrder supplies only the room charge and other amounts.
        /// </summary>
        public string SaveGoInvoic(TUOrderRela uOrderRela, TUOrder Order, TRRoom Room, TUHistoryOrder historyOrder)
        {
            string returnFlag = null;
            try
            {

                // When the order carries no hotel code, the current user's hotel is used for every
                // later lookup and update.
                string hotelcode = Order.Hotelcode;
                if (string.IsNullOrEmpty(hotelcode))
                {
                    hotelcode = Common.User.GetUser().HotelCode;
                }
                #region 根据联房号脱订单关系

                TUOrderRela tOrderRela = new TUOrderRela();
                tOrderRela.Hotelcode = hotelcode;
                tOrderRela.RelaCode = uOrderRela.RelaCode;
                tOrderRela.GoWhy = uOrderRela.GoWhy;
                // First() throws when no hotel matches; the hotel's QlyHotelCode is needed later
                // by the history save and the order delete.
                THHotel hotel = BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = hotelcode }).First();
                string qlyhotelCode = hotel.QlyHotelCode;
                // A null GroupMark skips both group checks and goes straight to the walk-out.
                if (uOrderRela.GroupMark != null)
                {
                    if (uOrderRela.GroupMark.Equals("2"))
                    {
                        returnFlag = "团队无走结操作";
                        return returnFlag;
                    }
                    else if (uOrderRela.GroupMark.Equals("1"))
                    {
                        // The search object now holds this hotel, relation code, reason and
                        // InState "3"; more than one match refuses the walk-out, so two matching
                        // rooms block it while one lets it proceed.
                        tOrderRela.InState = "3";
                        List<TUOrderRela> list = BusinessFacade.UOrderRelaBusiness.SearchUOrderRela(tOrderRela);
                        if (list.Count > 1)
                        {
                            returnFlag = "联房走结：不是最后一间不能走结";
                            return returnFlag;
                        }
                    }
                }


                // The same object is reused, so InState "3" from the check above is overwritten
                // before the relation is updated by its code.
                tOrderRela.InvoicState = Constants.JZZT0;//未结账
                tOrderRela.InState = Constants.RZZT4; //已走结
                bool isSuccess = BusinessFacade.UOrderRelaBusiness.UpdateUOrderRela_code(tOrderRela);
                if (!isSuccess)
                {
                    returnFlag = Constants.ERROR0;
                    return returnFlag;
                }
                #endregion

                #region 将总订单表数据移到历史订单表中

                // 班次
                THShift shift = new THShift();
                shift.Hotelcode = hotelcode;
                shift.Whether = 0;
                List<THShift> shiftlist = BusinessFacade.HShiftBusiness.SearchHShift(shift);
                // shiftlist[0] throws when no shift has Whether 0; the first such shift's number
                // is stored as the checkout shift.
                string outShift = shiftlist[0].No;

                // 订单类型
                TUOrder ord = BusinessFacade.UOrderBusiness.SearchUOrder(new TUOrder { OrderNo = Order.OrderNo, Hotelcode = hotelcode }).First();
                // When Cancel_Auto is "yes", the self-service charge lookup is skipped entirely.
                if (!"yes".Equals(Order.Cancel_Auto))//不是订房扣预付取消自动挂账
                {
                    // 是否存在此单自助挂账消费
                    IAutoChargingService autoService = SpringContextHolder<IAutoChargingService>.GetObject("AutoChargingService");
                    THAccounts account = autoService.GetAutoChargingAccount(Order.OrderNo, hotelcode);
                    if (null != account)
                    {
                        BusinessFacade.HAccountsBusiness.SaveHAccounts(account);
                    }
                }

                // 订单
                TUOrder order = BusinessFacade.UOrderBusiness.SearchUOrder(new TUOrder { OrderNo = Order.OrderNo }).FirstOrDefault();
                // 历史订单
                TUHistoryOrder historyOrderNew = new TUHistoryOrder();
                historyOrderNew.CheckInno = Order.OrderNo;
                historyOrderNew.Roomcharge = historyOrder.Roomcharge;
                historyOrderNew.Other = historyOrder.Other;
                historyOrderNew.Outorder = outShift;
                historyOrderNew.Outoperator = Common.User.GetUser().UserId;
                historyOrderNew.OrderSource = ord.OrderSource;
                historyOrderNew.OrderType = ord.OrderType;
                historyOrderNew.ThirdOrderNo = ord.ThirdOrderNo;
                historyOrderNew.Days = order.Days; //增加历史订单中的缺少的入住天数
                // When the guest leaves before the due date, whole elapsed days since check-in
                // replace the stored Days. For example, a check-in 23 hours ago gives 0, which
                // becomes 1, and 3 days 5 hours gives 3.
                if (order.DueCheckOutTime.Value.Date > DateTime.Now.Date)
                { //预离时间大于走结时间则按实际入住天数计算，不足一天按一天
                    int checkOut = DateTime.Now.Subtract(order.CheckInTime.Value).Days;
                    historyOrderNew.Days = checkOut == 0 ? 1 : checkOut;
                }
                // A stored zero also becomes 1, while a null Days stays null.
                historyOrderNew.Days = (historyOrderNew.Days) == 0 && (historyOrderNew.Days) != null ? 1 : historyOrderNew.Days;
                BusinessFacade.UHistoryOrderBusiness.SaveUHistoryOrder_into(historyOrderNew, qlyhotelCode, hotelcode, 1);
                // 移除客人订单记录
                BusinessFacade.UOrderBusiness.DeleteUOrder(Order, qlyhotelCode, hotelcode);

                //查询出未办理的订房订单
                List<TUReserveRoom> listReserve = new List<TUReserveRoom>();
                // Only the first reservation returned for this order number is set to State "3".
                listReserve = BusinessFacade.UReserveRoomBusiness.QueryUReserveRoomJob(new TUReserveRoom { OrderNo = Order.OrderNo });
                if (listReserve.Count > 0)
                {
                    //修改订房订单为已走结
                    BusinessFacade.UReserveRoomBusiness.UpdateUReserveRoom(new TUReserveRoom { Id = listReserve.First().Id, State = "3" });
                }

                #endregion




                #region 将客房表状态修改
                TRRoom tr = new TRRoom();
                tr.RoomCode = Order.RoomCode;
                tr.RoomStateCode = Constants.VD;  //走结状态后房间状态为 VD
                // Clears the room's service state together with setting the VD state.
                tr.RoomServiceStateCode = "";
                IRRoomService _roomServiceObj = SpringContextHolder<IRRoomService>.GetObject("RoomService");
                string roomEntity = _roomServiceObj.UpdateRRoom_code(tr);
                // By this point the relation update, history move and order delete have already
                // run; a failed room update still returns ERROR0 without the log, job removal or
                // police push.
                if (roomEntity.Equals(Constants.SUCCESS))
                {
                    #region   保存退房日志记录
                    try
                    {
                        #region 退房日志
                        TUCheckInLog tcheckinLog = new TUCheckInLog();
                        tcheckinLog.HotelCode = hotelcode;
                        THUser user = Common.User.GetUser();
                        tcheckinLog.Ip = user.Ip;
                        tcheckinLog.Creater = user.Name;
                        tcheckinLog.RoomNo = Order.RoomNo;
                        tcheckinLog.OrderNo = Order.OrderNo;
                        tcheckinLog.Name = Order.Name;
                        tcheckinLog.Price = Order.Price;
                        tcheckinLog.BusinessType = Logtype.GetBusinesstype("退房日志", "走结");
                        tcheckinLog.BusinessDetail = "退房日志(走结/原因：" + uOrderRela.GoWhy + "/房间号:" + Order.RoomNo + ")";
                        // The first two characters of the business type are used as the broad
                        // category; Substring throws if the type is shorter than two characters.
                        tcheckinLog.Bigbusinesstype = tcheckinLog.BusinessType.Substring(0, 2);
                        tcheckinLog.CreateTime = DateTime.Now;
                        BusinessFacade.UCheckInLogBusiness.SaveUCheckInLog(tcheckinLog);
                        #endregion
                    }
                    catch (System.Exception e)
                    {
                        // A logging failure aborts the rest of the success branch, and the outer
                        // catch rethrows it again.
                        throw new Exception("保存退房日志的走结日志的时候出错：" + e.Message);
                    }
                    #endregion

                    #region 如果有自动退房则相应的自动退房job
                    // Removes any scheduled job registered under this order number and hotel code,
                    // so an automatic checkout cannot fire for an order that no longer exists.
                    QuartzBusiness.GetInstance().DelJob(Order.OrderNo, hotelcode);
                    #endregion

                    #region  推送公安数据
                    ApiPoliceTypeComm _apiPoliceTypeComm = SpringContextHolder<ApiPoliceTypeComm>.GetObject("ApiPoliceTypeComm");
                    // The current time is sent as the departure time.
                    _apiPoliceTypeComm.ApiPoliceTypeUpdate(Order, DateTime.Now);
                    #endregion
                    returnFlag = Constants.SUCCESS;
                    return returnFlag;
                }
                else
                {
                    returnFlag = Constants.ERROR0;
                    return returnFlag;
                }
                #endregion
            }
            catch (Exception e)
            {
                // Only the message survives; the original exception type and inner exception are
                // not kept.
                throw new Exception(e.Message);
            }

        }
        #endregion

    }
    
}
