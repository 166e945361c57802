/*
 * Batch clean dialog. It builds a BatchMakeCleanViewModel over the given rooms and reacts to
 * NotificationMessage text on the default messenger: it closes with a result on "选中房间全部置净成功",
 * closes without one on "关闭窗口", and otherwise shows the text as PromptResult while staying open.
 */
using RoomManager.ViewModel;
using System;
using System.Collections.ObjectModel;
using Model.RoomModels;
using GalaSoft.MvvmLight.Messaging;

namespace RoomManager.ChildWindow
{
    /// <summary>
    /// 批量置净
    /// </summary>
    public partial class BatchMakeClean : Telerik.Windows.Controls.RadWindow
    {
        public BatchMakeClean(ObservableCollection<RoomManageInfoModel> roomManageInfoList)
        {          
            this.Owner = System.Windows.Application.Current.MainWindow;
            InitializeComponent();
    
            // Registered before the DataContext is created, so notifications sent while the view
            // model is being constructed are already handled.
            Messenger.Default.Register<NotificationMessage>(this, nm =>
            {
                if(nm.Notification.Equals("选中房间全部置净成功"))
                {
                    this.PromptResult = nm.Notification;
                    this.Close();
                }
                else if (nm.Notification.Equals("关闭窗口"))
                {
                    this.Close();
                }
                else
                {
                    this.PromptResult = nm.Notification;                  
                }
            }
            );
            this.DataContext = new BatchMakeCleanViewModel(roomManageInfoList);            
        }
    }
}
