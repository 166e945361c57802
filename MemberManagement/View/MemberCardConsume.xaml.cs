/*
 * Code-behind for the member card consumption view: the constructor creates a MemberCardConsumeVm
 * and makes it the DataContext, and each handler passes a user action on to a view model. Row
 * buttons take the clicked TMemberCardConsume record from the button's own DataContext and hand it
 * to the view model to reprint or undo, or to an invoicing dialog. Handlers fill a second field
 * from DataContext on first use. Collapsing the extra filter panel clears its criteria. Paging
 * asks the view model for a page using the shared page size.
 */
using MemberManagement.ViewModel;
using Telerik.Windows.Controls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Common;
using Common.Export;
using MemberManagement.ChildWindow;
using Model.MemberService;

namespace MemberManagement.View
{
    /// <summary>
    /// MemberCardConsume.xaml 的交互逻辑
    /// </summary>
    public partial class MemberCardConsume : UserControl
    {
        #region 变量
        /// <summary>
        /// Instance built in the constructor and set as DataContext.
        /// </summary>
        private MemberCardConsumeVm _vm;
        /// <summary>
        /// Filled from DataContext the first time a handler needs it, then reused by all handlers.
        /// </summary>
        private MemberCardConsumeVm _memberCardConsumeVm;
        #endregion

        #region 初始化
        public MemberCardConsume()
        {
            InitializeComponent();
            _vm = new MemberCardConsumeVm();
            this.DataContext = _vm;
        }
        #endregion

        #region 事件
        /// <summary>
        /// 更多按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MoreButtonBase(object sender, RoutedEventArgs e)
        {
            // Toggles the extra filter panel. On hiding, it resets the dates, card number and name
            // to null and the member type to the first list entry, so criteria the user can no
            // longer see stop applying.
            if (MorePanel.Visibility == Visibility.Visible)
            {
                MorePanel.Visibility = Visibility.Collapsed;
                MoreButton.Content = "更多>>";
                // Relies on DataContext being a MemberCardConsumeVm, because the fields below are
                // set directly.
                if (_memberCardConsumeVm == null)
                    _memberCardConsumeVm = this.DataContext as MemberCardConsumeVm;
                _memberCardConsumeVm.BeginDate = null;
                _memberCardConsumeVm.EndDate = null;
                _memberCardConsumeVm.CardNo = null;
                _memberCardConsumeVm.Name = null;
                // TuMemberTypeObc needs at least one entry, otherwise indexing 0 throws.
                _memberCardConsumeVm.TuMemberType = _memberCardConsumeVm.TuMemberTypeObc[0];
            }
            else
            {
                MorePanel.Visibility = Visibility.Visible;
                MoreButton.Content = "更多<<";
            }

        }

        /// <summary>
        /// 重打印小票
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MoreButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            if (_memberCardConsumeVm == null)
                _memberCardConsumeVm = this.DataContext as MemberCardConsumeVm;
            // The button sits in a grid row, so its DataContext is that row's record; any other
            // sender or record type ends the handler.
            var btn = sender as RadButton;
            if (btn == null)
                return;
            var mcc = btn.DataContext as TMemberCardConsume;
            if (mcc == null)
                return;
            _memberCardConsumeVm.RePrintRechargeList(mcc);
        }

        /// <summary>
        /// Passes the pager's new index with Constants.Pagesize, so the view model loads only that
        /// page.
        /// </summary>
        private void dataPager1_PageChanged(object sender, Common.Control.PageChangedEventArgs e)
        {
            if (_memberCardConsumeVm == null)
                _memberCardConsumeVm = this.DataContext as MemberCardConsumeVm;
            if (_memberCardConsumeVm != null)
                _memberCardConsumeVm.SearchPage(e.CurrentPageIndex, Constants.Pagesize);
        }
        /// <summary>
        /// 导出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            // Hands the whole grid control to the shared exporter.
            Common.Export.Export.DataGridExport(MeGridView);
        }

        //产品分类选中事件
        private void On_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// 撤销消费
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void undoChargeButton_OnClick(object sender, RoutedEventArgs e)
        {
            // The permission check runs first, so a user without this authority leaves without the
            // record being touched.
            if (!User.VerifyAuthority(Constants.TSQX0035))
                return;
            if (_memberCardConsumeVm == null)
                _memberCardConsumeVm = this.DataContext as MemberCardConsumeVm;
            // Assumes the sender is a RadButton in a row, as in the reprint handler.
            RadButton b = sender as RadButton;
            var mcc = b.DataContext as TMemberCardConsume;
            if (mcc == null)
                return;
            _memberCardConsumeVm.UndoCharge(mcc);
        }

        /// <summary>
        /// 开票
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnBeInvoiced_Click(object sender, RoutedEventArgs e)
        {
            if (_memberCardConsumeVm == null)
                _memberCardConsumeVm = this.DataContext as MemberCardConsumeVm;
            var btn = sender as RadButton;
            if (btn == null)
                return;
            var mcc = btn.DataContext as TMemberCardConsume;
            if (mcc == null)
                return;
            // ShowDialog blocks until the invoicing window for this record is closed.
            BeInvoiced bi = new BeInvoiced(mcc);
            bi.ShowDialog();
           
        }
        #endregion



    }
}
