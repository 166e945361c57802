/*
 * Runs THObjBlobMap statements for THObjBlob records through BaseDao, one per operation, passing
 * the THObjBlob argument straight through as the parameter. Reads return either typed objects or
 * Hashtable items, and writes come back as bools from the Utils conversion helpers.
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
    public class HObjBlobDao : BaseDao, IHObjBlobDao
    {
        #region 查找
        public List<THObjBlob> SearchHObjBlob(THObjBlob hObjBlob)
        {
            // The explicit cast throws InvalidCastException if the helper's result is not a
            // List<THObjBlob>.
            return (List<THObjBlob>)ExecuteQueryForList<THObjBlob>("THObjBlobMap.SelectTHObjBlob", hObjBlob);
        }

        public IList<Hashtable> QueryHObjBlob(THObjBlob hObjBlob)
        {
            return ExecuteQueryForList<Hashtable>("THObjBlobMap.QueryTHObjBlob", hObjBlob);
        }
        #endregion

        #region 删除
        public bool DeleteHObjBlob(THObjBlob hObjBlob)
        {
            int count = ExecuteDelete("THObjBlobMap.DeleteTHObjBlob", hObjBlob);
            return Utils.inttobool(count);

        }
        #endregion

        #region 修改
        public bool UpdateHObjBlob(THObjBlob hObjBlob)
        {
            int count = ExecuteUpdate("THObjBlobMap.UpdateTHObjBlob", hObjBlob);
            return Utils.inttobool(count);
        }
        #endregion

        #region 保存
        public bool SaveHObjBlob(THObjBlob hObjBlob)
        {
            // The insert result is cast to long before Utils.longtobool turns it into the returned
            // flag.
            long count = (long)ExecuteInsert("THObjBlobMap.InsertTHObjBlob", hObjBlob);
            return Utils.longtobool(count);
        }
        #endregion
    }
}
