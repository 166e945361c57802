/*
 * Temporary-account screen: loads one page of order relations whose check-in state is RZZT5
 * through a background loader, and fills an order's bill or log details on demand. Construction
 * starts the first page query. QueryInfo sets SelectOrders and writes the chosen detail list onto
 * that order object itself, so the view reads the details from the selected item. IsBusy is set
 * before loading and cleared in the loader's completion callback.
 */
using Common;
using Common.Event;
using Common.ViewModelBase;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Model.HotelModels;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using System;
using System.Collections.ObjectModel;
using PageUtil = Model.HotelService.PageUtil;

namespace Reception.ViewModel
{
    /// <summary>
    /// 临时账（非在住客）：订单列表、账单/日志明细
    /// </summary>
    public class TemporaryAccVm : BaseViewModel
    {
        private IUnityContainer _unity;
        private IRegionManager _region;
        private DataPage<OrderRelaModel> _page;
        private ObservableCollection<OrderRelaModel> _ordersList;
        private OrderRelaModel _selectOrders;

        public TemporaryAccVm(IUnityContainer unity, IRegionManager region)
        {
            DisPlayName = "临时账";
            _unity = unity;
            _region = region;
            // The first page is loaded from the constructor using the shared paging constants.
            QueryUOrderRela(Constants.PageIndex, Constants.Pagesize);
        }

        /// <summary>分页数据</summary>
        public DataPage<OrderRelaModel> Page
        {
            // It is created lazily so that bindings never see null before the first query fills
            // it.
            get { return _page ?? (_page = new DataPage<OrderRelaModel>()); }
            set { _page = value; RaisePropertyChanged("Page"); }
        }

        /// <summary>临时账订单</summary>
        public ObservableCollection<OrderRelaModel> OrdersList
        {
            // This is also created lazily. After a successful query it is replaced by the page's
            // own list.
            get { return _ordersList ?? (_ordersList = new ObservableCollection<OrderRelaModel>()); }
            set { _ordersList = value; RaisePropertyChanged("OrdersList"); }
        }

        /// <summary>展开明细的订单</summary>
        public OrderRelaModel SelectOrders
        {
            get { return _selectOrders; }
            set { _selectOrders = value; RaisePropertyChanged("SelectOrders"); }
        }

        /// <summary>
        /// 查询临客（入住状态 RZZT5）订单
        /// </summary>
        public void QueryUOrderRela(int pageindex, int pagesize)
        {
            // IsBusy is set before the work starts. It is cleared by the callback passed as
            // LoadData's second argument.
            IsBusy = true;
            AsyncLoadData loadData = new AsyncLoadData();
            loadData.LoadData(() =>
            {
                try
                {
                    var rela = new TUOrderRela { _in_state = Constants.RZZT5 };
                    // Page is assigned first because OrdersList is read from it. Both setters
                    // raise change notification.
                    Page = UserConnect.QueryUOrderRelaPage(rela, new PageUtil { _pageIndex = pageindex, _pagesize = pagesize });
                    OrdersList = Page.List;
                }
                catch (Exception ex)
                {
                    // On failure the message goes to the console and the user sees the generic
                    // exception text. Page and OrdersList keep their previous values, because the
                    // assignments above were never reached.
                    Console.WriteLine(ex.Message);
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.EXCEPTION });
                }
            }, () => { IsBusy = false; });
        }

        /// <summary>
        /// 明细页：0 账单，1 日志
        /// </summary>
        public void QueryInfo(int index, OrderRelaModel itemOrderRela)
        {
            // A null item is ignored and the previous selection stays.
            if (itemOrderRela == null) return;
            SelectOrders = itemOrderRela;
            // An index other than 0 or 1 only changes SelectOrders and loads nothing.
            switch (index)
            {
                case 0:
                    // For the bill tab, accounts are matched by order number and relation code.
                    // The "#" argument is passed through unchanged.
                    SelectOrders.ThAccountsList = HotelConnect.SearchHAccountsAndBalance(
                        new Model.HotelService.THAccounts { _no = SelectOrders._order_no, _rela_code = SelectOrders._rela_code }, "#").List;
                    break;
                case 1:
                    // Logs are copied into an ObservableCollection of object. A null page or list
                    // leaves the order with an empty collection rather than null.
                    var logs = new ObservableCollection<object>();
                    var page = UserConnect.SearchUCheckInLog(new TUCheckInLog { _order_no = SelectOrders._order_no }, null);
                    if (page != null && page.List != null)
                    {
                        foreach (var log in page.List) logs.Add(log);
                    }
                    SelectOrders.TuCheckInLogList = logs;
                    break;
            }
        }
    }
}
