/*
 * Code-behind for the consumption records view: the constructor creates a MemberConsumeViewModel
 * as DataContext, and handlers read it back from DataContext before use. Hiding the extra filter
 * panel clears its criteria. Selecting the first tab loads accounts for the tab control's member.
 * Page changes request that page with the shared page size.
 */
using MemberManagement.ViewModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Common;
using Telerik.Windows.Controls;

namespace MemberManagement.View
{
    /// <summary>
    /// 消费记录
    /// </summary>
    public partial class MemberConsume : UserControl
    {
        #region 变量
        /// <summary>
        /// Set in the constructor but reassigned from DataContext by several handlers.
        /// </summary>
        private MemberConsumeViewModel _memberConsumeViewModel;
        #endregion
        #region 初始化
        public MemberConsume()
        {
            InitializeComponent();
            _memberConsumeViewModel = new MemberConsumeViewModel();
            this.DataContext = _memberConsumeViewModel;
        }
        #endregion

        #region 方法
        /// <summary>
        /// 更多按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MoreButtonBase(object sender, RoutedEventArgs e)
        {
            if (MorePanel.Visibility == Visibility.Visible)
            {
                MorePanel.Visibility = Visibility.Collapsed;
                MoreButton.Content = "更多>>";
                // Re-read from DataContext each time. If DataContext is not this view model type,
                // the panel still collapses but no filters are cleared.
                _memberConsumeViewModel = this.DataContext as MemberConsumeViewModel;
                if (_memberConsumeViewModel != null)
                {
                    _memberConsumeViewModel.BeginDate = null;
                    _memberConsumeViewModel.EndDate = null;
                    _memberConsumeViewModel.CardNo = null;
                    _memberConsumeViewModel.Name = null;
                    // Needs at least one member type entry, otherwise index 0 throws.
                    _memberConsumeViewModel.TuMemberType = _memberConsumeViewModel.TuMemberTypeObc[0];
                }
            }
            else
            {
                MorePanel.Visibility = Visibility.Visible;
                MoreButton.Content = "更多<<";
            }

        }

        private void MoreButtonBase_OnClick(object sender, RoutedEventArgs e)
        {

        }

        private void RadTabControl1_OnSelectionChanged(object sender, RadSelectionChangedEventArgs e)
        {
            var control = sender as RadTabControl;
            if (control == null)
                return;
            // mc is null when the tab control's DataContext is not a MemberConsumer, and it is
            // still passed to GetAccounts.
            var mc = control.DataContext as MemberConsumer;
            // Only the first tab (index 0) triggers a load here; selecting any other tab does
            // nothing in this handler.
            if (control.SelectedIndex == 0)
            {
                _memberConsumeViewModel = this.DataContext as MemberConsumeViewModel;
                if (_memberConsumeViewModel != null)
                    _memberConsumeViewModel.GetAccounts(mc);
            }
        }

        private void RadButton_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Falls back to DataContext only when the field is null, then requests the chosen page
        /// with Constants.Pagesize.
        /// </summary>
        private void dataPager1_PageChanged(object sender, Common.Control.PageChangedEventArgs e)
        {
            if (_memberConsumeViewModel == null)
                _memberConsumeViewModel = this.DataContext as MemberConsumeViewModel;
            if (_memberConsumeViewModel != null)
                _memberConsumeViewModel.SearchPage(e.CurrentPageIndex, Constants.Pagesize);
        }


        #endregion



    }
}
