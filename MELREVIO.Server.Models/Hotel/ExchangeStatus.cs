/*
 * Defines three string codes and a two-value enum. The const strings are copied into calling code
 * at compile time, so changing them needs the callers rebuilt.
 */
namespace MELREVIO.Server.Models.Hotel
{
    /// <summary>
    /// 上传数据（t_h_xml_updown）的操作：新增、修改、删除
    /// </summary>
    public static class ExchangeStatus
    {
        public const string add = "1";
        public const string update = "2";
        public const string delete = "3";
    }

    /// <summary>
    /// 班次是否已交班（t_h_shift.whether）：NO 为当前未交的班
    /// </summary>
    public enum HAPPENING_CLAASS
    {
        NO = 0,
        YES = 1
    }
}
