/*
 * Declares the THEventPointExchRoom contract: a typed List search plus delete, update and save
 * calls that return bool, all taking one THEventPointExchRoom.
 */
using System.Collections.Generic;
using MELREVIO.Server.NewModel.Hotel;

namespace MELREVIO.Server.Business.Hotel
{
    public interface IHEventPointExchRoomBusiness
    {
        List<THEventPointExchRoom> SearchTHEventPointExchRoom(THEventPointExchRoom THEventPointExchRoom);
        bool DeleteTHEventPointExchRoom(THEventPointExchRoom THEventPointExchRoom);
        bool UpdateTHEventPointExchRoom(THEventPointExchRoom THEventPointExchRoom);
        bool SaveTHEventPointExchRoom(THEventPointExchRoom THEventPointExchRoom);
    }
}
