/*
 * Defines access to THShift records. Reads come in three forms: a search paged by a PageUtil, a
 * time-based selection through SelectHShiftByTime, and Hashtable rows from QueryHShift. Writes
 * take the model and return a bool. A region kept for the qly callers adds three queries that take
 * a Hashtable of parameters and return Hashtable rows.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;
using System.Collections;
using MELREVIO.Server.Models.Utils;
namespace MELREVIO.Server.DataAccess.Hotel
{
    public interface IHShiftDao

    {
        List<THShift> SearchHShift(THShift hShift, PageUtil pageUtil);
        List<THShift> SelectHShiftByTime(THShift hShift);
        IList<Hashtable> QueryHShift(THShift hShift);
        bool DeleteHShift(THShift hShift);
        bool UpdateHShift(THShift hShift);
        bool SaveHShift(THShift hShift);
        # region 清理员使用的dao，请不要删除
        /// <summary>
        /// 清理员查询现金
        /// </summary>
        /// <param name="hShift">外界传进来的现金信息</param>
        /// <returns>hashtable方便取值</returns>
        IList<Hashtable> SelectXjShift_qly(Hashtable hShift);
        /// <summary>
        /// 清理员查询应收金额
        /// </summary>
        /// <param name="hShift">外界传进来的现金信息</param>
        /// <returns>hashtable方便取值</returns>
        IList<Hashtable> SelectYsShift_qly(Hashtable hShift);
        /// <summary>
        /// 清理员查询实收金额
        /// </summary>
        /// <param name="hShift">外界传进来的现金信息</param>
        /// <returns>hashtable方便取值</returns>
        IList<Hashtable> SelectSsShift_qly(Hashtable hShift);
        #endregion
    }
}
