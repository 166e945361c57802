using System;

namespace Model.UserModels
{
    /// <summary>
    /// 客人标识
    /// </summary>
    [Flags]
    public enum MarkType
    {
        步入散客,
        去哪儿,
        信用住,
        微订房,
        本地预订,
        携程,
        艺龙,
        官网
    }
}
