/*
 * Handles room price rows through the TURoomPriceMap statement map. The read methods do not pass
 * the TURoomPrice object itself. Each copies a fixed set of its fields into a Hashtable, so any
 * other field set on the object has no effect on those queries. Delete, update and insert pass the
 * whole object and turn the result into a bool through the Utils converters.
 */
using System;
using System.Collections.Generic;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.DataAccess.User;
using MELREVIO.Server.Core.DataAccess.Impl;
using System.Collections;

namespace MELREVIO.Server.DataAccess.User.Impl
{
    /// <summary>
    /// URoomPriceDaoImpl
    /// </summary>
    public class URoomPriceDao : BaseDao, IURoomPriceDao
    {

        /// <summary> 
        /// SearchURoomPrice  
        /// </summary>
        /// <param name="uRoomPrice"></param>
        /// <returns>IURoomPrice</returns>
        public List<TURoomPrice> SearchURoomPrice(TURoomPrice uRoomPrice, string noid)
        {
            // TypeCode, RoomtypeCode and Id come from the price object, while noid comes from the
            // separate argument and is passed as given.
            Hashtable hashtable = new Hashtable();
            hashtable.Add("TypeCode", uRoomPrice.TypeCode);
            hashtable.Add("RoomtypeCode", uRoomPrice.RoomtypeCode);
            hashtable.Add("Id", uRoomPrice.Id);
            hashtable.Add("noid", noid);
            // The as cast gives null if the helper's list is not a List<TURoomPrice>.
            return ExecuteQueryForList<TURoomPrice>("TURoomPriceMap.SelectTURoomPrice", hashtable) as List<TURoomPrice>;
        }
        /// <summary> 
        /// QueryURoomPrice  
        /// </summary>
        /// <param name="uRoomPrice"></param>
        /// <returns>list</returns>
        public IList<Hashtable> QueryURoomPrice(TURoomPrice uRoomPrice)
        {
            // Uses the same three keys as SearchURoomPrice but leaves out noid, and returns
            // Hashtable rows.
            Hashtable hashtable = new Hashtable();
            hashtable.Add("TypeCode", uRoomPrice.TypeCode);
            hashtable.Add("RoomtypeCode", uRoomPrice.RoomtypeCode);
            hashtable.Add("Id", uRoomPrice.Id);
            return ExecuteQueryForList<Hashtable>("TURoomPriceMap.QueryTURoomPrice", hashtable);
        }
        /// <summary> 
        /// QueryURoomPrice_ww
        /// </summary>
        /// <param name="uRoomPrice"></param>
        /// <returns>list</returns>
        public IList<Hashtable> QueryURoomPrice_ww(TURoomPrice uRoomPrice)
        {
            // Only HotelCode and LastModTime are passed; type code, room type and Id play no part
            // in this query.
            Hashtable hashtable = new Hashtable();
            hashtable.Add("HotelCode", uRoomPrice.HotelCode);
            hashtable.Add("LastModTime", uRoomPrice.LastModTime);
            return ExecuteQueryForList<Hashtable>("TURoomPriceMap.QueryTURoomPrice_ww", hashtable);
        }
        /// <summary> 
        /// Delete
        /// </summary> 
        public bool DeleteURoomPrice(TURoomPrice uRoomPrice)
        {
            // Unlike the reads, the writes pass the whole object as the parameter. The bool comes
            // from inttobool applied to the count.
            int count = ExecuteDelete("TURoomPriceMap.DeleteTURoomPrice", uRoomPrice);
            return Core.Common.Utils.Utils.inttobool(count);
        }

        /// <summary> 
        /// update 
        /// </summary>
        public bool UpdateURoomPrice(TURoomPrice uRoomPrice)
        {
            int count = ExecuteUpdate("TURoomPriceMap.UpdateTURoomPrice", uRoomPrice);
            return Core.Common.Utils.Utils.inttobool(count);
        }

        /// <summary> 
        /// save
        /// </summary> 
        public bool SaveURoomPrice(TURoomPrice uRoomPrice)
        {
            long count = (long)ExecuteInsert("TURoomPriceMap.InsertTURoomPrice", uRoomPrice);
            // The insert result is cast to long and converted by longtobool.
            return Core.Common.Utils.Utils.longtobool(count);
        }


    }
}
