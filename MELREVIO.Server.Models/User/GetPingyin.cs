/*
 * Builds uppercase initials from text. ASCII characters are upper-cased as they are, and other
 * characters are mapped through their GB2312 code to a letter.
 */
using System.Text;

namespace MELREVIO.Server.Models.User
{
    /// <summary>
    /// 客人、会员姓名的拼音简写（spell 列）：汉字转拼音首字母（按 GB2312 一级汉字的读音分区）；非汉字原样保留（字母转大写）
    /// </summary>
    public class GetPingyin
    {
        private static readonly int[] Areas = { 45217, 45253, 45761, 46318, 46826, 47010, 47297, 47614, 48119, 49062, 49324, 49896, 50371, 50614, 50622, 50906, 51387, 51446, 52218, 52698, 52980, 53689, 54481, 55290 };
        private const string Letters = "ABCDEFGHJKLMNOPQRSTWXYZ";

        /// <summary>
        /// 转换为拼音首字母简写（调用方都取简写，full 传 false）
        /// </summary>
        public string Convert(string text, bool full)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            Encoding gb = Encoding.GetEncoding("gb2312");
            var sb = new StringBuilder();
            foreach (char c in text)
            {
                if (c < 128)
                {
                    sb.Append(char.ToUpperInvariant(c));
                    continue;
                }
                byte[] b = gb.GetBytes(c.ToString());
                // Two bytes give code = high * 256 + low. For example, bytes 0xC1 and 0xA2 give
                // 49570, which lies in [Areas[10], Areas[11]) and yields Letters[10] = 'L'. Any
                // other byte count gives 0, which matches no range.
                int code = b.Length == 2 ? b[0] * 256 + b[1] : 0;
                // Letters has 23 entries and Areas has 24, so Areas[i + 1] stays in range. A code
                // below the first bound, or at or past the last, appends nothing.
                for (int i = 0; i < Letters.Length; i++)
                {
                    if (code >= Areas[i] && code < Areas[i + 1])
                    {
                        sb.Append(Letters[i]);
                        break;
                    }
                }
            }
            return sb.ToString();
        }
    }
}
