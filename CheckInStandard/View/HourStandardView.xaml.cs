/*
 * Binds the hourly-room standard view model and opens or closes one of two dialogs on its events.
 * The last window opened is kept in _window, so a close event closes whichever dialog is open.
 */
using System.Windows;
using System.Windows.Controls;
using CheckInStandard.ChildWindow;
using CheckInStandard.ViewModel;
using Common.Event;

namespace CheckInStandard.View
{
    /// <summary>
    /// 钟点房标准：标准列表，新增、修改、删除、房价设置；视图模型要开、关新增标准（hour）或房价设置（hourSetting）窗口时由本视图开、关
    /// </summary>
    public partial class HourStandardView : UserControl
    {
        private Window _window;

        public HourStandardView(HourStandardVm vm)
        {
            InitializeComponent();
            DataContext = vm;
            vm.OpenWindowEvent += OpenWindow;
            vm.CloseWindowEvent += CloseWindow;
        }

        private void OpenWindow(object sender, ShowEventArgs e)
        {
            // Only the exact message "hourSetting" opens the price setting window. Any other
            // message, including "hour" or null, opens the add/edit standard window.
            if (e.Message == "hourSetting")
            {
                _window = new HourSettingWindow { Owner = Application.Current.MainWindow };
            }
            else
            {
                _window = new AddHourWindow { Owner = Application.Current.MainWindow };
            }
            _window.ShowDialog();
        }

        private void CloseWindow(object sender, ShowEventArgs e)
        {
            if (_window != null)
            {
                _window.Close();
            }
        }
    }
}
