/*
 * Maps team operations to statements in the TUTeamMap statement map. The paged search takes a
 * nullable PageUtil. It either returns the whole SelectTUTeam result or passes the start row and
 * page size to ExecuteQueryForList, without ordering the rows or filling a total count.
 * SelectTUOrderTeam returns Hashtable rows, and writes return bools from the Utils converters.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.DataAccess.User;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Models.Utils;
using System.Collections;

namespace MELREVIO.Server.DataAccess.User.Impl
{
    /// <summary>
    /// UTeamDaoImpl
    /// </summary>
    public class UTeamDao : BaseDao, IUTeamDao
    {

        /// <summary> 
        /// SearchUTeam  
        /// </summary>
        /// <param name="team"></param>
        /// <returns>IUTeam</returns>
        public List<TUTeam> SearchUTeam(TUTeam team)
        {
            return ExecuteQueryForList<TUTeam>("TUTeamMap.SelectTUTeam", team) as List<TUTeam>;
        }

        /// <summary> 
        /// SearchUTeamPage  
        /// </summary> 
        public List<TUTeam> SearchUTeamPage(TUTeam team, PageUtil pageUtil)
        {
            // A null PageUtil returns the full SelectTUTeam list.
            if (pageUtil == null)
            {
                return ExecuteQueryForList<TUTeam>("TUTeamMap.SelectTUTeam", team) as List<TUTeam>;
            }
            else
            {
                // The start row and size are passed unchanged. A start row of 40 with a page size
                // of 20 passes 40 and 20, with none of the plus-one adjustment used in the
                // QueryForListWithPage calls.
                return ExecuteQueryForList<TUTeam>("TUTeamMap.SelectTUTeam", team, pageUtil.getStartRow(pageUtil.PageIndex),
                                                              pageUtil.Pagesize) as List<TUTeam>;

            }
        }
        /// <summary> 
        /// Delete
        /// </summary> 
        public bool DeleteUTeam(TUTeam team)
        {
            int count = ExecuteDelete("TUTeamMap.DeleteTUTeam", team);
            // The bool comes from inttobool applied to the delete count.
            return Core.Common.Utils.Utils.inttobool(count);
        }

        /// <summary> 
        /// update
        /// </summary>
        public bool UpdateUTeam(TUTeam team)
        {
            int count = ExecuteUpdate("TUTeamMap.UpdateTUTeam", team);
            return Core.Common.Utils.Utils.inttobool(count);
        }

        /// <summary> 
        /// save
        /// </summary> 
        public bool SaveUTeam(TUTeam team)
        {
            long count = (long)ExecuteInsert("TUTeamMap.InsertTUTeam", team);
            // The insert result is cast to long and converted by longtobool.
            return Core.Common.Utils.Utils.longtobool(count);
        }

        public IList<Hashtable> SelectTUOrderTeam(TUTeam team)
        {
            // Runs SelectTUOrderTeam with the team as the parameter and returns Hashtable rows.
            return ExecuteQueryForList<Hashtable>("TUTeamMap.SelectTUOrderTeam", team);
        }

    }
}
