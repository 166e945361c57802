/*
 * Loads the bill entries for a chosen account order and fills that order's derived money fields.
 * LoadingAccounts makes the order current, sets the room-price activity text, queries entries and
 * balance through HotelConnect with a scope chosen by groupMark, and publishes the list on the UI
 * dispatcher before selecting the first row and calling SelectAll(true). For groupMark "2" and the
 * fallback branch it calls SetAccountOrderComputeData, which copies balance totals onto the order,
 * fetches the stored user order by number, and for order types "6" and "7" derives credit limit
 * and amount due before calling GetAllOrders. SetAccountOrderComputeDataAgain repeats that work,
 * leaves out the three pay fields, and then sets _cancel_auto to "yes".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Regions;
using Model.HotelModels;
using Model.HotelService;
using Model.ServiceConnect;
using Model.UserModels;
using System.Windows;
using Model.UserService;

namespace Reception.ViewModel
{
    public partial class AccountsProcessVm : Common.ViewModelBase.BaseViewModel
    {
        #region 业务逻辑
        #region 账单

        #region 查询账单信息
        /// <summary>
        /// 获取账单列表
        /// </summary>
        /// <param name="itemDg"></param>
        private void LoadingAccounts(AccountsOrder itemDg)
        {
            // AccountsOrders is assigned before the membership check, so an order that is not in
            // AccountsOrdersList still becomes current, but nothing is loaded for it.
            AccountsOrders = itemDg;
            if (!AccountsOrdersList.Contains(AccountsOrders))
                return;
            try
            {
                {
                    // Only _is_handprice 2 triggers the activity lookup by _activity_code; if no
                    // event is found, RoomPriceTip and RoomPriceInfo keep their previous values.
                    if (AccountsOrders._is_handprice == 2)
                    {
                        var eventMain = HotelConnect.SearchTHEventMain(new THEventMain()
                                                                      {
                                                                          _event_code = AccountsOrders._activity_code
                                                                      }).FirstOrDefault();
                        if (eventMain != null)
                        {
                            RoomPriceTip = "房价活动【" + eventMain._event_name + "】";
                            RoomPriceInfo = "(" + eventMain._event_name + ")";
                        }
                    }
                    else
                    {
                        RoomPriceTip = "房价活动【无】";
                        RoomPriceInfo = "";
                    }
                    // Query key: order number and relation code are set only when non-blank, so a
                    // blank field leaves that THAccounts property at its default.
                    THAccounts account = new THAccounts();
                    if (!string.IsNullOrWhiteSpace(AccountsOrders._order_no))
                        account._no = AccountsOrders._order_no;
                    if (!string.IsNullOrWhiteSpace(AccountsOrders.RelaCode))
                        account._rela_code = AccountsOrders.RelaCode;
                    // Dispatcher.Invoke blocks until the UI thread has run the action, so the list
                    // is empty before the query below starts filling it.
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        ThAccountsList.Clear();
                    }));
                    var balance = new BalanceMode<Accounts>();
                    // In branch "1" the scope argument is "#", the list is published and
                    // LoadingAllianceAccounts follows; SetAccountOrderComputeData is not called,
                    // so the order's money fields are not refreshed here.
                    if (groupMark == "1")
                    {
                       
                        balance = 
                            HotelConnect.SearchHAccountsAndBalance(account, "#");
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            ThAccountsList = balance.List;
                        }));
                        LoadingAllianceAccounts(AccountsOrders);
                    }
                    else if (groupMark == "2")
                    {
                        // In branch "2" the query is scoped by the team's MaleCode, which is also
                        // copied onto the order.
                        balance = 
                            HotelConnect.SearchHAccountsAndBalance(account, TeamInformation.MaleCode);
                        AccountsOrders.MaleCode = TeamInformation == null ? null : TeamInformation.MaleCode;
                        // Entries with these three business types are dropped from the shown list;
                        // the ToList snapshot lets the loop remove from balance.List without
                        // changing the sequence it iterates. The totals copied next come from
                        // balance.OrderAccount, so the removal affects only the displayed rows.
                        var elist = balance.List.Where(p => p._business_type == "YW-JS-DJ-YSQ"
                            || p._business_type == "YW-JS-DJ-YHK" || p._business_type == "YW-JS-DJ-XJ").ToList();
                        foreach (var d in elist)
                        {
                            balance.List.Remove(d);
                        }
                        SetAccountOrderComputeData(balance, AccountsOrders);
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            ThAccountsList = balance.List;
                        }));
                    }
                    else
                    {
                        // Any other groupMark value, null included, uses the "#" scope and
                        // refreshes the order's money fields.
                        balance =
                           HotelConnect.SearchHAccountsAndBalance(account, "#");
                        SetAccountOrderComputeData(balance, AccountsOrders);
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            ThAccountsList = balance.List;
                        }));
                    }
                    
                }
                // After every branch the first entry becomes the selection when there is one;
                // SelectAll(true) runs even for an empty list.
                if (ThAccountsList.Count > 0)
                    SelectAccounts = ThAccountsList[0];
                SelectAll(true);

               
            }
            catch (System.Exception exc)
            {
                // Any exception from the lookups or calls is written to the console and swallowed,
                // so the view keeps whatever state was already set, such as a cleared list.
                System.Console.WriteLine(exc.Message);
            }
        }
        #endregion

        #region 设置账单相关账务
        /// <summary>
        /// Copies balance.OrderAccount totals onto ao, then uses the stored user order to compute
        /// credit limit and amount due for split-room (type "6") and settlement (type "7") orders.
        /// </summary>
        private void SetAccountOrderComputeData(BalanceMode<Accounts> balance, AccountsOrder ao)
        {
            ao.YsYt = balance.OrderAccount.YsYt;
            ao.DisYe = balance.OrderAccount.DisYe;
            ao.Ye = balance.OrderAccount.Ye;
            ao.Ff = balance.OrderAccount.Ff;
            ao.Sp = balance.OrderAccount.Sp;
            ao.Zxf = balance.OrderAccount.Zxf;
            ao.Cy = balance.OrderAccount.Cy;

            ao.Ysq = balance.OrderAccount.Ysq;
            ao.GFE = balance.OrderAccount.GFE;
            ao.Hydb = balance.OrderAccount.Hydb;
            ao.Xj = balance.OrderAccount.Xj;
            ao.Yhk = balance.OrderAccount.Yhk;
            ao.Hyk = balance.OrderAccount.Hyk;
            ao.Qtsk = balance.OrderAccount.Qtsk;
            
            // These three pay fields are copied only here, not in SetAccountOrderComputeDataAgain.
            ao.WxPAY = balance.OrderAccount.WxPay;
            ao.ZfbPay = balance.OrderAccount.ZfbPay;
            ao.WxZfbPay = balance.OrderAccount.WxZfbPay;

            ao.Zsk = balance.OrderAccount.Zsk;
            ao.ExistDeposit = balance.OrderAccount.ExistDeposit;

            ao.Unit = balance.OrderAccount.Unit;
            ao.Medi = balance.OrderAccount.Medi;
            ao.Grr = balance.OrderAccount.Grr;
            ao.Grc = balance.OrderAccount.Grc;
            ao.Md = balance.OrderAccount.Md;
            ao.Zp = balance.OrderAccount.Zp;
            ao.Djq = balance.OrderAccount.Djq;
            ao.Zdy = balance.OrderAccount.Zdy;
            ao.Groupc = balance.OrderAccount.Groupc;
            ao.Groupr = balance.OrderAccount.Groupr;
            ao.Thirdxf = balance.OrderAccount.Third;

            // The sum is lifted over nullable values, so one null operand makes it null and ??
            // turns the total into 0; e.g. Grc 100.5, Groupc 20, Thirdxf null gives 0, while
            // Thirdxf 0 gives 120.5.
            ao.Totalys = (float) System.Math.Round((ao.Grc + ao.Groupc + ao.Thirdxf) ?? 0f, 2);
            // With a blank order number orderSolid stays null, neither type branch runs, and
            // GetAllOrders receives null.
            TUOrder orderSolid = null;
            if (!string.IsNullOrWhiteSpace(ao._order_no))
            {
                orderSolid =
                  UserConnect.SearchUOrder(new TUOrder()
                  {
                      _order_no = ao._order_no
                  }).FirstOrDefault();
            }
            //分房
            if (orderSolid != null && orderSolid._order_type == "6")
            {
                // A missing day count defaults to one night.
                ao._order_type = orderSolid._order_type;
                ao.RoomPrice = orderSolid._price;
                ao.DayNight = orderSolid._days ?? 1;
                ao.Guarantee = orderSolid._credit_limit;
                ao.OrderAllRoomPrice = orderSolid._room_credit_limit;
                // Worked example: OrderAllRoomPrice 300 and Guarantee 200 give CreditLimit_Mine
                // 500; Ff 350 gives ExRoomPrice 50; Sp 150 minus 200 is -50, clamped to 0;
                // FaceMoney is 50.
                ao.CreditLimit_Mine = (float) System.Math.Round((ao.OrderAllRoomPrice + ao.Guarantee) ?? 0f, 2);
                ao.ExRoomPrice = (float) System.Math.Round((ao.Ff - ao.OrderAllRoomPrice) ?? 0f, 2);
                // A room charge at or below the prepaid room amount counts as no excess.
                if (ao.ExRoomPrice <= 0 || ao.ExRoomPrice == null) ao.ExRoomPrice = 0;
                ao.ExOtherFee = (float)System.Math.Round((ao.Sp - ao.Guarantee) ?? 0f, 2); //此处的担保金只可能是其他费，因为是分房
                if (ao.ExOtherFee <= 0 || ao.ExOtherFee == null) ao.ExOtherFee = 0;
                ao.FaceMoney = (float)System.Math.Round((ao.ExRoomPrice + ao.ExOtherFee) ?? 0f, 2);
            }
            //结算
            if (orderSolid != null && orderSolid._order_type == "7")
            {
               
                // Settlement orders also carry GiftPrice, and the amount due is measured against
                // total spend rather than split into room and other fees.
                ao._order_type = orderSolid._order_type;
                ao.RoomPrice = orderSolid._price;
                ao.DayNight = orderSolid._days ?? 1;
                ao.Guarantee = orderSolid._credit_limit;
                ao.OrderAllRoomPrice = orderSolid._room_credit_limit;
                ao.GiftPrice = orderSolid._gift_flash_limit;
                ao.CreditLimit_Mine = (float)System.Math.Round((ao.OrderAllRoomPrice + ao.Guarantee) ?? 0f, 2);
                // ExRoomPrice is not recomputed for type "7"; it keeps its earlier value and is
                // only clamped at zero.
                if (ao.ExRoomPrice <= 0) ao.ExRoomPrice = 0;
                // Zsk is subtracted after rounding; e.g. Zxf 800, CreditLimit_Mine 500 and Zsk 100
                // give FaceMoney 200, and Zsk 350 would give -50, clamped to 0.
                ao.FaceMoney =  
                    (float) System.Math.Round((ao.Zxf - ao.CreditLimit_Mine) ?? 0f, 2)- ao.Zsk;
                if (ao.FaceMoney <= 0) ao.FaceMoney = 0;
            }
            // Runs for every order, including when no user order was found.
            GetAllOrders(ao,orderSolid);
        }
        /// <summary>
        /// Same calculation as SetAccountOrderComputeData, without the WeChat and Alipay pay
        /// fields, and it marks the order afterwards.
        /// </summary>
        private void SetAccountOrderComputeDataAgain(BalanceMode<Accounts> balance, AccountsOrder ao)
        {
            ao.YsYt = balance.OrderAccount.YsYt;
            ao.DisYe = balance.OrderAccount.DisYe;
            ao.Ye = balance.OrderAccount.Ye;
            ao.Ff = balance.OrderAccount.Ff;
            ao.Sp = balance.OrderAccount.Sp;
            ao.Zxf = balance.OrderAccount.Zxf;
            ao.Cy = balance.OrderAccount.Cy;

            ao.Ysq = balance.OrderAccount.Ysq;
            ao.GFE = balance.OrderAccount.GFE;
            ao.Hydb = balance.OrderAccount.Hydb;
            ao.Xj = balance.OrderAccount.Xj;
            ao.Yhk = balance.OrderAccount.Yhk;
            ao.Hyk = balance.OrderAccount.Hyk;
            ao.Qtsk = balance.OrderAccount.Qtsk;

            ao.Zsk = balance.OrderAccount.Zsk;
            ao.ExistDeposit = balance.OrderAccount.ExistDeposit;

            ao.Unit = balance.OrderAccount.Unit;
            ao.Medi = balance.OrderAccount.Medi;
            ao.Grr = balance.OrderAccount.Grr;
            ao.Grc = balance.OrderAccount.Grc;
            ao.Md = balance.OrderAccount.Md;
            ao.Zp = balance.OrderAccount.Zp;
            ao.Djq = balance.OrderAccount.Djq;
            ao.Zdy = balance.OrderAccount.Zdy;
            ao.Groupc = balance.OrderAccount.Groupc;
            ao.Groupr = balance.OrderAccount.Groupr;
            ao.Thirdxf = balance.OrderAccount.Third;

            // Null operands again make the total 0.
            ao.Totalys = (float)System.Math.Round((ao.Grc + ao.Groupc + ao.Thirdxf) ?? 0f, 2);
            TUOrder orderSolid = null;
            if (!string.IsNullOrWhiteSpace(ao._order_no))
            {
                orderSolid =
                  UserConnect.SearchUOrder(new TUOrder()
                  {
                      _order_no = ao._order_no
                  }).FirstOrDefault();
            }
            //分房
            if (orderSolid != null && orderSolid._order_type == "6")
            {
                ao._order_type = orderSolid._order_type;
                ao.RoomPrice = orderSolid._price;
                ao.DayNight = orderSolid._days ?? 1;
                ao.Guarantee = orderSolid._credit_limit;
                ao.OrderAllRoomPrice = orderSolid._room_credit_limit;
                ao.CreditLimit_Mine = (float)System.Math.Round((ao.OrderAllRoomPrice + ao.Guarantee) ?? 0f, 2);
                // Same clamping rules as the split-room branch above: excess room and other fees
                // never go below zero.
                ao.ExRoomPrice = (float)System.Math.Round((ao.Ff - ao.OrderAllRoomPrice) ?? 0f, 2);
                if (ao.ExRoomPrice <= 0 || ao.ExRoomPrice == null) ao.ExRoomPrice = 0;
                ao.ExOtherFee = (float)System.Math.Round((ao.Sp - ao.Guarantee) ?? 0f, 2); //此处的担保金只可能是其他费，因为是分房
                if (ao.ExOtherFee <= 0 || ao.ExOtherFee == null) ao.ExOtherFee = 0;
                ao.FaceMoney = (float)System.Math.Round((ao.ExRoomPrice + ao.ExOtherFee) ?? 0f, 2);
            }
            //结算
            if (orderSolid != null && orderSolid._order_type == "7")
            {

                ao._order_type = orderSolid._order_type;
                ao.RoomPrice = orderSolid._price;
                ao.DayNight = orderSolid._days ?? 1;
                ao.Guarantee = orderSolid._credit_limit;
                ao.OrderAllRoomPrice = orderSolid._room_credit_limit;
                ao.GiftPrice = orderSolid._gift_flash_limit;
                // CreditLimit_Mine is prepaid room amount plus guarantee, the base the amount due
                // is measured against.
                ao.CreditLimit_Mine = (float)System.Math.Round((ao.OrderAllRoomPrice + ao.Guarantee) ?? 0f, 2);
                if (ao.ExRoomPrice <= 0) ao.ExRoomPrice = 0;
                ao.FaceMoney =
                    (float)System.Math.Round((ao.Zxf - ao.CreditLimit_Mine) ?? 0f, 2) - ao.Zsk;
                if (ao.FaceMoney <= 0) ao.FaceMoney = 0;
            }
            // GetAllOrders runs before _cancel_auto is set, so it still sees the order's earlier
            // _cancel_auto value.
            GetAllOrders(ao, orderSolid);
            // Setting _cancel_auto to "yes" is the only extra step this variant adds.
            ao._cancel_auto = "yes";
           
            
        }
       
        #endregion

        #endregion

        #endregion
    }
}
