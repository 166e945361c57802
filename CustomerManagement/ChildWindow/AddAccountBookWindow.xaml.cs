/*
 * Dialog for creating or editing an account book. Both public constructors build the view model
 * and pass it to the private constructor, which sets DataContext and listens for the close
 * message. Passing an existing book selects edit mode, and the type selects unit or intermediary.
 */
using System.Windows;
using CustomerManagement.ViewModel;
using GalaSoft.MvvmLight.Messaging;
using Model.HotelService;
using Telerik.Windows.Controls;

namespace CustomerManagement.ChildWindow
{
    /// <summary>
    /// 新建/修改账本（type：1 协议单位，0 中介）；视图模型发 "CloseAddAccountBook" 关闭
    /// </summary>
    public partial class AddAccountBookWindow : RadWindow
    {
        public AddAccountBookWindow(int type)
            : this(new AddAccountBookWindowVM(type))
        {
        }

        public AddAccountBookWindow(THAccountBook accountBook, int type)
            : this(new AddAccountBookWindowVM(accountBook, type))
        {
        }

        private AddAccountBookWindow(AddAccountBookWindowVM vm)
        {
            InitializeComponent();
            DataContext = vm;
            // Registered with this window as recipient, on the default Messenger. Any string equal
            // to "CloseAddAccountBook" closes every instance that is currently registered, and
            // other strings are ignored.
            Messenger.Default.Register<string>(this, msg =>
            {
                if (msg == "CloseAddAccountBook")
                {
                    Close();
                }
            });
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
