/*
 * Registers the back-office module. DataInitViewModel is registered as a named singleton before
 * the views that may resolve it. A tab titled by Constants.HTPZ shows HotelInfoMaintenance first,
 * followed by five screens in call order. A last sub-tab holds a button that opens
 * GuestControlSetting as a dialog.
 */
using Backstage.View;
using Backstage.ViewModel;
using Common;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace HotelClient.Modules
{
    /// <summary>
    /// 后台配置（001 Backstage）：酒店信息维护，付款方式维护，智慧物联，操作员|权限维护，角色维护，数据初始化，客控设置窗口；数据初始化的视图模型另按名登记
    /// </summary>
    public class BackstageModule : ClientModule
    {
        public BackstageModule(IUnityContainer container, IRegionManager regionManager)
            : base(container, regionManager)
        {
        }

        public override void Initialize()
        {
            RegisterShared<DataInitViewModel>("DataInitViewModel");
            AddModuleTab<HotelInfoMaintenance>(Constants.HTPZ);
            AddScreen<PayMethodMaintenance>("付款方式维护");
            AddScreen<WisdomWulian>("智慧物联");
            AddScreen<OperatorRightsMaintenance>("操作员|权限维护");
            AddScreen<LinkRoleMaintain>("角色维护");
            AddScreen<DataInitView>("数据初始化");
            AddWindow<GuestControlSetting>("客控设置");
        }
    }
}
