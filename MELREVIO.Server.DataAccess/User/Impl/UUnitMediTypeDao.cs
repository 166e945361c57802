/*
 * Performs basic search, query, delete, update and insert for TUUnitMediType records. Each method
 * runs one named statement in the TUUnitMediTypeMap statement map through BaseDao helpers, with
 * the record as the parameter. The search returns a typed list and the query returns Hashtable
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
    /// UUnitMediTypeDaoImpl
    /// </summary>
    public class UUnitMediTypeDao : BaseDao, IUUnitMediTypeDao
    {

        /// <summary> 
        /// SearchUUnitMediType  
        /// </summary>
        /// <param name="uUnitMediType"></param>
        /// <returns>IUUnitMediType</returns>
        public List<TUUnitMediType> SearchUUnitMediType(TUUnitMediType uUnitMediType)
        {
            // The as cast gives null if the helper's list is not a List<TUUnitMediType>.
            return ExecuteQueryForList<TUUnitMediType>("TUUnitMediTypeMap.SelectTUUnitMediType", uUnitMediType) as List<TUUnitMediType>;
        }


        /// <summary> 
        /// QueryUUnitMediType  
        /// </summary>
        /// <param name="uUnitMediType"></param>
        /// <returns>list</returns>
        public IList<Hashtable> QueryUUnitMediType(TUUnitMediType uUnitMediType)
        {
            // Returns each row as a Hashtable of column values.
            return ExecuteQueryForList<Hashtable>("TUUnitMediTypeMap.QueryTUUnitMediType", uUnitMediType);
        }


        /// <summary> 
        /// Delete
        /// </summary> 
        public bool DeleteUUnitMediType(TUUnitMediType uUnitMediType)
        {
            int count = ExecuteDelete("TUUnitMediTypeMap.DeleteTUUnitMediType", uUnitMediType);
            // The bool comes from inttobool applied to the affected-row count.
            return Core.Common.Utils.Utils.inttobool(count);
        }

        /// <summary> 
        /// update
        /// </summary>
        public bool UpdateUUnitMediType(TUUnitMediType uUnitMediType)
        {
            int count = ExecuteUpdate("TUUnitMediTypeMap.UpdateTUUnitMediType", uUnitMediType);
            return Core.Common.Utils.Utils.inttobool(count);
        }

        /// <summary> 
        /// save
        /// </summary> 
        public bool SaveUUnitMediType(TUUnitMediType uUnitMediType)
        {
            long count = (long)ExecuteInsert("TUUnitMediTypeMap.InsertTUUnitMediType", uUnitMediType);
            // The insert result is cast to long and converted by longtobool.
            return Core.Common.Utils.Utils.longtobool(count);
        }


    }
}
