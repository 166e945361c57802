using Common;
using DepotManagement.View;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace HotelClient.Modules
{
    /// <summary>
    /// 库存管理（005 DepotManagement）：商品维护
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
            AddScreen<PutInStock>("入库");
            AddScreen<CheckStore>("出库/盘点");
            AddScreen<Allot>("调拨");
            AddScreen<LossOver>("报损报溢");
            AddScreen<InventoryWarningReport>("库存预警");
        }
    }
}
