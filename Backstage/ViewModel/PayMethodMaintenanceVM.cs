/*
 * Backs the payment method list. The constructor loads the list, and each load replaces it as a
 * whole and raises a property change. Deleting asks for confirmation, calls the hotel service,
 * shows the reply and reloads.
 */
using System.Collections.ObjectModel;
using Common;
using Common.Event;
using Common.ShowWindow;
using Common.ViewModelBase;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Model.HotelService;
using Model.ServiceConnect;

namespace Backstage.ViewModel
{
    /// <summary>
    /// 支付方式维护
    /// </summary>
    public class PayMethodMaintenanceVM : BaseViewModel
    {
        private readonly IUnityContainer _container;
        private readonly IRegionManager _regionManager;

        public PayMethodMaintenanceVM(IUnityContainer container, IRegionManager regionManager)
        {
            _container = container;
            _regionManager = regionManager;
            Refresh();
        }

        private ObservableCollection<THSettlement> _payMethodList;
        /// <summary>
        /// 支付方式列表
        /// </summary>
        public ObservableCollection<THSettlement> PayMethodList
        {
            // Creates an empty list when none is set, so a null from the service still binds as an
            // empty list.
            get { return _payMethodList ?? (_payMethodList = new ObservableCollection<THSettlement>()); }
            set
            {
                _payMethodList = value;
                RaisePropertyChanged("PayMethodList");
            }
        }

        public void Refresh()
        {
            // An empty THSettlement is passed as the search filter.
            PayMethodList = HotelConnect.SearchHSettlement(new THSettlement());
        }

        /// <summary>
        /// 删除支付方式（已记账使用的不能删）
        /// </summary>
        public void ExcuteDelCommand(THSettlement pay)
        {
            // Anything other than an explicit yes, including closing the box, cancels the delete.
            if (UMessageBox.Show(Constants.TOOLTIPTITLE, Constants.TOOLTIPDEL) != true)
            {
                return;
            }
            string result = HotelConnect.DeleteHSettlement(pay);
            // ERROR2 is shown as the ERROR8 message and any other reply as returned. The list
            // reloads whether or not the delete succeeded.
            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = result == Constants.ERROR2 ? Constants.ERROR8 : result });
            Refresh();
        }
    }

    /// <summary>
    /// 客人控制设置
    /// </summary>
    public class GuestControlSettingVM : BaseViewModel
    {
    }

    /// <summary>
    /// 智慧物联页
    /// </summary>
    public class WisdomWulianVM : BaseViewModel
    {
    }
}
