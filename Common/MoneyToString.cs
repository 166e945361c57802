/*
 * Converts an amount of money into Chinese capital numerals for receipts and bills. The string
 * overload parses its input and hands the value to the decimal overload. The decimal overload
 * splits the rounded amount into yuan, jiao and fen, and passes the yuan part to IntegerToCn.
 * IntegerToCn writes the integer in groups of four digits, each group followed by its unit such as
 * 万 or 亿, and places 零 only where zeros come between non-zero digits.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Common
{
    /// <summary>
    /// 金额转中文大写（如 1005.5 → 壹仟零伍元伍角整）
    /// </summary>
    public static class MoneyToString
    {
        /// <summary>
        /// Indexed by digit value, so Digits[5] is 伍.
        /// </summary>
        private const string Digits = "零壹贰叁肆伍陆柒捌玖";
        /// <summary>
        /// Indexed by digit position inside a four-digit group, where 0 is ones and 3 is thousands.
        /// </summary>
        private static readonly string[] Units = { "", "拾", "佰", "仟" };
        /// <summary>
        /// Indexed by four-digit group, counting from the lowest group.
        /// </summary>
        private static readonly string[] GroupUnits = { "", "万", "亿", "万亿" };

        public static string GetCnString(string money)
        {
            decimal value;
            // NumberStyles.Number with the invariant culture accepts a leading sign and comma
            // thousands separators, such as "-1,005.50". Null, blank or unparsable input gives an
            // empty string instead of throwing.
            if (!decimal.TryParse((money ?? "").Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out value))
            {
                return "";
            }
            return GetCnString(value);
        }

        public static string GetCnString(decimal money)
        {
            // The sign is applied once in front, and the remaining steps work only on the absolute
            // value.
            string sign = money < 0 ? "负" : "";
            // The amount is rounded half away from zero to whole fen before it is split, so 2.345
            // becomes 2.35.
            decimal abs = Math.Round(Math.Abs(money), 2, MidpointRounding.AwayFromZero);
            long yuan = (long)decimal.Truncate(abs);
            // After rounding, the fractional part has at most two decimals, so multiplying by 100
            // gives an exact count of fen from 0 to 99. For example, 1005.5 gives yuan 1005 and
            // cents 50, so jiao is 5 and fen is 0.
            int cents = (int)((abs - yuan) * 100);
            int jiao = cents / 10, fen = cents % 10;
            var sb = new StringBuilder(sign);
            if (yuan > 0)
            {
                sb.Append(IntegerToCn(yuan)).Append('元');
            }
            // Whole amounts end in 整, and zero gives 零元整.
            if (jiao == 0 && fen == 0)
            {
                if (yuan == 0)
                {
                    sb.Append("零元");
                }
                return sb.Append('整').ToString();
            }
            if (jiao > 0)
            {
                sb.Append(Digits[jiao]).Append('角');
            }
            else if (yuan > 0)
            {
                sb.Append('零');
            }
            if (fen > 0)
            {
                sb.Append(Digits[fen]).Append('分');
            }
            else
            {
                sb.Append('整');
            }
            return sb.ToString();
        }

        /// <summary>
        /// Splits the number into base-10000 groups, stored lowest group first, and then writes
        /// them from the highest group down.
        /// </summary>
        private static string IntegerToCn(long number)
        {
            var groups = new List<int>();
            while (number > 0)
            {
                groups.Add((int)(number % 10000));
                number /= 10000;
            }
            var sb = new StringBuilder();
            bool pendingZero = false;
            for (int g = groups.Count - 1; g >= 0; g--)
            {
                int part = groups[g];
                if (part == 0)
                {
                    // An all-zero group writes nothing, but it marks that a 零 is owed before the
                    // next non-zero group, unless nothing has been written yet.
                    pendingZero = sb.Length > 0;
                    continue;
                }
                // A later group gets a leading 零 when a zero group came before it, or when it has
                // fewer than four digits. For example, 100010000 has the groups 1, 1 and 0, and
                // gives 壹亿零壹万.
                if (sb.Length > 0 && (pendingZero || part < 1000))
                {
                    sb.Append('零');
                }
                pendingZero = false;
                bool zero = false, started = false;
                // Walks the digits from the thousands place down to the ones place, with p as the
                // place value.
                for (int i = 3, p = 1000; i >= 0; i--, p /= 10)
                {
                    int d = part / p % 10;
                    if (d == 0)
                    {
                        // A zero only matters after a non-zero digit in this group, and it is
                        // written only if a further non-zero digit follows. Because of this, 10
                        // gives 壹拾 and 1005 gives 壹仟零伍.
                        zero = started;
                        continue;
                    }
                    if (zero)
                    {
                        sb.Append('零');
                    }
                    zero = false;
                    started = true;
                    sb.Append(Digits[d]).Append(Units[i]);
                }
                sb.Append(GroupUnits[g]);
            }
            return sb.ToString();
        }
    }
}
