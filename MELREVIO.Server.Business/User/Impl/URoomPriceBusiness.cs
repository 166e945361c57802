/*
 * Forwards time-period room price operations to the URoomPriceDao on the inherited
 * DataAccessFacade, with no added logic. Reads come as TURoomPrice entities from SearchURoomPrice
 * or as Hashtable rows from QueryURoomPrice and QueryURoomPrice_ww; writes return the DAO's
 * boolean.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.Business.User.Impl
{
    public class URoomPriceBusiness : BusinessDataAccessFacade, IURoomPriceBusiness
    {
        /// <summary> 特定时间段价格表用户查询</summary> 
        public List<TURoomPrice> SearchURoomPrice(TURoomPrice uRoomPrice, string noid)
        {
            // The noid string travels with the filter to the DAO untouched; this is the only
            // method here that takes it.
            return DataAccessFacade.URoomPriceDao.SearchURoomPrice(uRoomPrice, noid);
        }

        /// <summary> 特定时间段价格表用户查询</summary>
        public IList<System.Collections.Hashtable> QueryURoomPrice(TURoomPrice uRoomPrice)
        {
            return DataAccessFacade.URoomPriceDao.QueryURoomPrice(uRoomPrice);
        }


        /// <summary>
        /// Same input and result types as QueryURoomPrice, but a separate DAO query.
        /// </summary>
        public IList<System.Collections.Hashtable> QueryURoomPrice_ww(TURoomPrice uRoomPrice)
        {
            return DataAccessFacade.URoomPriceDao.QueryURoomPrice_ww(uRoomPrice);
        }

        /// <summary> 特定时间段价格表用户删除</summary> 
        public bool DeleteURoomPrice(TURoomPrice uRoomPrice)
        {
            return DataAccessFacade.URoomPriceDao.DeleteURoomPrice(uRoomPrice);
        }

        /// <summary> 特定时间段价格表用户编辑</summary>
        public bool UpdateURoomPrice(TURoomPrice uRoomPrice)
        {
            return DataAccessFacade.URoomPriceDao.UpdateURoomPrice(uRoomPrice);
        }

        /// <summary> 特定时间段价格表用户增加</summary> 
        public bool SaveURoomPrice(TURoomPrice uRoomPrice)
        {
            return DataAccessFacade.URoomPriceDao.SaveURoomPrice(uRoomPrice);
        }
    }
}
