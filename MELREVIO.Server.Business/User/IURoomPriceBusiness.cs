using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.User;

namespace MELREVIO.Server.Business.User
{
    /// <summary>
    /// Room price plan operations. SearchURoomPrice needs an extra noid string besides the
    /// TURoomPrice, while every other member takes the entity alone. Query and Query_ww share the
    /// same signature.
    /// </summary>
    public interface IURoomPriceBusiness
    {
             /// <summary>
        /// 根据条件查询价格方案信息
        /// </summary>
        /// <param name="uRoomPrice"></param>
        /// <returns></returns>
        List<TURoomPrice> SearchURoomPrice(TURoomPrice uRoomPrice,string noid);

    
        /// <summary>
        /// 根据表名查询价格方案信息
        /// </summary>
        /// <param name="uRoomPrice"></param>
        /// <returns></returns>
        IList<Hashtable> QueryURoomPrice(TURoomPrice uRoomPrice);


        /// <summary>
        /// 根据表名查询价格方案信息
        /// </summary>
        /// <param name="uRoomPrice"></param>
        /// <returns></returns>
        IList<Hashtable> QueryURoomPrice_ww(TURoomPrice uRoomPrice);

        /// <summary>
        /// 删除价格方案信息
        /// </summary>
        /// <param name="uRoomPrice"></param>
        /// <returns></returns>
        bool DeleteURoomPrice(TURoomPrice uRoomPrice);

        /// <summary>
        /// 更新价格方案信息
        /// </summary>
        /// <param name="uRoomPrice"></param>
        /// <returns></returns>
        bool UpdateURoomPrice(TURoomPrice uRoomPrice);

        /// <summary>
        /// 添加价格方案信息
        /// </summary>
        /// <param name="uRoomPrice"></param>
        /// <returns></returns> 
        bool SaveURoomPrice(TURoomPrice uRoomPrice);
    }
}
