/*
 * Adds one tab whose content is BreakfastManagement itself, since ModuleTab shows a single screen
 * without sub-tabs.
 */
using CheckIn.View;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace HotelClient.Modules
{
    /// <summary>
    /// 入住（002 CheckIn）：早餐管理（入住、联房等窗口由前台与房态图打开）
    /// </summary>
    public class CheckInModule : ClientModule
    {
        public CheckInModule(IUnityContainer container, IRegionManager regionManager)
            : base(container, regionManager)
        {
        }

        public override void Initialize()
        {
            AddModuleTab<BreakfastManagement>("早餐管理");
        }
    }
}
