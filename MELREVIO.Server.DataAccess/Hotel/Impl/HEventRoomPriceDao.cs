/*
 * Runs the THEventRoomPrice statements through BaseDao, passing the price object unchanged to one
 * statement per method. The search returns typed rows and the write methods return a bool derived
 * by Utils. The class holds no state.
 */
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.NewModel.Hotel;
using System.Collections.Generic;

namespace MELREVIO.Server.DataAccess.Hotel.Impl
{
    public class HEventRoomPriceDao : BaseDao, IHEventRoomPriceDao
    {
        public List<THEventRoomPrice> SearchTHEventRoomPrice(THEventRoomPrice THEventRoomPrice)
        {
            return (List<THEventRoomPrice>)ExecuteQueryForList<THEventRoomPrice>("THEventRoomPriceMap.SelectTHEventRoomPrice", THEventRoomPrice);
        }

        public bool DeleteTHEventRoomPrice(THEventRoomPrice THEventRoomPrice)
        {
            // Callers receive only the bool from Utils.inttobool, not the number of price rows
            // deleted.
            int deleteCount = ExecuteDelete("THEventRoomPriceMap.DeleteTHEventRoomPrice", THEventRoomPrice);
            return Utils.inttobool(deleteCount);
        }

        public bool UpdateTHEventRoomPrice(THEventRoomPrice THEventRoomPrice)
        {
            int updateCount = ExecuteUpdate("THEventRoomPriceMap.UpdateTHEventRoomPrice", THEventRoomPrice);
            return Utils.inttobool(updateCount);
        }

        public bool SaveTHEventRoomPrice(THEventRoomPrice THEventRoomPrice)
        {
            long insertKey = (long)ExecuteInsert("THEventRoomPriceMap.InsertTHEventRoomPrice", THEventRoomPrice);
            return Utils.longtobool(insertKey);
        }
    }
}
