/*
 * Maps each protocol-unit operation to one named statement in the TUProtocolUnitMap statement map
 * and runs it through the query, paging, delete, update and insert helpers inherited from BaseDao.
 * Reads return TUProtocolUnit lists, Hashtable rows or UnitPerformanceTotal rows. The paged search
 * takes a nullable PageUtil and writes the overall row count back into it. Writes turn the
 * affected-row count or insert result into a bool through the shared Utils converters, and the
 * class adds no fields of its own.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.DataAccess.User;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Models.Utils;
using System.Collections;
using MELREVIO.Server.NewModel.Hotel;

namespace MELREVIO.Server.DataAccess.User.Impl
{
    /// <summary>
    /// UProtocolUnitDaoImpl
    /// </summary>
    public class UProtocolUnitDao : BaseDao, IUProtocolUnitDao
    {

        /// <summary> 
        /// SearchUProtocolUnit  
        /// </summary>
        /// <param name="uProtocolUnit"></param>
        /// <returns>IUProtocolUnit</returns>
        public List<TUProtocolUnit> SearchUProtocolUnit(TUProtocolUnit uProtocolUnit)
        {
            // The as cast gives null instead of throwing if the helper's list is not a
            // List<TUProtocolUnit>, so callers may receive null.
            return ExecuteQueryForList<TUProtocolUnit>("TUProtocolUnitMap.SelectTUProtocolUnit", uProtocolUnit) as List<TUProtocolUnit>;
        }
        /// <summary> 
        /// SearchUProtocolUnit  
        /// </summary>
        /// <param name="uProtocolUnit"></param>
        /// <returns>IUProtocolUnit</returns>
        public List<TUProtocolUnit> SearchUProtocolUnitNew(TUProtocolUnit uProtocolUnit)
        {
            // Takes the same parameter object as SearchUProtocolUnit but runs the
            // SelectTUProtocolUnitNew statement, so its filter and columns come from that
            // statement.
            return ExecuteQueryForList<TUProtocolUnit>("TUProtocolUnitMap.SelectTUProtocolUnitNew", uProtocolUnit) as List<TUProtocolUnit>;
        }
        public List<TUProtocolUnit> SearchUProtocolUnit_third(TUProtocolUnit uProtocolUnit)
        {
            // A third variant of the search that runs SelectTUProtocolUnit_third with the same
            // parameter object and the same as cast.
            return ExecuteQueryForList<TUProtocolUnit>("TUProtocolUnitMap.SelectTUProtocolUnit_third", uProtocolUnit) as List<TUProtocolUnit>;
        }
        /// <summary> 
        /// SearchUProtocolUnitPage  
        /// </summary> 
        public List<TUProtocolUnit> SearchUProtocolUnitPage(TUProtocolUnit uProtocolUnit, PageUtil pageUtil)
        {
            // With no PageUtil, the whole SelectTUProtocolUnit result comes back unpaged and no
            // total count is set.
            if (pageUtil == null)
            {
                return ExecuteQueryForList<TUProtocolUnit>("TUProtocolUnitMap.SelectTUProtocolUnit", uProtocolUnit) as List<TUProtocolUnit>;
            }
            else
            {
                // The bounds run from start row plus one to start row plus page size, sorted by
                // create_time descending. For example, a start row of 20 and a page size of 10 ask
                // for rows 21 to 30. _totalCount is passed by ref so the helper can write the
                // overall count back into pageUtil.
                return QueryForListWithPage<TUProtocolUnit>("TUProtocolUnitMap.SelectTUProtocolUnit", uProtocolUnit,
                                                              "create_time desc", pageUtil.getStartRow(pageUtil.PageIndex) + 1,
                                                              pageUtil.getStartRow(pageUtil.PageIndex) + pageUtil.Pagesize,
                                                              ref pageUtil._totalCount);
            }
        }

        public IList<Hashtable> QueryUProtocolUnit(TUProtocolUnit uProtocolUnit)
        {
            // Returns each row as a Hashtable of column values instead of a typed object.
            return ExecuteQueryForList<Hashtable>("TUProtocolUnitMap.QueryTUProtocolUnit", uProtocolUnit);
        }

        public IList<Hashtable> QueryUProtocolUnitFeat(TUProtocolUnit uProtocolUnit)
        {
            // Runs the QueryTUProtocolUnitFate statement, whose name is spelled differently from
            // the method name.
            return ExecuteQueryForList<Hashtable>("TUProtocolUnitMap.QueryTUProtocolUnitFate", uProtocolUnit);
        }

        /// <summary> 
        /// Delete
        /// </summary> 
        public bool DeleteUProtocolUnit(TUProtocolUnit uProtocolUnit)
        {
            int count = ExecuteDelete("TUProtocolUnitMap.DeleteTUProtocolUnit", uProtocolUnit);
            // The bool result comes from inttobool applied to the affected-row count, not from any
            // check made here.
            return Core.Common.Utils.Utils.inttobool(count);
        }

        /// <summary> 
        /// update
        /// </summary>
        public bool UpdateUProtocolUnit(TUProtocolUnit uProtocolUnit)
        {
            int count = ExecuteUpdate("TUProtocolUnitMap.UpdateTUProtocolUnit", uProtocolUnit);
            return Core.Common.Utils.Utils.inttobool(count);
        }

        /// <summary> 
        /// save
        /// </summary> 
        public bool SaveUProtocolUnit(TUProtocolUnit uProtocolUnit)
        {
            long count = (long)ExecuteInsert("TUProtocolUnitMap.InsertTUProtocolUnit", uProtocolUnit);
            // ExecuteInsert's result is cast to long and handed to longtobool to form the return
            // value.
            return Core.Common.Utils.Utils.longtobool(count);
        }


        public IList<UnitPerformanceTotal> SelectUnitPerformanceTotal(TUProtocolUnit hAccounts)
        {
            // Uses a TUProtocolUnit as the filter and maps each row to UnitPerformanceTotal.
            return ExecuteQueryForList<UnitPerformanceTotal>("TUProtocolUnitMap.SelectUnitPerformanceTotal", hAccounts);
        }
    }
}
