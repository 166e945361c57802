using System.Windows;
using Model.HotelService;
using DepotManagement.ViewModels;
using GalaSoft.MvvmLight.Messaging;

namespace DepotManagement.ChildWindow
{
    /// <summary>
    /// 新增/编辑银行账户
    /// </summary>
    public partial class AddBankAccount : Telerik.Windows.Controls.RadWindow
    {
        public AddBankAccount(THBankAccount thb)
        {
            InitializeComponent();
            DataContext = new AddBankAccountViewModel(thb);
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
