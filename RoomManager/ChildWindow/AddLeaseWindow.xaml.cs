/*
 * Code-behind for a child window owned by the main window. Once loaded, it wires the close button
 * and the draggable title bar found inside the shared ChildStyleControlTemplate.
 */
using RoomManager.ViewModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Runtime.Remoting.Messaging;
using Model;

namespace RoomManager.ChildWindow
{
    /// <summary>
    /// 延租列表
    /// </summary>
    public partial class AddLeaseWindow : Window
    {
        public AddLeaseWindow()
        {
            InitializeComponent();

            this.Owner = Application.Current.MainWindow;

            this.Loaded += new RoutedEventHandler(Window_Loaded);
        }

        void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Template parts are looked up in Loaded because FindName against this window only
            // succeeds once the template has been applied; a missing part yields null and the
            // following line throws.
            ControlTemplate ct = Application.Current.Resources["ChildStyleControlTemplate"] as ControlTemplate;

            Button btnClose = ct.FindName("btnClose", this) as Button;
            btnClose.Click += (param0, param1) => { Close(); };

            Border titleBorder = ct.FindName("titleBorder", this) as Border;
            titleBorder.MouseLeftButtonDown += new MouseButtonEventHandler(titleBorder_MouseLeftButtonDown);
        }
        void titleBorder_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws when the left button is not held, so the button state is checked
            // first.
            if (Mouse.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }
    }
}
