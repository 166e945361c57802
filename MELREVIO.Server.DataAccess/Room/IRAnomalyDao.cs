using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Room;

namespace MELREVIO.Server.DataAccess.Room
{
    /// <summary>
    /// Data access for TRAnomaly records. Save returns a long, not a bool, while delete and update
    /// still return bool.
    /// </summary>
    public interface IRAnomalyDao
    {
        /// <summary>
        ///  异常报告List查询
        /// </summary>
        /// <param name="rAnomaly"></param>
        /// <returns></returns>
        List<TRAnomaly> SearchRAnomaly(TRAnomaly rAnomaly);

        /// <summary>
        /// 异常报告Hashtable查询
        /// </summary>
        /// <param name="rAnomaly"></param>
        /// <returns></returns>
        IList<Hashtable> QueryRAnomaly(TRAnomaly rAnomaly);

        /// <summary>
        /// 删除
        /// </summary>
        bool DeleteRAnomaly(TRAnomaly rAnomaly);

        /// <summary>
        /// 修改
        /// </summary>
        bool UpdateRAnomaly(TRAnomaly rAnomaly);

        /// <summary>
        /// 保存
        /// </summary>
        long SaveRAnomaly(TRAnomaly rAnomaly);
    }
}
