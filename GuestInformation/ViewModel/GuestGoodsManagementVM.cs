/*
 * Queries guest goods records page by page. BuildQuery and GetDateRange turn the selected type and
 * date option into a TUGuestsGoodsManagement filter. The current hotel code is added, and so are
 * trimmed goods, guest and room filters when the More panel is active. UserConnect returns a page
 * whose rows are marked receivable if not yet received. Both helpers are static and take the
 * current time as a parameter, so the ranges follow from any given day.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Common;
using Common.Event;
using Common.ViewModelBase;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using PageUtil = Model.HotelService.PageUtil;

namespace GuestInformation.ViewModel
{
    /// <summary>
    /// 客人物品管理：按类型（领取状态/物品类型）、寄存日期与快捷条件分页查询
    /// </summary>
    public class GuestGoodsManagementVM : BaseViewModel
    {
        /// <summary>
        /// These labels are shown in the type list and are also compared in BuildQuery, so renaming
        /// one changes which filter it selects.
        /// </summary>
        public const string TypeAll = "全部";
        public const string TypeNotReceived = "未领取";
        public const string TypeReceived = "已领取";
        public const string TypeValuable = "贵重物品";
        public const string TypeLeft = "遗留物品";

        private DataPage<GuestsGoodsManagementModel> _page;
        private ObservableCollection<GuestsGoodsManagementModel> _goodsList;
        private bool _isInquiry;
        private string _isRemark = "更多>>";
        private string _goodsName;
        private string _guestName;
        private string _roomno;

        public GuestGoodsManagementVM()
        {
            DisPlayName = "客人物品";
            TypeList = new ObservableCollection<OrderInquiryType>(
                new[] { TypeNotReceived, TypeReceived, TypeValuable, TypeLeft, TypeAll }.Select(t => new OrderInquiryType { OrderType = t }));
            DateList = new ObservableCollection<OrderInquiryDate>(
                new[] { Constants.Orderdate7, Constants.Orderdate1, Constants.Orderdate2, Constants.Orderdate3, Constants.Orderdate4, Constants.Orderdate5, Constants.Orderdate6 }
                    .Select(d => new OrderInquiryDate { OrderDate = d }));
            // The first query uses the first entry of each list: not-received goods with
            // Orderdate7, and no extra filters.
            QueryGoodsBySelect(TypeList[0], DateList[0], Constants.PageIndex, Constants.Pagesize, false);
        }

        #region 属性
        public ObservableCollection<OrderInquiryType> TypeList { get; private set; }
        public ObservableCollection<OrderInquiryDate> DateList { get; private set; }

        public DataPage<GuestsGoodsManagementModel> Page
        {
            // Created lazily, so bindings never see null before the first query.
            get { return _page ?? (_page = new DataPage<GuestsGoodsManagementModel>()); }
            set { _page = value; RaisePropertyChanged("Page"); }
        }

        public ObservableCollection<GuestsGoodsManagementModel> GoodsList
        {
            get { return _goodsList ?? (_goodsList = new ObservableCollection<GuestsGoodsManagementModel>()); }
            set { _goodsList = value; RaisePropertyChanged("GoodsList"); }
        }

        /// <summary>是否展开更多条件</summary>
        public bool IsInquiry
        {
            get { return _isInquiry; }
            set { _isInquiry = value; RaisePropertyChanged("IsInquiry"); }
        }

        /// <summary>“更多”按钮文字</summary>
        public string IsRemark
        {
            get { return _isRemark; }
            set { _isRemark = value; RaisePropertyChanged("IsRemark"); }
        }

        public string GoodsName
        {
            get { return _goodsName; }
            set { _goodsName = value; RaisePropertyChanged("GoodsName"); }
        }

        public string GuestName
        {
            get { return _guestName; }
            set { _guestName = value; RaisePropertyChanged("GuestName"); }
        }

        public string Roomno
        {
            get { return _roomno; }
            set { _roomno = value; RaisePropertyChanged("Roomno"); }
        }
        #endregion

        /// <summary>
        /// 按所选类型、日期（与“更多”条件）分页查询
        /// </summary>
        public void QueryGoodsBySelect(OrderInquiryType type, OrderInquiryDate date, int pageIndex, int pageSize, bool isInquiry)
        {
            try
            {
                // A null type means all types. A null date falls back to Orderdate7, which matches
                // no branch in GetDateRange and so applies no date limit.
                var goods = BuildQuery(type == null ? TypeAll : type.OrderType, date == null ? Constants.Orderdate7 : date.OrderDate, DateTime.Now);
                goods._hotel_code = User.GetUser()._hotel_code;
                // Extra filters apply only when requested; blank or whitespace-only fields are
                // ignored.
                if (isInquiry)
                {
                    if (!string.IsNullOrWhiteSpace(GoodsName)) goods._googs_name = GoodsName.Trim();
                    if (!string.IsNullOrWhiteSpace(GuestName)) goods._guest_name = GuestName.Trim();
                    if (!string.IsNullOrWhiteSpace(Roomno)) goods._room_no = Roomno.Trim();
                }
                Page = UserConnect.SearchUGuestsGoodsManagement(goods, new PageUtil { _pageIndex = pageIndex, _pagesize = pageSize });
                foreach (var item in Page.List)
                {
                    // 未领取的可点“领取”
                    item.IsReceive = item._is_receive == 0;
                }
                GoodsList = Page.List;
            }
            catch (Exception ex)
            {
                // The exception text goes only to the console; the user sees the generic
                // Constants.EXCEPTION message.
                Console.WriteLine(ex.Message);
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.EXCEPTION });
            }
        }

        /// <summary>
        /// 查询条件：类型 → 领取状态/物品类型（WPLX-GZ 贵重，WPLX-YL 遗留）；日期 → 寄存时间区间
        /// </summary>
        public static TUGuestsGoodsManagement BuildQuery(string type, string orderDate, DateTime now)
        {
            var goods = new TUGuestsGoodsManagement();
            // TypeAll, and any unknown text, sets neither a receive filter nor a goods-type
            // filter.
            if (type == TypeNotReceived) goods._is_receive = 0;
            else if (type == TypeReceived) goods._is_receive = 1;
            else if (type == TypeValuable) goods._googs_type = "WPLX-GZ";
            else if (type == TypeLeft) goods._googs_type = "WPLX-YL";

            DateTime? begin, end;
            GetDateRange(orderDate, now, out begin, out end);
            goods._where_begintime = begin;
            goods._where_endtime = end;
            return goods;
        }

        /// <summary>
        /// 日期选项的起止时间（“全部”无限制）
        /// </summary>
        public static void GetDateRange(string orderDate, DateTime now, out DateTime? begin, out DateTime? end)
        {
            DateTime today = now.Date;
            // The last second of today: from midnight, forward one day, back one second, giving
            // 23:59:59.
            DateTime endOfToday = today.AddDays(1).AddSeconds(-1);
            begin = null;
            end = null;
            if (orderDate == Constants.Orderdate1)
            {
                begin = today; end = endOfToday;
            }
            else if (orderDate == Constants.Orderdate2)
            {
                // The whole of yesterday, from its midnight up to one second before today's
                // midnight.
                begin = today.AddDays(-1); end = today.AddSeconds(-1);
            }
            else if (orderDate == Constants.Orderdate3)
            {
                // Runs from midnight three days ago to the end of today, which is four calendar
                // days including today. Orderdate4 below does the same over eight days.
                begin = today.AddDays(-3); end = endOfToday;
            }
            else if (orderDate == Constants.Orderdate4)
            {
                begin = today.AddDays(-7); end = endOfToday;
            }
            else if (orderDate == Constants.Orderdate5)
            {
                // On day 15, AddDays(1 - 15) steps back 14 days to the first of the current month.
                begin = today.AddDays(1 - today.Day); end = endOfToday;
            }
            else if (orderDate == Constants.Orderdate6)
            {
                DateTime firstOfMonth = today.AddDays(1 - today.Day);
                // On day 15, firstOfMonth is the 1st. The range starts at the 1st of the previous
                // month and ends one second before the current month starts.
                begin = firstOfMonth.AddMonths(-1); end = firstOfMonth.AddSeconds(-1);
            }
        }
    }
}
