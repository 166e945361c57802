/*
 * Runs checkout from the front-desk accounts view model and then prints a detailed bill. CheckOut
 * takes the passed order or the current AccountsOrders, checks permission, the room service state
 * and the door card clearing, and then builds the relation, order, room and history records for
 * HotelConnect.SaveOut. The exact reply text from SaveOut decides what follows. Possible steps are
 * refreshing the room state, calling QunarCheckOut, marking list entries as out, recalculating
 * totals, printing through PrintMXZD and closing the matching window. PrintMXZD collects the
 * account rows for an order, relation code or custom account, totals them by business type code
 * and sends the print model to the "MXZD" template.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.ViewModelBase;
using Model.HotelService;
using Common.Control;
using System.Windows;
using Common.Event;
using System.Windows.Controls;
using Model.UserModels;
using log4net;
using Telerik.Windows.Controls;
using Common.Print;
using Model.UserService;
using GalaSoft.MvvmLight.Messaging;
using Common;
using PrintDocument.PrintModel;
using Model.RoomService;
using Model.HotelModels;
using Model.ServiceConnect;


namespace Reception.ViewModel
{
    public partial class AccountsProcessVm : BaseViewModel
    {
        /// <summary>
        /// 退房
        /// </summary>
        /// <param name="accOrder"></param>
        ///  <param name="isHasOKRoom">是否强制退房</param>
        void CheckOut(AccountsOrder _accOrder = null, bool isHasOKRoom = false)
        {
            var uOrderRela = new Model.UserService.TUOrderRela();
            var accOrder = new AccountsOrder();
            // A null argument means the order currently shown in the view model is checked out.
            if (_accOrder == null)
            {
                accOrder = AccountsOrders;
            }
            else
            {
                accOrder = _accOrder;
            }

            var search_hroom = new Model.RoomService.TRRoom
            {
                _room_code = accOrder._room_code,
                _hotel_code = User.GetHotel()._hotel_code
            };

            // FirstOrDefault is dereferenced on the next line, so the room must exist for this
            // hotel.
            var roomInfo = RoomConnect.SearchRRoom(search_hroom).FirstOrDefault();
            // Only the room's current state code is sent to SaveOut in this room object.
            var hroom = new Model.RoomService.TRRoom();
            hroom._room_state_code = roomInfo._room_state_code;

            // The permission check runs only when no order was passed in. In that case, an Ff
            // value of zero or less on a non-main order needs authority TSQX0021, and a refusal
            // ends checkout with no message.
            if (_accOrder==null)
            {
                var zsk = accOrder.Ff;
                if (zsk <= 0 && zsk!=null &&accOrder.MainMark!="1")
                {
                    if (!User.VerifyAuthority(Constants.TSQX0021))
                    {
                        return;
                    }
                }
            }

            // When the housekeeping setting is on, a non-main order can check out only if the
            // room's service state is ROOM_CHK_OK.
            if (accOrder.MainMark != "1" && HousekeepSetControl.SearchHouseSet() && roomInfo._room_service_state_code != "ROOM_CHK_OK")
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "该房间是非OK状态,不允许退房!" });
                return;
            }

            //添加退房清卡判断
            bool ifSuccess = DoorLockProcess.ClearCardBeforeCheckOut(accOrder._room_no, accOrder._check_in_time, accOrder._due_check_out_time);
            // Door card clearing happens before anything is saved, so a failure here leaves the
            // order and the room unchanged.
            if (!ifSuccess)
            {
                return;
            }
            uOrderRela._rela_code = accOrder.RelaCode;
            uOrderRela._group_mark = accOrder.GroupMark;
            var uorder = new Model.UserService.TUOrder();
            uorder._order_no = accOrder._order_no;
            uorder._room_no = accOrder._room_no;
            uorder._room_code = accOrder._room_code;
            uorder._member_acc_no = accOrder._member_acc_no;
            uorder._name = accOrder.Name;
            uorder._unit_acc_no = accOrder._unit_acc_no;
            // The room number is assigned a second time with the same value.
            uorder._room_no = accOrder._room_no;
            uorder._check_in_time = accOrder._check_in_time;
            uorder._due_check_out_time = accOrder._due_check_out_time;
            uorder._price = accOrder._price;
            uorder._remark = accOrder._remark;
            uorder._standard_type = accOrder._standard_type;
            uorder._standard= accOrder._standard;
            uorder._medi_code = accOrder._medi_code;
            uorder._order_source = accOrder._order_source;
            uorder._order_type = accOrder._order_type;
            uorder._cancel_auto = accOrder._cancel_auto;

            var historyOrder = new Model.UserService.TUHistoryOrder();
            // Balance rows are matched by order number and room number, and only the first row is
            // used below.
            var accounts = HotelConnect.SelectHAccountsYuee(new THAccounts() { _no = accOrder._order_no, _room_no = uorder._room_no });

            // With no rows, both history amounts are 0. Otherwise other = Zxf - Ff, so Zxf 500 and
            // Ff 300 give a room charge of 300 and other of 200.
            historyOrder._roomcharge = accounts.Count == 0 ? 0f : accounts.FirstOrDefault().Ff;
            historyOrder._other = accounts.Count == 0 ? 0f : accounts.FirstOrDefault().Zxf - accounts.FirstOrDefault().Ff;

            string response = string.Empty;
            // If SaveOut throws, its message is shown and the method returns before Refresh, so
            // the screen keeps its old state.
            try
            {
                response = HotelConnect.SaveOut(uOrderRela, uorder, hroom, historyOrder);
            }
            catch (Exception ex)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = ex.Message });
                return;
            }

            // Any non-blank reply is shown to the user, success texts included.
            if (!string.IsNullOrWhiteSpace(response))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = response });
            }
            // The branches below compare exact reply texts. A reply that matches neither success
            // text leads only to the final Refresh.
            if (response == "联房退房成功")
            {
                MessageEx.RefreshRoomStateEx(uorder._room_code);
                QunarCheckOut(uOrderRela, uorder);
                // For a linked-room checkout, the first list entry with the same relation code is
                // marked as out.
                var ia = AccountsOrdersList.FirstOrDefault(x => x.RelaCode == accOrder.RelaCode);
                if (ia != null)
                {
                    ia.IsOut = true;
                }
                float? unionZxf = 0f;
                float? unionZsk = 0f;
                var _accouts = new THAccounts();
                _accouts._rela_code = accOrder.RelaCode;
                // Totals are summed over every balance row of the relation code, with null Zxf or
                // Ff counted as 0, and stored on accOrder before the bill is printed.
                HotelConnect.SelectHAccountsYuee(_accouts).ToList().ForEach(x =>
                {

                    unionZxf += x.Zxf ?? 0;
                    unionZsk += x.Ff ?? 0;
                    
                });


                accOrder.Zxf = unionZxf;
                accOrder.Zsk = unionZsk;
                PrintMXZD(accOrder);
                // Order type "7" closes the Crip accounts window; every other type closes the
                // normal accounts window.
                if (accOrder._order_type == "7")
                {
                    Messenger.Default.Send<NotificationMessage, AccountsProcessView.CripAccountsProcessWindow>(new NotificationMessage("关闭CripAccountsProcessWindow窗口"));
                }
                else
                {
                    Messenger.Default.Send<NotificationMessage, AccountsProcessView.AccountsProcessWindow>(new NotificationMessage("关闭AccountsProcessWindow窗口"));
                }
            }
            else if (accOrder.GroupMark != "1" && accOrder.GroupMark != "2" && response == "退房成功" && accOrder._order_type != "6" && accOrder._order_type != "7")
            {
                MessageEx.RefreshRoomStateEx(uorder._room_code);
                QunarCheckOut(uOrderRela, uorder);
                var ia = AccountsOrdersList.FirstOrDefault(x => x.OrderNo == accOrder.OrderNo);
                if (ia != null)
                {
                    ia.IsOut = true;
                }
                PrintMXZD(accOrder);
                Messenger.Default.Send<NotificationMessage, AccountsProcessView.AccountsProcessWindow>(new NotificationMessage("关闭AccountsProcessWindow窗口"));
            }
            else
            {
                if (accOrder.GroupMark != "1" && accOrder.GroupMark != "2" && response == "退房成功")
                {
                    // Single orders of types "6" and "7" refresh, mark and print, but skip
                    // QunarCheckOut. Each type closes its own window.
                    if (accOrder._order_type == "6" || accOrder._order_type == "7")
                    {
                        MessageEx.RefreshRoomStateEx(uorder._room_code);
                        var ia = AccountsOrdersList.FirstOrDefault(x => x.OrderNo == accOrder.OrderNo);
                        if (ia != null) ia.IsOut = true;
                        PrintMXZD(accOrder);
                        if (accOrder._order_type == "6")
                        {
                            Messenger.Default.Send<NotificationMessage, AccountsProcessView.CreditInAccountsProcessWindow>(new NotificationMessage("关闭CreditInAccountsProcessWindow窗口"));
                        }
                        if (accOrder._order_type == "7")
                        {
                            Messenger.Default.Send<NotificationMessage, AccountsProcessView.CripAccountsProcessWindow>(new NotificationMessage("关闭CripAccountsProcessWindow窗口"));
                        }
                    }
                }
                else if (response == "退房成功")
                {
                    // Reached only for GroupMark "1" or "2" with a "退房成功" reply. No window is
                    // closed here, and only team orders reprint.
                    MessageEx.RefreshRoomStateEx(uorder._room_code);
                    QunarCheckOut(uOrderRela, uorder);

                    if (accOrder.GroupMark == "2")
                    {
                        // The team balance is reloaded with TeamInformation.MaleCode, so
                        // TeamInformation must be set for team orders.
                        BalanceMode<Accounts> group = HotelConnect.SearchHAccountsAndBalance(new THAccounts() { _no = accOrder._order_no }, TeamInformation.MaleCode);
                        AccountsOrders.MaleCode = TeamInformation?.MaleCode;//账目查询会清掉团队编号，改为保存已打开的团队编号
                        SetAccountOrderComputeData(group, accOrder);
                        PrintMXZD(accOrder);
                    }
  
                    var ia = AccountsOrdersList.FirstOrDefault(x => x.OrderNo == accOrder.OrderNo);
                    if (ia != null) ia.IsOut = true;
                }
            }
            // Refresh runs after every path that got a reply from SaveOut, whatever the reply was.
            Refresh();
        }
        /// <summary>
        /// 打印明细账单 ZD账单 主单账单调用
        /// </summary>
        /// <param name="ao"></param>
        static void PrintMXZD(AccountsOrder ao)
        {
            // The relation row is used later for its _in_state when the departure time is chosen,
            // so it must exist.
            var uorderRela = UserConnect.SearchUOrderRela(new Model.UserService.TUOrderRela { _order_no = ao._order_no }).FirstOrDefault();

            var hHotel = User.GetHotel();
            var hUser = User.GetUser();
            string relatedNo = null;
            TUMember cardMember; //不能放在if等语句里面否则打印时会报 修改之前集合时出现未处理的异常
            if (String.IsNullOrWhiteSpace(ao._member_acc_no))
            {
                cardMember = new TUMember();
            }
            else
            {
                cardMember = UserConnect.SearchUMember(new TUMember { _acc_no = ao._member_acc_no }).FirstOrDefault();
            }

            //需要打印所有信息用集合
            List<BillInfo> billInfoList = new List<BillInfo>();
            // Each printed account row adds its id here, and the list is passed to the print call
            // as related numbers.
            List<string> relatedNoList = new List<string>();
            string _orderNoBackUp = ao._order_no;
            float xf = 0f; //总消费
            float sk = 0f; //总收款
            float othertotal = 0f;//杂项
            // For linked rooms, the order number is cleared so the account search below selects by
            // relation code alone. It is restored after the rows are processed, before it is used
            // again.
            if (ao.GroupMark == "1")//联房
            {
                ao._order_no = null;
                relatedNo = "联房:" + ao.RelaCode;
            }
            var accountsList = HotelConnect.SearchHAccountsAndBalance(new THAccounts
            {
                _no = String.IsNullOrWhiteSpace(ao._order_no) ? null : ao._order_no,
                _rela_code = String.IsNullOrWhiteSpace(ao.RelaCode) ? null : ao.RelaCode,
                _custom_acc_no = String.IsNullOrWhiteSpace(ao.CustomAccNo) ? null : ao.CustomAccNo
            }, "#").List.ToList();

            // A team bill is printed only if at least one row has the order's custom account
            // number; otherwise the method returns without printing.
            if (ao.GroupMark == "2")//团队
            {
                relatedNo = "团队:" + ao.RelaCode;
                int teamCount = accountsList.Where(x => x._custom_acc_no == ao.CustomAccNo).Count();
                if (teamCount <= 0)
                {
                    return;
                }
            }
            // This total is taken before the PCTDY filter, so it includes red rows even when those
            // rows are later left out of the bill.
            accountsList.Where(x => x._business_type == "YW-JS-GZ-GFR"
                || x._business_type == "YW-JS-GZ-GRC"
                || x._business_type == "YW-JS-GZ-THIRD"
                ).ToList().ForEach(x =>
                {
                    othertotal += x.Zxf ?? 0f;
                });

            //打印发票是否冲账系统参数设置
            var pctdy = HotelConnect.SearchHSysConstant(new THSysConstant { _code = Constants.PCTDY }).FirstOrDefault();
            // When PCTDY has a first value of "0", rows with _red equal to 1 are dropped from the
            // bill and from its totals.
            if (pctdy != null && pctdy._first_value == "0")
            {
                accountsList = accountsList.Where(a => a._red != 1 || a._red == null).ToList();
            }
            // Rows with GFC and GFR codes never appear as bill lines and are not added to the
            // consumption or receipt totals.
            accountsList.Where(x => x._business_type != "YW-JS-GZ-GFC").Where(y => y._business_type != "YW-JS-GZ-GFR")
              .ToList()
              .ForEach(x =>
              {
                  new OrderInfoProcess { }.SetAccountsInfoByBusinessType(x);
                  // Consumption adds the money of every code containing YW-SR, and _money must be
                  // non-null for every row included.
                  if (x._business_type.Contains("YW-SR"))
                  {
                      xf += x._money.Value;
                  }
                  // Receipts add every code containing YW-JS except the four listed codes.
                  if (x._business_type.Contains("YW-JS") && !"YW-JS-YJ-HYDB".Equals(x._business_type) && !"YW-JS-YJ-YSQ".Equals(x._business_type)
                      && !"YW-JS-GZ-THIRD".Equals(x._business_type) && !"YW-JS-GZ-GRC".Equals(x._business_type))
                  {
                      sk += x._money.Value;
                  }
                  // A YW-JS-TK row was already added once as YW-JS, so subtracting twice its
                  // amount leaves it as a net deduction: 100 becomes +100 then -200, a net of
                  // -100.
                  if (x._business_type.Contains("YW-JS-TK"))
                  {
                      sk -= x._money.Value * 2;
                  }
                  billInfoList.Add(new BillInfo
                  {
                      BusinessDetails = x._business_detail,
                      BusinessItem = x.BusinessName,
                      Count = x._num.ToString(),
                      Money = x._money.ToString(),
                      Operator = x._creater,
                      RoomNo = x._room_no,
                      Time = x._consume_time.Value.ToString()
                  });
                  relatedNoList.Add(x._id.ToString());
              });
            // The order number is restored here so that the bill number and the departure lookup
            // use the real order number.
            if (ao.GroupMark == "1")//联房
            {
                ao._order_no = _orderNoBackUp;
            }

            // The departure time is the due checkout time when the relation's _in_state is "3";
            // otherwise it is the out time of the history order, which must exist. Member fields
            // are filled only for member orders, and CardType needs a matching member type.
            var detailBillPrintModel = new DetailBillPrintModel
            {
                InvoiceName = "明细账单",
                HotelName = hHotel._name,
                PrintTime = DateTime.Now.ToString(),
                InvoiceNo = SerialNoConnect.GetBillNo("MXZD"),
                LogoSourceA4 = CommonFun.GetHotelLogo(),
                SoftOpeningSourceA4 = "/ResoureAndStyle;component/Image/softOpening.png",
                LogoSource76 = CommonFun.GetHotelLogo(),
                QRSource76 = CommonFun.GetHotelQR(),
                OrderProperty = relatedNo,
                ClientName = ao._name,
                RoomNo = ao._room_no,
                Price = ao._price.Value.ToString(),
                Arrival = ao._check_in_time.Value.ToString("yyyy-MM-dd HH:mm"),
                Departure = uorderRela._in_state == "3"
                                ? ao._due_check_out_time.Value.ToString("yyyy-MM-dd HH:mm")
                                : UserConnect.SearchUHistoryOrder(new Model.UserService.TUHistoryOrder { _checkinno = ao._order_no })
                                      .FirstOrDefault()._out_time.Value.ToString("yyyy-MM-dd HH:mm"),
                OtherTotal = othertotal.ToString(),
                Customer = ao._market_type == Constants.KYSK ? ao._name : null,
                Mediation = ao._market_type == Constants.KYZJ ? ao.MediName : null,
                Company = ao._market_type == Constants.KYDW ? ao.Uname : null,
                CardID = ao._market_type == Constants.KYHY ? ao.CardNo : null,
                CardType = ao._market_type == Constants.KYHY ? UserConnect.SearchUMemberType(new TUMemberType { _type_code = cardMember._member_type }).FirstOrDefault()._type_name : null,
                BillInfoList = billInfoList,
                BillNo = _orderNoBackUp,
                TotalConsumption = xf.ToString(),
                TotalReceipts = sk.ToString(),
                VipCardBalance = ao._market_type == Constants.KYHY ? cardMember._consume_money == null ? "0" : cardMember._consume_money.Value.ToString() : null,
                AvailablePoints = ao._market_type == Constants.KYHY ? cardMember._remain_point == null ? "0" : cardMember._remain_point.Value.ToString() : null,
                Cashier = hUser._name,
                BookTel = hHotel._reserve_tel,//订房电话
                Address = hHotel._address//酒店地址
            };
            // The collected row ids and the filled model are sent to the "MXZD" print template.
            PrintDocument.CommonPrint.Print("MXZD", relatedNoList, false, detailBillPrintModel, "0", 0);
        }
    }
}
