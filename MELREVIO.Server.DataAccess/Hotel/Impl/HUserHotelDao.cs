/*
 * Gives user-to-hotel records (THUserHotel) the same five operations as the other hotel DAOs:
 * typed select, Hashtable query, delete, update and insert. Each is a single BaseDao call on a
 * THUserHotelMap statement, with the record as the parameter.
 */
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Models.Hotel;
using System.Collections;
using System.Collections.Generic;

namespace MELREVIO.Server.DataAccess.Hotel.Impl
{
    public class HUserHotelDao : BaseDao, IHUserHotelDao
    {
        //查询
        public List<THUserHotel> SearchHUserHotel(THUserHotel hUserHotel)
        {
            return (List<THUserHotel>)ExecuteQueryForList<THUserHotel>("THUserHotelMap.SelectTHUserHotel", hUserHotel);
        }
        //查询
        public IList<Hashtable> QueryHUserHotel(THUserHotel hUserHotel)
        {
            // Returns each row as a Hashtable, so the columns need not map onto THUserHotel
            // properties.
            return ExecuteQueryForList<Hashtable>("THUserHotelMap.QueryTHUserHotel", hUserHotel);
        }
        //删除
        public bool DeleteHUserHotel(THUserHotel hUserHotel)
        {
            int result = ExecuteDelete("THUserHotelMap.DeleteTHUserHotel", hUserHotel);
            return Utils.inttobool(result);
        }
        //修改
        public bool UpdateHUserHotel(THUserHotel hUserHotel)
        {
            int result = ExecuteUpdate("THUserHotelMap.UpdateTHUserHotel", hUserHotel);
            return Utils.inttobool(result);
        }
        //添加
        public bool SaveHUserHotel(THUserHotel hUserHotel)
        {
            // The insert result is cast to long, so longtobool rather than inttobool decides
            // success.
            long result = (long)ExecuteInsert("THUserHotelMap.InsertTHUserHotel", hUserHotel);
            return Utils.longtobool(result);
        }
    }
}
