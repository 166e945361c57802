/*
 * Drives the unit account-book screen: it loads one page of account books for the current hotel,
 * filtered by settlement state, and offers commands to add or edit a book, settle it, undo a
 * settlement and pick a unit. QuerySelect builds a THAccountBook filter, fetches a page from
 * HotelConnect and swaps creator and settler user IDs for display names, keeping the original
 * creator IDs in _createrIds. ExecUndo reads that map to write the ID back before saving. Each
 * dialog-based command reruns QuerySelect with the selected state, empty filters and the default
 * page once the dialog closes.
 */
using Common;
using Common.Command;
using Common.CommonView;
using static Common.Constants;
using Common.Event;
using Common.ViewModelBase;
using CustomerManagement.ChildWindow;
using Model.HotelModels;
using Model.HotelService;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using Microsoft.Practices.Prism.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
using WareHouseConnect = Model.WareHouseConnect;
namespace CustomerManagement.ViewModel
{
    /// <summary>
    /// 单位账套VM
    /// </summary>
    public class MediAccountBookViewModel : BaseViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public MediAccountBookViewModel()
        {
            // Fills the three state options; their OrderType strings must match the comparisons in
            // QuerySelect exactly, or no State filter is set.
            StateList.Clear();
            StateList.Add(new OrderInquiryType() { OrderType = "全部" });
            StateList.Add(new OrderInquiryType() { OrderType = "未结" });
            StateList.Add(new OrderInquiryType() { OrderType = "已结" });
            SelectedState = StateList.FirstOrDefault(x => x.OrderType == "未结");
            // Starts on the unsettled option and loads the default page with no unit or book-name
            // filter.
            QuerySelect(SelectedState, string.Empty, string.Empty, Constants.PageIndex, Constants.Pagesize);
        }
        /// <summary>
        /// 账套查询参数
        /// </summary>
        THAccountBook _param = new THAccountBook();
        /// <summary>
        /// Maps each book on the current page to its Creater value as loaded, before QuerySelect
        /// overwrites it with a display name. It is rebuilt on every query, so only books from the
        /// latest page are found.
        /// </summary>
        private Dictionary<THAccountBook, string> _createrIds = new Dictionary<THAccountBook, string>();

        /// <summary>
        /// 查询方法
        /// </summary>
        /// <param name="type">账套状态</param>
        /// <param name="archives_no">单位编号</param>
        /// <param name="bookname">账套名称</param>
        /// <param name="pageindex">页码</param>
        /// <param name="pagesize">每页条数</param>
        public void QuerySelect(OrderInquiryType type,string archives_no,string bookname, int pageindex, int pagesize)
        {
            // A fresh filter on every call, so State stays unset unless a branch below assigns it;
            // for example, the empty default SelectedState has a null OrderType, matches no branch
            // and queries all states.
            _param = new THAccountBook();
            // IsBusy is raised before loading and cleared by the completion delegate passed as the
            // second argument to LoadData.
            IsBusy = true;
            AsyncLoadData loader = new AsyncLoadData();
            loader.LoadData(() =>
            {
                try
                {
                    AccSetManageList.Clear();
                    // Maps the option text to the State filter: "全部" leaves it null, "未结" sends
                    // "0" and "已结" sends "1".
                    if (type.OrderType == "全部")
                    {
                        _param.State = null;
                    }
                    else if (type.OrderType == "未结")
                    {
                        _param.State = "0";
                    }
                    if (type.OrderType == "已结")
                    {
                        _param.State = "1";
                    }
                    _param.HotelCode = User.GetHotel()._hotel_code;
                    _param.ArchivesNo = archives_no;
                    _param.AccountBookName = bookname;
                    _param.CustomeType = 0;
                    // Requests one page through PageUtil; AccBookPage keeps the page object and
                    // its List becomes the bound collection.
                    AccBookPage = HotelConnect.SearchHAccountBook(_param, new PageUtil { _pageIndex = pageindex, _pagesize = pagesize });
                    AccSetManageList = AccBookPage.List;
                    // Captured before the loops below replace IDs with names, so ExecUndo can
                    // restore the raw creator ID.
                    _createrIds = AccSetManageList.ToDictionary(x => x, x => x.Creater);
                    // Looks up each creator ID other than "System" or null and replaces it with
                    // the user's name; First throws when no user matches, and the catch below then
                    // stops the remaining conversions.
                    AccSetManageList.Where(x => x.Creater != "System" && x.Creater != null).ToList().ForEach(delegate(THAccountBook x)
                    {
                        x.Creater = WareHouseConnect.SearchHUser(new THUser{_user_id=x.Creater}).First()._name;
                    });

                    // Same conversion for the settler; a book settled by "System" keeps that
                    // literal text.
                    AccSetManageList.Where(x => x.SettleMen != "System" && x.SettleMen != null).ToList().ForEach(delegate(THAccountBook x)
                    {
                        x.SettleMen = WareHouseConnect.SearchHUser(new THUser { _user_id = x.SettleMen }).First()._name;
                    });
                }
                catch (Exception e)
                {
                    // Any failure during the load is only written to the console; the list keeps
                    // whatever was assigned before the exception.
                    Console.WriteLine(e.Message);
                }
            }, () =>
            {
                // Completion delegate: clears the busy flag; exceptions in the load delegate are
                // caught there and do not reach LoadData.
                IsBusy = false;
            });
        }
        

        #region [新增]
        /// <summary>
        /// 单位新建账套
        /// </summary>
        private RelayCommand _addCommand;
        public ICommand AddCommand
        {
            // Cached after the first read, while the DelegateCommand properties in this class
            // build a new command on every read.
            get { return _addCommand ?? (_addCommand = new RelayCommand(param => this.AddCom())); }
        }

        private void AddCom()
        {
            // The dialog is modal, so the reload below runs only after it closes.
            AddAccountBookWindow f = new AddAccountBookWindow(0);
            f.ShowDialog();
            QuerySelect(SelectedState, string.Empty, string.Empty, Constants.PageIndex, Constants.Pagesize);
        }
        #endregion
        #region [编辑]
        public DelegateCommand<object> EditAccbookCommand
        {
            get { return new DelegateCommand<object>(this.ExecEdit, this.CanExecEdit); }
        }

        private void ExecEdit(object o)
        {
            // Passes the selected book to the dialog; with no selection, the getter supplies an
            // empty THAccountBook.
            AddAccountBookWindow f = new AddAccountBookWindow(SelectAccSetManageItem,0);
            f.ShowDialog();
            QuerySelect(SelectedState, string.Empty, string.Empty, Constants.PageIndex, Constants.Pagesize);
        }
        private bool CanExecEdit(object o)
        {
            return true;
        }
        #endregion

        #region [撤销结账]
        public DelegateCommand<object> UndoInvoiceCommand
        {
            get { return new DelegateCommand<object>(this.ExecUndo, this.CanExecUndo); }
        }
        private void ExecUndo(object o)
        {
            // Checks the user's role against the permission constant TSQX0054 before anything
            // changes; without it, the user is told and the list is reloaded.
            if (!User.VerifyRolePerm(Constants.TSQX0054))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "该用户没有撤销账套结账的权限！" });
                QuerySelect(SelectedState, string.Empty, string.Empty, Constants.PageIndex, Constants.Pagesize);
                return;
            }
            // Stops without a message when the selection has no ArchivesNo.
            if (SelectAccSetManageItem.ArchivesNo == null)
            {
                return;
            }
            THAccountBook master = new THAccountBook();
            // master refers to the selected book itself, so the edits below also change that row
            // in the list; the object created on the line above is discarded.
            master = SelectAccSetManageItem;
            master.State = "0";
            master.SettleMen = null;
            string createrId;
            // Restores the creator user ID that QuerySelect replaced with a display name, so the
            // saved record holds the ID; if the book is not in the map, the current Creater value
            // is sent unchanged.
            master.Creater = _createrIds.TryGetValue(master, out createrId) ? createrId : master.Creater;
            master.SettleTime = null;
            //解除账套结账操作
            bool save_flag = HotelConnect.UpdateHAccountBookNew(master);
            // The book record is updated first; when that fails, the unit account state update is
            // not attempted and the list is reloaded from the server.
            if (!save_flag)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "撤销结账失败！" });
                QuerySelect(SelectedState, string.Empty, string.Empty, Constants.PageIndex, Constants.Pagesize);
                return;
            }

            // Second step: updates the unit account state for the same book; a failure here only
            // shows a message, and the book update from the first step stays saved.
            bool flag = HotelConnect.UpdateHunitAccState(master);
            if (!flag)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "撤销结账失败！" });
            }
            else
            {
                // On success, writes an operation log entry for the current user with business
                // type Y6-4 under Y6, naming the book, the operator and the time.
                TUCheckInLog para = new TUCheckInLog();
                para._hotel_code = User.GetUser()._hotel_code;
                para._ip = User.GetUser()._ip;
                para._name = master.AccountBookName;
                para._creater = User.GetUser()._name;
                para._business_type = "Y6-4";
                para._business_detail = "其它日志(账套撤销结账成功:/账套名:" + master.AccountBookName + "/操作员：" + para._creater + "/操作时间：" + DateTime.Now + ")";
                para._bigbusiness_type = "Y6";
                para._create_time = DateTime.Now;
                UserConnect.SaveUCheckInLog(para); ;
            }
            // Reloads with the current state filter, empty unit and book name, and the default
            // page in both outcomes.
            QuerySelect(SelectedState, string.Empty, string.Empty, Constants.PageIndex, Constants.Pagesize);
        }
        private bool CanExecUndo(object o)
        {
            return true;
        }
        #endregion

        #region [挂账结账]
        public DelegateCommand<object> InvoiceCommand
        {
            get { return new DelegateCommand<object>(this.ExecInvoice, this.CanExecInvoice); }
        }


        private void ExecInvoice(object o)
        {
            // Nothing happens unless the selected book has an ArchivesNo.
            if (SelectAccSetManageItem.ArchivesNo == null)
            {
                return;
            }
            UnitAccountModel unitAccountModel = new UnitAccountModel();
            unitAccountModel._medi_code = SelectAccSetManageItem.ArchivesNo;
            unitAccountModel._medi_name = SelectAccSetManageItem.UnitName;
            unitAccountModel._custom_type = 1;//表示开票单位下挂账
            // A unit code containing "OTA", for example "OTA01", opens the OTA clearing dialog;
            // every other code opens AccountClearing. Both dialogs receive the unit model and the
            // selected book.
            if (unitAccountModel._medi_code.Contains("OTA"))
            {
                OTAAccountClearingWindow otaWindow = new OTAAccountClearingWindow(unitAccountModel, SelectAccSetManageItem);
                otaWindow.ShowDialog();
            }
            else
            {
                AccountClearing accountWindow = new AccountClearing(unitAccountModel, SelectAccSetManageItem);
                accountWindow.ShowDialog();
            }
            QuerySelect(SelectedState, string.Empty, string.Empty, Constants.PageIndex, Constants.Pagesize);
        }
        private bool CanExecInvoice(object o)
        {
            return true;
        }
        #endregion

        #region [选择单位]
        /// <summary>
        /// 单位清空
        /// </summary>
        public Telerik.Windows.Controls.DelegateCommand UnitClearCommand
        {
            get { return new Telerik.Windows.Controls.DelegateCommand(ExecUnitClearCommand, CanExecUnitClearCommand); }
        }

        private bool CanExecUnitClearCommand(object obj)
        {
            return true;
        }

        private void ExecUnitClearCommand(object obj)
        {
            // Clearing only nulls Unit; it does not rerun the query.
            Unit = null;
        }
        private RelayCommand _selectUnitCommand;
        public ICommand SelectUnitCommand
        {
            get { return _selectUnitCommand ?? (_selectUnitCommand = new RelayCommand(param => this.UnitCom())); }
        }

        private void UnitCom()
        {
            // Opens the customer picker limited to state 3 with single selection, owned by the
            // main window so it stays in front of it.
            SelectCustomer Window = new SelectCustomer(new GuestState
            {
                State = 3,
                SelectionMode = System.Windows.Controls.SelectionMode.Single,
                StateList = { 3 }
            });
            Window.Owner = Application.Current.MainWindow;
            Window.ShowDialog();
            // _Customer is null when nothing was chosen; otherwise each selection is copied into a
            // TUMedi, so with several items Unit would end up as the last one.
            if (Window._Customer != null)
            {
                foreach (CheckInCustomer item in Window._Customer)
                {
                    TUMedi medi = new TUMedi();
                    medi._medi_code = item.CustomerCode;
                    medi._medi_name = item.CustormerName;
                    Unit = medi;
                }

            }
        }
        #endregion

        #region [账套清空]
        /// <summary>
        /// 账套清空
        /// </summary>
        private RelayCommand _accSetClearCommand;
        public ICommand AccSetClearCommand
        {
            get { return _accSetClearCommand ?? (_accSetClearCommand = new RelayCommand(param => this.SetClearCom())); }
        }

        private void SetClearCom()
        {
        }
        #endregion
        #region [选择账套]
        /// <summary>
        /// 选择账套
        /// </summary>
        private RelayCommand _selectAccSetCommand;
        public ICommand SelectAccSetCommand
        {
            get { return _selectAccSetCommand ?? (_selectAccSetCommand = new RelayCommand(param => this.AccSetCom())); }
        }

        private void AccSetCom()
        {

        }
        #endregion
        #region [查询]
        /// <summary>
        /// 查询
        /// </summary>
        private RelayCommand _searchCommand;
        public ICommand SearchCommand
        {
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(param => this.SearchCom())); }
        }

        private void SearchCom()
        {
        }
        #endregion
        #region [工具栏编辑]
        /// <summary>
        /// 编辑
        /// </summary>
        private RelayCommand _editCommand;
        public ICommand EditCommand
        {
            get { return _editCommand ?? (_editCommand = new RelayCommand(param => this.EditCom())); }
        }

        private void EditCom()
        {

        }
        #endregion

        #region 属性

        /// <summary>
        /// 标记
        /// </summary>
        private string _isTag = "更多>>";
        /// <summary>
        /// Starts as the label text "更多&gt;&gt;"; nothing in this class changes it.
        /// </summary>
        public string IsTag
        {
            get { return _isTag; }
            set
            {
                _isTag = value;
                RaisePropertyChanged("IsTag");
            }
        }

        /// <summary>
        /// 是否展开
        /// </summary>
        private bool _isExtended;
        public bool IsExtended
        {
            get { return _isExtended; }
            set
            {
                _isExtended = value;
                RaisePropertyChanged("IsExtended");
            }
        }

        #region[单位]
        private TUMedi _Unit;
        /// <summary>
        /// Set by UnitCom from the picker result and cleared by UnitClearCommand; the QuerySelect
        /// calls in this class pass an empty unit code instead of this value.
        /// </summary>
        public TUMedi Unit
        {
            get { return _Unit; }
            set
            {
                _Unit = value;
                RaisePropertyChanged("Unit");
            }
        }
        #endregion

        #region[账套查询列表]
        private DataPage<THAccountBook> _accBookPage;
        /// <summary>
        /// Holds the last page returned by SearchHAccountBook; an empty page is created on first
        /// read, before any query completes.
        /// </summary>
        public DataPage<THAccountBook> AccBookPage
        {
            get { return _accBookPage ?? (_accBookPage = new DataPage<THAccountBook>()); }
            set
            {
                _accBookPage = value;
                RaisePropertyChanged("AccBookPage");
            }
        }
        #endregion

        #region[状态]
        /// <summary>
        /// 状态列表
        /// </summary>
        private ObservableCollection<OrderInquiryType> _stateList;
        /// <summary>
        /// Filled in the constructor; the OrderType text of each option drives the State filter in
        /// QuerySelect.
        /// </summary>
        public ObservableCollection<OrderInquiryType> StateList
        {
            get { return _stateList ?? (_stateList = new ObservableCollection<OrderInquiryType>()); }
            set
            {
                _stateList = value;
                RaisePropertyChanged("StateList");
            }
        }
        private OrderInquiryType _selectedState;
        /// <summary>
        /// 选择状态
        /// </summary>
        public OrderInquiryType SelectedState
        {
            get
            {
                // An empty option is created on first read so bindings never get null; QuerySelect
                // matches no branch for it.
                return _selectedState ?? (_selectedState = new OrderInquiryType());
            }
            set
            {
                _selectedState = value;
                RaisePropertyChanged("SelectedState");
            }
        }
        #endregion


        #region[账套新增]
        private ObservableCollection<THAccountBook> _accSetManageList;
        /// <summary>
        /// 账套集合
        /// </summary>
        public ObservableCollection<THAccountBook> AccSetManageList
        {
            // Each query replaces the whole collection rather than adding items one by one, so
            // bindings are notified through the setter.
            get { return _accSetManageList ?? (_accSetManageList = new ObservableCollection<THAccountBook>()); }
            set
            {
                _accSetManageList = value;
                RaisePropertyChanged("AccSetManageList");
            }

        }

        private THAccountBook _selectAccSetManageItem;
        /// <summary>
        /// 选择账套
        /// </summary>
        public THAccountBook SelectAccSetManageItem
        {
            // Falls back to an empty book when nothing is selected, so the commands check
            // ArchivesNo rather than null.
            get { return _selectAccSetManageItem ?? (_selectAccSetManageItem = new THAccountBook()); }

            set { _selectAccSetManageItem = value; RaisePropertyChanged("SelectAccSetManageItem"); }
        }
        #endregion

        #endregion
    }
}
