/*
 * Registers three view models as named singletons, then a tab with CheckInStandardView and
 * HourStandardView as sub-tabs in that order.
 */
using CheckInStandard.View;
using CheckInStandard.ViewModel;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace HotelClient.Modules
{
    /// <summary>
    /// 入住标准（003 CheckInStandard）：入住标准，钟点房标准；新增标准、钟点房设置子窗口区域里的视图模型按名登记
    /// </summary>
    public class CheckInStandardModule : ClientModule
    {
        public CheckInStandardModule(IUnityContainer container, IRegionManager regionManager)
            : base(container, regionManager)
        {
        }

        public override void Initialize()
        {
            // Lookups must use these exact strings; an unnamed resolve gets a separate instance.
            RegisterShared<AddOrdinaryVm>("AddOrdinaryVm");
            RegisterShared<AddHourVm>("AddHourVm");
            RegisterShared<HourSettingVm>("HourSettingVm");
            AddModuleTab<CheckInStandardView>("入住标准");
            AddScreen<HourStandardView>("钟点房标准");
        }
    }
}
