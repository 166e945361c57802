/*
 * Runs THStandardMap statements for THStandard records through BaseDao. Unlike the other DAOs here
 * it has no Hashtable reads: Search and Query both return typed THStandard lists and differ only
 * in the select statement they run.
 */
using System.Collections.Generic;
using MELREVIO.Server.DataAccess.Hotel;
using MELREVIO.Server.Core.Common;
using MELREVIO.Server.Models;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Core.Common.Utils;

namespace MELREVIO.Server.DataAccess.Hotel.Impl
{
    public class HStandardDao : BaseDao, IHStandardDao
    {
        #region 查找
        public List<THStandard> SearchHStandard(THStandard hStandard)
        {
            return (List<THStandard>)ExecuteQueryForList<THStandard>("THStandardMap.SelectTHStandard", hStandard);
        }

        public List<THStandard> QueryHStandard(THStandard hStandard)
        {
            // The cast throws InvalidCastException if the helper's result is not a
            // List<THStandard>.
            return (List<THStandard>)ExecuteQueryForList<THStandard>("THStandardMap.QueryTHStandard", hStandard);
        }
        #endregion

        #region 删除
        public bool DeleteHStandard(THStandard hStandard)
        {
            int count = ExecuteDelete("THStandardMap.DeleteTHStandard", hStandard);
            return Utils.inttobool(count);
        }
        #endregion

        #region 修改
        public bool UpdateHStandard(THStandard hStandard)
        {
            // Utils.inttobool turns the update count into the result; the count itself is not
            // returned.
            int count = ExecuteUpdate("THStandardMap.UpdateTHStandard", hStandard);
            return Utils.inttobool(count);
        }
        #endregion

        #region 保存
        public bool SaveHStandard(THStandard hStandard)
        {
            // The long-cast insert result feeds Utils.longtobool.
            long count = (long)ExecuteInsert("THStandardMap.InsertTHStandard", hStandard);
            return Utils.longtobool(count);
        }
        #endregion
    }
}
