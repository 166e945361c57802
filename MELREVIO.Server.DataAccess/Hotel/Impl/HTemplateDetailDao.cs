/*
 * Runs THTemplateDetailMap statements for THTemplateDetail records through BaseDao, passing each
 * THTemplateDetail argument as the statement parameter. Two selects return typed objects or
 * Hashtable items; delete, update and insert return bools that Utils derives from the helpers'
 * numeric results, hiding the numbers themselves.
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
    public class HTemplateDetailDao : BaseDao, IHTemplateDetailDao
    {
        #region 查找
        public List<THTemplateDetail> SearchHTemplateDetail(THTemplateDetail hTemplateDetail)
        {
            // The explicit cast to List<THTemplateDetail> throws InvalidCastException if the
            // helper returns any other IList implementation.
            return (List<THTemplateDetail>)ExecuteQueryForList<THTemplateDetail>("THTemplateDetailMap.SelectTHTemplateDetail", hTemplateDetail);
        }

        public IList<Hashtable> QueryHTemplateDetail(THTemplateDetail hTemplateDetail)
        {
            // Takes the same THTemplateDetail argument as the search, but the items from
            // QueryTHTemplateDetail arrive as Hashtables.
            return ExecuteQueryForList<Hashtable>("THTemplateDetailMap.QueryTHTemplateDetail", hTemplateDetail);
        }
        #endregion

        #region 删除
        public bool DeleteHTemplateDetail(THTemplateDetail hTemplateDetail)
        {
            int count = ExecuteDelete("THTemplateDetailMap.DeleteTHTemplateDetail", hTemplateDetail);
            return Utils.inttobool(count);
        }
        #endregion

        #region 修改
        public bool UpdateHTemplateDetail(THTemplateDetail hTemplateDetail)
        {
            int count = ExecuteUpdate("THTemplateDetailMap.UpdateTHTemplateDetail", hTemplateDetail);
            return Utils.inttobool(count);
        }
        #endregion

        #region 保存
        public bool SaveHTemplateDetail(THTemplateDetail hTemplateDetail)
        {
            // Only the result of Utils.longtobool is returned; the long insert result is
            // discarded.
            long count = (long)ExecuteInsert("THTemplateDetailMap.InsertTHTemplateDetail", hTemplateDetail);
            return Utils.longtobool(count);
        }
        #endregion
    }
}
