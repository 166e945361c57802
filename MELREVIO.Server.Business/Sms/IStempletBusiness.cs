/*
 * Declares the business contract for TSTemplet records: typed search, Hashtable-row query, and
 * bool-returning delete, update and save.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Sms;

namespace MELREVIO.Server.Business.Sms
{
    /// <summary>
    /// 业务访问层接口
    /// </summary>
    public interface IStempletBusiness
    {
        List<TSTemplet> SearchSTemplet(TSTemplet sTemplet);
        IList<Hashtable> QuerySTemplet(TSTemplet sTemplet);
        bool DeleteSTemplet(TSTemplet sTemplet);
        bool UpdateSTemplet(TSTemplet sTemplet);
        bool SaveSTemplet(TSTemplet sTemplet);
    }
}
