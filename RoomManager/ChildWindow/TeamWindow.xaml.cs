/*
 * Team dialog for one room state: its view model is built from the RoomMaxStateModel passed in,
 * and the window closes itself when a Messenger notification with the exact close text arrives.
 */
using System;
using System.Windows;
using Telerik.Windows.Controls;
using RoomManager.ViewModel;
using Model;
using GalaSoft.MvvmLight.Messaging;

namespace RoomManager.ChildWindow
{
    public partial class TeamWindow : RadWindow
    {
        public TeamWindow(RoomMaxStateModel maxStateModel)
        {
            InitializeComponent();
            this.DataContext = new TeamViewModel(maxStateModel);
            // Registered on the default messenger with this window as recipient, so any sender of
            // that text closes it.
            Messenger.Default.Register<GalaSoft.MvvmLight.Messaging.NotificationMessage>(this, HandleNM);
        }

        //接收通知消息
        private void HandleNM(GalaSoft.MvvmLight.Messaging.NotificationMessage obj)
        {
            if (obj.Notification.Equals("关闭TeamWindow窗口"))//接收关闭团队窗口的消息
            {
                Close();
            }
        }
    }
}
