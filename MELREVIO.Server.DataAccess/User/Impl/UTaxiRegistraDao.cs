/*
 * Performs basic search, query, delete, update and insert for TUTaxiRegistra records. Each method
 * runs one named statement in the TUTaxiRegistraMap statement map through the BaseDao helpers,
 * with the record as the parameter. Searches return a typed list and queries return Hashtable
 * rows. Writes return bools that the Utils converters form from the count or insert result.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.DataAccess.User;
using MELREVIO.Server.Core.DataAccess.Impl;
using System.Collections;

namespace MELREVIO.Server.DataAccess.User.Impl
{
    /// <summary>
    /// UTaxiRegistraDaoImpl
    /// </summary>
    public class UTaxiRegistraDao : BaseDao, IUTaxiRegistraDao
    {

        /// <summary> 
        /// SearchUTaxiRegistra  
        /// </summary>
        /// <param name="uTaxiRegistra"></param>
        /// <returns>IUTaxiRegistra</returns>
        public List<TUTaxiRegistra> SearchUTaxiRegistra(TUTaxiRegistra uTaxiRegistra)
        {
            // The as cast gives null if the helper's list is not a List<TUTaxiRegistra>.
            return ExecuteQueryForList<TUTaxiRegistra>("TUTaxiRegistraMap.SelectTUTaxiRegistra", uTaxiRegistra) as List<TUTaxiRegistra>;
        }


        /// <summary> 
        /// QueryUTaxiRegistra  
        /// </summary>
        /// <param name="uTaxiRegistra"></param>
        /// <returns>list</returns>
        public IList<Hashtable> QueryUTaxiRegistra(TUTaxiRegistra uTaxiRegistra)
        {
            // Returns each row as a Hashtable of column values.
            return ExecuteQueryForList<Hashtable>("TUTaxiRegistraMap.QueryTUTaxiRegistra", uTaxiRegistra);
        }


        /// <summary> 
        /// Delete
        /// </summary> 
        public bool DeleteUTaxiRegistra(TUTaxiRegistra uTaxiRegistra)
        {
            int count = ExecuteDelete("TUTaxiRegistraMap.DeleteTUTaxiRegistra", uTaxiRegistra);
            // The bool comes from inttobool applied to the affected-row count.
            return Core.Common.Utils.Utils.inttobool(count);
        }

        /// <summary> 
        /// update
        /// </summary>
        public bool UpdateUTaxiRegistra(TUTaxiRegistra uTaxiRegistra)
        {
            int count = ExecuteUpdate("TUTaxiRegistraMap.UpdateTUTaxiRegistra", uTaxiRegistra);
            return Core.Common.Utils.Utils.inttobool(count);
        }

        /// <summary> 
        /// save
        /// </summary> 
        public bool SaveUTaxiRegistra(TUTaxiRegistra uTaxiRegistra)
        {
            long count = (long)ExecuteInsert("TUTaxiRegistraMap.InsertTUTaxiRegistra", uTaxiRegistra);
            // The insert result is cast to long and converted by longtobool.
            return Core.Common.Utils.Utils.longtobool(count);
        }

    }
}
