/*
 * Empty class with only a constructor and no base view model, so it raises no change
 * notifications.
 */
using Model;
using Model.HotelService;

using Common.ViewModelBase;

namespace Reports.ViewModel
{
    /// <summary>
    /// 应收账明细报表
    /// </summary>
    public class DailyReceiveableDetailReportVM
    {
        public DailyReceiveableDetailReportVM() { }
    }
}
