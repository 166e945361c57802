/*
 * Declares search, delete, update and save for THEventTarget from the NewModel namespace; search
 * returns a typed list and each write returns a bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.NewModel.Hotel;

namespace MELREVIO.Server.Business.Hotel
{
    public interface IHEventTargetBusiness
    {
        List<THEventTarget> SearchTHEventTarget(THEventTarget THEventTarget);
        bool DeleteTHEventTarget(THEventTarget THEventTarget);
        bool UpdateTHEventTarget(THEventTarget THEventTarget);
        bool SaveTHEventTarget(THEventTarget THEventTarget);
    }
}
