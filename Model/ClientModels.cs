// Client models the modules name in Model: only the members their callers use (found by compiling the callers);
// filled from the services' Hashtable rows by Model.ServiceConnect.Rows (column order_no -> _order_no).

namespace Model
{
    public class BuildingCategory : ModelsBase
    {
        /// <summary>
        /// Each property in these ModelsBase classes follows one pattern. The getter calls
        /// Get&lt;T&gt;() and the setter calls Set(value) without passing any key, so ModelsBase
        /// chooses the storage slot and this class declares no field. Adding a member therefore
        /// means copying a line and changing only its name and type.
        /// </summary>
        public string _code { get { return Get<string>(); } set { Set(value); } }
        public string _hotel_code { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// _id is long?, so it can be null, while the flags below are plain bools that always hold
        /// true or false.
        /// </summary>
        public long? _id { get { return Get<long?>(); } set { Set(value); } }
        public bool _IsDeleEnable { get { return Get<bool>(); } set { Set(value); } }
        public bool _IsEnabled { get { return Get<bool>(); } set { Set(value); } }
        public string _parent_code { get { return Get<string>(); } set { Set(value); } }
        public string _title { get { return Get<string>(); } set { Set(value); } }
        public bool IsAddFlag { get { return Get<bool>(); } set { Set(value); } }
        public bool IsSelected { get { return Get<bool>(); } set { Set(value); } }
        public bool IsVisibility { get { return Get<bool>(); } set { Set(value); } }
        public string ToolTip { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// Unlike the child lists in WGoodsCategory and HRolePerm, this getter has no ?? fallback.
        /// It returns whatever Get yields, so it can be null, and code must assign a collection
        /// before adding children to it.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Model.BuildingCategory> TrBuildingCategorys { get { return Get<System.Collections.ObjectModel.ObservableCollection<Model.BuildingCategory>>(); } set { Set(value); } }
    }

    public partial class RoomMinStateModel : ModelsBase
    {
        /// <summary>
        /// _Balance is the one stored slot that _yu_e also reads and writes. It holds the balance
        /// as text, not as a number, so arithmetic on it needs parsing first.
        /// </summary>
        public string _Balance { get { return Get<string>(); } set { Set(value); } }
        public string _building { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// _due_check_out_time is a string here but a DateTime? on RoomMaxStateModel. Moving the
        /// value between the two models needs an explicit conversion in one direction or the other.
        /// </summary>
        public string _due_check_out_time { get { return Get<string>(); } set { Set(value); } }
        public string _floor { get { return Get<string>(); } set { Set(value); } }
        public string _group_mark { get { return Get<string>(); } set { Set(value); } }
        public long? _id { get { return Get<long?>(); } set { Set(value); } }
        public bool _IsOpen { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>
        /// _lease is a non-nullable int, unlike the nullable _id above it.
        /// </summary>
        public int _lease { get { return Get<int>(); } set { Set(value); } }
        public string _lock_room { get { return Get<string>(); } set { Set(value); } }
        public string _market_type { get { return Get<string>(); } set { Set(value); } }
        public string _name { get { return Get<string>(); } set { Set(value); } }
        public string _order_no { get { return Get<string>(); } set { Set(value); } }
        public string _order_type { get { return Get<string>(); } set { Set(value); } }
        public string _rela_code { get { return Get<string>(); } set { Set(value); } }
        public string _room_code { get { return Get<string>(); } set { Set(value); } }
        public string _room_manage_state { get { return Get<string>(); } set { Set(value); } }
        public string _room_no { get { return Get<string>(); } set { Set(value); } }
        public string _room_service_state_code { get { return Get<string>(); } set { Set(value); } }
        public string _room_state_code { get { return Get<string>(); } set { Set(value); } }
        public string _room_type_code { get { return Get<string>(); } set { Set(value); } }
        public string _room_type_title { get { return Get<string>(); } set { Set(value); } }
        public string _standard_type { get { return Get<string>(); } set { Set(value); } }
        public string _state { get { return Get<string>(); } set { Set(value); } }
        /// <summary>房态查询的 yu_e 列（充足/低于警告值/欠费）经 Rows 填入 _Balance</summary>
        public string _yu_e { get { return _Balance; } set { _Balance = value; } }
        public string _yyd { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// ChangeRoomStausEnable and ChangRoomEnable are two separate flags despite their similar
        /// names. Setting one leaves the other unchanged.
        /// </summary>
        public bool ChangeRoomStausEnable { get { return Get<bool>(); } set { Set(value); } }
        public bool ChangRoomEnable { get { return Get<bool>(); } set { Set(value); } }
        public bool CheckInEnable { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>
        /// ChkOkBtnVisibility and ChkRoomBtnVisibility hold WPF Visibility values directly.
        /// Lived_Visibility, Not_Lived_Visibility and MinState_Visibility further down are plain
        /// bools, so the two groups cannot be assigned to each other without a conversion.
        /// </summary>
        public System.Windows.Visibility ChkOkBtnVisibility { get { return Get<System.Windows.Visibility>(); } set { Set(value); } }
        public System.Windows.Visibility ChkRoomBtnVisibility { get { return Get<System.Windows.Visibility>(); } set { Set(value); } }
        public bool ContinueLiveEnable { get { return Get<bool>(); } set { Set(value); } }
        public bool IsBtnSpEnbale { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>
        /// IsChkOkBtnEnable and IsChkRoomBtnEnable are independent of the matching Visibility
        /// properties. Hiding a button through its Visibility leaves its enable flag as it was.
        /// </summary>
        public bool IsChkOkBtnEnable { get { return Get<bool>(); } set { Set(value); } }
        public bool IsChkRoomBtnEnable { get { return Get<bool>(); } set { Set(value); } }
        public bool LfEnable { get { return Get<bool>(); } set { Set(value); } }
        public bool Lived_Visibility { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>
        /// MaxStateModel and MediumStateModel are plain references with no ?? fallback, so they
        /// stay null until assigned. Code that reads their members must check them first.
        /// </summary>
        public Model.RoomMaxStateModel MaxStateModel { get { return Get<Model.RoomMaxStateModel>(); } set { Set(value); } }
        public Model.RoomMediumStateModel MediumStateModel { get { return Get<Model.RoomMediumStateModel>(); } set { Set(value); } }
        public bool MinState_Visibility { get { return Get<bool>(); } set { Set(value); } }
        public bool Not_Lived_Visibility { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>
        /// RestoredHeight and RestoredWidth are doubles stored like any other property. Nothing in
        /// this class computes them.
        /// </summary>
        public double RestoredHeight { get { return Get<double>(); } set { Set(value); } }
        public double RestoredWidth { get { return Get<double>(); } set { Set(value); } }
        public bool SetRoomManagerEnable { get { return Get<bool>(); } set { Set(value); } }
    }

    public partial class RoomMaxStateModel : ModelsBase
    {
        /// <summary>
        /// _check_in_time and _due_check_out_time are nullable DateTime values. Subtracting one
        /// from the other yields a TimeSpan? that is null if either is null, so date arithmetic
        /// must handle that case.
        /// </summary>
        public System.DateTime? _check_in_time { get { return Get<System.DateTime?>(); } set { Set(value); } }
        /// <summary>
        /// _days is a double, so it can hold fractional values such as 1.5, unlike the integer
        /// _lease on RoomMinStateModel.
        /// </summary>
        public double _days { get { return Get<double>(); } set { Set(value); } }
        public string _display { get { return Get<string>(); } set { Set(value); } }
        public System.DateTime? _due_check_out_time { get { return Get<System.DateTime?>(); } set { Set(value); } }
        public string _is_handprice { get { return Get<string>(); } set { Set(value); } }
        public string _market_type { get { return Get<string>(); } set { Set(value); } }
        public string _medi_code { get { return Get<string>(); } set { Set(value); } }
        public string _medi_name { get { return Get<string>(); } set { Set(value); } }
        public string _member_acc_no { get { return Get<string>(); } set { Set(value); } }
        public string _name { get { return Get<string>(); } set { Set(value); } }
        public string _order_no { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// _price is decimal, while WGoods prices are float?. C# has no implicit conversion between
        /// decimal and float, so arithmetic mixing them needs an explicit cast.
        /// </summary>
        public decimal _price { get { return Get<decimal>(); } set { Set(value); } }
        public string _pu_name { get { return Get<string>(); } set { Set(value); } }
        public string _quiet { get { return Get<string>(); } set { Set(value); } }
        public string _rela_code { get { return Get<string>(); } set { Set(value); } }
        public string _remark { get { return Get<string>(); } set { Set(value); } }
        public string _road { get { return Get<string>(); } set { Set(value); } }
        public string _room_code { get { return Get<string>(); } set { Set(value); } }
        public string _room_no { get { return Get<string>(); } set { Set(value); } }
        public string _room_type_title { get { return Get<string>(); } set { Set(value); } }
        public string _smokeless { get { return Get<string>(); } set { Set(value); } }
        public string _standard_name { get { return Get<string>(); } set { Set(value); } }
        public string _standard_type { get { return Get<string>(); } set { Set(value); } }
        public string _unit_acc_no { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// When Get returns null, this getter assigns a new empty collection through the setter and
        /// returns it. The first read therefore creates and stores the list, and callers can add
        /// items without a null check. OrderLogList and RoomInfoList below use the same pattern.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<object> _WardRoomStates { get { return Get<System.Collections.ObjectModel.ObservableCollection<object>>() ?? (_WardRoomStates = new System.Collections.ObjectModel.ObservableCollection<object>()); } set { Set(value); } }
        public string _window { get { return Get<string>(); } set { Set(value); } }
        public string activity_code { get { return Get<string>(); } set { Set(value); } }
        public System.Windows.Visibility ChkRoomBtnVisibility { get { return Get<System.Windows.Visibility>(); } set { Set(value); } }
        public string event_name { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// ImageSource holds a WPF BitmapImage object rather than a path. Whatever loads the image
        /// must assign it here.
        /// </summary>
        public System.Windows.Media.Imaging.BitmapImage ImageSource { get { return Get<System.Windows.Media.Imaging.BitmapImage>(); } set { Set(value); } }
        public System.Windows.Visibility IsChangeMalePayBtnVisility { get { return Get<System.Windows.Visibility>(); } set { Set(value); } }
        public bool IsChkRoomBtnEnable { get { return Get<bool>(); } set { Set(value); } }
        public bool IsDirtyBtn { get { return Get<bool>(); } set { Set(value); } }
        public System.Windows.Visibility IsLfBtnVisility { get { return Get<System.Windows.Visibility>(); } set { Set(value); } }
        public bool IsNeatBtn { get { return Get<bool>(); } set { Set(value); } }
        public System.Windows.Visibility IsTeamBtnVisibility { get { return Get<System.Windows.Visibility>(); } set { Set(value); } }
        /// <summary>
        /// OrderLogList holds UserService.TUCheckInLog entries, whereas RoomLogList holds
        /// RoomService.TRRoomStateLog entries. The two lists cannot share items.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Model.UserService.TUCheckInLog> OrderLogList { get { return Get<System.Collections.ObjectModel.ObservableCollection<Model.UserService.TUCheckInLog>>() ?? (OrderLogList = new System.Collections.ObjectModel.ObservableCollection<Model.UserService.TUCheckInLog>()); } set { Set(value); } }
        public System.Collections.ObjectModel.ObservableCollection<object> RoomInfoList { get { return Get<System.Collections.ObjectModel.ObservableCollection<object>>() ?? (RoomInfoList = new System.Collections.ObjectModel.ObservableCollection<object>()); } set { Set(value); } }
        /// <summary>
        /// RoomLogList has no ?? fallback, unlike the three lists above. It reads as null until a
        /// caller assigns a collection.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Model.RoomService.TRRoomStateLog> RoomLogList { get { return Get<System.Collections.ObjectModel.ObservableCollection<Model.RoomService.TRRoomStateLog>>(); } set { Set(value); } }
        /// <summary>
        /// RoomPriceInfo and RoomPriceTip are separate text slots. Nothing in this class derives
        /// them from _price, so changing _price leaves them as they were.
        /// </summary>
        public string RoomPriceInfo { get { return Get<string>(); } set { Set(value); } }
        public string RoomPriceTip { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class RoomMediumStateModel : ModelsBase
    {
        /// <summary>
        /// _name, _quiet, _road, _smokeless, _window and _WardRoomStates repeat names found on
        /// RoomMaxStateModel, but they are separate properties. Nothing here copies values between
        /// the two models.
        /// </summary>
        public string _mobile { get { return Get<string>(); } set { Set(value); } }
        public string _name { get { return Get<string>(); } set { Set(value); } }
        public string _quiet { get { return Get<string>(); } set { Set(value); } }
        public string _road { get { return Get<string>(); } set { Set(value); } }
        public string _smokeless { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// Same lazy pattern as RoomMaxStateModel: a null read creates, stores and returns an empty
        /// collection. RoomInfoList below behaves the same way.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<object> _WardRoomStates { get { return Get<System.Collections.ObjectModel.ObservableCollection<object>>() ?? (_WardRoomStates = new System.Collections.ObjectModel.ObservableCollection<object>()); } set { Set(value); } }
        public string _window { get { return Get<string>(); } set { Set(value); } }
        public bool _yvisibility { get { return Get<bool>(); } set { Set(value); } }
        public bool IsAvailableBtn { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>
        /// Each *_Other flag is a separate boolean from its base flag, for example IsDirtyBtn_Other
        /// versus IsDirtyBtn. Setting one does not change the other.
        /// </summary>
        public bool IsAvailableBtn_Other { get { return Get<bool>(); } set { Set(value); } }
        public bool IsCheckinBtn { get { return Get<bool>(); } set { Set(value); } }
        public bool IsDirtyBtn { get { return Get<bool>(); } set { Set(value); } }
        public bool IsDirtyBtn_Other { get { return Get<bool>(); } set { Set(value); } }
        public bool IsLockBtn { get { return Get<bool>(); } set { Set(value); } }
        public bool IsLockBtn_Other { get { return Get<bool>(); } set { Set(value); } }
        public bool IsMaintainBtn { get { return Get<bool>(); } set { Set(value); } }
        public bool IsMaintainBtn_Other { get { return Get<bool>(); } set { Set(value); } }
        public bool IsMakeCard { get { return Get<bool>(); } set { Set(value); } }
        public bool IsNeatBtn { get { return Get<bool>(); } set { Set(value); } }
        public bool IsOtherBtn { get { return Get<bool>(); } set { Set(value); } }
        public bool IsRemarkBtn { get { return Get<bool>(); } set { Set(value); } }
        public bool IsRemarkBtn_Other { get { return Get<bool>(); } set { Set(value); } }
        public bool IsReserveBtn { get { return Get<bool>(); } set { Set(value); } }
        public System.Collections.ObjectModel.ObservableCollection<object> RoomInfoList { get { return Get<System.Collections.ObjectModel.ObservableCollection<object>>() ?? (RoomInfoList = new System.Collections.ObjectModel.ObservableCollection<object>()); } set { Set(value); } }
        /// <summary>
        /// As on RoomMaxStateModel, this RoomLogList has no fallback and can be null.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Model.RoomService.TRRoomStateLog> RoomLogList { get { return Get<System.Collections.ObjectModel.ObservableCollection<Model.RoomService.TRRoomStateLog>>(); } set { Set(value); } }
    }

    public class WGoods : ModelsBase
    {
        public string _barcode { get { return Get<string>(); } set { Set(value); } }
        public string _cate_code { get { return Get<string>(); } set { Set(value); } }
        public string _goods_code { get { return Get<string>(); } set { Set(value); } }
        public string _goods_title { get { return Get<string>(); } set { Set(value); } }
        public long? _id { get { return Get<long?>(); } set { Set(value); } }
        /// <summary>
        /// These stock bounds are double?, matching Minimum, Maximum and StoreNum on
        /// InventoryWarning, so values can pass between the two types without a cast.
        /// </summary>
        public double? _maximum { get { return Get<double?>(); } set { Set(value); } }
        /// <summary>
        /// The prices here are float?. Assigning them to the decimal _price on RoomMaxStateModel
        /// requires an explicit conversion.
        /// </summary>
        public float? _mini_in_price { get { return Get<float?>(); } set { Set(value); } }
        /// <summary>
        /// _mini_price_consult, _sale and _sale_byzero are int? rather than bool. Each can hold any
        /// integer or null.
        /// </summary>
        public int? _mini_price_consult { get { return Get<int?>(); } set { Set(value); } }
        public double? _minimum { get { return Get<double?>(); } set { Set(value); } }
        public float? _ref_price { get { return Get<float?>(); } set { Set(value); } }
        public string _remark { get { return Get<string>(); } set { Set(value); } }
        public int? _sale { get { return Get<int?>(); } set { Set(value); } }
        public int? _sale_byzero { get { return Get<int?>(); } set { Set(value); } }
        public string _sale_size { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// _stop is a non-nullable int, unlike the int? members around it, so it can never be null.
        /// </summary>
        public int _stop { get { return Get<int>(); } set { Set(value); } }
        public string _unit_code { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// Status is a plain bool and is not linked to _stop in this class. Setting one does not
        /// update the other.
        /// </summary>
        public bool Status { get { return Get<bool>(); } set { Set(value); } }
    }

    /// <summary>
    /// _parent_cate_code together with the TwGoodsCategories list lets instances form a category
    /// tree. Nothing in this class keeps the two consistent.
    /// </summary>
    public class WGoodsCategory : ModelsBase
    {
        public string _cate_code { get { return Get<string>(); } set { Set(value); } }
        public string _cate_title { get { return Get<string>(); } set { Set(value); } }
        public string _hotel_code { get { return Get<string>(); } set { Set(value); } }
        public long? _id { get { return Get<long?>(); } set { Set(value); } }
        public string _parent_cate_code { get { return Get<string>(); } set { Set(value); } }
        public bool IsAddFlag { get { return Get<bool>(); } set { Set(value); } }
        public bool IsSelected { get { return Get<bool>(); } set { Set(value); } }
        public bool IsVisibility { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>
        /// Old_Cate_Title is a slot separate from _cate_title, and nothing here fills it. It keeps
        /// only what a caller stores.
        /// </summary>
        public string Old_Cate_Title { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// Uses the same lazy pattern as the room lists: the first read of a null value creates and
        /// stores an empty collection.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Model.WGoodsCategory> TwGoodsCategories { get { return Get<System.Collections.ObjectModel.ObservableCollection<Model.WGoodsCategory>>() ?? (TwGoodsCategories = new System.Collections.ObjectModel.ObservableCollection<Model.WGoodsCategory>()); } set { Set(value); } }
    }

    public partial class WSale : ModelsBase
    {
    }

    /// <summary>
    /// 角色（契约 THRole）及界面状态；后台维护（001）把它当作 THRole 传给服务
    /// </summary>
    public class HRole : Model.HotelService.THRole
    {
        /// <summary>
        /// These private fields back the five flags below. HRole derives from THRole rather than
        /// directly from ModelsBase, so its flags keep their values in these fields and pass them
        /// by ref to SetProperty instead of using Get/Set.
        /// </summary>
        private bool _isAddFlag, _isCheck, _isEditFlag, _isSelected, _isVisibility;

        public bool IsAddFlag { get { return _isAddFlag; } set { SetProperty(ref _isAddFlag, value); } }
        public bool IsCheck { get { return _isCheck; } set { SetProperty(ref _isCheck, value); } }
        public bool IsEditFlag { get { return _isEditFlag; } set { SetProperty(ref _isEditFlag, value); } }
        public bool IsSelected { get { return _isSelected; } set { SetProperty(ref _isSelected, value); } }
        public bool IsVisibility { get { return _isVisibility; } set { SetProperty(ref _isVisibility, value); } }
    }

    /// <summary>
    /// parent and ParentCode point upward, while ThRolePerms lists children, so instances can form
    /// a permission tree.
    /// </summary>
    public class HRolePerm : ModelsBase
    {
        public string _creater { get { return Get<string>(); } set { Set(value); } }
        public long? _id { get { return Get<long?>(); } set { Set(value); } }
        /// <summary>
        /// _is_link_role is a short? rather than a bool, so it can hold any 16-bit value or null.
        /// </summary>
        public short? _is_link_role { get { return Get<short?>(); } set { Set(value); } }
        public string _perm_code { get { return Get<string>(); } set { Set(value); } }
        public string _role_code { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// IsSelected is bool? here, unlike the plain bool on the other classes, so it can be true,
        /// false or null. A plain if on it does not compile without HasValue, Value or a comparison
        /// such as == true.
        /// </summary>
        public bool? IsSelected { get { return Get<bool?>(); } set { Set(value); } }
        /// <summary>
        /// parent and ThRolePerms are set independently. Adding a child to ThRolePerms does not set
        /// that child's parent, so the two links can disagree unless callers set both.
        /// </summary>
        public Model.HRolePerm parent { get { return Get<Model.HRolePerm>(); } set { Set(value); } }
        public string ParentCode { get { return Get<string>(); } set { Set(value); } }
        public string PermName { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// Lazy like the other child lists: a null read creates, stores and returns an empty
        /// collection.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Model.HRolePerm> ThRolePerms { get { return Get<System.Collections.ObjectModel.ObservableCollection<Model.HRolePerm>>() ?? (ThRolePerms = new System.Collections.ObjectModel.ObservableCollection<Model.HRolePerm>()); } set { Set(value); } }
    }

    /// <summary>
    /// AllotSerialNo holds only display text, an allot code and two warehouse titles, with no ids
    /// or numbers.
    /// </summary>
    public class AllotSerialNo : ModelsBase
    {
        public string AllotCode { get { return Get<string>(); } set { Set(value); } }
        public string InWareTitle { get { return Get<string>(); } set { Set(value); } }
        public string OutWareTitle { get { return Get<string>(); } set { Set(value); } }
    }

    public class AllotDetailClient : ModelsBase
    {
        public string _allot_code { get { return Get<string>(); } set { Set(value); } }
        public string _goods_code { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// _goods_num is double? while _in_price is float?, so their product is double?. For
        /// example, 3 times 2.5f gives 7.5 as double?, which needs a cast before it can be stored
        /// in the float? TotalMoney.
        /// </summary>
        public double? _goods_num { get { return Get<double?>(); } set { Set(value); } }
        public string _hotel_code { get { return Get<string>(); } set { Set(value); } }
        public long? _id { get { return Get<long?>(); } set { Set(value); } }
        public float? _in_price { get { return Get<float?>(); } set { Set(value); } }
        /// <summary>
        /// _isChanged is stored like any other flag. No setter in this class sets it when another
        /// property changes, so whoever edits a row must set it.
        /// </summary>
        public bool _isChanged { get { return Get<bool>(); } set { Set(value); } }
        public string GoodsName { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// TotalMoney is stored, not computed. Changing _goods_num or _in_price leaves it at its
        /// last assigned value.
        /// </summary>
        public float? TotalMoney { get { return Get<float?>(); } set { Set(value); } }
    }

    public class InventoryWarning : ModelsBase
    {
        /// <summary>
        /// Alarm is text that this class never computes. With StoreNum 2 and Minimum 5, Alarm still
        /// holds whatever was last assigned.
        /// </summary>
        public string Alarm { get { return Get<string>(); } set { Set(value); } }
        public string GoodsTitle { get { return Get<string>(); } set { Set(value); } }
        public double? Maximum { get { return Get<double?>(); } set { Set(value); } }
        public double? Minimum { get { return Get<double?>(); } set { Set(value); } }
        /// <summary>
        /// Comparisons on these nullable values are lifted. StoreNum &lt; Minimum is false whenever
        /// either side is null, so a missing value never counts as below the bound.
        /// </summary>
        public double? StoreNum { get { return Get<double?>(); } set { Set(value); } }
        public string UnitTitle { get { return Get<string>(); } set { Set(value); } }
        public string WarehouseTitle { get { return Get<string>(); } set { Set(value); } }
    }
}
