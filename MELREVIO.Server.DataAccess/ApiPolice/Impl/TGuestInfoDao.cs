/*
 * Gives TGuestInfo the same four-operation pattern: the TGuestInfo argument is the parameter for a
 * statement under TGuestInfoMap, searches come back as a typed list, and delete, update and insert
 * each collapse their numeric result to a bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.DataAccess.ApiPolice.Impl;
using MELREVIO.Server.NewModel.ApiPolice;
using MELREVIO.Server.Core.Common.Utils;

namespace MELREVIO.Server.DataAccess.ApiPolice.Impl
{
    public class TGuestInfoDao : BaseDao,ITGuestInfoDao
    {
        #region ITGuestInfoDao 成员

        public List<TGuestInfo> SearchTGuestInfo(TGuestInfo TGuestInfo)
        {
            return (List<TGuestInfo>)ExecuteQueryForList<TGuestInfo>("TGuestInfoMap.SelectTGuestInfo", TGuestInfo);
        }


        public bool DeleteTGuestInfo(TGuestInfo TGuestInfo)
        {
            // The int from ExecuteDelete goes straight into Utils.inttobool, so callers get only
            // the bool and never the number itself.
            int affectDataCount = ExecuteDelete("TGuestInfoMap.DeleteTGuestInfo", TGuestInfo);
            return Utils.inttobool(affectDataCount);
        }

        public bool UpdateTGuestInfo(TGuestInfo TGuestInfo)
        {
            int affectDataCount=ExecuteUpdate("TGuestInfoMap.UpdateTGuestInfo", TGuestInfo);
            return Utils.inttobool(affectDataCount);
        }

        public bool SaveTGuestInfo(TGuestInfo TGuestInfo)
        {
            int id = (int)ExecuteInsert("TGuestInfoMap.InsertTGuestInfo", TGuestInfo);
            return Utils.longtobool(id);
        }

        #endregion
        
    }
}
