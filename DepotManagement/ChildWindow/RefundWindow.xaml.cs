using System.Windows;
using DepotManagement.ViewModels;
using GalaSoft.MvvmLight.Messaging;

namespace DepotManagement.ChildWindow
{
    /// <summary>
    /// 收供应商退款
    /// </summary>
    public partial class RefundWindow : Window
    {
        public RefundWindow()
        {
            InitializeComponent();
            DataContext = new RefundViewModel();
            Messenger.Default.Register<string>(this, msg =>
            {
                if (msg == "Close")
                {
                    Close();
                }
            });
        }
    }
}
