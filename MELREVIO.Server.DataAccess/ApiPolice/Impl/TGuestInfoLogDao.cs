/*
 * Handles TGuestInfoLog records with the same search, delete, update and insert methods as
 * TGuestInfoDao, each bound to a statement under TGuestInfoLogMap with the TGuestInfoLog argument
 * as its parameter.
 */
using System.Collections.Generic;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.DataAccess.ApiPolice.Impl;
using MELREVIO.Server.NewModel.ApiPolice;
using MELREVIO.Server.Core.Common.Utils;

namespace MELREVIO.Server.DataAccess.ApiPolice.Impl
{
    public class TGuestInfoLogDao : BaseDao,ITGuestInfoLogDao
    {
        #region ITGuestInfoLogDao 成员

        public List<TGuestInfoLog> SearchTGuestInfoLog(TGuestInfoLog TGuestInfoLog)
        {
            return (List<TGuestInfoLog>)ExecuteQueryForList<TGuestInfoLog>("TGuestInfoLogMap.SelectTGuestInfoLog", TGuestInfoLog);
        }


        public bool DeleteTGuestInfoLog(TGuestInfoLog TGuestInfoLog)
        {
            int affectDataCount = ExecuteDelete("TGuestInfoLogMap.DeleteTGuestInfoLog", TGuestInfoLog);
            return Utils.inttobool(affectDataCount);
        }

        public bool UpdateTGuestInfoLog(TGuestInfoLog TGuestInfoLog)
        {
            int affectDataCount=ExecuteUpdate("TGuestInfoLogMap.UpdateTGuestInfoLog", TGuestInfoLog);
            return Utils.inttobool(affectDataCount);
        }

        public bool SaveTGuestInfoLog(TGuestInfoLog TGuestInfoLog)
        {
            // Unlike the JkGuest, JkGuestOut and TGuestInfo DAOs, the insert result is cast to
            // long, so it reaches Utils.longtobool without first being narrowed to int.
            long id = (long)ExecuteInsert("TGuestInfoLogMap.InsertTGuestInfoLog", TGuestInfoLog);
            return Utils.longtobool(id);
        }

        #endregion
        
    }
}
