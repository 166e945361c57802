using Common;
using CustomerManagement.View;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace HotelClient.Modules
{
    /// <summary>
    /// 协议单位（004 CustomerManagement）：单位维护
    /// </summary>
    public class CustomerManagementModule : ClientModule
    {
        public CustomerManagementModule(IUnityContainer container, IRegionManager regionManager)
            : base(container, regionManager)
        {
        }

        public override void Initialize()
        {
            AddModuleTab<UnitMainView>(Constants.LSDW);
        }
    }
}
