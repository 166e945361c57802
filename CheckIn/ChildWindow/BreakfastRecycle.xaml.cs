/*
 * Hosts the breakfast recycle dialog, owned by the main window and bound to a new
 * BreakfastRecycleVM. Closing it through the close button also broadcasts a NotificationMessage on
 * the default Messenger, so any recipient registered for that message type can refresh its view.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Common.Control;
using Telerik.Windows.Controls;
using GalaSoft.MvvmLight.Messaging;
using CheckIn.ViewModel;
namespace CheckIn.ChildWindow
{
    public partial class BreakfastRecycle : RadWindow
    {
        BreakfastRecycleVM _recycleVM;
        public BreakfastRecycle()
        {
            InitializeComponent();
            this.Owner = Application.Current.MainWindow;
            _recycleVM = new BreakfastRecycleVM();
            this.DataContext = _recycleVM;
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
            Messenger.Default.Send<GalaSoft.MvvmLight.Messaging.NotificationMessage>(new GalaSoft.MvvmLight.Messaging.NotificationMessage("刷新"));
        }
    }
}
