/*
 * Shows a dialog, owned by the main window, over a NoShowRoomChargeVM built from the given order
 * and account list, which is also the data context for its bindings. OK passes the constructor's
 * flag to the view model's OkClick and closes only on success; the close button closes without
 * calling the view model.
 */
using System.Collections.ObjectModel;
using System.Windows;
using Common;
using Common.CommonView;
using Common.Event;
using Model.HotelModels;
using Model.UserModels;
using Reception.ViewModel;
using Telerik.Windows.Controls;

namespace Reception.AccountsProcessView
{
	/// <summary>
	/// NoShowRoomChargeWindow.xaml 的交互逻辑
	/// </summary>
	public partial class NoShowRoomChargeWindow : RadWindow
	{
		private NoShowRoomChargeVM _vm;
		/// <summary>
		/// Kept exactly as passed in and only ever handed to OkClick; the window itself never
		/// branches on it.
		/// </summary>
		private string flag = "";
	    public NoShowRoomChargeWindow(AccountsOrder accountsorder, ObservableCollection<Accounts> accountslist,string Flag)
        {
            flag = Flag;
            InitializeComponent();
            Owner = Application.Current.MainWindow;
            _vm = new NoShowRoomChargeVM(accountsorder, accountslist);
            DataContext = _vm;
        }

		private void BtnOk_Click(object sender, RoutedEventArgs e)
		{
			// A false result leaves the dialog open with the values already entered.
			if (_vm.OkClick(flag))
			{
				Close();
            }
		}

		private void BtnClose_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}
    }
}
