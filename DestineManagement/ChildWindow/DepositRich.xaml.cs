/*
 * A deposit adjustment window whose logic lives in DepositRichVm. The window closes itself when a
 * string message "Close" arrives on the default Messenger.
 */
using DestineManagement.ViewModel;
using GalaSoft.MvvmLight.Messaging;
using Model.HotelModels;
using Telerik.Windows.Controls;

namespace DestineManagement.ChildWindow
{
    /// <summary>
    /// 订金冲调（视图模型发 "Close" 关闭本窗口）
    /// </summary>
    public partial class DepositRich : RadWindow
    {
        public DepositRich(Accounts model)
        {
            InitializeComponent();
            DataContext = new DepositRichVm(model);
            // The registration is for string messages in general and is not tied to this window's
            // view model. Any untargeted "Close" string on the default messenger closes every open
            // instance.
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
