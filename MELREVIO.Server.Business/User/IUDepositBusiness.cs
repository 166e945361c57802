/*
 * Declares the business contract for TUDeposit records: typed search, Hashtable-row query, and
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
    public interface IUDepositBusiness
    {
        List<TUDeposit> SearchUDeposit(TUDeposit uDeposit);
        IList<Hashtable> QueryUDeposit(TUDeposit uDeposit);
        bool DeleteUDeposit(TUDeposit uDeposit);
        bool UpdateUDeposit(TUDeposit uDeposit);
        bool SaveUDeposit(TUDeposit uDeposit);
    }
}
