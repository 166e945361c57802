/*
 * Wraps the TUMaleModelMap statements for TUMaleModel records: typed search, Hashtable-row query,
 * delete, update and insert. Each call passes the model as the parameter to a BaseDao method, and
 * each write returns a bool converted from its result.
 */
using System.Collections.Generic;
using MELREVIO.Server.Core.DataAccess.Impl;
using System.Collections;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.DataAccess.User;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.DataAccess.User.Impl
{
    public class UMaleModelDao : BaseDao, IUMaleModelDao
    {
        public List<TUMaleModel> SearchUMaleModel(TUMaleModel uMaleModel)
        {
            // The full result is returned with no paging and is cast to List<TUMaleModel>.
            return (List<TUMaleModel>)ExecuteQueryForList<TUMaleModel>("TUMaleModelMap.SelectTUMaleModel",
            uMaleModel);
        }

        public IList<Hashtable> QueryUMaleModel(TUMaleModel uMaleModel)
        {
            return ExecuteQueryForList<Hashtable>("TUMaleModelMap.QueryTUMaleModel", uMaleModel);
        }

        public bool DeleteUMaleModel(TUMaleModel uMaleModel)
        {
            int count = ExecuteDelete("TUMaleModelMap.DeleteTUMaleModel", uMaleModel);
            return Utils.inttobool(count);
        }

        public bool UpdateUMaleModel(TUMaleModel uMaleModel)
        {
            int count = ExecuteUpdate("TUMaleModelMap.UpdateTUMaleModel", uMaleModel);
            return Utils.inttobool(count);
        }

        public bool SaveUMaleModel(TUMaleModel uMaleModel)
        {
            long count = (long)ExecuteInsert("TUMaleModelMap.InsertTUMaleModel", uMaleModel);
            return Utils.longtobool(count);
        }
    }
}
