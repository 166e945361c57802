/*
 * Code-behind for the member card consumption screen. It creates an LS_MemberCardConsumeVm as its
 * DataContext and routes each UI event to it. The events are toggling the extra filters,
 * reprinting, paging, exporting the grid, undoing a charge and opening the billing window. Per-row
 * buttons find their record through the button's DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using LinkManagement.ViewModel;
using Telerik.Windows.Controls;
using Common;
using Model.MemberService;

namespace LinkManagement.LS_VipView
{
    /// <summary>
    /// LS_MemberCardConsume.xaml 的交互逻辑
    /// </summary>
    public partial class LS_MemberCardConsume : UserControl
    {
        public LS_MemberCardConsume()
        {
            this.InitializeComponent();

            _vm = new LS_MemberCardConsumeVm();
            this.DataContext = _vm;
        }

        #region 属性
        /// <summary>
        /// _vm is set only in the constructor. The handlers use _memberCardConsumeVm, which is read
        /// from DataContext on first use and is the same object unless DataContext has been
        /// replaced.
        /// </summary>
        LS_MemberCardConsumeVm _vm, _memberCardConsumeVm;
        #endregion

        #region 事件
        private void MoreButtonBase(object sender, RoutedEventArgs e)
        {
            if (MorePanel.Visibility == Visibility.Visible)
            {
                // Hidden keeps the panel's layout space, unlike Collapsed. Closing the panel
                // resets every extra filter, including the hotel name.
                MorePanel.Visibility = Visibility.Hidden;
                this.MoreButton.Content = "更多>>";

                if (_memberCardConsumeVm == null)
                {
                    _memberCardConsumeVm = this.DataContext as LS_MemberCardConsumeVm;
                }

                _memberCardConsumeVm.BeginDate = null;
                _memberCardConsumeVm.EndDate = null;
                _memberCardConsumeVm.CardNo = null;
                _memberCardConsumeVm.Name = null;

                //酒店
                _memberCardConsumeVm.HotelName = null;

                // The member type goes back to the first entry of TuMemberTypeObc, so that list
                // must not be empty here.
                _memberCardConsumeVm.TuMemberType = _memberCardConsumeVm.TuMemberTypeObc[0];
            }
            else
            {
                MorePanel.Visibility = Visibility.Visible;
                this.MoreButton.Content = "更多<<";
            }
        }

        private void MoreButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            if (_memberCardConsumeVm == null)
            {
                _memberCardConsumeVm = this.DataContext as LS_MemberCardConsumeVm;
            }
            RadButton button = sender as RadButton;
            if (button == null)
            {
                return;
            }
            // The row's record comes from the clicked button's DataContext. A button outside a
            // TMemberCardConsume row does nothing.
            TMemberCardConsume thCustomer = button.DataContext as TMemberCardConsume;
            if (thCustomer == null)
            {
                return;
            }

            _memberCardConsumeVm.RePrintRechargeList(thCustomer);
        }
        /// <summary>
        /// 数据分页控件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataPager1_PageChanged(object sender, Common.Control.PageChangedEventArgs e)
        {
            if (_memberCardConsumeVm == null)
            {
                _memberCardConsumeVm = this.DataContext as LS_MemberCardConsumeVm;
            }
            // This check covers a DataContext of another type. The page size is the shared
            // Constants.Pagesize.
            if (_memberCardConsumeVm != null)
            {
                _memberCardConsumeVm.SearchPage(e.CurrentPageIndex, Constants.Pagesize);
            }
        }

        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            // Exports the rows of MeGridView through the shared export helper.
            Common.Export.Export.DataGridExport(MeGridView);
        }
        #endregion

        private void On_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        private void undoChargeButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Undoing a charge needs the TSQX0035 permission. Without it the click returns before
            // the view model is touched.
            if (!User.VerifyAuthority(Constants.TSQX0035))
            {
                return;
            }
            if (_memberCardConsumeVm == null)
            {
                _memberCardConsumeVm = this.DataContext as LS_MemberCardConsumeVm;
            }
            RadButton button = sender as RadButton;

            TMemberCardConsume cardConsume = button.DataContext as TMemberCardConsume;
            if (cardConsume == null)
            {
                return;
            }

            _memberCardConsumeVm.UndoCharge(cardConsume);
        }

        private void BtnBeInvoiced_Click(object sender, RoutedEventArgs e)
        {
            if (null == _memberCardConsumeVm)
            {
                _memberCardConsumeVm = this.DataContext as LS_MemberCardConsumeVm;
            }
            if (!(sender as Telerik.Windows.Controls.RadButton == null))
            {
                Telerik.Windows.Controls.RadButton button = sender as Telerik.Windows.Controls.RadButton;
                TMemberCardConsume record = button.DataContext as TMemberCardConsume;
                if (record == null)
                {
                    return;
                }
                // Opens the member billing window modally for this consumption record; ShowDialog
                // returns only after it closes.
                var childWindow = new MemberManagement.ChildWindow.BeInvoiced(record);
                childWindow.ShowDialog();
            }
        }
    }
}
