/*
 * Converts business-log type names to codes and back. Both methods index the single Types table,
 * so reordering or inserting rows or entries changes the meaning of codes already stored in the
 * log.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MELREVIO.Server.Common
{
    /// <summary>
    /// 业务日志（t_u_check_in_log.business_type）的类型编码："Y" + 大类序号 + "-" + 小类序号，
    /// 小类不认识时只有大类（"Y3"），大类不认识时为 "0"；序号同客户端日志中心 Constants 的枚举次序
    /// </summary>
    public static class Logtype
    {
        /// <summary>
        /// The first entry of each row is the category title and the rest are subtypes; row 0 is
        /// never produced as a code.
        /// </summary>
        private static readonly string[][] Types =
        {
            new[] { "全部" },
            new[] { "预订日志", "预订", "取消预订", "修改预订", "预订排房", "预订账务", "确认预定", "拒绝预定", "NoShow" },
            new[] { "入住日志", "直接入住", "团队入住", "预订入住", "", "OTA去哪儿入住", "艺龙入住", "携程入住", "携程闪住" },
            new[] { "订单异动日志", "续住", "换房", "更改房价", "更改订单所属", "更改客人信息", "更改入住标准", "联房", "团队", "退出联房", "退出团队", "零消费退房", "取消自动计费", "更改订单备注" },
            new[] { "账务日志", "押金", "收款结算" },
            new[] { "退房日志", "结账退房", "走结", "OTA去哪儿退房", "艺龙退房", "携程退房" },
            new[] { "其他", "交班", "会员", "单位", "中介", "账套撤销结账" },
            new[] { "会员日志", "制会员卡", "补会员卡", "会员充值" },
            new[] { "离店日志", "走结结算", "反结账", "撤销退房" },
            new[] { "门锁日志", "续住制卡", "门锁清卡", "新发卡", "预定提前发卡" }
        };

        /// <summary>
        /// 服务端 Constants.Businesstype 的名称所属的大类
        /// </summary>
        private static readonly Dictionary<string, string> Classes = new Dictionary<string, string>
        {
            { "预订", "预订日志" }, { "预定单", "预订日志" }, { "入住单", "入住日志" }, { "房价活动日志", "入住日志" }, { "退房", "退房日志" }
        };

        /// <summary>
        /// 大类、小类名称 → 类型编码
        /// </summary>
        public static string GetBusinesstype(string businesstype, string smallbusinesstype)
        {
            string name;
            // Server-side names listed in Classes are first mapped to their category title, and
            // then the row with that title is found. For example, "退房" maps to "退房日志", which is
            // row 5. A null or unknown name matches nothing and gives -1.
            int big = Array.FindIndex(Types, t => t[0] == (Classes.TryGetValue(businesstype ?? "", out name) ? name : businesstype));
            if (big <= 0)
            {
                return "0";
            }
            // The search starts at 1 so the title itself never counts as a subtype.
            int small = Array.IndexOf(Types[big], smallbusinesstype, 1);
            // Example: "入住日志" with "预订入住" finds row 2, position 3, which gives "Y2-2". An unknown
            // subtype gives -1 and just "Y2".
            return small < 1 ? "Y" + big : "Y" + big + "-" + (small - 1);
        }

        /// <summary>
        /// 类型编码 → 小类名称（只有大类时为大类名称）
        /// </summary>
        public static string GetBusinesstypeByChinesse(string businesstype)
        {
            // Example: "Y2-2" splits into "2" and "2" and returns Types[2][3], "预订入住". Because the
            // split is on '-', the subtype part never parses as negative.
            string[] parts = (businesstype ?? "").TrimStart('Y').Split('-');
            int big, small;
            if (!int.TryParse(parts[0], out big) || big <= 0 || big >= Types.Length)
            {
                return string.Empty;
            }
            // A missing, non-numeric or out-of-range subtype falls back to the category title; for
            // example, "Y3" gives "订单异动日志".
            if (parts.Length < 2 || !int.TryParse(parts[1], out small) || small + 1 >= Types[big].Length)
            {
                return Types[big][0];
            }
            return Types[big][small + 1];
        }
    }
}
