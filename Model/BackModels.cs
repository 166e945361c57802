// Client models only the back-office modules (Depot 005, Member 081, Marketing 080, Backstage 001, Finance 014, Reports 087) name:
// only the members their callers use; rows from the services' Hashtables are filled by Model.ServiceConnect.Rows.

namespace Model
{
    /// <summary>
    /// Goods-out detail line. TotalMoney is stored like any other property; nothing here computes
    /// it from _out_num and _out_price, so whoever fills the row must set it.
    /// </summary>
    public class GoodsOut : ModelsBase
    {
        public string GoodsName { get { return Get<string>(); } set { Set(value); } }
        public double? TotalMoney { get { return Get<double?>(); } set { Set(value); } }
        public string _goods_code { get { return Get<string>(); } set { Set(value); } }
        public string _hotel_code { get { return Get<string>(); } set { Set(value); } }
        public long? _id { get { return Get<long?>(); } set { Set(value); } }
        /// <summary>
        /// _isChanged is an ordinary stored flag; no setter in this class sets it when another
        /// property changes.
        /// </summary>
        public bool _isChanged { get { return Get<bool>(); } set { Set(value); } }
        public string _out_code { get { return Get<string>(); } set { Set(value); } }
        public double? _out_num { get { return Get<double?>(); } set { Set(value); } }
        public float? _out_price { get { return Get<float?>(); } set { Set(value); } }
    }

    /// <summary>
    /// Out-bound voucher header with two sets of members: PascalCase ones such as OutDateTime
    /// (text) and OutMoney, and underscore-named columns such as _out_time (DateTime?) and
    /// _operator; nothing in this class keeps the two sets in step.
    /// </summary>
    public class CheckOutClient : ModelsBase
    {
        public string Operator { get { return Get<string>(); } set { Set(value); } }
        public string OutCode { get { return Get<string>(); } set { Set(value); } }
        public string OutDateTime { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// OutMoney is a non-nullable double, unlike the nullable numeric columns beside it.
        /// </summary>
        public double OutMoney { get { return Get<double>(); } set { Set(value); } }
        public string Remark { get { return Get<string>(); } set { Set(value); } }
        public string StoreName { get { return Get<string>(); } set { Set(value); } }
        public string _dept_code { get { return Get<string>(); } set { Set(value); } }
        public string _hotel_code { get { return Get<string>(); } set { Set(value); } }
        public long? _id { get { return Get<long?>(); } set { Set(value); } }
        public bool _isChanged { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>
        /// _isDeleted sits beside _isChanged as a second stored flag; neither is derived from other
        /// members here.
        /// </summary>
        public bool _isDeleted { get { return Get<bool>(); } set { Set(value); } }
        public string _operator { get { return Get<string>(); } set { Set(value); } }
        public float? _out_price { get { return Get<float?>(); } set { Set(value); } }
        public System.DateTime? _out_time { get { return Get<System.DateTime?>(); } set { Set(value); } }
        public string _out_type { get { return Get<string>(); } set { Set(value); } }
        public string _out_warehouse_code { get { return Get<string>(); } set { Set(value); } }
        public float? _rebate { get { return Get<float?>(); } set { Set(value); } }
        public string _remark { get { return Get<string>(); } set { Set(value); } }
        public string _supplier_code { get { return Get<string>(); } set { Set(value); } }
    }

    /// <summary>
    /// Goods-in line; TotalMoney is a non-nullable float while _goods_num is double? and _in_price
    /// float?, and the total is not computed from them here.
    /// </summary>
    public class PutInGoods : ModelsBase
    {
        public string GoodsName { get { return Get<string>(); } set { Set(value); } }
        public float TotalMoney { get { return Get<float>(); } set { Set(value); } }
        public string _goods_code { get { return Get<string>(); } set { Set(value); } }
        public double? _goods_num { get { return Get<double?>(); } set { Set(value); } }
        public float? _in_price { get { return Get<float?>(); } set { Set(value); } }
    }

    /// <summary>
    /// Loss/overflow voucher header; _voucher_type is a short? whose values this class does not
    /// define.
    /// </summary>
    public class LossOverClient : ModelsBase
    {
        public System.DateTime? _create_time { get { return Get<System.DateTime?>(); } set { Set(value); } }
        public string _hotel_code { get { return Get<string>(); } set { Set(value); } }
        public long? _id { get { return Get<long?>(); } set { Set(value); } }
        public bool _isChanged { get { return Get<bool>(); } set { Set(value); } }
        public bool _isDeleted { get { return Get<bool>(); } set { Set(value); } }
        public string _operator { get { return Get<string>(); } set { Set(value); } }
        public string _remark { get { return Get<string>(); } set { Set(value); } }
        public string _voucher_code { get { return Get<string>(); } set { Set(value); } }
        public short? _voucher_type { get { return Get<short?>(); } set { Set(value); } }
        public string _warehouse_code { get { return Get<string>(); } set { Set(value); } }
    }

    /// <summary>
    /// Shares the _voucher_code column with LossOverClient and, unlike it, has no _id.
    /// </summary>
    public class LossOverDetailClient : ModelsBase
    {
        public string GoodsName { get { return Get<string>(); } set { Set(value); } }
        public float? TotalMoney { get { return Get<float?>(); } set { Set(value); } }
        public string _goods_code { get { return Get<string>(); } set { Set(value); } }
        public float? _in_price { get { return Get<float?>(); } set { Set(value); } }
        public bool _isChanged { get { return Get<bool>(); } set { Set(value); } }
        public double? _num { get { return Get<double?>(); } set { Set(value); } }
        public string _voucher_code { get { return Get<string>(); } set { Set(value); } }
    }

    /// <summary>
    /// Detail line with the same GoodsName, TotalMoney, _goods_code, _in_price and _num shape as
    /// LossOverDetailClient, plus Creater, _id and _out_code.
    /// </summary>
    public class CheckStoreDetailClient : ModelsBase
    {
        public string Creater { get { return Get<string>(); } set { Set(value); } }
        public string GoodsName { get { return Get<string>(); } set { Set(value); } }
        public float? TotalMoney { get { return Get<float?>(); } set { Set(value); } }
        public string _goods_code { get { return Get<string>(); } set { Set(value); } }
        public long? _id { get { return Get<long?>(); } set { Set(value); } }
        public float? _in_price { get { return Get<float?>(); } set { Set(value); } }
        public bool _isChanged { get { return Get<bool>(); } set { Set(value); } }
        public double? _num { get { return Get<double?>(); } set { Set(value); } }
        public string _out_code { get { return Get<string>(); } set { Set(value); } }
    }

    /// <summary>
    /// Carries two warehouse codes, _out_ware_code and _in_ware_code, plus the usual _id, flag,
    /// operator and remark columns.
    /// </summary>
    public class AllotClient : ModelsBase
    {
        public string _allot_code { get { return Get<string>(); } set { Set(value); } }
        public System.DateTime? _allot_time { get { return Get<System.DateTime?>(); } set { Set(value); } }
        public string _hotel_code { get { return Get<string>(); } set { Set(value); } }
        public long? _id { get { return Get<long?>(); } set { Set(value); } }
        public string _in_ware_code { get { return Get<string>(); } set { Set(value); } }
        public bool _isChanged { get { return Get<bool>(); } set { Set(value); } }
        public bool _isDeleted { get { return Get<bool>(); } set { Set(value); } }
        public string _operator { get { return Get<string>(); } set { Set(value); } }
        public string _out_ware_code { get { return Get<string>(); } set { Set(value); } }
        public string _remark { get { return Get<string>(); } set { Set(value); } }
    }

    /// <summary>
    /// 供应商（契约 TWSupplier 的界面对象）
    /// </summary>
    public class WSupplier : Model.WWarehouseService.TWSupplier
    {
        /// <summary>
        /// Plain backing fields, because this class derives from the TWSupplier contract and uses
        /// its SetProperty with ref fields instead of ModelsBase storage.
        /// </summary>
        private double? _cgField, _thField, _fkField, _tkField;

        /// <summary>应付欠款（SelectTWAccountsPayable）：采购、退货、付款、退款金额</summary>
        public double? _cg { get { return _cgField; } set { SetProperty(ref _cgField, value); } }
        /// <summary>
        /// The four amounts are independent; no net balance is computed from them in this class.
        /// </summary>
        public double? _th { get { return _thField; } set { SetProperty(ref _thField, value); } }
        public double? _fk { get { return _fkField; } set { SetProperty(ref _fkField, value); } }
        public double? _tk { get { return _tkField; } set { SetProperty(ref _tkField, value); } }
    }

    /// <summary>
    /// GoodInt and UnitPrice are float? and the names and codes strings; it has none of the _id or
    /// flag columns of the other stock models.
    /// </summary>
    public class WareHouseInti : ModelsBase
    {
        public float? GoodInt { get { return Get<float?>(); } set { Set(value); } }
        public string GoodName { get { return Get<string>(); } set { Set(value); } }
        public float? UnitPrice { get { return Get<float?>(); } set { Set(value); } }
        public string WareCode { get { return Get<string>(); } set { Set(value); } }
    }

    /// <summary>
    /// Mixes PascalCase display members with lower-case goods_num, goods_title and in_price
    /// columns; Rebate is int? here while CheckOutClient._rebate is float?, and InDateTime is
    /// DateTime? while CheckOutClient.OutDateTime is text.
    /// </summary>
    public class PutInSerialNo : ModelsBase
    {
        public string Creater { get { return Get<string>(); } set { Set(value); } }
        public string InCode { get { return Get<string>(); } set { Set(value); } }
        public System.DateTime? InDateTime { get { return Get<System.DateTime?>(); } set { Set(value); } }
        public float? InMoney { get { return Get<float?>(); } set { Set(value); } }
        public string Operator { get { return Get<string>(); } set { Set(value); } }
        public int? Rebate { get { return Get<int?>(); } set { Set(value); } }
        public string Remark { get { return Get<string>(); } set { Set(value); } }
        public string SupplierName { get { return Get<string>(); } set { Set(value); } }
        public string WarehouseName { get { return Get<string>(); } set { Set(value); } }
        public double? goods_num { get { return Get<double?>(); } set { Set(value); } }
        public string goods_title { get { return Get<string>(); } set { Set(value); } }
        public float? in_price { get { return Get<float?>(); } set { Set(value); } }
    }

    /// <summary>
    /// Department tree node: IsAddFlag, IsSelected and IsVisibility are stored flags, and ThDeptses
    /// holds child nodes of the same type.
    /// </summary>
    public class HDepts : ModelsBase
    {
        public bool IsAddFlag { get { return Get<bool>(); } set { Set(value); } }
        public bool IsSelected { get { return Get<bool>(); } set { Set(value); } }
        public bool IsVisibility { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>
        /// Reading ThDeptses when nothing is stored creates an empty collection, stores it through
        /// the setter and returns it, so the getter does not return null and later reads get that
        /// same collection.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Model.HDepts> ThDeptses { get { return Get<System.Collections.ObjectModel.ObservableCollection<Model.HDepts>>() ?? (ThDeptses = new System.Collections.ObjectModel.ObservableCollection<Model.HDepts>()); } set { Set(value); } }
        public string _dept_code { get { return Get<string>(); } set { Set(value); } }
        public string _dept_name { get { return Get<string>(); } set { Set(value); } }
        public long? _id { get { return Get<long?>(); } set { Set(value); } }
        public string _parent_id { get { return Get<string>(); } set { Set(value); } }
    }

    public class HPermission : ModelsBase
    {
        /// <summary>
        /// Unlike HDepts.ThDeptses, ThPermissions has no lazy creation and returns whatever was
        /// last set, which may be null.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Model.HPermission> ThPermissions { get { return Get<System.Collections.ObjectModel.ObservableCollection<Model.HPermission>>(); } set { Set(value); } }
        public string _parent_code { get { return Get<string>(); } set { Set(value); } }
        public string _perm_code { get { return Get<string>(); } set { Set(value); } }
    }

    /// <summary>
    /// 商品销售行（TWSaleMap.SelectTWSaleAccount 的列；报表 087 的商品销售明细/汇总、仓库 005 的利润统计）
    /// </summary>
    public partial class WSale
    {
        /// <summary>
        /// Underscore members hold the sale columns as read; the PascalCase members below are
        /// read-only views computed from them.
        /// </summary>
        public long? _id { get { return Get<long?>(); } set { Set(value); } }
        public System.DateTime? _sale_time { get { return Get<System.DateTime?>(); } set { Set(value); } }
        public string _goods_code { get { return Get<string>(); } set { Set(value); } }
        public string _goods_title { get { return Get<string>(); } set { Set(value); } }
        public string _cate_title { get { return Get<string>(); } set { Set(value); } }
        public string _unit_title { get { return Get<string>(); } set { Set(value); } }
        public double? _num { get { return Get<double?>(); } set { Set(value); } }
        public double? _price { get { return Get<double?>(); } set { Set(value); } }
        public float? _cost { get { return Get<float?>(); } set { Set(value); } }
        public double? _money { get { return Get<double?>(); } set { Set(value); } }
        public string _seller { get { return Get<string>(); } set { Set(value); } }
        public string _warehouse_code { get { return Get<string>(); } set { Set(value); } }
        public string _warehouse_title { get { return Get<string>(); } set { Set(value); } }
        public string _remark { get { return Get<string>(); } set { Set(value); } }

        // 导出列（利润统计、商品销售统计）：销售时间、品名、数量、成本单价、销售单价与金额、成本金额、利润金额、利润率
        public System.DateTime? Saletime { get { return _sale_time; } }
        public string GoodsTitle { get { return _goods_title; } }
        public double? Num { get { return _num; } }
        public float? Cost { get { return _cost; } }
        public double? Price { get { return _price; } }
        /// <summary>
        /// All derived amounts use lifted nullable arithmetic, so a null quantity, price or cost
        /// makes the result null; e.g. _num 3 and _price 20 give 60.
        /// </summary>
        public double? GoodsTotalAmount { get { return _num * _price; } }
        /// <summary>
        /// The float _cost is widened to double; with _num 3 and _cost 12.5 this is 37.5.
        /// </summary>
        public double? GoodsCbTotalAmount { get { return _num * _cost; } }
        /// <summary>
        /// Sales amount minus cost amount: 60 − 37.5 = 22.5 in the running example.
        /// </summary>
        public double? GoodsLrTotalAmount { get { return GoodsTotalAmount - GoodsCbTotalAmount; } }
        /// <summary>
        /// A fraction, not a percentage: 22.5 / 60 = 0.375. A zero sales amount gives NaN when
        /// profit is also zero and an infinity otherwise, as double division does.
        /// </summary>
        public double? GoodsLrl { get { return GoodsLrTotalAmount / GoodsTotalAmount; } }
    }

    /// <summary>
    /// 新增银行账户（契约 THBankAccount 的界面对象）
    /// </summary>
    public class HBankAccount : Model.HotelService.THBankAccount
    {
    }

    /// <summary>
    /// Neither this class nor HBankAccount adds members; they differ from THBankAccount only as
    /// types, so an instance of one cannot be cast to the other.
    /// </summary>
    public class BankAccountClient : Model.HotelService.THBankAccount
    {
    }
}

namespace Model.DataSource.WWarehouse
{
    /// <summary>
    /// 报损报溢单（QueryWLossOverflow 的行：voucher_code、voucher_type、voucher_time、warehouse_title…）
    /// </summary>
    public class LossOverSerialNo : ModelsBase
    {
        /// <summary>
        /// Of the columns the summary lists, only LossOverCode is declared on this class.
        /// </summary>
        public string LossOverCode { get { return Get<string>(); } set { Set(value); } }
    }

    /// <summary>
    /// 查询条件：起止时间
    /// </summary>
    public class Chooserq : ModelsBase
    {
        /// <summary>
        /// Both bounds are DateTime?, so either may be left unset.
        /// </summary>
        public System.DateTime? _where_begintime { get { return Get<System.DateTime?>(); } set { Set(value); } }
        public System.DateTime? _where_endtime { get { return Get<System.DateTime?>(); } set { Set(value); } }
    }
}

namespace Model.Member
{
    /// <summary>
    /// 消费项目（名称、营业项目编码）
    /// </summary>
    public class ProjectModel : ModelsBase
    {
        public string ProjectName { get { return Get<string>(); } set { Set(value); } }
        public string ProjectType { get { return Get<string>(); } set { Set(value); } }
    }

    /// <summary>
    /// 积分兑换活动：活动与其兑换规则（QueryEffectiveTMActivities 的一行）
    /// </summary>
    public class MemberPointExchangeModel : ModelsBase
    {
        /// <summary>
        /// A row pairs one TMActivities with one TMPointExchangeRule;
        /// AddAndEditPointExchangActivity creates either when missing, and IntegrexChange reads
        /// TMPointExchangeRule._need_point from the selected row.
        /// </summary>
        public Model.MemberService.TMActivities TMActivities { get { return Get<Model.MemberService.TMActivities>(); } set { Set(value); } }
        public Model.MemberService.TMPointExchangeRule TMPointExchangeRule { get { return Get<Model.MemberService.TMPointExchangeRule>(); } set { Set(value); } }
    }
}

namespace Model.UserModels
{
    /// <summary>
    /// 会员管理（081）用到的会员明细：性别选项、积分、换卡、促销、积分兑换记录、卡消费与积分兑换房券明细
    /// </summary>
    public partial class MemberAndGuest
    {
        /// <summary>
        /// One static list shared by every MemberAndGuest; SexList returns this same instance, so a
        /// change to it is seen by all instances.
        /// </summary>
        private static readonly System.Collections.Generic.List<Model.HotelService.UnitResultPara> Sexes = new System.Collections.Generic.List<Model.HotelService.UnitResultPara>
        {
            new Model.HotelService.UnitResultPara { Id = 1, Name = "男" },
            new Model.HotelService.UnitResultPara { Id = 2, Name = "女" }
        };

        /// <summary>
        /// 性别选项（Id 与 TUGuest._sex 相同：1 男、2 女）
        /// </summary>
        public System.Collections.Generic.List<Model.HotelService.UnitResultPara> SexList { get { return Sexes; } }
        /// <summary>
        /// The detail collections are set whole by callers; unlike HDepts.ThDeptses, no getter here
        /// creates a collection when none is stored.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Model.MemberService.TMemberCardConsume> CardConsumeDetailObc { get { return Get<System.Collections.ObjectModel.ObservableCollection<Model.MemberService.TMemberCardConsume>>(); } set { Set(value); } }
        public System.Collections.ObjectModel.ObservableCollection<Model.HotelService.THEventPointExchRoomLog> PointExchRoomDetailObc { get { return Get<System.Collections.ObjectModel.ObservableCollection<Model.HotelService.THEventPointExchRoomLog>>(); } set { Set(value); } }
        public System.Collections.ObjectModel.ObservableCollection<Model.MemberService.TMChangeCardLog> TmChangeCardLogObc { get { return Get<System.Collections.ObjectModel.ObservableCollection<Model.MemberService.TMChangeCardLog>>(); } set { Set(value); } }
        public System.Collections.ObjectModel.ObservableCollection<Model.MemberService.TMPointExchangeLog> TmPointExchangeLogObc { get { return Get<System.Collections.ObjectModel.ObservableCollection<Model.MemberService.TMPointExchangeLog>>(); } set { Set(value); } }
        public System.Collections.ObjectModel.ObservableCollection<Model.MemberService.TMPointLog> TmPointLogObc { get { return Get<System.Collections.ObjectModel.ObservableCollection<Model.MemberService.TMPointLog>>(); } set { Set(value); } }
        public System.Collections.ObjectModel.ObservableCollection<Model.MemberService.TMPromotionLog> TmPromotionLogObc { get { return Get<System.Collections.ObjectModel.ObservableCollection<Model.MemberService.TMPromotionLog>>(); } set { Set(value); } }
    }
}

namespace Model.UserModels
{
    /// <summary>
    /// 入住业绩（报表 087）：联房号、开房人、订单号、关联订单号、房价
    /// </summary>
    public partial class CheckinFeatModel
    {
        /// <summary>
        /// _price is float? and the other four columns are strings, all stored through Get and Set.
        /// </summary>
        public string _in_creater { get { return Get<string>(); } set { Set(value); } }
        public string _order_no { get { return Get<string>(); } set { Set(value); } }
        public float? _price { get { return Get<float?>(); } set { Set(value); } }
        public string _rela_code { get { return Get<string>(); } set { Set(value); } }
        public string _related_order_no { get { return Get<string>(); } set { Set(value); } }
    }

    /// <summary>
    /// 协议单位销售业绩（SearchUProtocolUnitFeat 的行：nights、roomcharge、other…）
    /// </summary>
    public partial class UnitFateModel
    {
        /// <summary>
        /// CanYing, Nights, Other, RoomFee and Yule are all float?, so each can be null.
        /// </summary>
        public float? CanYing { get { return Get<float?>(); } set { Set(value); } }
        public float? Nights { get { return Get<float?>(); } set { Set(value); } }
        public float? Other { get { return Get<float?>(); } set { Set(value); } }
        public float? RoomFee { get { return Get<float?>(); } set { Set(value); } }
        public float? Yule { get { return Get<float?>(); } set { Set(value); } }

        /// <summary>
        /// 列 roomcharge（房费）即 RoomFee
        /// </summary>
        public float? _roomcharge { get { return RoomFee; } set { RoomFee = value; } }

        /// <summary>
        /// 列 name（单位名称）即 Unit，列 salesman（销售员）即 SalesMan
        /// </summary>
        public string _name { get { return Unit; } set { Unit = value; } }
        /// <summary>
        /// Like _roomcharge and _name, this has no storage of its own: it reads and writes
        /// SalesMan, so a row filled by column name and a binding on the property name see one
        /// value.
        /// </summary>
        public string _salesman { get { return SalesMan; } set { SalesMan = value; } }
    }

    /// <summary>
    /// 中介销售业绩（QueryUMediFeat 的行）
    /// </summary>
    public class MediFeatModel : Model.ModelsBase
    {
        /// <summary>
        /// Unlike UnitFateModel, the figures here are non-nullable float; FanYong, Night, Other and
        /// RoomCharge sit beside string codes and names.
        /// </summary>
        public string ArchMode { get { return Get<string>(); } set { Set(value); } }
        public string ContractNo { get { return Get<string>(); } set { Set(value); } }
        public float FanYong { get { return Get<float>(); } set { Set(value); } }
        public string MediCode { get { return Get<string>(); } set { Set(value); } }
        public string MediName { get { return Get<string>(); } set { Set(value); } }
        public float Night { get { return Get<float>(); } set { Set(value); } }
        public float Other { get { return Get<float>(); } set { Set(value); } }
        public float RoomCharge { get { return Get<float>(); } set { Set(value); } }
        public string SalesMan { get { return Get<string>(); } set { Set(value); } }
        public string UserId { get { return Get<string>(); } set { Set(value); } }
    }
}

namespace Model.HotelService
{
    /// <summary>
    /// 挂账客户类型（THUnitAccount._custom_type）：0 单位、1 中介、2 会员（充值流水）
    /// </summary>
    public enum CustomType : short
    {
        /// <summary>
        /// Backed by short; casting a stored value, e.g. (CustomType)(short)2, gives VIP, and a
        /// value outside 0–2 still casts without error but has no name.
        /// </summary>
        单位 = 0,
        中介 = 1,
        VIP = 2
    }

    /// <summary>
    /// 部门树编辑状态（仅客户端，不传给服务）
    /// </summary>
    public partial class THDept
    {
        /// <summary>
        /// Plain auto-properties: setting them runs no other code.
        /// </summary>
        public bool _isChanged { get; set; }
        public bool _isDeleted { get; set; }
    }

    /// <summary>
    /// 按客源入住分析的行号（报表按 Id 排序）
    /// </summary>
    public partial class THCheckinAnalysisByGuest
    {
        /// <summary>
        /// Id reads and writes _id directly, so sorting or editing by Id works on the contract's
        /// own field.
        /// </summary>
        public long? Id { get { return _id; } set { _id = value; } }
    }

    /// <summary>
    /// 会员挂账明细显示的酒店名称（仅客户端）
    /// </summary>
    public partial class THUnitAccount
    {
        /// <summary>
        /// Plain auto-property, null until client code sets it.
        /// </summary>
        public string _hotel_name { get; set; }
    }
}

namespace Model.MemberService
{
    /// <summary>
    /// 积分记录类型（TMPointLog._pointType）：会员建档时的初始积分；服务入账积分记 3
    /// </summary>
    public enum PointType
    {
        /// <summary>
        /// The only named value; any other stored code cast to PointType has no name, and ToString
        /// prints it as a number.
        /// </summary>
        SysInit = 0
    }
}

namespace Model.WWarehouseService
{
    /// <summary>
    /// 商品界面对象转为契约（同名字段逐个复制），供 (TWGoods)selectedGoods
    /// </summary>
    public partial class TWGoods
    {
        /// <summary>
        /// Explicit, so a (TWGoods) cast is required and no silent conversion happens; a null goods
        /// gives null without calling Copy.
        /// </summary>
        public static explicit operator TWGoods(Model.WGoods goods)
        {
            return goods == null ? null : Model.ServiceConnect.Rows.Copy<TWGoods>(goods);
        }
    }
}
