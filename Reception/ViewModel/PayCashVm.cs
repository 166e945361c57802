/*
 * Records a cash payment at checkout and saves it with the order's existing account rows. OkClick
 * checks the amount and appends a cash receipt row to ThAccountsList. It converts every row to
 * THAccounts, stamps each with the current shift number and saves them all in one call. It then
 * prepares a receipt, takes the added row out again if the save did not report success, and shows
 * the result. AccountsOrders.IsVerifyPassword serves as the success flag: the constructor clears
 * it and OkClick returns it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Common.ViewModelBase;
using Model.UserModels;
using Common.Event;
using Model.HotelService;
using Model.ServiceConnect;
using Model.HotelModels;
using System.Collections.ObjectModel;
using Common.Print;

namespace Reception.ViewModel
{
    public class PayCashVm : BaseViewModel
    {
        #region 变量添加
        /// <summary>
        /// 构造函数
        /// </summary>
        public PayCashVm(AccountsOrder accountsorder, ObservableCollection<Accounts> thAccountsList)
        {
            AccountsOrders = accountsorder;
            ThAccountsList = thAccountsList;
            // It is cleared so that a true value left on this order object from earlier is not
            // returned as this payment's result.
            AccountsOrders.IsVerifyPassword = false;
        }

        /// <summary>
        /// 结账付款
        /// </summary>
        /// <returns>event</returns>
        public bool OkClick()
        {
            // Rejects null and any amount strictly between -0.01 and 0.01, such as 0.005; 0.01 and
            // negative amounts such as -5 pass.
            if (AccountsOrders.PayDeposit == null || (AccountsOrders.PayDeposit > -0.01 && AccountsOrders.PayDeposit < 0.01))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "金额要大于0" });
                return false;
            }

            Accounts addAccounts = null;
            try
            {
                string classno = HotelConnect.SearchHShiftNo();
                // The row takes the order number, or RelaCode when that is null, and is tagged as
                // a cash settlement receipt with a count of 1.
                addAccounts = new Accounts()
                {
                    _no = AccountsOrders._order_no ?? AccountsOrders.RelaCode,
                    _room_code = AccountsOrders._room_code,
                    _room_no = AccountsOrders._room_no,
                    _business_type = Constants.YYXM_JS_SK_XJ,
                    _business_detail = "结算-收款-现金",
                    _payment_method = Constants.Paymethod2,
                    _money = AccountsOrders.PayDeposit,
                    _creater = User.GetUser()._user_id,
                    _remark = AccountsOrders.Depositmemo,
                    _num = 1
                };
                // The row is added to the shared list first so that the save and the receipt below
                // include it; it is removed again if the save fails.
                ThAccountsList.Add(addAccounts);

                ObservableCollection<THAccounts> newThaccounts = new ObservableCollection<THAccounts>();
                // Every row, old or new, is copied with the shift number from SearchHShiftNo and
                // the order's archive number; its other fields come from the row itself.
                foreach (THAccounts item in ThAccountsList.Select(item => new THAccounts()
                {
                    _no = item._no,
                    _room_code = item._room_code,
                    _room_no = item._room_no,
                    _warehousecode = item._warehousecode,
                    _num = item._num,
                    _money = item._money,
                    _class_no = classno,
                    _archives_no = AccountsOrders._archives_no,
                    _creater = item._creater,
                    _remark = item._remark,
                    _business_type = item._business_type,
                    _business_detail = item._business_detail,
                    _payment_method = item._payment_method
                }))
                {
                    newThaccounts.Add(item);
                }
                string isok = HotelConnect.SaveMinibarHAccounts(newThaccounts);
                // Only the exact string Constants.SUCCESS counts as success; any other returned
                // text counts as failure and is shown to the user as it is.
                AccountsOrders.IsVerifyPassword = isok.Equals(Constants.SUCCESS);

                #region 结账 打小票
                // The receipt is prepared whether or not the save succeeded, with every account
                // row as list data and the order as special data.
                PrintClass print = new PrintClass();
                string filename = string.Empty;
                string printcode = print.IsPrint();
                List<object> specialList = new List<object>();
                foreach (Accounts item in ThAccountsList)
                {
                    print.List.Add(item);
                }
                specialList.Add(AccountsOrders);
                // The printer code picks the template file; a code other than these two skips
                // ConvertToDic entirely.
                if (printcode.Equals(Constants.PRINTCODE1))
                {
                    filename = "MyXmlGoods.xml";
                    print.ConvertToDic(filename, User.GetHotel()._name + Constants.JZD, specialList);
                }
                else if (printcode.Equals(Constants.PRINTCODE76))
                {
                    filename = "MyXmlGoods76.xml";
                    print.ConvertToDic(filename, User.GetHotel()._name + Constants.JZD, specialList);
                }
                #endregion

                // This undoes the earlier Add so the caller's list holds only what was saved.
                if (!AccountsOrders.IsVerifyPassword)
                {
                    ThAccountsList.Remove(addAccounts);
                }
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = isok });
            }
            catch (Exception ex)
            {
                // The row is removed only if the save had not yet succeeded. The flag is then
                // cleared, so every exception path returns false.
                if (addAccounts != null && !AccountsOrders.IsVerifyPassword)
                {
                    ThAccountsList.Remove(addAccounts);
                }
                AccountsOrders.IsVerifyPassword = false;
                // Three known error constants are shown with their own text; any other exception
                // gets the generic Constants.EXCEPTION message.
                if (ex.Message.Equals(Constants.ERROR0) || ex.Message.Equals(Constants.ERROR3) || ex.Message.Equals(Constants.ERROR6))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = ex.Message });
                }
                else
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Constants.EXCEPTION });
                }
            }
            return AccountsOrders.IsVerifyPassword;
        }

        /// <summary>
        /// 
        /// AccountsOrder
        /// </summary>
        AccountsOrder _accountsOrders;

        public AccountsOrder AccountsOrders
        {
            get { return _accountsOrders ?? (_accountsOrders = new AccountsOrder()); }
            set
            {
                _accountsOrders = value;
                RaisePropertyChanged("AccountsOrders");
            }
        }
        ObservableCollection<Accounts> _thAccounts;
        /// <summary>
        /// 
        /// THAccounts
        /// </summary>
        public ObservableCollection<Accounts> ThAccountsList
        {
            get { return _thAccounts ?? (_thAccounts = new ObservableCollection<Accounts>()); }
            set
            {
                _thAccounts = value;
                RaisePropertyChanged("ThAccountsList");
            }
        }
        #endregion
    }
}
