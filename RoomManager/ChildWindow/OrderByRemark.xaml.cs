/*
 * Order remark dialog: the constructor looks up the order by number and shows its number, name and
 * remark. OK sends back only the id and the edited remark, asks for that order's room state to
 * refresh, then closes. A failed update shows the service reply and keeps the window open.
 */
using System.Linq;
using System.Windows;
using Common;
using Common.Event;
using Model.ServiceConnect;
using Model.UserService;
using Telerik.Windows.Controls;

namespace RoomManager.ChildWindow
{
    /// <summary>
    /// 订单备注：编辑在住订单的备注（t_u_order.remark）
    /// </summary>
    public partial class OrderByRemark : RadWindow
    {
        private readonly TUOrder _order;

        public OrderByRemark(string orderNo)
        {
            InitializeComponent();
            // An empty number skips the lookup. An unknown number leaves _order null, and OK then
            // just closes without saving.
            _order = string.IsNullOrEmpty(orderNo) ? null : UserConnect.SearchUOrder(new TUOrder { _order_no = orderNo }).FirstOrDefault();
            if (_order != null)
            {
                TxtOrder.Text = "订单：" + _order._order_no + "  " + _order._name;
                TxtRemark.Text = _order._remark;
            }
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            if (_order == null)
            {
                Close();
                return;
            }
            // Only _id and _remark are set on the update object. A null text is sent as an empty
            // string.
            string ret = UserConnect.UpdateUOrder(new TUOrder { _id = _order._id, _remark = TxtRemark.Text ?? "" });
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
