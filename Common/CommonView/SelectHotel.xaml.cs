/*
 * Shows the hotel picker bound to a new SelectHotelVm and closes itself when the messenger
 * delivers the string CloseSelectHotel. Each pager page change is forwarded to the view model's
 * PageChangedCommand with the new page number.
 */
using System.Windows;
using Common.CommonViewModel;
using GalaSoft.MvvmLight.Messaging;

namespace Common.CommonView
{
    /// <summary>
    /// 选择酒店
    /// </summary>
    public partial class SelectHotel : Window
    {
        public SelectHotel()
        {
            InitializeComponent();
            DataContext = new SelectHotelVm();
            Messenger.Default.Register<string>(this, msg =>
            {
                if (msg == "CloseSelectHotel")
                {
                    Close();
                }
            });
        }

        private void DataPager_PageChanged(object sender, Common.Control.PageChangedEventArgs e)
        {
            ((SelectHotelVm)DataContext).PageChangedCommand.Execute(e.CurrentPageIndex);
        }
    }
}
