/*
 * Declares the business contract for TUMalePay records: typed search, Hashtable-row query, and
 * delete, update and save returning a bool.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.User;

namespace MELREVIO.Server.Business.User
{
    /// <summary>
    /// 业务访问层接口
    /// </summary>
    public interface IUMalePayBusiness
    {
        List<TUMalePay> SearchUMalePay(TUMalePay uMalePay);
        IList<Hashtable> QueryUMalePay(TUMalePay uMalePay);
        bool DeleteUMalePay(TUMalePay uMalePay);
        bool UpdateUMalePay(TUMalePay uMalePay);
        bool SaveUMalePay(TUMalePay uMalePay);
    }
}
