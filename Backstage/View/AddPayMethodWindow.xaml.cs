/*
 * Edits a payment method in a dialog. The THSettlement passed in is itself the binding source, and
 * its three short flags appear as check boxes. Saving writes the flags back as 1 or 0 and then
 * sends the object to the hotel service.
 */
using System.Windows;
using Common;
using Model.HotelService;
using Model.ServiceConnect;

namespace Backstage.View
{
    /// <summary>
    /// 新增/编辑支付方式
    /// </summary>
    public partial class AddPayMethodWindow : Window
    {
        private readonly THSettlement _pay;

        public AddPayMethodWindow(THSettlement pay)
        {
            InitializeComponent();
            Owner = Application.Current.MainWindow;
            _pay = pay;
            DataContext = pay;
            ChkCharge.IsChecked = pay._ischarge == 1;
            ChkRefund.IsChecked = pay._isrefund == 1;
            ChkJf.IsChecked = pay._isjf == 1;
        }

        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            // A blank or whitespace name stops the save with a message and keeps the dialog open.
            if (string.IsNullOrWhiteSpace(_pay._name))
            {
                TxtError.Text = "名称不能为空";
                return;
            }
            _pay._ischarge = (short)(ChkCharge.IsChecked == true ? 1 : 0);
            _pay._isrefund = (short)(ChkRefund.IsChecked == true ? 1 : 0);
            _pay._isjf = (short)(ChkJf.IsChecked == true ? 1 : 0);
            string result = HotelConnect.UpdateorAddHSettlement(_pay);
            // ERROR2 means the method already exists and ERROR0 means the save failed. Any other
            // reply counts as success, and setting DialogResult closes the dialog.
            if (result == Constants.ERROR0 || result == Constants.ERROR2)
            {
                TxtError.Text = result == Constants.ERROR2 ? "支付方式已存在" : "保存失败";
                return;
            }
            DialogResult = true;
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
