/*
 * Maps an order's source code and type code, both compared as exact strings, to a media
 * identification string. The chosen enum member's name becomes text, and the private helper
 * replaces its underscores with hyphens. Pairs with no match yield an empty string.
 */
namespace MELREVIO.Server.NewCommon.OTA
{
    using System;
    using MELREVIO.Server.NewModel.Utils;

    public class Common
    {
        /// <summary>
        /// 获取媒体标识
        /// </summary>
        public static string GetMediIdentification(string orderSource, string orderType)
        {
            string MediIdentification = string.Empty;
            // Source codes 4, 2, 3 and 7 each pair with type 5 or type 1; for example, source "4"
            // with type "5" gives "XC-HOTEL". Null inputs fail every test without throwing.
            if (orderSource == "4" && orderType == "5")
            {
                MediIdentification = ConvertUnderline(CommonEnums.OTAMediIdentification.XC_HOTEL.ToString());
            }
            else if (orderSource == "4" && orderType == "1")
            {
                MediIdentification = ConvertUnderline(CommonEnums.OTAMediIdentification.XC_FLIGHT.ToString());
            }
            else if (orderSource == "2" && orderType == "5")
            {
                MediIdentification = ConvertUnderline(CommonEnums.OTAMediIdentification.Ctrip_HOTEL.ToString());
            }
            else if (orderSource == "2" && orderType == "1")
            {
                MediIdentification = ConvertUnderline(CommonEnums.OTAMediIdentification.Ctrip_FLIGHT.ToString());
            }
            else if (orderSource == "3" && orderType == "5")
            {
                MediIdentification = ConvertUnderline(CommonEnums.OTAMediIdentification.Qunar_HOTEL.ToString());
            }
            else if (orderSource == "3" && orderType == "1")
            {
                MediIdentification = ConvertUnderline(CommonEnums.OTAMediIdentification.Qunar_FLIGHT.ToString());
            }
            else if (orderSource == "7" && orderType == "5")
            {
                MediIdentification = ConvertUnderline(CommonEnums.OTAMediIdentification.Tuniu_HOTEL.ToString());
            }
            else if (orderSource == "7" && orderType == "1")
            {
                MediIdentification = ConvertUnderline(CommonEnums.OTAMediIdentification.Tuniu_FLIGHT.ToString());
            }

            // Returns string.Empty, never null, when no branch matched.
            return MediIdentification;
        }

        private static string ConvertUnderline(string p)
        {
            // Only underscores change; other characters and letter case stay as in the enum name.
            return p.Replace('_', '-');
        }
    }
}
