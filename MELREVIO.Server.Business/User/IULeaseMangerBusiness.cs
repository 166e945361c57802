/*
 * Declares the business contract for TULeaseManger records, pairing a typed search with a
 * Hashtable-row query and offering delete, update and save calls that each return a bool.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.User;

namespace MELREVIO.Server.Business.User
{
    /// <summary>
    /// 业务访问层接口
    /// </summary>
    public interface IULeaseMangerBusiness
    {
        List<TULeaseManger> SearchULeaseManger(TULeaseManger uLeaseManger);
        IList<Hashtable> QueryULeaseManger(TULeaseManger uLeaseManger);
        bool DeleteULeaseManger(TULeaseManger uLeaseManger);
        bool UpdateULeaseManger(TULeaseManger uLeaseManger);
        bool SaveULeaseManger(TULeaseManger uLeaseManger);
    }
}
