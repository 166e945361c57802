/*
 * Declares the business contract for TSField records: typed search, Hashtable-row query, and
 * delete, update and save returning a bool.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Sms;

namespace MELREVIO.Server.Business.Sms
{
    /// <summary>
    /// 业务访问层接口
    /// </summary>
    public interface ISFieldBusiness
    {
        List<TSField> SearchSField(TSField sField);
        IList<Hashtable> QuerySField(TSField sField);
        bool DeleteSField(TSField sField);
        bool UpdateSField(TSField sField);
        bool SaveSField(TSField sField);
    }
}
