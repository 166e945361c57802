// Client models the modules name in Model.UserModels: only the members their callers use (found by compiling the callers);
// filled from the services' Hashtable rows by Model.ServiceConnect.Rows (column order_no -> _order_no).

namespace Model.UserModels
{
    public partial class AccountsOrder : Model.ModelsBase
    {
        /// <summary>
        /// The "_" names pair with row columns by prefixing, so column account_to lands here, and
        /// an int or numeric text converts into short?. Rows.IsContract admits this class by name,
        /// so a UOrder property of this type in another model is also filled from that model's row.
        /// </summary>
        public short? _account_to { get { return Get<short?>(); } set { Set(value); } }
        public string _address { get { return Get<string>(); } set { Set(value); } }
        public string _archives_no { get { return Get<string>(); } set { Set(value); } }
        public string _breakfast { get { return Get<string>(); } set { Set(value); } }
        public short? _call_level { get { return Get<short?>(); } set { Set(value); } }
        public string _cancel_auto { get { return Get<string>(); } set { Set(value); } }
        public string _channel { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// Takes a DateTime as it is, or text that parses under invariant culture. Blank text
        /// leaves it unchanged.
        /// </summary>
        public System.DateTime? _check_in_time { get { return Get<System.DateTime?>(); } set { Set(value); } }
        public System.DateTime? _create_time { get { return Get<System.DateTime?>(); } set { Set(value); } }
        public string _cred_no { get { return Get<string>(); } set { Set(value); } }
        public string _cred_type_code { get { return Get<string>(); } set { Set(value); } }
        public int? _days { get { return Get<int?>(); } set { Set(value); } }
        public System.DateTime? _due_check_out_time { get { return Get<System.DateTime?>(); } set { Set(value); } }
        public string _email { get { return Get<string>(); } set { Set(value); } }
        public short? _free_talk { get { return Get<short?>(); } set { Set(value); } }
        public string _guarantee_no { get { return Get<string>(); } set { Set(value); } }
        public string _hotelcode { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// An int column widens into this long? through Convert.ChangeType.
        /// </summary>
        public long? _id { get { return Get<long?>(); } set { Set(value); } }
        public string _in_class_no { get { return Get<string>(); } set { Set(value); } }
        public string _in_creater { get { return Get<string>(); } set { Set(value); } }
        public string _invoice_no { get { return Get<string>(); } set { Set(value); } }
        public int? _is_handprice { get { return Get<int?>(); } set { Set(value); } }
        public string _market_type { get { return Get<string>(); } set { Set(value); } }
        public string _medi_code { get { return Get<string>(); } set { Set(value); } }
        public string _member_acc_no { get { return Get<string>(); } set { Set(value); } }
        public string _name { get { return Get<string>(); } set { Set(value); } }
        public int? _need_breakfast { get { return Get<int?>(); } set { Set(value); } }
        public string _no { get { return Get<string>(); } set { Set(value); } }
        public string _order_no { get { return Get<string>(); } set { Set(value); } }
        public string _order_source { get { return Get<string>(); } set { Set(value); } }
        public string _order_type { get { return Get<string>(); } set { Set(value); } }
        public string _others { get { return Get<string>(); } set { Set(value); } }
        public string _park_no { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// A decimal or double column is narrowed to float by the same conversion.
        /// </summary>
        public float? _price { get { return Get<float?>(); } set { Set(value); } }
        public string _rela_code { get { return Get<string>(); } set { Set(value); } }
        public string _remark { get { return Get<string>(); } set { Set(value); } }
        public string _room_code { get { return Get<string>(); } set { Set(value); } }
        public string _room_manage_remark { get { return Get<string>(); } set { Set(value); } }
        public string _room_manage_state { get { return Get<string>(); } set { Set(value); } }
        public string _room_no { get { return Get<string>(); } set { Set(value); } }
        public string _room_type_code { get { return Get<string>(); } set { Set(value); } }
        public string _salesman { get { return Get<string>(); } set { Set(value); } }
        public short? _secrecy { get { return Get<short?>(); } set { Set(value); } }
        public string _spell { get { return Get<string>(); } set { Set(value); } }
        public string _standard { get { return Get<string>(); } set { Set(value); } }
        public short? _standard_type { get { return Get<short?>(); } set { Set(value); } }
        public string _third_order_no { get { return Get<string>(); } set { Set(value); } }
        public string _unit_acc_no { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// PascalCase properties are reached only when neither "_" plus the column nor the column
        /// itself matches; for example, card_no gives CardNo.
        /// </summary>
        public string CardNo { get { return Get<string>(); } set { Set(value); } }
        public float? ConsumeMoney { get { return Get<float?>(); } set { Set(value); } }
        /// <summary>
        /// The type is non-nullable float, so a null column is skipped, not zeroed.
        /// </summary>
        public float CreditLimit_Mine { get { return Get<float>(); } set { Set(value); } }
        /// <summary>
        /// Collections are not IConvertible, so Rows.Assign sets this only when the row value
        /// already is such a collection.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<object> CurrentList { get { return Get<System.Collections.ObjectModel.ObservableCollection<object>>(); } set { Set(value); } }
        public string CustomAccNo { get { return Get<string>(); } set { Set(value); } }
        public float? Cy { get { return Get<float?>(); } set { Set(value); } }
        /// <summary>
        /// For an int target, 2.5 becomes 2 and 3.5 becomes 4 because Convert rounds to even, while
        /// the text "3.0" fails to parse and is skipped.
        /// </summary>
        public int DayNight { get { return Get<int>(); } set { Set(value); } }
        public string Depositmemo { get { return Get<string>(); } set { Set(value); } }
        public float? DepositMoney { get { return Get<float?>(); } set { Set(value); } }
        public float? Djq { get { return Get<float?>(); } set { Set(value); } }
        /// <summary>
        /// Column event_name is caught first by _event_name, which forwards here, so both names
        /// share this one value.
        /// </summary>
        public string event_name { get { return Get<string>(); } set { Set(value); } }
        public float? ExistDeposit { get { return Get<float?>(); } set { Set(value); } }
        public float? ExOtherFee { get { return Get<float?>(); } set { Set(value); } }
        public float? ExRoomPrice { get { return Get<float?>(); } set { Set(value); } }
        public float? FaceMoney { get { return Get<float?>(); } set { Set(value); } }
        public float? Ff { get { return Get<float?>(); } set { Set(value); } }
        public float? GiftPrice { get { return Get<float?>(); } set { Set(value); } }
        public float? Grc { get { return Get<float?>(); } set { Set(value); } }
        public float? Groupc { get { return Get<float?>(); } set { Set(value); } }
        public string GroupMark { get { return Get<string>(); } set { Set(value); } }
        public string GroupName { get { return Get<string>(); } set { Set(value); } }
        public float? Groupr { get { return Get<float?>(); } set { Set(value); } }
        public float? Grr { get { return Get<float?>(); } set { Set(value); } }
        public float? Guarantee { get { return Get<float?>(); } set { Set(value); } }
        public float? Hydb { get { return Get<float?>(); } set { Set(value); } }
        public float? Hyk { get { return Get<float?>(); } set { Set(value); } }
        /// <summary>
        /// For a bool target, the text "true" or "False" parses and a nonzero number gives true,
        /// but the text "1" fails and is skipped.
        /// </summary>
        public bool IsOut { get { return Get<bool>(); } set { Set(value); } }
        public bool IsVerifyPassword { get { return Get<bool>(); } set { Set(value); } }
        public string MainMark { get { return Get<string>(); } set { Set(value); } }
        public string MaleCode { get { return Get<string>(); } set { Set(value); } }
        public string ManualBillno { get { return Get<string>(); } set { Set(value); } }
        public float? Md { get { return Get<float?>(); } set { Set(value); } }
        public float? Medi { get { return Get<float?>(); } set { Set(value); } }
        public string MediName { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// Column name is taken by _name first, so this fills only from a column spelled exactly
        /// Name, or from other code.
        /// </summary>
        public string Name { get { return Get<string>(); } set { Set(value); } }
        public string NoforTeam { get { return Get<string>(); } set { Set(value); } }
        public float? OrderAllRoomPrice { get { return Get<float?>(); } set { Set(value); } }
        public string Password { get { return Get<string>(); } set { Set(value); } }
        public float? PayDeposit { get { return Get<float?>(); } set { Set(value); } }
        public float? Qtsk { get { return Get<float?>(); } set { Set(value); } }
        public string RelaCode { get { return Get<string>(); } set { Set(value); } }
        public float? RemainPoint { get { return Get<float?>(); } set { Set(value); } }
        public string RoomTypeTitle { get { return Get<string>(); } set { Set(value); } }
        public float? SelectedAccountsBlance { get { return Get<float?>(); } set { Set(value); } }
        public float? Sp { get { return Get<float?>(); } set { Set(value); } }
        public string StandardName { get { return Get<string>(); } set { Set(value); } }
        public float Thirdxf { get { return Get<float>(); } set { Set(value); } }
        public float? Totalys { get { return Get<float?>(); } set { Set(value); } }
        /// <summary>
        /// Has no storage of its own. It and _unit_name both forward to UnitName, so columns uname,
        /// unit_name and UnitName all land in one value.
        /// </summary>
        public string Uname { get { return UnitName; } set { UnitName = value; } }
        public float? Unit { get { return Get<float?>(); } set { Set(value); } }
        public string UnitName { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// For a decimal? target, a float or double column converts through ChangeType.
        /// </summary>
        public decimal? WxPAY { get { return Get<decimal?>(); } set { Set(value); } }
        public float? Xj { get { return Get<float?>(); } set { Set(value); } }
        public float? Ye { get { return Get<float?>(); } set { Set(value); } }
        public float? Yhk { get { return Get<float?>(); } set { Set(value); } }
        public float? Ysq { get { return Get<float?>(); } set { Set(value); } }
        public float? Zdy { get { return Get<float?>(); } set { Set(value); } }
        public decimal? ZfbPay { get { return Get<decimal?>(); } set { Set(value); } }
        public float? Zp { get { return Get<float?>(); } set { Set(value); } }
        public float? Zsk { get { return Get<float?>(); } set { Set(value); } }
        public float? Zxf { get { return Get<float?>(); } set { Set(value); } }
        public string _activity_code { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// Forwards to _order_no, so Rows.Copy from an AccountsOrder offers both names to the
        /// target type.
        /// </summary>
        public string OrderNo { get { return _order_no; } set { _order_no = value; } }
        public float? RoomPrice { get { return Get<float?>(); } set { Set(value); } }
        public string YsYt { get { return Get<string>(); } set { Set(value); } }
        public float? DisYe { get { return Get<float?>(); } set { Set(value); } }
        public float? GFE { get { return Get<float?>(); } set { Set(value); } }
        public decimal? WxZfbPay { get { return Get<decimal?>(); } set { Set(value); } }
        public float? SumYj { get { return Get<float?>(); } set { Set(value); } }
        public float? SumYsq { get { return Get<float?>(); } set { Set(value); } }
        public float? SumSk { get { return Get<float?>(); } set { Set(value); } }
        public float? SumXf { get { return Get<float?>(); } set { Set(value); } }
        public float? SumYe { get { return Get<float?>(); } set { Set(value); } }
        /// <summary>
        /// These forwarders give columns medi_name, unit_name, standard_name, event_name, ff and sp
        /// a route into the PascalCase stores. When two columns reach one store, whichever Rows.To
        /// assigns last wins.
        /// </summary>
        public string _medi_name { get { return MediName; } set { MediName = value; } }
        public string _unit_name { get { return UnitName; } set { UnitName = value; } }
        public string _standard_name { get { return StandardName; } set { StandardName = value; } }
        public string _event_name { get { return event_name; } set { event_name = value; } }
        public float? _ff { get { return Ff; } set { Ff = value; } }
        public float? _sp { get { return Sp; } set { Sp = value; } }
        /// <summary>
        /// Column checkIntime, matched by exact case, lands in _check_in_time.
        /// </summary>
        public System.DateTime? _checkIntime { get { return _check_in_time; } set { _check_in_time = value; } }
    }

    public partial class OrderRelaModel : Model.ModelsBase
    {
        /// <summary>
        /// Each "_" property here pairs with the column of the same name minus the underscore, such
        /// as group_mark.
        /// </summary>
        public string _group_mark { get { return Get<string>(); } set { Set(value); } }
        public string _hotelcode { get { return Get<string>(); } set { Set(value); } }
        public string _in_state { get { return Get<string>(); } set { Set(value); } }
        public string _invoic_state { get { return Get<string>(); } set { Set(value); } }
        public string _main_mark { get { return Get<string>(); } set { Set(value); } }
        public string _order_no { get { return Get<string>(); } set { Set(value); } }
        public string _rela_code { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// Holds object items and has no lazy default, unlike ResserveRoomModel's string list.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<object> HousePlanObc { get { return Get<System.Collections.ObjectModel.ObservableCollection<object>>(); } set { Set(value); } }
        /// <summary>
        /// Being read-only, Rows never assigns it. _invoic_state must hold 0 to 3: "1" gives the
        /// second label, and null gives null.
        /// </summary>
        public string Invoicname { get { return _invoic_state == null ? null : new[] { "走结", "未结", "返结", "已结" }[int.Parse(_invoic_state)]; } }
        public string Outorder { get { return Get<string>(); } set { Set(value); } }
        public System.DateTime? OutTime { get { return Get<System.DateTime?>(); } set { Set(value); } }
        public string RoomNumber { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// Column room_no lands in RoomNumber through this alias.
        /// </summary>
        public string _room_no { get { return RoomNumber; } set { RoomNumber = value; } }
        public string RoomTypeTitle { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// Uses the same fixed pattern that Rows.Assign uses when it writes a DateTime into a
        /// string property.
        /// </summary>
        public string ShowOutTime { get { return OutTime == null ? null : OutTime.Value.ToString("yyyy-MM-dd HH:mm:ss"); } }
        public string Tele { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// Has no lazy default, so it stays null until assigned.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Model.HotelModels.Accounts> ThAccountsList { get { return Get<System.Collections.ObjectModel.ObservableCollection<Model.HotelModels.Accounts>>(); } set { Set(value); } }
        /// <summary>
        /// The first read stores a new empty collection through the setter, so later reads return
        /// that same instance.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<object> TuCheckInLogList { get { return Get<System.Collections.ObjectModel.ObservableCollection<object>>() ?? (TuCheckInLogList = new System.Collections.ObjectModel.ObservableCollection<object>()); } set { Set(value); } }
        /// <summary>
        /// Rows.To's second pass reads this, creating it if needed, and fills its "_" properties
        /// from the same row, so order_no lands in both _order_no and UOrder._order_no.
        /// </summary>
        public Model.UserModels.AccountsOrder UOrder { get { return Get<Model.UserModels.AccountsOrder>() ?? (UOrder = new Model.UserModels.AccountsOrder()); } set { Set(value); } }
    }

    public class ResserveRoomModel : Model.ModelsBase
    {
        /// <summary>
        /// Filled from column in_time, with DateTime or invariant text accepted.
        /// </summary>
        public System.DateTime? _in_time { get { return Get<System.DateTime?>(); } set { Set(value); } }
        public System.DateTime? _out_time { get { return Get<System.DateTime?>(); } set { Set(value); } }
        public string _rela_code { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// Created on first read, so the second pass in Rows.To fills the existing instance when
        /// TUReserveRoom qualifies as a contract.
        /// </summary>
        public Model.UserService.TUReserveRoom _ReserveRoom { get { return Get<Model.UserService.TUReserveRoom>() ?? (_ReserveRoom = new Model.UserService.TUReserveRoom()); } set { Set(value); } }
        /// <summary>
        /// Reached only by a column named exactly RoomNumber, since the underscore is put in front
        /// of the raw column name.
        /// </summary>
        public string _RoomNumber { get { return Get<string>(); } set { Set(value); } }
        public string _RoomTypeTitle { get { return Get<string>(); } set { Set(value); } }
        public System.Collections.ObjectModel.ObservableCollection<Model.RoomService.TRRoomType> _rRoomTypeList { get { return Get<System.Collections.ObjectModel.ObservableCollection<Model.RoomService.TRRoomType>>(); } set { Set(value); } }
        public string _SelectHousePlan { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// Has no lazy default and stays null unless it is set, or is created by Rows.To's second
        /// pass when TRRoomType qualifies.
        /// </summary>
        public Model.RoomService.TRRoomType _SelectrRoomType { get { return Get<Model.RoomService.TRRoomType>(); } set { Set(value); } }
        public System.Collections.ObjectModel.ObservableCollection<Model.UserModels.EventRoomPriceType> EventRoomPriceTypeList { get { return Get<System.Collections.ObjectModel.ObservableCollection<Model.UserModels.EventRoomPriceType>>() ?? (EventRoomPriceTypeList = new System.Collections.ObjectModel.ObservableCollection<Model.UserModels.EventRoomPriceType>()); } set { Set(value); } }
        public System.Collections.ObjectModel.ObservableCollection<string> HousePlanObc { get { return Get<System.Collections.ObjectModel.ObservableCollection<string>>() ?? (HousePlanObc = new System.Collections.ObjectModel.ObservableCollection<string>()); } set { Set(value); } }
        public bool IsAmount { get { return Get<bool>(); } set { Set(value); } }
        public bool IsChangedPrice { get { return Get<bool>(); } set { Set(value); } }
        public bool IsRemove { get { return Get<bool>(); } set { Set(value); } }
        public bool IsRoomNoRemove { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>
        /// CheckInStandard carries no DataContract attribute and is not AccountsOrder, so Rows.To
        /// leaves this null, unlike DestineManagementBusModel's lazily created one.
        /// </summary>
        public Model.UserModels.CheckInStandard _SelectStandard { get { return Get<Model.UserModels.CheckInStandard>(); } set { Set(value); } }
        /// <summary>
        /// The lazy default uses the empty constructor, so Event_code and Event_name start unset.
        /// </summary>
        public Model.UserModels.EventRoomPriceType SelectActivitytype { get { return Get<Model.UserModels.EventRoomPriceType>() ?? (SelectActivitytype = new Model.UserModels.EventRoomPriceType()); } set { Set(value); } }

        public ResserveRoomModel Copy()
        {
            // Delegates to ModelsBase.Clone and returns the result as this type.
            return Clone<ResserveRoomModel>();
        }
    }

    /// <summary>
    /// 会员查询（QueryUMember）的行：会员契约本身（报表、预订把它当 TUMember 用）
    /// </summary>
    public class MemberClient : Model.UserService.TUMember
    {
    }

    public partial class MemberAndGuest : Model.ModelsBase
    {
        public bool CardEnable { get { return Get<bool>(); } set { Set(value); } }
        public bool ChangPwdEnable { get { return Get<bool>(); } set { Set(value); } }
        public bool EditEnable { get { return Get<bool>(); } set { Set(value); } }
        public bool ExchangeEnable { get { return Get<bool>(); } set { Set(value); } }
        public bool LoseButtonEnBle { get { return Get<bool>(); } set { Set(value); } }
        public System.Collections.ObjectModel.ObservableCollection<Model.UserService.TUMemberType> MemberTypeObc { get { return Get<System.Collections.ObjectModel.ObservableCollection<Model.UserService.TUMemberType>>(); } set { Set(value); } }
        public bool RechargeEnable { get { return Get<bool>(); } set { Set(value); } }
        public bool RemoveEnable { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>
        /// Reached by column SaleMan or sale_man, the latter through the Pascal form.
        /// </summary>
        public string SaleMan { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// Has no lazy default, so it stays null unless set or created by Rows.To's second pass.
        /// </summary>
        public Model.HotelService.UnitResultPara SexModel { get { return Get<Model.HotelService.UnitResultPara>(); } set { Set(value); } }
        /// <summary>
        /// Created empty on first read, so reads return that same instance.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Model.HotelService.THUnitAccount> ThUnitAccountObc { get { return Get<System.Collections.ObjectModel.ObservableCollection<Model.HotelService.THUnitAccount>>() ?? (ThUnitAccountObc = new System.Collections.ObjectModel.ObservableCollection<Model.HotelService.THUnitAccount>()); } set { Set(value); } }
        public Model.HotelService.THUser ThUser { get { return Get<Model.HotelService.THUser>(); } set { Set(value); } }
        /// <summary>
        /// Created on first read, and Rows.To's second pass fills it from the row's "_" columns
        /// when TUGuest qualifies.
        /// </summary>
        public Model.UserService.TUGuest TuGuest { get { return Get<Model.UserService.TUGuest>() ?? (TuGuest = new Model.UserService.TUGuest()); } set { Set(value); } }
        public System.Collections.ObjectModel.ObservableCollection<Model.UserService.TUHistoryOrder> TuHistoryOrderObc { get { return Get<System.Collections.ObjectModel.ObservableCollection<Model.UserService.TUHistoryOrder>>(); } set { Set(value); } }
        /// <summary>
        /// Follows the same lazy pattern as TuGuest. The row from QueryUMember can fill it only
        /// through that second pass.
        /// </summary>
        public Model.UserService.TUMember TuMember { get { return Get<Model.UserService.TUMember>() ?? (TuMember = new Model.UserService.TUMember()); } set { Set(value); } }
        public Model.UserService.TUMemberType TuMemberType { get { return Get<Model.UserService.TUMemberType>(); } set { Set(value); } }
    }

    public class MedRakeBackModel : Model.ModelsBase
    {
        /// <summary>
        /// Filled from a column named IsChecked, by way of the "_" prefix.
        /// </summary>
        public bool _IsChecked { get { return Get<bool>(); } set { Set(value); } }
        public Model.HotelService.THUnitAccount _uMedRakeBack { get { return Get<Model.HotelService.THUnitAccount>(); } set { Set(value); } }
        public Model.UserService.TUHistoryOrder _uHisOrder { get { return Get<Model.UserService.TUHistoryOrder>(); } set { Set(value); } }
        public string _room_no { get { return Get<string>(); } set { Set(value); } }
        public string _medi_name { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// Column gzmoney converts into float? with invariant culture.
        /// </summary>
        public float? _gzmoney { get { return Get<float?>(); } set { Set(value); } }
    }

    public class DestineRoomModel : Model.ModelsBase
    {
        /// <summary>
        /// The only member. A row fills it either with a TRRoom value under column ReserveRoom, or
        /// through the second pass when TRRoom qualifies.
        /// </summary>
        public Model.RoomService.TRRoom _ReserveRoom { get { return Get<Model.RoomService.TRRoom>(); } set { Set(value); } }
    }

    public partial class TUTeamModel : Model.ModelsBase
    {
        public string _male_code { get { return Get<string>(); } set { Set(value); } }
        public string _market_type { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// Pairs with a column spelled menber_no, because matching is exact.
        /// </summary>
        public string _menber_no { get { return Get<string>(); } set { Set(value); } }
        public string _rela_code { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// A string here, unlike AccountsOrder's short?, so a numeric 2 arrives as the text "2".
        /// </summary>
        public string _standard_type { get { return Get<string>(); } set { Set(value); } }
        public string _team_name { get { return Get<string>(); } set { Set(value); } }
        public string _unit_acc_no { get { return Get<string>(); } set { Set(value); } }
    }

    public class OrderQueryModel : Model.ModelsBase
    {
        public string _group_mark { get { return Get<string>(); } set { Set(value); } }
        public string _invoic_state { get { return Get<string>(); } set { Set(value); } }
        public string _main_mark { get { return Get<string>(); } set { Set(value); } }
        public string _order_no { get { return Get<string>(); } set { Set(value); } }
        public string _rela_code { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// Created empty on first read, and holds further rows of this same type.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<OrderQueryModel> RelaOrdersList { get { return Get<System.Collections.ObjectModel.ObservableCollection<OrderQueryModel>>() ?? (RelaOrdersList = new System.Collections.ObjectModel.ObservableCollection<OrderQueryModel>()); } set { Set(value); } }
        public OrderQueryModel SelectRelaOrders { get { return Get<OrderQueryModel>(); } set { Set(value); } }
        public string RoomTypeTitle { get { return Get<string>(); } set { Set(value); } }
        public System.Collections.ObjectModel.ObservableCollection<Model.HotelModels.Accounts> ThAccountsList { get { return Get<System.Collections.ObjectModel.ObservableCollection<Model.HotelModels.Accounts>>() ?? (ThAccountsList = new System.Collections.ObjectModel.ObservableCollection<Model.HotelModels.Accounts>()); } set { Set(value); } }
        public System.Collections.ObjectModel.ObservableCollection<object> TuCheckInLogList { get { return Get<System.Collections.ObjectModel.ObservableCollection<object>>() ?? (TuCheckInLogList = new System.Collections.ObjectModel.ObservableCollection<object>()); } set { Set(value); } }
        /// <summary>
        /// Has no lazy default, yet after Rows.To it is never null, because the second pass always
        /// admits AccountsOrder. Items copied through Rows.Copy do not get that pass.
        /// </summary>
        public Model.UserModels.AccountsOrder UOrder { get { return Get<Model.UserModels.AccountsOrder>(); } set { Set(value); } }
    }

    public partial class CheckinFeatModel : Model.ModelsBase
    {
        /// <summary>
        /// Column cashier lands in _in_creater through this alias.
        /// </summary>
        public string _cashier { get { return _in_creater; } set { _in_creater = value; } }
        /// <summary>
        /// A non-nullable DateTime, so null, DBNull or blank text is skipped and the previous value
        /// stays.
        /// </summary>
        public System.DateTime _checkin_time { get { return Get<System.DateTime>(); } set { Set(value); } }
        public float? _consume { get { return Get<float?>(); } set { Set(value); } }
        public System.DateTime _due_outtime { get { return Get<System.DateTime>(); } set { Set(value); } }
        public string _group_mark { get { return Get<string>(); } set { Set(value); } }
        public string _guest_name { get { return Get<string>(); } set { Set(value); } }
        public string _in_state { get { return Get<string>(); } set { Set(value); } }
        public string _invoic_state { get { return Get<string>(); } set { Set(value); } }
        public float? _jys { get { return Get<float?>(); } set { Set(value); } }
        public string _main_mark { get { return Get<string>(); } set { Set(value); } }
        public System.DateTime _out_time { get { return Get<System.DateTime>(); } set { Set(value); } }
        public string _room_no { get { return Get<string>(); } set { Set(value); } }
        public string _room_type { get { return Get<string>(); } set { Set(value); } }
        public float? _roomfee { get { return Get<float?>(); } set { Set(value); } }
        public System.DateTime _team_in_time { get { return Get<System.DateTime>(); } set { Set(value); } }
        public string _team_name { get { return Get<string>(); } set { Set(value); } }
        public System.DateTime _team_out_time { get { return Get<System.DateTime>(); } set { Set(value); } }
        /// <summary>
        /// Columns name and guest_name share one store, and whichever Rows.To assigns last wins.
        /// </summary>
        public string _name { get { return _guest_name; } set { _guest_name = value; } }
        public string _room_type_title { get { return _room_type; } set { _room_type = value; } }
        public System.DateTime _check_in_time { get { return _checkin_time; } set { _checkin_time = value; } }
        public System.DateTime _due_check_out_time { get { return _due_outtime; } set { _due_outtime = value; } }
        /// <summary>
        /// Column nights lands in _jys, and ff lands in _roomfee below.
        /// </summary>
        public float? _nights { get { return _jys; } set { _jys = value; } }
        public float? _ff { get { return _roomfee; } set { _roomfee = value; } }
    }

    public partial class UnitFateModel : Model.ModelsBase
    {
        /// <summary>
        /// These are reached only through the Pascal form: archives_no gives ArchivesNo and user_id
        /// gives UserId. A one-part column salesman gives Salesman, which matches nothing because
        /// lookup is case-sensitive.
        /// </summary>
        public string ArchivesNo { get { return Get<string>(); } set { Set(value); } }
        public string ContractNo { get { return Get<string>(); } set { Set(value); } }
        public string SalesMan { get { return Get<string>(); } set { Set(value); } }
        public string Unit { get { return Get<string>(); } set { Set(value); } }
        public string UserId { get { return Get<string>(); } set { Set(value); } }
    }

    public class DestineManagementBusModel : Model.ModelsBase
    {
        public System.Collections.ObjectModel.ObservableCollection<Model.UserService.TUCheckInLog> _CheckInLogList { get { return Get<System.Collections.ObjectModel.ObservableCollection<Model.UserService.TUCheckInLog>>(); } set { Set(value); } }
        /// <summary>
        /// The count and _StrDestineRoomCount are stored separately, and nothing here keeps them in
        /// step.
        /// </summary>
        public int _DestineRoomCount { get { return Get<int>(); } set { Set(value); } }
        public string _IsTownHouse { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// Has no lazy default, so it is filled only when set or when Rows.To's second pass admits
        /// TUReserve.
        /// </summary>
        public Model.UserService.TUReserve _Reserve { get { return Get<Model.UserService.TUReserve>(); } set { Set(value); } }
        public System.Collections.ObjectModel.ObservableCollection<Model.UserModels.ResserveRoomModel> _ReserveRoomList { get { return Get<System.Collections.ObjectModel.ObservableCollection<Model.UserModels.ResserveRoomModel>>(); } set { Set(value); } }
        /// <summary>
        /// Created on first read; CheckInCustomer has no attribute shown, so the row pass does not
        /// fill it.
        /// </summary>
        public Model.UserModels.CheckInCustomer _SelectCustomer { get { return Get<Model.UserModels.CheckInCustomer>() ?? (_SelectCustomer = new Model.UserModels.CheckInCustomer()); } set { Set(value); } }
        public string _StrDestineRoomCount { get { return Get<string>(); } set { Set(value); } }
        public bool HourStandard { get { return Get<bool>(); } set { Set(value); } }
        public bool IsAlter { get { return Get<bool>(); } set { Set(value); } }
        public bool IsCancel { get { return Get<bool>(); } set { Set(value); } }
        public bool IsCancelRecoverBtn { get { return Get<bool>(); } set { Set(value); } }
        public bool IsConfirm { get { return Get<bool>(); } set { Set(value); } }
        public bool IsDJ { get { return Get<bool>(); } set { Set(value); } }
        public bool IsNoShow { get { return Get<bool>(); } set { Set(value); } }
        public bool NormalStandard { get { return Get<bool>(); } set { Set(value); } }
        public bool PreferentialStandard { get { return Get<bool>(); } set { Set(value); } }
        public float Reservation { get { return Get<float>(); } set { Set(value); } }
        public bool Rzbtn { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>
        /// Created on first read, unlike ResserveRoomModel._SelectStandard, which stays null.
        /// </summary>
        public Model.UserModels.CheckInStandard _SelectStandard { get { return Get<Model.UserModels.CheckInStandard>() ?? (_SelectStandard = new Model.UserModels.CheckInStandard()); } set { Set(value); } }
        public System.Collections.ObjectModel.ObservableCollection<Model.UserModels.CheckInStandard> CheckInStandardObc { get { return Get<System.Collections.ObjectModel.ObservableCollection<Model.UserModels.CheckInStandard>>() ?? (CheckInStandardObc = new System.Collections.ObjectModel.ObservableCollection<Model.UserModels.CheckInStandard>()); } set { Set(value); } }

        public DestineManagementBusModel Copy()
        {
            // Delegates to ModelsBase.Clone and returns the result as this type.
            return Clone<DestineManagementBusModel>();
        }
    }

    public partial class GuestsGoodsManagementModel : Model.ModelsBase
    {
        /// <summary>
        /// The int _is_receive and the bool IsReceive are stored separately. UpdateUGuestsGoods
        /// copies each by name, and only when the target's type is assignable.
        /// </summary>
        public int _is_receive { get { return Get<int>(); } set { Set(value); } }
        /// <summary>
        /// A non-nullable DateTime, so CopyInto always carries a value for it, even an unset
        /// default, onto any assignable target property.
        /// </summary>
        public System.DateTime _receive_time { get { return Get<System.DateTime>(); } set { Set(value); } }
        public bool IsReceive { get { return Get<bool>(); } set { Set(value); } }
        public System.DateTime ReceiveTime { get { return Get<System.DateTime>(); } set { Set(value); } }
    }
}
