using System.Collections.ObjectModel;
using Model.HotelService;

namespace CheckIn.ViewModel
{
    /// <summary>
    /// 入住类型(与预订的 _standard_type 一致: 1全天房 2钟点房 3跨天房 4时租)
    /// </summary>
    public static class CheckInTypeTime
    {
        /// <summary>
        /// These values are compared with CheckInType and written to _standard_type; team check-in
        /// sends TIME as "1".
        /// </summary>
        public const int DAY = 1;
        public const int TICKETS = 2;
        public const int ACROSSDAY = 3;
        public const int TIME = 4;
    }

    /// <summary>
    /// 叫醒/通话级别
    /// </summary>
    public class CellLevelModel
    {
        public int CellCode { get; set; }
        public string CellName { get; set; }
    }
}
