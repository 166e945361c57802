/*
 * Maps each document type constant to the system constant that holds its print setting. The print
 * code can look up whether and how a document type is printed.
 */
using System.Collections.Generic;
using Common;

namespace PrintDocument
{
    /// <summary>
    /// 单据类型 → 打印设置的系统常量编码（其首值：0 不打印、1 直接打印、2 提示后打印）
    /// </summary>
    public static class Dj_TypeViewModel
    {
        /// <summary>
        /// One pair: Id is the document type constant, and _value is the code of the print setting
        /// that applies to it.
        /// </summary>
        public class Dj_Type
        {
            public string Id { get; set; }
            public string _value { get; set; }
        }

        /// <summary>
        /// Several document types share one setting. For example, DJ_MXZD, DJ_TEAMMXZD, DJ_HZZD and
        /// DJ_TEAMHZZD all use PRINTZD, so changing PRINTZD changes printing for all of them. The
        /// list has 17 entries.
        /// </summary>
        public static readonly List<Dj_Type> Dj_TypeCollection = new List<Dj_Type>
        {
            new Dj_Type { Id = Constants.DJ_HFD, _value = Constants.PRINTHF },
            new Dj_Type { Id = Constants.DJ_HYCZD, _value = Constants.PRINTYJ },
            new Dj_Type { Id = Constants.DJ_HYDJD, _value = Constants.PRINTRZ },
            new Dj_Type { Id = Constants.DJ_JFDHLPD, _value = Constants.PRINTZD },
            new Dj_Type { Id = Constants.DJ_MXZD, _value = Constants.PRINTZD },
            new Dj_Type { Id = Constants.DJ_TEAMMXZD, _value = Constants.PRINTZD },
            new Dj_Type { Id = Constants.DJ_RZD, _value = Constants.PRINTRZ },
            new Dj_Type { Id = Constants.DJ_TEAMRZD, _value = Constants.PRINTRZ },
            new Dj_Type { Id = Constants.DJ_YDD, _value = Constants.PRINYDD },
            new Dj_Type { Id = Constants.DJ_YDJD, _value = Constants.PRINYDD },
            new Dj_Type { Id = Constants.DJ_YJD, _value = Constants.PRINTYJ },
            new Dj_Type { Id = Constants.DJ_TEAMHZZD, _value = Constants.PRINTZD },
            new Dj_Type { Id = Constants.DJ_HZZD, _value = Constants.PRINTZD },
            new Dj_Type { Id = Constants.DJ_DWYSKD, _value = Constants.PRINTYJ },
            new Dj_Type { Id = Constants.DJ_ZJYSKD, _value = Constants.PRINTYJ },
            new Dj_Type { Id = Constants.DJ_DWJZD, _value = Constants.PRINTZD },
            new Dj_Type { Id = Constants.DJ_ZJJZD, _value = Constants.PRINTZD },
        };
    }
}
