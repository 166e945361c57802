/*
 * Search, delete, update and save for THMessage; search returns a typed list and each write
 * returns a bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;
namespace MELREVIO.Server.Business.Hotel
{
    public interface IHMessageBusiness
    {
        List<THMessage> SearchHMessage(THMessage hMessage);
        bool DeleteHMessage(THMessage hMessage);
        bool UpdateHMessage(THMessage hMessage);
        bool SaveHMessage(THMessage hMessage);
    }
}
