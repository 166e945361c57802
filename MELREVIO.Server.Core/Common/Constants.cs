/*
 * Holds constants shared across the server: result messages, fixed codes, the database settings
 * file name that BaseDao loads, a user limit and the default session lifetime.
 */
namespace MELREVIO.Server.Core.Common
{
    /// <summary>
    /// 核心常量：房态、流水号规则编码、结果信息、会话设置
    /// </summary>
    public static class Constants
    {
        public const string CZRELA = "CZRELA";
        public const string DDGX = "DDGX";
        /// <summary>
        /// This is a relative name, so ConfigUtil.Load resolves it against the program directory
        /// when BaseDao first builds its mapper.
        /// </summary>
        public const string DbConfigName = "DB.config";
        public const string FAILURE = "失败";
        public const string HASSETMINI = "已设置最低值";
        public const string HYA = "HYA";
        public const string LOWSTORE = "库存不足";
        public const int LimitUser = 1;
        public const string MEDI = "MEDI";
        public const string OC = "OC";
        public const string OD = "OD";
        public const string OO = "OO";
        public const string QCID = "QCID";
        public const string SUCCESS = "成功";
        /// <summary>
        /// The value is in milliseconds, so 1,800,000 ms is 30 minutes; ServiceInterpector falls
        /// back to it when the operator has no SessionInvalidTime.
        /// </summary>
        public const long SessionInvalidTime = 1800000;
        public const string UDDH = "UDDH";
        public const string UGUEST = "UGUEST";
        public const string UHYLX = "UHYLX";
        public const string UNIT = "UNIT";
        public const string VC = "VC";
        public const string VD = "VD";
        public const string WCKD = "WCKD";
        public const string WRKD = "WRKD";
        public const string YDPCH = "YDPCH";
        public const string YYXM3 = "YW-JS-GZ-ZJ";
        public const string YYXM4 = "YW-JS-GZ-DW";
    }
}
