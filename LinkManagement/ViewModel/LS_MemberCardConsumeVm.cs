using MemberManagement.ViewModel;

namespace LinkManagement.ViewModel
{
    /// <summary>
    /// 连锁端会员卡消费查询：查询、补打、撤销同门店端（MemberCardConsumeVm）；连锁用户不带酒店号，查询连锁下各店；
    /// HotelName 为界面上所选酒店的名称
    /// </summary>
    public class LS_MemberCardConsumeVm : MemberCardConsumeVm
    {
        private string _hotelName;
        public string HotelName
        {
            get { return _hotelName; }
            // Only stored and announced for binding; nothing in this class reads it.
            set { _hotelName = value; RaisePropertyChanged("HotelName"); }
        }
    }
}
