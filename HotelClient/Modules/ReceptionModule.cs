using Common;
using Reception.Bussiness;
using Reception.ViewModel;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace HotelClient.Modules
{
    /// <summary>
    /// 前台营业（086 Reception）：订单查询；交班查询的视图模型按名登记
    /// </summary>
    public class ReceptionModule : ClientModule
    {
        public ReceptionModule(IUnityContainer container, IRegionManager regionManager)
            : base(container, regionManager)
        {
        }

        public override void Initialize()
        {
            RegisterShared<ShiftAccountsQueryVm>("ShiftAccountsQueryVm");
            AddModuleTab<OrderInquiry>(Constants.QTYY);
        }
    }
}
