/*
 * Registers GuestGoodsManagementVM as a named singleton, then adds a tab titled by Constants.KRGL
 * with GuestGoodsManagement and MainGuestView as sub-tabs.
 */
using Common;
using GuestInformation.View;
using GuestInformation.ViewModel;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace HotelClient.Modules
{
    /// <summary>
    /// 客人管理（015 GuestInformation）：客人物品管理，客人档案；其视图模型按名登记（视图经 ServiceLocator 取）
    /// </summary>
    public class GuestInformationModule : ClientModule
    {
        public GuestInformationModule(IUnityContainer container, IRegionManager regionManager)
            : base(container, regionManager)
        {
        }

        public override void Initialize()
        {
            RegisterShared<GuestGoodsManagementVM>("GuestGoodsManagementVM");
            AddModuleTab<GuestGoodsManagement>(Constants.KRGL);
            AddScreen<MainGuestView>("客人档案");
        }
    }
}
