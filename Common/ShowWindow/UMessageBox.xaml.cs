/*
 * Modal yes/no dialog owned by the application's main window and created only through the static
 * Show overloads, which fill in the title, message and optional button captions and return
 * ShowDialog's result. The Yes button sets DialogResult to true and the No button sets it to
 * false, and a left-button press on the element wired to the drag handler moves the window.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls;

namespace Common.ShowWindow
{
    /// <summary>
    /// UMessageBox.xaml 的交互逻辑
    /// </summary>
    public partial class UMessageBox
    {
        private Storyboard _stdStart;

        private UMessageBox()
        {
            InitializeComponent();
            // Needs Application.Current.MainWindow to exist; having it as owner keeps the dialog
            // above the main window.
            Owner = Application.Current.MainWindow;
        }

        /// <summary>
        /// Hides Window.Title and writes into the lblTitle text block, not the window caption.
        /// </summary>
        public string Title
        {
            get { return lblTitle.Text; }
            set { lblTitle.Text = value; }
        }

        public string Message
        {
            get { return lblMsg.Text; }
            set { lblMsg.Text = value; }
        }

        public object YesStr
        {
            get { return yes.Content; }
            set { yes.Content = value; }
        }

        public object NOStr
        {
            get { return no.Content; }
            set { no.Content = value; }
        }

        private void UIElement_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove works only while the left button is down, which this event guarantees.
            DragMove();
        }

        public static bool? Show(string title, string msg)
        {
            // Without captions, the buttons keep the content set in the XAML.
            UMessageBox mb = new UMessageBox { Title = title, Message = msg };
            return mb.ShowDialog();
        }

        public static bool? Show(string title, string msg, string yesStr, string noStr)
        {
            UMessageBox mb = new UMessageBox { Title = title, Message = msg, YesStr = yesStr, NOStr = noStr };
            return mb.ShowDialog();
        }


        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a window shown with ShowDialog closes it, and this value
            // becomes Show's return.
            DialogResult = true;
            Close();
        }

        private void NoButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private void UMessageBox_OnUnloaded(object sender, RoutedEventArgs e)
        {
            Console.WriteLine("sdf");
        }
    }
}
