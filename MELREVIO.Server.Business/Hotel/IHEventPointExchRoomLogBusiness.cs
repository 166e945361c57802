/*
 * Declares the THEventPointExchRoomLog contract. Its search is the only member that also takes a
 * PageUtil beside the model, and its three writes return bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.NewModel.Hotel;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.Business.Hotel
{
    public interface IHEventPointExchRoomLogBusiness
    {
        List<THEventPointExchRoomLog> SearchTHEventPointExchRoomLog(THEventPointExchRoomLog THEventPointExchRoomLog, PageUtil pageUtil);
        bool DeleteTHEventPointExchRoomLog(THEventPointExchRoomLog THEventPointExchRoomLog);
        bool UpdateTHEventPointExchRoomLog(THEventPointExchRoomLog THEventPointExchRoomLog);
        bool SaveTHEventPointExchRoomLog(THEventPointExchRoomLog THEventPointExchRoomLog);
    }
}
