/*
 * Hosts a business log query screen whose view model is created in the constructor and reused by
 * the handlers. Each query passes QuerySelect the category selected in the list box, the start and
 * end date pickers, the room and name text boxes, and a page index and page size. Selection
 * changes and the query button start from the configured first page, while the pager passes its
 * own current page index. Exceptions during construction or querying are shown as a message and
 * not rethrown.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Reception.ViewModel;
using Model.HotelService;
using Model;
using System.Windows.Input;
using Common;
using Common.Event;
using Common.Control;

// ReSharper disable once CheckNamespace
namespace Reception.Bussiness
{
    /// <summary>
    /// BusinessLog.xaml 的交互逻辑
    /// </summary>
    public partial class BusinessLog : UserControl
    {

        /// <summary>
        /// ViewModel
        /// </summary>
        private BusinessLogVm _vm;

        /// <summary>
        /// 构造函数
        /// </summary>
        public BusinessLog()
        {
            try
            {
                InitializeComponent();
                // The wait cursor covers view model construction and is set back to the arrow only
                // after the DataContext is assigned.
                Cursor = System.Windows.Input.Cursors.Wait;
                _vm = new BusinessLogVm();
                DataContext = _vm;
                Cursor = System.Windows.Input.Cursors.Arrow;
            }
            catch (Exception ex)
            {
                CustomShowMessage.ShowMessage?.Invoke(null, new EventHandlerArgs { Message = ex.Message });
            }
        }

        /// <summary>
        /// 查询选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // A query runs when at least one date picker has a value and the view model
                // already holds a business list; both picker values are parsed back into DateTime
                // before QuerySelect is called.
                if (Datepicss.SelectedValue!=null || EndtimeRadDate.SelectedValue != null)
                {
                    if (_vm.BusinessList != null)
                    {
                        _vm.QuerySelect(RadListBox.SelectedValue.ToString(), "",
                            DateTime.Parse(Datepicss.SelectedValue.ToString()),
                            DateTime.Parse(EndtimeRadDate.SelectedValue.ToString()), roomno.Text, names.Text,
                            Constants.PageIndex, Constants.Pagesize);
                    }
                }
            }
            catch (Exception ex)
            {
                CustomShowMessage.ShowMessage?.Invoke(null, new EventHandlerArgs { Message = ex.Message });
            }
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Cursor = System.Windows.Input.Cursors.Wait;
                // The view model is read again from the DataContext, so the query uses whichever
                // model is currently bound.
                _vm = DataContext as BusinessLogVm;

                // With no category selected, nothing is queried, but the cursor still returns to
                // the arrow.
                if (RadListBox.SelectedValue!=null)
                {
                    _vm.QuerySelect(RadListBox.SelectedValue.ToString(),"", Datepicss.SelectedValue, EndtimeRadDate.SelectedValue,
                        roomno.Text, names.Text, Constants.PageIndex, Constants.Pagesize);
                }
                Cursor = System.Windows.Input.Cursors.Arrow;
            }
            catch (Exception ex)
            {
                CustomShowMessage.ShowMessage?.Invoke(null, new EventHandlerArgs { Message = ex.Message });
            }
        }

        private void RadButton_Click_1(object sender, RoutedEventArgs e)
        {
            PrintDialog printDialog = new PrintDialog();
            if (printDialog.ShowDialog() == true)
            {
                // Prints the Contentall visual as it appears on screen under the given job
                // description; cancelling the dialog prints nothing.
                printDialog.PrintVisual(Contentall, "print BusinessLog");
            }
        }

        private void outbusines_Click(object sender, RoutedEventArgs e)
        {
           
        }

        private void dataPager1_PageChanged(object sender, PageChangedEventArgs e)
        {
            if (_vm == null)
            {
                _vm = DataContext as BusinessLogVm;
            }
            // Only the page index comes from the pager, so the same filters are applied while the
            // page changes.
            _vm.QuerySelect(RadListBox.SelectedValue.ToString(), "", Datepicss.SelectedValue, EndtimeRadDate.SelectedValue,
                roomno.Text, names.Text, e.CurrentPageIndex, Constants.Pagesize);

        }
    }
}
