// Client models that Common (012) and PrintDocument (085) name (and the modules through them):
// only the members their callers use.
using System.Collections.Generic;

namespace Model
{
    /// <summary>
    /// 登录操作员（Common.User 保存的当前用户）：服务端 THUser 加上客户端状态；
    /// 调用服务时以 Common.User.ConverthUser 转回 THUser
    /// </summary>
    public class HUser : Model.HotelService.THUser
    {
        /// <summary>
        /// 可用酒店多于一家：可切换酒店
        /// </summary>
        public bool _IsChangeHotel { get; set; }

        /// <summary>
        /// 编辑操作员时校验/保存是否通过
        /// </summary>
        public bool IsSuccess { get; set; }

        /// <summary>
        /// 操作员列表：所属酒店名、角色名（逗号连接）、当前操作员可否编辑
        /// </summary>
        public string HotelName { get; set; }
        /// <summary>
        /// RoleName and Iscan, like HotelName, are plain auto-properties declared here. Assigning
        /// them raises no change notification of their own, so a view bound to them is not told
        /// when they change after it has read them.
        /// </summary>
        public string RoleName { get; set; }
        public bool Iscan { get; set; }
    }
}

namespace Model.UserModels
{
    /// <summary>
    /// 客户类型（选择客户窗口的类型页）：值即 GuestState.State / StateList 中的数
    /// </summary>
    public enum CustomTypeEnum
    {
        /// <summary>
        /// These numbers are what GuestState.State and StateList carry, so the window and its
        /// callers agree only while the values stay fixed. Because those members are plain ints, a
        /// StateList can also hold numbers that match no member here.
        /// </summary>
        会员类型 = 1,
        单位 = 2,
        中介 = 3,
        会员 = 4
    }

    /// <summary>
    /// 打开选择客户窗口的条件：默认类型、可选类型、单选/多选、限定酒店、只选可挂账的
    /// </summary>
    public class GuestState
    {
        /// <summary>
        /// The list is created once and exposed through a getter only. Callers fill or clear it in
        /// place but cannot replace it or set it to null, and a new GuestState starts with an empty
        /// list rather than null.
        /// </summary>
        private readonly List<int> _stateList = new List<int>();

        /// <summary>
        /// 默认选中的客户类型（CustomTypeEnum 的值）
        /// </summary>
        public int State { get; set; }

        /// <summary>
        /// 窗口列出的客户类型（CustomTypeEnum 的值）
        /// </summary>
        public List<int> StateList { get { return _stateList; } }

        /// <summary>
        /// An unset value is the enum's default, SelectionMode.Single, so single selection is what
        /// a caller gets unless it asks for Multiple or Extended.
        /// </summary>
        public System.Windows.Controls.SelectionMode SelectionMode { get; set; }

        /// <summary>
        /// This is null when not set, and GuestState itself does not check it against the
        /// operator's hotels.
        /// </summary>
        public string HotelCode { get; set; }

        /// <summary>
        /// 只列可挂账（附加金额为 0）的中介
        /// </summary>
        public bool IsGz { get; set; }
    }

    /// <summary>
    /// 选择客户窗口的一行：会员类型、单位或中介（CustomerType 为 CustomTypeEnum 的值）
    /// </summary>
    public class CheckInCustomer : Model.ModelsBase
    {
        /// <summary>
        /// This holds the CustomTypeEnum number as text, so comparing it with the enum needs a
        /// conversion. For example, ((int)CustomTypeEnum.中介).ToString() gives "3".
        /// </summary>
        public string CustomerType { get { return Get<string>(); } set { Set(value); } }
        public string CustomerCode { get { return Get<string>(); } set { Set(value); } }
        public string CustormerName { get { return Get<string>(); } set { Set(value); } }
        public string CustormerOther { get { return Get<string>(); } set { Set(value); } }
        public string MediType { get { return Get<string>(); } set { Set(value); } }
        public string StandardCode { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// This is nullable, so a row with no attach amount stays null instead of 0. Any test for
        /// zero has to decide how to treat null.
        /// </summary>
        public float? AttachAmount { get { return Get<float?>(); } set { Set(value); } }
        public string LinkMan { get { return Get<string>(); } set { Set(value); } }
        public string Mobile { get { return Get<string>(); } set { Set(value); } }
        public string Level { get { return Get<string>(); } set { Set(value); } }
        public string Remark { get { return Get<string>(); } set { Set(value); } }
        public string MemberType { get { return Get<string>(); } set { Set(value); } }
        public string ArchivesNo { get { return Get<string>(); } set { Set(value); } }
    }

    /// <summary>
    /// 团队退房时可选的一间房：账务未平或房间锁定时不可选
    /// </summary>
    public class CheckOutRoomModel : Model.ModelsBase
    {
        public AccountsOrder AccOrder { get { return Get<AccountsOrder>(); } set { Set(value); } }
        public string RoomNo { get { return Get<string>(); } set { Set(value); } }
        public string Name { get { return Get<string>(); } set { Set(value); } }
        public string RoomManageInfo { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// The balance is kept as a string here, so arithmetic or a zero test on it needs parsing
        /// first.
        /// </summary>
        public string BalanceNum { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// This flag marks whether the row can be ticked. The class summary gives the cases that
        /// make it false, but this class does not compute it, so whoever builds the rows must set
        /// it.
        /// </summary>
        public bool CanSelected { get { return Get<bool>(); } set { Set(value); } }
    }
}

namespace Model.RoomModels
{
    /// <summary>
    /// 制卡：房间（门锁接口 _interface_code）、入住与预离时间、读卡器串口
    /// </summary>
    public class DoorLockModel
    {
        public Model.RoomService.TRRoom TrRoom { get; set; }
        /// <summary>
        /// Both times are nullable, so a card request can carry no check-in or due check-out time.
        /// Nothing here checks that DueCheckOutTime falls after CheckInTime.
        /// </summary>
        public System.DateTime? CheckInTime { get; set; }
        public System.DateTime? DueCheckOutTime { get; set; }
        public string Port { get; set; }
    }
}

namespace Model.WebService
{
    /// <summary>
    /// 信用住订单来源
    /// </summary>
    public static class CreditInFrom
    {
        /// <summary>
        /// Each value is its own name as text, so the string sent or compared is exactly the
        /// identifier. Changing a value changes what gets matched, not just a label.
        /// </summary>
        public const string Telephone = "Telephone";
        public const string Online = "Online";
        public const string Offline = "Offline";
        public const string QuNaEr = "QuNaEr";
        public const string ElongCrip = "ElongCrip";
        public const string Crip = "Crip";
        public const string Elong = "Elong";
    }
}

namespace Model.HotelModels
{
    /// <summary>
    /// 按软件版本（单店、集团、连锁、旗舰…）可用的菜单与报表：默认全部可用，Common.User.VerifyByVersiontype 按版本关掉
    /// </summary>
    public class MaleControlByVesersiontype
    {
        /// <summary>
        /// These are public fields that all start true, so every menu is on until something
        /// switches it off. The wrapping properties below read and write these same fields, so
        /// changing a flag through either route changes the same flag.
        /// </summary>
        public bool _Yxmale = true;
        public bool _DwMenuItems = true;
        public bool _HyMenuItems = true;
        /// <summary>
        /// _Yxmale, _KcMenuItems, _ZwMenuItems and _BgMenuItems have no property wrapper. WPF data
        /// binding needs properties, so these four can only be used from code.
        /// </summary>
        public bool _KcMenuItems = true;
        public bool _ZwMenuItems = true;
        public bool _BgMenuItems = true;
        public bool _ZffsChildItems = true;
        public bool _JdMenuItems = true;
        public bool _FjMenuItems = true;
        public bool _QyMenuItems = true;
        public bool _ZjMenuItems = true;

        public bool DwMenuItems { get { return _DwMenuItems; } set { _DwMenuItems = value; } }
        public bool HyMenuItems { get { return _HyMenuItems; } set { _HyMenuItems = value; } }
        public bool ZffsChildItems { get { return _ZffsChildItems; } set { _ZffsChildItems = value; } }
        public bool JdMenuItems { get { return _JdMenuItems; } set { _JdMenuItems = value; } }
        public bool FjMenuItems { get { return _FjMenuItems; } set { _FjMenuItems = value; } }
        public bool QyMenuItems { get { return _QyMenuItems; } set { _QyMenuItems = value; } }
        public bool ZjMenuItems { get { return _ZjMenuItems; } set { _ZjMenuItems = value; } }
        /// <summary>
        /// Unlike the wrapped flags, this one has no public field behind it. The initializer makes
        /// it true on every new instance.
        /// </summary>
        public bool BbMenuItems { get; set; } = true;

        /// <summary>
        /// 报表各分组是否显示；为空时全部显示
        /// </summary>
        public Model.Reports.Reports Reports { get; set; }
    }
}

namespace Model.Reports
{
    /// <summary>
    /// 报表分组的显示开关（按软件版本）
    /// </summary>
    public class ReportGroup
    {
        /// <summary>
        /// This starts true, so a newly created group is shown until a caller sets it false.
        /// </summary>
        public bool Display { get; set; } = true;
    }

    /// <summary>
    /// The subclasses add nothing. They give each report group its own type, so each slot in
    /// Reports accepts only its matching group.
    /// </summary>
    public class SpReports : ReportGroup { }
    public class YjReports : ReportGroup { }
    public class YyReports : ReportGroup { }
    public class ZjReports : ReportGroup { }
    public class JtReports : ReportGroup { }
    public class KzReports : ReportGroup { }
    public class JbReports : ReportGroup { }

    public class Reports
    {
        /// <summary>
        /// Every group starts null, so reading SpReports.Display, or any other group's flag, throws
        /// until that group has been created.
        /// </summary>
        public SpReports SpReports { get; set; }
        public YjReports YjReports { get; set; }
        public YyReports YyReports { get; set; }
        public ZjReports ZjReports { get; set; }
        public JtReports JtReports { get; set; }
        public KzReports KzReports { get; set; }
        public JbReports JbReports { get; set; }
    }
}

namespace Model.HotelService
{
    using System.Runtime.Serialization;

    /// <summary>
    /// 系统常量：连锁级常量标记（查询条件 _isLink = 1）与全局参数的控件类型（0 开关、1 下拉、2 文本、3 日期时间、4 颜色）
    /// </summary>
    public partial class THSysConstant
    {
        /// <summary>
        /// The explicit DataMember names equal the property names, so the serialized names stay
        /// "_isLink" and "_control_type" even if the properties are renamed. Because _isLink is
        /// nullable, it can be left unset.
        /// </summary>
        [DataMember(Name = "_isLink")] public System.Nullable<int> _isLink { get; set; }
        [DataMember(Name = "_control_type")] public string _control_type { get; set; }
    }
}

namespace Model.UserService
{
    /// <summary>
    /// 中介分页结果转为客户端分页（DataPage.List 为当前页）
    /// </summary>
    public partial class PageOfTUMedin3ZdZiqW
    {
        /// <summary>
        /// This lets a service page be assigned straight to a DataPage&lt;TUMedi&gt;. The
        /// conversion only delegates to DataPage&lt;TUMedi&gt;.From, so a null page is handled
        /// however From handles it.
        /// </summary>
        public static implicit operator Model.UserModels.DataPage<TUMedi>(PageOfTUMedin3ZdZiqW page)
        {
            return Model.UserModels.DataPage<TUMedi>.From(page);
        }
    }
}
