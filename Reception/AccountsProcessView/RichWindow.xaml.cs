/*
 * Shows a dialog over the main window whose data context is a RichVM built from the order, the new
 * account entry, an existing Accounts record and the account list. For one business type the
 * amount box and the part control are disabled. OK passes the constructor flag to SaveHandle and
 * closes the window only on success. A picked business remark is appended to the view model's
 * remark string unless it is already one of its space-separated words.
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
    /// RichWindow.xaml 的交互逻辑
    /// </summary>
    public partial class RichWindow : RadWindow
    {
        RichVM _vm;
        public RichWindow(Model.UserModels.AccountsOrder accountsorder, Model.HotelService.THAccounts addHAccounts, Model.HotelModels.Accounts Accounts, System.Collections.ObjectModel.ObservableCollection<Model.HotelModels.Accounts> accountslist, string Flag)
        {
            flag=Flag;
            InitializeComponent();
            this.Owner = Application.Current.MainWindow;
            _vm = new RichVM(accountsorder, addHAccounts, Accounts, accountslist);
            this.DataContext = _vm;
            // The match is exact and case-sensitive. Only for this type are the controls disabled,
            // so the amount cannot be edited.
            if (Accounts._business_type == "YW-JS-SK-AliCreditIn")
            {
                part.IsEnabled = false;
                txtAmount.IsEnabled = false;
            }


        }
        string flag = "";
        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // The button is not disabled here, so it can still be clicked while a save is running.
            if (_vm.SaveHandle(flag))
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
            _vm = this.DataContext as RichVM;
            if (LBox_BusinessRemark.SelectedItem == null)
            {
                return;
            }
            Model.HotelService.THBusinessRemark tHBusinessRemark = LBox_BusinessRemark.SelectedItem as Model.HotelService.THBusinessRemark;
            // The remark is built the same way as in the invoice dialog: with "A B ", choosing B
            // changes nothing and choosing C gives "A B C ".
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
