/*
 * Collects a WeChat payment for a checkout order from a scanned payment code, using the same flow
 * as the Alipay window. The amount is prefilled from the selected balance. The pay button
 * validates it and starts a BackgroundWorker, which reads the UI values through the dispatcher.
 * The worker builds a unit record for flag "1" or a guest record otherwise, and calls the matching
 * HotelConnect WeChat collection method. On a success reply it raises the order's Zsk and Ye and
 * sets Result and IsVerifyPassword.
 */
using System.Windows;
using Common;
using Common.Event;
using Model.HotelModels;
using Model.HotelService;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using Reception.ViewModel;
using Telerik.Windows.Controls;
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight.Messaging;

namespace Reception.AccountsProcessView
{
    /// <summary>
    ///     Interaction logic for WXinWindow.xaml
    /// </summary>
    public partial class WXinWindow : RadWindow
    {
        /// <summary>
        /// Used here only to read the order balance that prefills the amount.
        /// </summary>
        private CollectionVM _vm;

        /// <summary>
        ///     结算的AccountsOrder
        /// </summary>
        public AccountsOrder AccountsOrders { get; set; }

        /// <summary>
        ///     添加的财务集合——VM中还会用到
        /// </summary>
        public ObservableCollection<Accounts> AddAccountsList { get; set; }

        /// <summary>
        /// 是否单位结算
        /// </summary>
        private string flag = "";

        /// <summary>
        ///     返回的结果
        /// </summary>
        public string Result = string.Empty;
        /// <summary>
        /// 返回
        /// </summary>
        public THUnitAccount UnitAddAccountsList = new THUnitAccount();

        /// <summary>
        ///     构造方法
        /// </summary>
        /// <param name="accountsorder"></param>
        /// <param name="addHAccounts"></param>
        /// <param name="accountlist"></param>
        /// <param name="Flag"></param>
        public WXinWindow(AccountsOrder accountsorder, THAccounts addHAccounts, ObservableCollection<Accounts> accountlist, string Flag)
        {
            InitializeComponent();
            authCode.Focus();
            // DoWork compares this with "1"; every other value, including empty, is treated as a
            // guest settlement.
            flag = Flag;
            Owner = Application.Current.MainWindow;
            _vm = new CollectionVM(accountsorder, addHAccounts,accountlist);
            AccountsOrders = accountsorder;
            AddAccountsList = accountlist;
            //修改支付金额： 金额=结账单中的余额
            amount.Value = _vm.AccountsOrders.SelectedAccountsBlance > 0 ? _vm.AccountsOrders.SelectedAccountsBlance : 0;
        }

        /// <summary>
        ///     支付
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // With no scanned code the click is ignored silently.
            if (string.IsNullOrWhiteSpace(authCode.Text.Trim()))
            {
                return;
            }
            // Null and non-positive amounts get separate messages, so the cashier knows whether
            // the field is empty or wrong.
            if (amount.Value == null)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "收款金额不允许为空!" });
                return;
            }
            if (amount.Value <= 0)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "收款金额必须大于0!" });
                return;
            }
            noticeTxt.Text = "支付中，请稍等。。。";
            // Locking the scan box prevents another scan from starting a second collection while
            // this one is in flight.
            authCode.IsEnabled = false;
            // A fresh worker per click keeps the network call off the UI thread.
            var w = new BackgroundWorker();

            w.DoWork += OnBackgroundWorkerDoWork;
            w.RunWorkerCompleted += OnBackgroundWorkerRunWorkerCompleted;
            w.RunWorkerAsync();
        }

        private void OnBackgroundWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            var backgroundWorker = sender as BackgroundWorker;

            // Both handlers are detached, so the worker no longer holds references to this window.
            backgroundWorker.DoWork -= OnBackgroundWorkerDoWork;
            backgroundWorker.RunWorkerCompleted -= OnBackgroundWorkerRunWorkerCompleted;
            // Only exceptions thrown out of DoWork appear here; failures caught inside DoWork
            // leave the scan box locked until RadButton_Click unlocks it.
            if (e.Error != null)
            {
                noticeTxt.Text = e.Error.Message;
                authCode.IsEnabled = true;
            }
        }

        private void OnBackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
            string res = "";
            string shiftno = HotelConnect.SearchHShiftNo();
            double? _amount = 0;
            string _authCode = null;
            var add = new THAccounts();
            // Invoke blocks until the UI thread has copied the amount and trimmed code, so the
            // values below are set before use.
            this.Dispatcher.Invoke(new Action(() =>
                {
                    _amount = amount.Value;
                    _authCode = this.authCode.Text.Trim();
                }));
                if (flag == "1")//单位
                {
                    // The unit record lives in the public UnitAddAccountsList field and is passed
                    // straight to the unit collection call; add stays an empty THAccounts on this
                    // path.
                    UnitAddAccountsList = new THUnitAccount
                                          {
                                              _id = 0,
                                              _custom_type = (short)AccountsOrders.DayNight,
                                              _custom_acc = AccountsOrders.CustomAccNo,
                                              _order_no = AccountsOrders._order_no,
                                              _business_type = "YW-DWJS-SK-WeChatPay",
                                              _business_detail = "微信收款",
                                              _money = (float)_amount.Value,
                                              _creater = Common.User.GetUser()._user_id,
                                              _card_no = AccountsOrders.CardNo,
                                              _remark = "微信收款",
                                              _class_no = HotelConnect.SearchHShiftNo(),
                                              _account_book_code = AccountsOrders._medi_code
                                          };
                }
                else
                {
                    add = new THAccounts
                              {
                                  _money = (float)_amount.Value,
                                  _no = AccountsOrders._order_no ?? AccountsOrders.RelaCode,
                                  _room_no = AccountsOrders._room_no,
                                  _business_type = Constants.YYXM_JS_SK_WXinPay,
                                  _business_detail = "微信收款",
                                  _payment_method = Constants.ZFFS_WXinPay,
                                  _class_no = shiftno,
                                  _remark = "微信收款",
                                  _room_code = AccountsOrders._room_code,
                                  _custom_acc_no = AccountsOrders._member_acc_no,
                                  _creater = Common.User.GetUser()._user_id,
                                  _archives_no = AccountsOrders._archives_no,
                                  _num = 1
                              };
                }
            try
            {
                    if (flag == "1")
                    {
                        res = HotelConnect.UnitWeChatMicroPayCollection(UnitAddAccountsList, _authCode, _amount);
                    }
                    else
                    {
                        res = HotelConnect.WeChatMicroPayCollection(add, new TUMember { _acc_no = AccountsOrders._member_acc_no },
                                                                    _authCode, _amount);
                    }
            }
                catch (Exception ex)
            {
                    // The error text is marshalled to the UI thread, and the totals are not
                    // changed.
                    noticeTxt.Dispatcher.Invoke(new Action(() =>
                    {
                        noticeTxt.Text = ex.Message;
                    }));
                return;
            }
                noticeTxt.Dispatcher.Invoke(new Action(() =>
                    {
                        noticeTxt.Text =  res; 
                    }));
            // Payment counts only when the reply begins with "收款成功" and ends with "元"; other
            // replies are just displayed.
            if (res .StartsWith("收款成功") && res.EndsWith("元"))
            {
                AccountsOrders.Zsk = AccountsOrders.Zsk + (float)_amount.Value;
                // Ye moves toward zero as money comes in: -200 plus a payment of 200 gives 0 and
                // "账务已平", while a payment of 150 leaves -50 and "账务未平".
                AccountsOrders.Ye = AccountsOrders.Ye + (float)_amount.Value;
                if (AccountsOrders.Ye == 0)
                {
                    Result = "账务已平";
                }
                else
                {
                    Result = "账务未平";
                }
                AccountsOrders.IsVerifyPassword = true;
            }
            }
            catch (Exception)
            {
                // Lets errors from the shift lookup, user lookup or record building reach the
                // worker's e.Error.
                throw;
            }
        }

        /// <summary>
        /// 重新扫描
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            // A rescan first re-checks the amount, so a fresh code is never paired with an empty
            // or non-positive amount.
            if (amount.Value <= 0 && amount.Value != null)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "收款金额必须大于0!" });
                return;
            }
            if (amount.Value == null)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "收款金额不允许为空!" }); return;

            }
            // Unlocks, clears and focuses the scan box for the next code.
            authCode.IsEnabled = true;
            authCode.Text = "";
            authCode.Focus();
        }
    }
}
