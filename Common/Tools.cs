/*
 * Extension and helper methods for showing account data. Float amounts are rounded through
 * decimal. Amounts are turned into Chinese capitals through MoneyToString. Hierarchical business
 * type codes are turned into display names from a fixed table. Each method returns null, or its
 * input unchanged, when there is nothing it can convert.
 */
using System;
using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// 账务显示用的小工具：金额取舍、金额大写、业务类型编码转名称
    /// </summary>
    public static class Tools
    {
        /// <summary>
        /// 金额按位数四舍五入
        /// </summary>
        public static float? Round(this float? value, int digits)
        {
            if (value == null)
            {
                return null;
            }
            // Converting the float to decimal keeps about seven significant digits, so a float
            // such as 2.675 rounds to 2.68 rather than to its binary neighbour. The result is then
            // cast back to the nearest float.
            return (float)Math.Round((decimal)value.Value, digits, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// 金额的中文大写
        /// </summary>
        public static string DXForCurrency(this float? value)
        {
            if (value == null)
            {
                return null;
            }
            // A null amount gives null, not an empty string. Otherwise the amount is rounded to
            // whole fen and then converted to capitals.
            return MoneyToString.GetCnString(Math.Round((decimal)value.Value, 2, MidpointRounding.AwayFromZero));
        }

        /// <summary>
        /// Lookup is exact and case-sensitive. Parent codes such as YW-JS-SK give the fallback name
        /// for any child code that is not in the table.
        /// </summary>
        private static readonly Dictionary<string, string> BusinessTypeNames = new Dictionary<string, string>
        {
            { "YW-SR-FF-QRZ", "全日租" }, { "YW-SR-FF-BRZ", "半日租" }, { "YW-SR-FF-ZD", "钟点房费" },
            { "YW-SR-FF-FFZK", "房费折扣" }, { "YW-SR-FF-JCF", "加床费" }, { "YW-SR-FF", "房费" },
            { "YW-SR-XF-KFB", "客房部消费" }, { "YW-SR-XF-PC", "赔偿" }, { "YW-SR-XF-HY", "会议" },
            { "YW-SR-XF-DH", "电话" }, { "YW-SR-XF-CY", "餐饮" }, { "YW-SR-XF-KL", "康乐" },
            { "YW-SR-XF-QT", "其他消费" }, { "YW-SR-XF", "消费" },
            { "YW-JS-SK-XJ", "现金" }, { "YW-JS-SK-YHK", "银行卡" }, { "YW-JS-SK-HYK", "会员卡" },
            { "YW-JS-SK-AliPay", "支付宝" }, { "YW-JS-SK-WXinPay", "微信" }, { "YW-JS-SK-AliCreditIn", "支付宝信用住" },
            { "YW-JS-SK-JFZF", "积分支付" }, { "YW-JS-SK-CRED", "信用住" },
            { "YW-JS-YJ-XJ", "现金押金" }, { "YW-JS-YJ-YHK", "银行卡押金" }, { "YW-JS-YJ-YSQ", "预授权" },
            { "YW-JS-YJ-HYDB", "会员担保" }, { "YW-JS-TK-XJ", "现金退款" }, { "YW-JS-TK-YHK", "银行卡退款" },
            { "YW-JS-GZ-ZJ", "中介挂账" }, { "YW-JS-GZ-DW", "单位挂账" }, { "YW-JS-GZ-GRR", "挂入" },
            { "YW-JS-GZ-GRC", "挂出" }, { "YW-JS-GZ-GFR", "共房账转入" }, { "YW-JS-GZ-GFC", "共房账转出" },
            { "YW-JS-GZ-THIRD", "第三方挂账" }, { "YW-JS-MD", "免单" }, { "YW-JS-ZP", "支票" },
            { "YW-JS-DJJ", "代金券" }, { "YW-JS-ZDY", "自定义" }, { "YW-JS-SK", "收款" },
            { "YW-JS-TK", "退款" }, { "YW-JS-GZ", "挂账" }, { "YW-JS-YJ", "押金" },
        };

        /// <summary>
        /// 业务类型编码（YW-…）转名称；未知编码按其上级编码（去掉最后一段）取名，仍无则原样返回
        /// </summary>
        public static string doConvertBusinessTypeToText(string businessType)
        {
            string code = businessType;
            // Trims one "-segment" at a time from the end. For example, YW-JS-SK-XYZ misses,
            // YW-JS-SK then gives 收款. A code whose prefixes all miss, or a code without '-', ends
            // the loop, and the original text, including null or empty, is returned.
            while (!string.IsNullOrEmpty(code))
            {
                string name;
                if (BusinessTypeNames.TryGetValue(code, out name))
                {
                    return name;
                }
                int cut = code.LastIndexOf('-');
                code = cut > 0 ? code.Substring(0, cut) : null;
            }
            return businessType;
        }
    }
}
