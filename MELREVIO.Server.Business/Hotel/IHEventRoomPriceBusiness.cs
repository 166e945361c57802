/*
 * Declares the THEventRoomPrice contract: a typed List search plus delete, update and save calls
 * that return bool, each taking one THEventRoomPrice.
 */
using System.Collections.Generic;
using MELREVIO.Server.NewModel.Hotel;


namespace MELREVIO.Server.Business.Hotel
{
    public interface IHEventRoomPriceBusiness
    {
        List<THEventRoomPrice> SearchTHEventRoomPrice(THEventRoomPrice THEventTarget);
        bool DeleteTHEventRoomPrice(THEventRoomPrice THEventRoomPrice);
        bool UpdateTHEventRoomPrice(THEventRoomPrice THEventRoomPrice);
        bool SaveTHEventRoomPrice(THEventRoomPrice THEventRoomPrice);
    }
}
