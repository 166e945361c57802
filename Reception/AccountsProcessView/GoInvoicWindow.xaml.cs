/*
 * Shows a dialog over the main window whose data context is a GoInvoicVM built from the order,
 * account and room state passed in. OK closes it only when the view model's SaveHandle returns
 * true; Cancel always closes it. Picking a business remark appends its text to the view model's
 * remark string, with words separated by spaces.
 */
using System;
using System.Linq;
using Telerik.Windows.Controls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Reception.ViewModel;
using Model.UserModels;
using Common.Control;

namespace Reception.AccountsProcessView
{
    /// <summary>
    /// GoInvoicWindow.xaml 的交互逻辑
    /// </summary>
    public partial class GoInvoicWindow : RadWindow
    {
        GoInvoicVM _vm;
        /// <summary>
        /// Setting Owner to the main window keeps this dialog above that window.
        /// </summary>
        public GoInvoicWindow(Model.UserModels.AccountsOrder accountsorder, Model.HotelService.THAccounts addHAccounts, Model.RoomMaxStateModel _maxmodel)
        {
            InitializeComponent();
            this.Owner = Application.Current.MainWindow;
            _vm = new GoInvoicVM(accountsorder, addHAccounts, _maxmodel);
            this.DataContext = _vm;
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // When the save fails the window stays open, so the values entered are kept for
            // another try.
            if (_vm.SaveHandle())
            {
                this.Close();
            }
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void LBox_BusinessRemark_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _vm = this.DataContext as GoInvoicVM;
            if (LBox_BusinessRemark.SelectedItem == null)
            {
                return;
            }
            Model.HotelService.THBusinessRemark tHBusinessRemark = LBox_BusinessRemark.SelectedItem as Model.HotelService.THBusinessRemark;
            // A null remark simply becomes the text plus a trailing space. Otherwise the remark is
            // split on spaces and the text is added only if no word equals it exactly: with "A B
            // ", picking B leaves it unchanged and picking C gives "A B C ".
            if (_vm._SelectRemark == null)
            {
                _vm._SelectRemark = _vm._SelectRemark + tHBusinessRemark._content + " ";
            }
            else
            {
                string[] str = _vm._SelectRemark.Split(' ');
                if (str.FirstOrDefault(v => v == tHBusinessRemark._content) == null)
                {
                    _vm._SelectRemark = _vm._SelectRemark + tHBusinessRemark._content + " ";
                }
            }

        }
    }
}
