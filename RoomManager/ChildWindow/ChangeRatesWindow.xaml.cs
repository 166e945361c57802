/*
 * Changes room rates for the orders tied to one room state and user. The view model owns the order
 * rows, the selected row, the remark text and saving. These handlers keep the header, the
 * select-all box and the remark text in step with what the user picks. A rate plan picked from a
 * row's list or from the side buttons goes to the view model's command, keyed by room number. Save
 * closes the dialog only when the view model reports success.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using RoomManager.ViewModel;
using Model;
using RoomManager.Bussiness;

namespace RoomManager.ChildWindow
{
    public partial class ChangeRatesWindow : RadWindow
    {
        /// <summary>
        /// Set in the constructor. Some handlers re-read it from DataContext; the others use it as
        /// it is.
        /// </summary>
        private ChangeRatesViewModel _vm;

        public ChangeRatesWindow(RoomMaxStateModel _maxmodel, HUser user)
        {
            this.InitializeComponent();
           _vm =new ChangeRatesViewModel( _maxmodel, user);
           this.DataContext = _vm;
           // Makes the application's main window the owner of this dialog.
           this.Owner = Application.Current.MainWindow;
        }

        private void RadGv_Room_SelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            _vm = this.DataContext as ChangeRatesViewModel;
            ProlongLivedModel prolongLived = _vm._SelectUOrderItem;
            // The header joins room number, room type title and the order's name with two spaces.
            // The order is cast to TUOrder, so any other type throws here.
            this._vm._HeaderText = prolongLived._UOrderRela.RoomNumber + "  " + prolongLived._UOrderRela.RoomTypeTitle + "  " + ((Model.UserService.TUOrder)prolongLived._UOrderRela.UOrder)._name;
        }

        private void LBox_BusinessRemark_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A null selection, such as when the list is cleared, adds nothing.
            if (this.LBox_BusinessRemark.SelectedItem == null)
            {
                return;
            }
            var remarkservice = this.LBox_BusinessRemark.SelectedItem as Model.HotelService.THBusinessRemark;
            if (_vm._SelectRemark == null)
            {
                // Concatenating onto null gives just the picked content plus a trailing space.
                _vm._SelectRemark = _vm._SelectRemark + remarkservice._content + " ";
            }
            else
            {
                // Remarks are kept space-separated with a trailing space, so a remark already
                // listed is not added twice. For example, "A B " splits into A, B and an empty
                // entry, so picking B again changes nothing.
                string[] values = _vm._SelectRemark.Split(' ');
                if (values.FirstOrDefault(v => v == remarkservice._content) == null)
                {
                    _vm._SelectRemark = _vm._SelectRemark + remarkservice._content + " ";
                }
            }
        }

        private void Btn_Save_Click(object sender, RoutedEventArgs e)
        {
            // A false result keeps the dialog open with the user's input intact.
            if (_vm.SaveChangeRates())
            {
                this.Close();
            }
        }

        private void Btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void ck_allselect_Click(object sender, RoutedEventArgs e)
        {
            _vm = this.DataContext as ChangeRatesViewModel;
            // With a null or empty list, toggling the box changes no rows.
            if (_vm._uOrderList != null && _vm._uOrderList.Count > 0)
            {
                if (this.ck_allselect.IsChecked == true)
                {
                    foreach (var item in _vm._uOrderList)
                    {
                        item._IsChecked = true;
                    }
                }
                else
                {
                    foreach (var item in _vm._uOrderList)
                    {
                        item._IsChecked = false;
                    }
                }
            }
        }

        private void ck_ckroom_Click(object sender, RoutedEventArgs e)
        {
            var ck = sender as CheckBox;
            ProlongLivedModel prolongLived = ck.DataContext as ProlongLivedModel;
            if (prolongLived != null)
            {
                if (prolongLived._IsChecked == true)
                {
                    // Checking a row ticks select-all only once no row is left unchecked.
                    int i = _vm._uOrderList.Where(o => o._IsChecked == false).Count();
                    if (i == 0)
                    {
                        this.ck_allselect.IsChecked = true;
                    }
                }
                else
                {
                    // Unchecking a row clears select-all as soon as any row is unchecked.
                    int i = _vm._uOrderList.Where(o => o._IsChecked == false).Count();
                    if (i > 0)
                    {
                        this.ck_allselect.IsChecked = false;
                    }
                }

            }
            
        }

        /// <summary>
        /// 行的房价方案改变：按房号重算该行
        /// </summary>
        private void HousePlan_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ProlongLivedModel row = ((FrameworkElement)sender).DataContext as ProlongLivedModel;
            // The row is null when the sender's data context is not a row. An empty AddedItems
            // means the selection was only cleared, so nothing is recalculated.
            if (row != null && e.AddedItems.Count > 0)
            {
                _vm.SelectHousePlanCommand.Execute(row._UOrderRela.RoomNumber);
            }
        }

        /// <summary>
        /// 右侧房价方案：用于所选行
        /// </summary>
        private void HousePlanButton_Click(object sender, RoutedEventArgs e)
        {
            // The button's DataContext is a plan name. It is applied only if the selected row
            // offers that plan, and then that row is recalculated by its room number.
            if (_vm._SelectUOrderItem != null && _vm._SelectUOrderItem.HousePlanObc.Contains((string)((FrameworkElement)sender).DataContext))
            {
                _vm._SelectUOrderItem._NewAgreement = (string)((FrameworkElement)sender).DataContext;
                _vm.SelectHousePlanCommand.Execute(_vm._SelectUOrderItem._UOrderRela.RoomNumber);
            }
        }
    }
}
