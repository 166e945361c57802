/*
 * Maps THEventPointExchRoom records to BaseDao statements, one per method, passing the model
 * through as the parameter. Search yields a typed list; delete, update and save report only a bool
 * from Utils, and no fields are shared.
 */
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.NewModel.Hotel;
using System.Collections.Generic;

namespace MELREVIO.Server.DataAccess.Hotel.Impl
{
    public class HEventPointExchRoomDao : BaseDao, IHEventPointExchRoomDao
    {
        public List<THEventPointExchRoom> SearchTHEventPointExchRoom(THEventPointExchRoom THEventPointExchRoom)
        {
            // The cast holds only when the base call returns a List<THEventPointExchRoom>;
            // otherwise InvalidCastException is thrown.
            return (List<THEventPointExchRoom>)ExecuteQueryForList<THEventPointExchRoom>("THEventPointExchRoomMap.SelectTHEventPointExchRoom", THEventPointExchRoom);
        }

        public bool DeleteTHEventPointExchRoom(THEventPointExchRoom THEventPointExchRoom)
        {
            int deleteCount = ExecuteDelete("THEventPointExchRoomMap.DeleteTHEventPointExchRoom", THEventPointExchRoom);
            return Utils.inttobool(deleteCount);
        }

        public bool UpdateTHEventPointExchRoom(THEventPointExchRoom THEventPointExchRoom)
        {
            int updateCount = ExecuteUpdate("THEventPointExchRoomMap.UpdateTHEventPointExchRoom", THEventPointExchRoom);
            return Utils.inttobool(updateCount);
        }

        public bool SaveTHEventPointExchRoom(THEventPointExchRoom THEventPointExchRoom)
        {
            long insertKey = (long)ExecuteInsert("THEventPointExchRoomMap.InsertTHEventPointExchRoom", THEventPointExchRoom);
            // The key from the insert is consumed by Utils.longtobool and not returned.
            return Utils.longtobool(insertKey);
        }
    }
}
