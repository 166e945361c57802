/*
 * Contract for THGuestcontrol records: one search returning a typed list, and update, insert and
 * delete each taking one record and returning a bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;

namespace MELREVIO.Server.Business.Hotel
{
    public interface IHGuestcontrolBusiness
    {

        List<THGuestcontrol> SearchGuestcontrol(THGuestcontrol thguest);
        bool UpdateGuestcontrol(THGuestcontrol thguestcontrol);
        bool InsertGuestcontrol(THGuestcontrol thguestcontrol);
        bool DeleteGuestcontrol(THGuestcontrol thguestcontrol);
    }
}
