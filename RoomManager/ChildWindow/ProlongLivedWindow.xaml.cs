/*
 * Stay-extension dialog: the order is loaded by the room state model's order number. Each edit of
 * the days box recomputes the new due time through ProlongLivedRule as a preview. OK recomputes
 * it, updates only the order's due check-out time, records a check-in log entry of type Y8-0,
 * refreshes the room state and closes. The preview and the saved value each use DateTime.Now at
 * their own moment, so they can differ by the time that has passed.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Common;
using Common.Event;
using Model;
using Model.ServiceConnect;
using Model.UserService;
using RoomManager.Bussiness;
using Telerik.Windows.Controls;

namespace RoomManager.ChildWindow
{
    /// <summary>
    /// 续住：按续住天数推后在住订单的预离时间，并记续住日志
    /// </summary>
    public partial class ProlongLivedWindow : RadWindow
    {
        private readonly TUOrder _order;

        public ProlongLivedWindow(RoomMaxStateModel maxStateModel)
        {
            InitializeComponent();
            _order = maxStateModel == null || string.IsNullOrEmpty(maxStateModel._order_no) ? null
                : UserConnect.SearchUOrder(new TUOrder { _order_no = maxStateModel._order_no }).FirstOrDefault();
            if (_order != null)
            {
                TxtOrder.Text = string.Format("{0} {1}  房间：{2}  预离：{3:yyyy-MM-dd HH:mm}", _order._order_no, _order._name, _order._room_no, _order._due_check_out_time);
            }
            // The preview is shown once for whatever text the days box starts with.
            ShowNewDue();
        }

        private DateTime? NewDue()
        {
            int days;
            // The result is null when there is no order or the text is not an integer, and the
            // rule also gives null for zero or negative days. For example, "3" with the due time
            // tomorrow at noon previews noon three days after tomorrow.
            if (_order == null || !int.TryParse(TxtDays.Text, out days))
            {
                return null;
            }
            return ProlongLivedRule.NewDueCheckOutTime(_order._due_check_out_time, days, DateTime.Now);
        }

        private void ShowNewDue()
        {
            DateTime? due = NewDue();
            TxtNewDue.Text = due.HasValue ? due.Value.ToString("yyyy-MM-dd HH:mm") : "";
        }

        private void TxtDays_TextChanged(object sender, TextChangedEventArgs e)
        {
            // TextChanged can fire while InitializeComponent is still building the window, before
            // TxtNewDue exists, so the preview is skipped then.
            if (TxtNewDue != null)
            {
                ShowNewDue();
            }
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            DateTime? due = NewDue();
            // A null result also covers the no-order case, so _order is non-null from here on.
            if (!due.HasValue)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "请输入1天以上的续住天数" });
                return;
            }
            // Only _id and the new due time are sent in the update.
            string ret = UserConnect.UpdateUOrder(new TUOrder { _id = _order._id, _due_check_out_time = due });
            // On failure the window stays open and no log entry is written.
            if (ret != Constants.SUCCESS)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = ret });
                return;
            }
            var user = User.GetUser();
            // The log is written only after the order update succeeded. Its result does not change
            // the flow: the room is refreshed and the window closes either way.
            UserConnect.SaveUCheckInLog(new TUCheckInLog
            {
                _hotel_code = user._hotel_code,
                _ip = user._ip,
                _creater = user._name,
                _name = _order._name,
                _order_no = _order._order_no,
                _room_no = _order._room_no,
                _business_type = "Y8-0",
                _bigbusiness_type = "Y8",
                _business_detail = "续住(房间号:" + _order._room_no + "/续住" + TxtDays.Text + "天/新预离时间:" + due.Value.ToString("yyyy-MM-dd HH:mm") + "/操作时间：" + DateTime.Now + ")",
                _create_time = DateTime.Now
            });
            MessageEx.RefreshRoomStateEx(_order._room_code);
            Close();
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
