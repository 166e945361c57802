/*
 * Declares the business contract for TSQueue records plus two calls on THHotel models from the
 * Hotel namespace.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Sms;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.Business.Sms
{
    /// <summary>
    /// 业务访问层接口
    /// </summary>
    public interface ISQueueBusiness
    {
        /// <summary>
        /// The only TSQueue search takes a PageUtil and returns an IList.
        /// </summary>
        IList<TSQueue> SearchSQueue(TSQueue sQueue, PageUtil pageUtil);
        IList<Hashtable> QuerySQueue(TSQueue sQueue);
        bool DeleteSQueue(TSQueue sQueue);
        bool UpdateSQueue(TSQueue sQueue);
        bool SaveSQueue(TSQueue sQueue);

        /// <summary>
        /// Reads THHotel rather than TSQueue, which is why the Hotel models namespace is imported.
        /// </summary>
        List<THHotel> SeachHotelSign(THHotel hHotel);
        bool UpdateHotelSign(THHotel hHotel);
    }
}
