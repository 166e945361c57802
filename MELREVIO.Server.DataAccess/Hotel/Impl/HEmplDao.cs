/*
 * Runs THEmplMap statements for THEmpl records via BaseDao: two reads that differ only in result
 * shape, plus delete, update and insert calls that report their outcome as a bool.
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
    public class HEmplDao : BaseDao, IHEmplDao
    {
        #region 查找
        public List<THEmpl> SearchHEmpl(THEmpl hEmpl)
        {
            return (List<THEmpl>)ExecuteQueryForList<THEmpl>("THEmplMap.SelectTHEmpl", hEmpl);
        }

        public IList<Hashtable> QueryHEmpl(THEmpl hEmpl)
        {
            // Takes the same THEmpl argument as SearchHEmpl but runs QueryTHEmpl and returns
            // Hashtable items instead of THEmpl objects.
            return ExecuteQueryForList<Hashtable>("THEmplMap.QueryTHEmpl", hEmpl);
        }
        #endregion

        #region 删除
        public bool DeleteHEmpl(THEmpl hEmpl)
        {
            int count = ExecuteDelete("THEmplMap.DeleteTHEmpl", hEmpl);
            return Utils.inttobool(count);
        }
        #endregion

        #region 修改
        public bool UpdateHEmpl(THEmpl hEmpl)
        {
            // Utils.inttobool converts the count from ExecuteUpdate into the result, so the count
            // itself is not exposed.
            int count = ExecuteUpdate("THEmplMap.UpdateTHEmpl", hEmpl);
            return Utils.inttobool(count);
        }
        #endregion

        #region 保存
        public bool SaveHEmpl(THEmpl hEmpl)
        {
            long count = (long)ExecuteInsert("THEmplMap.InsertTHEmpl", hEmpl);
            return Utils.longtobool(count);
        }
        #endregion
    }
}
