/*
 * Holds one nested enum of OTA sources, each member pairing a channel name with HOTEL or FLIGHT;
 * the values are implicit, numbered from 0 in declared order.
 */
using System;

namespace MELREVIO.Server.NewModel.Utils
{
    public class CommonEnums
    {
        /// <summary>
        /// OTA 媒体标识（写入时下划线换成连字符）
        /// </summary>
        public enum OTAMediIdentification
        {
            XC_HOTEL,
            XC_FLIGHT,
            Ctrip_HOTEL,
            Ctrip_FLIGHT,
            Qunar_HOTEL,
            Qunar_FLIGHT,
            Tuniu_HOTEL,
            Tuniu_FLIGHT
        }
    }
}
