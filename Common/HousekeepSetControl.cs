/*
 * Answers on/off questions from hotel system constants. Each check queries the constant by code on
 * every call and treats it as on only when the first match's first value is the string 1.
 */
using System.Linq;
using Model.HotelService;
using Model.ServiceConnect;

namespace Common
{
    /// <summary>
    /// 客房管家相关的系统参数开关（系统常量首值为 "1" 即开启）
    /// </summary>
    public static class HousekeepSetControl
    {
        /// <summary>查房开关：开启后房态显示查房按钮，非 OK 状态的房间不能退房、换房</summary>
        public const string HousekeepingCode = "H_CF";
        /// <summary>同一证件只能入住一间房</summary>
        public const string SameRoomCode = "H_TZRZ";

        public static bool HousekeepingSet()
        {
            return IsOn(HousekeepingCode);
        }

        /// <summary>
        /// Reads the same H_CF constant as HousekeepingSet.
        /// </summary>
        public static bool SearchHouseSet()
        {
            return IsOn(HousekeepingCode);
        }

        public static bool SameRoomControl()
        {
            return IsOn(SameRoomCode);
        }

        internal static bool IsOn(string code)
        {
            THSysConstant constant = HotelConnect.SearchHSysConstant(new THSysConstant { _code = code }).FirstOrDefault();
            return constant != null && constant._first_value == "1";
        }
    }
}
