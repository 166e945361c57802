/*
 * Checks out the current accounts selection for one of three booking shapes, chosen by GroupMark:
 * "1" for linked orders, "2" for team accounts, and anything else for a single order. It refuses
 * to proceed while room management is still active on the order. Otherwise it routes each case to
 * dialogs and helpers (CheckOut, CheckOutTeam, HandleTKSK, HandleNMT, SetFlashCheckin,
 * SetAliCreditCheckin) depending on balance (Ye), room fee (Ff) and order type.
 * SetAliCreditCheckin settles a credit-stay order in cents through the hotel service, books the
 * settlement as a collection entry, then refreshes the balances and checks out. Both methods read
 * and update the shared AccountsOrders state.
 */
using Common.Event;
using Model;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using Reception.AccountsProcessView;
using System;
using System.Collections.ObjectModel;
using System.Linq;
namespace Reception.ViewModel
{
    /// <summary>
    /// 账务功能
    /// </summary>
    public partial class AccountsProcessVm
    {
        #region 方法
        /// <summary>
        /// 结账
        /// </summary>
        public bool SaveOut()
        {
            // 查找房管解除状态
            if (AccountsOrders._order_no != null)
            {
                // Filters by hotel code, order number and room-management state "1"; any match
                // means the room is still held, so checkout is refused.
                var listOrder = UserConnect.SearchUOrder(new Model.UserService.TUOrder { _hotelcode = AccountsOrders._hotelcode, _room_manage_state = "1", _order_no = AccountsOrders._order_no });
                if (listOrder.Count > 0)
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "房管未解除,不允许退房" });
                    // This is the only path that returns false; every other path returns true,
                    // even when a helper shows an error instead of checking out.
                    return false;
                }
            }
            if (AccountsOrders.GroupMark == "1")
            {
                // Loads every order linked under reCode, so the first order's type and source can
                // later stand for the whole linked group.
                var tuorderRela = UserConnect.SearchUOrderRela(new TUOrderRela { _rela_code = reCode });

                var listOrder = new ObservableCollection<TUOrder>();

                var liveOrders=new ObservableCollection<TUOrder>();

                foreach (var item in tuorderRela)
                {
                    TUOrder tuOrder = new TUOrder();
                    // Each linked order is looked up both among live orders and in history, since
                    // some may already have been checked out.
                    var orders = UserConnect.SearchUOrder(new TUOrder { _order_no = item._order_no });
                    var historyOrders = UserConnect.SearchUHistoryOrder(new TUHistoryOrder { _checkinno = item._order_no });
                    // Only live orders go into liveOrders, whose count is later compared against
                    // the dialog's result count.
                    if (orders.Count > 0)
                    {
                        tuOrder = orders.First();
                        liveOrders.Add(tuOrder);
                    }
                    // If a history record exists, its fields are copied onto tuOrder. When the
                    // order is also live, this writes onto the same object that was added to
                    // liveOrders. When neither lookup matches, an empty TUOrder is still added to
                    // listOrder.
                    if (historyOrders.Count > 0)
                    {
                        var y = historyOrders.First();
                        tuOrder._order_no = y._checkinno;
                        tuOrder._room_no = y._roomno;
                        tuOrder._order_source = y._order_source;
                        tuOrder._order_type = y._order_type;
                        tuOrder._third_order_no = y._third_order_no;
                        tuOrder._check_in_time = y._checkintime;
                        tuOrder._due_check_out_time = y._out_time;
                        tuOrder._name = y._name;
                    }
                    listOrder.Add(tuOrder);
                }

                if (listOrder.Count>0)
                {
                    // Copies the first linked order's type and source onto AccountsOrders, so the
                    // later order-type checks use the linked group's type.
                    AccountsOrders._order_type = listOrder.First()._order_type;

                    AccountsOrders._order_source = listOrder.First()._order_source;
                }

                /*  三种情况： 
                1.总账退房  就是全部订单退房 
                2.总账，子账一起退    
                3.子账单退房*/
                if (AccountsOrders._name == "全部订单")
                {
                    //显示选择结算方式的对话框
                    CheckOutChooseWindow cCW = new CheckOutChooseWindow(AccountsOrders);
                    // Modal: execution resumes only after the user closes the dialog, and
                    // ResultList then holds their choices.
                    cCW.ShowDialog();
                    //处理农商统
                    HandleNMT(cCW.ResultList);
                    // Flash-stay settlement runs for the whole list only when the first order is
                    // type "7" and the user picked as many entries as there are live orders. For
                    // example, 3 live orders with 3 picked triggers it, while 2 picked does not.
                    if (listOrder.First()._order_type=="7" && liveOrders.Count == cCW.ResultList.Count)
                    {
                        SetFlashCheckin(listOrder);
                    }
                }
                else
                {
                    // Counts linked relations with in-state "3". Exactly one means this is the
                    // last such order under the relation code, so it is settled here; otherwise a
                    // plain CheckOut is done.
                    var livingRelas = UserConnect.SearchUOrderRela(new TUOrderRela { _rela_code = reCode, _in_state = "3" });
                    if (livingRelas.Count == 1)
                    {
                        if (listOrder.Count > 0)
                        {
                            AccountsOrders._order_type = listOrder.First()._order_type;

                            AccountsOrders._order_source = listOrder.First()._order_source;
                        }


                        if (AccountsOrders._cancel_auto == "yes")
                        {
                            // When _cancel_auto is "yes", removeMoney is added back onto the
                            // balance of the first entry of AccountsOrdersList before settling.
                            var checkinState = AccountsOrdersList[0];
                            checkinState.Ye = checkinState.Ye + removeMoney;
                        }

                        //处理 零房费的 闪住
                        if (AccountsOrders.Ye == 0 && AccountsOrders._order_type == "7")
                        {
                            // The zero-fee warning is only shown; control still falls through to
                            // the type "7" branch below.
                            if (AccountsOrders.Ff <= 0 && AccountsOrders._order_type == "7")
                            {
                                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "闪住订单不能零房费退房。" });
                            }
                        }

                        if (AccountsOrders._order_type == "7")
                        {

                            //处理 闪住订单

                            SetFlashCheckin(listOrder);

                        }
                        else
                        {
                            // Orders that are not type "7" go to HandleTKSK.
                            HandleTKSK();
                        }
                    }
                    else
                    {
                        // With zero or several relations in state "3", checkout happens directly
                        // without settlement.
                        CheckOut(null, false);
                    }
                }
            }
            else if (AccountsOrders.GroupMark == "2")
            {
                //团队
                if (AccountsOrders._name == "团队总账务")
                {
                    // Same relation count as in the linked-order branch. A single remaining
                    // relation lets the team master account be settled directly.
                    var livingRelas = UserConnect.SearchUOrderRela(new TUOrderRela { _rela_code = reCode, _in_state = "3" });
                    if (livingRelas.Count == 1)
                    {
                        if (AccountsOrders.Ye == 0)
                        {
                            // A zero balance needs no settlement, so the team is checked out at
                            // once.
                            CheckOutTeam();
                        }
                        else if (AccountsOrders.Ye != 0)
                        {
                            // A non-zero balance, owed either way, goes to HandleTKSK.
                            HandleTKSK();
                        }
                    }
                    else
                    {
                        // With several relations in state "3", the user picks which ones to check
                        // out. HandleNMT processes the picks, then the account list is reloaded
                        // for selectedItemDg.
                        CheckOutChooseWindow cCW = new CheckOutChooseWindow(AccountsOrders);
                        cCW.ShowDialog();
                        HandleNMT(cCW.ResultList);
                        LoadingAccounts(selectedItemDg);
                    }

                }
                else if (AccountsOrders.Ye == 0)
                {
                    // A team sub-account with zero balance is checked out directly.
                    CheckOut(null, false);
                }
                else
                {
                    HandleTKSK();
                }
            }
            else  //DG 全部 ,只有这里有点区别 可能要去incredit订单结账  信用订单结账全额致账
            {
                // The order is re-read so that its type and source reflect the stored order rather
                // than the in-memory copy.
                var orders = UserConnect.SearchUOrder(new TUOrder { _order_no = AccountsOrders._order_no });

                if (orders.Count > 0)
                {
                    AccountsOrders._order_type = orders.First()._order_type;

                    AccountsOrders._order_source = orders.First()._order_source;
                }
                if (AccountsOrders.Ye == 0)
                {
                    //处理 零房费的 信用住和闪住

                    if (AccountsOrders._order_type == "6" || AccountsOrders._order_type == "7")
                    {
                        // A credit-stay ("6") or flash-stay ("7") order with a known room fee of
                        // zero or less only gets a warning and is not checked out. A null Ff fails
                        // this test and falls through to checkout.
                        if (AccountsOrders.Ff <= 0 && AccountsOrders.Ff != null)
                        {
                            if (AccountsOrders._order_type == "6")
                            {
                                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "信用住订单不能零房费退房。" });
                            }
                            if (AccountsOrders._order_type == "7")
                            {
                                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "闪住订单不能零房费退房。" });
                            }
                        }
                        else
                        {
                            CheckOut(null, false);
                        }
                    }
                    else
                    {
                        CheckOut(null, false);
                    }
                }
                else
                {
                    // A non-zero balance on a credit-stay or flash-stay order is settled through
                    // the matching helper. Any other type goes to HandleTKSK.
                    if (AccountsOrders._order_type == "6" || AccountsOrders._order_type == "7")
                    {
                        //处理 信用住订单
                        if (AccountsOrders._order_type == "6")
                        {
                            SetAliCreditCheckin(orders);
                        }
                        if (AccountsOrders._order_type == "7")
                        {

                            //处理 闪住订单
                            SetFlashCheckin(orders);
                        }
                    }
                    else
                    {
                        HandleTKSK();
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// 信用住结账
        /// </summary>
        void SetAliCreditCheckin(ObservableCollection<TUOrder> OrderList)
        {
            //改成信用住 不需要退预授权  在结账程序自己处理

            if (AccountsOrders.FaceMoney>0&&AccountsOrders.FaceMoney!=AccountsOrders.Zsk)
            {
                var aHAccounts = new Model.HotelService.THAccounts();
                if (!string.IsNullOrWhiteSpace(AccountsOrders._order_no))
                {
                    aHAccounts._no = AccountsOrders._order_no;
                }
                if (!string.IsNullOrWhiteSpace(AccountsOrders.RelaCode))
                {
                    aHAccounts._rela_code = AccountsOrders.RelaCode;
                }
                // Searches by order number and/or relation code, whichever is non-blank, and
                // passes "#" as the second argument.
                var accountsMode = HotelConnect.SearchHAccountsAndBalance(aHAccounts, "#");

                SetAccountOrderComputeData(accountsMode, AccountsOrders);

                ShowCollectionWindow(AccountsOrders);
                return;
            }
            // Settlement needs a positive room fee; a zero or null Ff ends at the warning in the
            // else branch.
            if (AccountsOrders.Ff > 0)
            {
                // Takes the larger of Ff and OrderAllRoomPrice, in cents. For example, Ff 180 with
                // OrderAllRoomPrice 200 gives 20000, while Ff 250 gives 25000.
                long roomPrice = AccountsOrders.Ff <= AccountsOrders.OrderAllRoomPrice && AccountsOrders.Ff != null ? (long)(AccountsOrders.OrderAllRoomPrice * 100) : (long)(AccountsOrders.Ff * 100);
				
                // Deposit in cents, chosen the same way: the larger of Sp and Guarantee. For
                // example, Sp 100 with Guarantee 300 gives 30000.
                long deposit = AccountsOrders.Sp <= AccountsOrders.Guarantee && AccountsOrders.Sp != null ? (long)((AccountsOrders.Guarantee) * 100) : (long)(AccountsOrders.Sp * 100);
                // Only the first order in the list is settled; an empty list skips settlement,
                // booking and checkout entirely.
                if (OrderList.Count>0)
                {
                    var settleOrder=new Model.UserService.TUOrder
                        { _order_no = OrderList.First()._order_no,
                              _room_no = OrderList.First()._room_no,
                              _order_source = OrderList.First()._order_source,
                              _order_type = OrderList.First()._order_type,
                              _third_order_no = OrderList.First()._third_order_no, 
                        };
                    // Success is judged by comparing the returned message with
                    // Common.Constants.SUCCESS. On failure a check-in log entry is written, but
                    // the collection booking below still runs with the failure recorded in its
                    // remark.
                    var Msg = HotelConnect.CreditCheckInSettle(settleOrder, roomPrice, deposit);
                    string LogMsg = "信用住结账成功";
                    if (Msg != Common.Constants.SUCCESS)
                    {
                        LogMsg = "信用住结账失败";
                        var model = new TUCheckInLog();
                        model._hotel_code = AccountsOrders._hotelcode;
                        model._ip = Common.User.GetUser()._ip;
                        model._name = Common.User.GetUser()._name;
                        model._room_no = AccountsOrders._room_no;
                        model._order_no = AccountsOrders._order_no;
                        // Converts the cents back to currency for the log. For example, 20000 +
                        // 30000 gives 500.0.
                        model._price = Convert.ToSingle((roomPrice + deposit) / 100.0);
                        model._business_type = "Y5-0";
                        model._business_detail = "退房日志(信用住订单结账失败" +
                            "/结账时间：" + DateTime.Now + "/" + "房间号:" + model._room_no + "/" + "金额：" + model._price + ")";
                        model._bigbusiness_type = "Y5";
                        model._create_time = DateTime.Now;
                        UserConnect.SaveUCheckInLog(model);
                    }

                    // The booking key is the order number or, when that is null, the relation
                    // code. The amount is room price plus deposit in currency units.
                    var accounts = new Model.HotelService.THAccounts
                    {
                        _no = AccountsOrders._order_no ?? AccountsOrders.RelaCode,
                        _room_code = AccountsOrders._room_code,
                        _room_no = AccountsOrders._room_no,
                        _business_type = "YW-JS-SK-AliCreditIn",
                        _business_detail = "信用住结账",
                        _money = Convert.ToSingle((roomPrice + deposit) / 100.0),
                        _custom_acc_no = AccountsOrders._member_acc_no,
                        _num = 1,
                        _class_no = AccountsOrders._in_class_no,
                        _archives_no = AccountsOrders._archives_no,
                        _creater = Common.User.GetUser()._user_id,
                        _remark = LogMsg,
                        _payment_method = "ZFFS-AliCreditIn"
                    };
                    //收欧 
                    var resultMsg = HotelConnect.CollectionHAccounts(accounts, new Model.UserService.TUMember { _acc_no = AccountsOrders._member_acc_no });
                    // Balances are re-read and the view refreshed before checkout, so CheckOut
                    // works on the post-collection figures. If the collection fails, checkout does
                    // not happen.
                    if (resultMsg.Equals(Common.Constants.SUCCESS))
                    {
                        //刷新
                        var aHAccounts = new Model.HotelService.THAccounts();
                        if (!string.IsNullOrWhiteSpace(AccountsOrders._order_no))
                        {
                            aHAccounts._no = AccountsOrders._order_no;
                        }
                        if (!string.IsNullOrWhiteSpace(AccountsOrders.RelaCode))
                        {
                            aHAccounts._rela_code = AccountsOrders.RelaCode;
                        }
                        var accountsMode = HotelConnect.SearchHAccountsAndBalance(aHAccounts, "#");
                        Refresh();
                        SetAccountOrderComputeData(accountsMode, AccountsOrders);

                        //退房  
                        CheckOut(null, false);
                    }
                }
               
            }
            else
            {
                // A credit-stay order with no positive room fee is never settled or checked out
                // here.
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "信用住订单不能零房费退房。" });
            }
        }
        #endregion
    }
}
