/*
 * Bindable row for the intermediary and protocol-unit lists. It wraps the service record and adds
 * display and editing state: type item, price standard, rebate method, ratios, confidentiality
 * flags, salesperson and per-room-type rebates or prices. All properties go through ModelsBase's
 * Get and Set.
 */
using System.Collections.ObjectModel;
using CustomerManagement.Bussiness;
using Model;
using Model.HotelService;
using Model.UserService;

namespace CustomerManagement
{
    /// <summary>
    /// 中介/协议单位列表的一行：中介（_uMedi）或协议单位（_uProtocolUnit）及界面显示的挂账额度、返佣方式、保密、销售员、房型价
    /// </summary>
    public class MediaryModel : ModelsBase
    {
        public MediaryModel()
        {
            // New rows start editable, and both per-room-type collections start empty rather than
            // null, so bindings and Add calls work at once.
            EditEnable = true;
            _uMedRakeBack = new ObservableCollection<uMedRakeBackModel>();
            _uProtocolPrice = new ObservableCollection<uProtocolPriceModel>();
        }

        public TUMedi _uMedi { get { return Get<TUMedi>(); } set { Set(value); } }
        public TUProtocolUnit _uProtocolUnit { get { return Get<TUProtocolUnit>(); } set { Set(value); } }
        public THSysConstant _MediTypeItem { get { return Get<THSysConstant>(); } set { Set(value); } }
        public THStandard _SelectStandard { get { return Get<THStandard>(); } set { Set(value); } }
        public RebateModel _RebateItem { get { return Get<RebateModel>(); } set { Set(value); } }
        public string _AttachItem { get { return Get<string>(); } set { Set(value); } }
        public decimal _ratio { get { return Get<decimal>(); } set { Set(value); } }
        public decimal _back_ratio { get { return Get<decimal>(); } set { Set(value); } }
        /// <summary>
        /// _secrecy and _not_secrecy are separate stored flags. Nothing here keeps them opposite,
        /// so code that sets one must also set the other.
        /// </summary>
        public bool _secrecy { get { return Get<bool>(); } set { Set(value); } }
        public bool _not_secrecy { get { return Get<bool>(); } set { Set(value); } }
        public string _salesMan { get { return Get<string>(); } set { Set(value); } }
        public bool EditEnable { get { return Get<bool>(); } set { Set(value); } }
        public ObservableCollection<uMedRakeBackModel> _uMedRakeBack { get { return Get<ObservableCollection<uMedRakeBackModel>>(); } set { Set(value); } }
        public ObservableCollection<uProtocolPriceModel> _uProtocolPrice { get { return Get<ObservableCollection<uProtocolPriceModel>>(); } set { Set(value); } }
    }
}
