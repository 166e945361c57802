// Client models only the room, reservation, customer and link modules (RoomManager 088, DestineManagement 006,
// CustomerManagement 004, LinkManagement 021) name: only the members their callers use.
using System.Collections.ObjectModel;

namespace Model
{
    /// <summary>
    /// 房态图房间上的状态标记（预、预离、警告、欠费、锁房、房管、打扫）
    /// </summary>
    public class ImageTemplateModel : ModelsBase
    {
        /// <summary>
        /// Stores the marker's image path as given; like every Get-backed property, it reads null
        /// until set.
        /// </summary>
        public string ImageSource { get { return Get<string>(); } set { Set(value); } }
    }

    /// <summary>
    /// 房间特征的一项（朝向、靠马路、有窗…）
    /// </summary>
    public class RoomInfoTemplateModel : ModelsBase
    {
        /// <summary>
        /// One text item per feature; changing it raises PropertyChanged for RoomInfo through Set.
        /// </summary>
        public string RoomInfo { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class RoomMinStateModel
    {
        /// <summary>
        /// Null until a collection is assigned. Replacing the collection notifies, while adding or
        /// removing markers notifies only through the collection itself.
        /// </summary>
        public ObservableCollection<ImageTemplateModel> ImageList { get { return Get<ObservableCollection<ImageTemplateModel>>(); } set { Set(value); } }
        public string _first_value { get { return Get<string>(); } set { Set(value); } }
        public string _sex { get { return Get<string>(); } set { Set(value); } }
        public string _room_manage_remark { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class RoomMaxStateModel
    {
        public string _archives_no { get { return Get<string>(); } set { Set(value); } }
        public string _room_type_code { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// _toward is declared separately on the large and the medium room state models, and each
        /// keeps its own stored value.
        /// </summary>
        public string _toward { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class RoomMediumStateModel
    {
        public string _toward { get { return Get<string>(); } set { Set(value); } }
    }
}

namespace Model.UserModels
{
    /// <summary>
    /// 远期房态的一行：各列内容
    /// </summary>
    public class ForWardRoomsModel : Model.ModelsBase
    {
        /// <summary>
        /// Created once with the row and never replaced, since the property has no setter. Bindings
        /// therefore keep one instance, and cells change by adding, removing or clearing items, not
        /// by assignment.
        /// </summary>
        private readonly ObservableCollection<FWRoomModel> _fwrRooms = new ObservableCollection<FWRoomModel>();

        public ObservableCollection<FWRoomModel> _FwrRooms { get { return _fwrRooms; } }
    }

    /// <summary>
    /// 远期房态的一格
    /// </summary>
    public class FWRoomModel : Model.ModelsBase
    {
        /// <summary>
        /// The text shown in one cell; Set notifies the cell's binding when it changes.
        /// </summary>
        public string _Content { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class TUTeamModel
    {
        /// <summary>
        /// Each setter notifies under its own name, so a view bound to _standard does not refresh
        /// when _invoic_state changes.
        /// </summary>
        public string _standard { get { return Get<string>(); } set { Set(value); } }
        public string _invoic_state { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class OrderRelaModel
    {
        /// <summary>
        /// Typed as object, so any plan value is stored and returned without conversion, and
        /// readers must cast it themselves.
        /// </summary>
        public object SelectHousePlan { get { return Get<object>(); } set { Set(value); } }
    }
}

namespace Model.RoomModels
{
    /// <summary>
    /// 置净、维修等房间管理窗口的一间房
    /// </summary>
    public class RoomManageInfoModel : Model.ModelsBase
    {
        /// <summary>
        /// Reads 0 until assigned, because Get returns default(long) for an unset key.
        /// </summary>
        public long RoomID { get { return Get<long>(); } set { Set(value); } }
        public string RoomCode { get { return Get<string>(); } set { Set(value); } }
        public string RoomNo { get { return Get<string>(); } set { Set(value); } }
        public string RoomType { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// RoomState and RoomStateTitle are independent stored strings; setting one does not update
        /// the other.
        /// </summary>
        public string RoomState { get { return Get<string>(); } set { Set(value); } }
        public string RoomStateTitle { get { return Get<string>(); } set { Set(value); } }
        public string RoomComment { get { return Get<string>(); } set { Set(value); } }
        public string RoomManageInfo { get { return Get<string>(); } set { Set(value); } }
    }

    /// <summary>
    /// 房型下的入住标准（SelectAllStandardByRoomType 的行）
    /// </summary>
    public class StandardModel : Model.ModelsBase
    {
        public string _room_type_code { get { return Get<string>(); } set { Set(value); } }
        public string _room_type_title { get { return Get<string>(); } set { Set(value); } }
        public string _standard_type { get { return Get<string>(); } set { Set(value); } }
        public string _standard_code { get { return Get<string>(); } set { Set(value); } }
        public string _standard_name { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// Nullable, so an unset price reads null, not 0.
        /// </summary>
        public decimal? _price { get { return Get<decimal?>(); } set { Set(value); } }
    }
}

namespace Model.HotelModels
{
    /// <summary>
    /// 经营情况的一行：各列内容
    /// </summary>
    public class OperatingConditionsModel : Model.ModelsBase
    {
        /// <summary>
        /// Same pattern as the forward-room row: a fixed collection of cells, owned by the row and
        /// exposed without a setter.
        /// </summary>
        private readonly ObservableCollection<OperatingContentModel> _thOperating = new ObservableCollection<OperatingContentModel>();

        public ObservableCollection<OperatingContentModel> _THOperating { get { return _thOperating; } }
    }

    public class OperatingContentModel : Model.ModelsBase
    {
        public string _Content { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class AClearingModel
    {
        public string _name { get { return Get<string>(); } set { Set(value); } }
        public string _business_name { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class UnitAccountModel
    {
        /// <summary>
        /// Four nullable decimal amounts; adding them with + gives null if any one is unset.
        /// </summary>
        public decimal? _yskxj { get { return Get<decimal?>(); } set { Set(value); } }
        public decimal? _yskyhk { get { return Get<decimal?>(); } set { Set(value); } }
        public decimal? _yskzp { get { return Get<decimal?>(); } set { Set(value); } }
        public decimal? _jsysk { get { return Get<decimal?>(); } set { Set(value); } }
    }
}

namespace Model.LinkModels
{
    /// <summary>
    /// 连锁信息：连锁下的酒店
    /// </summary>
    public class LinkModel : Model.ModelsBase
    {
        /// <summary>
        /// Null until a list is assigned; replace the whole collection to raise PropertyChanged for
        /// Hotels.
        /// </summary>
        public ObservableCollection<HotelModel> Hotels { get { return Get<ObservableCollection<HotelModel>>(); } set { Set(value); } }
    }

    /// <summary>
    /// 连锁酒店列表的一行（THHotel 的显示字段与注册状态）
    /// </summary>
    public class HotelModel : Model.ModelsBase
    {
        /// <summary>
        /// Stored by reference, so changing the array's contents is not seen as a property change.
        /// </summary>
        public byte[] Hotel_logoField { get { return Get<byte[]>(); } set { Set(value); } }
        public string link_code { get { return Get<string>(); } set { Set(value); } }
        public string hotel_code { get { return Get<string>(); } set { Set(value); } }
        public string name { get { return Get<string>(); } set { Set(value); } }
        public string linkman { get { return Get<string>(); } set { Set(value); } }
        public string tel { get { return Get<string>(); } set { Set(value); } }
        public string fax { get { return Get<string>(); } set { Set(value); } }
        public string address { get { return Get<string>(); } set { Set(value); } }
        public string web_addr { get { return Get<string>(); } set { Set(value); } }
        public string reserve_tel { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// create_time, service_date and use_date are nullable, so a hotel with no date reads null,
        /// not DateTime.MinValue.
        /// </summary>
        public System.DateTime? create_time { get { return Get<System.DateTime?>(); } set { Set(value); } }
        public string remark { get { return Get<string>(); } set { Set(value); } }
        public System.DateTime? service_date { get { return Get<System.DateTime?>(); } set { Set(value); } }
        public string qly_hotel_code { get { return Get<string>(); } set { Set(value); } }
        public string regcode { get { return Get<string>(); } set { Set(value); } }
        public string version_type { get { return Get<string>(); } set { Set(value); } }
        public System.DateTime? use_date { get { return Get<System.DateTime?>(); } set { Set(value); } }
        /// <summary>
        /// Registration state as a plain string; nothing here checks its value.
        /// </summary>
        public string regestierState { get { return Get<string>(); } set { Set(value); } }
        public string version { get { return Get<string>(); } set { Set(value); } }
    }

    /// <summary>
    /// 消息：连锁酒店列表已刷新
    /// </summary>
    public class HmsSmsModel
    {
        /// <summary>
        /// A plain auto-property: this message class does not derive from ModelsBase, so assigning
        /// it raises no change notification.
        /// </summary>
        public ObservableCollection<HotelModel> models { get; set; }
    }

    /// <summary>
    /// 消息：选中的连锁酒店
    /// </summary>
    public class HmSmsModel
    {
        /// <summary>
        /// Also a plain holder; the HotelModel it carries is the same instance the sender assigned,
        /// not a copy.
        /// </summary>
        public HotelModel Hotel { get; set; }
    }

    /// <summary>
    /// 消息：连锁标志图已更改
    /// </summary>
    public class LinkLogo
    {
        /// <summary>
        /// Holds the image object itself; nothing here loads or copies it.
        /// </summary>
        public System.Windows.Media.Imaging.BitmapImage img { get; set; }
    }
}

namespace Model.UserService
{
    public partial class TUReserveRoom
    {
        /// <summary>活动名称：客户端由预订行（event_name 列）填入，不随契约传送</summary>
        public string _event_name { get; set; }
    }
}
