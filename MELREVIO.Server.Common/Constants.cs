/*
 * Server-side constants. They cover posting-item codes, room and check-in labels, user-facing
 * error messages, and log enums. Some values are copied from Core.Common.Constants. Most are
 * compared as exact strings, so any change to a value must be matched wherever the same text is
 * stored or sent.
 */
namespace MELREVIO.Server.Common
{
    /// <summary>
    /// 服务端常量：业务编码、流水号规则编码、提示信息（与客户端 Common.Constants 同名者取同值）
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Short names such as this one are used only as the literal values shown.
        /// </summary>
        public const string BC = "BC";
        public const string CARDNOALREADY = "该卡号已存在";
        public const string CARDNONOTNULL = "请输入会员卡号";
        public const string CONSTANT_TYPE_0 = "0";
        /// <summary>
        /// A const taken from Core.Common.Constants is copied into this assembly at compile time.
        /// If Core changes it, this assembly must be rebuilt to pick up the new value.
        /// </summary>
        public const string CZRELA = Core.Common.Constants.CZRELA;
        public const string DDGX = Core.Common.Constants.DDGX;
        /// <summary>
        /// Codes under the YW-DWJS prefix; the refund codes differ only in their payment suffix.
        /// </summary>
        public const string DWJSFY = "YW-DWJS-FY";
        public const string DWJSFY_DETAIL = "中介返佣";
        public const string DWJSTK_ALIPAY = "YW-DWJS-TK-AliPay";
        public const string DWJSTK_WXinPAY = "YW-DWJS-TK-WeChatPay";
        public const string DWYYXM12 = "YW-DWJS-HYK";
        /// <summary>
        /// Text labels, not codes.
        /// </summary>
        public const string DYWCZ = "单位会员卡充值";
        public const string DYWCZZS = "单位会员卡充值赠送";
        public const string DbConfigName = Core.Common.Constants.DbConfigName;
        public const string DefaultId = "0";
        /// <summary>
        /// User-facing error messages returned as result text.
        /// </summary>
        public const string ERROR0 = "失败";
        public const string ERROR14 = "站点数已达上限！";
        public const string ERROR15 = "该房间已有客人在住";
        public const string ERROR16 = "该房间不是在住房";
        public const string ERROR2 = "已存在";
        public const string ERROR20 = "系统默认数据不允许删除";
        public const string ERROR3 = "不存在";
        public const string ERROR6 = "库存不足";
        public const string ERRORSHIFT0 = "未交班，不能进行此操作";
        public const string EXISTSACTIVITY = "该活动已存在";
        public const string FAILURE = Core.Common.Constants.FAILURE;
        public const string FF = "YW-SR-FF";
        /// <summary>
        /// FTBZ labels are room and guest markers. The numeric suffixes are not consecutive.
        /// </summary>
        public const string FTBZ1 = "团队";
        public const string FTBZ10 = "空房";
        public const string FTBZ14 = "未知";
        public const string FTBZ2 = "联房";
        public const string FTBZ4 = "男";
        public const string FTBZ5 = "女";
        public const string FTBZ6 = "维修房";
        public const string FTBZ7 = "锁房";
        public const string FTBZ8 = "脏房";
        public const string GETCHAGNEDCARDERROR = "查询换卡记录失败";
        public const string GETDATEERROR = "获取数据失败";
        public const string GETGUESTERROR = "查询客人信息失败";
        public const string GETMEMBERERROR = "查询会员信息失败";
        public const string GETPOINTERROR = "查询积分失败";
        public const string GETPOINTEXLOG = "查询积分兑换记录失败";
        public const string GETPROMATIONLOG = "查询促销记录失败";
        public const string GETRESERVEERROR = "查询预订信息失败";
        public const string GUESTCERTIDNOTNULL = "请输入客人证件号";
        public const string GUESTNAMENOTNULL = "请输入客人姓名";
        public const string HASSETMINI = Core.Common.Constants.HASSETMINI;
        /// <summary>
        /// The short standard kinds follow the order of RZBZLX1–3: NORMAL_STANDARD 1, HOUR_STANDARD
        /// 2 and SPECIAL_STANDARD 3.
        /// </summary>
        public const short HOUR_STANDARD = 2;
        /// <summary>
        /// The first prefix is also the start of the second, so a StartsWith test on it matches
        /// both.
        /// </summary>
        public const string HUNITACCOUNTTYPEPREFIX = "YW-DWYSK";
        public const string HUNITACCOUNTTYPEPRESENTPREFIX = "YW-DWYSKZS";
        public const string HYA = Core.Common.Constants.HYA;
        public const string INSERTCHANGEDERROR = "保存换卡记录失败";
        public const string INSERTGUESTF = "保存客人信息失败";
        public const string INVALIDACTIVITY = "活动无效";
        public const string JOB = "JOB";
        public const string JSGZDW = "YW-JS-GZ-DW";
        public const string JSGZZJ = "YW-JS-GZ-ZJ";
        /// <summary>
        /// JZZT values are strings "0" to "3", so they must be compared as text, not as numbers.
        /// </summary>
        public const string JZZT0 = "0";
        public const string JZZT1 = "1";
        public const string JZZT2 = "2";
        public const string JZZT3 = "3";
        public const string KZF = "开账费";
        public const string LOWSTORE = Core.Common.Constants.LOWSTORE;
        public const int LimitUser = Core.Common.Constants.LimitUser;
        public const string MEDI = Core.Common.Constants.MEDI;
        public const short NORMAL_STANDARD = 1;
        public const string OC = Core.Common.Constants.OC;
        public const string OD = Core.Common.Constants.OD;
        public const string OLDPWD = "原密码不能为空";
        public const string OLDPWDERROR = "原密码错误";
        public const string OO = Core.Common.Constants.OO;
        public const string OOTIP = "房间正在维修";
        public const string OSTIP = "房间已锁房";
        public const string QCID = Core.Common.Constants.QCID;
        public const string QJCY = "QJ-CY";
        /// <summary>
        /// Check-in standard labels.
        /// </summary>
        public const string RZBZLX1 = "正常入住";
        public const string RZBZLX2 = "钟点房";
        public const string RZBZLX3 = "特殊入住";
        /// <summary>
        /// Guest source labels.
        /// </summary>
        public const string RZSCFL1 = "会员";
        public const string RZSCFL2 = "协议单位";
        public const string RZSCFL3 = "中介";
        public const string RZSCFL4 = "散客";
        public const string RZSCFL5 = "自来客";
        /// <summary>
        /// Check-in refusal messages.
        /// </summary>
        public const string RZTNOCOUNT = "入住人数已满";
        public const string RZTSOCOD = "房间已有客人入住";
        public const string RZZT4 = "4";
        public const string RZZT5 = "5";
        public const string SAVEGUESTERROR = "保存客人信息失败";
        public const string SAVEMEMBERERROR = "保存会员信息失败";
        public const string SMSERROR = "短信发送失败";
        public const short SPECIAL_STANDARD = 3;
        public const string SUCCESS = Core.Common.Constants.SUCCESS;
        public const long SessionInvalidTime = Core.Common.Constants.SessionInvalidTime;
        public const string UDDH = Core.Common.Constants.UDDH;
        public const string UGUEST = Core.Common.Constants.UGUEST;
        public const string UHYLX = Core.Common.Constants.UHYLX;
        public const string UNIT = Core.Common.Constants.UNIT;
        public const string UPDATEGUESTERROR = "修改客人信息失败";
        public const string UPDATEMEMBERERROR = "修改会员信息失败";
        public const string UPDATERESERVEERROR = "修改预订信息失败";
        public const string VC = Core.Common.Constants.VC;
        public const string VD = Core.Common.Constants.VD;
        public const string WCKD = Core.Common.Constants.WCKD;
        public const string WRKD = Core.Common.Constants.WRKD;
        public const string YD = "YD";
        public const string YDFJ = "YDFJ";
        public const string YDHF = "YDHF";
        public const string YDLXF = "YDLXF";
        public const string YDPCH = Core.Common.Constants.YDPCH;
        /// <summary>
        /// Balance state labels.
        /// </summary>
        public const string YEZT1 = "充足";
        public const string YEZT2 = "低于警告值";
        public const string YEZT3 = "欠费";
        public const string YHKCZ = "银行卡充值";
        public const string YSSJ = "T_HTIME";//营业时间（客户端 YRJZ 同一常量）
        /// <summary>
        /// Recharge posting codes with cash, bank card and gift suffixes.
        /// </summary>
        public const string YWCZ = "YW-CZ-SR-XJ";
        public const string YWCZSRYHK = "YW-CZ-SR-YHK";
        public const string YWCZZS = "YW-CZ-SR-ZS";
        public const string YWSR_YE = "YW-SR-YE";
        /// <summary>
        /// YYXM posting codes. Several codes share the same prefix, such as YW-JS-SK or YW-JS-TK,
        /// so StartsWith on the shorter code also matches the longer ones.
        /// </summary>
        public const string YYXM1 = "YW-JS-ZP";
        public const string YYXM10 = "YW-JS-SK-XJ";
        public const string YYXM11 = "YW-JS-SK-YHK";
        public const string YYXM12 = "YW-JS-SK-HYK";
        public const string YYXM13 = "YW-JS-YJ-XJ";
        public const string YYXM14 = "YW-JS-YJ-YHK";
        public const string YYXM15 = "YW-JS-YJ-HYDB";
        /// <summary>
        /// YYXM17 and YYXM18 hold the same string, so either name matches the same records.
        /// </summary>
        public const string YYXM17 = "YW-SR-FF-QRZ";
        public const string YYXM18 = "YW-SR-FF-QRZ";
        public const string YYXM19 = "YW-SR-FF-BRZ";
        public const string YYXM2 = "YW-JS-DJJ";
        public const string YYXM23 = "YW-SR-FF-JCF";
        public const string YYXM3 = Core.Common.Constants.YYXM3;
        public const string YYXM30 = "YW-SR-FF";
        public const string YYXM31 = "YW-SR-YH";
        public const string YYXM32 = "YW-SR-XF";
        public const string YYXM33 = "YW-JS-SK";
        public const string YYXM34 = "YW-JS-TK";
        public const string YYXM35 = "YW-JS-GZ";
        public const string YYXM36 = "YW-DWJS";
        public const string YYXM38 = "YW-JS-YJ";
        public const string YYXM4 = Core.Common.Constants.YYXM4;
        public const string YYXM5 = "YW-JS-GZ-GRR";
        public const string YYXM6 = "YW-JS-GZ-GRC";
        public const string YYXM7 = "YW-JS-MD";
        public const string YYXM8 = "YW-JS-TK-XJ";
        public const string YYXM9 = "YW-JS-TK-YHK";
        /// <summary>
        /// Refund codes for the two online payment channels.
        /// </summary>
        public const string YYXM_TK_ALIPAY = "YW-JS-TK-AliPay";
        public const string YYXM_TK_WECHATPAY = "YW-JS-TK-WXinPay";
        /// <summary>
        /// ZFFS payment-method codes.
        /// </summary>
        public const string ZFFS4 = "ZFFS-HYK";
        public const string ZFFS_AliPay = "ZFFS-AliPay";
        public const string ZFFS_WXinPay = "ZFFS-WXinPay";
        /// <summary>
        /// Same value as JSGZZJ.
        /// </summary>
        public const string ZJJS = "YW-JS-GZ-ZJ";
        public const string ZKZZ = "ZKZZ";
        /// <summary>
        /// ZSX values are digit strings.
        /// </summary>
        public const string ZSX0 = "0";
        public const string ZSX2 = "2";
        public const string ZSX4 = "4";
        public const string ZSX5 = "5";

        /// <summary>
        /// Enum values start at 0 in declaration order: 预订 0 through 退房 3. Inserting a member
        /// shifts every later value.
        /// </summary>
        public enum Businesstype
        {
            预订,
            预定单,
            入住单,
            退房
        }

        /// <summary>
        /// Values 0 to 2 in declaration order.
        /// </summary>
        public enum Rzddlog
        {
            开始入住,
            入住办理,
            非免费洗浴
        }

        /// <summary>
        /// Values 0 and 1.
        /// </summary>
        public enum TfLog
        {
            交易完成,
            离店完成
        }

        /// <summary>
        /// 取消预定 (1) and 取消预订 (2) are separate members. Their names and ToString text differ by one
        /// character, so each matches only its own text.
        /// </summary>
        public enum YdddLog
        {
            受理预定,
            取消预定,
            取消预订,
            入住预订,
            不见面
        }
    }
}
