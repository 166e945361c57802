// Client models the modules name in Model.HotelModels: only the members their callers use (found by compiling the callers);
// filled from the services' Hashtable rows by Model.ServiceConnect.Rows (column order_no -> _order_no).

namespace Model.HotelModels
{
    public partial class Accounts : Model.ModelsBase
    {
        /// <summary>
        /// Under the header's column rule (acc_attr → _acc_attr), the underscore members line up
        /// with service columns. The members from AccattrName through Zxf have no column form under
        /// that rule.
        /// </summary>
        public string _acc_attr { get { return Get<string>(); } set { Set(value); } }
        public string _archives_no { get { return Get<string>(); } set { Set(value); } }
        public string _business_detail { get { return Get<string>(); } set { Set(value); } }
        public string _business_type { get { return Get<string>(); } set { Set(value); } }
        public string _class_no { get { return Get<string>(); } set { Set(value); } }
        public System.DateTime? _consume_time { get { return Get<System.DateTime?>(); } set { Set(value); } }
        public System.DateTime? _create_time { get { return Get<System.DateTime?>(); } set { Set(value); } }
        public string _creater { get { return Get<string>(); } set { Set(value); } }
        public string _custom_acc_no { get { return Get<string>(); } set { Set(value); } }
        public string _flag { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// _hAccounts_paid and _hUnitAccount hold whole contract objects rather than single column
        /// values.
        /// </summary>
        public Model.HotelService.THAccounts _hAccounts_paid { get { return Get<Model.HotelService.THAccounts>(); } set { Set(value); } }
        public string _hotel_code { get { return Get<string>(); } set { Set(value); } }
        public Model.HotelService.THUnitAccount _hUnitAccount { get { return Get<Model.HotelService.THUnitAccount>(); } set { Set(value); } }
        public long? _id { get { return Get<long?>(); } set { Set(value); } }
        public string _info { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// Money types differ: _money and the payment columns are float?, while Price is decimal?.
        /// Mixing them needs an explicit conversion, such as (decimal?)_money.
        /// </summary>
        public float? _money { get { return Get<float?>(); } set { Set(value); } }
        public string _name { get { return Get<string>(); } set { Set(value); } }
        public string _no { get { return Get<string>(); } set { Set(value); } }
        public int? _num { get { return Get<int?>(); } set { Set(value); } }
        public string _page { get { return Get<string>(); } set { Set(value); } }
        public string _payment_method { get { return Get<string>(); } set { Set(value); } }
        public int? _red { get { return Get<int?>(); } set { Set(value); } }
        public string _rela_code { get { return Get<string>(); } set { Set(value); } }
        public string _remark { get { return Get<string>(); } set { Set(value); } }
        public string _room_code { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// This is a nullable float, so it can hold a fractional value such as 0.5.
        /// </summary>
        public float? _room_night_no { get { return Get<float?>(); } set { Set(value); } }
        public string _room_no { get { return Get<string>(); } set { Set(value); } }
        public string _serial_no { get { return Get<string>(); } set { Set(value); } }
        public string _source { get { return Get<string>(); } set { Set(value); } }
        public string _voucher_no { get { return Get<string>(); } set { Set(value); } }
        public string _warehousecode { get { return Get<string>(); } set { Set(value); } }
        public string AccattrName { get { return Get<string>(); } set { Set(value); } }
        public float? AliPay { get { return Get<float?>(); } set { Set(value); } }
        public string BusinessName { get { return Get<string>(); } set { Set(value); } }
        public float? Credit { get { return Get<float?>(); } set { Set(value); } }
        public float? Debit { get { return Get<float?>(); } set { Set(value); } }
        public float? Ff { get { return Get<float?>(); } set { Set(value); } }
        public string GoodCode { get { return Get<string>(); } set { Set(value); } }
        public string GoodTitle { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// IsAuto and IsMalePay are strings while IsCheck is a bool, so the first two have to be
        /// compared as text.
        /// </summary>
        public string IsAuto { get { return Get<string>(); } set { Set(value); } }
        public bool IsCheck { get { return Get<bool>(); } set { Set(value); } }
        public string IsMalePay { get { return Get<string>(); } set { Set(value); } }
        public float? OtherReceivables { get { return Get<float?>(); } set { Set(value); } }
        public string PayName { get { return Get<string>(); } set { Set(value); } }
        public decimal? Price { get { return Get<decimal?>(); } set { Set(value); } }
        public float? WechatPay { get { return Get<float?>(); } set { Set(value); } }
        public float? Xj { get { return Get<float?>(); } set { Set(value); } }
        public float? Yhk { get { return Get<float?>(); } set { Set(value); } }
        public float? Zsk { get { return Get<float?>(); } set { Set(value); } }
        public float? Zxf { get { return Get<float?>(); } set { Set(value); } }
    }

    public partial class AClearingModel : Model.ModelsBase
    {
        /// <summary>
        /// _IsChecked is a non-nullable bool, so a row is either checked or not, with no third
        /// state. _UnitAccount holds the contract object itself, not its columns.
        /// </summary>
        public bool _IsChecked { get { return Get<bool>(); } set { Set(value); } }
        public string _room_no { get { return Get<string>(); } set { Set(value); } }
        public Model.HotelService.THUnitAccount _UnitAccount { get { return Get<Model.HotelService.THUnitAccount>(); } set { Set(value); } }
    }

    public partial class UnitAccountModel : Model.ModelsBase
    {
        public string _archives_no { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// _custom_type is a short, unlike the string codes elsewhere, so any value put into it
        /// must fit in a short (−32768 to 32767).
        /// </summary>
        public short _custom_type { get { return Get<short>(); } set { Set(value); } }
        public string _medi_code { get { return Get<string>(); } set { Set(value); } }
        public string _medi_name { get { return Get<string>(); } set { Set(value); } }
        public string _order_no { get { return Get<string>(); } set { Set(value); } }
        public string _unit_name { get { return Get<string>(); } set { Set(value); } }
        // 预收款余额：现金、银行卡、支票预收款减结算所用预收款（同 TUMediMap 的 yskye 列）
        public decimal? _yskye { get { return _yskxj + _yskyhk + _yskzp - _jsysk; } }
    }

    /// <summary>
    /// 营业日报：TuBusiness 为当日营业数据（SearchHBusiness），其余各项由报表按 TuBusiness 计算填入
    /// </summary>
    public class HBusinessReports : Model.ModelsBase
    {
        /// <summary>
        /// Reading TuBusiness while the stored value is null creates an empty THBusiness and stores
        /// it through the setter, so the getter never returns null. As a result, the first read
        /// already changes what is stored, and assigning null only means the next read creates a
        /// fresh empty object.
        /// </summary>
        public Model.HotelService.THBusiness TuBusiness { get { return Get<Model.HotelService.THBusiness>() ?? (TuBusiness = new Model.HotelService.THBusiness()); } set { Set(value); } }
        /// <summary>
        /// The averages and occupancies are plain floats with no null state, while the other
        /// figures are nullable float or double. Combining them needs care with types; for example,
        /// a double? revenue divided by a float gives a double?.
        /// </summary>
        public float AveragePrice { get { return Get<float>(); } set { Set(value); } }
        public float AverageRevenue { get { return Get<float>(); } set { Set(value); } }
        public float? FrontGathering { get { return Get<float?>(); } set { Set(value); } }
        /// <summary>
        /// GuestAccount and GuestAccountCurr are separate double? values, and nothing here relates
        /// one to the other.
        /// </summary>
        public double? GuestAccount { get { return Get<double?>(); } set { Set(value); } }
        public double? GuestAccountCurr { get { return Get<double?>(); } set { Set(value); } }
        public float? GuestRoomBar { get { return Get<float?>(); } set { Set(value); } }
        public float? MemberPrepaidConsumption { get { return Get<float?>(); } set { Set(value); } }
        public float? MembershipValue { get { return Get<float?>(); } set { Set(value); } }
        public float OccupancyOfAvailable { get { return Get<float>(); } set { Set(value); } }
        public float OccupancyOfSum { get { return Get<float>(); } set { Set(value); } }
        public float? ReceivableRecovery { get { return Get<float?>(); } set { Set(value); } }
        public double? Revenues { get { return Get<double?>(); } set { Set(value); } }
        public double? RoomRevenue { get { return Get<double?>(); } set { Set(value); } }
        public double? RoomSalesNum { get { return Get<double?>(); } set { Set(value); } }
        public float? TurnReceivable { get { return Get<float?>(); } set { Set(value); } }
        public float? UnitMediAdvances { get { return Get<float?>(); } set { Set(value); } }
    }

    /// <summary>
    /// 营业月/年/时段报表：ThSumBusiness 为服务汇总的营业数据（QuerySumBusinessReport），其余各项由报表按 ThSumBusiness 计算填入
    /// </summary>
    public class HSumBusinessReports : Model.ModelsBase
    {
        /// <summary>
        /// This uses the same lazy creation as HBusinessReports.TuBusiness. A null stored value is
        /// replaced by an empty THSumBusiness on the first read, and assigning null only defers a
        /// new one to the next read.
        /// </summary>
        public Model.HotelService.THSumBusiness ThSumBusiness { get { return Get<Model.HotelService.THSumBusiness>() ?? (ThSumBusiness = new Model.HotelService.THSumBusiness()); } set { Set(value); } }
        public float AveragePrice { get { return Get<float>(); } set { Set(value); } }
        public float AverageRevenue { get { return Get<float>(); } set { Set(value); } }
        public float? FrontGathering { get { return Get<float?>(); } set { Set(value); } }
        public double? GuestAccount { get { return Get<double?>(); } set { Set(value); } }
        public double? GuestAccountCurr { get { return Get<double?>(); } set { Set(value); } }
        public float? GuestRoomBar { get { return Get<float?>(); } set { Set(value); } }
        public float? MemberPrepaidConsumption { get { return Get<float?>(); } set { Set(value); } }
        public float? MembershipValue { get { return Get<float?>(); } set { Set(value); } }
        public float OccupancyOfAvailable { get { return Get<float>(); } set { Set(value); } }
        public float OccupancyOfSum { get { return Get<float>(); } set { Set(value); } }
        public float? ReceivableRecovery { get { return Get<float?>(); } set { Set(value); } }
        public double? Revenues { get { return Get<double?>(); } set { Set(value); } }
        public double? RoomRevenue { get { return Get<double?>(); } set { Set(value); } }
        public double? RoomSalesNum { get { return Get<double?>(); } set { Set(value); } }
        public float? TurnReceivable { get { return Get<float?>(); } set { Set(value); } }
        public float? UnitMediAdvances { get { return Get<float?>(); } set { Set(value); } }
    }

    /// <summary>
    /// CanRefund is stored beside ThAccount and ThUnitAccount, and nothing here derives it from
    /// them, so it stays as the caller set it.
    /// </summary>
    public class RefundAccounts : Model.ModelsBase
    {
        public float? CanRefund { get { return Get<float?>(); } set { Set(value); } }
        public Model.HotelService.THAccounts ThAccount { get { return Get<Model.HotelService.THAccounts>(); } set { Set(value); } }
        public Model.HotelService.THUnitAccount ThUnitAccount { get { return Get<Model.HotelService.THUnitAccount>(); } set { Set(value); } }
    }

    public class UnitAccountQueryModel : Model.ModelsBase
    {
        /// <summary>
        /// The flat query-row values and _UnitAccount are independent members, so changing one does
        /// not update the other.
        /// </summary>
        public System.DateTime? _check_in_time { get { return Get<System.DateTime?>(); } set { Set(value); } }
        public System.DateTime? _out_time { get { return Get<System.DateTime?>(); } set { Set(value); } }
        public string _name { get { return Get<string>(); } set { Set(value); } }
        public string _cred_no { get { return Get<string>(); } set { Set(value); } }
        public string _room_no { get { return Get<string>(); } set { Set(value); } }
        public string _room_type_title { get { return Get<string>(); } set { Set(value); } }
        public string _medi_name { get { return Get<string>(); } set { Set(value); } }
        public string _third_order_no { get { return Get<string>(); } set { Set(value); } }
        public Model.HotelService.THUnitAccount _UnitAccount { get { return Get<Model.HotelService.THUnitAccount>(); } set { Set(value); } }
    }

    /// <summary>
    /// 账务列表及订单的账务汇总（SearchHAccountsAndBalance）
    /// </summary>
    public class BalanceMode<T>
    {
        /// <summary>
        /// BalanceMode is not a ModelsBase. List and OrderAccount are plain auto-properties that
        /// start null and raise no change notification when replaced.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<T> List { get; set; }

        public Model.HotelService.OrderAccount OrderAccount { get; set; }
    }
}
