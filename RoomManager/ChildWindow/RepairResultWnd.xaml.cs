/*
 * Repair result dialog: shows the plan's room, content and current remark, and lets the user edit
 * the result text and the dirty-room choice. On OK both values are written into the plan object
 * passed in, and the whole plan is sent to the room service. The caller's plan object is changed
 * in place even when the update fails, and the window then stays open with the service reply.
 */
using System.Windows;
using Common;
using Common.Event;
using Model.RoomService;
using Model.ServiceConnect;
using Telerik.Windows.Controls;

namespace RoomManager.ChildWindow
{
    /// <summary>
    /// 维修结果：结束维修计划（状态、结束人、结束时间由调用方填好），服务端据此把客房置为空净或空脏
    /// </summary>
    public partial class RepairResultWnd : RadWindow
    {
        private readonly TRRepairPlan _plan;

        /// <param name="plan">要结束的维修计划</param>
        /// <param name="setDirty">默认是否置为脏房</param>
        public RepairResultWnd(TRRepairPlan plan, bool setDirty)
        {
            InitializeComponent();
            _plan = plan;
            // The plan is read directly, so it must not be null.
            TxtRoom.Text = "房间：" + plan._room_code;
            TxtContent.Text = "维修内容：" + plan._content;
            TxtResult.Text = plan._remark;
            ChkSetDirty.IsChecked = setDirty;
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            _plan._remark = TxtResult.Text;
            // This is stored as 1 only when checked; unchecked or indeterminate gives 0.
            _plan._is_set_dirty = ChkSetDirty.IsChecked == true ? 1 : 0;
            string ret = RoomConnect.UpdateRRepairPlan(_plan);
            if (ret == Constants.SUCCESS)
            {
                MessageEx.RefreshRoomStateEx(_plan._room_code);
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
