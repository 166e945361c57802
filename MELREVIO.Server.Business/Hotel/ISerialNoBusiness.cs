/*
 * GetSerialNo takes a code string and GetBillNo takes a THSerial, and both return strings;
 * THSerial records also get save, update and search.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;

namespace MELREVIO.Server.Business.Hotel
{
    public interface ISerialNoBusiness
    {
        string GetSerialNo(string code);
        string GetBillNo(THSerial hSerial);
        bool SaveSerial(THSerial hSerial);
        bool UpdateSerial(THSerial hSerial);
        List<THSerial> SearchSerial(THSerial hSerial);
    }
}
