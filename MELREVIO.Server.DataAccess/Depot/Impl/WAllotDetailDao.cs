/*
 * Reads and writes TWAllotDetail records: each method passes the TWAllotDetail argument to one
 * statement under TWAllotDetailMap via the inherited BaseDao helpers, with search returning a
 * typed list and the writes returning bools from the Utils helpers.
 */
using System.Collections.Generic;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.DataAccess.Depot.Impl;
using MELREVIO.Server.Models.Depot;
using MELREVIO.Server.Core.Common.Utils;

namespace MELREVIO.Server.DataAccess.Depot.Impl
{
    public class WAllotDetailDao : BaseDao,IWAllotDetailDao
    {
        #region IWAllotDetailDao 成员

        public List<TWAllotDetail> SearchWAllotDetail(TWAllotDetail wAllotDetail)
        {
            return (List<TWAllotDetail>)ExecuteQueryForList<TWAllotDetail>("TWAllotDetailMap.SelectTWAllotDetail", wAllotDetail);
        }


        public bool DeleteWAllotDetail(TWAllotDetail wAllotDetail)
        {
            int affectDataCount = ExecuteDelete("TWAllotDetailMap.DeleteTWAllotDetail", wAllotDetail);
            return Utils.inttobool(affectDataCount);
        }

        public bool UpdateWAllotDetail(TWAllotDetail wAllotDetail)
        {
            int affectDataCount=ExecuteUpdate("TWAllotDetailMap.UpdateTWAllotDetail", wAllotDetail);
            return Utils.inttobool(affectDataCount);
        }

        public bool SaveWAllotDetail(TWAllotDetail wAllotDetail)
        {
            // The insert result is cast to long here, as in TGuestInfoLogDao, rather than to int
            // as in the JkGuest DAOs.
            long id = (long)ExecuteInsert("TWAllotDetailMap.InsertTWAllotDetail", wAllotDetail);
            return Utils.longtobool(id);
        }

        #endregion
    }
}
