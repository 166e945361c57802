/*
 * View model for the allot list screen. Refresh first loads the warehouse list and then the allot
 * serial list, and the order matters because every allot search passes that warehouse list along.
 * Date bounds and SearchText fill a shared filter object before each search. Selecting a row, or
 * running EditCommand, loads that allot code's detail lines into TwAllotDetailList, and LookDetail
 * shows or hides the detail area.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using Common.Command;
using Common.Event;
using Common.ViewModelBase;
using DepotManagement.ChildWindow;
using GrapeCity.ActiveReports.Extensibility;
using Microsoft.Practices.Prism.Commands;
using Model;
using Model.WWarehouseService;

namespace DepotManagement.ViewModels
{
    public class AllotViewModel : BaseViewModel
    {
        private ObservableCollection<AllotSerialNo> _allotSerialNoList;
        private string _searchText;
        private  RelayCommand _addAllotCommand;
        private ICommand _searchCommand;
        private AllotSerialNo _selecAllotSerialNo;
        private ObservableCollection<AllotDetailClient> _twAllotDetailList;
        /// <summary>
        /// One filter instance is reused by every search, and ExcuteSearchCommand overwrites all
        /// three of its filter fields each time.
        /// </summary>
        private readonly TWStoreAllot _twStoreAllot=new TWStoreAllot();
        private ObservableCollection<TWWarehouse> _twWarehousesList = new ObservableCollection<TWWarehouse>();

        private DateTime? _beginDateTime = null;

        public DateTime? BeginDateTime
        {
            get { return _beginDateTime; }
            set
            {
                _beginDateTime = value;
                RaisePropertyChanged("BeginDateTime");
            }
        }

        private DateTime? _endDateTime = null;

        public DateTime? EndDateTime
        {
            get { return _endDateTime; }
            set
            {
                _endDateTime = value;
                RaisePropertyChanged("EndDateTime");
            }
        }

        public AllotViewModel()
        {
            Refresh();
        }

        public void Refresh()
        {
            // The warehouse list must be loaded before the search, because GetSearchWGoodsIn
            // passes _twWarehousesList into the query.
            GetWareHousesList();
            GetSearchWGoodsIn();
        }

        private void GetSearchWGoodsIn()
        {
            // The initial query uses a fresh filter object, so it sets no date or code criteria,
            // and only the warehouse list is passed along.
            AllotSerialNoList = WareHouseConnect.SearchWStoreAllot(new TWStoreAllot(), _twWarehousesList);
        }

        private void GetWareHousesList()
        {
            // This replaces the list instance rather than refilling it, so anything holding the
            // old collection keeps the old contents.
            _twWarehousesList = WareHouseConnect.SearchWWarehouse(new TWWarehouse(), "1");
        }

        public ObservableCollection<AllotSerialNo> AllotSerialNoList
        {
            get { return _allotSerialNoList; }
            set
            {
                _allotSerialNoList = value;
                RaisePropertyChanged("AllotSerialNoList");
            }
        }

        public string SearchText
        {
            get { return _searchText; }
            set
            {
                _searchText = value;
                RaisePropertyChanged("SearchText");
                // Every assignment runs a search right away, so edits to the bound text re-query
                // without using SearchCommand.
                ExcuteSearchCommand();
            }
        }

        public RelayCommand AddAllotCommand
        {
            get
            {
                return _addAllotCommand ?? (_addAllotCommand = new RelayCommand(param => AddAllot(),
                        param => CanAddAllot));
            }
        }

        public bool CanAddAllot { get { return true; } }

        private void AddAllot()
        {
            var allotDetail = new AllotDetail
            {
                Owner = Application.Current.MainWindow
            };
            // ShowDialog blocks until the dialog closes, and only then does the search rerun, so
            // the list includes whatever the dialog saved.
            allotDetail.ShowDialog();
            ExcuteSearchCommand();
        }
        /// <summary>
        /// 查询
        /// </summary>
        public ICommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(param => ExcuteSearchCommand(), param => IsSearchCommand));
            }
        }

        public bool IsSearchCommand { get { return true; } }

        /// <summary>
        /// 执行查询功能
        /// </summary>
        private void ExcuteSearchCommand()
        {
            // Only the date part is kept, so the range starts at midnight of the chosen begin day.
            _twStoreAllot._where_begintime = BeginDateTime == null ? null : new DateTime?(BeginDateTime.Value.Date);
            // The end bound moves to midnight at the start of the next day, so the whole end day
            // is included. For example, an end value of 14:30 on some day becomes 00:00 on the
            // following day.
            _twStoreAllot._where_endtime = EndDateTime == null ? null : new DateTime?(EndDateTime.Value.Date.AddDays(1));
            _twStoreAllot._allot_code = SearchText;
            AllotSerialNoList = WareHouseConnect.SearchWStoreAllot(_twStoreAllot, _twWarehousesList);
        }

        public AllotSerialNo SelectAllotSerialNo
        {
            get { return _selecAllotSerialNo; }
            set
            {
                _selecAllotSerialNo = value;
                RaisePropertyChanged("SelectAllotSerialNo");
                // When the selection is cleared, the detail list is left as it was rather than
                // emptied.
                if (SelectAllotSerialNo!=null)
                {
                    var temp = new TWStoreAllot {_allot_code = SelectAllotSerialNo.AllotCode};
                    TwAllotDetailList = WareHouseConnect.QueryTwStoreAllot(temp);
                }
            }
        }

        public ObservableCollection<AllotDetailClient> TwAllotDetailList
        {
            get
            {
                // The list is created lazily, so bindings never see null before the first detail
                // query.
                return _twAllotDetailList ?? (_twAllotDetailList = new ObservableCollection<AllotDetailClient>());
            }
            set
            {
                _twAllotDetailList = value;
                RaisePropertyChanged("TwAllotDetailList");
            }
        }

        public ICommand CloseDetail
        {
            // Each read returns a new command instance instead of a cached one.
            get { return new DelegateCommand<object>(ExcuteCloseDetail); }
        }

        private void ExcuteCloseDetail(object obj)
        {
            LookDetail = false;
        }

        public ICommand EditCommand
        {
            get { return new DelegateCommand<AllotSerialNo>(ExcuteEditCommand); }
        }

        private void ExcuteEditCommand(AllotSerialNo obj)
        {
            // The detail area is made visible before the query runs, and its lines are replaced
            // once the query returns.
            LookDetail = true;
            var temp=new TWStoreAllot
            {
                _allot_code = (obj ?? SelectAllotSerialNo).AllotCode
            };
            TwAllotDetailList = WareHouseConnect.QueryTwStoreAllot(temp);
        }

        private bool _lookDetail;

        public bool LookDetail
        {
            get { return _lookDetail; }
            set
            {
                _lookDetail = value;
                RaisePropertyChanged("LookDetail");
            }
        }

        public event EventHandler<CustomEventArgs> NotfityStoreManagerEvent;

        protected virtual void OnNotfityStoreManagerEvent(CustomEventArgs args)
        {
            // Copying the delegate to a local first means a handler removed after the null check
            // cannot turn the invoke into a null call.
            var handler = NotfityStoreManagerEvent;
            if (handler != null) handler(this, args);
        }
    }
}
