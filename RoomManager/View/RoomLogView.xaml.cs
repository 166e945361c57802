/*
 * Code-behind for the room log screen. It creates RoomLogViewModel as its DataContext, toggles the
 * extra filter panel, and passes pager page changes to the view model's PageChangedCommand.
 */
using System.Windows;
using System.Windows.Controls;
using RoomManager.ViewModel;

namespace RoomManager.View
{
    /// <summary>
    /// RoomLogView.xaml 的交互逻辑
    /// </summary>
    public partial class RoomLogView : UserControl
    {
        private RoomLogViewModel _vm;
        public RoomLogView()
        {
            InitializeComponent();
            this._vm=new RoomLogViewModel();
            this.DataContext = _vm;
        }

        /// <summary>
        /// 更多功能显示与隐藏
        /// </summary>
        private void moreBtn_Click(object sender, RoutedEventArgs e)
        {
            // Only Collapsed and Visible are toggled; Hidden is left unchanged.
            if(moreContent.Visibility.Equals(Visibility.Collapsed))
            {
                moreContent.Visibility = Visibility.Visible;   
            }
            else if(moreContent.Visibility.Equals(Visibility.Visible))
            {
                moreContent.Visibility = Visibility.Collapsed;
                if (_vm == null)
                {
                    this._vm = this.DataContext as RoomLogViewModel;
                }
                // Collapsing the panel clears the room number filter, so it is not left set while
                // its input is hidden.
                _vm.RoomNoCondition = null;
            }
           
        }

        private void dataPager1_PageChanged(object sender, Common.Control.PageChangedEventArgs e)
        {
            // The pager's current page index is passed as the command parameter.
            _vm.PageChangedCommand.Execute(e.CurrentPageIndex);
        }
    }
    
}
