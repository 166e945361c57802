using System;
using System.Linq;
using Common.ViewModelBase;
using Model.HotelService;
using Model.ServiceConnect;

namespace LinkManagement.ViewModel
{
    /// <summary>
    /// 连锁酒店注册窗口：显示所选酒店的资料与注册状态（HotelConnect.SearchHHotel），刷新时重新读取
    /// </summary>
    public class LS_Registered_ViewModel : BaseViewModel, IDisposable
    {
        private readonly string _hotelCode;

        public LS_Registered_ViewModel(string hotelcode)
        {
            _hotelCode = hotelcode;
            // This runs before any handler can subscribe. So a missing hotel at construction
            // raises no ShowWindowAgain, and Hotel stays an empty THHotel.
            RefreshEventArgs();
        }

        /// <summary>窗口需关闭后重新打开时通知视图</summary>
        public event EventHandler ShowWindowAgain;

        private THHotel _hotel = new THHotel();
        public THHotel Hotel
        {
            get { return _hotel; }
            // RegisterState is derived from Hotel, so both notifications are raised together.
            set { _hotel = value; RaisePropertyChanged("Hotel"); RaisePropertyChanged("RegisterState"); }
        }

        /// <summary>注册状态：未注册 / 注册过期 / 已注册</summary>
        public string RegisterState
        {
            get { return RegisterStateOf(Hotel, DateTime.Now); }
        }

        public static string RegisterStateOf(THHotel hotel, DateTime now)
        {
            if (hotel == null || string.IsNullOrEmpty(hotel._regcode))
            {
                return "未注册";
            }
            // The comparison is by date, so a use date equal to today still reads as registered.
            return hotel._use_date < now.Date ? "注册过期" : "已注册";
        }

        /// <summary>重新读取酒店资料</summary>
        public void RefreshEventArgs()
        {
            var hotel = HotelConnect.SearchHHotel(new THHotel { _hotel_code = _hotelCode }).FirstOrDefault();
            if (hotel == null)
            {
                var handler = ShowWindowAgain;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
                return;
            }
            Hotel = hotel;
        }

        public void Dispose()
        {
            ShowWindowAgain = null;
        }
    }
}
