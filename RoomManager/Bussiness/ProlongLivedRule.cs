/*
 * Pure date rule for extending a stay. The current time is a parameter, so the caller decides what
 * "now" is.
 */
using System;

namespace RoomManager.Bussiness
{
    /// <summary>
    /// 续住规则
    /// </summary>
    public static class ProlongLivedRule
    {
        /// <summary>
        /// 续住后的预离时间：在原预离时间上加天数（原预离时间为空或已过时从现在起算）；天数须大于 0，否则为 null
        /// </summary>
        public static DateTime? NewDueCheckOutTime(DateTime? currentDue, int days, DateTime now)
        {
            if (days <= 0)
            {
                return null;
            }
            // Example: due on the 10th at 12:00 with now on the 9th gives the 12th at 12:00 for 2
            // days. A null due time, or one equal to or before now, counts from now.
            DateTime from = currentDue.HasValue && currentDue.Value > now ? currentDue.Value : now;
            return from.AddDays(days);
        }
    }
}
