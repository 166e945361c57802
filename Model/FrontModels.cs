// Client models the front-desk modules (Reception 086, CheckIn 002, CheckInStandard 003, GuestInformation 015) name:
// only the members their callers use; rows from the services fill them through Model.ServiceConnect.Rows.
using System.Collections.ObjectModel;

namespace Model.UserModels
{
    /// <summary>查询的时间范围选项（当天、最近7天…）</summary>
    public class OrderInquiryDate : Model.ModelsBase
    {
        /// <summary>
        /// The class holds only the option's text, not a date range, so the query code decides what
        /// range each text means.
        /// </summary>
        public string OrderDate { get { return Get<string>(); } set { Set(value); } }
    }

    /// <summary>查询的类型选项（在住订单、离店订单…）</summary>
    public class OrderInquiryType : Model.ModelsBase
    {
        public string OrderType { get { return Get<string>(); } set { Set(value); } }
    }

    /// <summary>证件类型：代码（系统常量的 second_value）与名称</summary>
    public class CertModel : Model.ModelsBase
    {
        /// <summary>
        /// Both members are strings, so codes compare as text; for example, "01" and "1" are
        /// different codes.
        /// </summary>
        public string CertType { get { return Get<string>(); } set { Set(value); } }
        public string CertName { get { return Get<string>(); } set { Set(value); } }
    }

    /// <summary>性别：1 男，2 女</summary>
    public class SexModel : Model.ModelsBase
    {
        /// <summary>
        /// Any Id other than 1 or 2, including 0, matches no entry in the class summary's list.
        /// </summary>
        public int Id { get { return Get<int>(); } set { Set(value); } }
        public string Sex { get { return Get<string>(); } set { Set(value); } }
    }

    /// <summary>客源类型：1 会员，2 单位，3 中介，4 散客</summary>
    public class CustomerType : Model.ModelsBase
    {
        /// <summary>
        /// These codes are strings, so they must be compared as text. Their numbering also differs
        /// from CustomTypeEnum: here 1 is a member, while there 1 is a member type and 4 is a
        /// member.
        /// </summary>
        public string CustType { get { return Get<string>(); } set { Set(value); } }
        public string CustName { get { return Get<string>(); } set { Set(value); } }
    }

    /// <summary>从房态图开房时带入的房间</summary>
    public partial class CheckInRoomModel : Model.ModelsBase
    {
        public string RoomCode { get { return Get<string>(); } set { Set(value); } }
        public string RoomNo { get { return Get<string>(); } set { Set(value); } }
        public string RoomType { get { return Get<string>(); } set { Set(value); } }
        public string RoomTypeCode { get { return Get<string>(); } set { Set(value); } }
    }

    /// <summary>选房窗口的条件</summary>
    public class SelectRoomPar : Model.ModelsBase
    {
        /// <summary>true：单选</summary>
        public bool SelectBoxType { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>房间筛选方式（传给 RoomConnect.FilterRoom）</summary>
        public string SelectRoomType { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// BookTime and Days are nullable, so "not given" stays distinct from midnight or zero
        /// days. Nothing here checks that Days is positive.
        /// </summary>
        public System.DateTime? BookTime { get { return Get<System.DateTime?>(); } set { Set(value); } }
        public int? Days { get { return Get<int?>(); } set { Set(value); } }
        public int StandardType { get { return Get<int>(); } set { Set(value); } }
        public string HotelCode { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// IsBook, IsLF and IsTeam are independent flags, and the class does not stop more than one
        /// of them from being true.
        /// </summary>
        public bool IsBook { get { return Get<bool>(); } set { Set(value); } }
        public bool IsLF { get { return Get<bool>(); } set { Set(value); } }
        public bool IsTeam { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>
        /// RoomCode and Roomtype_code are separate strings, and nothing here ties the room to its
        /// type.
        /// </summary>
        public string RoomCode { get { return Get<string>(); } set { Set(value); } }
        public string Roomtype_code { get { return Get<string>(); } set { Set(value); } }
    }

    /// <summary>
    /// 开房窗口的一行：入住契约（房间、订单、主客、同住）加上界面上的房价方案、活动与房型名称；
    /// 提交前由调用方复制成 TUCheckIn
    /// </summary>
    public class CTUCheckIn : Model.UserService.TUCheckIn
    {
        /// <summary>
        /// The collection starts empty, so bindings see an empty list instead of null. Adding or
        /// removing items notifies through the collection itself; replacing the whole collection
        /// goes through the setter, which raises the change.
        /// </summary>
        private ObservableCollection<EventRoomPriceType> _eventRoomPriceTypeList = new ObservableCollection<EventRoomPriceType>();
        private EventRoomPriceType _selectActivitytype;
        private string _roomPricePlan;
        private string _roomTypeName;
        private bool _isAlter;

        /// <summary>
        /// The constructor fills the inherited room, order, guest and companion fields with empty
        /// objects, so a new row can be bound and read without null checks on those parts.
        /// Companions start as an empty array, not null.
        /// </summary>
        public CTUCheckIn()
        {
            _trRoomField = new Model.RoomService.TRRoom();
            _tuOrderField = new Model.UserService.TUOrder();
            _tuGestField = new Model.UserService.TUGuest();
            _Tutogethers = new Model.UserService.TUGuest[0];
        }

        /// <summary>
        /// This wraps the inherited RaisePropertyChanged. The names passed below are string
        /// literals, so renaming a property also means changing its string, or bindings stop
        /// updating.
        /// </summary>
        private void Raise(string name)
        {
            RaisePropertyChanged(name);
        }

        /// <summary>
        /// Each setter stores the value and raises the change every time, even when the new value
        /// equals the old one.
        /// </summary>
        public ObservableCollection<EventRoomPriceType> EventRoomPriceTypeList { get { return _eventRoomPriceTypeList; } set { _eventRoomPriceTypeList = value; Raise("EventRoomPriceTypeList"); } }
        public EventRoomPriceType SelectActivitytype { get { return _selectActivitytype; } set { _selectActivitytype = value; Raise("SelectActivitytype"); } }
        /// <summary>房价方案（Constants.FJFA…）</summary>
        public string RoomPricePlan { get { return _roomPricePlan; } set { _roomPricePlan = value; Raise("RoomPricePlan"); } }
        public string RoomTypeName { get { return _roomTypeName; } set { _roomTypeName = value; Raise("RoomTypeName"); } }
        public bool IsAlter { get { return _isAlter; } set { _isAlter = value; Raise("IsAlter"); } }
    }
}

namespace Model
{
    /// <summary>商品库存行（迷你吧、自定义商品）：库存查询的列与界面上填写的数量、价格、备注</summary>
    public class GoodsStoreClient : ModelsBase
    {
        /// <summary>
        /// The underscore members match the stock query's columns, while the members from GoodsName
        /// on are the screen's values. The two groups are independent, so nothing here keeps
        /// CustomNum within GoodsStoreNum.
        /// </summary>
        public string _goods_code { get { return Get<string>(); } set { Set(value); } }
        public string _warehouse_Code { get { return Get<string>(); } set { Set(value); } }
        public string _sale_size { get { return Get<string>(); } set { Set(value); } }
        public int? _sale_byzero { get { return Get<int?>(); } set { Set(value); } }
        /// <summary>
        /// Price types are mixed: the stock prices are float?, while CustomPrice is decimal?.
        /// Copying one into the other needs an explicit conversion, such as (decimal?)_mini_price.
        /// </summary>
        public float? _mini_price { get { return Get<float?>(); } set { Set(value); } }
        public float? _mini_in_price { get { return Get<float?>(); } set { Set(value); } }
        public int? _mini_price_consult { get { return Get<int?>(); } set { Set(value); } }
        public string GoodsName { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// GoodsStoreNum is a double? and CustomNum an int?, so comparing an entered quantity with
        /// stock works in double; for example, 3 is compared against 2.5.
        /// </summary>
        public double? GoodsStoreNum { get { return Get<double?>(); } set { Set(value); } }
        public decimal? CustomPrice { get { return Get<decimal?>(); } set { Set(value); } }
        public int? CustomNum { get { return Get<int?>(); } set { Set(value); } }
        public string CustomMemo { get { return Get<string>(); } set { Set(value); } }
    }
}

namespace Model.HotelModels
{
    /// <summary>所选账务的合计：消费、收款、其他应收与余额</summary>
    public partial class AccountStatistics : Model.ModelsBase
    {
        public float? Zxf { get { return Get<float?>(); } set { Set(value); } }
        public float? Zsk { get { return Get<float?>(); } set { Set(value); } }
        public float? Ye { get { return Get<float?>(); } set { Set(value); } }
        public float? OtherReceivables { get { return Get<float?>(); } set { Set(value); } }
    }

    /// <summary>交班账务按营业项目汇总的一行，展开时带明细（账务或会员卡消费）</summary>
    public class QueryShiftByBusinessModel : Model.ModelsBase
    {
        public string BusinessTypeCode { get { return Get<string>(); } set { Set(value); } }
        public string ShiftNo { get { return Get<string>(); } set { Set(value); } }
        public ObservableCollection<Accounts> AccountDetailList { get { return Get<ObservableCollection<Accounts>>(); } set { Set(value); } }
        public ObservableCollection<Model.MemberService.TMemberCardConsume> TMemberCardConsumes { get { return Get<ObservableCollection<Model.MemberService.TMemberCardConsume>>(); } set { Set(value); } }
        /// <summary>
        /// The two Select flags and two Show visibilities are four independent values. Nothing in
        /// the class keeps a flag and its visibility in step, so callers have to set them together.
        /// </summary>
        public bool SelectHyk { get { return Get<bool>(); } set { Set(value); } }
        public bool SelectNotHyk { get { return Get<bool>(); } set { Set(value); } }
        public System.Windows.Visibility ShowHyk { get { return Get<System.Windows.Visibility>(); } set { Set(value); } }
        public System.Windows.Visibility ShowNotHyk { get { return Get<System.Windows.Visibility>(); } set { Set(value); } }
    }

    /// <summary>交班账务按订单汇总的一行，展开时带账务明细</summary>
    public class QueryShiftByOrderModel : Model.ModelsBase
    {
        public string OrderNo { get { return Get<string>(); } set { Set(value); } }
        public ObservableCollection<Accounts> AccountDetailList { get { return Get<ObservableCollection<Accounts>>(); } set { Set(value); } }
    }
}

namespace Model.MianModels
{
    /// <summary>交班汇总：前台（QZ）与收银（SF）的收入、结算合计及各项</summary>
    public class ShiftSummaryModel : Model.ModelsBase
    {
        /// <summary>
        /// The four sums and twelve item values are stored as given. The class never adds the items
        /// up, so a sum changes only when a caller assigns it.
        /// </summary>
        public float? QZ_SR_Sum { get { return Get<float?>(); } set { Set(value); } }
        public float? QZ_JS_Sum { get { return Get<float?>(); } set { Set(value); } }
        public float? SF_SR_Sum { get { return Get<float?>(); } set { Set(value); } }
        public float? SF_JS_Sum { get { return Get<float?>(); } set { Set(value); } }
        public float? Acc_Room { get { return Get<float?>(); } set { Set(value); } }
        public float? Acc_Consumption { get { return Get<float?>(); } set { Set(value); } }
        public float? Acc_MemberPay { get { return Get<float?>(); } set { Set(value); } }
        public float? Acc_Cash { get { return Get<float?>(); } set { Set(value); } }
        public float? Acc_Bank { get { return Get<float?>(); } set { Set(value); } }
        public float? Acc_Other { get { return Get<float?>(); } set { Set(value); } }
        public float? Cash_Room { get { return Get<float?>(); } set { Set(value); } }
        public float? Cash_Consumption { get { return Get<float?>(); } set { Set(value); } }
        public float? Cash_MemberPay { get { return Get<float?>(); } set { Set(value); } }
        public float? Cash_Cash { get { return Get<float?>(); } set { Set(value); } }
        public float? Cash_Bank { get { return Get<float?>(); } set { Set(value); } }
        public float? Cash_Other { get { return Get<float?>(); } set { Set(value); } }
    }
}

namespace Model.RoomModels
{
    /// <summary>房型价格设置的一行（钟点房、特殊房价、协议价）</summary>
    public class RoomPriceModel : Model.ModelsBase
    {
        public long? Id { get { return Get<long?>(); } set { Set(value); } }
        /// <summary>方案代码（钟点房 z_code / 特殊房价 plan_code）</summary>
        public string Code { get { return Get<string>(); } set { Set(value); } }
        public string HotelCode { get { return Get<string>(); } set { Set(value); } }
        public string RoomTypeCode { get { return Get<string>(); } set { Set(value); } }
        public string RoomTypeName { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// The price fields are non-nullable floats, so unlike Id and LastModTime they have no "not
        /// set" state of their own.
        /// </summary>
        public float FullPrice { get { return Get<float>(); } set { Set(value); } }
        public float StartPrice { get { return Get<float>(); } set { Set(value); } }
        public float AddUnitTimePrice { get { return Get<float>(); } set { Set(value); } }
        public float AddTopMoney { get { return Get<float>(); } set { Set(value); } }
        /// <summary>
        /// AdvanceRoomFee is a stored value, and GetAdvanceRoomFee only suggests one. Nothing here
        /// recomputes the stored value when a price changes.
        /// </summary>
        public float AdvanceRoomFee { get { return Get<float>(); } set { Set(value); } }
        public System.DateTime? LastModTime { get { return Get<System.DateTime?>(); } set { Set(value); } }
        public string Remark { get { return Get<string>(); } set { Set(value); } }

        /// <summary>
        /// 默认预付房费：房价（取整）首位数字加一、其余位补零，如 268 → 300（与入住、服务端同一规则）
        /// </summary>
        public static float GetAdvanceRoomFee(float price)
        {
            // The price is truncated toward zero before its digits are taken, so 268.9 becomes
            // "268". The digit string is built before the price < 1 check, and for such prices it
            // is not used.
            string digits = ((int)price).ToString();
            // The method takes the first digit, adds one, and scales by the digit count: 268 →
            // (2+1)·10² = 300, 99 → 10·10 = 100, and 5 → 6. A price that is already round still
            // goes up, so 300 → 400, and any price below 1 gives 0.
            return price < 1 ? 0 : (float)((digits[0] - '0' + 1) * System.Math.Pow(10, digits.Length - 1));
        }
    }

    /// <summary>房价设置表格中的一行（删除按钮的命令参数）</summary>
    public class HourSettingClient : Model.ModelsBase
    {
    }
}

namespace Model.UserModels
{
    public partial class AccountsOrder
    {
        // 客人余额查询最后一行的合计：会员代办、其他应收、现金、银行卡、其他收款
        public float? SumHydb { get { return Get<float?>(); } set { Set(value); } }
        /// <summary>
        /// These five properties only store the totals; adding up the rows is left to whoever
        /// builds the total row.
        /// </summary>
        public float? SumQtys { get { return Get<float?>(); } set { Set(value); } }
        public float? SumXj { get { return Get<float?>(); } set { Set(value); } }
        public float? SumYhk { get { return Get<float?>(); } set { Set(value); } }
        public float? SumQtsk { get { return Get<float?>(); } set { Set(value); } }
    }

    public partial class DataPage<T>
    {
        /// <summary>账务类分页信息（酒店服务的 PageUtil：总行数等）</summary>
        public Model.HotelService.PageUtil PageUtilAcc
        {
            // This is a read-only alias for the inherited PageUtil. It returns the same object, so
            // paging values are changed through PageUtil.
            get { return PageUtil; }
        }
    }

    /// <summary>客人物品寄存的一行：服务契约 TUGuestsGoodsManagement 的各列与界面上的领取人</summary>
    public partial class GuestsGoodsManagementModel
    {
        public string _hotel_code { get { return Get<string>(); } set { Set(value); } }
        public string _order_no { get { return Get<string>(); } set { Set(value); } }
        public string _googs_name { get { return Get<string>(); } set { Set(value); } }
        public string _googs_type { get { return Get<string>(); } set { Set(value); } }
        public string _guest_name { get { return Get<string>(); } set { Set(value); } }
        public string _mobile { get { return Get<string>(); } set { Set(value); } }
        public string _room_no { get { return Get<string>(); } set { Set(value); } }
        public string _reference_price { get { return Get<string>(); } set { Set(value); } }
        public string _remark { get { return Get<string>(); } set { Set(value); } }
        public System.DateTime? _storage_time { get { return Get<System.DateTime?>(); } set { Set(value); } }
        public string _store_operator { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// _receive_operator and ReceiveOperator are separate properties, and the class does not
        /// copy one into the other.
        /// </summary>
        public string _receive_operator { get { return Get<string>(); } set { Set(value); } }
        public string ReceiveOperator { get { return Get<string>(); } set { Set(value); } }
    }
}

namespace Model.UserService
{
    public partial class TUGuestsGoodsManagement
    {
        // 查询条件（服务端实体的成员，寄存时间区间）
        [System.Runtime.Serialization.DataMember] public System.Nullable<System.DateTime> _where_begintime { get; set; }
        /// <summary>
        /// A DataMember without a Name serializes under the property name, so these go out as
        /// _where_begintime and _where_endtime. Both bounds are nullable, so either end of the
        /// storage-time range can be left unset.
        /// </summary>
        [System.Runtime.Serialization.DataMember] public System.Nullable<System.DateTime> _where_endtime { get; set; }
    }
}

namespace Model.HotelService
{
    public partial class THAccounts
    {
        // 调用方使用的名称：服务端实体的挂账（_h_unit_account）与代付账（_h_accounts_paid）
        public THUnitAccount _hUnitAccount { get { return _h_unit_account; } set { _h_unit_account = value; } }
        /// <summary>
        /// Both aliases read and write the contract's members directly, so they add no change
        /// notification of their own.
        /// </summary>
        public THAccounts _hAccounts_paid { get { return _h_accounts_paid; } set { _h_accounts_paid = value; } }
    }
}

namespace Model.RoomService
{
    public partial class TRHourRoomPrice
    {
        /// <summary>界面上的备注（服务端不保存）</summary>
        public string _remark { get; set; }
    }

    public partial class TRSpecialRoomPrice
    {
        /// <summary>界面上的备注（服务端不保存）</summary>
        public string _remark { get; set; }
    }
}
