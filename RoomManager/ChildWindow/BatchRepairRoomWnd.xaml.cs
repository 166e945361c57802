/*
 * Batch repair dialog that binds a BatchRepairRoomWndViewModel built from the rooms to repair. It
 * closes when the string message "关闭批量维修窗口" arrives on the default messenger, and ignores other
 * strings.
 */
using GalaSoft.MvvmLight.Messaging;
using Model.RoomModels;
using RoomManager.ViewModel;
using System;
using System.Collections.ObjectModel;
using Telerik.Windows.Controls;

namespace RoomManager.ChildWindow
{
    /// <summary>
    /// 批量维修
    /// </summary>
    public partial class BatchRepairRoomWnd : RadWindow
    {
        /// <summary>
        /// 弹出将要维修的房间信息
        /// </summary>
        /// <param name="modelList"></param>
        public BatchRepairRoomWnd(ObservableCollection<RoomManageInfoModel> modelList)
        {
            InitializeComponent();

            // Listens for plain string messages, not NotificationMessage.
            Messenger.Default.Register<string>(this, msg =>
            {
                if (msg.Equals("关闭批量维修窗口"))
                {
                    this.Close();
                }
            });

            this.DataContext = new BatchRepairRoomWndViewModel(modelList);
        }
    }
}
