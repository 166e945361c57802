/*
 * Runs THTemplateMap statements for THTemplate records through BaseDao, each method passing its
 * THTemplate argument unchanged as the statement parameter. Reads give typed THTemplate objects or
 * Hashtable items, while deletes, updates and inserts give bools.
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
    public class HTemplateDao : BaseDao, IHTemplateDao
    {
        #region 查找
        public List<THTemplate> SearchHTemplate(THTemplate hTemplate)
        {
            return (List<THTemplate>)ExecuteQueryForList<THTemplate>("THTemplateMap.SelectTHTemplate", hTemplate);
        }

        public IList<Hashtable> QueryHTemplate(THTemplate hTemplate)
        {
            // Hashtable items let callers read result fields by key without a THTemplate mapping.
            return ExecuteQueryForList<Hashtable>("THTemplateMap.QueryTHTemplate", hTemplate);
        }
        #endregion

        #region 删除
        public bool DeleteHTemplate(THTemplate hTemplate)
        {
            int count = ExecuteDelete("THTemplateMap.DeleteTHTemplate", hTemplate);
            return Utils.inttobool(count);
        }
        #endregion

        #region 修改
        public bool UpdateHTemplate(THTemplate hTemplate)
        {
            // The update count is reduced to a bool by Utils.inttobool, so callers cannot see the
            // count itself.
            int count = ExecuteUpdate("THTemplateMap.UpdateTHTemplate", hTemplate);
            return Utils.inttobool(count);
        }
        #endregion

        #region 保存
        public bool SaveHTemplate(THTemplate hTemplate)
        {
            // The insert result is cast to long, then converted by Utils.longtobool.
            long count = (long)ExecuteInsert("THTemplateMap.InsertTHTemplate", hTemplate);
            return Utils.longtobool(count);
        }
        #endregion
    }
}
