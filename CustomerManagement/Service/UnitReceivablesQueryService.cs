/*
 * Builds a THUnitAccount filter from the current hotel, the view model's unit name, a date range
 * and the Iselite flag, and sends it through the local-side hotel client. The query method uses
 * the current dates and paging, passes pList to its handler and can run an optional callback. The
 * export method uses BeginDate_old and EndDate_old with -1 paging and a handler built only from
 * the notify flag.
 */
using Model.HotelService;
using Model.ServiceConnect;
using System;

namespace CustomerManagement.Service
{
    /// <summary>
    /// 协议单位应收账款查询服务
    /// </summary>
    public class UnitReceivablesQueryService
    {
        /// <summary>
        /// 查询异步执行
        /// </summary>
        /// <param name="vm"></param>
        /// <param name="OtherHanleOne"></param>
        public static void QueryUnitReceivablesAccount(CustomerManagement.ViewModel.UnitReceivablesQueryViewModel vm, Action OtherHanleOne = null)
        {
            // The local-side client is used without any admin or version check, unlike
            // UnitMainService.
            THHotelService telClient = HotelConnect.GetHotelLocalSide();
            Model.HotelService.THUnitAccount _account = new Model.HotelService.THUnitAccount();
            _account.Hotel_code = Common.User.CurrentHotel;
            _account.Unit_name = vm.UnitName;
            _account._begin_date = vm.BeginDate;
            _account._end_date = vm.EndDate;
            _account.Unit_type = Common.User.Iselite;

            QueryHanlde handle = new QueryHanlde(vm.pList);
            handle.CustomErrorText = "点击刷新重新查询";
            // The callback is wrapped only when one is given, so a null Action is never invoked.
            if (OtherHanleOne != null)
            {
                handle.OtherOne += new EventHandler((s, e) =>
                {
                    OtherHanleOne();
                });
            }
            // The success handler is attached before the async call is issued.
            handle.SuccessHandle += new EventHandler(telClient.THGetUnitAccount_PCompleted);
            telClient.THGetUnitAccountAsync(_account, vm.pageIndex, vm.pageSize, handle);
        }

        /// <summary>
        /// 导出到excel
        /// </summary>
        /// <param name="vm"></param>
        public static void ExportCheckinList(CustomerManagement.ViewModel.UnitReceivablesQueryViewModel vm, bool isNotifyMsg = false)
        {
            THHotelService telClient = HotelConnect.GetHotelLocalSide();
            Model.HotelService.THUnitAccount _account = new Model.HotelService.THUnitAccount();
            _account.Hotel_code = Common.User.CurrentHotel;
            _account.Unit_name = vm.UnitName;
            // Export reads BeginDate_old and EndDate_old, not BeginDate and EndDate, so its dates
            // can differ from what the query method sends.
            _account._begin_date = vm.BeginDate_old;
            _account._end_date = vm.EndDate_old;
            _account.Unit_type = Common.User.Iselite;

            // Only the isNotifyMsg flag goes to this handler; no list is passed and no custom
            // error text is set.
            QueryHanlde handle = new QueryHanlde(isNotifyMsg);
            telClient.THGetUnitAccountAsync(_account, -1, -1, handle);
        }
    }
}
