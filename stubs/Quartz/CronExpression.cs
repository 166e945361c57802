// Stand-in for Quartz.NET 1.x (not served): the cron expression of a CronTrigger.
// Fields: seconds minutes hours day-of-month month day-of-week [year], each "*", "?", a number,
// a list "a,b", a range "a-b" or a step "a/n", "*/n"; months JAN-DEC and weekdays SUN-SAT (1 = Sunday) by name too.
// Times are the machine's local time, as Quartz uses them.
using System;
using System.Collections.Generic;

namespace Quartz
{
    internal class CronExpression
    {
        private static readonly string[] Months = { "JAN", "FEB", "MAR", "APR", "MAY", "JUN", "JUL", "AUG", "SEP", "OCT", "NOV", "DEC" };
        private static readonly string[] Days = { "SUN", "MON", "TUE", "WED", "THU", "FRI", "SAT" };
        private readonly HashSet<int>[] sets = new HashSet<int>[7];

        public CronExpression(string expression)
        {
            string[] parts = (expression ?? string.Empty).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < 6 || parts.Length > 7)
            {
                throw new FormatException("Unexpected end of expression: " + expression);
            }
            int[,] bounds = { { 0, 59 }, { 0, 59 }, { 0, 23 }, { 1, 31 }, { 1, 12 }, { 1, 7 }, { 1970, 2099 } };
            for (int i = 0; i < 7; i++)
            {
                sets[i] = Parse(i < parts.Length ? parts[i] : "*", bounds[i, 0], bounds[i, 1], i == 4 ? Months : i == 5 ? Days : null, i == 4 || i == 5 ? 1 : 0);
            }
        }

        private static HashSet<int> Parse(string field, int min, int max, string[] names, int nameBase)
        {
            var set = new HashSet<int>();
            foreach (string item in field.ToUpperInvariant().Split(','))
            {
                string range = item;
                int step = 1;
                int slash = item.IndexOf('/');
                if (slash >= 0)
                {
                    range = item.Substring(0, slash);
                    step = int.Parse(item.Substring(slash + 1));
                }
                int from, to;
                // Here "?" is taken in any field and means the same as "*". Quartz allows it only
                // in day-of-month and day-of-week. The L, W and # forms that Quartz supports end
                // here in int.Parse's FormatException.
                if (range == "*" || range == "?")
                {
                    from = min;
                    to = max;
                }
                else
                {
                    int dash = range.IndexOf('-');
                    from = Value(dash >= 0 ? range.Substring(0, dash) : range, names, nameBase);
                    to = dash >= 0 ? Value(range.Substring(dash + 1), names, nameBase) : slash >= 0 ? max : from;
                }
                if (from < min || to > max || step < 1)
                {
                    throw new FormatException("Cron field out of range: " + field);
                }
                for (int v = from; v <= to; v += step)
                {
                    set.Add(v);
                }
            }
            return set;
        }

        private static int Value(string s, string[] names, int nameBase)
        {
            if (names != null)
            {
                int idx = Array.IndexOf(names, s);
                if (idx >= 0)
                {
                    return idx + nameBase;
                }
            }
            return int.Parse(s);
        }

        /// <summary>afterUtc 之后（不含）的下一次触发时间（UTC）；四年内无则 null。</summary>
        public DateTime? NextAfterUtc(DateTime afterUtc)
        {
            DateTime t = afterUtc.ToLocalTime();
            t = new DateTime(t.Year, t.Month, t.Day, t.Hour, t.Minute, t.Second).AddSeconds(1);
            DateTime limit = t.AddYears(4);
            while (t < limit)
            {
                // Both day fields must match, so "0 0 12 15 * MON" fires only on a Monday that
                // falls on the 15th. Quartz rejects an expression in which neither day field is
                // "?".
                if (!sets[6].Contains(t.Year) || !sets[4].Contains(t.Month) || !sets[3].Contains(t.Day) || !sets[5].Contains((int)t.DayOfWeek + 1))
                {
                    t = t.Date.AddDays(1);
                    continue;
                }
                if (!sets[2].Contains(t.Hour))
                {
                    t = t.Date.AddHours(t.Hour + 1);
                    continue;
                }
                if (!sets[1].Contains(t.Minute))
                {
                    t = t.Date.AddHours(t.Hour).AddMinutes(t.Minute + 1);
                    continue;
                }
                if (!sets[0].Contains(t.Second))
                {
                    t = t.AddSeconds(1);
                    continue;
                }
                return t.ToUniversalTime();
            }
            return null;
        }
    }
}
