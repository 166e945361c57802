/*
 * Code-behind for the unit receivables query screen. It creates an UnitReceivablesQueryViewModel
 * as its DataContext and forwards UI events to it. If the field is null, each handler first reads
 * the view model back from DataContext. Hiding the extra filters clears their values, paging goes
 * to the view model's command, and each row's invoice button opens a modal billing window for that
 * row's unit account.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using CustomerManagement.ViewModel;
using Model.HotelService;

namespace LinkManagement.LS_UnitView
{
    /// <summary>
    /// LS_UnitReceivablesQuery.xaml 的交互逻辑
    /// </summary>
    public partial class LS_UnitReceivablesQuery : UserControl
    {
        public LS_UnitReceivablesQuery()
        {
            InitializeComponent();

            _vm = new UnitReceivablesQueryViewModel();

            this.DataContext = _vm;
        }

        UnitReceivablesQueryViewModel _vm = null;
        //查询条件的更多按钮
        private void moreBtn_Click(object sender, RoutedEventArgs e)
        {
            // Hiding the extra filters also clears the begin date, end date and unit name, so
            // hidden criteria are not left set.
            if (moreContent.Visibility.Equals(Visibility.Collapsed))
            {
                moreContent.Visibility = Visibility.Visible;
            }
            else if (moreContent.Visibility.Equals(Visibility.Visible))
            {
                moreContent.Visibility = Visibility.Collapsed;
                if (null == _vm)
                {
                    _vm = this.DataContext as UnitReceivablesQueryViewModel;
                }
                _vm.BeginDate = null;
                _vm.EndDate = null;
                _vm.UnitName = null;
            }

        }
        //翻页
        private void dataPager_PageChanged(object sender, Common.Control.PageChangedEventArgs e)
        {
            if (null == _vm)
            {
                _vm = this.DataContext as UnitReceivablesQueryViewModel;
            }
            // The new page index is the command parameter.
            _vm.PageChangedCommand.Execute(e.CurrentPageIndex);
        }
        //登账按钮
        private void BtnBeInvoiced_Click(object sender, RoutedEventArgs e)
        {
            if (null == _vm)
            {
                _vm = this.DataContext as UnitReceivablesQueryViewModel;
            }
            if (!( sender as Telerik.Windows.Controls.RadButton==null))
            {
                Telerik.Windows.Controls.RadButton button = sender as Telerik.Windows.Controls.RadButton;
                // The clicked button sits in a grid row, so its DataContext is that row's record.
                // A row of any other type is ignored.
                THUnitAccount record = button.DataContext as THUnitAccount;
                if (record==null)
                {
                    return;
                }
                var childWindow = new CustomerManagement.ChildWindow.BeInvoiced(record);
                // ShowDialog blocks until the billing window closes.
                childWindow.ShowDialog();
            }

        }
    }
}
