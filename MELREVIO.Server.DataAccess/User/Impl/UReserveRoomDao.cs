/*
 * Reads and writes reserved-room data through the TUReserveRoomMap statement map.
 * SelectDestineRoom is the one method that reshapes its input: it copies chosen TUReserve fields
 * into a Hashtable under the statement's key names, and fills a missing InTime1 on the caller's
 * own object. SelectDestineRoomInfo offers optional paging ordered by in_time. The
 * QueryTUReserveRoom statement is exposed three ways: a typed List, a typed IList and Hashtable
 * rows. Writes return bools built from the affected-row count or insert result.
 */
using System;
using System.Collections.Generic;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.DataAccess.User;
using MELREVIO.Server.Core.DataAccess.Impl;
using System.Collections;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.DataAccess.User.Impl
{
    /// <summary>
    /// UReserveRoomDaoImpl
    /// </summary>
    public class UReserveRoomDao : BaseDao, IUReserveRoomDao
    {
        /// <summary>
        /// 预定房
        /// </summary>
        /// <param name="uReserve"></param>
        /// <returns></returns>
        public IList<Hashtable> SelectDestineRoom(TUReserve uReserve, string NoIn = "")
        {
            // Only these six keys reach the statement, and any other TUReserve field is ignored;
            // renaming a key changes what the statement receives.
            Hashtable ht = new Hashtable();
            ht.Add("InTime", uReserve.InTime);// 入住时间
            // When InTime1 is null, it is set to today's date at midnight on the passed-in object
            // itself, so the caller sees that change after the call.
            if (!uReserve.InTime1.HasValue)
                uReserve.InTime1 = DateTime.Now.Date;
            ht.Add("InTime1", uReserve.InTime1); // 离店时间
            // OrderNo is passed under the key RelaCode, not under its own name.
            ht.Add("RelaCode", uReserve.OrderNo);
            ht.Add("Hotelcode", uReserve.Hotelcode);
            ht.Add("State", uReserve.State);
            // NoIn is passed through as given, and defaults to an empty string when the caller
            // omits it.
            ht.Add("NoIn", NoIn);
            return ExecuteQueryForList<Hashtable>("TUReserveRoomMap.SelectDestineRoom", ht);
        }
        public IList<Hashtable> SelectDestineRoomInfo(Hashtable hasTable, PageUtil pageUtil)
        {
            if (pageUtil == null)
            {
                // A null PageUtil returns the whole SelectDestineRoomInfo result.
                return ExecuteQueryForList<Hashtable>("TUReserveRoomMap.SelectDestineRoomInfo", hasTable);
            }
            else
            {
                // Bounds run from start row plus one to start row plus page size, ordered by
                // in_time descending rather than create_time. The total count is written back into
                // pageUtil by ref.
                return QueryForListWithPage<Hashtable>("TUReserveRoomMap.SelectDestineRoomInfo", hasTable,
                                                              "in_time desc", pageUtil.getStartRow(pageUtil.PageIndex) + 1,
                                                              pageUtil.getStartRow(pageUtil.PageIndex) + pageUtil.Pagesize,
                                                              ref pageUtil._totalCount);
            }
        }
        /// <summary>
        /// 预定房
        /// </summary>
        /// <param name="uReserveRoom"></param>
        /// <returns></returns>
        public List<TUReserveRoom> QueryUReserveRoomJob(TUReserveRoom uReserveRoom)
        {
            // Returns typed rows from the same QueryTUReserveRoom statement that QueryUReserveRoom
            // and QueryUReserveRoomRetunObject run. The as cast gives null if the list is not a
            // List<TUReserveRoom>.
            return ExecuteQueryForList<TUReserveRoom>("TUReserveRoomMap.QueryTUReserveRoom", uReserveRoom) as List<TUReserveRoom>;
        }
        /// <summary> 
        /// SearchUReserveRoom  
        /// </summary>
        /// <param name="uReserveRoom"></param>
        /// <returns>list</returns>
        public IList<Hashtable> SearchUReserveRoom(TUReserveRoom uReserveRoom)
        {
            // Runs SelectTUReserveRoom and returns Hashtable rows.
            return ExecuteQueryForList<Hashtable>("TUReserveRoomMap.SelectTUReserveRoom", uReserveRoom);
        }

        /// <summary> 
        /// QueryUReserveRoom  
        /// </summary>
        /// <param name="uReserveRoom"></param>
        /// <returns>list</returns>
        public IList<Hashtable> QueryUReserveRoom(TUReserveRoom uReserveRoom)
        {
            // Hashtable form of the QueryTUReserveRoom statement.
            return ExecuteQueryForList<Hashtable>("TUReserveRoomMap.QueryTUReserveRoom", uReserveRoom);
        }
        public IList<TUReserveRoom> QueryUReserveRoomRetunObject(TUReserveRoom uReserveRoom)
        {
            // Typed IList form of QueryTUReserveRoom. No as cast is applied, so the helper's list
            // is returned as it is.
            return ExecuteQueryForList<TUReserveRoom>("TUReserveRoomMap.QueryTUReserveRoom", uReserveRoom);
        }
        /// <summary> 
        /// Delete
        /// </summary> 
        public bool DeleteUReserveRoom(TUReserveRoom uReserveRoom)
        {
            int count = ExecuteDelete("TUReserveRoomMap.DeleteTUReserveRoom", uReserveRoom);
            // The bool is formed by inttobool from the delete count.
            return Core.Common.Utils.Utils.inttobool(count);
        }

        /// <summary> 
        /// update 
        /// </summary>
        public bool UpdateUReserveRoom(TUReserveRoom uReserveRoom)
        {
            int count = ExecuteUpdate("TUReserveRoomMap.UpdateTUReserveRoom", uReserveRoom);
            return Core.Common.Utils.Utils.inttobool(count);
        }

        /// <summary> 
        /// save 
        /// </summary> 
        public bool SaveUReserveRoom(TUReserveRoom uReserveRoom)
        {
            long count = (long)ExecuteInsert("TUReserveRoomMap.InsertTUReserveRoom", uReserveRoom);
            // The insert result is cast to long and converted by longtobool.
            return Core.Common.Utils.Utils.longtobool(count);
        }


        /// <summary> 
        /// SearchUReserveRoom_day  
        /// </summary>
        /// <param name="uReserveRoom"></param>
        /// <returns>list</returns>
        public IList<Hashtable> SearchUReserveRoom_day(TUReserveRoom uReserveRoom)
        {
            // Runs the SelectTUReserveRoom_day statement and returns Hashtable rows.
            return ExecuteQueryForList<Hashtable>("TUReserveRoomMap.SelectTUReserveRoom_day", uReserveRoom);
        }


        public IList<Hashtable> SearchUReserveRoom_qly(Hashtable hashtable)
        {
            // Hashtable-parameter query against SelectTUReserveRoom_qly.
            return ExecuteQueryForList<Hashtable>("TUReserveRoomMap.SelectTUReserveRoom_qly", hashtable);
        }
    }
}
