// Client model pieces the customer, reservation, link and room modules (004, 006, 021, 088) name:
// only the members their callers use.

namespace Model.HotelService
{
    public partial class THAccountBook
    {
        /// <summary>账套所属单位（中介）的名称（服务端按 archives_no 带出）：界面显示用，结账窗口带入</summary>
        public string UnitName { get { return _unit_name; } set { _unit_name = value; } }
    }

    public partial class THUnitAccount
    {
        /// <summary>结算项目的标题（结账窗口应收列表显示，仅客户端）</summary>
        public string _business_detail_like1 { get; set; }

        /// <summary>挂账客户名称（开发票窗口显示，仅客户端）</summary>
        public string _custom_name { get; set; }
    }

    public partial class UnitResultPara
    {
        /// <summary>挂账账号（单位档案号 / 中介编号），新建账套时作为账套的 ArchivesNo（仅客户端）</summary>
        public string CustomAcc { get; set; }
    }
}

namespace Model.RoomService
{
    /// <summary>
    /// 楼栋楼层树的节点转为契约（同名字段逐个复制），供 (TRBuilding)buildingCategory 与 TRBuilding 列表
    /// </summary>
    public partial class TRBuilding
    {
        /// <summary>
        /// Implicit, so any BuildingCategory used where a TRBuilding is expected goes through
        /// Rows.Copy silently. A null category yields null, not an empty contract.
        /// </summary>
        public static implicit operator TRBuilding(Model.BuildingCategory category)
        {
            return category == null ? null : Model.ServiceConnect.Rows.Copy<TRBuilding>(category);
        }
    }
}

namespace Model.UserService
{
    /// <summary>
    /// 订单界面对象转为契约（同名字段逐个复制），供 (TUOrder)orderRela.UOrder
    /// </summary>
    public partial class TUOrder
    {
        /// <summary>
        /// A null order gives a null contract, so callers must check the result before sending it.
        /// </summary>
        public static explicit operator TUOrder(Model.UserModels.AccountsOrder order)
        {
            return order == null ? null : Model.ServiceConnect.Rows.Copy<TUOrder>(order);
        }
    }

    /// <summary>
    /// 联房界面对象转为契约（同名字段逐个复制），供 (TUOrderRela)model._UOrderRela
    /// </summary>
    public partial class TUOrderRela
    {
        /// <summary>
        /// A null rela gives null. Only members whose names match on both sides are carried over.
        /// </summary>
        public static explicit operator TUOrderRela(Model.UserModels.OrderRelaModel rela)
        {
            return rela == null ? null : Model.ServiceConnect.Rows.Copy<TUOrderRela>(rela);
        }
    }
}

namespace Model.HotelModels
{
    public partial class Accounts
    {
        /// <summary>已交押金（账务余额查询的 deposit 列）</summary>
        public float? ExistDeposit { get { return Get<float?>(); } set { Set(value); } }

        /// <summary>账务余额查询的 deposit 列经 Rows 填入 ExistDeposit</summary>
        public float? _deposit { get { return ExistDeposit; } set { ExistDeposit = value; } }
    }

    public partial class AccountStatistics
    {
        /// <summary>房费</summary>
        public float? Ff { get { return Get<float?>(); } set { Set(value); } }
        /// <summary>商品（消费）</summary>
        public float? Sp { get { return Get<float?>(); } set { Set(value); } }
        /// <summary>中介挂账</summary>
        public float? Medi { get { return Get<float?>(); } set { Set(value); } }
        /// <summary>单位挂账</summary>
        public float? Unit { get { return Get<float?>(); } set { Set(value); } }
        /// <summary>现存押金</summary>
        public float? ExistDeposit { get { return Get<float?>(); } set { Set(value); } }
    }
}

namespace Model.UserModels
{
    public partial class CheckInRoomModel
    {
        /// <summary>房间 id（TRRoom._id）</summary>
        public long? Id { get { return Get<long?>(); } set { Set(value); } }
    }

    /// <summary>
    /// 会员状态（TUMember._member_state）：1 可用（2 挂失、3 注销由会员管理直接写数）
    /// </summary>
    public enum UMemberType : short
    {
        /// <summary>
        /// The underlying type is short. Only 1 has a name here, so values 2 and 3 read from
        /// _member_state stay unnamed, and ToString gives the bare number.
        /// </summary>
        CAN_USE = 1
    }
}
