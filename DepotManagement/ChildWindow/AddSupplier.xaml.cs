using System.Windows;
using Model.WWarehouseService;
using DepotManagement.ViewModels;
using GalaSoft.MvvmLight.Messaging;

namespace DepotManagement.ChildWindow
{
    /// <summary>
    /// 新增/编辑供应商
    /// </summary>
    public partial class AddSupplier : Telerik.Windows.Controls.RadWindow
    {
        public AddSupplier(TWSupplier tws)
        {
            InitializeComponent();
            DataContext = new AddSupplierViewModel(tws);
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
