/*
 * Drives the accounts-processing window for one room or team ledger: the constructor builds an
 * AccountsProcessVm from the given RoomMaxStateModel, makes it the DataContext, and disables
 * buttons the user's role lacks. Picking a row in the order grid switches between team and client
 * panels and the checkout caption, then asks the view model to query that order. Most action
 * handlers first call SetAccountsorder to turn the view model's current order and selected-item
 * balance into Accountsorder, then open a modal dialog with it. After the dialog, the window
 * closes if the view model's order is marked IsOut, or refreshes the view model if the dialog set
 * IsVerifyPassword. The print handlers build detailed-bill and deposit-slip models from order,
 * team, member and hotel data and pass them to CommonPrint.Print.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Common;
using Common.Event;
using Common.Print;
using Common.Utils;
using GalaSoft.MvvmLight.Messaging;
using Model;
using Model.HotelModels;
using Model.HotelService;
using Model.ServiceConnect;
using Model.UserService;
using Model.UserModels;
using PrintDocument;
using PrintDocument.PrintModel;
using Reception.ViewModel;
using Telerik.Windows.Controls;

namespace Reception.AccountsProcessView
{
    public partial class CreditInAccountsProcessWindow : RadWindow
    {
        /// <summary>
        /// Only constructor: the given state model goes straight to the view model; the _maxmodel
        /// field is filled later, in BtnGoInvoic_Click, from the view model.
        /// </summary>
        public CreditInAccountsProcessWindow(RoomMaxStateModel _maxModel)
        {
            InitializeComponent();
            // The handler is registered for this window and matches only the exact notification
            // text. It reads the _vm field when the message arrives, so it sees the view model
            // assigned a few lines below. It closes the window first and disposes the view model
            // second.
            Messenger.Default.Register<NotificationMessage>(this, delegate(NotificationMessage nm)
            {
                if (nm.Notification.Equals("关闭CreditInAccountsProcessWindow窗口"))
                {
                    this.Close();
                    _vm.Dispose();
                }
            });
            // Making the main window the owner keeps this window above it, as WPF does for owned
            // windows.
            Owner = Application.Current.MainWindow;
            // The same view model instance is the DataContext, so the bindings and the handlers in
            // this class share one state.
            _vm = new AccountsProcessVm(_maxModel);
            DataContext = _vm;

            //按钮权限验证控制
            if (!User.VerifyRolePerm(Constants.TSQX0024))//支付押金
                BtnPayDeposit.IsEnabled = false;
            // Each permission check can only disable a button and never enables one. A permitted
            // user keeps whatever enabled state the XAML gives the button.
            if (!User.VerifyRolePerm(Constants.TSQX0018))//支付小酒
                BtnMinibars.IsEnabled = false;
            if (!User.VerifyRolePerm(Constants.TSQX0025))//支付房费
                BtnRoomCharge.IsEnabled = false;
            if (!User.VerifyRolePerm(Constants.TSQX0026))//收款
                BtnCollection.IsEnabled = false;
            if (!User.VerifyRolePerm(Constants.TSQX0027))//退款
                BtnRefund.IsEnabled = false;
            if (!User.VerifyRolePerm(Constants.TSQX0028))//挂账
                BtnGua.IsEnabled = false;
            if (!User.VerifyRolePerm(Constants.TSQX0029))//转入住
                BtnGoInvoic.IsEnabled = false;
            // BtnOut can still be re-enabled later, because DataGrid_SelectionChanged sets
            // BtnOut.IsEnabled to true for the team-ledger row and for ordinary orders.
            // BtnOut_Click therefore checks TSQX0010 again before checking out.
            if (!User.VerifyRolePerm(Constants.TSQX0010))//退房
                BtnOut.IsEnabled = false;
        }

        /// <summary>
        /// Set in the constructor; DataGrid_SelectionChanged also recovers it from DataContext if
        /// it is still null.
        /// </summary>
        private AccountsProcessVm _vm;
        /// <summary>
        /// Filled from _vm.AddHAccounts, or with a new THAccounts for the move-in dialog, just
        /// before a dialog that takes a beneficiary record is opened.
        /// </summary>
        public THAccounts addHAccounts;
        /// <summary>
        /// Holds the record chosen for reversal in BtnRich_Click; RichWindow receives it.
        /// </summary>
        public Accounts accounts;
        /// <summary>
        /// Rebuilt or reassigned by SetAccountsorder before each dialog, and read afterwards for
        /// IsVerifyPassword, which the dialogs set on the same object.
        /// </summary>
        public Model.UserModels.AccountsOrder Accountsorder = new Model.UserModels.AccountsOrder();
        public RoomMaxStateModel _maxmodel;
        //单据项目点击

        private void DataGrid_SelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            // The handler can fire before the constructor assigns _vm, so the view model is taken
            // from DataContext in that case.
            if (_vm == null)
            {
                _vm = DataContext as AccountsProcessVm;
            }
            Model.UserModels.AccountsOrder orderOption = null;
            // Only the first newly selected item counts. A pure deselection has no added items, so
            // it returns before any UI change or query.
            if (e.AddedItems.Count > 0)
            {
                orderOption = e.AddedItems.First() as Model.UserModels.AccountsOrder;
            }
            if (orderOption == null) return;
            // Two summary rows are recognised by name. "团队总账务" shows the team panel with caption
            // "退团". "全部订单" uses GroupMark: "1" shows the client panel with "退房", and "2" shows the
            // team panel with "退团" and disables op. Any other GroupMark on "全部订单" leaves the
            // panels and buttons as they were.
            if (orderOption._name.Equals("团队总账务") || orderOption._name.Equals("全部订单"))
            {
                if (orderOption._name.Equals("团队总账务"))
                {

                    teamInfoView.Visibility = Visibility.Visible;
                    clientInfoView.Visibility=Visibility.Hidden;
                    BtnOut.Content = "退团";
                    op.IsEnabled = true;
                    BtnOut.IsEnabled = true;
                }
                else if (orderOption._name.Equals("全部订单"))
                {
                    if (orderOption.GroupMark == "1")
                    {
                        teamInfoView.Visibility = Visibility.Hidden;
                        clientInfoView.Visibility=Visibility.Visible;
                        BtnOut.Content = "退房";
                        op.IsEnabled = true;
                    }
                    else if (orderOption.GroupMark == "2")
                    {
                        teamInfoView.Visibility = Visibility.Visible;
                        clientInfoView.Visibility=Visibility.Hidden;
                        BtnOut.Content = "退团";
                        op.IsEnabled = false;
                    }

                }
            }
            else
            {
                // An individual order always resets to the client panel with caption "退房", and
                // enables both op and BtnOut.
                BtnOut.Content = "退房";
                op.IsEnabled = true;
                BtnOut.IsEnabled = true;
                teamInfoView.Visibility = Visibility.Hidden;
                clientInfoView.Visibility = Visibility.Visible;
            }
            // The query runs for every non-null selection, including both summary rows.
            if (_vm != null)
                _vm.QueryBySelectOrder(orderOption);
        }

        //账务余额赋值



        private void SetAccountsorder()
        {
            // The order kind comes from the first entry of AccountsOrdersList. For GroupMark "1",
            // a new AccountsOrder is filled through DeepCopyHelper, taking values from the list's
            // first entry for "全部订单" or from the current order otherwise. Every other GroupMark
            // assigns the view model's own AccountsOrders object, so dialog changes to
            // Accountsorder are visible through _vm.AccountsOrders.
            if (_vm.AccountsOrdersList.FirstOrDefault().GroupMark == "1")//团队账
            {
                Accountsorder = new Model.UserModels.AccountsOrder();
                if (_vm.AccountsOrders._name == "全部订单")
                {
                    DeepCopyHelper.CopyPropertiesValue(_vm.AccountsOrdersList[0], Accountsorder);
                    // When the "全部订单" entry has no order number, the second list entry's number is
                    // borrowed, so this path needs at least two entries in AccountsOrdersList.
                    if (Accountsorder._order_no == null)
                    {
                        Accountsorder._order_no = _vm.AccountsOrdersList[1]._order_no;
                    }
                }
                else
                {
                    DeepCopyHelper.CopyPropertiesValue(_vm.AccountsOrders, Accountsorder);
                }
            }
            else
            {
                Accountsorder = _vm.AccountsOrders;
            }
            // Both branches end here: SelectedAccountsBlance is always replaced by the Ye of the
            // balance over the currently selected account items.
            Accountsorder.SelectedAccountsBlance = _vm.GetSelectedAccountsBalance(_vm.SelectedAccountsItems.ToList()).Ye;
        }

        /// <summary>
        /// 付押金
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void BtnPayDeposit_Click(object sender, RoutedEventArgs e)
        {
            if (_vm != null)
            {
                SetAccountsorder();
            }

            // The deposit dialog receives an empty account collection and an empty string, like
            // most dialogs opened here.
            var payDepositWindow = new PayDepositWindow(Accountsorder, new ObservableCollection<Accounts>(), "");
            payDepositWindow.ShowDialog();
            // The view model is refreshed only when the dialog marked the shared Accountsorder
            // with IsVerifyPassword; otherwise the grid keeps its current data.
            if (_vm != null && Accountsorder.IsVerifyPassword)
            {
                _vm.Refresh();
            }
        }

        /// <summary>
        /// 付小酒
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void BtnMinibars_Click(object sender, RoutedEventArgs e)
        {
            if (_vm != null)
            {
                SetAccountsorder();
            }
            var minibarsWindow = new MinibarsWindow(Accountsorder, new ObservableCollection<Accounts>(), "");
            minibarsWindow.ShowDialog();
            if (_vm != null && Accountsorder.IsVerifyPassword)
            {
                _vm.Refresh();
            }
        }

        /// <summary>
        /// 付房费
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void BtnRoomCharge_Click(object sender, RoutedEventArgs e)
        {
            if (_vm != null)
            {
                SetAccountsorder();
            }

            // For GroupMark "2" on the team ledger, the price is zeroed and the deposit follows
            // it, so the room-charge dialog starts at 0. Other GroupMark "2" orders leave
            // PayDeposit untouched, and any other GroupMark copies _price into PayDeposit. In the
            // "2" case Accountsorder is the view model's own object, so the zeroed _price is also
            // visible through _vm.AccountsOrders.
            if (_vm.AccountsOrdersList.FirstOrDefault().GroupMark == "2")
            {
                if (_vm.AccountsOrders._name == "团队总账务")
                {
                    Accountsorder._price = 0;
                    Accountsorder.PayDeposit = Accountsorder._price;
                }
            }
            else
            {
                Accountsorder.PayDeposit = Accountsorder._price;
            }

            // Unlike the other dialogs, this one gets the main window as its owner explicitly.
            var roomChargeWindow = new RoomChargeWindow(Accountsorder, new ObservableCollection<Accounts>(), "")
            {
                Owner = Application.Current.MainWindow
            };
            roomChargeWindow.ShowDialog();
            if (_vm != null && Accountsorder.IsVerifyPassword)
            {
                _vm.Refresh();
            }
        }

        /// <summary>
        /// 收款
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void BtnCollection_Click(object sender, RoutedEventArgs e)
        {
            CollectionWindow collectionWindow;
            if (_vm != null)
            {
                //受益人
                addHAccounts = _vm.AddHAccounts;
                SetAccountsorder();

                // For order type "6", the selected balance is recomputed from FaceMoney less Zsk,
                // and Ye is set to the negative of that. For example, FaceMoney 500 and Zsk 200
                // give SelectedAccountsBlance 300 and Ye -300.
                if (Accountsorder._order_type == "6")
                {
                    Accountsorder.SelectedAccountsBlance = Accountsorder.FaceMoney - Accountsorder.Zsk;
                    Accountsorder.Ye = -(Accountsorder.FaceMoney - Accountsorder.Zsk);
                }
            }
            // Collection, refund, write-off, free, other and Alipay dialogs also receive the
            // beneficiary record taken from the view model.
            collectionWindow = new CollectionWindow(Accountsorder, addHAccounts, new ObservableCollection<Accounts>(), "");
            collectionWindow.ShowDialog();

            //团队总账退团
            if (_vm.AccountsOrders.IsOut)
            {
                // The IsOut check comes before the IsVerifyPassword check. When the dialog marked
                // the view model's order as out, the window closes and no refresh happens.
                Close();
                return;
            }

            // Returning after the refresh means PopOutWnd runs only when neither IsOut nor
            // IsVerifyPassword was set.
            if (_vm != null && Accountsorder.IsVerifyPassword)
            {
                _vm.Refresh();
                return;
            }

            PopOutWnd();
        }

        /// <summary>
        /// 退款
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void BtnRefund_Click(object sender, RoutedEventArgs e)
        {
            if (_vm != null)
            {
                addHAccounts = _vm.AddHAccounts;
                SetAccountsorder();
            }
            // Same sequence as collection: beneficiary, order, modal dialog, then close on IsOut
            // or refresh on IsVerifyPassword.
            var refundWindow = new RefundWindow(Accountsorder, addHAccounts, new ObservableCollection<Accounts>(), "");

            refundWindow.ShowDialog();
            //团队总账退团
            if (_vm.AccountsOrders.IsOut)
            {
                Close();
                return;
            }
            if (_vm != null && Accountsorder.IsVerifyPassword)
            {
                _vm.Refresh();
                return;
            }
            PopOutWnd();
        }

        /// <summary>
        /// 挂账
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void BtnGua_Click(object sender, RoutedEventArgs e)
        {

            if (_vm != null)
            {
                addHAccounts = _vm.AddHAccounts;
                SetAccountsorder();
            }
            // Write-off dialog; what happens after it matches collection and refund.
            var guaWindow = new GuaWindow(Accountsorder, addHAccounts, new ObservableCollection<Accounts>(), "");

            guaWindow.ShowDialog();
            //团队总账退团
            if (_vm.AccountsOrders.IsOut)
            {
                Close();
                return;
            }
            if (_vm != null && Accountsorder.IsVerifyPassword)
            {
                _vm.Refresh();
                return;
            }
            PopOutWnd();
        }

        private void PopOutWnd()
        {
        }

        /// <summary>
        /// 冲调
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void BtnRich_Click(object sender, RoutedEventArgs e)
        {
            // Reversal needs TSQX0013. Depending on the selected record's business type, it also
            // needs TSQX0014 (YYXM_SR_XF_KFB), TSQX0015 (the five YYXM_SR_FF_* types) or TSQX0016
            // (the four YYXM_JS_YJ_* types). Each failed check returns without a message from this
            // method.
            if (!User.VerifyAuthority(Constants.TSQX0013))
            {
                return;
            }
            if (_vm != null)
            {
                //受益人
                addHAccounts = _vm.AddHAccounts;
                SetAccountsorder();
                //账务

                if (_vm.SelectAccounts == null)
                {
                    // A reversal needs a selected account record in the view model.
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message="请先选择被冲调账务"}); return;
                }
                // The record is kept in the accounts field so the type checks below and RichWindow
                // use the same object.
                accounts = _vm.SelectAccounts;

                if (accounts._business_type == Constants.YYXM_SR_XF_KFB && !User.VerifyAuthority(Constants.TSQX0014))
                {
                    return;
                }
                if (accounts._business_type == Constants.YYXM_SR_FF_QRZ || accounts._business_type == Constants.YYXM_SR_FF_BRZ ||
                    accounts._business_type == Constants.YYXM_SR_FF_ZD || accounts._business_type == Constants.YYXM_SR_FF_FFZK ||
                    accounts._business_type == Constants.YYXM_SR_FF_JCF)
                {
                    if (!User.VerifyAuthority(Constants.TSQX0015))
                    {
                        return;
                    }
                }

                if (accounts._business_type == Constants.YYXM_JS_YJ_XJ || accounts._business_type == Constants.YYXM_JS_YJ_YHK ||
                    accounts._business_type == Constants.YYXM_JS_YJ_HYDB || accounts._business_type == Constants.YYXM_JS_YJ_YSQ)
                {
                    if (!User.VerifyAuthority(Constants.TSQX0016))
                    {
                        return;
                    }
                }
            }

            // A selected record without a business type gets the same prompt as having no
            // selection.
            if (accounts._business_type == null)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "请先选择被冲调账务" }); return;
            }
            //验证账务是否可以冲调
            if (accounts._acc_attr == null || accounts._acc_attr.Equals("4") || accounts._acc_attr.Equals("0") || accounts._id == null || accounts._id.Equals(""))
            {
                // Records whose _acc_attr is null, "4" or "0", or whose _id is null or empty, are
                // refused before the dialog opens.
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "该数据不能冲调" }); return;
            }
            // RichWindow is the only dialog here that also receives the record being reversed.
            var richWindow = new RichWindow(Accountsorder, addHAccounts, accounts, new ObservableCollection<Accounts>(), "");
            richWindow.ShowDialog();
            if (_vm != null && Accountsorder.IsVerifyPassword)
            {
                _vm.Refresh();
            }
        }

        /// <summary>
        /// 免费
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void BtnFree_Click(object sender, RoutedEventArgs e)
        {

            //验证免费权限
            if (!User.VerifyAuthority(Constants.TSQX0020))
            {
                // The free-charge dialog needs TSQX0020; the check happens before the order is
                // prepared.
                return;
            }
            if (_vm != null)
            {
                addHAccounts = _vm.AddHAccounts;
                SetAccountsorder();
            }

            // Free-charge dialog; the same IsOut and IsVerifyPassword handling follows.
            var freeWindow = new FreeWindow(Accountsorder, addHAccounts, new ObservableCollection<Accounts>(), "");
            freeWindow.ShowDialog();
            //团队总账退团
            if (_vm.AccountsOrders.IsOut)
            {
                Close();
                return;
            }
            if (_vm != null && Accountsorder.IsVerifyPassword)
            {
                _vm.Refresh();
                return;
            }
            PopOutWnd();
        }

        /// <summary>
        /// 其他
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void BtnOther_Click(object sender, RoutedEventArgs e)
        {
            if (_vm != null)
            {
                addHAccounts = _vm.AddHAccounts;
                SetAccountsorder();
            }
            // "Other" charges dialog; same handling after it closes.
            var otherWindow=new OtherWindow(Accountsorder, addHAccounts, new ObservableCollection<Accounts>(), "");
            otherWindow.ShowDialog();

            //团队总账退团
            if (_vm.AccountsOrders.IsOut)
            {
                Close();
                return;
            }
            if (_vm != null && Accountsorder.IsVerifyPassword)
            {
                _vm.Refresh();
                return;
            }
            PopOutWnd();
        }


        private void BtnPrint_Click(object sender, RoutedEventArgs e)
        {
            // The button's content must be a Grid; each click toggles the open state of the Popups
            // directly inside it.
            var btn = sender as Button;
            var content = btn.Content as Grid;
            SetNotEditable(content.Children);
        }

        private void SetNotEditable(UIElementCollection uiControls)
        {
            // Only Popup children are touched; every other child of the Grid is skipped.
            foreach (var control in uiControls)
            {
                if (control is Popup)
                {
                    Popup popup = (Popup)control;
                    if (!popup.IsOpen)
                    {
                        popup.IsOpen = true;
                    }
                    else
                    {
                        popup.IsOpen = false;
                    }

                }
            }
        }


        /// <summary>
        /// 转入住
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void BtnGoInvoic_Click(object sender, RoutedEventArgs e)
        {
            if (_vm != null)
            {
                // The move-in dialog gets a new, empty THAccounts instead of the view model's
                // beneficiary record, plus the view model's current state model.
                addHAccounts = new THAccounts();
                _maxmodel = _vm.MaxStateModel;
                SetAccountsorder();
            }
            var goInvoicWindow = new GoInvoicWindow(Accountsorder, addHAccounts, _maxmodel);
            goInvoicWindow.ShowDialog();
            // A verified move-in closes this window outright instead of refreshing it.
            if (Accountsorder.IsVerifyPassword)
            {
                Close();
            }
        }

        /// <summary>
        /// 退房
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void BtnOut_Click(object sender, RoutedEventArgs e)
        {
            if (!User.VerifyAuthority(Constants.TSQX0010))
            {
                return;
            }
            // Checkout is handed entirely to the view model once the authority check passes.
            _vm.SaveOut();
        }

        private void BtnPrintAccountDetile_Click(object sender, RoutedEventArgs e)
        {
            // Prints the detailed bill for the currently selected account items.
            PrintMXZD();
        }

        private void PrintMXZD()
        {
            // SetAccountsorder runs first so the order and selected balance are current. The
            // result is then copied into ao, so the team-name and date changes below do not change
            // Accountsorder.
            SetAccountsorder();
            var ao = new Model.UserModels.AccountsOrder();
            DeepCopyHelper.CopyPropertiesValue(Accountsorder, ao);
            var hotel = User.GetHotel();
            var NowUser = User.GetUser();
            // An order with no member account number uses an empty TUMember; otherwise the first
            // member found for that account number is used.
            var member = string.IsNullOrWhiteSpace(ao._member_acc_no)
                ? new TUMember()
                : UserConnect.SearchUMember(new TUMember { _acc_no = ao._member_acc_no }).FirstOrDefault();
            var billInfoList = new List<BillInfo>();
            var relatedNoList = new List<string>();
            THAccounts accDetail = new THAccounts();
            // Only the GroupMark "2" team-ledger case changes ao. It looks up the team by RelaCode
            // and uses its team name, in time and out time as the bill's client name, arrival and
            // departure.
            switch (ao.GroupMark)
            {
                case "1":
                    accDetail._rela_code = ao.RelaCode;
                    break;
                case "2":
                    if (ao._name=="团队总账务")
                    {
                        accDetail._rela_code = ao.RelaCode;
                        TUTeam tuTeam = UserConnect.SearchUTeam(new TUTeam { _rela_code = ao.RelaCode }).FirstOrDefault();
                        ao._name = tuTeam._team_name;
                        ao._check_in_time = tuTeam._in_time;
                        ao._due_check_out_time = tuTeam._out_time;
                    }
                    else
                    {
                        accDetail._no = ao._order_no;
                        accDetail._rela_code = ao.RelaCode;
                    }
                    break;
                default:
                    accDetail._no = ao._order_no;
                    accDetail._rela_code = ao.RelaCode;
                    break;
            }
            // Totals come from the selected items only: the balance's Zxf and Zsk become the
            // printed total consumption and total receipts.
            var accList = _vm.SelectedAccountsItems.ToList();
            var balance = _vm.GetSelectedAccountsBalance(accList);
            ao.Zxf = balance.Zxf;
            ao.Zsk = balance.Zsk;
            accList.ForEach(a =>
            {
                // Each selected item becomes one bill row, and its id goes into relatedNoList,
                // which is passed to the print call. _consume_time.Value is read for each item.
                BillInfo smodel = new BillInfo()
                {
                    BusinessDetails = a._business_detail,
                    BusinessItem = a.BusinessName,
                    Count = a._num.ToString(),
                    Money = a._money.ToString(),
                    Operator =NowUser._name,
                    RoomNo = a._room_no,
                    Time = a._consume_time.Value.ToString()
                };
                billInfoList.Add(smodel);
                relatedNoList.Add(a._id.ToString());
            });
            // Only one of Customer, Mediation, Company and CardID is filled, chosen by
            // _market_type; the others stay null. For members, the card type, stored-value balance
            // and points come from the member record, and missing amounts print as "0".
            var model = new DetailBillPrintModel
            {
                InvoiceName = "明细账单",
                HotelName = hotel._name,
                PrintTime = DateTime.Now.ToString(),
                InvoiceNo = SerialNoConnect.GetBillNo("MXZD"),
                LogoSourceA4 =CommonFun.GetHotelLogo(),
                SoftOpeningSourceA4 = "/ResoureAndStyle;component/Image/softOpening.png",
                LogoSource76 = CommonFun.GetHotelLogo(),
                QRSource76 = CommonFun.GetHotelQR(),
                ClientName = ao._name,
                RoomNo = ao._room_no,
                Price = ao._price == null ? "" : ao._price.Value.ToString(),
                Arrival = ao._check_in_time.ToString(),
                Departure = ao._due_check_out_time.ToString(),
                Customer =ao._market_type  == Constants.KYSK ? ao._name : null,
                Mediation =ao._market_type  == Constants.KYZJ ? ao.MediName : null,
                Company = ao._market_type  == Constants.KYDW ? ao.Uname : null,
                CardID =ao._market_type  == Constants.KYHY ? ao.CardNo : null,
                CardType =ao._market_type  == Constants.KYHY
                        ? UserConnect.SearchUMemberType(new TUMemberType { _type_code = member._member_type }).FirstOrDefault()._type_name
                        : null,
                BillInfoList = billInfoList,
                BillNo = ao._order_no,
                TotalConsumption = ao.Zxf.Value.ToString(),
                TotalReceipts = ao.Zsk.Value.ToString(),
                VipCardBalance = ao._market_type == Constants.KYHY ? (member._consume_money == null ? "0" : member._consume_money.Value.ToString()) : null,
                AvailablePoints = ao._market_type == Constants.KYHY ? (member._remain_point == null ? "0" : member._remain_point.Value.ToString()) : null,
                Cashier = NowUser._name,
                BookTel = hotel._reserve_tel,
                Address = hotel._address
            };
            // The "MXZD" print passes the related record ids, false and "0".
            CommonPrint.Print("MXZD", relatedNoList, false, model, "0");
        }

        /// <summary>
        /// 汇总单打印
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Print_HZ(object sender, RoutedEventArgs e)
        {
            // The summary print uses the view model's order as is; SetAccountsorder is not called,
            // so the selected balance is not recalculated here.
            if (_vm != null)
            {
                Accountsorder = _vm.AccountsOrders;
            }
            var printClass = new PrintClass();
            var xmlPath = string.Empty;
            // IsPrint returns a format code for the bill kind. PRINTCODE1 uses MyXmlHZ.xml,
            // PRINTCODE76 uses MyXmlHZ76.xml, and any other code prints nothing.
            var fileName = printClass.IsPrint(Constants.PRINTZD);
            var listObj = new List<object>();
            listObj.Add(Accountsorder);

            if (fileName.Equals(Constants.PRINTCODE1))
            {
                //记账单打印
                xmlPath = "MyXmlHZ.xml";
                // The print title is the hotel name followed by Constants.JZD, and the only data
                // object is the order.
                printClass.ConvertToDic(xmlPath, User.GetHotel()._name + Constants.JZD, listObj);
                return;
            }
            if (fileName.Equals(Constants.PRINTCODE76))
            {
                xmlPath = "MyXmlHZ76.xml";
                printClass.ConvertToDic(xmlPath, User.GetHotel()._name + Constants.JZD, listObj);
            }
        }

        /// <summary>
        /// 押金单打印
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonPrintYj_OnClick(object sender, RoutedEventArgs e)
        {
            // The deposit slip is built from the single selected account record; no selection
            // shows a message and stops.
            var a = _vm.SelectAccounts;
            if (a == null)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "没有任何押金账务！" });
                return;
            }
            var order = new Model.UserModels.AccountsOrder();
            // Records with a room number are matched to an order in AccountsOrdersList by order
            // number. Records without one keep the empty AccountsOrder created above and are
            // printed as team deposits.
            if (!string.IsNullOrWhiteSpace(a._room_no))
            {
                order = _vm.AccountsOrdersList.FirstOrDefault(x => x._order_no == a._no);
            }
            // Only records whose business type starts with YYXM_JS_YJ are printed; any other
            // selection gets a prompt instead.
            if (a._business_type.StartsWith(Constants.YYXM_JS_YJ))//押金类开头
            {
                var model = new DepositPrintModel()
                {
                    //押金类账目
                    //住店押金
                    InvoiceName = "押金单",
                    HotelName = User.GetHotel()._name,
                    PrintTime = DateTime.Now.ToString("yyyy-MM-d HH:mm"),
                    InvoiceNo = SerialNoConnect.GetBillNo("YJD"),
                    LogoSourceA4 = CommonFun.GetHotelLogo(),
                    SoftOpeningSourceA4 = "/ResoureAndStyle;component/Image/softOpening.png",
                    LogoSource76 = CommonFun.GetHotelLogo(),
                    QRSource76 = CommonFun.GetHotelQR(),
                    Deposit = Convert.ToString(a._money),
                    ServiceGuides = HotelConnect.SearchHSysConstant(new THSysConstant { _code = Constants.PRINTKNOW })
                        .FirstOrDefault()._first_value.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).ToList(),
                    Address = order._address
                };
                bool isTeam = string.IsNullOrWhiteSpace(a._room_no);
                string customer = null, mediation = null, company = null, cardId = null, cardType = null,
                    availablePoints = null, clientName = null, arrival = null, departure = null, roomType = null;
                if (isTeam)
                {
                    // For a team deposit, the record's _no is used as the team's rela code.
                    // Mediator, company or member details are then looked up from the team's
                    // market type and the matching account number.
                    var team = UserConnect.SearchUTeam(new TUTeam { _rela_code = a._no }).FirstOrDefault();
                    customer = team._name;
                    clientName = team._team_name;
                    if (team._market_type == Constants.KYZJ)
                    {
                        mediation = UserConnect.SearchUMedi(new TUMedi { _medi_code = team._unit_acc_no }).FirstOrDefault()._medi_name;
                    }
                    if (team._market_type == Constants.KYDW)
                    {
                        company = UserConnect.SearchUProtocolUnit(new TUProtocolUnit { _archives_no = team._unit_acc_no }).FirstOrDefault()._name;
                    }
                    if (team._market_type == Constants.KYHY)
                    {
                        var member = UserConnect.SearchUMember(new TUMember { _acc_no = team._menber_no }).FirstOrDefault();
                        cardId = member._card_no;
                        cardType = UserConnect.SearchUMemberType(new TUMemberType { _type_code = member._member_type }).FirstOrDefault()._type_name;
                        availablePoints = member._remain_point == null ? null : member._remain_point.Value.ToString();
                    }
                    arrival = team._in_time.Value.ToString("yyyy-MM-d HH:mm");
                    departure = team._out_time.Value.ToString("yyyy-MM-d HH:mm");
                }
                else
                {
                    // For a room deposit, name, mediator and company come from the order; only
                    // members need a lookup to fill card number, card type and remaining points.
                    customer = order._name;
                    mediation = order.MediName;
                    company = order.Uname;
                    if (order._market_type == Constants.KYHY)
                    {
                        var member = UserConnect.SearchUMember(new TUMember { _acc_no = order._member_acc_no }).FirstOrDefault();
                        cardId = member._card_no;
                        cardType = UserConnect.SearchUMemberType(new TUMemberType { _type_code = member._member_type }).FirstOrDefault()._type_name;
                        availablePoints = member._remain_point == null ? null : member._remain_point.Value.ToString();
                    }
                    arrival = order._check_in_time.Value.ToString("yyyy-MM-d HH:mm");
                    departure = order._due_check_out_time.Value.ToString("yyyy-MM-d HH:mm");
                    roomType = order.RoomTypeTitle;
                }
                model.Customer = customer;
                model.Mediation = mediation;
                model.Company = company;
                model.CardID = cardId;
                model.CardType = cardType;
                model.AvailablePoints = availablePoints;
                // The empty order used for teams has no order number, so it prints the team name
                // and the rela code in place of guest name and order number.
                model.ClientName = order._order_no == null ? clientName : customer;
                model.IdNo = order._cred_no;
                model.InStandard = order.StandardName;
                model.OrderNo = order._order_no == null ? order._rela_code : order._order_no;
                model.Price = order._price.ToString();
                model.RoomNo = order._room_no;
                model.RoomType = roomType;
                model.Cashier = User.GetUser()._name;
                // The phone number is looked up only for room orders, by matching guest name and
                // certificate number.
                model.ClientTel = order._order_no == null
                    ? null
                    : UserConnect.SearchUGuest(new TUGuest { _name = customer, _cert_no = order._cred_no }).FirstOrDefault()
                        ._mobile;
                model.Arrival = arrival;
                model.Departure = departure;
                model.Remark = a._remark;
                // The deposit slip print is keyed by the record's serial number, with false and
                // "1" as the other arguments.
                CommonPrint.Print("YJD", new List<string> { a._serial_no }, false, model, "1");
            }
            else
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "请选中押金账务" });
            }
        }

        private void BtnAliPay_Click(object sender, RoutedEventArgs e)
        {
            if (_vm != null)
            {
                addHAccounts = _vm.AddHAccounts;
                SetAccountsorder();
            }
            // Alipay dialog; the close-on-IsOut and refresh-on-verify handling follows, as for
            // collection.
            var alipayWindow = new AliPayWindow(Accountsorder, addHAccounts, new ObservableCollection<Accounts>(), "");
            alipayWindow.ShowDialog();
            //团队总账退团
            if (_vm.AccountsOrders.IsOut)
            {
                Close();
                return;
            }
            if (_vm != null && Accountsorder.IsVerifyPassword)
            {
                _vm.Refresh();
                return;
            }
            PopOutWnd();
        }

        private void un_lockRoom(object sender, RoutedEventArgs e)
        {
            if (_vm != null)
            {
                SetAccountsorder();

                // Savehandle receives the freshly prepared order and reports success as a bool,
                // which picks the message text.
                if (_vm.Savehandle(Accountsorder))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message="解除房管成功!"});
                }
                else
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message="解除房管失败!"});
                }
                // The view model is refreshed whether or not the release succeeded.
                _vm.Refresh();
            }
        }
        //生成房费事件
        private void Btn_MoveAutoCost(object sender, RoutedEventArgs e)
        {
            // Room-charge generation is handed to the view model's ExecMoveCommand without any
            // permission check in this window.
            _vm.ExecMoveCommand();
        }
    }
}
