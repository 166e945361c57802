/*
 * Room remark dialog: finds the room by code and shows its number and remark. On OK it sends the
 * id, code and edited remark to the room service, then refreshes that room's state and closes. A
 * failure shows the service reply and keeps the window open.
 */
using System.Linq;
using System.Windows;
using Common;
using Common.Event;
using Model.RoomService;
using Model.ServiceConnect;
using Telerik.Windows.Controls;

namespace RoomManager.ChildWindow
{
    /// <summary>
    /// 房态备注：编辑客房的备注（t_r_room.remark）
    /// </summary>
    public partial class RoomStateRemark : RadWindow
    {
        private readonly TRRoom _room;

        public RoomStateRemark(string roomCode)
        {
            InitializeComponent();
            // A code with no match leaves _room null, and OK then just closes without saving.
            _room = RoomConnect.SearchRRoom(new TRRoom { _room_code = roomCode }).FirstOrDefault();
            if (_room != null)
            {
                TxtRoom.Text = "房间：" + _room._room_no;
                TxtRemark.Text = _room._remark;
            }
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            if (_room == null)
            {
                Close();
                return;
            }
            // The room code is sent along with the id, and a null remark is sent as an empty
            // string.
            string ret = RoomConnect.UpdateRRoom(new TRRoom { _id = _room._id, _room_code = _room._room_code, _remark = TxtRemark.Text ?? "" });
            if (ret == Constants.SUCCESS)
            {
                MessageEx.RefreshRoomStateEx(_room._room_code);
                Close();
            }
            else
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = ret });
            }
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
