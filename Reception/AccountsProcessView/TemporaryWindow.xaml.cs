/*
 * Shows a dialog over a TemporaryVM built from an OrderRelaModel. OK saves with "1" only when the
 * order's Ye is exactly zero, and the other save button saves with "0" without that check. The
 * other buttons open minibar, collection, Gua and Free dialogs. Each one is fed the order's
 * current UOrder, copied into the public Accountsorder field just before it opens, along with the
 * view model's lists. Two delete buttons remove the row selected in their own grid.
 */
using System.Windows;
using Common;
using Common.Event;
using Model.HotelModels;
using Model.HotelService;
using Model.UserModels;
using Reception.ViewModel;
using Telerik.Windows.Controls;

namespace Reception.AccountsProcessView
{
	/// <summary>
	/// TemporaryWindow.xaml 的交互逻辑
	/// </summary>
	public partial class TemporaryWindow : RadWindow
	{
        /// <summary>
        /// Refreshed from _vm.SelectOrders.UOrder before each child dialog opens, so it holds the
        /// order from the most recent open.
        /// </summary>
        public AccountsOrder Accountsorder;
        #region 变量
        private TemporaryVM _vm;
        public THAccounts addHAccounts ; 
        public Accounts accounts;
        #endregion
        #region 构造函数
        public TemporaryWindow(OrderRelaModel orderRelaModel)
		{
			InitializeComponent();
			Owner = Application.Current.MainWindow;
			_vm = new TemporaryVM(orderRelaModel);
			DataContext = _vm;
		}
        #endregion

		private void BtnOk_Click(object sender, RoutedEventArgs e)
		{
		    // Ye = 0 saves; a null Ye or any other value, for example 12.5, shows the message
		    // instead of saving.
		    if (_vm.SelectOrders.UOrder.Ye != null && (float)_vm.SelectOrders.UOrder.Ye == 0)
		    {
		        // The dialog closes only when SaveHandle returns true.
		        if (_vm.SaveHandle("1"))//等于1表示转账之后的保存
		            Close();
		    }
		    else
		    {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "账务未平" });
		    }
		}

        private void BtnGo_Click(object sender, RoutedEventArgs e)
        {
            //继续挂账，不走转账
            if (_vm.SaveHandle("0"))//等于0表示直接继续挂账
                Close();
        }

		private void BtnClose_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}

		
		private void BtnMinibars_Click(object sender, RoutedEventArgs e)
		{
            if (_vm!=null)
            {
                Accountsorder = _vm.SelectOrders.UOrder;
            }
            MinibarsWindow window = new MinibarsWindow(Accountsorder, _vm.GoodAccountsList, "2");
            window.ShowDialog();
		}
       
        private void BtnCollection_Click(object sender, RoutedEventArgs e)
        {
            if (_vm != null)
            {
                Accountsorder = _vm.SelectOrders.UOrder;
                // The selected balance is set to the negated Ye, so Ye = 200 gives -200; a null Ye
                // stays null.
                Accountsorder.SelectedAccountsBlance = Accountsorder.Ye == null ? null : (0 - Accountsorder.Ye);
                addHAccounts = _vm.AddHAccounts;
            }

            var window = new CollectionWindow(Accountsorder, addHAccounts, _vm.AddAccountsList, "1");
            window.ShowDialog();
        }

        private void BtnGua_Click(object sender, RoutedEventArgs e)
        {
            //权限判断 
            if (!User.VerifyAuthority(Constants.TSQX0028))
            {
                return;
            }
            if (_vm != null)
            {
                Accountsorder = _vm.SelectOrders.UOrder;
                Accountsorder.SelectedAccountsBlance = Accountsorder.Ye == null ? null : (0 - Accountsorder.Ye);
                addHAccounts = _vm.AddHAccounts;
            }

            var window = new GuaWindow(Accountsorder, addHAccounts, _vm.AddAccountsList, "1");
            window.ShowDialog();
        }

        private void BtnFree_Click(object sender, RoutedEventArgs e)
        {
            //权限判断 
            if (!User.VerifyAuthority(Constants.TSQX0020))
            {
                return;
            }
            if (_vm != null)
            {
                Accountsorder = _vm.SelectOrders.UOrder;
                addHAccounts = _vm.AddHAccounts;
            }

            var window = new FreeWindow(Accountsorder, addHAccounts, _vm.AddAccountsList, "1");
            window.ShowDialog();
        }
        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {

            // Falls back to the data context when the field is null; nothing happens if no row is
            // selected or no TemporaryVM is found.
            if (_vm == null)
            {
                _vm = DataContext as TemporaryVM;
            }
            var accounts = DataGrid2.SelectedItem as Accounts;
            if (accounts == null)
                return;
            if (_vm != null)
            {
                // Rows from DataGrid2 go to DeleteCommand, while rows from DataGrid1 below go to
                // DeleteCommand_mini.
                _vm.DeleteCommand(accounts);
            }
        }
        private void BtnDelete_Click_mini(object sender, RoutedEventArgs e)
        {

            if (_vm == null)
            {
                _vm = DataContext as TemporaryVM;
            }
          var accounts = DataGrid1.SelectedItem as Accounts;
          if (accounts == null) 
                return;
            if (_vm != null)
            {
                _vm.DeleteCommand_mini(accounts);
            }
        }

    }
}
