/*
 * Runs JkGuest reads and writes against named statements under JkGuestMap through the inherited
 * BaseDao helpers, passing the JkGuest argument itself as the statement parameter and reducing
 * each write result to a bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.DataAccess.ApiPolice.Impl;
using MELREVIO.Server.NewModel.ApiPolice;
using MELREVIO.Server.Core.Common.Utils;

namespace MELREVIO.Server.DataAccess.ApiPolice.Impl
{
    public class JkGuestDao : BaseDao,IJkGuestDao
    {
        #region IJkGuestDao 成员

        public List<JkGuest> SearchJkGuest(JkGuest JkGuest)
        {
            return (List<JkGuest>)ExecuteQueryForList<JkGuest>("JkGuestMap.SelectJkGuest", JkGuest);
        }


        public bool DeleteJkGuest(JkGuest JkGuest)
        {
            int affectDataCount = ExecuteDelete("JkGuestMap.DeleteJkGuest", JkGuest);
            return Utils.inttobool(affectDataCount);
        }

        public bool UpdateJkGuest(JkGuest JkGuest)
        {
            int affectDataCount=ExecuteUpdate("JkGuestMap.UpdateJkGuest", JkGuest);
            return Utils.inttobool(affectDataCount);
        }

        public bool SaveJkGuest(JkGuest JkGuest)
        {
            // The insert result is cast to int and then widened to long for Utils.longtobool;
            // TGuestInfoLogDao casts the same kind of call to long instead.
            int id = (int)ExecuteInsert("JkGuestMap.InsertJkGuest", JkGuest);
            return Utils.longtobool(id);
        }

        #endregion
        
    }
}
