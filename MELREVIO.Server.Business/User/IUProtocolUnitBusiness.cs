using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.NewModel.Hotel;

namespace MELREVIO.Server.Business.User
{
    /// <summary>
    /// Negotiated unit operations. Several search variants share the same argument and result type,
    /// so which one is called decides the result, not the types.
    /// </summary>
    public interface IUProtocolUnitBusiness
    {
        /// <summary>
        /// 根据条件查询协议单位信息
        /// </summary>
        /// <param name="uAccount"></param>
        /// <returns></returns>
        List<TUProtocolUnit> SearchUProtocolUnit(TUProtocolUnit uProtocolUnit);

        /// <summary>
        /// Same signature shape as SearchUProtocolUnit.
        /// </summary>
        List<TUProtocolUnit> SearchUProtocolUnitNew(TUProtocolUnit uProtocolUnit);

        /// <summary>
        /// Again the same argument and result type as SearchUProtocolUnit.
        /// </summary>
        List<TUProtocolUnit> SearchUProtocolUnit_third(TUProtocolUnit uProtocolUnit);

        /// <summary>
        /// 根据表名查询协议单位信息
        /// </summary>
        /// <param name="uAccount"></param>
        /// <returns></returns>
        IList<Hashtable> QueryUProtocolUnit(TUProtocolUnit uProtocolUnit);
        
        /// <summary>
        /// Returns Hashtable rows, like QueryUProtocolUnit.
        /// </summary>
        IList<Hashtable> QueryUProtocolUnitFeat(TUProtocolUnit uProtocolUnit);

        /// <summary>
        /// Takes a PageUtil but returns typed entities, unlike the Hashtable-returning Query
        /// members.
        /// </summary>
        List<TUProtocolUnit> SearchUProtocolUnitPage(TUProtocolUnit uProtocolUnit, PageUtil pageUtil);

        /// <summary>
        /// 删除协议单位信息
        /// </summary>
        /// <param name="uProtocolUnit"></param>
        /// <returns></returns>
        bool DeleteUProtocolUnit(TUProtocolUnit uProtocolUnit);

        /// <summary>
        /// 更新协议单位信息
        /// </summary>
        /// <param name="uProtocolUnit"></param>
        /// <returns></returns>
        bool UpdateUProtocolUnit(TUProtocolUnit uProtocolUnit);

        /// <summary>
        /// 添加协议单位信息
        /// </summary>
        /// <param name="uProtocolUnit"></param>
        /// <returns></returns> 
        bool SaveUProtocolUnit(TUProtocolUnit uProtocolUnit);

        /// <summary>
        /// 统计业绩
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        IList<UnitPerformanceTotal> SelectUnitPerformanceTotal(TUProtocolUnit hAccounts);
    }
}
