/*
 * Builds a string of initial letters from text. ASCII letters and digits are kept and upper-cased,
 * and other ASCII characters are dropped. Every other character is encoded in GB2312, and its
 * two-byte code is placed into one of the ranges in Starts, which picks its letter from Letters.
 */
using System.Text;

namespace Common
{
    /// <summary>
    /// 汉字转拼音首字母（GB2312 一级汉字按拼音排序，按区位码区间取首字母）；字母和数字原样保留
    /// </summary>
    public class GetPingyin
    {
        private static readonly int[] Starts =
        {
            0xB0A1, 0xB0C5, 0xB2C1, 0xB4EE, 0xB6EA, 0xB7A2, 0xB8C1, 0xB9FE, 0xBBF7, 0xBFA6, 0xC0AC, 0xC2E8,
            0xC4C3, 0xC5B6, 0xC5BE, 0xC6DA, 0xC8BB, 0xC8F6, 0xCBFA, 0xCDDA, 0xCEF4, 0xD1B9, 0xD4D1, 0xD7FA
        };
        private const string Letters = "ABCDEFGHJKLMNOPQRSTWXYZ";
        private static readonly Encoding Gb2312 = Encoding.GetEncoding("GB2312");

        /// <summary>
        /// 取首字母；upper 为 false 时返回小写
        /// </summary>
        public string Convert(string text, bool upper = true)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            var sb = new StringBuilder();
            foreach (char c in text)
            {
                if (c < 0x80)
                {
                    if (char.IsLetterOrDigit(c))
                    {
                        sb.Append(char.ToUpperInvariant(c));
                    }
                    continue;
                }
                byte[] bytes = Gb2312.GetBytes(c.ToString());
                if (bytes.Length != 2)
                {
                    continue;
                }
                // The first byte is the high part, so bytes hi and lo give hi × 256 + lo.
                int code = bytes[0] << 8 | bytes[1];
                // Letters has one entry fewer than Starts, so Starts[i + 1] stays in range; a code
                // outside every range adds nothing.
                for (int i = 0; i < Letters.Length; i++)
                {
                    if (code >= Starts[i] && code < Starts[i + 1])
                    {
                        sb.Append(Letters[i]);
                        break;
                    }
                }
            }
            // Lower case is applied to the whole result, including the kept ASCII characters.
            return upper ? sb.ToString() : sb.ToString().ToLowerInvariant();
        }
    }
}
