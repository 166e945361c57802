/*
 * Dialog for managing a room alliance. It builds an AllianceRoomViewModel from the room state
 * model, passes the save, quit, dismiss and cancel buttons to it, and keeps the view model's
 * SelectedOutAllianceItems in step with the grid's multi-selection. The window closes itself when
 * the "CloseAllianceRoomWindow" notification arrives through the default messenger.
 */
using Model;
using RoomManager.ViewModel;
using System.Collections.ObjectModel;
using System.Windows;
using GalaSoft.MvvmLight.Messaging;
using RoomManager.Bussiness;

namespace RoomManager.ChildWindow
{
    /// <summary>
    /// 加入已入住房间
    /// </summary>
    public partial class AllianceRoomWindow : Telerik.Windows.Controls.RadWindow
    {
        private RoomMaxStateModel maxStateModel;
        private AllianceRoomViewModel _vm;

        public AllianceRoomWindow(RoomMaxStateModel _maxmodel)
        {
            InitializeComponent();

            maxStateModel = _maxmodel;
            _vm = new AllianceRoomViewModel(_maxmodel);
            this.DataContext = _vm;
           
            this.Owner = Application.Current.MainWindow;
            // Replaces Telerik's process-wide localization manager, so every Telerik control
            // created afterwards, not just this grid, reads its strings from GridViewResources.
            Telerik.Windows.Controls.LocalizationManager.Manager = new Telerik.Windows.Controls.LocalizationManager {             
                ResourceManager = Model.Properties.GridViewResources.ResourceManager               
            };   
            // Registered on the shared default messenger, so the notification text alone decides
            // closing; any other NotificationMessage is ignored here.
            Messenger.Default.Register<NotificationMessage>(this, nm =>
            {
                if (nm.Notification == "CloseAllianceRoomWindow")
                {
                    this.Close();
                }
            });
        }

        /// <summary>
        /// 保存加盟关系操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_Save_Click(object sender, RoutedEventArgs e)
        {
            _vm.SaveAllianceRoom();
        }

        /// <summary>
        /// 取消加盟关系操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 退出联盟
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_QuitAlliance_Click(object sender, RoutedEventArgs e)
        {
            _vm.QuitAlliance();
        }

        /// <summary>
        /// 确认房间多选状态改变，判断选中的房间是否可联盟，若不可联盟将其从选中项目中移除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadGv_Room_SelectionChanged(object sender, Telerik.Windows.Controls.SelectionChangeEventArgs e)
        {
            // The first pass drops newly selected rows whose order relation has in-state "离店" from
            // the grid selection. Every added item is assumed to be a ProlongLivedModel with a
            // non-null _UOrderRela; otherwise this throws.
            foreach (var item in e.AddedItems)
            {
                if ((item as ProlongLivedModel)._UOrderRela._in_state == "离店")
                {
                    (RadGv_Room.SelectedItems as ObservableCollection<object>).Remove(item as ProlongLivedModel);
                }
            }
            // Deselected rows are taken out of the view model's list so it never keeps rows the
            // grid no longer selects.
            foreach (var item in e.RemovedItems)
            {
                _vm.SelectedOutAllianceItems.Remove(item as ProlongLivedModel);
            }
            // Adds only rows that survived the first pass. For example, selecting room A with any
            // other in-state and room B with "离店" together leaves just A in
            // SelectedOutAllianceItems.
            foreach (var item in e.AddedItems)
            {
                if (RadGv_Room.SelectedItems.Contains(item))
                {
                    _vm.SelectedOutAllianceItems.Add(item as ProlongLivedModel);
                }
            }
        }

        /// <summary>
        /// 销毁联盟
        /// </summary>
        /// <param name="sender">按钮本身</param>
        /// <param name="e">路由无用参数</param>
        private void Btn_DismissAlliance_Click(object sender, RoutedEventArgs e)
        {
            _vm.DismissAlliance();
        }
    }
}
