/*
 * Both methods pick a hotel service client the same way, then start an asynchronous unit query
 * through it. The client is built from the non-link hotel address when the user is an admin and
 * either the build is not the linked-hotel version or the TKZY0031 permission check fails;
 * otherwise the shared client-side client is used. QueryUnitInfo sends the view model's name, code
 * and paging with a handler tied to RList, and ExportUnitInfo sends the same filters with paging
 * set to -1.
 */
using CustomerManagement.ViewModel;
using Model.HotelService;
using Model.ServiceConnect;
using System;
using System.Windows;

namespace CustomerManagement.Service
{
    public static class UnitMainService
    {


        public static void QueryUnitInfo(UnitMainViewModel _vm)
        {
            THHotelService _thhotel;

            // The && applies to the whole OR group, so a non-admin always gets the client-side
            // connection, whatever the version or permission.
            if ((!Model.ServiceConnect.HotelConnect.IsLinkHotelVesion()
               || !Common.User.VerifyRolePerm(Common.Constants.TKZY0031)) && Common.User.IsAdmin)
            {
                _thhotel = new THHotelService(HotelConnect.GetNonLinkHotelUri());
            }
            else
            {
                _thhotel = HotelConnect.GetHotelCilentSide();
            }

            // Old rows are cleared before the new request so the list never mixes results from
            // different pages or filters.
            _vm.RList.Clear();
            QueryHanlde handle = new QueryHanlde(_vm.RList);
            handle.CustomErrorText = "点击刷新重新查询";
            handle.OtherOne += new EventHandler((s, e) =>
            {
                _vm.ComprehensivelyEnabledSetting();
            });
            // The service's row-count completion method is attached before the async call starts,
            // so the handler already holds it when the result comes back.
            handle.SuccessHandle += new EventHandler(_thhotel.QueryUnit_RowCountCompleted);
            _thhotel.QueryUnitAsync(_vm.Name, _vm.Code, (Common.User.Iselite) , _vm.pageindex, _vm.pagesize, handle);
        }



        public static void ExportUnitInfo(UnitMainViewModel _vm)
        {
            THHotelService _thhotel;

            if ((!Model.ServiceConnect.HotelConnect.IsLinkHotelVesion()
                || !Common.User.VerifyRolePerm(Common.Constants.TKZY0031)) && Common.User.IsAdmin)
            {
                _thhotel = new THHotelService(HotelConnect.GetNonLinkHotelUri());
            }
            else
            {
                _thhotel = HotelConnect.GetHotelCilentSide();
            }

            // No list is given to this handler, so the export does not fill RList.
            QueryHanlde handle = new QueryHanlde();
            handle.IsShowCompletedPrompt = false;
            handle.CustomErrorText = "导出失败。";
            // Plain assignment is used here; on this new handler it has the same effect as adding.
            handle.OtherOne = new EventHandler((s, e) =>
            {
                MessageBox.Show("导出成功，路径：" + Model.ConfigManager.Configuration.DownloadPath + "");
            });
            // Both paging arguments are -1 here instead of the view model's page index and page
            // size.
            _thhotel.QueryUnitAsync(_vm.Name, _vm.Code, Common.User.Iselite, -1, -1, handle);
        }


    }
}
