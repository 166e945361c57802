/*
 * Runs the account-processing dialog for a guest order or a team. The constructor builds an
 * AccountsProcessVm from the room state model and binds it as the DataContext. It then disables
 * the buttons the current role may not use. Picking a row in the order grid switches between the
 * team and guest panels and reloads the accounts for that row. Each action button first loads the
 * shared Accountsorder field through SetAccountsorder and opens a modal child window with it.
 * After the window closes, the handler reads IsVerifyPassword on the order and IsOut on the view
 * model to decide whether to refresh or close. The print handlers build print models from the same
 * order and the selected accounts.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using GalaSoft.MvvmLight.Messaging;
using PrintDocument;
using PrintDocument.PrintModel;
using Reception.ViewModel;
using Telerik.Windows.Controls;
using Common;
using Common.Event;
using Common.Print;
using Common.Utils;
using Model;
using Model.HotelModels;
using Model.HotelService;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using UserModels = Model.UserModels;

namespace Reception.AccountsProcessView
{
    /// <summary>
    /// CripAccountsProcessWindow.xaml 的交互逻辑
    /// </summary>
    public partial class CripAccountsProcessWindow : RadWindow
    {
        /// <summary>
        /// 视图模型
        /// </summary>
        private AccountsProcessVm _vm;

        /// <summary>
        /// Account record handed to the child dialogs. Most handlers take it from the view model's
        /// AddHAccounts just before opening a dialog. BtnGoInvoic_Click replaces it with a new
        /// THAccounts instead.
        /// </summary>
        public THAccounts addHAccounts;
        /// <summary>
        /// Order shared with every child dialog and reassigned by SetAccountsorder. After
        /// ShowDialog returns, the handlers read IsVerifyPassword from it to decide whether to
        /// refresh. Depending on the first row's GroupMark, it is either a separate copy or the
        /// view model's own AccountsOrders instance.
        /// </summary>
        public UserModels.AccountsOrder Accountsorder = new UserModels.AccountsOrder();
        /// <summary>
        /// Entry chosen for reversal. It is kept from the permission checks in BtnRich_Click
        /// through to the RichWindow call.
        /// </summary>
        public Accounts accounts;

        //房管属性绑定
        public RoomMaxStateModel _maxmodel;

        /// <summary>
        /// 创建账务处理窗口
        /// </summary>
        /// <param name="_maxModel"></param>
        public CripAccountsProcessWindow(RoomMaxStateModel _maxModel)
        {
            // The XAML load creates the named buttons and panels (BtnPayDeposit, teamInfoView and
            // the rest). It must run before the permission checks below touch them.
            InitializeComponent();

            //注册关闭当前窗口信息
            Messenger.Default.Register<NotificationMessage>(this, (nm) =>
            {
                // The registration is keyed to this window instance. Any NotificationMessage whose
                // text exactly equals this string closes the window and then disposes the view
                // model.
                if (nm.Notification.Equals("关闭CripAccountsProcessWindow窗口"))
                {
                    Close();
                    // The lambda reads _vm when a message arrives, not when it is registered. It
                    // therefore disposes the instance assigned further down the constructor.
                    _vm.Dispose();
                }
            });

            Owner = Application.Current.MainWindow;

            // The view model is built from the room state passed in. Binding it as the DataContext
            // feeds the order grid, the accounts grid and both info panels.
            _vm = new AccountsProcessVm(_maxModel);

            DataContext = _vm;

            //权限管理
            if (!User.VerifyRolePerm(Constants.TSQX0024))
            {
                // Each permission code controls one button. A failed check disables the button
                // rather than hiding it, and most of these click handlers do not check the right
                // again.
                BtnPayDeposit.IsEnabled = false;
            }
            if (!User.VerifyRolePerm(Constants.TSQX0018))
            {
                BtnMinibars.IsEnabled = false;
            }
            if (!User.VerifyRolePerm(Constants.TSQX0025))
            {
                BtnRoomCharge.IsEnabled = false;
            }
            if (!User.VerifyRolePerm(Constants.TSQX0026))
            {
                BtnCollection.IsEnabled = false;
            }
            if (!User.VerifyRolePerm(Constants.TSQX0027))
            {
                BtnRefund.IsEnabled = false;
            }
            if (!User.VerifyRolePerm(Constants.TSQX0028))
            {
                BtnGua.IsEnabled = false;
            }
            if (!User.VerifyRolePerm(Constants.TSQX0029))
            {
                BtnGoInvoic.IsEnabled = false;
            }

            // DataGrid_SelectionChanged sets BtnOut.IsEnabled to true for team-master and
            // individual rows, so this initial state can change after a selection. BtnOut_Click
            // checks the right again with VerifyAuthority.
            if (!User.VerifyRolePerm(Constants.TSQX0010))
            {
                BtnOut.IsEnabled = false;
            }
        }

        #region 界面元素事件

        /// <summary>
        /// 切换订单列表中的项目时候，同时切换账务
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGrid_SelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            // If _vm has not been assigned yet, the view model is taken from DataContext instead.
            if (_vm == null)
                _vm = DataContext as AccountsProcessVm;

            // Only the first added item is used. A pure deselection adds nothing, so selectedOrder
            // stays null and the handler returns without touching the panels or the accounts.
            UserModels.AccountsOrder selectedOrder = null;

            //获取当前选中项
            if (e.AddedItems.Count > 0)
                selectedOrder = e.AddedItems.First() as UserModels.AccountsOrder;

            //若当前选中项为空，函数返回
            if (selectedOrder == null)
                return;

            // Rows are told apart by _name. "团队总账务" is the team master row, "全部订单" is the summary
            // row, and any other name is an individual guest order.
            if (selectedOrder._name.Equals("团队总账务") || selectedOrder._name.Equals("全部订单"))
            {
                //选中项的时候为团队总账时
                if (selectedOrder._name.Equals("团队总账务"))
                {
                    // Team master row: show the team panel, relabel the out button and enable both
                    // op and BtnOut.
                    this.teamInfoView.Visibility = Visibility.Visible;

                    this.clientInfoView.Visibility = Visibility.Collapsed;

                    this.BtnOut.Content = "退团";

                    this.op.IsEnabled = true;
                    this.BtnOut.IsEnabled = true;
                }
                else if (selectedOrder._name.Equals("全部订单"))
                {
                    //团队账和客人账的合计
                    if (selectedOrder.GroupMark == "1")
                    {
                        this.teamInfoView.Visibility = Visibility.Collapsed;

                        this.clientInfoView.Visibility = Visibility.Visible;

                        this.BtnOut.Content = "退房";

                        this.op.IsEnabled = true;
                    }
                    else if (selectedOrder.GroupMark == "2")
                    {
                        this.teamInfoView.Visibility = Visibility.Visible;

                        this.clientInfoView.Visibility = Visibility.Collapsed;

                        this.BtnOut.Content = "退团";

                        this.op.IsEnabled = false;
                    }  
                }
            }
            else
            {
                // Individual order: guest panel, out button relabelled and enabled, op enabled.
                this.BtnOut.Content = "退房";

                this.op.IsEnabled = true;

                this.BtnOut.IsEnabled = true;

                this.teamInfoView.Visibility = Visibility.Collapsed;

                this.clientInfoView.Visibility = Visibility.Visible;
            }
            

            //切换账务
            if (_vm != null)
                _vm.QueryBySelectOrder(selectedOrder);
        }    
        #region 按钮方法

        /// <summary>
        /// 设置当前账务订单
        /// </summary>
        private void SetAccountsorder()
        {
            // The first row of the order list decides the mode. With GroupMark "1", a new
            // AccountsOrder is built and property values are copied into it. With any other value,
            // Accountsorder becomes the same instance as _vm.AccountsOrders, so later writes such
            // as _price or PayDeposit land on the view model's object.
            if (_vm.AccountsOrdersList.FirstOrDefault().GroupMark == "1")
            {
                Accountsorder = new UserModels.AccountsOrder();
                //如果选中的是全部订单
                if (_vm.AccountsOrders._name == "全部订单")
                {
                    // For the summary row the values come from list index 0. When that row has no
                    // order number, the order number of index 1 is used, so the list needs at
                    // least two rows in that case.
                    DeepCopyHelper.CopyPropertiesValue(_vm.AccountsOrdersList[0], Accountsorder);

                    if (Accountsorder._order_no == null)
                    {
                        Accountsorder._order_no = _vm.AccountsOrdersList[1]._order_no;
                    }
                }

                //如果选中的是单个账户
                else
                {
                    DeepCopyHelper.CopyPropertiesValue(_vm.AccountsOrders, Accountsorder);
                }
            }
            else
            {
                Accountsorder = _vm.AccountsOrders;
            }

            // In every mode, the Ye value of the view model's current account selection is written
            // onto the order as SelectedAccountsBlance. The dialogs therefore open with the
            // balance of the selected accounts.
            Accountsorder.SelectedAccountsBlance = _vm.GetSelectedAccountsBalance().Ye;

          
        }

        /// <summary>
        /// 押金按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnPayDeposit_Click(Object sender, RoutedEventArgs e)
        {
            //设置订单的值
            if (_vm != null)
                SetAccountsorder();

            // Accountsorder is passed as SetAccountsorder left it. When _vm is null, the order
            // from the previous action is reused unchanged.
            var win = new PayDepositWindow(Accountsorder, new ObservableCollection<Accounts>(), "");
            win.ShowDialog();

            // ShowDialog blocks until the deposit dialog closes. The accounts are reloaded only if
            // IsVerifyPassword was set on the shared order.
            if (_vm != null && Accountsorder.IsVerifyPassword)
                _vm.Refresh();

        }

        /// <summary>
        /// 小酒吧按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnMinibars_Click(Object sender, RoutedEventArgs e)
        {
            //设置订单的值
            if (_vm != null)
                SetAccountsorder();

            var win = new MinibarsWindow(Accountsorder, new ObservableCollection<Accounts>(), "");
            win.ShowDialog();

            if (_vm != null && Accountsorder.IsVerifyPassword)
                _vm.Refresh();
        }

        /// <summary>
        /// 房租按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnRoomCharge_Click(Object sender, RoutedEventArgs e)
        {
            //设置订单的值
            if (_vm != null)
                SetAccountsorder();

            //单个客人订单，账务处理实付金额不能修改
            if (_vm.AccountsOrdersList.FirstOrDefault().GroupMark == "2")
            {
                //如果选中的是团队总账户
                if (_vm.AccountsOrders._name == "团队总账务")
                {
                    //团队订单应该提前生成，所以此处默认价格为0
                    Accountsorder._price = 0;
                    // For the team master row of a team, the price is forced to 0 and copied into
                    // PayDeposit, so the room charge dialog opens with a zero amount. Other rows
                    // of a team keep whatever PayDeposit already held.
                    Accountsorder.PayDeposit = Accountsorder._price;
                }
            }
            else
            {
                // Outside team mode, PayDeposit starts at the order's room price. For example, an
                // order with _price 288 opens the dialog with 288.
                Accountsorder.PayDeposit = Accountsorder._price;
            }

            // Unlike the other dialogs, this one is given the main window as its owner explicitly.
            var win = new RoomChargeWindow(Accountsorder, new ObservableCollection<Accounts>(), "")
            {
                Owner = Application.Current.MainWindow
            };
            win.ShowDialog();

            if (_vm != null && Accountsorder.IsVerifyPassword)
                _vm.Refresh();
        }

        /// <summary>
        /// 收款按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnCollection_Click(Object sender, RoutedEventArgs e)
        {
            if (_vm != null)
            {
                // AddHAccounts is read from the view model on every click, so the dialog gets the
                // view model's current record rather than one from an earlier action.
                addHAccounts = _vm.AddHAccounts;

                //设置订单的值
                SetAccountsorder();

                //解决押金转账
                if (Accountsorder._order_type == "7")
                {
                    // For an order of type "7", the selected balance is replaced by FaceMoney and
                    // Ye is set to its negation. For example, FaceMoney 500 gives
                    // SelectedAccountsBlance 500 and Ye -500. A null FaceMoney leaves Ye null.
                    Accountsorder.SelectedAccountsBlance = Accountsorder.FaceMoney;
                    var faceMoney = Accountsorder.FaceMoney;
                    Accountsorder.Ye = (faceMoney.HasValue ? (float?)(-faceMoney.Value) : null);
                }
            }

            var win = new CollectionWindow(Accountsorder, addHAccounts, new ObservableCollection<Accounts>(), "");
            win.ShowDialog();

            // IsOut is read from _vm.AccountsOrders, not from Accountsorder, which in GroupMark
            // "1" mode is a separate copy. When it is set after the dialog closes, this window
            // closes without refreshing.
            if (_vm.AccountsOrders.IsOut)
            {
                Close();
                return;
            }

            // With no IsOut, the accounts are reloaded only if the dialog set IsVerifyPassword.
            // Otherwise PopOutWnd is called.
            if (_vm != null && Accountsorder.IsVerifyPassword)
                _vm.Refresh();
            else
                PopOutWnd();
        }

        /// <summary>
        /// 退款按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnRefund_Click(Object sender, RoutedEventArgs e)
        {
            if (_vm != null)
            {
                // Same sequence as the collection handler but without the order-type special case.
                // The refund dialog gets the current AddHAccounts and the prepared order.
                addHAccounts = _vm.AddHAccounts;
                SetAccountsorder();
            }

            var win = new RefundWindow(Accountsorder, addHAccounts, new ObservableCollection<Accounts>(), "");
            win.ShowDialog();

            // The IsOut check comes before the refresh, so an order marked out after the refund
            // closes this window instead of reloading it.
            if (_vm.AccountsOrders.IsOut)
            {
                Close();
                return;
            }

            if (_vm != null && Accountsorder.IsVerifyPassword)
                _vm.Refresh();
            else
                PopOutWnd();
        }

        /// <summary>
        /// 挂账按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnGua_Click(Object sender, RoutedEventArgs e)
        {
            if (_vm != null)
            {
                // Same preparation as the refund handler; GuaWindow receives the order and the
                // account record.
                addHAccounts = _vm.AddHAccounts;
                SetAccountsorder();
            }

            var win = new GuaWindow(Accountsorder, addHAccounts, new ObservableCollection<Accounts>(), "");
            win.ShowDialog();

            // As in the other payment handlers, a view-model order marked IsOut ends this window.
            if (_vm.AccountsOrders.IsOut)
            {
                Close();
                return;
            }

            if (_vm != null && Accountsorder.IsVerifyPassword)
                _vm.Refresh();
            else
                PopOutWnd();
        }

        private void PopOutWnd()
        {
        }

        /// <summary>
        /// 账务冲调按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnRich_Click(Object sender, RoutedEventArgs e)
        {
            //判断是否有冲调账务权限
            if (!User.VerifyAuthority(Constants.TSQX0013))
            {
                return;
            }
            // The general reversal right has already been checked. The following steps need an
            // entry selected in the accounts grid, and its business type decides whether an extra
            // right is required.
            if (_vm != null)
            {
                addHAccounts = _vm.AddHAccounts;
                SetAccountsorder();
                // Without a selected entry, the user is prompted and no dialog opens.
                if (_vm.SelectAccounts == null)
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "请先选择被冲调账务" });
                    return;
                }
                accounts = _vm.SelectAccounts;
                //判断是否能够冲调消费款账务
                if (accounts._business_type == Constants.YYXM_SR_XF_KFB)
                {
                    if (!User.VerifyAuthority(Constants.TSQX0014))
                    {
                        return;
                    }
                }
                //判断是否能够冲调房费
                if (accounts._business_type == Constants.YYXM_SR_FF_QRZ
                    || accounts._business_type == Constants.YYXM_SR_FF_BRZ
                    || accounts._business_type == Constants.YYXM_SR_FF_ZD
                    || accounts._business_type == Constants.YYXM_SR_FF_FFZK
                    || accounts._business_type == Constants.YYXM_SR_FF_JCF )
                {
                    if (!User.VerifyAuthority(Constants.TSQX0015))
                    {
                        return;
                    }
                }
                //判断是否能够冲调已收款
                if (accounts._business_type == Constants.YYXM_JS_YJ_XJ
                    || accounts._business_type == Constants.YYXM_JS_YJ_YHK
                    || accounts._business_type == Constants.YYXM_JS_YJ_HYDB
                    || accounts._business_type == Constants.YYXM_JS_YJ_YSQ) 
                {
                    if (!User.VerifyAuthority(Constants.TSQX0016))
                    {
                        return;
                    }
                }
            }

            // Remaining guards, in order: the business type must be set, _acc_attr must be present
            // and not "4" or "0", and _id must be non-null and non-empty. A failing entry shows a
            // message and opens no dialog.
            if (accounts._business_type == null)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "请先选择被冲调账务" });
                return;
            }

            //判断所选账务是否可进行冲调
            if (accounts._acc_attr == null ||
                accounts._acc_attr.Equals("4") || accounts._acc_attr.Equals("0") ||
                accounts._id == null ||
                accounts._id.Equals(""))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "该数据不能冲调" });
                return;
            }

            //有一下情况不能冲账 
            //业务类型为空
            //账务A为空 A为4  或是0
            //账务ID为空

            var richWindow = new RichWindow(Accountsorder, addHAccounts, accounts, new ObservableCollection<Accounts>(), "");
            // RichWindow gets both the order and the chosen entry. Unlike the payment handlers,
            // IsOut is not checked afterwards; only IsVerifyPassword decides the refresh.
            richWindow.ShowDialog();

            if (_vm != null && Accountsorder.IsVerifyPassword)
                _vm.Refresh();
        }

        /// <summary>
        /// 免单按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnFree_Click(Object sender, RoutedEventArgs e)
        {
            // This right is checked at click time. The constructor does not disable the button for
            // it.
            if (!User.VerifyAuthority(Constants.TSQX0020))
            {
                return;
            }
            if (_vm != null)
            {
                addHAccounts = _vm.AddHAccounts;
                SetAccountsorder();
            }

            // After FreeWindow closes, the handler either closes this window on IsOut or reloads
            // the accounts on IsVerifyPassword.
            var win = new FreeWindow(Accountsorder, addHAccounts, new ObservableCollection<Accounts>(), "");
            win.ShowDialog();

            if (_vm.AccountsOrders.IsOut)
            {
                Close();
                return;
            }

            if (_vm != null && Accountsorder.IsVerifyPassword)
                _vm.Refresh();
            else
                PopOutWnd();
        }

        /// <summary>
        /// 其他按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnOther_Click(Object sender, RoutedEventArgs e)
        {
            if (_vm != null)
            {
                addHAccounts = _vm.AddHAccounts;
                SetAccountsorder();
            }

            // OtherWindow receives the same order, account record, empty collection and empty
            // string as the other payment dialogs.
            var win = new OtherWindow(Accountsorder, addHAccounts, new ObservableCollection<Accounts>(), "");
            win.ShowDialog();

            if (_vm.AccountsOrders.IsOut)
            {
                Close();
                return;
            }

            if (_vm != null && Accountsorder.IsVerifyPassword)
                _vm.Refresh();
            else
                PopOutWnd();
        }

       
        private void BtnPrint_Click(Object sender, RoutedEventArgs e)
        {
            // The print button's content is expected to be a Grid. Each click flips every Popup
            // placed directly in that Grid, opening it on one click and closing it on the next.
            Button button = sender as Button;
            Grid grid = button.Content as Grid;

            SetNotEditable(grid.Children);
        }

        private void SetNotEditable(UIElementCollection uiControls)
        {
            // Only direct children are visited. A Popup nested inside another panel is not
            // toggled, and elements that are not Popups are ignored.
            foreach (UIElement ui in uiControls)
            {
                if (ui is Popup)
                {
                    Popup popup = (Popup)ui;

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
        /// 退账务按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnGoInvoic_Click(Object sender, RoutedEventArgs e)
        {

            if (_vm != null)
            {
                // Unlike the other dialogs, this one gets a new THAccounts rather than the view
                // model's AddHAccounts, plus the view model's room state model.
                addHAccounts = new THAccounts();

                //获取maxmodel
                _maxmodel = _vm.MaxStateModel;
                SetAccountsorder();
            }

            var win = new GoInvoicWindow(Accountsorder, addHAccounts,_maxmodel);
            win.ShowDialog();

            // A verified return closes this window outright instead of refreshing it.
            if (Accountsorder.IsVerifyPassword)
            {
                Close();
            }
        }

        /// <summary>
        /// 打印汇总账单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Print_HZ(Object sender, RoutedEventArgs e)
        {
            // The summary print takes the view model's order directly and skips SetAccountsorder,
            // so no selected balance is written onto it first.
            if (_vm != null)
                Accountsorder = _vm.AccountsOrders;
            PrintClass printer = new PrintClass();
            string AfterPrintMoudule = string.Empty;

            // IsPrint returns a code that picks the layout: PRINTCODE1 uses MyXmlHZ.xml and
            // PRINTCODE76 uses MyXmlHZ76.xml. Any other code prints nothing.
            string result = printer.IsPrint(Constants.PRINTZD);
            List<Object> parameter = new List<Object>();

            parameter.Add(Accountsorder);

            if (result.Equals(Constants.PRINTCODE1))
            {
                AfterPrintMoudule = "MyXmlHZ.xml";
                // The document title is the hotel name followed by the Constants.JZD text. The
                // order is the only entry in the parameter list.
                printer.ConvertToDic(AfterPrintMoudule, User.GetHotel()._name + Constants.JZD, parameter);
            }
            else if (result.Equals(Constants.PRINTCODE76))
            {
                AfterPrintMoudule = "MyXmlHZ76.xml";
                printer.ConvertToDic(AfterPrintMoudule, User.GetHotel()._name + Constants.JZD, parameter);
            }
        }

        /// <summary>
        /// 出站按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnOut_Click(Object sender, RoutedEventArgs e)
        {
            //判断是否有退房权限
            if (!User.VerifyAuthority(Constants.TSQX0010))
            {
                return;
            }

            // SaveOut runs on the view model. This handler never closes the window itself; closing
            // comes from the registered notification or from other handlers.
            this._vm.SaveOut();
        }

        /// <summary>
        /// 打印明细账单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnPrintAccountDetile_Click(Object sender, RoutedEventArgs e)
        {
            PrintMXZD();
        }

        private void PrintMXZD()
        {
            UserModels.AccountsOrder order;
            // The prepared order is copied once more into a local object. The team name and date
            // overrides below therefore change only this copy, not Accountsorder.
            SetAccountsorder();
            order = new UserModels.AccountsOrder();
            DeepCopyHelper.CopyPropertiesValue(Accountsorder, order);

            THHotel hotelInfo = User.GetHotel();
            HUser user = User.GetUser();

            // A member is looked up only when the order has a member account number. Otherwise a
            // new empty TUMember is used, whose balance and points print as "0" for the member
            // market type.
            TUMember member = string.IsNullOrWhiteSpace(order._member_acc_no)
                ? new TUMember()
                : UserConnect.SearchUMember(new TUMember { _acc_no = order._member_acc_no }).FirstOrDefault();

            List<BillInfo> billInfoList = new List<BillInfo>();
            List<string> relatedNoList = new List<string>();

            THAccounts account = new THAccounts();

            //客人订单
            switch (order.GroupMark)
            {
                //客人订单
                case "1":
                    account._rela_code = order.RelaCode;
                    break;
                case "2":
                    // For the team master row, the team found by RelaCode supplies the name and
                    // the in and out times printed on the bill.
                    if (order._name == "团队总账务")
                    {
                        account._rela_code = order.RelaCode;

                        var team = UserConnect.SearchUTeam(new TUTeam {_rela_code = order.RelaCode})
                            .FirstOrDefault();


                        order._name = team._team_name;
                        order._check_in_time = team._in_time;
                        order._due_check_out_time = team._out_time;

                    }
                    else
                    {
                        account._no = order._order_no;
                        account._rela_code = order.RelaCode;
                    }
                    break;
                default:
                    account._no = order._order_no;
                    account._rela_code = order.RelaCode;
                    break;
            }

            // Bill lines come from the accounts selected in the grid. Zxf and Zsk are taken from
            // GetSelectedAccountsBalance and overwrite the copied order's totals.
            var accountList = _vm.SelectedAccountsItems.ToList();
            var balance = _vm.GetSelectedAccountsBalance();
            order.Zxf = balance.Zxf;
            order.Zsk = balance.Zsk;
            accountList.ForEach(item =>
            {
                // Each selected entry becomes one bill line, and its _id goes into relatedNoList
                // at the same position. The operator column shows the current user for every line,
                // not whoever posted the entry.
                BillInfo billInfo = new BillInfo()
                {
                    BusinessDetails = item._business_detail,
                    BusinessItem = item.BusinessName,
                    Count = item._num.ToString(),
                    Money = item._money.ToString(),
                    Operator = user._name,
                    RoomNo = item._room_no,
                    Time = item._consume_time.Value.ToString()
                };
                billInfoList.Add(billInfo);
                relatedNoList.Add(item._id.ToString());
            });

            // The Customer, Mediation, Company and card fields are each set only for their
            // matching market type (KYSK, KYZJ, KYDW, KYHY). Both card fields belong to KYHY, and
            // all of them stay null for other types.
            var printModel = new DetailBillPrintModel
            {
                InvoiceName = "明细账单",
                HotelName = hotelInfo._name,
                PrintTime = DateTime.Now.ToString(),
                InvoiceNo = SerialNoConnect.GetBillNo("MXZD"),

                LogoSourceA4 = CommonFun.GetHotelLogo(),
                SoftOpeningSourceA4 = @"/ResoureAndStyle;component/Image/softOpening.png",
                LogoSource76 = CommonFun.GetHotelLogo(),
                QRSource76 = CommonFun.GetHotelQR(),

                ClientName = order._name,
                RoomNo = order._room_no,
                Price = !order._price.HasValue ? "" : order._price.Value.ToString(),
                Arrival = order._check_in_time.ToString(),
                Departure = order._due_check_out_time.ToString(),

                Customer = order._market_type == Constants.KYSK ? order._name : null,
                Mediation = order._market_type == Constants.KYZJ ? order.MediName : null,
                Company = order._market_type == Constants.KYDW ? order.Uname : null,
                CardID = order._market_type == Constants.KYHY ? order.CardNo : null,
                CardType =
                    order._market_type == Constants.KYHY
                        ? UserConnect.SearchUMemberType(new TUMemberType
                        {
                            _type_code = member._member_type,
                        })
                            .FirstOrDefault()._type_name
                        : null,

                BillInfoList = billInfoList,
                BillNo = order._order_no,
                TotalConsumption = order.Zxf.Value.ToString(),
                TotalReceipts = order.Zsk.Value.ToString(),
                VipCardBalance = order._market_type == Constants.KYHY
                    ? !member._consume_money.HasValue ? "0" : member._consume_money.Value.ToString()
                    : null,
                AvailablePoints = order._market_type == Constants.KYHY
                    ? !member._remain_point.HasValue ? "0" : member._remain_point.Value.ToString()
                    : null,

                Cashier = user._name,
                BookTel = hotelInfo._reserve_tel,
                Address = hotelInfo._address,
            };
            // The detail bill is printed under the "MXZD" code. The entry ids are passed as the
            // related numbers.
            CommonPrint.Print("MXZD", relatedNoList, false, printModel, "0", 0);
        }

        /// <summary>
        /// 押金打印单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonPrintYj_OnClick(object sender, RoutedEventArgs e)
        {
            // The deposit slip is built from the single entry selected in the accounts grid, not
            // from the order row.
            var account = _vm.SelectAccounts;
            if (account == null)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "没有任何押金账务！" });
                return;
            }

            UserModels.AccountsOrder accountOrder = new UserModels.AccountsOrder();
            // An entry with a room number belongs to a guest order and is matched to the row whose
            // _order_no equals account._no. An entry without one keeps the empty AccountsOrder
            // created above.
            if (!string.IsNullOrWhiteSpace(account._room_no))
            {
                accountOrder = _vm.AccountsOrdersList.FirstOrDefault(x => x._order_no == account._no);
            }
            

            // Only entries whose business type starts with YYXM_JS_YJ are printed. Any other
            // selection shows a prompt instead.
            if (account._business_type.StartsWith(Constants.YYXM_JS_YJ))
            {
                DepositPrintModel deposit = new DepositPrintModel();
                deposit.InvoiceName = "押金单";
                deposit.HotelName = User.GetHotel()._name;
                deposit.PrintTime = DateTime.Now.ToString("yyyy-MM-d HH:mm");
                deposit.InvoiceNo = SerialNoConnect.GetBillNo("YJD");
                deposit.LogoSourceA4 = CommonFun.GetHotelLogo();
                deposit.SoftOpeningSourceA4 = @"/ResoureAndStyle;component/Image/softOpening.png";
                deposit.LogoSource76 = CommonFun.GetHotelLogo();
                deposit.QRSource76 = CommonFun.GetHotelQR();

                deposit.Deposit = Convert.ToString(account._money);
                // The service notes come from the PRINTKNOW system constant, split on carriage
                // returns and line feeds with empty pieces dropped. For example, "a\r\n\r\nb"
                // gives two lines.
                deposit.ServiceGuides =
                    HotelConnect.SearchHSysConstant(new THSysConstant
                    { _code = Constants.PRINTKNOW }).FirstOrDefault()._first_value.Split("\r\n".ToCharArray(),
                        StringSplitOptions.RemoveEmptyEntries).ToList();
                deposit.Address = accountOrder._address;

                // Repeats the room-number test used for the order lookup. For team entries,
                // account._no is used as the team's relation code.
                bool isTeam = string.IsNullOrWhiteSpace(account._room_no);
                string customer = null;
                string mediation = null;
                string company = null;
                string cardId = null;
                string cardType = null;
                string availablePoints = null;
                string title = null;
                string arrivalTime = null;
                string departureTime = null;
                string roomType = null;

                if (isTeam)
                {
                    var team =
                        UserConnect
                            .SearchUTeam(new TUTeam { _rela_code = account._no }).FirstOrDefault();
                    customer = team._name;
                    title = team._team_name;
                    // The team's market type decides which extra lookup runs: agent name for KYZJ,
                    // protocol unit name for KYDW, and card, type and points for KYHY.
                    if (team._market_type == Constants.KYZJ)
                    {
                        mediation =
                            UserConnect.SearchUMedi(new TUMedi {_medi_code = team._unit_acc_no}).
                                FirstOrDefault()._medi_name;
                    }

                    if (team._market_type == Constants.KYDW)
                    {
                        company =
                            UserConnect.SearchUProtocolUnit(new TUProtocolUnit {_archives_no= team._unit_acc_no}).
                                FirstOrDefault()._name;
                    }

                    if (team._market_type == Constants.KYHY)
                    {
                        var member = UserConnect.SearchUMember(new TUMember { _acc_no = team._menber_no }).FirstOrDefault();
                        cardId = member._card_no;
                        cardType =
                            UserConnect.SearchUMemberType(new TUMemberType { _type_code = member._member_type }).FirstOrDefault()
                                ._type_name;
                        availablePoints = member._remain_point == null ? null : member._remain_point.Value.ToString();
                    }

                    // Team arrival and departure come from the team record, formatted
                    // year-month-day with hours and minutes.
                    arrivalTime = team._in_time.Value.ToString("yyyy-MM-d HH:mm");
                    departureTime = team._out_time.Value.ToString("yyyy-MM-d HH:mm");
                }
                else
                {
                    // For a guest order, the agent and company names are read from the order
                    // itself. Only member details need a service query.
                    customer = accountOrder._name;
                    mediation = accountOrder.MediName;
                    company = accountOrder.Uname;
                    if (accountOrder._market_type == Constants.KYHY)
                    {
                        var member =
                            UserConnect.SearchUMember(new TUMember { _acc_no = accountOrder._member_acc_no }).FirstOrDefault();
                        cardId = member._card_no;
                        cardType =
                            UserConnect.SearchUMemberType(new TUMemberType { _type_code = member._member_type }).FirstOrDefault()
                                ._type_name;
                        availablePoints = member._remain_point == null ? null : member._remain_point.Value.ToString();
                    }

                    arrivalTime = accountOrder._check_in_time.Value.ToString("yyyy-MM-d HH:mm");
                    departureTime = accountOrder._due_check_out_time.Value.ToString("yyyy-MM-d HH:mm");
                    roomType = accountOrder.RoomTypeTitle;
                }

                deposit.Customer = customer;
                deposit.Mediation = mediation;
                deposit.Company = company;
                deposit.CardID = cardId;
                deposit.CardType = cardType;
                deposit.AvailablePoints = availablePoints;
                // For a team entry, accountOrder is the empty order, so ClientName falls back to
                // the team title. OrderNo uses _order_no when present and _rela_code otherwise.
                deposit.ClientName = accountOrder._order_no != null ? customer : title;
                deposit.IdNo = accountOrder._cred_no;
                deposit.InStandard = accountOrder.StandardName;
                deposit.OrderNo = accountOrder._order_no ?? accountOrder._rela_code;
                deposit.Price = accountOrder._price.ToString();
                deposit.RoomNo = accountOrder._room_no;
                deposit.RoomType = roomType;
                deposit.Cashier = User.GetUser()._name;
                // The guest's phone is looked up by customer name and certificate number, and only
                // when the order has an order number.
                deposit.ClientTel = accountOrder._order_no != null
                    ? UserConnect.SearchUGuest(new TUGuest { _name = customer, _cert_no = accountOrder._cred_no }).FirstOrDefault()
                        ._mobile
                    : null;
                deposit.Arrival = arrivalTime;
                deposit.Departure = departureTime;
                deposit.Remark = account._remark;

                // The deposit slip is printed under the "YJD" code, with the entry's serial number
                // as its only related number.
                PrintDocument.CommonPrint.Print("YJD", new List<string>() { account._serial_no }, false, deposit, "1", 0);
            }
            else
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "请选中押金账务" });
            }
        }

        /// <summary>
        /// Same flow as the collection handler without the order-type case, passing the prepared
        /// order and account record to AliPayWindow.
        /// </summary>
        private void BtnAliPay_Click(Object sender, RoutedEventArgs e)
        {
            if (_vm != null)
            {
                addHAccounts = _vm.AddHAccounts;
                SetAccountsorder();
            }

            var win = new AliPayWindow(Accountsorder, addHAccounts, new ObservableCollection<Accounts>(), "");
            win.ShowDialog();

            if (_vm.AccountsOrders.IsOut)
            {
                Close();
                return;
            }

            if (_vm != null && Accountsorder.IsVerifyPassword)
                _vm.Refresh();
            else
                PopOutWnd();
        }
        /// <summary>
        /// 解除房管
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void un_lockRoom(object sender, RoutedEventArgs e)
        {
            // The prepared order is passed to Savehandle, and its boolean result picks the success
            // or failure message. The accounts are reloaded in both cases.
            if (_vm != null)
            {
                SetAccountsorder();
                if (_vm.Savehandle(Accountsorder))
                    CustomShowMessage.ShowMessage(null,
                        new EventHandlerArgs { Message = "解除房管成功!" });
                else
                    CustomShowMessage.ShowMessage(null,
                        new EventHandlerArgs { Message = "解除房管失败!" });
                _vm.Refresh();
            }
        }
        #endregion

        #endregion

    }

}
