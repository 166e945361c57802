/*
 * Performs basic search, query, delete, update and insert for TUWakeService records. Each method
 * runs one named statement in the TUWakeServiceMap statement map through BaseDao helpers, with the
 * record as the parameter. The search returns a typed list and the query returns Hashtable rows.
 * Writes return bools that the Utils converters form from the count or insert result.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.DataAccess.User;
using MELREVIO.Server.Core.DataAccess.Impl;
using System.Collections;

namespace MELREVIO.Server.DataAccess.User.Impl
{
    /// <summary>
    /// WakeServiceDaoImpl
    /// </summary>
    public class UWakeServiceDao : BaseDao, IUWakeServiceDao
    {

        /// <summary> 
        /// SearchUWakeService  
        /// </summary>
        /// <param name="uWakeService"></param>
        /// <returns>IUWakeService</returns>
        public List<TUWakeService> SearchUWakeService(TUWakeService uWakeService)
        {
            // The as cast gives null if the helper's list is not a List<TUWakeService>.
            return ExecuteQueryForList<TUWakeService>("TUWakeServiceMap.SelectTUWakeService", uWakeService) as List<TUWakeService>;
        }


        /// <summary> 
        /// QueryUWakeService  
        /// </summary>
        /// <param name="uWakeService"></param>
        /// <returns>list</returns>
        public IList<Hashtable> QueryUWakeService(TUWakeService uWakeService)
        {
            // Returns each row as a Hashtable of column values.
            return ExecuteQueryForList<Hashtable>("TUWakeServiceMap.QueryTUWakeService", uWakeService);
        }


        /// <summary> 
        /// Delete
        /// </summary> 
        public bool DeleteUWakeService(TUWakeService uWakeService)
        {
            int count = ExecuteDelete("TUWakeServiceMap.DeleteTUWakeService", uWakeService);
            // The bool comes from inttobool applied to the affected-row count.
            return Core.Common.Utils.Utils.inttobool(count);
        }

        /// <summary> 
        /// update
        /// </summary>
        public bool UpdateUWakeService(TUWakeService uWakeService)
        {
            int count = ExecuteUpdate("TUWakeServiceMap.UpdateTUWakeService", uWakeService);
            return Core.Common.Utils.Utils.inttobool(count);
        }

        /// <summary> 
        /// save
        /// </summary> 
        public bool SaveUWakeService(TUWakeService uWakeService)
        {
            long count = (long)ExecuteInsert("TUWakeServiceMap.InsertTUWakeService", uWakeService);
            // The insert result is cast to long and converted by longtobool.
            return Core.Common.Utils.Utils.longtobool(count);
        }

    }
}
