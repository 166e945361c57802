/*
 * Runs a forward room-state screen with two grids that page independently: one of room-type rows
 * and one of room rows. Refresh and RefrshRoooms turn the chosen date range into a cutoff date and
 * fetch FWardRoomState rows through UserConnect. Each row's Content values are wrapped as
 * FWRoomModel cells in a ForWardRoomsModel. When more than _pagecount rows come back, they are
 * staged in a _Load… collection, and pages of it are copied into the bound _FwWardRoomTypes or
 * _FwWardRooms. Otherwise the rows go straight into the bound collection. The paging methods keep
 * the first loaded row at the top of every page and update the up/down flags the view can bind to.
 */
using System;
using System.Linq;
using Common.ViewModelBase;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Prism.Regions;
using Model.UserModels;
using System.Collections.ObjectModel;
using Model.ServiceConnect;
using Model.UserService;
using Common;
using System.Windows.Input;
using Common.Command;
using Microsoft.Practices.ObjectBuilder2;
using TRRoomType = Model.RoomService.TRRoomType;

namespace DestineManagement.ViewModel
{
    public class ForWardRommStateViewModel : BaseViewModel
    {

        #region 构造函数
        private IUnityContainer _unity;
        private IRegionManager _region;
        public ForWardRommStateViewModel(IUnityContainer unity, IRegionManager region)
        {
            base.DisPlayName = "远期房态";
            _unity = unity;
            _region = region;
           
        }
        #endregion
        
        #region 属性绑定

        #region RelayCommand
        //字段
        //房型列表翻页
        private RelayCommand _pageupcommand;
        private RelayCommand _pagedowncommand;
      
            #endregion
        #region bool
        
            /// <summary>
            /// Flag for paging the room-type grid back. It is false after Refresh and whenever page
            /// 1 is reached.
            /// </summary>
            private bool _isroomtypeuppage = false;
            public bool _IsRoomTypeUpPage
            {
                get { return _isroomtypeuppage; }
                set
                {
                    _isroomtypeuppage = value;
                    // The raised name keeps the leading underscore because it must match the
                    // property name exactly for bindings to update.
                    this.RaisePropertyChanged("_IsRoomTypeUpPage");
                }
            }

            
            /// <summary>
            /// Flag for paging the room-type grid forward. Refresh turns it on only when rows were
            /// staged in _LoadFwWardRoomTypes.
            /// </summary>
            private bool _isroomtypedownpage = false;
            public bool _IsRoomTypeDownPage
            {
                get { return _isroomtypedownpage; }
                set
                {
                    _isroomtypedownpage = value;
                    this.RaisePropertyChanged("_IsRoomTypeDownPage");
                }
            }

           
            
            /// <summary>
            /// Flag for paging the room grid back, kept by RoomPageUp, RoomPageDown and
            /// RefrshRoooms the same way as the room-type flag.
            /// </summary>
            private bool _isroomuppage = false;
            public bool _IsRoomUpPage
            {
                get { return _isroomuppage; }
                set
                {
                    _isroomuppage = value;
                    this.RaisePropertyChanged("_IsRoomUpPage");
                }
            }

           
            /// <summary>
            /// Flag for paging the room grid forward. It is turned off once the rows already shown
            /// reach the end of _LoadFwWardRooms.
            /// </summary>
            private bool _isroomdownpage = false;
            public bool _IsRoomDownPage
            {
                get { return _isroomdownpage; }
                set
                {
                    _isroomdownpage = value;
                    this.RaisePropertyChanged("_IsRoomDownPage");
                }
            }
            #endregion

        #region int
        //字段
        private int _pagecount = 20;
        /// <summary>
        /// _pageindex counts room-type pages from 1 and, after a page-down, equals the number of
        /// the page now shown. _roompageindex does the same for the room grid. Both grids use
        /// _pagecount (20) as their page size.
        /// </summary>
        private int _pageindex = 1;
        private int _roompageindex = 1;
        #endregion
        #region ICommand
        //房型列表
        public ICommand PageUpCommand
        {
            get
            {
                Action<object> action = param =>
                {
                    RoomTypePageUp();

                };
                // The command is built once and cached. Its lambda only forwards to
                // RoomTypePageUp, which can also be called directly.
                if (_pageupcommand == null)
                    _pageupcommand = new RelayCommand(action);
                return _pageupcommand;
            }
        }

        /// <summary>
        /// Steps back by decrementing the index first, then rebuilds the visible list: entry 0
        /// first, then up to _pagecount entries starting at (index-1)*_pagecount, or at 1 on page
        /// 1. With 45 rows on page 3, the index becomes 2 and rows 0 and 20–39 show. From page 2,
        /// the index becomes 1 and rows 0–20 show.
        /// </summary>
        public void RoomTypePageUp()
        {
            // If nothing was staged (Refresh found _pagecount rows or fewer), the index and the
            // collection stay unchanged and only the flags below are set.
            if (_LoadFwWardRoomTypes.Count > 0)
            {
                _pageindex--;
                _FwWardRoomTypes.Clear();
                int start = _pageindex == 1 ? 1 : ((_pageindex - 1) * _pagecount);
                _FwWardRoomTypes.Add(_LoadFwWardRoomTypes[0]);
                for (int i = start; i < _LoadFwWardRoomTypes.Count(); i++)
                    if (i < start + _pagecount)
                        _FwWardRoomTypes.Add(_LoadFwWardRoomTypes[i]);
            }
            // Up stays enabled only while an earlier page exists. Down is always re-enabled,
            // because a later page was just left.
            if (_pageindex == 1)
            {
                _IsRoomTypeUpPage = false;
            }
            else 
            {
                _IsRoomTypeUpPage = true;
            }
            _IsRoomTypeDownPage = true;
        }

        public ICommand PageDownCommand
        {
            get
            {
                Action<object> action = param =>
                {
                    RoomTypePageDown();

                };
                if (_pagedowncommand == null)
                    _pagedowncommand = new RelayCommand(action);
                return _pagedowncommand;
            }
        }

        /// <summary>
        /// Shows the next page with start = _pageindex*_pagecount: entry 0 goes first, then up to
        /// _pagecount rows from start, and only then is the index advanced. With 45 rows on page 1,
        /// rows 0 and 20–39 show and the index becomes 2. The next call shows rows 0 and 40–44 and
        /// the index becomes 3.
        /// </summary>
        public void RoomTypePageDown()
        {
            if (_LoadFwWardRoomTypes.Count > 0)
            {
                _FwWardRoomTypes.Clear();
                int start = _pageindex * _pagecount;
                _FwWardRoomTypes.Add(_LoadFwWardRoomTypes[0]);
                for (int i = start; i < _LoadFwWardRoomTypes.Count(); i++)
                    if (i < start + _pagecount)
                        _FwWardRoomTypes.Add(_LoadFwWardRoomTypes[i]);
                _pageindex++;
            }
            // Down turns off once the rows consumed reach the total. With 45 rows, 2*20=40 leaves
            // it on and 3*20=60 turns it off.
            if ((_pageindex * _pagecount) >= _LoadFwWardRoomTypes.Count)
            {
                _IsRoomTypeDownPage = false;
            }
            else
            {
                _IsRoomTypeDownPage = true;
            }
            _IsRoomTypeUpPage = true;
        }

       /// <summary>
       /// Rebuilds the room-type grid from scratch. Both collections are emptied, paging returns to
       /// page 1 with both flags off, and then the cutoff is computed and rows are fetched.
       /// </summary>
       public void Refresh()
        {
            _FwWardRoomTypes.Clear() ;
            _LoadFwWardRoomTypes.Clear();
            _pageindex = 1;
            _IsRoomTypeUpPage = false;
            _IsRoomTypeDownPage = false;
            // The cutoff is the current time plus the span of the chosen range: Orderdate8 through
            // Orderdate12 add 3, 7, 15, 30 and 90 days, and any other value leaves it at now.
            // _SelectOrderDate defaults to the Orderdate11 entry, so a fresh view queries 30 days
            // ahead.
            DateTime dtnow = System.DateTime.Now;
            if (_SelectOrderDate != null)
            {
                if (_SelectOrderDate.OrderDate.Equals(Common.Constants.Orderdate8))//三天以内
                {
                    dtnow = dtnow.AddDays(3);
                }
                else if (_SelectOrderDate.OrderDate.Equals(Common.Constants.Orderdate9))
                {
                    dtnow = dtnow.AddDays(7);
                }
                else if (_SelectOrderDate.OrderDate.Equals(Common.Constants.Orderdate10))
                {
                    dtnow = dtnow.AddDays(15);
                }
                else if (_SelectOrderDate.OrderDate.Equals(Common.Constants.Orderdate11))
                {
                    dtnow = dtnow.AddDays(30);
                }
                else if (_SelectOrderDate.OrderDate.Equals(Common.Constants.Orderdate12))
                {
                    dtnow = dtnow.AddDays(90);
                }
            }
            // The service is called directly on the calling thread, with the cutoff as its only
            // argument.
            ObservableCollection<FWardRoomState> list = UserConnect.SelectFwardRoomTypeStates(dtnow);
            // More than _pagecount rows are staged in _LoadFwWardRoomTypes for paging. Otherwise
            // they go straight to the bound list and the staging list stays empty, which keeps
            // both paging flags off.
            if ((list.Count()) > _pagecount)
            {
                foreach (FWardRoomState item in list)
                {
                    ForWardRoomsModel listmodel = new ForWardRoomsModel();
                    // Each Content value becomes one FWRoomModel cell of the row's
                    // ForWardRoomsModel.
                    item.Content.ForEach(i =>
                       listmodel._FwrRooms.Add(new FWRoomModel() { _Content = i })
                    );
                    _LoadFwWardRoomTypes.Add(listmodel);
                }
            }
            else
            {
                foreach (FWardRoomState item in list)
                {
                    ForWardRoomsModel listmodel = new ForWardRoomsModel();
                    item.Content.ForEach(i =>
                       listmodel._FwrRooms.Add(new FWRoomModel() { _Content = i })
                    );
                    _FwWardRoomTypes.Add(listmodel);
                }
            }

            // This only runs with more than _pagecount staged rows, so the i < _pagecount guard
            // copies indexes 0–19 as the first page. Forward paging is then enabled.
            if (_LoadFwWardRoomTypes.Count() != 0)//初始化加载
            {
                for (int i = 0; i <= _LoadFwWardRoomTypes.Count(); i++)
                {
                    if (i < _pagecount)
                    {
                        _FwWardRoomTypes.Add(_LoadFwWardRoomTypes[i]);
                    }
                }
                _IsRoomTypeDownPage = true;
            }
        }
         
        //房间翻页
        public ICommand RoomPageUpCommand
        {
            get
            {
                Action<object> action = param =>
                {
                    RoomPageUp();

                };
                if (_roompageupcommand == null)
                    _roompageupcommand = new RelayCommand(action);
                return _roompageupcommand;
            }
        }

        /// <summary>
        /// Applies the same rule as RoomTypePageUp to the room grid. It decrements _roompageindex,
        /// then shows entry 0 plus up to _pagecount rows from (index-1)*_pagecount, or from 1 on
        /// page 1.
        /// </summary>
        public void RoomPageUp()
        {
            if (_LoadFwWardRooms.Count > 0)
            {
                _roompageindex--;
                _FwWardRooms.Clear();
                int start = _roompageindex == 1 ? 1 : ((_roompageindex - 1) * _pagecount);
                _FwWardRooms.Add(_LoadFwWardRooms[0]);
                for (int i = start; i < _LoadFwWardRooms.Count(); i++)
                    if (i < start + _pagecount)
                        _FwWardRooms.Add(_LoadFwWardRooms[i]);
            }

            if (_roompageindex == 1)
            {
                _IsRoomUpPage = false;
            }
            else
            {
                _IsRoomUpPage = true;
            }
            _IsRoomDownPage = true;
        }

       
        /// <summary>
        /// Backing field for RoomPageUpCommand, filled on the first read of that property.
        /// </summary>
        private RelayCommand _roompageupcommand;

        public ICommand RoomPageDownCommand
        {
            get
            {
                Action<object> action = param =>
                {
                    RoomPageDown();

                };
                if (_roompagedowncommand == null)
                    _roompagedowncommand = new RelayCommand(action);
                return _roompagedowncommand;
            }
        }

        /// <summary>
        /// Mirrors RoomTypePageDown for rooms: start = _roompageindex*_pagecount, entry 0 first,
        /// and the index is advanced after the copy.
        /// </summary>
        public void RoomPageDown()
        {
            if (_LoadFwWardRooms.Count > 0)
            {
                _FwWardRooms.Clear();
                int start = _roompageindex * _pagecount;
                _FwWardRooms.Add(_LoadFwWardRooms[0]);
                for (int i = start; i < _LoadFwWardRooms.Count(); i++)
                    if (i < start + _pagecount)
                        _FwWardRooms.Add(_LoadFwWardRooms[i]);
                _roompageindex++;
            }
            if ((_roompageindex * _pagecount) >= _LoadFwWardRooms.Count)
            {
                _IsRoomDownPage = false;
            }
            else
            {
                _IsRoomDownPage = true;
            }
            _IsRoomUpPage = true;
        }
        private RelayCommand _roompagedowncommand;

        /// <summary>
        /// Reloads the room grid the way Refresh reloads room types. It differs in two ways: the
        /// range comes from _RoomOrderDate, which defaults to the first choice (3 days), and the
        /// selected room type is also sent to the service.
        /// </summary>
        public void RefrshRoooms()
        {
            _FwWardRooms.Clear();
            _LoadFwWardRooms.Clear();
            _roompageindex = 1;
            _IsRoomUpPage = false;
            _IsRoomDownPage = false;//默认不显示上下页控制按钮
            DateTime dtnow = System.DateTime.Now;
            if (_RoomOrderDate != null)
            {
                if (_RoomOrderDate.OrderDate.Equals(Common.Constants.Orderdate8))//三天以内
                {
                    dtnow = dtnow.AddDays(3);
                }
                else if (_RoomOrderDate.OrderDate.Equals(Common.Constants.Orderdate9))
                {
                    dtnow = dtnow.AddDays(7);
                }
                else if (_RoomOrderDate.OrderDate.Equals(Common.Constants.Orderdate10))
                {
                    dtnow = dtnow.AddDays(15);
                }
                else if (_RoomOrderDate.OrderDate.Equals(Common.Constants.Orderdate11))
                {
                    dtnow = dtnow.AddDays(30);
                }
                else if (_RoomOrderDate.OrderDate.Equals(Common.Constants.Orderdate12))
                {
                    dtnow = dtnow.AddDays(90);
                }
            }
            // _RoomTypeItem is null when no room types were loaded, and it is passed on as is.
            ObservableCollection<FWardRoomState> list = UserConnect.SelectFwardRoomStates(dtnow, _RoomTypeItem);
            if ((list.Count()) > _pagecount)
            {
                foreach (FWardRoomState item in list)
                {
                    ForWardRoomsModel listmodel = new ForWardRoomsModel();
                    item.Content.ForEach(i =>
                       listmodel._FwrRooms.Add(new FWRoomModel() { _Content = i })
                    );
                    _LoadFwWardRooms.Add(listmodel);
                }
            }
            else
            {
                foreach (FWardRoomState item in list)
                {
                    ForWardRoomsModel listmodel = new ForWardRoomsModel();
                    item.Content.ForEach(i =>
                       listmodel._FwrRooms.Add(new FWRoomModel() { _Content = i })
                    );
                    _FwWardRooms.Add(listmodel);
                }
            }

            // This is reached only when more than _pagecount rows were staged, so the guard copies
            // rows 0–19 and forward paging is enabled.
            if (_LoadFwWardRooms.Count() !=0)
            {
                for (int i = 0; i <= _LoadFwWardRooms.Count(); i++)
                {
                    if (i < _pagecount)
                    {
                        _FwWardRooms.Add(_LoadFwWardRooms[i]);
                    }
                }
                _IsRoomDownPage = true;
            }
        }
        #endregion

        #region 属性
        /// <summary>
        /// 房型翻页，翻页显示数。每次当前页显示最大数量页
        /// </summary>
        private ObservableCollection<ForWardRoomsModel> _fwwardroomtypes;
        /// <summary>
        /// The bound page of room-type rows. The paging methods clear and refill this same
        /// instance, so the view sees collection changes rather than a property change.
        /// </summary>
        public ObservableCollection<ForWardRoomsModel> _FwWardRoomTypes
        {
            get
            {
                // Created lazily so the paging methods can call Clear and Add before anything has
                // been assigned.
                if (_fwwardroomtypes == null)
                { 
                    _fwwardroomtypes = new ObservableCollection<ForWardRoomsModel>(); 
                }
                return _fwwardroomtypes;
            }
            set
            {
                _fwwardroomtypes = value;
                this.RaisePropertyChanged("_FwWardRoomTypes");
            }
        }
        /// <summary>
        /// 房间翻页，翻页显示数。每次当前页显示最大数量页
        /// </summary>
        private ObservableCollection<ForWardRoomsModel> _fwwardrooms;
        public ObservableCollection<ForWardRoomsModel> _FwWardRooms
        {
            get
            {
                if (_fwwardrooms == null) {
                    _fwwardrooms = new ObservableCollection<ForWardRoomsModel>();
                        
                }
                return _fwwardrooms;
            }
            set
            {
                _fwwardrooms = value;
                this.RaisePropertyChanged("_FwWardRooms");
            }
        }
        /// <summary>
        /// 房型加载数据集
        /// </summary>
        private ObservableCollection<ForWardRoomsModel> _loadfwwardroomtypes = null;
        /// <summary>
        /// The full room-type result set. Refresh fills it only when the results exceed _pagecount,
        /// and the paging methods read pages from it by index.
        /// </summary>
        public ObservableCollection<ForWardRoomsModel> _LoadFwWardRoomTypes
        {
            get 
            {
                if (_loadfwwardroomtypes == null)
                {
                    _loadfwwardroomtypes = new ObservableCollection<ForWardRoomsModel>();
                }
                return _loadfwwardroomtypes;
            }
            set 
            {
                _loadfwwardroomtypes = value;
                this.RaisePropertyChanged("_LoadFwWardRoomTypes");
            }
        }

        /// <summary>
        /// 房间加载数据集
        /// </summary>
        private ObservableCollection<ForWardRoomsModel> _loadfwwardrooms = null;
        /// <summary>
        /// The full room result set, filled by RefrshRoooms under the same rule and read by
        /// RoomPageUp and RoomPageDown.
        /// </summary>
        public ObservableCollection<ForWardRoomsModel> _LoadFwWardRooms
        {
            get 
            {
                if (_loadfwwardrooms == null)
                {
                    _loadfwwardrooms = new ObservableCollection<ForWardRoomsModel>();
                        
                }
                return _loadfwwardrooms;
            }
            set 
            {
                _loadfwwardrooms = value;
                this.RaisePropertyChanged("_LoadFwWardRooms");
            }
        }
        #endregion

        #region "为了选择查询日期和房型"
        private ObservableCollection<OrderInquiryDate> orderdateList;
        /// <summary>
        /// Built lazily with the five Orderdate8–Orderdate12 choices, in the same order that
        /// Refresh and RefrshRoooms test them.
        /// </summary>
        public ObservableCollection<OrderInquiryDate> _OrderDateList
        {
            get
            {
                if (orderdateList == null)
                {
                    orderdateList = new System.Collections.ObjectModel.ObservableCollection<OrderInquiryDate>();
                    orderdateList.Add(new OrderInquiryDate() { OrderDate = Constants.Orderdate8 });
                    orderdateList.Add(new OrderInquiryDate() { OrderDate = Constants.Orderdate9 });
                    orderdateList.Add(new OrderInquiryDate() { OrderDate = Constants.Orderdate10 });
                    orderdateList.Add(new OrderInquiryDate() { OrderDate = Constants.Orderdate11 });
                    orderdateList.Add(new OrderInquiryDate() { OrderDate = Constants.Orderdate12 });
                }
                return orderdateList;
            }
            set
            {
                orderdateList = value;
                this.RaisePropertyChanged("_OrderDateList");
            }
        }

        private OrderInquiryDate selectOrderDate;
        public OrderInquiryDate _SelectOrderDate
        {
            get
            {
                // Defaults on first read to the Orderdate11 entry. If no entry matches,
                // FirstOrDefault leaves the field null: Refresh then keeps the cutoff at now, and
                // the next read searches again.
                return selectOrderDate ?? (selectOrderDate = _OrderDateList.FirstOrDefault(od => od.OrderDate.Equals(Constants.Orderdate11)));
            }
            set
            {
                selectOrderDate = value;
                this.RaisePropertyChanged("_SelectOrderDate");
            }
        }
        private OrderInquiryDate roomOrderDate;
        public OrderInquiryDate _RoomOrderDate
        {
            get
            {
                // Defaults to the first entry of _OrderDateList, which is the Orderdate8 choice.
                return roomOrderDate ?? (roomOrderDate = _OrderDateList.First());
            }
            set
            {
                roomOrderDate = value;
                this.RaisePropertyChanged("_RoomOrderDate");
            }
        }
        /// <summary>
        /// 查询房间房型类型
        /// </summary>
        private ObservableCollection<TRRoomType> _roomtypes;
        /// <summary>
        /// The first read calls RoomConnect.SearchRRoomType with an empty TRRoomType and copies
        /// each result through ResolveHashTable.ConvertModel into a new TRRoomType. Later reads
        /// return the cached list until the setter replaces it.
        /// </summary>
        public ObservableCollection<TRRoomType> _RoomTypes
        {
            get
            {
                if (_roomtypes == null)
                {
                    _roomtypes = new System.Collections.ObjectModel.ObservableCollection<TRRoomType>();
                    Model.RoomService.TRRoomType[] arrayroomtype = RoomConnect.SearchRRoomType(new Model.RoomService.TRRoomType());
                    Model.RoomService.TRRoomType newRoomType;
                    foreach (Model.RoomService.TRRoomType item in arrayroomtype)
                    {
                        newRoomType = Model.ResolveHashTable.ConvertModel(item, new Model.RoomService.TRRoomType()) as Model.RoomService.TRRoomType;
                        _roomtypes.Add(newRoomType);
                    }
                }
                return _roomtypes;
            }
            set
            {
                _roomtypes = value;
                this.RaisePropertyChanged("_RoomTypes");
            }
        }


        private TRRoomType _roomtypeitem;
        public TRRoomType _RoomTypeItem
        {
            get
            {
                // Defaults to the first room type. It stays null when the list is empty, and the
                // next read tries again.
                return _roomtypeitem ?? (_roomtypeitem = _RoomTypes != null && _RoomTypes.Count > 0 ? _RoomTypes.First() : null);
            }
            set
            {
                _roomtypeitem = value;
                this.RaisePropertyChanged("_RoomTypeItem");
            }
        }

        #endregion
        #endregion
    }
}
