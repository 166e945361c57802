/*
 * Code-behind for the room cleaning query screen. It creates RoomCleanQueryViewModel as its
 * DataContext, toggles the extra filter panel, and passes page changes from the pager to the view
 * model. Hiding the panel also clears the date range, room number and cleaner filters.
 */
using System.Windows;
using System.Windows.Controls;
using RoomManager.ViewModel;

namespace RoomManager.View
{
    /// <summary>
    /// RoomCleanQueryView.xaml 的交互逻辑
    /// </summary>
    public partial class RoomCleanQueryView : UserControl
    {
        private RoomCleanQueryViewModel _vm;
        public RoomCleanQueryView()
        {
            InitializeComponent();
            this._vm=new RoomCleanQueryViewModel();
            this.DataContext = _vm;
        }
        //展开更多
        private void moreBtn_Click(object sender, RoutedEventArgs e)
        {
            // Only Collapsed and Visible are handled; a panel set to Hidden stays as it is.
            if (moreContent.Visibility.Equals(Visibility.Collapsed))
            {
                moreContent.Visibility = Visibility.Visible;
            }
            else if (moreContent.Visibility.Equals(Visibility.Visible))
            {
                moreContent.Visibility = Visibility.Collapsed;
                if (_vm == null)
                {
                    this._vm = this.DataContext as RoomCleanQueryViewModel;
                }
                _vm.BeginDate = null;
                _vm.EndDate = null;
                _vm.RoomNoContion =null;
                _vm.CleanPerson = null;
            }

        }

        private void dataPager1_PageChanged(object sender, Common.Control.PageChangedEventArgs e)
        {
            // The pager's current page index is passed as the command parameter to the view model
            // created in the constructor.
            _vm.PageChangedCommand.Execute(e.CurrentPageIndex);
        }
    }
}
