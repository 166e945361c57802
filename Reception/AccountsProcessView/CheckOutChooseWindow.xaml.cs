/*
 * Lets the user pick rooms from a checkout order, with a CheckOutChooseViewModel as data context
 * that is given this window. The window closes itself when the default Messenger broadcasts the
 * notification "关闭CheckOutChooseWindow".
 */
using Common.Event;
using GalaSoft.MvvmLight.Messaging;
using Model.UserModels;
using Reception.ViewModel;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls;

namespace Reception.AccountsProcessView
{
    /// <summary>
    /// Interaction logic for CheckOutChooseWindow.xaml
    /// </summary>
    public partial class CheckOutChooseWindow : RadWindow
    {


        /// <summary>
        /// Starts as an empty list rather than null.
        /// </summary>
        public List<CheckOutRoomModel> ResultList = new List<CheckOutRoomModel>();

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="AccountsOrders"></param>
        public CheckOutChooseWindow(AccountsOrder AccountsOrders)
        {
            InitializeComponent();
            this.Owner = Application.Current.MainWindow;
            DataContext = new CheckOutChooseViewModel(AccountsOrders, this);
            // This window is the recipient, so every NotificationMessage on the default messenger
            // reaches HanleNM, and texts other than the close notification are ignored.
            Messenger.Default.Register<GalaSoft.MvvmLight.Messaging.NotificationMessage>(this, this.HanleNM);
        }

        private void HanleNM(GalaSoft.MvvmLight.Messaging.NotificationMessage obj)
        {
            switch (obj.Notification)
            {
                case "关闭CheckOutChooseWindow":
                    this.Close();
                    break;
            }
        }

        /// <summary>
        /// 选中事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadGridView_SelectionChanged(object sender, Telerik.Windows.Controls.SelectionChangeEventArgs e)
        {

            foreach (var item in e.AddedItems)
            {
                var AddedItem = item as CheckOutRoomModel;
                // Rows whose CanSelected is false are taken back out of the selection right after
                // being added, so only selectable rooms stay selected.
                if (!AddedItem.CanSelected)
                {
                    this.gridview.SelectedItems.Remove(item as CheckOutRoomModel);
                }
            }
        }
    }
}
