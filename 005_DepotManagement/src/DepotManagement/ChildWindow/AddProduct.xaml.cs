using System.Windows;
using Model;
using DepotManagement.ViewModels;
using GalaSoft.MvvmLight.Messaging;

namespace DepotManagement.ChildWindow
{
    /// <summary>
    /// 新增/编辑货品
    /// </summary>
    public partial class AddProduct : Telerik.Windows.Controls.RadWindow
    {
        public AddProduct(WGoods wg)
        {
            InitializeComponent();
            DataContext = new AddProductViewModel(wg);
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
