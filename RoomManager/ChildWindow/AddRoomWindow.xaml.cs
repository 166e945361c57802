/*
 * Code-behind for a buy-out order child window. The constructor sets the owner and hooks Loaded,
 * and Loaded wires the shared template's close button and title-bar dragging. The save button asks
 * the view model to save and closes only on success.
 */
using RoomManager.ViewModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace RoomManager.ChildWindow
{
    /// <summary>
    /// 买断订单
    /// </summary>
    public partial class AddRoomWindow : Window
    {
        private AddRoomViewModel _vm;

        public AddRoomWindow()
        {
            InitializeComponent();

            this.Owner = Application.Current.MainWindow;

            this.Loaded += new RoutedEventHandler(Window_Loaded);

            this.DataContext = _vm;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            ControlTemplate ct = Application.Current.Resources["ChildStyleControlTemplate"] as ControlTemplate;

            Button btnClose = ct.FindName("btnClose", this) as Button;
            btnClose.Click += (param0, param1) => { Close(); };

            Border titleBorder = ct.FindName("titleBorder", this) as Border;
            titleBorder.MouseLeftButtonDown += new MouseButtonEventHandler(titleBorder_MouseLeftButtonDown);
        }
        private void Btn_Save_Click(object sender, RoutedEventArgs e)
        {
            // The view model is taken from the clicked element's DataContext rather than from the
            // _vm field; if that context is not an AddRoomViewModel, nothing happens.
            AddRoomViewModel vm = ((FrameworkElement)sender).DataContext as AddRoomViewModel;
            // When Save returns false, the window stays open.
            if (vm != null && vm.Save())
            {
                Close();
            }
        }
        private void titleBorder_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (Mouse.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }
    }
}
