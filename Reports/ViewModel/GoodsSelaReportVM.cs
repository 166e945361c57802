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
    /// 商品销售报表
    /// </summary>
    public class GoodsSelaReportVm
    {
        public GoodsSelaReportVm() { }
    }
}
