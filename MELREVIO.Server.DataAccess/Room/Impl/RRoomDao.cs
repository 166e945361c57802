/*
 * Data access for rooms (TRRoom) through the TRRoomMap statements: typed search and query, insert,
 * delete, several update variants, and reporting queries that return Hashtable rows. Most methods
 * pass the TRRoom straight through as the parameter object. QueryRoomReserveInfo and
 * QueryRoomManageInfoPage instead copy chosen fields into a Hashtable, and GetLianFangBalance
 * wraps a hotel code, so only those keys reach the statement. The class declares no fields, so
 * each call stands alone.
 */
using System.Collections;
using System.Collections.Generic;


using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Room;
namespace MELREVIO.Server.DataAccess.Room.Impl
{
	public class RRoomDao : BaseDao, IRRoomDao
	{
        #region TRRoom

        public List<TRRoom> SearchRRoom(TRRoom rRoom)
		{
			// The as cast gives null rather than throwing when the returned list is not a
			// List<TRRoom>; QueryRRoom behaves the same way.
			return ExecuteQueryForList<TRRoom>("TRRoomMap.SelectTRRoom", rRoom) as List<TRRoom>;
		}

        public List<TRRoom> QueryRRoom(TRRoom rRoom)
		{
            return ExecuteQueryForList<TRRoom>("TRRoomMap.QueryTRRoom", rRoom) as List<TRRoom>;
		}

		public bool DeleteRRoom(TRRoom rRoom)
		{
			int num = ExecuteDelete("TRRoomMap.DeleteTRRoom", rRoom);
			return Utils.inttobool(num);
		}

		public bool UpdateRRoom(TRRoom rRoom)
		{
			int num = ExecuteUpdate("TRRoomMap.UpdateTRRoom", rRoom);
			return Utils.inttobool(num);
		}
        /// <summary>
        /// UpdateRRoom_code, UpdateRoomLock and UpdateAllRoomLockCol differ from UpdateRRoom only
        /// in the statement id; which columns each writes and which rows it matches is set in the
        /// mapped statement, not here.
        /// </summary>
        public bool UpdateRRoom_code(TRRoom rRoom)
		{
			int num = ExecuteUpdate("TRRoomMap.UpdateTRRoom_code", rRoom);
			return Utils.inttobool(num);
		}
        public bool UpdateRoomLock(TRRoom rRoom)
        {
            int num = ExecuteUpdate("TRRoomMap.UpdateRoomLock", rRoom);
            return Utils.inttobool(num);
        }
        public bool UpdateAllRoomLockCol(TRRoom rRoom)
        {
            int num = ExecuteUpdate("TRRoomMap.UpdateAllRoomLockCol", rRoom);
            return Utils.inttobool(num);
        }
		public bool SaveRRoom(TRRoom rRoom)
		{
			long num = (long)ExecuteInsert("TRRoomMap.InsertTRRoom", rRoom);
			return Utils.longtobool(num);
		}

        #endregion


        public IList<Hashtable> QueryRoomOrder(TRRoom rRoom)
        {
            return ExecuteQueryForList<Hashtable>("TRRoomMap.SelectRoomOrder", rRoom);
        }

        public IList<Hashtable> QueryRoomReserveInfo(TRRoom rRoom)
        {
            Hashtable hashtable = new Hashtable();
            // Only these four values are sent, so any other field set on rRoom has no effect on
            // this query; rRoom must not be null or reading RoomCode throws before any query runs.
            hashtable.Add("RoomCode", rRoom.RoomCode);
            hashtable.Add("HotelCode", rRoom.HotelCode);
            hashtable.Add("Building", rRoom.Building);
            hashtable.Add("Floor", rRoom.Floor);
            return ExecuteQueryForList<Hashtable>("TRRoomMap.SelectRoomReserveInfo", hashtable);
        }

        public IList<Hashtable> QueryRoomOrderInfo(TRRoom rRoom)
        {
            return ExecuteQueryForList<Hashtable>("TRRoomMap.SelectRoomOrderInfo", rRoom);
        }

        public IList<Hashtable> QueryRRoom_qly(Hashtable hashtable)
        {
            // The caller's Hashtable is passed as is, so its keys must match the parameter names
            // the statement uses.
            return base.ExecuteQueryForList<Hashtable>("TRRoomMap.QueryTRRoom_qly", hashtable);
        }

        public IList<Hashtable> QueryRoomManageInfoPage(TRRoom rRoom, PageUtil pageUtil)
        {
            Hashtable tb = new Hashtable();
            tb.Add("HotelCode", rRoom.HotelCode);//酒店编码
            tb.Add("RoomNo", rRoom.RoomNo);//房间号
            tb.Add("RoomTypeCode", rRoom.RoomTypeCode);//房间类型
            tb.Add("RoomStateCode", rRoom.RoomStateCode);//房间状态
            // With no PageUtil the same statement returns every matching row; otherwise the start
            // row comes from getStartRow for PageIndex and Pagesize is passed as the row count.
            if (pageUtil != null)
            {
                return this.ExecuteQueryForList<Hashtable>("TRRoomMap.QueryRoomManageInfoPage", tb,
                              pageUtil.getStartRow(pageUtil.PageIndex), pageUtil.Pagesize);
            }
            else
            {
                return this.ExecuteQueryForList<Hashtable>("TRRoomMap.QueryRoomManageInfoPage", tb);
            }
        }

        public IList<Hashtable> GetLianFangBalance(string hotelCode)
        {
            Hashtable tb = new Hashtable();
            tb.Add("HotelCode", hotelCode);
            return ExecuteQueryForList<Hashtable>("TRRoomMap.GetLianFangBalance", tb);
        }
	}
}
