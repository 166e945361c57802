/*
 * Declares the business contract for TRHourRoom records; both reads return typed TRHourRoom lists
 * rather than Hashtable rows, and delete, update and save return a bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Room;

namespace MELREVIO.Server.Business.Room
{
    /// <summary>
    /// 业务访问层接口
    /// </summary>
    public interface IRHourRoomBusiness
    {
        List<TRHourRoom> SearchRHourRoom(TRHourRoom rHourRoom);
        List<TRHourRoom> QueryRHourRoom(TRHourRoom rHourRoom);
        bool DeleteRHourRoom(TRHourRoom rHourRoom);
        bool UpdateRHourRoom(TRHourRoom rHourRoom);
        bool SaveRHourRoom(TRHourRoom rHourRoom);
    }
}
