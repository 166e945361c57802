/*
 * Binds a new ShiftVM as DataContext in a window owned by the application's main window.
 * Confirming closes the window only when SaveHandle succeeds, and the close button closes it
 * without calling SaveHandle.
 */
using System.Windows;
using Telerik.Windows.Controls;
using Reception.ViewModel;
using System.Windows.Controls;

namespace Reception.AccountsProcessView
{
    public partial class ShiftWindow : RadWindow
    {
        private ShiftVM _vm;
        public ShiftWindow()
        {
            this.InitializeComponent();

            // Insert code required on object creation below this point.
            Owner = Application.Current.MainWindow;
            this._vm = new ShiftVM();
            this.DataContext = _vm;
        }

        #region 按钮的单击事件

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // A failed save keeps the window open.
            if (this._vm.SaveHandle())
            {
                this.Close();
            }
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        #endregion

    }
}
