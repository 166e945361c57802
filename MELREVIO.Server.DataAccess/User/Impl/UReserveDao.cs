/*
 * Runs reservation reads and writes against statements in the TUReserveMap statement map through
 * BaseDao helpers. Several queries accept either a TUReserve or a Hashtable parameter and return
 * typed TUReserve lists or Hashtable rows. Paged methods take a nullable PageUtil, where null
 * means the statement runs unpaged. Otherwise they use one of two paging styles: a start row and
 * page size handed to ExecuteQueryForList, or row bounds with a create_time descending order and a
 * total count written back through QueryForListWithPage. Update, delete and insert results become
 * bools through the Utils converters.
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
    /// UReserveDaoImpl
    /// </summary>
    public class UReserveDao : BaseDao, IUReserveDao
    {

        /// <summary> 
        /// SearchUReserve  
        /// </summary>
        /// <param name="uReserve"></param>
        /// <returns>IUReserve</returns>
        public List<TUReserve> SearchUReserve(TUReserve uReserve)
        {
            // The as cast gives null if the helper's list is not a List<TUReserve>.
            return ExecuteQueryForList<TUReserve>("TUReserveMap.SelectTUReserve", uReserve) as List<TUReserve>;
        }

        /// <summary> 
        /// SearchUReserveePage  
        /// </summary> 
        public List<TUReserve> SearchUReservePage(TUReserve uReserve, PageUtil pageUtil)
        {
            // A null PageUtil returns the full SelectTUReserve list.
            if (pageUtil == null)
            {
                return ExecuteQueryForList<TUReserve>("TUReserveMap.SelectTUReserve", uReserve) as List<TUReserve>;
            }
            else
            {
                // This path passes the start row and page size straight to ExecuteQueryForList,
                // with no ordering string and no total count, so pageUtil._totalCount is not set
                // here, unlike QueryUReservePage.
                return ExecuteQueryForList<TUReserve>("TUReserveMap.SelectTUReserve", uReserve, pageUtil.getStartRow(pageUtil.PageIndex),
                                                              pageUtil.Pagesize) as List<TUReserve>;

            }
        }


        /// <summary> 
        /// QueryUReserve  
        /// </summary>
        /// <param name="uReserve"></param>
        /// <returns>list</returns>
        public IList<Hashtable> QueryUReserve(TUReserve uReserve)
        {
            // Uses the same parameter object as SearchUReserve but returns Hashtable rows from
            // QueryTUReserve, the statement that QueryUReservePage pages.
            return ExecuteQueryForList<Hashtable>("TUReserveMap.QueryTUReserve", uReserve);
        }
        /// <summary> 
        /// SelectDestineRoomAmount  
        /// </summary>
        /// <param name="uReserve"></param>
        /// <returns>list</returns>
        public IList<Hashtable> SelectDestineRoomAmount(Hashtable uReserve)
        {
            // Takes a Hashtable, so the caller decides which keys the statement receives.
            return ExecuteQueryForList<Hashtable>("TUReserveMap.SelectDestineRoomAmount", uReserve);
        }

        public IList<Hashtable> QueryUReserveAndRoom(TUReserve uReserve)
        {
            // This is the unpaged form with a TUReserve parameter. The Hashtable overload further
            // down runs the same statement with optional paging.
            return ExecuteQueryForList<Hashtable>("TUReserveMap.QueryUReserveAndRoom", uReserve);
        }
        public IList<Hashtable> SelectReserveByReserveRoom(TUReserve uReserve)
        {
            // Runs SelectTUReserveByRoom and returns Hashtable rows.
            return ExecuteQueryForList<Hashtable>("TUReserveMap.SelectTUReserveByRoom", uReserve);
        }
        public IList<Hashtable> QueryUReserve_qly(Hashtable uReserve)
        {
            // Hashtable-parameter query against the QueryTUReserve_qly statement.
            return ExecuteQueryForList<Hashtable>("TUReserveMap.QueryTUReserve_qly", uReserve);
        }


        public IList<Hashtable> QueryUReservePage(TUReserve uReserve, PageUtil pageUtil)
        {
            if (pageUtil == null)
            {
                // A null PageUtil returns every QueryTUReserve row as Hashtables, with no count
                // written.
                return ExecuteQueryForList<Hashtable>("TUReserveMap.QueryTUReserve", uReserve);
            }
            else
            {
                // Bounds run from start row plus one to start row plus page size, sorted by
                // create_time descending. A start row of 0 with a page size of 15 gives rows 1 to
                // 15. The total count is written back into pageUtil by ref.
                return QueryForListWithPage<Hashtable>("TUReserveMap.QueryTUReserve", uReserve,
                                                              "create_time desc", pageUtil.getStartRow(pageUtil.PageIndex) + 1,
                                                              pageUtil.getStartRow(pageUtil.PageIndex) + pageUtil.Pagesize,
                                                              ref pageUtil._totalCount);
            }
        }

        public IList<Hashtable> QueryUReservePage_ww(TUReserve uReserve, PageUtil pageUtil)
        {
            if (pageUtil == null)
            {
                return ExecuteQueryForList<Hashtable>("TUReserveMap.QueryTUReserve_ww", uReserve);
            }
            else
            {

                // Pages QueryTUReserve_ww by start row and size only. No ordering string is passed
                // and the total count is left untouched.
                return ExecuteQueryForList<Hashtable>("TUReserveMap.QueryTUReserve_ww", uReserve, pageUtil.getStartRow(pageUtil.PageIndex),
                                                              pageUtil.Pagesize);
            }
        }

        public IList<Hashtable> QueryUReserveAndRoom(Hashtable uReserve, PageUtil pageUtil)
        {
            if (pageUtil == null)
            {
                return ExecuteQueryForList<Hashtable>("TUReserveMap.QueryUReserveAndRoom", uReserve);
            }
            else
            {

                // Uses the same bounds, create_time ordering and total-count write-back as
                // QueryUReservePage, but takes a Hashtable parameter.
                return QueryForListWithPage<Hashtable>("TUReserveMap.QueryUReserveAndRoom", uReserve,
                                                              "create_time desc", pageUtil.getStartRow(pageUtil.PageIndex) + 1,
                                                              pageUtil.getStartRow(pageUtil.PageIndex) + pageUtil.Pagesize, ref pageUtil._totalCount);
            }
        }

        /// <summary> 
        /// Delete
        /// </summary> 
        public bool DeleteUReserve(TUReserve uReserve)
        {
            int count = ExecuteDelete("TUReserveMap.DeleteTUReserve", uReserve);
            // The bool comes from inttobool applied to the affected-row count.
            return Core.Common.Utils.Utils.inttobool(count);
        }

        /// <summary> 
        /// update 
        /// </summary>
        public bool UpdateUReserve(TUReserve uReserve)
        {
            int count = ExecuteUpdate("TUReserveMap.UpdateTUReserve", uReserve);
            return Core.Common.Utils.Utils.inttobool(count);
        }
        /// <summary> 
        /// update 
        /// </summary>
        public bool UpdateUReserve_wd(TUReserve uReserve)
        {
            // A second update statement, UpdateTUReserve_wd, for the same object; the columns it
            // writes are set by that statement.
            int count = ExecuteUpdate("TUReserveMap.UpdateTUReserve_wd", uReserve);
            return Core.Common.Utils.Utils.inttobool(count);
        }
        /// <summary> 
        /// save 
        /// </summary> 
        public bool SaveUReserve(TUReserve uReserve)
        {
            long count = (long)ExecuteInsert("TUReserveMap.InsertTUReserve", uReserve);
            // The insert result is cast to long and converted by longtobool.
            return Core.Common.Utils.Utils.longtobool(count);
        }
    }
}
