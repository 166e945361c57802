/*
 * Adds alternative property names over the event records' server-side fields. Through them the
 * event's targets, room prices, point-for-room exchange rows, and an event attached to a room type
 * can be read and replaced under either name.
 */
namespace Model.HotelService
{
    /// <summary>
    /// 活动主表：界面以这些名称读写活动对象、房价、积分兑房明细（服务端字段 _th_event_target、_th_event_room_price、_th_event_point_exch_room）
    /// </summary>
    public partial class THEventMain
    {
        public THEventTarget[] htEventTarget { get { return _th_event_target; } set { _th_event_target = value; } }
        public THEventRoomPrice[] thEventRoomPrice { get { return _th_event_room_price; } set { _th_event_room_price = value; } }
        public THEventPointExchRoom[] htEventPointExchRoom { get { return _th_event_point_exch_room; } set { _th_event_point_exch_room = value; } }
    }

    public partial class THEventMainByRoomType
    {
        public THEventMain _thEventMain { get { return _th_event_main; } set { _th_event_main = value; } }
    }
}
