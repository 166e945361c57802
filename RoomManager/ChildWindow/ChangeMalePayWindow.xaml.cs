/*
 * Shows a dialog whose view model is built from the code passed in. The dialog closes from its
 * button, or when any sender broadcasts the matching notification on the default MVVM Light
 * messenger.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls;
using GalaSoft.MvvmLight.Messaging;
using RoomManager.ViewModel;
using Model;

namespace RoomManager.ChildWindow
{
    public partial class ChangeMalePayWindow : RadWindow
    {
        public ChangeMalePayWindow(string rela_Code)
        {
            InitializeComponent();
            this.DataContext = new ChangeMalePayViewModel(rela_Code);
            // The default messenger holds this window as the recipient. The handler compares the
            // notification text exactly, so any other text leaves the window open.
            Messenger.Default.Register<GalaSoft.MvvmLight.Messaging.NotificationMessage>(this, (nm) =>
            {

                if (nm.Notification.Equals("关闭改变公付模板窗口"))
                {
                    this.Close();

                }
            });
        }

        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
