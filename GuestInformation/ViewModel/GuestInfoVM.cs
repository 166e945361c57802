/*
 * View model that loads a paged guest list of a given type into bindable collections and tracks
 * which guest is selected. The constructor runs the first search. Each change to SearchText reruns
 * it from page one. SearchGuestInfo queries UserConnect, filters and sorts the rows, and maps them
 * to TUOrder rows for GuestList and Page. Selecting a guest or emptying the list updates CanSave.
 */
using Common.ViewModelBase;
using Model;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PageUtil = Model.HotelService.PageUtil;

namespace GuestInformation.ViewModel
{
    /// <summary>
    /// 获取客人消费的VM
    /// </summary>
    public class GuestInfoVM : BaseViewModel
    {
        string _type;
        PageUtil _pageUtil;
        public GuestInfoVM(string type, PageUtil pageutil)
        {
            _type = type;
            _pageUtil = pageutil;
            SearchGuestInfo(type, pageutil);
        }

        private string _searchText;
        public string SearchText
        {
            get { return _searchText; }
            set
            {
                _searchText = value;
                RaisePropertyChanged("SearchText");
                // Every text change restarts at page 1 with 20 rows, not the page given to the
                // constructor.
                SearchGuestInfo(_type, new PageUtil()
                {
                    _pagesize = 20,
                    _pageIndex = 1
                });
            }
        }

        public void SearchGuestInfo(string type, PageUtil pageUtil)
        {

            // Empties the currently bound collection before the query, so the view clears right
            // away.
            GuestList.Clear();
            ObservableCollection<TUOrder> tuguests = new ObservableCollection<TUOrder>();
            TUOrderRela tUOrderRela;
            // Any type other than this exact string falls into the checked-out branch.
            if (type == "在住客人")
            {
                tUOrderRela = new TUOrderRela
                {
                    _in_state = "3",
                };
            }
            else
            {
                // Date drops the time, so the bounds run from midnight seven days ago to midnight
                // today.
                DateTime now = DateTime.Now.Date;
                tUOrderRela = new TUOrderRela
                {
                    _in_state = "4",
                    _where_outtime = now.AddDays(-7),
                    _where_outtime2 = now
                };
            }
            // With search text, null is passed instead of a page, so all matching rows come back
            // for the local filter below.
            DataPage<OrderRelaModel> ts = UserConnect.QueryUOrderRelaPage(tUOrderRela, string.IsNullOrEmpty(SearchText) ? pageUtil : null);//有搜索条件时取全部再筛选
            List<OrderRelaModel> orderRelaModels = ts.List.ToList();
            if (type == "在住客人")
            {
                // Rows whose _main_mark is "1" are dropped, and only for the in-house type.
                orderRelaModels = ts.List.Where(x => x._main_mark != "1").ToList();// 过滤合住客人
            }
            // 过滤排序  // 其他Where操作可以放在LS里面查询
            if (type != "在住客人")
            {
                // Checked-out guests are listed with the latest OutTime first.
                orderRelaModels = orderRelaModels.OrderByDescending(x => x.OutTime).ToList();
            }
            if (SearchText != "" && SearchText != null)
            {
                // Contains is case-sensitive. The total is reset to the filtered count, and all
                // matches stay in one list with no local paging.
                orderRelaModels = orderRelaModels.Where(x => x._order_no.Contains(SearchText) || x.UOrder._room_no.Contains(SearchText) || x.UOrder._name.Contains(SearchText)).ToList();
                ts.PageUtil._totalCount = orderRelaModels.Count;
            }
            TUOrder tuOrder;
            foreach (OrderRelaModel item in orderRelaModels)
            {
                tuOrder = new TUOrder();
                // The phone number is carried in _remark.
                tuOrder._remark = item.Tele;//手机号
                tuOrder._room_no = item.UOrder._room_no;
                tuOrder._name = item.UOrder._name;
                tuOrder._order_no = item._order_no;
                tuguests.Add(tuOrder);
            }


            GuestList = tuguests;
            // This sets CanSave false, but the getter then hands back a new empty TUOrder rather
            // than null.
            SelectGuest = null;
            CanSave = false;
            //分页
            Page.PageUtil = ts.PageUtil;
            Page.List = tuguests;
        }

        private ObservableCollection<TUOrder> _guestList;
        public ObservableCollection<TUOrder> GuestList
        {
            get { return _guestList ?? (_guestList = new ObservableCollection<TUOrder>()); }
            set
            {
                _guestList = value;
                RaisePropertyChanged("GuestList");
                // An empty list also turns saving off.
                if (_guestList.Count == 0)
                {
                    CanSave = false;
                }
            }
        }

        TUOrder _select_guest;
        /// <summary>
        /// 选择的客人账单
        /// </summary>
        public TUOrder SelectGuest
        {
            get { return _select_guest ?? (_select_guest = new TUOrder()); }
            set
            {
                _select_guest = value;
                RaisePropertyChanged("SelectGuest");
                // CanSave is true only while a non-null guest is assigned.
                CanSave = _select_guest != null;
            }
        }

        DataPage<TUOrder> _page;
        /// <summary>
        /// 客户的历史消费分页属性
        /// </summary>
        public DataPage<TUOrder> Page
        {
            get { return _page ?? (_page = new DataPage<TUOrder>()); }
            set { _page = value; RaisePropertyChanged("Page"); }
        }

        private bool _cansave;

        public bool CanSave
        {
            get { return _cansave; }
            set
            {
                _cansave = value;
                RaisePropertyChanged("CanSave");
            }
        }
    }
}
