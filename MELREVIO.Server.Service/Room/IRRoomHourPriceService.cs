/*
 * WCF service contract for TRHourRoomPrice records, with a list save-or-update, a search and a
 * delete.
 */
using System.Collections.Generic;
using System.ServiceModel;

using MELREVIO.Server.Models.Room;
namespace MELREVIO.Server.Service.Room
{
    /// <summary>
    /// All three operations are exposed; the save takes a whole list, while search and delete take
    /// a single record.
    /// </summary>
    [ServiceContract]
    public interface IRRoomHourPriceService
    {
        /// <summary>
        /// 保存或更新钟点报价
        /// </summary>
        [OperationContract]
        string SaveRHourRoomPrice(List<TRHourRoomPrice> trHourRoomPrices);

        /// <summary>
        /// 查询钟点报价
        /// </summary>
        [OperationContract]
        List<TRHourRoomPrice> SearchRHourRoomPrice(TRHourRoomPrice rHourRoomPrice);

        /// <summary>
        /// 删除钟点报价
        /// </summary>
        [OperationContract]
        string DeleteRHourRoomPrice(TRHourRoomPrice rHourRoomPrice);
    }
}
