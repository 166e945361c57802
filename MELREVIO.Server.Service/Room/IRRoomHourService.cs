/*
 * WCF service contract for TRHourRoom records, with save, two searches, update and delete. Save,
 * update and delete return a string, and both searches return a list of TRHourRoom.
 */
using System.Collections.Generic;
using System.ServiceModel;

using MELREVIO.Server.Models.Room;
namespace MELREVIO.Server.Service.Room
{
    [ServiceContract]
    public interface IRRoomHourService
    {
        /// <summary>
        /// 保存钟点房类型
        /// </summary>
        [OperationContract]
        string SaveRHourRoom(TRHourRoom trHourRoom);

        /// <summary>
        /// 查询钟点房类型
        /// </summary>
        [OperationContract]
        List<TRHourRoom> SearchRHourRoom(TRHourRoom trHourRoom);

        /// <summary>
        /// Shares SearchRHourRoom's signature; the implementation decides how the two differ.
        /// </summary>
        [OperationContract]
        List<TRHourRoom> LS_SearchRHourRoom(TRHourRoom trHourRoom);

        /// <summary>
        /// 修改钟点房类型
        /// </summary>
        [OperationContract]
        string UpdateRHourRoom(TRHourRoom trHourRoom);

        /// <summary>
        /// 删除钟点房类型
        /// </summary>
        [OperationContract]
        string DeleteRHourRoom(TRHourRoom trHourRoom);
    }
}
