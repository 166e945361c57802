/*
 * Maps THBlob searches, queries, deletes, updates and inserts onto named THBlobMap statements run
 * by the BaseDao helpers, passing the THBlob argument as the parameter object.
 */
using System.Collections.Generic;
using MELREVIO.Server.DataAccess.Hotel;
using MELREVIO.Server.Core.Common;
using MELREVIO.Server.Models;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Core.Common.Utils;
using System.Collections;

namespace MELREVIO.Server.DataAccess.Hotel.Impl
{
    public class HBlobDao : BaseDao, IHBlobDao
    {
        #region 查找
        public List<THBlob> SearchHBlob(THBlob hBlob)
        {
            // The cast throws InvalidCastException if the helper's result is not a List<THBlob>.
            return (List<THBlob>)ExecuteQueryForList<THBlob>("THBlobMap.SelectTHBlob", hBlob);
        }

        public IList<Hashtable> QueryHBlob(THBlob hBlob)
        {
            return ExecuteQueryForList<Hashtable>("THBlobMap.QueryTHBlob", hBlob);
        }
        #endregion

        #region 删除
        public bool DeleteHBlob(THBlob hBlob)
        {
            int count = ExecuteDelete("THBlobMap.DeleteTHBlob", hBlob);
            return Utils.inttobool(count);
        }
        #endregion

        #region 修改
        public bool UpdateHBlob(THBlob hBlob)
        {
            int count = ExecuteUpdate("THBlobMap.UpdateTHBlob", hBlob);
            return Utils.inttobool(count);
        }
        #endregion

        #region 保存
        public long SaveHBlob(THBlob hBlob)
        {
            // Unlike the Save methods of the other DAOs here, hands back the insert result itself
            // as a long rather than turning it into a bool.
            return (long)ExecuteInsert("THBlobMap.InsertTHBlob", hBlob);
        }
        #endregion
    }
}
