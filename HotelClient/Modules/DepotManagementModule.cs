/*
 * Adds the stock tab titled by Constants.KCGL. ProductMaintenance comes first, followed by eleven
 * screens. With twelve screens the content is a nested TabControl whose sub-tabs follow the call
 * order below.
 */
using Common;
using DepotManagement.View;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace HotelClient.Modules
{
    /// <summary>
    /// 库存管理（005 DepotManagement）：商品维护，仓库，入库，出库/盘点，调拨，报损报溢，库存预警，供应商，银行账户，往来账务，利润统计，应付欠款
    /// </summary>
    public class DepotManagementModule : ClientModule
    {
        public DepotManagementModule(IUnityContainer container, IRegionManager regionManager)
            : base(container, regionManager)
        {
        }

        public override void Initialize()
        {
            AddModuleTab<ProductMaintenance>(Constants.KCGL);
            // Each view is resolved only when its sub-tab is first selected.
            AddScreen<WarehouseMaintenance>("仓库");
            AddScreen<PutInStock>("入库");
            AddScreen<CheckStore>("出库/盘点");
            AddScreen<Allot>("调拨");
            AddScreen<LossOver>("报损报溢");
            AddScreen<InventoryWarningReport>("库存预警");
            AddScreen<SupplierMaintenance>("供应商");
            AddScreen<AccountMaintenance>("银行账户");
            AddScreen<CurrentAccountDetail>("往来账务");
            AddScreen<ProfitStatisticsReport>("利润统计");
            AddScreen<OutstandingPayablesReport>("应付欠款");
        }
    }
}
