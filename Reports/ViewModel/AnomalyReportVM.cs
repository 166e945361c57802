/*
 * Empty view model for the anomaly report, adding nothing to BaseViewModel.
 */
using Common.ViewModelBase;
using Model;
using Model.HotelService;

namespace Reports.ViewModel
{
    /// <summary>
    /// 账目差异表
    /// </summary>
    public class AnomalyReportVM : BaseViewModel
    {
        public AnomalyReportVM()
        { }
    }
}
