/*
 * Lists warehouses in a grid and opens the AddWareHouse dialog, either for a new warehouse or for
 * the selected one. The grid is rebuilt from WareHouseConnect.SearchWWarehouse when the view is
 * created and again each time the dialog closes, so additions and edits show without the two
 * windows sharing any state.
 */
using System.Windows;
using System.Windows.Controls;
using DepotManagement.ChildWindow;
using Model;
using Model.WWarehouseService;

namespace DepotManagement.View
{
    /// <summary>
    /// 仓库：仓库列表；新增、修改打开仓库窗口（AddWareHouse），关闭后重读列表
    /// </summary>
    public partial class WarehouseMaintenance : UserControl
    {
        public WarehouseMaintenance()
        {
            InitializeComponent();
            Refresh();
        }

        private void Refresh()
        {
            WarehouseGrid.ItemsSource = WareHouseConnect.SearchWWarehouse(new TWWarehouse(), "0");
        }

        private void Open(TWWarehouse warehouse)
        {
            // ShowDialog blocks until the dialog closes, so Refresh runs only after the user has
            // finished there. Setting Owner to the main window keeps the dialog above it.
            new AddWareHouse(warehouse) { Owner = Application.Current.MainWindow }.ShowDialog();
            Refresh();
        }

        private void Add_Click(object sender, RoutedEventArgs e)
        {
            Open(new TWWarehouse());
        }

        private void Edit_Click(object sender, RoutedEventArgs e)
        {
            var warehouse = WarehouseGrid.SelectedItem as TWWarehouse;
            // With no row selected, Edit does nothing.
            if (warehouse != null)
            {
                Open(warehouse);
            }
        }
    }
}
