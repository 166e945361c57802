/*
 * Forwards TUDeposit models to the TUDepositMap statements for search, Hashtable-row query,
 * delete, update and insert, all executed by inherited BaseDao methods. Writes report their
 * outcome as a bool converted from the returned count.
 */
using System.Collections.Generic;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Models.User;
using System.Collections;
using MELREVIO.Server.Core.Common.Utils;

namespace MELREVIO.Server.DataAccess.User.Impl
{
    public class UDepositDao : BaseDao, IUDepositDao
    {
        public List<TUDeposit> SearchUDeposit(TUDeposit uDeposit)
        {
            // No paging parameter exists here, so every row SelectTUDeposit matches is loaded at
            // once.
            return (List<TUDeposit>)ExecuteQueryForList<TUDeposit>("TUDepositMap.SelectTUDeposit",
            uDeposit);
        }

        public IList<Hashtable> QueryUDeposit(TUDeposit uDeposit)
        {
            return ExecuteQueryForList<Hashtable>("TUDepositMap.QueryTUDeposit", uDeposit);
        }

        public bool DeleteUDeposit(TUDeposit uDeposit)
        {
            int count = ExecuteDelete("TUDepositMap.DeleteTUDeposit", uDeposit);
            return Utils.inttobool(count);
        }

        public bool UpdateUDeposit(TUDeposit uDeposit)
        {
            int count = ExecuteUpdate("TUDepositMap.UpdateTUDeposit", uDeposit);
            return Utils.inttobool(count);
        }

        public bool SaveUDeposit(TUDeposit uDeposit)
        {
            long count = (long)ExecuteInsert("TUDepositMap.InsertTUDeposit", uDeposit);
            return Utils.longtobool(count);
        }
    }
}
