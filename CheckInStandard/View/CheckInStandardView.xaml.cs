/*
 * Binds the check-in standard view model and opens or closes the add/edit standard dialog when the
 * view model raises its open or close events. OpenWindow blocks in ShowDialog until the dialog
 * closes, and the close event closes the last window opened.
 */
using System.Windows;
using System.Windows.Controls;
using CheckInStandard.ChildWindow;
using CheckInStandard.ViewModel;
using Common.Event;

namespace CheckInStandard.View
{
    /// <summary>
    /// 入住标准：标准列表，新增、修改、删除；视图模型要开、关新增标准窗口时由本视图开、关
    /// </summary>
    public partial class CheckInStandardView : UserControl
    {
        private AddOrdinaryWindow _window;

        public CheckInStandardView(CheckInStandardVm vm)
        {
            InitializeComponent();
            DataContext = vm;
            vm.OpenWindowEvent += OpenWindow;
            vm.CloseWindowEvent += CloseWindow;
        }

        private void OpenWindow(object sender, ShowEventArgs e)
        {
            _window = new AddOrdinaryWindow { Owner = Application.Current.MainWindow };
            _window.ShowDialog();
        }

        private void CloseWindow(object sender, ShowEventArgs e)
        {
            // There is nothing to close if the view model asks before any window was opened.
            if (_window != null)
            {
                _window.Close();
            }
        }
    }
}
