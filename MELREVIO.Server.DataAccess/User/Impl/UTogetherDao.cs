/*
 * Handles TUTogether records through the TUTogetherMap statement map. Two parameter types are
 * accepted: the New methods take a TUTogetherNew but run statements shared with TUTogether.
 * SearchUTogetherNew still maps its rows to TUTogether. Writes return bools built from the count
 * or insert result through the Utils converters.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.DataAccess.User;
using MELREVIO.Server.Core.DataAccess.Impl;
using System.Collections;

namespace MELREVIO.Server.DataAccess.User.Impl
{
    /// <summary>
    /// UTogetherDaoImpl
    /// </summary>
    public class UTogetherDao : BaseDao, IUTogetherDao
    {

        /// <summary> 
        /// SearchUTogether  
        /// </summary>
        /// <param name="uTogether"></param>
        /// <returns>IUTogether</returns>
        public List<TUTogether> SearchUTogether(TUTogether uTogether)
        {
            // The as cast gives null if the helper's list is not a List<TUTogether>.
            return ExecuteQueryForList<TUTogether>("TUTogetherMap.SelectTUTogether", uTogether) as List<TUTogether>;
        }
        
        /// <summary> 
        /// SearchUTogether  
        /// </summary>
        /// <param name="uTogether"></param>
        /// <returns>IUTogether</returns>
        public List<TUTogether> SearchUTogetherNew(TUTogetherNew uTogether)
        {
            // The parameter is a TUTogetherNew, yet rows are mapped to TUTogether, so callers get
            // the same element type as SearchUTogether.
            return ExecuteQueryForList<TUTogether>("TUTogetherMap.SelectTUTogetherNew", uTogether) as List<TUTogether>;
        }

        /// <summary> 
        /// QueryUTogether  
        /// </summary>
        /// <param name="uTogether"></param>
        /// <returns>list</returns>
        public IList<Hashtable> QueryUTogether(TUTogether uTogether)
        {
            // Returns each row as a Hashtable of column values.
            return ExecuteQueryForList<Hashtable>("TUTogetherMap.QueryTUTogether", uTogether);
        }


        /// <summary> 
        /// Delete
        /// </summary> 
        public bool DeleteUTogether(TUTogether uTogether)
        {
            int count = ExecuteDelete("TUTogetherMap.DeleteTUTogether", uTogether);
            return Core.Common.Utils.Utils.inttobool(count);
        }

        /// <summary> 
        /// update
        /// </summary>
        public bool UpdateUTogetherNew(TUTogetherNew uTogether)
        {
            // Runs the same UpdateTUTogether statement as UpdateUTogether, only with a
            // TUTogetherNew parameter, so any change to that statement affects both update
            // methods.
            int count = ExecuteUpdate("TUTogetherMap.UpdateTUTogether", uTogether);
            return Core.Common.Utils.Utils.inttobool(count);
        }
        
        /// <summary> 
        /// update
        /// </summary>
        public bool UpdateUTogether(TUTogether uTogether)
        {
            int count = ExecuteUpdate("TUTogetherMap.UpdateTUTogether", uTogether);
            return Core.Common.Utils.Utils.inttobool(count);
        }

        /// <summary> 
        /// save
        /// </summary> 
        public bool SaveUTogether(TUTogether uTogether)
        {
            long count = (long)ExecuteInsert("TUTogetherMap.InsertTUTogether", uTogether);
            // The insert result is cast to long and converted by longtobool.
            return Core.Common.Utils.Utils.longtobool(count);
        }
        
    }
}
