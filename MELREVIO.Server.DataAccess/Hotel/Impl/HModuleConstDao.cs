/*
 * Gives read-only access to THModuleConst records: it runs two THModuleConstMap select statements
 * through BaseDao and offers no delete, update or insert.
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
    public class HModuleConstDao : BaseDao, IHModuleConstDao
    {
        #region 查找
        public List<THModuleConst> SearchHModuleConst(THModuleConst hModuleConst)
        {
            return (List<THModuleConst>)ExecuteQueryForList<THModuleConst>("THModuleConstMap.SelectTHModuleConst", hModuleConst);
        }

        public IList<Hashtable> QueryHModuleConst(THModuleConst hModuleConst)
        {
            // Returns Hashtable items for the same THModuleConst argument that SearchHModuleConst
            // maps to typed objects.
            return ExecuteQueryForList<Hashtable>("THModuleConstMap.QueryTHModuleConst", hModuleConst);
        }
        #endregion
    }
}
