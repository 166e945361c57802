/*
 * Lists the account books of protocol units in a view model. The constructor fills a three-entry
 * state filter, picks the unsettled entry and loads the first page. QuerySelect rebuilds a
 * THAccountBook filter, searches through HotelConnect, and swaps creator and settler user IDs in
 * the rows for display names. Before the swap it keeps the original creator IDs in _createrIds.
 * The add, edit and settle commands open a modal window and then reload with the current state and
 * empty search text. Undoing a settlement resets the selected book, restores its creator ID from
 * the map, updates the book and then the unit totals, and writes a log.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Common.Command;
using Common;
using Model;
using Model.HotelModels;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using Common.CommonView;
using Model.HotelService;
using Common.ViewModelBase;
using Microsoft.Practices.Prism.Commands;
using Common.Event;
using Telerik.Windows.Controls;
using CustomerManagement.ChildWindow;
namespace CustomerManagement.ViewModel
{
    public class UnitAccountBookViewModel : BaseViewModel, System.ComponentModel.INotifyPropertyChanged
    {
        #region 属性
        /// <summary>
        /// The search filter. It is replaced with a new instance on every QuerySelect call, so no
        /// state value from an earlier query carries over.
        /// </summary>
        private THAccountBook _param;
        private string _isTag = "更多>>";
        private RelayCommand _addCommand;
        private RelayCommand _selectUnitCommand;
        private RelayCommand _accSetClearCommand;
        private RelayCommand _selectAccSetCommand;
        private RelayCommand _searchCommand;
        private RelayCommand _editCommand;
        private bool _isExtended;
        private TUProtocolUnit _Unit;
        private DataPage<THAccountBook> _accBookPage;
        private ObservableCollection<OrderInquiryType> _stateList;
        private OrderInquiryType _selectedState;
        private ObservableCollection<THAccountBook> _accSetManageList;
        private THAccountBook _selectAccSetManageItem;
        /// <summary>
        /// Maps each book instance of the current page to the Creater value it had when loaded.
        /// ExecUndo reads it to send back the ID instead of the display name that QuerySelect put
        /// in its place.
        /// </summary>
        private Dictionary<THAccountBook, string> _createrIds = new Dictionary<THAccountBook, string>();
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public UnitAccountBookViewModel()
        {
            // Clearing first keeps the list at exactly the three entries added below.
            StateList.Clear();
            StateList.Add(new OrderInquiryType { OrderType = "全部" });
            StateList.Add(new OrderInquiryType { OrderType = "未结" });
            StateList.Add(new OrderInquiryType { OrderType = "已结" });
            // The default filter is "未结", which QuerySelect turns into State "0".
            SelectedState = StateList.FirstOrDefault(x => x.OrderType == "未结");

            // The initial load has no archive number or book name filter. It uses the default page
            // index and size.
            QuerySelect(this.SelectedState, "", "", Constants.PageIndex, Constants.Pagesize);
        }


        #region 方法
        /// <summary>
        /// Loads one page of protocol-unit account books matching the state entry, archive number
        /// and book name. It then replaces AccSetManageList and AccBookPage with the result and
        /// converts user IDs to names. Every command that changes data calls it again, always with
        /// empty archive number and book name.
        /// </summary>
        public void QuerySelect(OrderInquiryType type, string archives_no, string bookname, int pageindex, int pagesize)
        {
            _param = new THAccountBook();
            // IsBusy is cleared by the second delegate passed to LoadData. Exceptions inside the
            // work delegate are caught, so an error does not skip that callback.
            IsBusy = true;

            AsyncLoadData load = new AsyncLoadData();
            load.LoadData(() =>
            {
                try
                {
                    AccSetManageList.Clear();
                    // State mapping: "全部" gives null (no state filter), "未结" gives "0", and "已结"
                    // gives "1". Any other text, including the null OrderType of an empty
                    // SelectedState, leaves State at its default on the fresh filter.
                    if (type.OrderType == "全部")
                    {
                       _param.State = null;
                    }
                    else if (type.OrderType == "未结")
                    {
                        this._param.State = "0";
                    }
                    // This is a separate if, not an else-if. The three texts differ, so at most
                    // one branch sets State.
                    if (type.OrderType == "已结")
                    {
                        this._param.State = "1";
                    }
                    this._param.HotelCode = Common.User.GetHotel()._hotel_code;
                    this._param.ArchivesNo = archives_no;
                    // 客户类型  调取协议单位账号所有
                    this._param.CustomeType = 1;
                    this._param.AccountBookName = bookname;
                    // The page index and size go straight into PageUtil. Assigning AccBookPage
                    // raises its change notification.
                    AccBookPage = HotelConnect.SearchHAccountBook(_param, new PageUtil()
                    {
                        _pageIndex = pageindex,
                        _pagesize = pagesize,
                    });

                    AccSetManageList = AccBookPage.List;
                    // This snapshot must be taken before the two lines below overwrite Creater
                    // with user names. Otherwise ExecUndo would restore a name instead of an ID.
                    _createrIds = AccSetManageList.ToDictionary(x => x, x => x.Creater);
                    // Rows whose creator is "System" or null keep the value as is. Every other row
                    // triggers its own user lookup, and First() takes the first match's name.
                    AccSetManageList.Where(x => x.Creater != "System" && x.Creater != null).ToList().ForEach(x => x.Creater = WareHouseConnect.SearchHUser(new THUser { _user_id = x.Creater }).First()._name);
                    // Settler IDs become names the same way, but no original is kept. ExecUndo
                    // sets SettleMen to null anyway.
                    AccSetManageList.Where(x => x.SettleMen != "System" && x.SettleMen != null).ToList().ForEach(x => x.SettleMen = WareHouseConnect.SearchHUser(new THUser { _user_id = x.SettleMen }).First()._name);

                }
                catch (Exception ex)
                {
                    // Any exception from the search or the lookups ends the work here with only a
                    // console message. The list keeps whatever rows were assigned and converted
                    // before the error.
                    Console.WriteLine(ex.Message);
                }

            }, () =>
            {
                IsBusy = false;
            });
        }

        #endregion


        #region Command

        #region  新增

        public ICommand AddCommand
        {
            get
            {
                // Created once on first access and then reused.
                return _addCommand ?? (_addCommand = new RelayCommand(
                    param => AddCom()));
            }
        }

        private void AddCom()
        {
            AddAccountBookWindow winAdd = new AddAccountBookWindow(1);
            // ShowDialog blocks until the window closes. The list is therefore reloaded only
            // afterwards, picking up any added book.
            winAdd.ShowDialog();
            QuerySelect(this.SelectedState, "", "", Constants.PageIndex, Constants.Pagesize);
        }

        #endregion

        #region 编辑账套
        /// <summary>
        /// Unlike the RelayCommand properties, every get builds a new command. CanExecEdit always
        /// allows execution.
        /// </summary>
        public DelegateCommand<object> EditAccbookCommand
        {
            get
            {
                return new DelegateCommand<object>(ExecEdit, CanExecEdit);
            }
        }
        private void ExecEdit(object o)
        {
            // 1、账套编辑窗口
            AddAccountBookWindow winAdd = new AddAccountBookWindow(this.SelectAccSetManageItem, 1);
            // The selected book is passed to the window. When nothing is selected, the getter
            // supplies a new empty THAccountBook instead of null.
            winAdd.ShowDialog();
            QuerySelect(this.SelectedState, "", "", Constants.PageIndex, Constants.Pagesize);
        }
        private bool CanExecEdit(object o)
        {
            return true;
        }
        #endregion

        #region 撤销结账
        public DelegateCommand<object> UndoInvoiceCommand
        {
            get
            {
                return new DelegateCommand<object>(ExecUndo, CanExecUndo);
            }
        }
        private void ExecUndo(object o)
        {
            // Without this permission, the method only shows a message and then reloads the list.
            if (!User.VerifyRolePerm(Constants.TSQX0054))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "该用户没有撤销账套结账的权限！" });
            }
            else
            {
                // SelectAccSetManageItem is never null, so an empty selection is detected by its
                // null ArchivesNo. This return also skips the reload at the end of the method.
                if (this.SelectAccSetManageItem.ArchivesNo == null)
                {
                    return;
                }
                THAccountBook book = new THAccountBook();
                // This assigns the selected instance itself, so the state, settler and time
                // changes appear directly on the row in the list. The THAccountBook created on the
                // line above is discarded.
                book = this.SelectAccSetManageItem;
                book.State = "0";
                book.SettleMen = null;
                string createrId;
                // QuerySelect replaced the creator ID with a display name. This restores the ID
                // recorded for this instance, or keeps the current value if the book is not in the
                // map.
                book.Creater = _createrIds.TryGetValue(book, out createrId) ? createrId : book.Creater;
                book.SettleTime = null;

                // 1、修改账套状态
                bool upState = HotelConnect.UpdateHAccountBookNew(book);
                if (!upState)
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "撤销结账失败！" });
                }
                else
                {
                    // 2、修改单位累计数
                    bool upunitAccState = HotelConnect.UpdateHunitAccState(book);
                    if (!upunitAccState)
                    {
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "撤销结账失败！" });
                    }
                    else
                    {
                        // 添加操作日志（撤销结账）
                        TUCheckInLog checkInLog = new TUCheckInLog();
                        // The log is stamped with the current user's hotel code, IP and name. Its
                        // time comes from the local clock.
                        checkInLog._hotel_code = User.GetUser()._hotel_code;
                        checkInLog._ip = User.GetUser()._ip;
                        checkInLog._name = book.AccountBookName;
                        checkInLog._creater = User.GetUser()._name;
                        checkInLog._business_type = "Y6-4";//撤销结账
                        checkInLog._business_detail = "其它日志(账套撤销结账成功:/账套名:" + book.AccountBookName + "/操作员：" + checkInLog._name + "/操作时间：" + DateTime.Now + ")";
                        checkInLog._bigbusiness_type = "Y6";
                        checkInLog._create_time = DateTime.Now;
                        UserConnect.SaveUCheckInLog(checkInLog);
                    }
                }
            }

            // The list is reloaded after a missing permission, a failure or a success. Only the
            // empty-selection return above skips it.
            QuerySelect(this.SelectedState, "", "", Constants.PageIndex, Constants.Pagesize);
        }
        #endregion
        #region 单位结账
        public DelegateCommand<object> InvoiceCommand
        {
            get
            {
                return new DelegateCommand<object>(ExecInvoice, CanExecInvoice);
            }
        }
        private void ExecInvoice(object o)
        {
            // 1、账套结账窗口
            UnitAccountModel unitAccModel = new UnitAccountModel();
            unitAccModel._archives_no = this.SelectAccSetManageItem.ArchivesNo;
            unitAccModel._unit_name = this.SelectAccSetManageItem.UnitName;
            THAccountBook selectBook = new THAccountBook();
            THAccountBook book = this.SelectAccSetManageItem;
            // The archive number and unit name come from the selected row, and the custom type is
            // set to 0. The clearing window gets both this model and the selected book itself.
            unitAccModel._custom_type = 0;
            AccountClearing winAdd = new AccountClearing(unitAccModel, this.SelectAccSetManageItem);
            winAdd.ShowDialog();
            // The reload shows any state change made in the clearing window.
            QuerySelect(this.SelectedState, "", "", Constants.PageIndex, Constants.Pagesize);
        }
        private bool CanExecInvoice(object o)
        {
            return true;
        }
        #endregion

        #region  结账撤销
        private bool CanExecUndo(object o)
        {
            return true;
        }

        #endregion
        #region 单位帐套查询

        #region  清除查询条件
        public Telerik.Windows.Controls.DelegateCommand UnitClearCommand
        {
            get
            {
                // A new Telerik DelegateCommand is built on every get. Its predicate always
                // returns true.
                return new Telerik.Windows.Controls.DelegateCommand(new Action<object>(this.ExecUnitClearCommand), new System.Predicate<object>(this.CanExecUnitClearCommand));
            }
        }
        private bool CanExecUnitClearCommand(object obj)
        {
            return true;
        }

        private void ExecUnitClearCommand(object obj)
        {
            // Clearing sets Unit to null and raises its change notification.
            this.Unit = null;
        }
        #endregion

        #region 选择单位
        public ICommand SelectUnitCommand
        {
            get
            {
                return _selectUnitCommand ?? (_selectUnitCommand = new RelayCommand(
                    param => UnitCom()));
            }
        }

        private void UnitCom()
        {
            // 弹出的客户列表仅含有入住客户
            SelectCustomer select = new SelectCustomer(new GuestState { State = 2, SelectionMode = System.Windows.Controls.SelectionMode.Single, StateList = { 2 } });
            // Owning the dialog by the main window keeps it attached to that window while
            // ShowDialog blocks.
            select.Owner = System.Windows.Application.Current.MainWindow;
            select.ShowDialog();
            if (select._Customer != null)
            {
                // Unit is reassigned for each returned customer, so with several results the last
                // one wins. The single selection mode passed above limits this to one.
                foreach (CheckInCustomer item in select._Customer)
                {
                    TUProtocolUnit pro = new TUProtocolUnit();
                    // Only the archive number, name and standard code are copied into the new
                    // TUProtocolUnit.
                    pro._archives_no = item.CustomerCode;
                    pro._name = item.CustormerName;
                    pro._standard = item.StandardCode;
                    this.Unit = pro;
                }
            }
        }
        #endregion

        #endregion

        #region 清除账套

        public ICommand AccSetClearCommand
        {
            get
            {
                return _accSetClearCommand ?? (_accSetClearCommand = new RelayCommand(
                    param => SetClearCom()));
            }
        }

        private void SetClearCom()
        {
        }

        #endregion

        #region 账套查询(需求去掉)

        public ICommand SelectAccSetCommand
        {
            get
            {
                return _selectAccSetCommand ?? (_selectAccSetCommand = new RelayCommand(
                    param => AccSetCom()));
            }
        }

        private void AccSetCom()
        {
        }

        #endregion

        #region 查询

        public ICommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(
                    param => SearchCom()));
            }
        }

        private void SearchCom()
        {
        }

        #endregion

        #region 编辑(需求去掉)

        public ICommand EditCommand
        {
            get
            {
                return _editCommand ?? (_editCommand = new RelayCommand(
                    param => EditCom()));
            }
        }

        private void EditCom()
        {
        }

        #endregion

        #endregion
        #region 属性集

        /// <summary>
        /// 是否扩展
        /// </summary>
        public string IsTag
        {
            get { return _isTag; }
            set
            {
                _isTag = value;
                this.RaisePropertyChanged("IsTag");
            }
        }
        /// <summary>
        /// 是否扩展
        /// </summary>
        public bool IsExtended
        {
            get { return _isExtended; }
            set
            {
                _isExtended = value;
                this.RaisePropertyChanged("IsExtended");
            }
        }
        /// <summary>
        /// 选择单位
        /// </summary>
        public TUProtocolUnit Unit
        {
            get { return _Unit; }
            set
            {
                _Unit = value;
                this.RaisePropertyChanged("Unit");
            }
        }

        /// <summary>
        /// 帐套管理
        /// </summary>
        public DataPage<THAccountBook> AccBookPage
        {
            // The getter lazily creates an empty page, so bindings read a non-null value before
            // the first load finishes.
            get { return _accBookPage ?? (_accBookPage = new DataPage<THAccountBook>()); }
            set
            {
                _accBookPage = value;
                this.RaisePropertyChanged("AccBookPage");
            }
        }

        /// <summary>
        /// 状态  （全部！未结！已结）
        /// </summary>
        public ObservableCollection<OrderInquiryType> StateList
        {
            get { return _stateList ?? (_stateList = new ObservableCollection<OrderInquiryType>()); }
            set
            {
                _stateList = value;
                this.RaisePropertyChanged("StateList");
            }
        }

        /// <summary>
        /// 选择类型
        /// </summary>
        public OrderInquiryType SelectedState
        {
            // The getter creates an empty OrderInquiryType when none is set. Passing it to
            // QuerySelect matches none of the three texts and so leaves State unset.
            get { return _selectedState ?? (_selectedState = new OrderInquiryType()); }
            set
            {
                _selectedState = value;
                this.RaisePropertyChanged("SelectedState");
            }
        }


        /// <summary>
        /// 账套列表
        /// </summary>
        public ObservableCollection<THAccountBook> AccSetManageList
        {
            // QuerySelect first clears the current collection and then replaces it with the page's
            // list. Bindings follow the new instance through the change notification.
            get { return _accSetManageList ?? (_accSetManageList = new ObservableCollection<THAccountBook>()); }
            set
            {
                _accSetManageList = value;
                this.RaisePropertyChanged("AccSetManageList");
            }
        }

        /// <summary>
        /// 选中的账套
        /// </summary>
        public THAccountBook SelectAccSetManageItem
        {
            // The getter never returns null because it creates an empty book on demand. Commands
            // that act on the selection must check a field such as ArchivesNo to detect that
            // nothing is selected.
            get { return _selectAccSetManageItem ?? (_selectAccSetManageItem = new THAccountBook()); }
            set
            {
                _selectAccSetManageItem = value;
                this.RaisePropertyChanged("SelectAccSetManageItem");
            }
        }
        #endregion
    }

}
