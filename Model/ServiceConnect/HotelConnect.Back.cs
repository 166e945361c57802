/*
 * Wraps hotel service operations for payment methods, shifts and business statistics; each one is
 * a single ServiceChannel.Call to the "HotelService" endpoint through its contract interface.
 * Array replies become lists or observable collections, and a null reply is first replaced by an
 * empty array. The year and month queries go through FirstColumn, which keeps only the first value
 * of each returned row as a string. The paged unit-account query hands the service's page straight
 * to DataPage<AClearingModel>.From.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Model.HotelModels;
using Model.HotelService;
using Model.UserModels;

namespace Model.ServiceConnect
{
    /// <summary>
    /// 酒店服务（HotelService）：后台维护模块（001）的支付方式维护，财务（014）的班次，报表（087）的营业统计
    /// </summary>
    public static partial class HotelConnect
    {
        /// <summary>
        /// 新增或修改支付方式，返回服务的结果码（Constants.ERROR0 失败、ERROR2 已存在…）
        /// </summary>
        public static string UpdateorAddHSettlement(THSettlement settlement)
        {
            return ServiceChannel.Call<IHSettlementService, string>("HotelService", c => c.UpdateorAddHSettlement(settlement));
        }

        public static string DeleteHSettlement(THSettlement settlement)
        {
            return ServiceChannel.Call<IHSettlementService, string>("HotelService", c => c.DeleteHSettlement(settlement));
        }

        /// <summary>
        /// 时间段内的班次
        /// </summary>
        public static List<THShift> SelectHShiftByTime(THShift shift)
        {
            // A null reply becomes an empty list, so callers can enumerate the result without a
            // null check.
            return (ServiceChannel.Call<IHShiftService, THShift[]>("HotelService", c => c.SelectHShiftByTime(shift)) ?? new THShift[0]).ToList();
        }

        /// <summary>
        /// 有营业数据的年份（每行一列）
        /// </summary>
        public static ObservableCollection<string> SelectAllYear()
        {
            return FirstColumn(ServiceChannel.Call<IHBusinessService, Dictionary<object, object>[]>("HotelService", c => c.SelectAllYear()));
        }

        /// <summary>
        /// 有营业数据的月份（每行一列）
        /// </summary>
        public static ObservableCollection<string> SelectAllMonth()
        {
            return FirstColumn(ServiceChannel.Call<IHBusinessService, Dictionary<object, object>[]>("HotelService", c => c.SelectAllMonth()));
        }

        /// <summary>
        /// A null rows argument gives an empty collection. For each row only the first value is
        /// read, whatever its key. A row that is empty, or whose first value is null or DBNull, is
        /// dropped. The rest are formatted with the invariant culture, so an int 12 becomes "12"
        /// whatever the client's locale is.
        /// </summary>
        private static ObservableCollection<string> FirstColumn(IEnumerable<Dictionary<object, object>> rows)
        {
            return new ObservableCollection<string>((rows ?? Enumerable.Empty<Dictionary<object, object>>())
                .Select(r => r.Values.FirstOrDefault()).Where(v => v != null && !(v is System.DBNull))
                .Select(v => System.Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// 按月汇总的全年营业额
        /// </summary>
        public static List<THBusiness> QuerySumBusinessForYear(THBusiness business)
        {
            return (ServiceChannel.Call<IHBusinessService, THBusiness[]>("HotelService", c => c.QuerySumBusinessForYear(business)) ?? new THBusiness[0]).ToList();
        }

        /// <summary>
        /// 单位挂账（结算）分页，行转为 AClearingModel
        /// </summary>
        public static DataPage<AClearingModel> QueryHUnitAccountPage(Dictionary<object, object> condition, PageUtil pageUtil)
        {
            // QueryHUnitAccountPageForUnit calls the same service operation but maps the rows to
            // UnitAccountQueryModel instead.
            return DataPage<AClearingModel>.From(ServiceChannel.Call<IHUnitAccountService, PageOfArrayOfKeyValueOfanyTypeanyTypeuHEDJ7Dj>("HotelService", c => c.QueryHUnitAccountPage(condition, pageUtil)));
        }
    }
}
