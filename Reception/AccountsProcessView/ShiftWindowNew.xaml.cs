/*
 * Shows a dialog over a new ShiftNewVM. The view model's handleMode chooses which of the two
 * panels, XjMode or SyMode, is visible. OK saves through SaveHandle and closes only when that
 * succeeds, while the close button just closes.
 */
using System.Windows;
using Common;
using Common.CommonView;
using Common.Event;
using Model.HotelModels;
using Model.HotelService;
using Model.UserModels;
using Reception.ViewModel;
using Telerik.Windows.Controls;

namespace Reception.AccountsProcessView
{
	/// <summary>
	/// ShiftWindowNew.xaml 的交互逻辑
	/// </summary>
	public partial class ShiftWindowNew : RadWindow
	{
        #region 变量
        private ShiftNewVM _vm;
        #endregion

		public ShiftWindowNew()
		{
			InitializeComponent();
			Owner = Application.Current.MainWindow;
			_vm = new ShiftNewVM();
		    // A handleMode of 1 shows XjMode; every other value shows SyMode. Hidden keeps the
		    // panel's layout space, unlike Collapsed.
		    if (_vm.handleMode == 1)
		    {
		        XjMode.Visibility = Visibility.Visible;
		        SyMode.Visibility = Visibility.Hidden;
		    }
		    else
		    {
                XjMode.Visibility = Visibility.Hidden;
                SyMode.Visibility = Visibility.Visible;
            }
			// Bindings resolve against the view model only once it becomes the data context here.
			DataContext = _vm;
		}
        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            if (_vm.SaveHandle())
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
