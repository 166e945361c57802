/*
 * Holds one reservation's details for display. The constructor takes the reservation, its room
 * list and the customer from a DestineManagementBusModel, and copies only the standard name into
 * this view model's own CheckInStandard. It also turns the reservation's _standard_type code into
 * one of four boolean flags that the view binds to. The reference properties' getters return a new
 * empty object instead of null.
 */
using Model.UserModels;
using System.Collections.ObjectModel;
using Model.RoomService;
using Model.UserService;
using Common.ViewModelBase;

namespace DestineManagement.ViewModel
{
    public class ReservDetailVm : BaseViewModel
    {
        #region 构造函数

        public ReservDetailVm(DestineManagementBusModel model)
        {
            // The _SelectStandard getter creates a fresh CheckInStandard here, so only the name is
            // copied, not the model's object; model._SelectStandard must be non-null.
            _SelectStandard.StandardName = model._SelectStandard.StandardName;
            // This goes through the setter, so the _daynum fix-up runs on the same TUReserve
            // instance the model holds and is visible through the model too.
            _Reserve = model._Reserve;
            _ReserveRoomList = model._ReserveRoomList;
            _SelectCustomer = model._SelectCustomer;
            // Codes "1" to "4" each set the one flag named in their case. Any other code,
            // including null, leaves all four flags false.
            switch (model._Reserve._standard_type)
            {
                case "1"://按正常标准
                    {
                        NormalStandard = true;
                        break;
                    }
                case "2"://按优惠标准
                    {
                        HourStandard = true;
                        break;
                    }
                case "3"://按钟点特价标准
                    {
                        PreferentialStandard = true;
                        break;
                    }
                case "4"://按免费标准
                    {
                        FreeStandard = true;
                        break;
                    }
            }
        }

        #endregion

        #region 页面属性绑定

        private TUReserve _reserve;
        /// <summary>
        /// 预订单主表
        /// </summary>
        public TUReserve _Reserve
        {
            get { return _reserve ?? (_reserve = new TUReserve()); }
            set
            {
                _reserve = value;
                // A day count of 0 is stored as 1, so the view never shows zero days; the assigned
                // value must not be null, because it is dereferenced here.
                if (_reserve._daynum == 0)
                    _reserve._daynum = 1;
                RaisePropertyChanged("_Reserve");
            }
        }

        ObservableCollection<ResserveRoomModel> _reserveroomlist;
        /// <summary>
        /// 预订房间集合
        /// </summary>
        public ObservableCollection<ResserveRoomModel> _ReserveRoomList
        {
            get
            {
                // The list is created on first read, so bindings get an empty collection rather
                // than null.
                if (_reserveroomlist == null)
                {
                    _reserveroomlist = new ObservableCollection<ResserveRoomModel>();
                }
                return _reserveroomlist;
            }
            set { _reserveroomlist = value; RaisePropertyChanged("_ReserveRoomList"); }
        }

        private CheckInStandard _selectstandard;
        /// <summary>
        /// 标准选择
        /// </summary>
        public CheckInStandard _SelectStandard
        {
            get { return _selectstandard ?? (_selectstandard = new CheckInStandard()); }
            set { _selectstandard = value; RaisePropertyChanged("_SelectStandard"); }
        }

        private bool _hourStandard;
        /// <summary>
        /// 是，按钟点特价标准
        /// </summary>
        public bool HourStandard
        {
            get { return _hourStandard; }
            set { _hourStandard = value; RaisePropertyChanged("_SelectStandard"); }
        }

        private bool _NormalStandard;
        /// <summary>
        /// 是，按正常标准
        /// </summary>
        public bool NormalStandard
        {
            get { return _NormalStandard; }
            set { _NormalStandard = value; RaisePropertyChanged("NormalStandard"); }
        }

        private bool _PreferentialStandard;
        /// <summary>
        /// 是，按优惠标准
        /// </summary>
        public bool PreferentialStandard
        {
            get { return _PreferentialStandard; }
            set { _PreferentialStandard = value; RaisePropertyChanged("PreferentialStandard"); }
        }

        private bool _FreeStandard;
        /// <summary>
        /// 是，按免费标准
        /// </summary>
        public bool FreeStandard
        {
            get { return _FreeStandard; }
            set { _FreeStandard = value; RaisePropertyChanged("FreeStandard"); }
        }

        private CheckInCustomer _selectCustomer;
        /// <summary>
        /// 客户名
        /// </summary>
        public CheckInCustomer _SelectCustomer
        {
            // On first read an empty CheckInCustomer is created and kept, so later reads return
            // that same instance.
            get { return _selectCustomer ?? (_selectCustomer = new CheckInCustomer()); }
            set { _selectCustomer = value; RaisePropertyChanged("_SelectCustomer"); }
        }

        #endregion


    }
}
