using System.Windows;
using Model.WWarehouseService;
using DepotManagement.ViewModels;
using GalaSoft.MvvmLight.Messaging;

namespace DepotManagement.ChildWindow
{
    /// <summary>
    /// 新增/编辑仓库
    /// </summary>
    public partial class AddWareHouse : Window
    {
        public AddWareHouse(TWWarehouse tw)
        {
            InitializeComponent();
            DataContext = new AddWareHouseViewModel(tw);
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
