/*
 * Empty class with only a constructor; unlike the shift view models it does not derive from
 * BaseViewModel.
 */
using Model;
using Model.HotelService;

using Common.ViewModelBase;

namespace Reports.ViewModel
{
    /// <summary>
    /// 房类经营分析报表
    /// </summary>
    public class ChamberBusinessAnalysisReportVM
    {
        public ChamberBusinessAnalysisReportVM() { }
    }
}
