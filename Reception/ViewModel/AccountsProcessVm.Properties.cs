/*
 * Supplies the account-handling view model with the entry list used for printing, its bindable
 * properties, a background load, a command that pulls one selected entry out of the lists, and an
 * order save. GetPrintAccountsList picks which entries to fetch from the hotel service by the
 * order's group mark, main mark, check-in state and the team's payment mode, then appends entries
 * of related orders and drops two settlement types. Setting IsBusy to true starts a
 * BackgroundWorker that loads accounts for selectedItemDg and clears IsBusy when it finishes.
 * Several collection and model properties create an empty instance on first read, and the setters
 * raise PropertyChanged with the property's name for the bindings (IsBusy only when its value
 * changes).
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Common.Event;
using Model.UserModels;
using Microsoft.Practices.Prism.Commands;
using Common.ViewModelBase;
using Model;
using System.Collections.ObjectModel;
using Common;
using Model.HotelModels;
using Model.HotelService;
using System.ComponentModel;
using System.Windows.Media.Imaging;
using System.Linq;
using Microsoft.Practices.ServiceLocation;
using Model.UserService;
using PrintDocument.PrintModel;
using PrintDocument;
using ServiceConnect = Model.ServiceConnect;

namespace Reception.ViewModel
{
    /// <summary>
    /// 账务处理
    /// </summary>
    public partial class AccountsProcessVm : BaseViewModel
    {
        /// <summary>
        /// Builds the entries to print for one order. Example: a team main account in mode 仅房费
        /// (room charge only) gets the team-level entries plus just the room-charge entries
        /// (business type containing YW-SR-FF) of each team order, while a checked-in member of
        /// that team (state 3) gets its own entries minus those room charges.
        /// </summary>
        public List<Accounts> GetPrintAccountsList(AccountsOrder accountsOrder)
        {
            // The order's relation row, or null when there is none; later it picks the sub-account
            // case by its _in_state and supplies the relation code for the invoiced-orders step at
            // the end.
            var tUOrderRela = ServiceConnect.UserConnect.SearchUOrderRela(new TUOrderRela() { _order_no = accountsOrder._order_no }).FirstOrDefault();
            List<Accounts> retAccountsList = new List<Accounts>();
            //团体单,直接取
            if (accountsOrder.GroupMark == "2")
            {
                //根据人员团体标识查账务信息
                string pulbicway = ServiceConnect.UserConnect.SearchUMaleModel(new TUMaleModel() { _code = ServiceConnect.UserConnect.SearchUTeam(new TUTeam() { _rela_code = accountsOrder.RelaCode }).First()._male_code }).First()._name;
                // pulbicway, just above, is the name of the team's payment model found through the
                // team's _male_code; both lookups use First, so the team and its model must exist
                // or an InvalidOperationException is thrown. Main mark 1 means this order is the
                // team's main account, which starts from the entries filed under the team's
                // relation code.
                if (accountsOrder.MainMark == "1")
                {
                    //如果自身也是主账户,那么综合查询内容后循环订单
                    retAccountsList =
                        ServiceConnect.HotelConnect.SearchHAccountsAndBalance(new THAccounts() { _custom_acc_no = accountsOrder.RelaCode, _no_for_team = accountsOrder.RelaCode }).List.ToList();

                    // Every order sharing the team's relation code; each adds entries according to
                    // the payment mode, and a mode other than the two named below adds nothing.
                    var list = ServiceConnect.UserConnect.SearchUOrder(new TUOrder() { _rela_code = accountsOrder.RelaCode });
                    if (list.Count > 0)
                    {
                        list.ToList().ForEach(item =>
                        {
                            // 仅房费 (room charge only): the main account takes just the room-charge
                            // entries of each member order.
                            if ("仅房费".Equals(pulbicway))
                            {
                                retAccountsList.AddRange(
                                    ServiceConnect.HotelConnect.SearchHAccountsAndBalance(new THAccounts()
                                    {
                                        _no = item._order_no
                                    }).List.Where(
                                        cc => cc._business_type.Contains("YW-SR-FF")).ToList());
                            }
                            else if ("房费+消费".Equals(pulbicway))
                            {
                                // 房费+消费 (room charge plus consumption): the main account takes
                                // every entry of each member order.
                                retAccountsList.AddRange(
                                    ServiceConnect.HotelConnect.SearchHAccountsAndBalance(
                                        new THAccounts()
                                        {
                                            _no = item._order_no
                                        }).List.ToList());
                            }
                        });
                    }
                }
                else
                {
                    //如果是子账户
                    if (tUOrderRela._in_state == "4")
                    {
                        //根据人员团体标识查账务信息
                        retAccountsList =
                             ServiceConnect.HotelConnect.SearchHAccountsAndBalance(new THAccounts() { _no = accountsOrder._order_no }).List.Where(
                             cc => cc._custom_acc_no != accountsOrder.RelaCode).ToList();
                    }

                    // Sub-account path, which needs a relation row: state 4 (just above) keeps the
                    // order's entries whose _custom_acc_no is not the team's relation code; state
                    // 3 strips what the main account pays, chosen by mode. A state other than 3 or
                    // 4 leaves the list empty.
                    if (tUOrderRela._in_state == "3")
                    {
                        // Room-charge-only team: the room charges (YW-SR-FF) are paid by the main
                        // account, so they are left out here.
                        if ("仅房费".Equals(pulbicway))
                        {
                            retAccountsList = ServiceConnect.HotelConnect.SearchHAccountsAndBalance(new THAccounts()
                            {
                                _no = accountsOrder._order_no
                            }).List.Where(
                                 cc => !cc._business_type.Contains("YW-SR-FF")).ToList();
                        }
                        else if ("房费+消费".Equals(pulbicway))
                        {
                            // Room-plus-consumption team: both room charges (YW-SR-FF) and
                            // YW-SR-SP entries are left out.
                            retAccountsList = ServiceConnect.HotelConnect.SearchHAccountsAndBalance(new THAccounts()
                            {
                                _no = accountsOrder._order_no
                            }).List.Where(
                                cc => !cc._business_type.Contains("YW-SR-FF") && !cc._business_type.Contains("YW-SR-SP")).ToList();
                        }
                    }
                }
            }
            else if (accountsOrder.GroupMark == "1")
            {
                // Group mark 1 prints what the user selected; ToList copies SelectedAccountsItems,
                // so the entries appended below don't reach the grid's selection.
                retAccountsList = SelectedAccountsItems.ToList();
            }
            else
            {
                // Any other group mark: every entry of this order.
                retAccountsList =
                    ServiceConnect.HotelConnect.SearchHAccountsAndBalance(new THAccounts()
                    {
                        _no = accountsOrder._order_no
                    }).List.ToList();
            }
            // Related orders with invoice state 2 have their entries appended after whichever
            // branch ran; the search runs only when a relation row was found.
            var tUOrderRelas = new TUOrderRela();
            tUOrderRelas._rela_code = tUOrderRela != null ? tUOrderRela._rela_code : null;
            if (tUOrderRela != null)
            ServiceConnect.UserConnect.SearchUOrderRela(tUOrderRelas).Where(cc => cc._invoic_state == "2").ToList().ForEach(item =>
            {
                retAccountsList.AddRange(ServiceConnect.HotelConnect.SearchHAccountsAndBalance(new THAccounts()
                {
                    _no = item._order_no
                }).List.ToList());
            });

            // Entries of business types YW-JS-GZ-GFC and YW-JS-GZ-GFR are left out of the printout
            // whichever branch produced them.
            return retAccountsList.Where(x => x._business_type != "YW-JS-GZ-GFC").Where(y => y._business_type != "YW-JS-GZ-GFR").ToList();
        }
        public TeamInfo TeamInformation
        {
            get { return _TeamInfo; }
            set
            {
                _TeamInfo = value;

                this.RaisePropertyChanged("TeamInformation");
            }
        }

        public bool IsVisibleofIsMalePay
        {
            get { return _IsVisibleofIsMalePay; }
            set
            {
                _IsVisibleofIsMalePay = value;
                this.RaisePropertyChanged("IsVisibleofIsMalePay");
            }
        }

        public string BusyContent
        {
            get { return _BusyContent; }
            set
            {
                _BusyContent = value;

                this.RaisePropertyChanged("BusyContent");
            }
        }

        public bool IsBusy
        {
            get { return _IsBusy; }
            set
            {
                // Acts only on a real change, so setting true while already busy starts no second
                // worker. Turning it on launches a BackgroundWorker whose completion handler sets
                // it back to false, which raises the change again for the busy indicator.
                if (_IsBusy != value)
                {
                    _IsBusy = value;
                    this.RaisePropertyChanged("IsBusy");

                    if (_IsBusy)
                    {
                        var backgroundWorker = new BackgroundWorker();
                        backgroundWorker.DoWork += OnBackgroundWorkerDoWork;
                        backgroundWorker.RunWorkerCompleted += OnBackgroundWorkerRunWorkerCompleted;
                        backgroundWorker.RunWorkerAsync();
                    }
                }
            }
        }
        private void OnBackgroundWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            var backgroundWorker = sender as BackgroundWorker;
            // Detaching both handlers drops the finished worker's event links to this view model;
            // a new worker is wired up each time IsBusy turns on.
            backgroundWorker.DoWork -= OnBackgroundWorkerDoWork;
            backgroundWorker.RunWorkerCompleted -= OnBackgroundWorkerRunWorkerCompleted;
            // BackgroundWorker raises RunWorkerCompleted on the starting thread when that thread
            // has a synchronization context, such as the WPF dispatcher, so the bound property
            // changes there; it also fires when LoadingAccounts throws, so busy is cleared either
            // way.
            IsBusy = false;
        }
        private void OnBackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a thread-pool thread, reading selectedItemDg when the work starts rather
            // than when IsBusy was set.
            LoadingAccounts(selectedItemDg);
        }
        public ObservableCollection<AccountsOrder> AccountsOrdersList
        {
            // Created empty on first read so a binding never receives null; the setter replaces
            // the whole collection, not its items.
            get { return _accountsOrdersList ?? (_accountsOrdersList = new ObservableCollection<AccountsOrder>()); }
            set
            {
                _accountsOrdersList = value;
                this.RaisePropertyChanged("AccountsOrdersList");
            }
        }
        /// <summary>
        /// 当前订单的账务信息
        /// </summary>
        public AccountsOrder AccountsOrders
        {
            // Falls back to an empty AccountsOrder, so ExecMoveCommand and other readers see a
            // blank group mark and relation code before an order is chosen rather than null.
            get { return _accountsOrders ?? (_accountsOrders = new AccountsOrder()); }
            set
            {
                _accountsOrders = value;
                this.RaisePropertyChanged("AccountsOrders");
            }
        }

        public bool IsAllChecked
        {
            get { return _IsAllChecked; }
            set
            {
                _IsAllChecked = value;
                this.RaisePropertyChanged("IsAllChecked");
            }
        }


        public ObservableCollection<Model.AutoChargingService.TUOrder> TuOrdersList
        {
            get { return _tuOrdersList ?? (_tuOrdersList = new ObservableCollection<Model.AutoChargingService.TUOrder>()); }
            set
            {
                _tuOrdersList = value;
                this.RaisePropertyChanged("TuOrdersList");
            }
        }
        /// <summary>
        /// 所有帐务信息
        /// </summary>
        public ObservableCollection<Accounts> ThAccountsList
        {
            get { return _thAccounts ?? (_thAccounts = new ObservableCollection<Accounts>()); }
            set
            {
                _thAccounts = value;
                this.RaisePropertyChanged("ThAccountsList");
            }
        }
        /// <summary>
        /// 所选择一条账务信息
        /// </summary>
        /// <summary>
        /// 所选择一条账务信息
        /// </summary>
        public Accounts SelectAccounts
        {
            get { return _selectAccounts; }
            set
            {
                _selectAccounts = value;
                this.RaisePropertyChanged("SelectAccounts");
            }
        }
        /// <summary>
        /// 所选择数据集合
        /// </summary>
        /// <summary>
        /// 所选择数据集合
        /// </summary>
        public ObservableCollection<Accounts> SelectedAccountsItems
        {
            // Unlike the lists above it has no empty default; GetPrintAccountsList with group mark
            // 1 and ExecMoveCommand use it directly, so it must be assigned first.
            get { return _SelectedAccountsItems; }
            set
            {
                _SelectedAccountsItems = value;
                this.RaisePropertyChanged("SelectedAccountsItems");
            }
        }
        /// <summary>
        /// 账务余额信息
        /// </summary>
        public ObservableCollection<Accounts> ThAccountsYe
        {
            get { return _thAccountsYe ?? (_thAccountsYe = new ObservableCollection<Accounts>()); }
            set
            {
                _thAccountsYe = value;
                this.RaisePropertyChanged("ThAccountsYe");
            }
        }
        /// <summary>
        /// 五大状态信息
        /// </summary>
        public RoomMaxStateModel MaxStateModel
        {
            get { return _maxstatemodel; }
            set
            {
                _maxstatemodel = value;
                this.RaisePropertyChanged("MaxStateModel");
            }
        }
        /// <summary>
        /// 所添加进的账务信息
        /// </summary>
        public THAccounts AddHAccounts
        {
            get { return _addHAccounts ?? (_addHAccounts = new THAccounts()); }
            set
            {
                _addHAccounts = value;
                this.RaisePropertyChanged("AddHAccounts");
            }
        }
        public BitmapImage GuestImage
        {
            get { return guestImage; }
            set
            {
                guestImage = value;
                this.RaisePropertyChanged("GuestImage");
            }
        }
        public string RoomPriceTip
        {
            get { return _RoomPriceTip; }
            set
            {
                _RoomPriceTip = value;
                this.RaisePropertyChanged("RoomPriceTip");
            }
        }
        public string RoomPriceInfo
        {
            get { return _RoomPriceInfo; }
            set
            {
                _RoomPriceInfo = value;
                this.RaisePropertyChanged("RoomPriceInfo");
            }
        }
        public Visibility YsqVisibility
        {
            get { return _YsqVisibility; }
            set
            {
                _YsqVisibility = value;
                this.RaisePropertyChanged("YsqVisibility");
            }
        }
        /// <summary>
        /// 已发信息visibility
        /// </summary>
        public Visibility GfeVisibility
        {
            get { return _GfeVisibility; }
            set
            {
                _GfeVisibility = value;
                this.RaisePropertyChanged("GfeVisibility");
            }
        }

        /// <summary>
        /// 将账务转移到另一房间
        /// </summary>
        public DelegateCommand MoveAccounts
        {
            // A new command object is returned on every read; CanMoveCommand always allows it, so
            // the permission check happens only when it runs.
            get { return new DelegateCommand(ExecMoveCommand, CanMoveCommand); }
        }
        public void ExecMoveCommand()
        {
            // Requires role permission TSQX0053; the message shown says the user lacks the right
            // to cancel automatic charging.
            if (!User.VerifyRolePerm(Constants.TSQX0053))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs
                {
                    Message = @"该用户没有取消自动计费权限！"
                });
                return;
            }
            // temp starts as a blank Accounts; the loop leaves it on the selected entry when
            // found, otherwise on the last entry checked, and the Equals test below tells the two
            // apart.
            Accounts temp = new Accounts();
            for (int i = 0; i < ThAccountsList.Count; i++)
            {
                temp = ThAccountsList[i];
                if (temp.Equals(SelectAccounts))
                {
                    // removeMoney keeps the amount taken out; the entry leaves both the full list
                    // and the selection, and break stops at the first match.
                    removeMoney = temp._money;
                    ThAccountsList.Remove(temp);
                    SelectedAccountsItems.Remove(temp);
                    break;
                }
            }
            //没有选中列表中的账务则不作处理
            if (!temp.Equals(SelectAccounts))
            {
                return;
            }

            // Query for a fresh balance, carrying over whether the removed entry was automatic.
            THAccounts order = new THAccounts();
            order._is_auto = temp.IsAuto;

            // Group mark 1: when one or more related orders are in state 3, the balance is fetched
            // again by relation code and this order's number, the same way for one or for many;
            // with none, nothing is recomputed.
            if (AccountsOrders.GroupMark == "1")
            {
                var cc = ServiceConnect.UserConnect.SearchUOrderRela(new TUOrderRela() { _rela_code = AccountsOrders.RelaCode, _in_state = "3" });
                if (cc.Count > 1)
                {
                    order._rela_code = AccountsOrders.RelaCode;
                    order._no = AccountsOrders._order_no;
                    var ass = ServiceConnect.HotelConnect.SearchHAccountsAndBalance(order);
                    SetAccountOrderComputeDataAgain(ass, AccountsOrders);
                }
                else
                    if (cc.Count == 1)
                    {
                        order._rela_code = AccountsOrders.RelaCode;
                        order._no = AccountsOrders._order_no;
                        var ass = ServiceConnect.HotelConnect.SearchHAccountsAndBalance(order);
                        SetAccountOrderComputeDataAgain(ass, AccountsOrders);
                    }
            }
            else if (AccountsOrders.GroupMark == "2")
            {
                // Group mark 2: the team total row is left alone, and so is the row whose name
                // equals the group name; any other member queries by the removed entry's own order
                // number.
                if (AccountsOrders.Name != "团队总账务")
                {
                    if (AccountsOrders.Name != AccountsOrders.GroupName)
                    {
                        order._rela_code = AccountsOrders.RelaCode;
                        order._no = temp._no;
                        var ass = ServiceConnect.HotelConnect.SearchHAccountsAndBalance(order);
                        SetAccountOrderComputeDataAgain(ass, AccountsOrders);

                    }
                    //不是主账务不作处理
                    else
                    {
                        return;
                    }
                }
            }
            else
            {
                // Other orders: the balance on the returned order account becomes the current
                // balance plus the removed amount before recomputing; e.g. Ye 300 and an entry of
                // 80 give 380.
                order._rela_code = AccountsOrders.RelaCode;
                order._no = temp._no;

                var ass = ServiceConnect.HotelConnect.SearchHAccountsAndBalance(order);
                var userSource = ass.OrderAccount;
                userSource.Ye = AccountsOrders.Ye + temp._money;
                SetAccountOrderComputeDataAgain(ass, AccountsOrders);
            }
        }
        private bool CanMoveCommand()
        {
            return true;
        }

        /// <summary>
        /// 保存方法
        /// </summary>
        public bool Savehandle(AccountsOrder Accountsorder)
        {
            // Clears the room-manage state to 0 and its remark on the caller's object itself
            // before copying, so the caller keeps those values even when saving fails. Returns
            // true only when UpdateorAddUOrder answers Constants.SUCCESS; any exception gives
            // false with no message.
            bool isSuccess = false;
            try
            {
                Accountsorder._room_manage_state = "0";
                Accountsorder._room_manage_remark = string.Empty;
                // Only the fields listed here are copied into the TUOrder that is sent.
                TUOrder Op = new TUOrder()
                 {
                     _id = Accountsorder._id,
                     _order_no = Accountsorder._order_no,
                     _hotelcode = Accountsorder._hotelcode,
                     _name = Accountsorder._name,
                     _spell = Accountsorder._spell,
                     _cred_type_code = Accountsorder._cred_type_code,
                     _cred_no = Accountsorder._cred_no,
                     _email = Accountsorder._email,
                     _room_no = Accountsorder._room_no,
                     //保存房间信息
                     _room_type_code = Accountsorder._room_type_code,
                     _standard_type = Accountsorder._standard_type,
                     _standard = Accountsorder._standard,
                     _price = Accountsorder._price,
                     _market_type = Accountsorder._market_type,
                     _channel = Accountsorder._channel,
                     _check_in_time = Accountsorder._check_in_time,
                     _due_check_out_time = Accountsorder._due_check_out_time,
                     _days = Accountsorder._days,
                     _secrecy = Accountsorder._secrecy,
                     _address = Accountsorder._address,
                     _others = Accountsorder._others,
                     _call_level = Accountsorder._call_level,
                     _account_to = Accountsorder._account_to,
                     _free_talk = Accountsorder._free_talk,
                     _create_time = Accountsorder._create_time,
                     _member_acc_no = Accountsorder._member_acc_no,
                     _unit_acc_no = Accountsorder._unit_acc_no,
                     _in_class_no = Accountsorder._in_class_no,
                     _in_creater = Accountsorder._in_creater,
                     _salesman = Accountsorder._salesman,
                     _invoice_no = Accountsorder._invoice_no,
                     _park_no = Accountsorder._park_no,
                     _need_breakfast = Accountsorder._need_breakfast,
                     _breakfast = Accountsorder._breakfast,
                     _remark = Accountsorder._remark,
                     _activity_code = Accountsorder._activity_code,
                     _guarantee_no = Accountsorder._guarantee_no,
                     _archives_no = Accountsorder._archives_no,
                     _medi_code = Accountsorder._medi_code,
                     _room_manage_state = Accountsorder._room_manage_state,
                     _room_manage_remark = Accountsorder._room_manage_remark,
                     _rela_code = Accountsorder._rela_code
                 };
                string iRet = ServiceConnect.UserConnect.UpdateorAddUOrder(Op);
                if (iRet == Constants.SUCCESS)
                    isSuccess = true;
            }
            catch (Exception)
            {
                isSuccess = false;

            }
            return isSuccess;

        }

    }
}
