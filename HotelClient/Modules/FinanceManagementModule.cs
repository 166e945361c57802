/*
 * Adds the finance tab titled by Constants.CWGL; with a single screen its content is FinanceMain
 * itself.
 */
using Common;
using FinanceManagement.View;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace HotelClient.Modules
{
    /// <summary>
    /// 财务管理（014 FinanceManagement）：财务首页
    /// </summary>
    public class FinanceManagementModule : ClientModule
    {
        public FinanceManagementModule(IUnityContainer container, IRegionManager regionManager)
            : base(container, regionManager)
        {
        }

        public override void Initialize()
        {
            AddModuleTab<FinanceMain>(Constants.CWGL);
        }
    }
}
