/*
 * Adds the agreement-unit tab titled by Constants.LSDW. UnitMainView comes first, followed by ten
 * more screens. With eleven screens the tab holds a nested TabControl, ordered as the calls below.
 */
using Common;
using CustomerManagement.View;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace HotelClient.Modules
{
    /// <summary>
    /// 协议单位（004 CustomerManagement）：单位维护，单位账户、账务处理、账务查询、应收账款，中介维护、返佣、账户、账务查询、收款查询，OTA 账务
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
            AddScreen<UnitAccountBookView>("单位账户");
            AddScreen<UnitAccountPrcessView>("单位账务处理");
            AddScreen<UnitAccountQueryView>("单位账务查询");
            AddScreen<UnitReceivablesQuery>("单位应收账款");
            // The intermediary screens follow the unit screens; sub-tab order is call order.
            AddScreen<IntermediaryView>("中介信息维护");
            AddScreen<IntermediaryRakeBackView>("中介返佣查询");
            AddScreen<MediAccountBookView>("中介账户");
            AddScreen<IntermediaryAccountQueryView>("中介账务查询");
            AddScreen<IntermediarReceivablesQuery>("中介收款查询");
            AddScreen<OTAAccountPrcessView>("OTA账务处理");
        }
    }
}
