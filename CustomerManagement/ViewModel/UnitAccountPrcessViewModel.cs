using System.Collections.ObjectModel;
using System.Linq;
using Common;
using Common.ViewModelBase;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Model.HotelModels;
using Model.HotelService;
using Model.ServiceConnect;
using Model.UserService;

namespace CustomerManagement.ViewModel
{
    /// <summary>
    /// 协议单位账务处理：分页列出协议单位；选项卡 0 为未结的财务应收，1 为全部挂账消费
    /// </summary>
    public class UnitAccountPrcessViewModel : BaseViewModel
    {
        private UnitAccountModel _currentUnit;
        private int _tabIndex;

        public UnitAccountPrcessViewModel(IUnityContainer unity, IRegionManager region)
        {
            // Only the first page of units is loaded here; ItemList stays empty until RefreshItem
            // picks a unit and a tab.
            Refresh(Constants.PageIndex, Constants.Pagesize);
        }

        /// <summary>当前选项卡的页码</summary>
        public int pageIndex = Constants.PageIndex;

        private ObservableCollection<UnitAccountModel> _unitAccountList = new ObservableCollection<UnitAccountModel>();
        public ObservableCollection<UnitAccountModel> UnitAccountList
        {
            get { return _unitAccountList; }
            set { _unitAccountList = value; RaisePropertyChanged("UnitAccountList"); }
        }

        private ObservableCollection<THUnitAccount> _itemList = new ObservableCollection<THUnitAccount>();
        /// <summary>当前单位、当前选项卡、当前页的挂账</summary>
        public ObservableCollection<THUnitAccount> ItemList
        {
            get { return _itemList; }
            set { _itemList = value; RaisePropertyChanged("ItemList"); }
        }

        private bool _isBusy;
        /// <summary>置为 true 时按当前单位、选项卡、页码加载挂账</summary>
        public bool IsBusyThis
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                RaisePropertyChanged("IsBusyThis");
                // Only a true value loads. The nested set to false re-enters this setter once,
                // raises the change and stops there.
                if (_isBusy)
                {
                    LoadItems();
                    IsBusyThis = false;
                }
            }
        }

        public void Refresh(int pageindex, int pagesize)
        {
            var page = UserConnect.SearchUProtocolUnitPage(new TUProtocolUnit(), new PageUtil { _pageIndex = pageindex, _pagesize = pagesize }, false);
            // Each unit is matched to its UMedi record by archive number and hotel, with customer
            // type 0. SingleOrDefault throws if more than one record matches. With no match, a
            // model is built from the unit's own archive number and name.
            UnitAccountList = new ObservableCollection<UnitAccountModel>(page.List.Select(u => UserConnect.QueryUMedi(new TUMedi { _medi_code = u._archives_no, _hotel_code = u._hotel_code, _custom_type = 0 }).SingleOrDefault() ?? new UnitAccountModel { _archives_no = u._archives_no, _unit_name = u._name, _custom_type = 0 }));
        }

        public void RefreshItem(UnitAccountModel unit, int tabIndex)
        {
            _currentUnit = unit;
            _tabIndex = tabIndex;
            // Setting IsBusyThis to true runs LoadItems synchronously and then resets the flag to
            // false.
            IsBusyThis = true;
        }

        private void LoadItems()
        {
            if (_currentUnit == null)
            {
                return;
            }
            var query = new THUnitAccount { _custom_acc = _currentUnit._archives_no, _custom_type = _currentUnit._custom_type };
            // Tab 0 is limited to unsettled records (_is_settle 0). Any other tab leaves the field
            // unset, so both settled and unsettled records come back.
            if (_tabIndex == 0)
            {
                query._is_settle = 0;
            }
            // The search returns every match, and paging is done here in memory using the shared
            // pageIndex.
            ItemList = new ObservableCollection<THUnitAccount>(PageOf(HotelConnect.SearchHUnitAccount(query), pageIndex, Constants.Pagesize));
        }

        /// <summary>
        /// 第 index 页（从 1 起）的记录
        /// </summary>
        public static System.Collections.Generic.IEnumerable<T> PageOf<T>(System.Collections.Generic.IEnumerable<T> all, int index, int size)
        {
            // Page numbers below 1 count as page 1. Example: index 3, size 20 skips 40 records and
            // takes the next 20.
            return all.Skip((System.Math.Max(index, 1) - 1) * size).Take(size);
        }
    }
}
