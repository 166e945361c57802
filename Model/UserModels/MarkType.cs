/*
 * Lists guest mark categories as a Flags enum whose members take implicit values 0, 1, 2 and so
 * on.
 */
using System;

namespace Model.UserModels
{
    /// <summary>
    /// 客人标识
    /// </summary>
    [Flags]
    public enum MarkType
    {
        /// <summary>
        /// Inserting or reordering members renumbers every later one.
        /// </summary>
        步入散客,
        去哪儿,
        信用住,
        微订房,
        本地预订,
        携程,
        艺龙,
        官网,
        华住,
        途牛,
        美团,
        华巽,
        会链,
        一般入住,
        渠道入住,
        中软墙上入住,
        阿里信用住,
        联络单,
        中软门户统计,
        门禁预约
    }
}
