/*
 * Room management dialog for an occupied room: loads the order by the state model's order number
 * and shows its management flag as a checkbox and its management remark. On OK both are written
 * back by order id, the room's state is refreshed and the window closes. Without an order, OK
 * shows a message and the window stays open.
 */
using System.Linq;
using System.Windows;
using Common;
using Common.Event;
using Model;
using Model.ServiceConnect;
using Model.UserService;
using Telerik.Windows.Controls;

namespace RoomManager.ChildWindow
{
    /// <summary>
    /// 房管：设置在住订单的房管标记与房管备注（房态图上显示"房管"图标）
    /// </summary>
    public partial class RoomManagerWindow : RadWindow
    {
        private readonly TUOrder _order;

        public RoomManagerWindow(RoomMaxStateModel maxStateModel)
        {
            InitializeComponent();
            // A null model, an empty order number or no matching order leaves _order null.
            _order = maxStateModel == null || string.IsNullOrEmpty(maxStateModel._order_no) ? null
                : UserConnect.SearchUOrder(new TUOrder { _order_no = maxStateModel._order_no }).FirstOrDefault();
            if (_order != null)
            {
                // Any stored value other than "1", including null, shows as unchecked.
                ChkManage.IsChecked = _order._room_manage_state == "1";
                TxtRemark.Text = _order._room_manage_remark;
            }
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            if (_order == null)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "该房间没有在住订单" });
                return;
            }
            // The update object carries only the id, flag and remark. An indeterminate checkbox
            // saves as "0" and a null remark as an empty string.
            string ret = UserConnect.UpdateUOrder(new TUOrder
            {
                _id = _order._id,
                _room_manage_state = ChkManage.IsChecked == true ? "1" : "0",
                _room_manage_remark = TxtRemark.Text ?? ""
            });
            if (ret == Constants.SUCCESS)
            {
                MessageEx.RefreshRoomStateEx(_order._room_code);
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
