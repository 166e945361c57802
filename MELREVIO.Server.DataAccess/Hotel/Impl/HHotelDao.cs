/*
 * Runs THHotelMap statements for hotels through BaseDao: the usual THHotel search, query, delete,
 * update and insert, plus a second update statement, two queries that take a Hashtable of
 * parameters and a lookup by link code. Writes reduce the helper result to a bool through Utils.
 */
using System.Collections.Generic;
using MELREVIO.Server.DataAccess.Hotel;
using MELREVIO.Server.Core.Common;
using MELREVIO.Server.Models;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Core.Common.Utils;
using System.Collections;
using System.Collections.ObjectModel;

namespace MELREVIO.Server.DataAccess.Hotel.Impl 
{
    public class HHotelDao : BaseDao, IHHotelDao
    {
        #region 查找
        public List<THHotel> SearchHHotel(THHotel hHotel)
        {
            return (List<THHotel>)ExecuteQueryForList<THHotel>("THHotelMap.SelectTHHotel", hHotel);
        }

        public IList<Hashtable> QueryHHotel(THHotel hHotel)
        {
            return ExecuteQueryForList<Hashtable>("THHotelMap.QueryTHHotel", hHotel);
        }
        #endregion

        #region 删除
        public bool DeleteHHotel(THHotel hHotel)
        {
            int count = ExecuteDelete("THHotelMap.DeleteTHHotel", hHotel);
            return Utils.inttobool(count);
        }
        #endregion

        #region 修改
        public bool UpdateHHotel(THHotel hHotel)
        {
            int count = ExecuteUpdate("THHotelMap.UpdateTHHotel", hHotel);
            return Utils.inttobool(count);
        }

        /// <summary>
        /// Takes the same THHotel input as UpdateHHotel but runs the UpdateTHHotellink statement,
        /// so what it changes is defined by that statement rather than by UpdateTHHotel.
        /// </summary>
        public bool UpdateHHotel_Server(THHotel hHotel)
        {
            int count = ExecuteUpdate("THHotelMap.UpdateTHHotellink", hHotel);
            return Utils.inttobool(count);
        }
        #endregion

        #region 保存
        public bool SaveHHotel(THHotel hHotel)
        {
            long count = (long)ExecuteInsert("THHotelMap.InsertTHHotel", hHotel);
            return Utils.longtobool(count);
        }
        #endregion

        /// <summary>
        /// Filters arrive as a loose Hashtable, so the keys callers put in must match whatever
        /// parameter names the QueryTHHotel_qly statement reads.
        /// </summary>
        public IList<Hashtable> QueryHHotel_qly(Hashtable hashtable)
        {
            return ExecuteQueryForList<Hashtable>("THHotelMap.QueryTHHotel_qly", hashtable);
        }

        public IList<Hashtable> QueryTHHotel_qlylink(Hashtable hastable)
        {
            return ExecuteQueryForList<Hashtable>("THHotelMap.QueryTHHotel_qlylink",hastable);        
        }

        public System.Collections.ObjectModel.ObservableCollection<THHotel> SearchHotelsWidthLinkCode(string linkCode)
        {
            // Passes the bare link code string as the parameter object and copies the query
            // results into a new ObservableCollection, so later changes to that collection do not
            // touch the helper's list.
            return new ObservableCollection<THHotel>(ExecuteQueryForList<THHotel>("THHotelMap.SearchHotelsWidthLinkCode", linkCode));
        }
    }
}
