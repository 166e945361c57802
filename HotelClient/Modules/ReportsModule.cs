/*
 * Adds the report tab titled by Constants.BBGL; its single screen ReportCenter is shown directly
 * without sub-tabs.
 */
using Common;
using Reception.Bussiness;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace HotelClient.Modules
{
    /// <summary>
    /// 报表中心（087 Reports）：报表目录（Reception 的 ReportCenter）
    /// </summary>
    public class ReportsModule : ClientModule
    {
        public ReportsModule(IUnityContainer container, IRegionManager regionManager)
            : base(container, regionManager)
        {
        }

        public override void Initialize()
        {
            AddModuleTab<ReportCenter>(Constants.BBGL);
        }
    }
}
