/*
 * Defines access to serial numbers. GetSerialNo maps a code string to a string, GetBillNo returns
 * one for a THSerial, and THSerial rows can be saved, updated and searched.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;

namespace MELREVIO.Server.DataAccess.Hotel
{
    public interface ISerialNoDao
    {
        string GetSerialNo(string code);

        string GetBillNo(THSerial hSerial);

        /// <summary>
        /// 新增序列
        /// </summary>
        /// <param name="hSerial"></param>
        /// <returns></returns>
        bool SaveSerial(THSerial hSerial);

        /// <summary>
        /// 修改序列
        /// </summary>
        /// <param name="hSerial"></param>
        /// <returns></returns>
        bool UpdateSerial(THSerial hSerial);

        List<THSerial> SearchSerial(THSerial hSerial);
    }
}
