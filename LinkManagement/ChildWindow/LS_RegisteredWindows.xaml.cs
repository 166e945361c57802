/*
 * A dialog whose registration view model is built from a hotel code. One button disposes the view
 * model and closes the window, another asks the view model to refresh, and the view model can
 * close the window by raising ShowWindowAgain.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls;
using LinkManagement.ViewModel;

namespace LinkManagement.ChildWindow
{
    public partial class LS_RegisteredWindows : RadWindow
    {
        public LS_Registered_ViewModel _vm = null;
        public string result = string.Empty;
        public LS_RegisteredWindows(string hotelcode)
        {
            InitializeComponent();
            this.Owner = Application.Current.MainWindow;
            _vm = new LS_Registered_ViewModel(hotelcode);
            this.DataContext = _vm;
            _vm.ShowWindowAgain += new EventHandler(ShowWindowAgain);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Dispose runs before Close only on this path; closing through ShowWindowAgain does
            // not dispose the view model.
            _vm.Dispose();
            this.Close();
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            _vm.RefreshEventArgs();
        }

        private void ShowWindowAgain(object sender, EventArgs e)
        {
            this.Close();
        }

        private void ThHotelTel_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Blocks typed text containing anything other than digits, '.' and '-'.
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex("[^0-9.-]+");
            e.Handled = re.IsMatch(e.Text);
        }

    }
}
