using System;
using System.Collections.Generic;
using Common;
using Common.ViewModelBase;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Model.HotelModels;
using Model.ServiceConnect;
using Model.UserModels;
using Model.HotelService;

namespace CustomerManagement.ViewModel
{
    /// <summary>
    /// 协议单位挂账查询：按单位名、入住时间、挂账时间、客人、房号分页查询单位挂账
    /// </summary>
    public class UnitAccountQueryViewModel : BaseViewModel
    {
        public UnitAccountQueryViewModel(IUnityContainer unity, IRegionManager region)
        {
            Refresh(Constants.PageIndex, Constants.Pagesize);
        }

        public string UnitName { get; set; }
        public DateTime? BeginDateTime { get; set; }
        public DateTime? EndDateTime { get; set; }
        public DateTime? _OrderStartTime { get; set; }
        public DateTime? _OrderEndTime { get; set; }
        public string _OrderName { get; set; }
        public string _RoomNo { get; set; }

        private DataPage<UnitAccountQueryModel> _page = new DataPage<UnitAccountQueryModel>();
        public DataPage<UnitAccountQueryModel> Page
        {
            get { return _page; }
            set { _page = value; RaisePropertyChanged("Page"); }
        }

        public void Refresh(int pageindex, int pagesize)
        {
            // The conditions are rebuilt from the current properties on every call. Page index and
            // size are passed straight to the service.
            Page = HotelConnect.QueryHUnitAccountPageForUnit(Condition(), new PageUtil { _pageIndex = pageindex, _pagesize = pagesize });
        }

        /// <summary>
        /// 查询条件（单位挂账业务类型 YW-JS-GZ-DW，只放有值的条件）
        /// </summary>
        public Dictionary<object, object> Condition()
        {
            var dic = new Dictionary<object, object> { { "BusinessType", "YW-JS-GZ-DW" } };
            // Nulls and blank or whitespace-only strings are left out, so an empty field drops its
            // filter instead of matching empty text.
            Action<string, object> add = (k, v) => { if (v != null && !(v is string && string.IsNullOrWhiteSpace((string)v))) dic[k] = v; };
            add("UnitName", UnitName);
            add("OrderStartTime", _OrderStartTime);
            add("OrderEndTime", _OrderEndTime);
            add("OrderName", _OrderName);
            add("RoomNo", _RoomNo);
            // BeginDateTime and EndDateTime are sent as the creation-time bounds, not as the order
            // times.
            add("StartCreateTime", BeginDateTime);
            add("EndCreateTime", EndDateTime);
            // The current user's hotel code is always added, so every query carries that hotel.
            add("HotelCode", User.GetUser()._hotel_code);
            return dic;
        }
    }
}
