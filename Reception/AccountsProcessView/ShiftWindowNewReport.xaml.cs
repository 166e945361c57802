/*
 * Shows the same two-panel ShiftNewVM view as ShiftWindowNew, opened in the normal window state,
 * without save or close handlers.
 */
using System.Windows;
using Model.HotelModels;
using Reception.ViewModel;
using Telerik.Windows.Controls;

namespace Reception.AccountsProcessView
{
	/// <summary>
	/// ShiftWindowNewReport.xaml 的交互逻辑
	/// </summary>
	public partial class ShiftWindowNewReport : RadWindow
	{
        #region 变量
        private ShiftNewVM _vm;
        #endregion

		public ShiftWindowNewReport()
		{
			InitializeComponent();
			Owner = Application.Current.MainWindow;
		    WindowState = WindowState.Normal;
			_vm = new ShiftNewVM();
		    // A handleMode of 1 shows XjMode and hides SyMode; any other value does the reverse.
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
			DataContext = _vm;
		}

	}
}
