/*
 * Follows the JkGuestDao pattern for JkGuestOut records: search, delete, update and insert each
 * pass the JkGuestOut argument to a matching statement under JkGuestOutMap, and the three writes
 * report their result as a bool built by the Utils helpers.
 */
using System.Collections.Generic;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.DataAccess.ApiPolice.Impl;
using MELREVIO.Server.NewModel.ApiPolice;
using MELREVIO.Server.Core.Common.Utils;

namespace MELREVIO.Server.DataAccess.ApiPolice.Impl
{
    public class JkGuestOutDao : BaseDao,IJkGuestOutDao
    {
        #region IJkGuestOutDao 成员

        public List<JkGuestOut> SearchJkGuestOut(JkGuestOut JkGuestOut)
        {
            // The cast to List<JkGuestOut> needs the runtime list to be exactly that type; any
            // other IList implementation raises InvalidCastException.
            return (List<JkGuestOut>)ExecuteQueryForList<JkGuestOut>("JkGuestOutMap.SelectJkGuestOut", JkGuestOut);
        }


        public bool DeleteJkGuestOut(JkGuestOut JkGuestOut)
        {
            int affectDataCount = ExecuteDelete("JkGuestOutMap.DeleteJkGuestOut", JkGuestOut);
            return Utils.inttobool(affectDataCount);
        }

        public bool UpdateJkGuestOut(JkGuestOut JkGuestOut)
        {
            int affectDataCount=ExecuteUpdate("JkGuestOutMap.UpdateJkGuestOut", JkGuestOut);
            return Utils.inttobool(affectDataCount);
        }

        public bool SaveJkGuestOut(JkGuestOut JkGuestOut)
        {
            int id = (int)ExecuteInsert("JkGuestOutMap.InsertJkGuestOut", JkGuestOut);
            return Utils.longtobool(id);
        }

        #endregion
        
    }
}
