/*
 * Holds the program's shared codes, Chinese messages, labels and option texts, plus nested enums
 * whose numbers and names identify kinds of logged operations. Everything sits in the one class
 * Constants and is reached as Constants.X, so no instance state exists. Members are either const
 * fields, whose values are compiled into every assembly that reads them, or public static fields,
 * which the type initializer sets and any code may reassign later. Many codes form dash-separated
 * hierarchies, and several texts recur under more than one name.
 */
namespace Common
{
    /// <summary>
    /// Every member is const, static or a nested enum, so the class is only a container for values.
    /// Reading a const does not run the type initializer. The static field initializers, including
    /// the shared BackgroundWorker further down, run in textual order no later than the first read
    /// of any static field.
    /// </summary>
    public class Constants
    {
        #region 业务编码
        //单位业务编码
        public const string DWYSKXJ = "YW-DWYSK-XJ";
        public const string DWYSKYHK = "YW-DWYSK-YHK";
        public const string DWYSKZP = "YW-DWYSK-ZP";
        /// <summary>
        /// JSGZZJ and JSGZDW hold the same text as the static YYXM_JS_GZ_ZJ and YYXM_JS_GZ_DW
        /// further down. The pairs compare equal, but editing one name leaves the other unchanged.
        /// </summary>
        public const string JSGZZJ = "YW-JS-GZ-ZJ";
        public const string JSGZDW = "YW-JS-GZ-DW";
        public const string DWJSXJ = "YW-DWJS-SK-XJ";
        public const string DWJSYHK = "YW-DWJS-SK-YHK";
        public const string DWJSMD = "YW-DWJS-MD";
        public const string DWJSZP = "YW-DWJS-ZP";
        public const string DWJSYSK = "YW-DWJS-YSK";
        public const string DWJSFY = "YW-DWJS-FY";
        public const string DWJSZFYJ = "YW-DWJS-ZFYJ";
        public const string DWJSHYK = "YW-DWJS-HYK";
        /// <summary>
        /// The suffixes here are "AliPay" and "WeChatPay" under "YW-DWJS-SK". The general
        /// YYXM_JS_SK_AliPay and YYXM_JS_SK_WXinPay sit under "YW-JS-SK" and spell the second
        /// suffix "WXinPay". String equality in .NET is ordinal and case-sensitive, so none of
        /// these pairs match.
        /// </summary>
        public const string DWJSAli = "YW-DWJS-SK-AliPay";
        public const string DWJSWXin = "YW-DWJS-SK-WeChatPay";
        public const string DWJSTKAli = "YW-DWJS-TK-AliPay";
        public const string DWJSTKWXin = "YW-DWJS-TK-WeChatPay";
        public const string DWJSTKCash = "YW-DWJS-TK-XJ";
        public const string DWJSTKYHK = "YW-DWJS-TK-YHK";
        /// <summary>
        /// DWJSTK is the leading part "YW-DWJS-TK" of the four refund codes just above it. A
        /// StartsWith(DWJSTK) test accepts all four, while equality accepts only this exact text.
        /// </summary>
        public const string DWJSTK = "YW-DWJS-TK";
        /// <summary>
        /// DWJSZDY holds the same text as YYXM_JS_ZDY. Unlike its neighbours, it sits under "YW-JS"
        /// rather than "YW-DWJS".
        /// </summary>
        public const string DWJSZDY = "YW-JS-ZDY";
        #endregion

        #region 账务界面窗体
        /// <summary>
        /// These are Chinese window and detail-row titles. The *_DETAIL names line up with the
        /// business codes of the same stem only by naming, so adding a code does not give it a
        /// title.
        /// </summary>
        public const string DWXJYSK = "现金预收款";
        public const string DWYHKYSK = "银行卡预收款";
        public const string DWZPYSK = "支票预收款";
        public const string DWYSKXJ_DETAIL = "预收款-现金";
        public const string DWYSKYHK_DETAIL = "预收款-银行卡";
        public const string DWYSKZP_DETAIL = "预收款-支票";
        public const string JSGZZJ_DETAIL = "中介挂账";
        public const string JSGZDW_DETAIL = "单位挂账";
        public const string DWJSXJ_DETAIL = "单位结算-现金";
        public const string DWJSZDY_DETAIL = "单位结算-自定义";
        public const string DWJSYHK_DETAIL = "单位结算-银行卡";
        public const string DWJSMD_DETAIL = "单位结算-免单";
        public const string DWJSZP_DETAIL = "单位结算-支票";
        public const string DWJSYSK_DETAIL = "单位结算-预收款";
        public const string DWJSFY_DETAIL = "中介返佣";
        public const string DWJSHYK_DETAIL = "单位结算-会员卡";
        public const string OTAJSXJ_DETAIL = "中介结算-现金";
        public const string OTAJSYHK_DETAIL = "中介结算-银行卡";
        public const string OTAJSMD_DETAIL = "中介结算-免单";
        public const string OTAJSZP_DETAIL = "中介结算-支票";
        public const string OTAJSFY_DETAIL = "单位结算-佣金";
        #endregion

        #region 模块名称

        /// <summary>
        /// Module display names; the trailing comments repeat the values. As const strings they can
        /// be case labels in a switch, which the static strings later in the class cannot.
        /// </summary>
        public const string KRGL = "客人管理";   //客人管理
        public const string BBGL = "报表中心";   //报表中心
        public const string LSDW = "协议单位";  //协议单位
        public const string LSYD = "中央预订";   //中央预订
        public const string LSKR = "客人档案";   //客人档案
        public const string LSBB = "集团报表";  //集团报表

        #endregion

        #region 单据编码
        /// <summary>
        /// Each document code equals its field name without the DJ_ prefix. For example, DJ_RZD
        /// holds "RZD" and DJ_TEAMHZZD holds "TEAMHZZD".
        /// </summary>
        public const string DJ_HFD = "HFD";
        public const string DJ_HYCZD = "HYCZD";
        public const string DJ_HYDJD = "HYDJD";
        public const string DJ_JFDHLPD = "JFDHLPD";
        public const string DJ_RZD = "RZD";
        public const string DJ_CKD = "CKD";
        public const string DJ_TEAMRZD = "TEAMRZD";
        public const string DJ_LFRZD = "LFRZD";
        public const string DJ_YJD = "YJD";
        public const string DJ_YDJD = "YDJD";
        public const string DJ_MXZD = "MXZD";
        public const string DJ_HZZD = "HZZD";
        public const string DJ_ZHZD = "ZHZD";
        public const string DJ_TEAMZHZD = "TEAMZHZD";
        public const string DJ_DWYSKD = "DWYSKD";
        public const string DJ_ZJYSKD = "ZJYSKD";
        public const string DJ_DWJZD = "DWJZD";
        public const string DJ_ZJJZD = "ZJJZD";
        public const string DJ_YDD = "YDD";
        public const string DJ_RKD = "RKD";
        public const string DJ_TEAMMXZD = "TEAMMXZD";
        public const string DJ_TEAMHZZD = "TEAMHZZD";
        #endregion

        public const string AllOrderName = "全部订单";
        public const string TeamAccountName = "团队总账务";
        /// <summary>
        /// This is a custom .NET format with a four-digit year, zero-padded month and day, 24-hour
        /// HH and minutes, and no seconds, so a time of 2:05 in the afternoon appears as "14:05".
        /// The '-' characters are literal. The ':' is the culture's time-separator specifier, so
        /// formatting with CultureInfo.InvariantCulture pins it to a colon.
        /// </summary>
        public const string DateTimeFormatString_yyyy_MM_dd_HH_mm = "yyyy-MM-dd HH:mm";
        //查房状态
        public const string ROOM_CHK_WAIT_STATE = "ROOM_CHK_WAIT_STATE";
        /// <summary>
        /// Each room-inspection state code holds exactly its own field name as text.
        /// </summary>
        public const string ROOM_CHKING_STATE = "ROOM_CHKING_STATE";
        public const string ROOM_CHK_OK = "ROOM_CHK_OK";
        //发票类型
        public const string INVOICE_TYPE_FZZ = "临客账务";
        public const string INVOICE_TYPE_ZZ = "客人账务";
        public const string INVOICE_TYPE_HYCZ = "会员充值";
        public const string INVOICE_TYPE_DWJS = "单位结算";
        /// <summary>
        /// These three const ints are named as hour, minute and second parts, and only the minute
        /// part is non-zero. Being const, a change reaches callers only when they are recompiled.
        /// </summary>
        public const int TimeSpanHour = 0;
        public const int TimeSpanMin = 8;
        public const int TimeSpanSec = 0;
        //订单异动编码
        public const string YD_XZ = "YD-XZ";
        /// <summary>
        /// Each order-change code begins "YD-". The static field YD among the prefixes further down
        /// holds "YD", so it is a leading part of every code here.
        /// </summary>
        public const string YD_HF = "YD-HF";
        public const string YD_FJ = "YD-FJ";
        public const string YD_LF = "YD-LF";
        public const string YD_TD = "YD-TD";
        public const string YD_LXF = "YD-LXF";
        public const string YD_BZ = "YD-BZ";
        public const string YD_KR = "YD-KR";
        public const string YD_DDSS = "YD-DDSS";

        /// <summary>
        /// These process-wide flags start as false. Every window and thread in the process reads
        /// and writes the same value, and only an explicit assignment changes them.
        /// </summary>
        public static bool IsChangingHotel = false;
        public static bool IsLockUser = false;
        public static bool IsBarmanager = false;

        /// <summary>
        /// These paging values are shared by the whole process and start at 1 and 20. Any
        /// assignment changes what every later reader sees, so code that needs a fixed size should
        /// copy the value when it starts.
        /// </summary>
        public static int PageIndex = 1; public static int Pagesize = 20;
        /// <summary>
        /// 操作类型枚举
        /// </summary>
        public enum OrderYdLog
        {
            /// <summary>
            /// 续住
            /// </summary>
            续住,
            /// <summary>
            /// 换房
            /// </summary>
            换房,
            /// <summary>
            /// 更改房价
            /// </summary>
            更改房价,
            /// <summary>
            /// 更改订单所属
            /// </summary>
            更改订单所属,
            /// <summary>
            /// 更改客人信息
            /// </summary>
            更改客人信息,
            /// <summary>
            /// 更改入住标准
            /// </summary>
            更改入住标准,
            /// <summary>
            /// 联房
            /// </summary>
            联房,
             /// <summary>
            /// 团队
            /// </summary>
            团队,
            /// <summary>
            /// 退出联房
            /// </summary>
            退出联房, 
             /// <summary>
            /// 退出团队
            /// </summary>
            退出团队, 
            /// <summary>
            /// 零消费退房
            /// </summary>
            零消费退房, 
             /// <summary>
            /// 取消自动计费
            /// </summary>
            取消自动计费,
            /// <summary>
            /// 更改订单备注
            /// </summary>
            更改订单备注,
            // 业务日志显示名（订单查询）
            散客预定,
            /// <summary>
            /// Members without an explicit value count on from the one before. 散客预定 follows 更改订单备注
            /// (12), so it is 13, this member is 14, and the block ends with 修改贵宾 at 23.
            /// </summary>
            出租预台,
            房间预留,
            增加预定明细,
            改变数量,
            改变标准,
            改变期间,
            修改承诺房价,
            编辑预定换折,
            挂账开房,
            修改贵宾,
            // 业务日志显示名（预订单查询）
            RZ0,
            /// <summary>
            /// RZ0 just above is 24, so this member is 25, and CZQRSYZJ10 ends the block at 34. The
            /// digits inside these names are not the underlying values.
            /// </summary>
            XGYD1,
            YDYJGG2,
            GGJY3,
            YDYJXCBG4,
            IBE5,
            YDYJTSBG6,
            RZBG7,
            QXRZ8,
            CZQRSY9,
            CZQRSYZJ10,
            // 业务日志编码（Y<日志类别>-<值>）
            PostPones = 续住,
            /// <summary>
            /// The English names are aliases for earlier members: PostPones and 续住 are both 0, and
            /// RoomChange and 换房 are both 1. An alias written as "= member" follows that member if
            /// the enum is renumbered. Inserting a member anywhere above this point shifts every
            /// later implicit value, for example moving RZ0 from 24 to 25.
            /// </summary>
            RoomChange = 换房,
            ModifyTheroomRate = 更改房价,
            ChangeBooking = 更改订单所属,
            ChangeStaying = 更改客人信息,
            ModifyingTheStandard = 更改入住标准,
            LinkRoom = 联房,
            Team = 团队,
            /// <summary>
            /// QuitTeaming aliases 退出联房 (8) and QuitTheTeam aliases 退出团队 (9), so they are two
            /// different values.
            /// </summary>
            QuitTeaming = 退出联房,
            QuitTheTeam = 退出团队,
            NoExpensesLog = 零消费退房,
            CancelAutoChrge = 取消自动计费,
            /// <summary>
            /// OrderRemark is 12. Values 0 to 12 each carry two names, so ToString or Enum.GetName
            /// on one of them may return either the Chinese or the English name, and which one is
            /// not specified. Enum.Parse accepts both names and yields the same value.
            /// </summary>
            OrderRemark = 更改订单备注
        }
        /// <summary>
        /// 账务操作类枚举
        /// </summary>
        public enum ZwLog {
            /// <summary>
            /// 押金
            /// </summary>
            押金, 
            /// <summary>
            /// 收款、结算
            /// </summary>
            收款结算,
            // 业务日志显示名（订单查询）
            转换,
            /// <summary>
            /// The numbering runs 押金 0, 收款结算 1, 转换 2 and 修改转入房 3.
            /// </summary>
            修改转入房,
            // 业务日志显示名（预订单查询）
            SP0,
            /// <summary>
            /// SP0 is 4 and QX1 is 5; the digit in each name is not its value.
            /// </summary>
            QX1,
            // 业务日志编码（Y<日志类别>-<值>）
            YJLog = 押金,
            /// <summary>
            /// YJLog and Sklog alias 0 and 1. Values 2 to 5 have only their own names.
            /// </summary>
            Sklog = 收款结算 
        };
        /// <summary>
        /// 预定操作类枚举
        /// </summary>
        public enum YdddLog
        {
            /// <summary>
            /// 预订
            /// </summary>
            预订, 
            /// <summary>
            /// 取消预订
            /// </summary>
            取消预订,
            /// <summary>
            /// 修改预订
            /// </summary>
            修改预订, 
            /// <summary>
            /// 预订排房 has no doc comment. It follows 修改预订, so it is 3, and SchedBook below aliases
            /// it.
            /// </summary>
            预订排房,
             /// <summary>
            /// 预订账务
            /// </summary>
            预订账务,
            /// <summary>
            /// 确认预定
            /// </summary>
            确认预定,
            /// <summary>
            /// 拒绝预定
            /// </summary>
            拒绝预定,
            /// <summary>
            /// No Show
            /// </summary>
            NoShow,
            // 业务日志显示名（订单查询）
            新增预定,
            /// <summary>
            /// 取消预定 (9) differs from 取消预订 (1) by one character and is a separate value, and
            /// CancelBook aliases only the latter. Likewise 预定修改 (10) is separate from 修改预订 (2).
            /// </summary>
            取消预定,
            预定修改,
            改房,
            转团队,
            转散客,
            预定续住,
            /// <summary>
            /// 未知 is 15 and ends the display-name block that starts with 新增预定 at 8. The following
            /// ZJYD1 is 16.
            /// </summary>
            未知,
            // 业务日志显示名（预订单查询）
            ZJYD1,
            /// <summary>
            /// GXXX2 is 17, and the block ends with BSZSRZ7 at 22.
            /// </summary>
            GXXX2,
            HFSRRZ3,
            XGYD4,
            QXYD5,
            SHJL6,
            BSZSRZ7,
            // 业务日志编码（Y<日志类别>-<值>）
            Book = 预订,
            CancelBook = 取消预订,
            EditBusiness = 修改预订,
            SchedBook = 预订排房,
            EditAccounting = 预订账务,
            ConfirmBook = 确认预定,
            /// <summary>
            /// RefusedBook aliases 拒绝预定 (6). NoShow (7) has no English alias, so the aliases cover
            /// only 0 to 6.
            /// </summary>
            RefusedBook = 拒绝预定
        };
        /// <summary>
        /// 退房操作类枚举
        /// </summary>
        public enum TfLog {
            /// <summary>
            /// 结账退房
            /// </summary>
            结账退房, 
            /// <summary>
            /// 走结
            /// </summary>
            走结,
            /// <summary>
            /// OTA去哪儿退房
            /// </summary>
            OTA去哪儿退房,
            /// <summary>
            /// 艺龙退房
            /// </summary>
            艺龙退房,
            /// <summary>
            /// 携程退房
            /// </summary>
            携程退房,
            // 业务日志显示名（订单查询）
            退房,
            /// <summary>
            /// The three members before 退房 hold 2 to 4, so 退房 is 5 and 快速退房 is 6.
            /// </summary>
            快速退房,
            // 业务日志显示名（预订单查询）
            TF0,
            /// <summary>
            /// TF0 is 7 and QXTF1 is 8.
            /// </summary>
            QXTF1,
            // 业务日志编码（Y<日志类别>-<值>）
            ChenkOut = 结账退房,
            /// <summary>
            /// Leave aliases 走结 (1), and ChenkOut just above aliases 0.
            /// </summary>
            Leave = 走结,
            QunarCheckOut = OTA去哪儿退房,
            IlongCheckOut = 艺龙退房,
            /// <summary>
            /// The last three aliases take 2, 3 and 4, the values of the three platform check-out
            /// members.
            /// </summary>
            CtripCheckOut = 携程退房
        };
        /// <summary>
        /// 入住类型枚举
        /// </summary>
        public enum Rzddlog { 
            /// <summary>
            /// 直接入住
            /// </summary>
            直接入住,
            /// <summary>
            /// 团队入住
            /// </summary>
            团队入住, 
            /// <summary>
            /// 预订入住
            /// </summary>
            预订入住,
            /// <summary>
            /// OTA去哪儿入住 
            /// </summary>
            OTA去哪儿入住 = 4,
            /// <summary>
            /// 艺龙入住 
            /// </summary>
            艺龙入住,
            /// <summary>
            /// 携程入住
            /// </summary>
            携程入住,
            /// <summary>
            /// 携程闪住
            /// </summary>
            携程闪住,
            // 业务日志显示名（订单查询）
            散客开房,
            /// <summary>
            /// The explicit = 4 further up leaves no member at 3. Counting on from 7 gives 散客开房 8,
            /// this member 9 and 挂账开房 10. OrderYdLog has its own 挂账开房 with value 22.
            /// </summary>
            团队开房,
            挂账开房,
            // 业务日志显示名（预订单查询）
            YDRZ0,
            /// <summary>
            /// YDRZ0 is 11, this member is 12 and QXRZ2 is 13.
            /// </summary>
            ZJDYD1,
            QXRZ2,
            // 业务日志编码（Y<日志类别>-<值>）
            CheckIn = 0,
            /// <summary>
            /// These aliases use literal numbers, so they stay fixed if members above are inserted
            /// or moved. CheckIn is 0, the value of 直接入住, and GroupCheckin is 1, the value of 团队入住.
            /// </summary>
            GroupCheckin = 1,
            /// <summary>
            /// DirectCheckIn is 2, which is the value of 预订入住, not of 直接入住 (0). Converting this
            /// name to a number gives 预订入住's number.
            /// </summary>
            DirectCheckIn = 2,
            QunarChenkIn = 4,
            IlongChenkIn = 5,
            CtripCheckIn = 6,
            /// <summary>
            /// The last four aliases repeat 4 to 7, the values of the four members starting at the
            /// explicit = 4. No member has the value 3.
            /// </summary>
            CtripMinuteRoom = 7
        };
        /// <summary>
        /// 房间状态类枚举
        /// </summary>
        public enum RoomState {
            /// <summary>
            /// 置净
            /// </summary>
            置净,
            /// <summary>
            /// 置脏
            /// </summary>
            置脏, 
            /// <summary>
            /// 置维修
            /// </summary>
            置维修, 
            /// <summary>
            /// 锁房
            /// </summary>
            锁房
        };
        /// <summary>
        /// Numbered 全部 0 through 门锁日志 9. Values 1 to 8 match LogType's Yd, Rz, Dd, Zw, Tf, Qt, Hy
        /// and Ld, and 9 matches Sj. The two are distinct types, so converting needs a cast through
        /// the number, and the cast checks nothing. In LogType, Y is 0 while F and Yd are both 1.
        /// </summary>
        public enum Businesstype {
            全部,
            预订日志,
            入住日志,
            订单异动日志,
            账务日志,
            退房日志,
            其他,
            会员日志,
            离店日志,
            /// <summary>
            /// 门锁日志 is 9, the highest value. Casting any other int to Businesstype still succeeds
            /// and yields a value with no name.
            /// </summary>
            门锁日志
        };
        /// <summary>
        /// 维修计划制定类型枚举
        /// </summary>
        public enum RoomPlan {
            /// <summary>
            /// 维修计划制定
            /// </summary>
            维修计划制定,
            /// <summary>
            /// 维修计划启动
            /// </summary>
            维修计划启动, 
            /// <summary>
            /// 维修计划完成
            /// </summary>
            维修计划完成, 
            /// <summary>
            /// 维修计划取消
            /// </summary>
            维修计划取消
        };
        /// <summary>
        /// 房间管理类型枚举
        /// </summary>
        public enum RoomLog {
            /// <summary>
            /// 房间管理
            /// </summary>
            房间管理 = 1, 
            /// <summary>
            /// 房间状态
            /// </summary>
            房间状态 
        };
        /// <summary>
        /// 门锁日志类型枚举
        /// </summary>
        public enum LockLog {
            /// <summary>
            /// 续住制卡
            /// </summary>
            续住制卡, 
            /// <summary>
            /// 门锁清卡
            /// </summary>
            门锁清卡, 
            /// <summary>
            /// 新发卡
            /// </summary>
            新发卡, 
            /// <summary>
            /// 预定提前发卡
            /// </summary>
            预定提前发卡,
            // 业务日志显示名（订单查询）
            预定明细保存,
            /// <summary>
            /// The display names continue from 预定提前发卡 (3): 预定明细保存 is 4, this member 5, 打开并点击保存 6
            /// and 改变预定明细保存 7.
            /// </summary>
            点击保存,
            打开并点击保存,
            改变预定明细保存,
            // 业务日志编码（Y<日志类别>-<值>）
            XzLog = 续住制卡,
            /// <summary>
            /// CrLog aliases 门锁清卡 (1).
            /// </summary>
            CrLog = 门锁清卡,
            XfkLog = 新发卡,
            /// <summary>
            /// BfkLog is given the literal 3, which today equals 预定提前发卡. Unlike the other three
            /// aliases, it does not follow that member if the order changes.
            /// </summary>
            BfkLog = 3
        };
        /// <summary>
        /// 会员日志操作类型枚举
        /// </summary>
        public enum MemberLog {
            /// <summary>
            /// 制会员卡
            /// </summary>
            制会员卡,
            /// <summary>
            /// 补会员卡
            /// </summary>
            补会员卡, 
            /// <summary>
            /// 会员充值
            /// </summary>
            会员充值,
            // 业务日志显示名（订单查询）
            新建会员,
            /// <summary>
            /// 积分兑换 is 4, after 新建会员 at 3, and 积分清理 below is 5.
            /// </summary>
            积分兑换,
            积分清理,
            // 业务日志编码（Y<日志类别>-<值>）
            MemberMake = 制会员卡,
            MemberBookcard = 补会员卡,
            /// <summary>
            /// The three aliases cover 0 to 2 only; values 3 to 5 keep just their Chinese names.
            /// </summary>
            MemberReCharge = 会员充值
        };
        /// <summary>
        /// 其他类型操作类型枚举
        /// </summary>
        public enum Other { 
            /// <summary>
            /// 交班
            /// </summary>
            交班, 
            /// <summary>
            /// 会员
            /// </summary>
            会员, 
            /// <summary>
            /// 单位
            /// </summary>
            单位, 
            /// <summary>
            /// 中介 
            /// </summary>
            中介,
            /// <summary>
            /// 账套撤销结账
            /// </summary>
            账套撤销结账,
            // 业务日志显示名（订单查询）
            普通收款,
            /// <summary>
            /// The display names continue after 账套撤销结账 (4): 普通收款 5, 结账补单 6, 押金往来 7 and 库存调整 8.
            /// </summary>
            结账补单,
            押金往来,
            库存调整,
            // 业务日志显示名（预订单查询）
            WFZXYD1,
            /// <summary>
            /// WFZXYD1 is 9, this member 10, BSZRZ3 11 and MYSLR4 12.
            /// </summary>
            IBEWFZXRZ2,
            BSZRZ3,
            MYSLR4,
            // 业务日志编码（Y<日志类别>-<值>）
            ClassHandOver = 交班,
            Member = 会员,
            Unit = 单位,
            Agent = 中介,
            /// <summary>
            /// CheckOut aliases 账套撤销结账 and is 4. It has no numeric tie to TfLog's check-out
            /// members.
            /// </summary>
            CheckOut = 账套撤销结账
        };
        /// <summary>
        /// 夜审操作类型枚举
        /// </summary>
        public enum LdLog { 
            /// <summary>
            /// 走结结算
            /// </summary>
            走结结算,
            /// <summary>
            /// 反结账
            /// </summary>
            反结账, 
            /// <summary>
            /// 撤销退房 
            /// </summary>
            撤销退房,
            // 业务日志显示名（订单查询）
            续住,
            /// <summary>
            /// LdLog has its own 续住 with value 3, distinct from OrderYdLog.续住 (0). Code must
            /// qualify it, as in Constants.LdLog.续住, to say which one it means.
            /// </summary>
            离店,
            撤销离店,
            // 业务日志编码（Y<日志类别>-<值>）
            LeaveBalack = 走结结算,
            ReCheckOut = 反结账,
            /// <summary>
            /// OtherLeave is the literal 2, currently the value of 撤销退房. LeaveBalack and ReCheckOut
            /// alias 0 and 1 by name.
            /// </summary>
            OtherLeave = 2
        };
        /// <summary>
        /// 日志管理中心日志类别
        /// </summary>
        public enum LogType { Y, F, Yd = 1, Rz, Dd, Zw, Tf, Qt, Hy, Ld, Sj };


        //WebSerivce配置文件名
        public static string WebServiceConfigName = "WebService.properties";

        //本地配置文件名
        public static string LocalSettingConfigName = "LocalSetting.properties";

        //OEM模式配置文件名
        public static string OEMSettingsName = "OEMSettings.properties";

        //物联配置文件名
        public static string WulianSettingsName = "WulianSettings.properties";

        //接口配置文件名
        public static string InterfaceConfigName = "Interface.properties";

        /// <summary>
        /// EROOR30 is a static message text, so an assignment anywhere changes it for every later
        /// reader.
        /// </summary>
        public static string EROOR30 = "已经住人";

        /// <summary>
        /// ClearTime starts at 1. It is a mutable static int, so readers see whatever was last
        /// assigned.
        /// </summary>
        public static int ClearTime = 1;


        //错误状态
        public static string ERROR_NO1 = "ERR:1"; public static string ERROR_NO2 = "ERR:2";

        //前缀
        public static string HLS = "HLS"; public static string HJD = "HJD"; public static string HBM = "HBM"; public static string HJS = "HJS"; public static string HQX = "HQX"; public static string MEDI = "MEDI"; public static string UNIT = "UNIT"; public static string LSH = "LSH";
        /// <summary>
        /// Each short prefix holds the same text as its field name, such as YJ "YJ" and WCKD
        /// "WCKD", and the pattern continues through UDDH and HYA. Some values start with others,
        /// such as WCK inside WCKD and YD inside YDPF, so a StartsWith test on the shorter one also
        /// matches the longer.
        /// </summary>
        public static string YJ = "YJ"; public static string DJ = "DJ"; public static string UKR = "UKR"; public static string RLD = "RLD"; public static string ZT = "ZT"; public static string WCK = "WCK"; public static string WGYS = "WGYS";
        public static string WFL = "WFL"; public static string WHP = "WHP"; public static string WPD = "WPD"; public static string WDP = "WDP"; public static string WRKD = "WRKD"; public static string WCKD = "WCKD"; public static string WDW = "WDW"; public static string WZW = "WZW";
        public static string ZHH = "ZHH"; public static string RFJ = "RFJ"; public static string RFX = "RFX"; public static string HZW = "HZW"; public static string UHYLX = "UHYLX"; public static string UZFFS = "UZFFS"; public static string MJFGZ = "MJFGZ"; public static string UZLWP = "UZLWP";
        public static string HZDF = "HZDF"; public static string HSTAND = "HSTAND"; public static string HTSF = "HTSF"; public static string YWBZXX = "YWBZXX"; public static string DDGX = "DDGX"; public static string UGUEST = "UGUEST"; public static string YD = "YD"; public static string YDPF = "YDPF";
        //通用
        public static string UDDH = "UDDH";
        public static string HYA = "HYA";
        //错误提示
        public static string ERROR0 = "失败"; public static string ERROR1 = "注册码过期，请联系软件供应商！"; public static string ERROR10 = "注册码非法，请联系软件供应商！"; public static string ERROR11 = "试用过期，请联系软件供应商！"; public static string ERROR13 = "试用期一月，到期日为：！";
        /// <summary>
        /// The numbers in the ERRORn names are labels only; they skip values and are declared out
        /// of order. ERROR0 holds the same text as SMSF further down.
        /// </summary>
        public static string ERROR12 = "注册码无效，请联系软件供应商！"; public static string ERROR14 = "站点数已达上限！"; public static string ERROR8 = "该数据已关联不能删除"; public static string ERROR9 = "该数据已存在"; public static string SUCCESS = "成功"; public static string ERROR2 = "已存在"; public static string ERROR3 = "不存在";
        public static string ERROR5 = "余额不足"; public static string ERROR6 = "库存不足"; public static string ERROR20 = "系统默认数据不允许删除"; public static string ERROR50 = "该房间已入住"; public static string ERROR7 = "可用金额不足"; public static string EXCEPTION = "程序发生异常错误,请重试或联系软件开发商";
        /// <summary>
        /// SETLINK packs two numbered reasons into one message line.
        /// </summary>
        public static string VUSERID = "用户名被禁用或不存在！"; public static string SETLINK = "设置连接不成功！1、服务端未启动；2、IP或端口错误";
        public static string ADDZDFSTARTHOURNOTNULL = "起始时间（时）不能为空"; public static string ADDZDFSTARTMINNOTNULL = "起始时间（分）不能为空"; public static string ADDZDFENDHOURNOTNULL = "结束时间（时）不能为空"; public static string ADDZDFENDMINNOTNULL = "结束时间（分）不能为空";
        public static string NAMENOTNULL = "名称不能为空"; public static string TIMELENGTHERROR = "时长输入错误"; public static string ISEXISTROOMTYPE = "该房型已设置价格";
        /// <summary>
        /// These dialog texts are static, so replacing one, such as TOOLTIPTITLE, changes it for
        /// every dialog that reads it afterwards.
        /// </summary>
        public static string TOOLTIPTITLE = "提示"; public static string TOOLTIPDEL = "确定删除当前选中项?"; public static string TOOLTIPDELUSER = "当前选中项已被使用,不能被删除! /n确定禁用当前选中项?"; public static string TOOLTIPSLEEP = "亲，拼命加载数据中，请稍候......";
        public static string HOUR = "每小时"; public static string HALFDAY = "半日租"; public static string OVEROUTTIME = "超过退房时间"; public static string FIXEDTIME = "固定时间";
        public static string TIMECOMPARE = "收半日房费时长大于全日房费时长"; public static string SElECTWWAREHOUSE = "请选择调出仓库"; public static string HOURNOTNULL = "按小时加收金额不能为空"; public static string ISEXISTGOOD = "该商品不存在或为零库存销售状态";
        //远程服务路径
        public static readonly string RemoteUrl = "E:/svn/CylaVio_CSharp/trunk/melrevio/Client/MELREVIO.Client.Main/";
        //准备清扫
        public static string VC = "VC"; 
        //清扫完成
        public static string VD = "VD"; 
        //入住
        public static string OC = "OC"; 
        //维修
        public static string OD = "OD"; 
        //锁房
        public static string OS = "OS"; 
        //预定
        public static string OO = "OO"; 
        //预离
        public static string YL = "YL";
        //入住标准
        public static string RZBZLX1 =  "正常入住";public static string RZBZLX2 = "钟点房";public static string RZBZLX3 = "特殊入住";
        //客源市场
        public static string RZSCFL1 = "会员";public static string RZSCFL2 = "协议单位";public static string RZSCFL3 = "中介";public static string RZSCFL4 = "散客";
        //房态颜色备注
        public static string FTBZ1 = "团队";public static string FTBZ2 = "联房";public static string FTBZ3 = "多人入住";public static string FTBZ4 = "男"; public static string FTBZ5 = "女";
        /// <summary>
        /// FTBZ14 sits between FTBZ5 and FTBZ6 and holds the same text as XBWZ. There is no FTBZ9,
        /// so the FTBZ numbers are not a contiguous index.
        /// </summary>
        public static string FTBZ14 = "未知";
        public static string FTBZ6 = "维修房";public static string FTBZ7 = "锁房";public static string FTBZ8 = "脏房";public static string FTBZ10 = "空房";public static string FTBZ11 = "预定房";public static string FTBZ12 = "在住脏房";public static string FTBZ13 = "在住干净房";
        //各种是否
        public static string TRUE = "是";public static string FALSE = "否";
        //余额状态
        public static string YEZT1 = "充足";public static string YEZT2 = "低于警告值";public static string YEZT3 = "欠费";
        //付款方式
        public static string ZFFS_XJ = "ZFFS-XJ";
        /// <summary>
        /// Paymethod1 to Paymethod5 further down hold exactly the texts of ZFFS_QT, ZFFS_XJ,
        /// ZFFS_YHK, ZFFS_HYK and ZFFS_YSQ, so either name compares equal.
        /// </summary>
        public static string ZFFS_YHK = "ZFFS-YHK";
        public static string ZFFS_AliPay = "ZFFS-AliPay";
        /// <summary>
        /// ZFFS_WXinPay uses the same "WXinPay" spelling as YYXM_JS_SK_WXinPay. The unit-settlement
        /// codes at the top use a different suffix.
        /// </summary>
        public static string ZFFS_WXinPay = "ZFFS-WXinPay";
        public static string ZFFS_AliCreditIn = "ZFFS-AliCreditIn";
        public static string ZFFS_HYK = "ZFFS-HYK";
        public static string ZFFS_YSQ = "ZFFS-YSQ";
        public static string ZFFS_QT = "ZFFS-QT";
        //业务类型
        public static string YW = "YW";
        //付款支付方式
        public static string YYXM_JS_ZP = "YW-JS-ZP";
        /// <summary>
        /// YYXM_JS_JFZF adds an "SK" segment, so it starts with YYXM_JS_SK further down. Its two
        /// neighbours do not.
        /// </summary>
        public static string YYXM_JS_DJJ = "YW-JS-DJJ";
        public static string YYXM_JS_JFZF = "YW-JS-SK-JFZF"; 
        //挂账方式
        public static string YYXM_JS_GZ_ZJ = "YW-JS-GZ-ZJ"; 
        /// <summary>
        /// The charge-to-account codes extend YYXM_JS_GZ ("YW-JS-GZ"). The first two equal the
        /// const JSGZZJ and JSGZDW at the top.
        /// </summary>
        public static string YYXM_JS_GZ_DW = "YW-JS-GZ-DW"; 
        public static string YYXM_JS_GZ_GRR = "YW-JS-GZ-GRR"; 
        public static string YYXM_JS_GZ_GRC = "YW-JS-GZ-GRC"; 
        public static string YYXM_JS_GZ_GFR = "YW-JS-GZ-GFR"; 
        public static string YYXM_JS_GZ_GFC = "YW-JS-GZ-GFC";
        //免单方式
        public static string YYXM_JS_MD = "YW-JS-MD"; 
        //退款方式
        public static string YYXM_JS_TK_XJ = "YW-JS-TK-XJ"; 
        /// <summary>
        /// The refund codes extend YYXM_JS_TK. DWJSTKCash and DWJSTKYHK at the top use
        /// "YW-DWJS-TK-" instead, so they are different strings.
        /// </summary>
        public static string YYXM_JS_TK_YHK = "YW-JS-TK-YHK"; 
        //结算方式
        public static string YYXM_JS_SK_XJ = "YW-JS-SK-XJ";
        /// <summary>
        /// The settlement receipt codes extend YYXM_JS_SK ("YW-JS-SK") with one segment each.
        /// </summary>
        public static string YYXM_JS_SK_YHK = "YW-JS-SK-YHK";
        public static string YYXM_JS_SK_AliPay = "YW-JS-SK-AliPay";
        public static string YYXM_JS_SK_AliCreditIn = "YW-JS-SK-AliCreditIn";
        public static string YYXM_JS_SK_WXinPay = "YW-JS-SK-WXinPay";
        public static string YYXM_JS_SK_HYK = "YW-JS-SK-HYK";

        //预授权方式
        public static string YYXM_JS_YJ_XJ = "YW-JS-YJ-XJ"; 
        /// <summary>
        /// The deposit codes extend YYXM_JS_YJ ("YW-JS-YJ"). The HYDB segment also appears in
        /// Paymethod0's "ZFFS-HYDB".
        /// </summary>
        public static string YYXM_JS_YJ_YHK = "YW-JS-YJ-YHK"; 
        public static string YYXM_JS_YJ_HYDB = "YW-JS-YJ-HYDB"; 
        public static string YYXM_JS_YJ_YSQ = "YW-JS-YJ-YSQ";
        //房费收入
        public static string YYXM_SR_FF_QRZ = "YW-SR-FF-QRZ"; 
        /// <summary>
        /// The room-charge income codes extend YYXM_SR_FF ("YW-SR-FF"); YYXM_SR_FF_QRZ just above
        /// is the first of five.
        /// </summary>
        public static string YYXM_SR_FF_BRZ = "YW-SR-FF-BRZ"; 
        public static string YYXM_SR_FF_ZD = "YW-SR-FF-ZD"; 
        public static string YYXM_SR_FF_FFZK = "YW-SR-FF-FFZK"; 
        public static string YYXM_SR_FF_JCF = "YW-SR-FF-JCF"; 
        /// <summary>
        /// YYXM_JS_ZDY is grouped here but belongs to the "YW-JS" branch, and it equals DWJSZDY at
        /// the top.
        /// </summary>
        public static string YYXM_JS_ZDY = "YW-JS-ZDY";

        /// <summary>
        /// These are parent codes: each is the leading part of detailed codes, as YYXM_SR_FF starts
        /// "YW-SR-FF-BRZ". All of them start with YW's text "YW".
        /// </summary>
        public static string YYXM_SR_FF = "YW-SR-FF"; 
        public static string YYXM_SR_XF = "YW-SR-XF";
        public static string YYXM_JS_YJ = "YW-JS-YJ"; 

        /// <summary>
        /// YYXM_JS_SK, YYXM_JS_TK and YYXM_JS_GZ stop one segment short of the detailed settlement,
        /// refund and charge-to-account codes.
        /// </summary>
        public static string YYXM_JS_SK = "YW-JS-SK";
        public static string YYXM_JS_TK = "YW-JS-TK";
        public static string YYXM_JS_GZ = "YW-JS-GZ";

        /// <summary>
        /// The consumption income codes extend YYXM_SR_XF ("YW-SR-XF") with one segment each.
        /// </summary>
        public static string YYXM_SR_XF_KFB = "YW-SR-XF-KFB"; 
        public static string YYXM_SR_XF_PC = "YW-SR-XF-PC"; 
        public static string YYXM_SR_XF_HY = "YW-SR-XF-HY"; 
        public static string YYXM_SR_XF_DH = "YW-SR-XF-DH"; 
        public static string YYXM_SR_XF_CY = "YW-SR-XF-CY"; 
        public static string YYXM_SR_XF_KL = "YW-SR-XF-KL"; 
        public static string YYXM_SR_XF_QT = "YW-SR-XF-QT"; 
        //库存
        public static string BSCG = "采购";
        public static string BSTH = "退货";
        public static string BSFK = "付款";
        public static string BSTK = "退款";
        //证件类型
        public static string ZJ = "ZJ";
        //性别
        public static string XBWZ = "未知";
        /// <summary>
        /// XBWZ, XBN and XBV hold the same texts as FTBZ14, FTBZ4 and FTBZ5.
        /// </summary>
        public static string XBN = "男";
        public static string XBV = "女";
        //客源市场
        public static string KYSK = "散客"; 
        /// <summary>
        /// KYSK equals SK and RZSCFL4, KYHY equals HY and RZSCFL1, KYDW equals DW, and KYZJ equals
        /// RZSCFL3. Comparisons therefore succeed whichever of these names supplied the text.
        /// </summary>
        public static string KYHY = "会员"; 
        public static string KYDW = "单位";
        public static string KYZJ = "中介";
        //业务点标识
        public static string YWBZXX1 = "YW-ZJ";
        /// <summary>
        /// YWBZXX1 and YWBZXX2 hold "YW-" codes. The bare YWBZXX among the prefixes holds "YWBZXX",
        /// so the values are unrelated.
        /// </summary>
        public static string YWBZXX2 = "YW-CT";
        //房价类型
        public static string FJFASK =  "散客房价";
        /// <summary>
        /// The room-rate scheme names are plain labels, separate from the "YW-SR-FF" income codes.
        /// </summary>
        public static string FJFAHY = "会员房价";
        public static string FJFADW = "单位房价";
        public static string FJFAZJ = "中介房价";
        public static string FJFASGFJ = "手工房价";
        public static string FJFAHDFJ = "活动房价";
        public static string FJFAZD = "钟点房价";
        public static string FJFATS = "特殊房价";
        public static string FJFAMF = "免费房价";
        //通话记录
        public static string THJBQN = "群内";
        public static string THJBSN = "市内";
        public static string THJBGN = "国内";
        public static string THJBBD = "本地";
        //办理入住提示
        public static string RZTSOCOD =  "房间已有客人入住";
        //办理入住提示
        public static string GUESTNAMENOTNULL =  "请输入客人姓名";
        public static string GUESTCERTIDNOTNULL = "请输入客人证件号";
        //不支持当前入住标准
        public static string NOTSUPPSTARND = "不支持当前入住标准";
        /// <summary>
        /// NOTSUPPSTARND and STRSUPPSTARND are two separate messages: one for an unsupported
        /// standard and one for an empty standard.
        /// </summary>
        public static string STRSUPPSTARND = "标准不能为空";
        //会员
        public static string MEMBERTYPENOTNULL = "会员类型不能为空";
        /// <summary>
        /// ActivityName's text ends in a space inside the quotes, and that space is part of the
        /// value.
        /// </summary>
        public static string ActivityName = "请输入活动名称 ";
        public static string MemberType = "请输入会员类型";
        public static string ExchangeType = "请选择兑换类型";
        public static string DateTimeNULL = "请选择日期";
        public static string PointNULL = "积分必须大于零";
        public static string MemberCardNo = "新卡号已存在，请重新输入";
        public static string PointType = "请选择积分方式";
        public static string DayMoney = "请输入天数或金额";
        //步入散客
        public static string BRSK = "步入散客";
        public static string SK = "散客";
        public static string DW = "单位";
        public static string HY = "会员";
        /// <summary>
        /// bdyd holds the same text as BRSK.
        /// </summary>
        public static string bdyd = "步入散客";
        public static string HYGL = "会员管理";
        //结账状态
        public static string JZZT0 = "0"; public static string JZZT1 = "1"; public static string JZZT2 = "2"; public static string JZZT3 = "3";
        /// <summary>
        /// These are labels for JZZT0 to JZZT3, paired only by the digit in their names. For
        /// example, JZZT0 "0" goes with JZZT01 and JZZT3 "3" goes with JZZT31.
        /// </summary>
        public static string JZZT01 = "走结"; public static string JZZT11 = "未结"; public static string JZZT21 = "返结"; public static string JZZT31 = "已结";
        //入住状态
        public static string RZZT0 = "0"; public static string RZZT1 = "1"; public static string RZZT2 = "2"; public static string RZZT3 = "3"; public static string RZZT4 = "4"; public static string RZZT5 = "5";
        /// <summary>
        /// These are labels for RZZT0 to RZZT5, paired by name digit from RZZT01 for "0" to RZZT41
        /// for "4". RZZT51 on the next line covers "5".
        /// </summary>
        public static string RZZT01 = "预订"; public static string RZZT11 = "取消"; public static string RZZT21 = "交预订金未到"; public static string RZZT31 = "在住"; public static string RZZT41 = "离店";
        public static string RZZT51 = "临客";
        //弹框提示
        public static string OOTIP = "房间正在维修"; public static string OSTIP = "房间已锁房"; public static string VDTIP = "房间未打扫,确定入住?"; public static string YJDTIP = "是否打印押金单？";
        /// <summary>
        /// RZDTIP, YDDTIP, RKDTIP and LFRZDTIP match the DJ_RZD, DJ_YDD, DJ_RKD and DJ_LFRZD codes
        /// by name stem only.
        /// </summary>
        public static string RZDTIP = "是否打印入住单？";public static string YDDTIP = "是否打印预订单？";public static string RKDTIP = "是否打印入库单？";public static string LFRZDTIP = "是否打印联房入住单？";
        public static string YDJDTIP = "是否打印预定金单？"; public static string JFDHLPDTIP = "是否打印积分兑换礼品单？"; public static string HYDJDTIP = "是否打印会员登记单？"; public static string HYCZDTIP = "是否打印会员充值单？";
        public static string YSKDTIP = "是否打印预收款单？"; public static string JZDTIP = "是否打印结账单？"; public static string HFDTIP = "是否打印换房单？";
        /// <summary>
        /// MXZDTIP, HZZDTIP and ZHZDTIP mirror the DJ_MXZD, DJ_HZZD and DJ_ZHZD stems. HPCKTIP has
        /// no DJ_ counterpart.
        /// </summary>
        public static string MXZDTIP = "是否打印明细账单？"; public static string HZZDTIP = "是否打印汇总账单？"; public static string ZHZDTIP = "是否打印综合账单？"; public static string HPCKTIP = "是否打印货品出库账单？";
        //所有订单
        public static string Ordertype1 = "在住订单";
        /// <summary>
        /// The numbered order-filter names are out of order, with Ordertype7 after Ordertype9, and
        /// OrdertypeFJ has no number. Declaration position therefore says nothing about the number.
        /// </summary>
        public static string Ordertype2 = "今日预离";
        public static string Ordertype3 = "今日到今日离";
        public static string Ordertype4 = "历史订单";
        public static string Ordertype5 = "临客订单";
        public static string Ordertype6 = "走结订单";
        public static string Ordertype8 = "线上信用住订单";
        public static string Ordertype9 = "线下信用住订单";
        /// <summary>
        /// Ordertype7 holds "全部", the same text as GoodsType3, QBU, Orderdate7, Audi1, SettleState1
        /// and Bookdate4.
        /// </summary>
        public static string Ordertype7 = "全部";
        public static string OrdertypeFJ = "返结订单";
        //物品类型
        public static string GoodsType3 = "全部";
        /// <summary>
        /// GoodsType3, the "all" entry, is declared first although its number is 3.
        /// </summary>
        public static string GoodsType1 = "贵重物品";
        public static string GoodsType2 = "遗留物品";
        //锁卡
        public static string QBU = "全部";
        public static string FFANG = "发放";
        public static string HSHOU = "回收";
        //日期范围
        public static string Orderdate1 = "当天";
        /// <summary>
        /// Orderdate13 to Orderdate16 follow Orderdate7 in the declarations. Orderdate1 and
        /// Orderdate16 hold two different words for the current day.
        /// </summary>
        public static string Orderdate2 = "昨天";
        public static string Orderdate3 = "最近三天";
        public static string Orderdate4 = "最近七天";
        public static string Orderdate5 = "本月";
        public static string Orderdate6 = "上月";
        public static string Orderdate7 = "全部";
        public static string Orderdate13 = "本周";
        public static string Orderdate14 = "下周";
        public static string Orderdate15 = "上周";
        public static string Orderdate16 = "今天";

        /// <summary>
        /// Orderdate8 to Orderdate12 name fixed spans of three, seven, fifteen, thirty and ninety
        /// days.
        /// </summary>
        public static string Orderdate8 = "三天";
        public static string Orderdate9 = "七天";
        public static string Orderdate10 = "十五天";
        public static string Orderdate11 = "三十天";
        public static string Orderdate12 = "九十天";
        //支付方式
        public static string Paymethod0 = "ZFFS-HYDB";
        public static string Paymethod1 = "ZFFS-QT";
        public static string Paymethod2 = "ZFFS-XJ";
        public static string Paymethod3 = "ZFFS-YHK";
        public static string Paymethod4 = "ZFFS-HYK";
        public static string Paymethod5 = "ZFFS-YSQ";
        public static string Paymethod11 = "ZFFS-Unit";
        public static string Paymethod12 = "ZFFS-Medi";
        public static string Paymethod13 = "ZFFS-GRR";
        public static string Paymethod14 = "ZFFS-GRC";
        public static string Paymethod15 = "ZFFS-MD";
        public static string Paymethod16 = "ZFFS-ZP";
        public static string Paymethod17 = "ZFFS-DJQ";
        public static string Paymethod18 = "ZFFS-ZDY";

        /// <summary>
        /// These five display names pair with ZFFS_XJ, ZFFS_YHK, ZFFS_HYK, ZFFS_YSQ and ZFFS_QT by
        /// name only.
        /// </summary>
        public static string ZFFS_XJ_Name = "现金";
        public static string ZFFS_YHK_Name = "银行卡";
        public static string ZFFS_HYK_Name = "会员卡";
        public static string ZFFS_YSQ_Name = "预授权";
        public static string ZFFS_QT_Name = "其他";
        //OTA订单
        public static string OTAName = "去哪儿";
        /// <summary>
        /// OTAName and OTAAcc are a label and a code kept as separate strings.
        /// </summary>
        public static string OTAAcc = "OTA-QUNAR";
        //预订渠道
        public static string YDBD = "本地";
        /// <summary>
        /// YDBD just above holds the same text as THJBBD.
        /// </summary>
        public static string YDWX = "微信订房";
        public static string YDAL = "阿里旅行";
        public static string YDQNEYF = "去哪儿预付";
        public static string YDQNEXF = "去哪儿现付";
        public static string YDYNYF = "艺龙预付";
        public static string YDYNXF = "艺龙现付";
        public static string YDXCYF = "携程预付";
        public static string YDXCXF = "携程现付";
        public static string YDXCSZ = "携程闪住";
        public static string YDGW = "官网";
        //审核状态
        public static string Audi1 = "全部";
        public static string Audi2 = "未审核";
        public static string Audi3 = "已审核";
        //结算状态
        public static string SettleState1 = "全部";
        /// <summary>
        /// SettleState2 and SettleState3 hold the same texts as JZZT11 and JZZT31.
        /// </summary>
        public static string SettleState2 = "未结";
        public static string SettleState3 = "已结";
        //协议单位
        public static string TEAMNAMENOTNULL = "团名不能为空";
        public static string CONSUMERTEM = "自定义模板";
        //预订单
        public static string NOROOM = "未选择房间";
        public static string NOTFINDGUEST = "获取客人信息失败,请刷新重试";
        public static string BMD = "确定恢复到白名单?";
        public static string DAYNUM = "入住天数不能少于0";
        //会员管理界面信息
        public static string CARDNONOTNULL = "请输入会员卡号";
        public static string SETZX = "确定注销该会员卡?";
        public static string SETZC = "确定恢复该会员卡?";
        public static string SETGS = "确定挂失该会员卡?";
        /// <summary>
        /// YWCZ and YWCZZS are labels. Their coded forms, YWCZCODE and YWCZZSCODE further down,
        /// both extend CZCODE ("YW-CZ") through "YW-CZ-SR-", as does YWCZSRYHK.
        /// </summary>
        public static string YWCZ = "充值";
        public static string YWCZZS = "充值赠送";
        #region 修改密码
        /// <summary>
        /// 新密码不能为空
        /// </summary>
        public static string NEWPWD = "新密码不能为空";
        /// <summary>
        /// 确认新密码不能为空
        /// </summary>
        public static string OKNEWPWD = "确认新密码不能为空";
        /// <summary>
        /// 原密码不能为空
        /// </summary>
        public static string OLDPWD = "原密码不能为空";
        /// <summary>
        /// 新密码不能和原密码相同
        /// </summary>
        public static string SamePWD = "新密码与原密码不能相同";

        /// <summary>
        /// PASSWORD holds the same text as PWDNOTNULL in the permission region.
        /// </summary>
        public static string UID = "帐户不能为空";
        public static string PASSWORD = "密码不能为空";
        public static string UIDANDPWD = "帐户或密码不正确！";
        /// <summary>
        /// 该会员卡号存在多张，请指定会员充值
        /// </summary>
        public static string ISEXISTCARDNO = "该会员卡号存在多张，请指定会员充值!";
        /// <summary>
        /// 该会员卡号已失效
        /// </summary>
        public static string ISVAILD = "该会员卡号已失效!";
        /// <summary>
        /// 该会员已发卡
        /// </summary>
        public static string ISISSUE = "该会员已发卡";
        /// <summary>
        /// 储值卡支付
        /// </summary>
        public static string PROJECTKZF = "储值卡支付";
        /// <summary>
        /// 会员充值
        /// </summary>
        public static string PROJECTHYCZ = "会员充值";
        /// <summary>
        /// 现金充值
        /// </summary>
        public static string PROJECTHYXJCZ = "现金充值";
        /// <summary>
        /// 银行卡充值
        /// </summary>
        public static string PROJECTHYYHKCZ = "银行卡充值";
        /// <summary>
        /// 银行卡游客充值的账务
        /// </summary>
        public static string YWCZSRYHK = "YW-CZ-SR-YHK";
        /// <summary>
        /// 现金充值
        /// </summary>
        public static string YWCZCODE = "YW-CZ-SR-XJ";
        /// <summary>
        /// 会员充值赠送
        /// </summary>
        public static string YWCZZSCODE = "YW-CZ-SR-ZS";
        /// <summary>
        /// 会员充值
        /// </summary>
        public static string CZCODE = "YW-CZ";
        #endregion
        #region 短信息
        /// <summary>
        /// 短信-待发送
        /// </summary>
        public static string SMSDF = "待发送";
        /// <summary>
        /// 短信-已发送
        /// </summary>
        public static string SMSYF = "已发送";
        /// <summary>
        /// 短信-发送失败
        /// </summary>
        public static string SMSF = "失败";
        /// <summary>
        /// 短信-启用状态
        /// </summary>
        public static string SMSQY = "已启用";
        /// <summary>
        /// 短信-停用状态
        /// </summary>
        public static string SMSTY = "已停用";
        /// <summary>
        /// 短信确定启用
        /// </summary>
        public static string SMSOPEN = "确定启用当前选中项?";
        /// <summary>
        /// 短信确定停用
        /// </summary>
        public static string SMSCLOSE = "确定停用当前选中项?";
        /// <summary>
        /// 短信模板提示名
        /// </summary>
        public static string TEMNAMENOTNULL = "模板名字不能为空";
        /// <summary>
        /// 短信模板类型
        /// </summary>
        public static string TEMTYPEOTNULL = "所属业务不能为空";
        /// <summary>
        /// 短信模板提示
        /// </summary>
        public static string ContentNULL = "模板内容不能为空";
        /// <summary>
        /// 是否开通短信
        /// </summary>
        public static string SMSNOT = "未开通此功能";
        /// <summary>
        /// SMSYES pairs with SMSNOT above as the enabled and not-enabled texts.
        /// </summary>
        public static string SMSYES = "已开通";
        /// <summary>
        /// 短信模板关联业务是否可以删除
        /// </summary>
        public static string SMSDelete = "该模板与业务已关联，不允许删除！";
        #endregion

        #region 打印
        /// <summary>
        /// PRINTERROR ends in a colon, so anything concatenated to it follows directly with no
        /// space.
        /// </summary>
        public static string PRINTERROR = "打印失败，请确定打印文件是否完整.详细:";
        /// <summary>
        /// Most print setting codes begin "P-". PCTDY uses an underscore ("P_CTDY") and holds the
        /// same text as JZDCT in the code-number region.
        /// </summary>
        public static string PRINTRZ = "P-RZ";
        public static string PRINYDD = "P-YD";
        public static string PRINRKD = "P-RKD";
        public static string PRINTHF = "P-HF";
        /// <summary>
        /// 打印机纸张规格类型
        /// </summary>
        public static string PRINTTYPE = "P-TYPE";
        /// <summary>
        /// 打印自定义类型
        /// </summary>
        public static string PCTDY = "P_CTDY";
        /// <summary>
        /// 打印预览
        /// </summary>
        public static string PRINTYL = "P-YL";
        /// <summary>
        /// 打印预览是
        /// </summary>
        public static string PRINTYLTRUE = "1";
        /// <summary>
        /// 打印预览否
        /// </summary>
        public static string PRINTYLFALSE = "0";
        /// <summary>
        /// 1/3A4
        /// </summary>
        public static string PRINTCODE2 = "A4 1/3";
        /// <summary>
        /// 1/2A4
        /// </summary>
        public static string PRINTCODE1 = "A4 1/2";
        /// <summary>
        /// 76
        /// </summary>
        public static string PRINTCODE76 = "76";
        /// <summary>
        /// 76_L
        /// </summary>
        public static string PRINTCODE76_L = "76_L";
        /// <summary>
        /// 76_R
        /// </summary>
        public static string PRINTCODE76_R = "76_R";
        /// <summary>
        /// RZD and JZD are Chinese document titles, unrelated in value to the code texts of DJ_RZD
        /// or PRINTRZ.
        /// </summary>
        public static string RZD = "入住单";
        public static string ISTIP = "是否打印";
        /// <summary>
        /// 未打印单据
        /// </summary>
        public static string NOPRINT = "NOPRINT";
        /// <summary>
        /// 押金单
        /// </summary>
        public static string PRINTYJ = "P-YJ";
        /// <summary>
        /// 温馨提示
        /// </summary>
        public static string PRINTKNOW = "P-KNOW";
        /// <summary>
        /// 租金单
        /// </summary>
        public static string PRINTZD = "P-ZD";
        public static string JZD = "结账单";
        #endregion


        #region 权限功能点编号
        /// <summary>
        /// Each permission code after this message holds its own field name as its value, for
        /// example TSQX0053 holds "TSQX0053".
        /// </summary>
        public static string NOAUTHORITY = "此账户无此权限";
        /// <summary>
        /// The TSQX numbering is not contiguous. TSQX0053 and TSQX0054 are declared early, the code
        /// after TSQX0036 is TSQX0048, and TSQX0049 does not exist.
        /// </summary>
        public static string TSQX0002 = "TSQX0002";public static string TSQX0003 = "TSQX0003";public static string TSQX0004 = "TSQX0004";public static string TSQX0005 = "TSQX0005";
        public static string TSQX0006 = "TSQX0006";public static string TSQX0007 = "TSQX0007";public static string TSQX0008 = "TSQX0008";public static string TSQX0009 = "TSQX0009";
        public static string TSQX0010 = "TSQX0010";public static string TSQX0011 = "TSQX0011";public static string TSQX0053 = "TSQX0053";public static string TSQX0054 = "TSQX0054";
        public static string TSQX0012 = "TSQX0012"; public static string TSQX0013 = "TSQX0013"; public static string TSQX0014 = "TSQX0014"; public static string TSQX0015 = "TSQX0015";
        public static string TSQX0016 = "TSQX0016"; public static string TSQX0017 = "TSQX0017"; public static string TSQX0018 = "TSQX0018"; public static string TSQX0019 = "TSQX0019";
        public static string TSQX0020 = "TSQX0020"; public static string TSQX0021 = "TSQX0021"; public static string TSQX0022 = "TSQX0022"; public static string TSQX0023 = "TSQX0023";
        public static string TSQX0024 = "TSQX0024"; public static string TSQX0025 = "TSQX0025"; public static string TSQX0026 = "TSQX0026"; public static string TSQX0027 = "TSQX0027";
        public static string TSQX0028 = "TSQX0028"; public static string TSQX0029 = "TSQX0029"; public static string TSQX0030 = "TSQX0030"; public static string TSQX0031 = "TSQX0031";
        public static string TSQX0032 = "TSQX0032"; public static string TSQX0033 = "TSQX0033"; public static string TSQX0034 = "TSQX0034"; public static string TSQX0035 = "TSQX0035";
        public static string TSQX0036 = "TSQX0036"; public static string TSQX0048 = "TSQX0048"; public static string TSQX0050 = "TSQX0050"; public static string TSQX0051 = "TSQX0051"; public static string TSQX0052 = "TSQX0052";

        /// <summary>
        /// The QTYY codes cover 0001 to 0051 with none missing, though declared out of order: 0040
        /// and 0041 come before 0002.
        /// </summary>
        public static string QTYY0001 = "QTYY0001"; public static string QTYY0004 = "QTYY0004"; public static string QTYY0040 = "QTYY0040"; public static string QTYY0041 = "QTYY0041"; 
        public static string QTYY0002 = "QTYY0002"; public static string QTYY0003 = "QTYY0003"; public static string QTYY0005 = "QTYY0005"; public static string QTYY0006 = "QTYY0006";
        public static string QTYY0007 = "QTYY0007"; public static string QTYY0008 = "QTYY0008"; public static string QTYY0009 = "QTYY0009"; public static string QTYY0010 = "QTYY0010";
        public static string QTYY0011 = "QTYY0011"; public static string QTYY0012 = "QTYY0012"; public static string QTYY0013 = "QTYY0013"; public static string QTYY0014 = "QTYY0014";
        public static string QTYY0015 = "QTYY0015"; public static string QTYY0016 = "QTYY0016"; public static string QTYY0017 = "QTYY0017"; public static string QTYY0018 = "QTYY0018";
        public static string QTYY0019 = "QTYY0019"; public static string QTYY0020 = "QTYY0020"; public static string QTYY0021 = "QTYY0021"; public static string QTYY0022 = "QTYY0022";
        public static string QTYY0023 = "QTYY0023"; public static string QTYY0024 = "QTYY0024"; public static string QTYY0025 = "QTYY0025"; public static string QTYY0026 = "QTYY0026";
        public static string QTYY0027 = "QTYY0027"; public static string QTYY0028 = "QTYY0028"; public static string QTYY0029 = "QTYY0029"; public static string QTYY0030 = "QTYY0030";
        public static string QTYY0031 = "QTYY0031"; public static string QTYY0032 = "QTYY0032"; public static string QTYY0033 = "QTYY0033"; public static string QTYY0034 = "QTYY0034";
        public static string QTYY0035 = "QTYY0035"; public static string QTYY0036 = "QTYY0036"; public static string QTYY0037 = "QTYY0037"; public static string QTYY0038 = "QTYY0038";
        public static string QTYY0039 = "QTYY0039"; public static string QTYY0042 = "QTYY0042"; public static string QTYY0043 = "QTYY0043"; public static string QTYY0044 = "QTYY0044"; 
        public static string QTYY0045 = "QTYY0045"; public static string QTYY0046 = "QTYY0046"; public static string QTYY0047 = "QTYY0047"; public static string QTYY0048 = "QTYY0048"; 
        public static string QTYY0049 = "QTYY0049"; public static string QTYY0050 = "QTYY0050"; public static string QTYY0051 = "QTYY0051";

        /// <summary>
        /// The HTPZ codes are sparse and unordered, for example 0009 and 0007 precede 0012. Only
        /// the run from 0031 to 0042 is complete.
        /// </summary>
        public static string HTPZ0001 = "HTPZ0001";public static string HTPZ0009 = "HTPZ0009";public static string HTPZ0007 = "HTPZ0007";public static string HTPZ0012 = "HTPZ0012";
        public static string HTPZ0010 = "HTPZ0010"; public static string HTPZ0025 = "HTPZ0025";

        public static string HTPZ0015 = "HTPZ0015"; public static string HTPZ0016 = "HTPZ0016"; public static string HTPZ0020 = "HTPZ0020"; public static string HTPZ0006 = "HTPZ0006";
        public static string HTPZ0017 = "HTPZ0017"; public static string HTPZ0031 = "HTPZ0031"; public static string HTPZ0032 = "HTPZ0032"; public static string HTPZ0033 = "HTPZ0033"; 
        public static string HTPZ0034 = "HTPZ0034";  public static string HTPZ0035 = "HTPZ0035"; public static string HTPZ0036 = "HTPZ0036"; public static string HTPZ0037 = "HTPZ0037";
        public static string HTPZ0038 = "HTPZ0038"; public static string HTPZ0039 = "HTPZ0039"; public static string HTPZ0040 = "HTPZ0040"; public static string HTPZ0041 = "HTPZ0041"; public static string HTPZ0042 = "HTPZ0042";
        /// <summary>
        /// These codes also equal their names. SMS00001 has three letters and five digits, unlike
        /// the four letters and four digits of the others.
        /// </summary>
        public static string KCGL0001 = "KCGL0001"; public static string SMS00001 = "SMS00001"; public static string FWGL0001 = "FWGL0001"; public static string YXGL0001 = "YXGL0001"; public static string CWGL0001 = "CWGL0001";
        public static string PWDNOTNULL = "密码不能为空";
        /// <summary>
        /// The Link codes mix letter case, and string equality is case-sensitive, so "linkfd0001"
        /// would not match LinkFD0001.
        /// </summary>
        public static string LinkFD0001 = "LinkFD0001";
        public static string LinkYD0001 = "LinkYD0001";public static string LinkBB0001 = "LinkBB0001";public static string LinkHY0001 = "LinkHY0001"; public static string LinkDW0001 = "LinkDW0001"; public static string LinkKS0001 = "LinkKS0001";
        public static string LinkYX0001 = "LinkYX0001";

        #endregion
        #region 预订订单状态
        /// <summary>
        /// The status codes "0" to "3" and the labels on the next line are separate fields, and
        /// nothing in this class links a code to a label. QXZ is a placeholder entry among the
        /// labels.
        /// </summary>
        public static string YDZT0 = "0";public static string YDZT1 = "1";public static string YDZT2 = "2";public static string YDZT3 = "3";
        public static string QXZ = "—请选择—";public static string YDYRZ = "已入住";public static string YDWRZ = "未入住";public static string YDYQX = "已取消";public static string YDYTF = "已退房";
        #endregion
        //状态码
        public static string ZSX0 = "0"; public static string ZSX1 = "1"; public static string ZSX2 = "2"; public static string ZSX4 = "4"; public static string ZSX5 = "5";
        /// <summary>
        /// ZSX0 to ZSX5 cover 0, 1, 2, 4 and 5 with no 3. ZSXN runs 0 to 8, also without 3, so
        /// ZSXN6 to ZSXN8 have no code field with a matching digit. ZSXN4 and ZSXN6 are uppercase
        /// ASCII and the rest are Chinese.
        /// </summary>
        public static string ZSXN0 = "取消"; public static string ZSXN1 = "正常"; public static string ZSXN2 = "挂账"; public static string ZSXN4 = "DEL"; public static string ZSXN5 = "调整"; public static string ZSXN6 = "NOSHOW"; public static string ZSXN7 = "待确认"; public static string ZSXN8 = "拒单"; 
        public static string STARTENDTIME = "限制入住起始时间不能大于或等于结束时间";
        //房态图标
        public static string StateKongF = "F1M14.037,23.809C14.037,23.809 16.965,23.809 16.965,23.809 16.965,23.809 16.965,38.186 16.965,38.186 16.965,38.186 23.13,38.186 23.13,38.186 23.939,38.186 24.593,38.815 24.593,39.59 24.593,40.367 23.939,40.997 23.13,40.997 23.13,40.997 8.136,40.997 8.136,40.997 7.328,40.997 6.672,40.367 6.672,39.59 6.672,38.815 7.328,38.186 8.136,38.186 8.136,38.186 14.037,38.186 14.037,38.186 14.037,38.186 14.037,23.809 14.037,23.809z M8.75,1.007C8.75,1.007 22.252,1.007 22.252,1.007 22.911,1.007 23.488,1.429 23.663,2.038 23.663,2.038 28.934,20.362 28.934,20.362 29.056,20.784 28.965,21.239 28.688,21.587 28.411,21.936 27.98,22.142 27.524,22.142 27.524,22.142 21.173,22.142 21.173,22.142 21.173,22.142 21.173,27.107 21.173,27.107 21.582,27.313 21.864,27.719 21.864,28.193 21.864,28.87 21.292,29.418 20.586,29.418 19.881,29.418 19.309,28.87 19.309,28.193 19.309,27.719 19.592,27.313 20.001,27.107 20.001,27.107 20.001,22.142 20.001,22.142 20.001,22.142 3.478,22.142 3.478,22.142 3.022,22.142 2.591,21.936 2.314,21.587 2.037,21.239 1.946,20.784 2.068,20.362 2.068,20.362 7.339,2.038 7.339,2.038 7.515,1.429 8.092,1.007 8.75,1.007z";
        /// <summary>
        /// StateKongF above, this string and the ones that follow use the WPF path markup syntax.
        /// "F1" selects the Nonzero fill rule, M starts a figure, C adds cubic Bézier segments and
        /// z closes the figure. Geometry.Parse turns such a string into a Geometry, and a single
        /// malformed number makes the whole string fail to parse.
        /// </summary>
        public static string StateLianF = "F1M23.294,20.767C23.294,20.767 23.521,20.767 23.521,20.767 23.62,20.767 23.717,20.79 23.805,20.836 24.848,21.38 26.277,21.692 27.729,21.692 29.179,21.692 30.609,21.382 31.651,20.837 31.738,20.791 31.836,20.767 31.935,20.767 31.935,20.767 32.247,20.767 32.247,20.767 32.348,20.767 32.447,20.793 32.533,20.838 35.986,21.677 39.196,23.43 41.828,25.916 41.944,26.025 42.009,26.177 42.009,26.334 42.009,26.334 42.009,28.421 42.009,28.421 42.009,28.744 41.741,29.005 41.41,29.005 41.41,29.005 14.047,29.005 14.047,29.005 13.715,29.005 13.447,28.744 13.447,28.421 13.447,28.421 13.447,26.334 13.447,26.334 13.447,26.177 13.512,26.025 13.629,25.916 16.318,23.373 19.613,21.599 23.156,20.784 23.2,20.773 23.247,20.767 23.294,20.767z M10.524,5.822C10.803,5.683 11.14,5.709 11.392,5.887 11.392,5.887 18.368,10.821 18.368,10.821 18.584,10.972 18.712,11.216 18.712,11.475 18.712,11.735 18.584,11.979 18.368,12.131 18.368,12.131 11.392,17.063 11.392,17.063 11.247,17.166 11.076,17.217 10.902,17.217 10.773,17.217 10.643,17.188 10.524,17.13 10.245,16.991 10.07,16.711 10.07,16.407 10.07,16.407 10.07,13.366 10.07,13.366 10.07,13.366 3.938,13.366 3.938,13.366 2.865,13.366 1.995,12.52 1.995,11.475 1.995,10.43 2.865,9.584 3.938,9.584 3.938,9.584 10.07,9.584 10.07,9.584 10.07,9.584 10.07,6.544 10.07,6.544 10.07,6.239 10.245,5.96 10.524,5.822z M27.729,1.992C31.286,1.992 34.168,4.968 34.168,8.639 34.168,9.392 34.046,10.112 33.822,10.786 34.208,10.963 34.476,11.363 34.476,11.825 34.476,12.455 33.982,12.965 33.373,12.965 33.366,12.965 33.36,12.963 33.353,12.963 33.125,15.965 30.695,18.969 27.729,18.969 24.761,18.969 22.331,15.965 22.103,12.963 22.097,12.963 22.091,12.965 22.083,12.965 21.474,12.965 20.98,12.455 20.98,11.825 20.98,11.363 21.248,10.963 21.634,10.786 21.411,10.112 21.288,9.392 21.288,8.639 21.288,4.968 24.171,1.992 27.729,1.992z";
        /// <summary>
        /// The coordinates are absolute, since M and C are uppercase, and lie roughly between 1 and
        /// 42 units. Any scaling to a target size is left to whatever draws them.
        /// </summary>
        public static string StateNanK = "F1M20.124,22.72C20.124,22.72 20.431,22.72 20.431,22.72 20.53,22.72 20.626,22.746 20.712,22.792 24.096,23.635 27.244,25.398 29.822,27.896 29.936,28.006 30,28.158 30,28.317 30,28.317 30,30.414 30,30.414 30,30.739 29.737,31 29.412,31 29.412,31 16.001,31 16.001,31 17.022,25.762 21.265,25.043 21.265,25.043 20.722,24.843 19.847,22.79 19.847,22.79 19.931,22.744 20.027,22.72 20.124,22.72z M11.653,22.719C11.653,22.719 11.876,22.719 11.876,22.719 11.973,22.719 12.068,22.744 12.154,22.79 12.154,22.79 11.278,24.843 10.735,25.043 10.735,25.043 14.979,25.762 16.001,31 16.001,31 2.589,31 2.589,31 2.263,31 2,30.739 2,30.414 2,30.414 2,28.317 2,28.317 2,28.158 2.064,28.006 2.178,27.896 4.815,25.34 8.044,23.556 11.518,22.735 11.561,22.725 11.608,22.719 11.653,22.719z M16.257,3.013C17.703,3.115 19.176,3.647 20.186,5.089 20.199,5.085 22.169,4.405 23.656,6.967 23.656,6.967 23.042,6.17 21.298,6.067 21.298,6.067 23.628,7.794 22.987,10.569 22.987,10.569 22.657,10.756 22.569,10.569 22.429,10.268 22.272,9.817 22.032,9.33 22.215,9.956 22.314,10.621 22.314,11.31 22.314,12.066 22.193,12.792 21.974,13.469 22.352,13.648 22.616,14.048 22.616,14.515 22.616,15.147 22.131,15.659 21.534,15.659 21.528,15.659 21.521,15.659 21.515,15.659 21.39,17.34 20.595,19.019 19.412,20.18 19.412,20.18 19.412,21.051 19.412,21.051 19.412,21.112 19.398,21.171 19.371,21.226 19.217,21.535 17.811,24.252 16.027,24.252 16.024,24.252 15.995,24.252 15.993,24.252 14.206,24.215 12.787,21.535 12.63,21.229 12.602,21.174 12.588,21.112 12.588,21.051 12.588,21.051 12.588,20.179 12.588,20.179 11.406,19.019 10.611,17.339 10.486,15.659 10.479,15.659 10.473,15.659 10.467,15.659 9.869,15.659 9.384,15.147 9.384,14.515 9.384,14.048 9.648,13.648 10.026,13.469 9.808,12.792 9.687,12.066 9.687,11.31 9.687,9.949 10.074,8.684 10.735,7.627 9.742,7.973 8.958,8.452 8.747,9.119 8.747,9.119 9.968,3.468 15.483,3.737 14.35,3.617 13.145,3.558 11.508,3.867 11.508,3.867 13.846,2.842 16.257,3.013z";
        public static string StateNvF = "F1M11.537,19.576C11.738,23.236 13.709,26.154 16.114,26.154 18.509,26.154 20.474,23.264 20.691,19.626 20.697,19.63 20.705,19.63 20.712,19.635 24.096,20.493 27.243,22.287 29.821,24.831 29.936,24.943 30,25.099 30,25.261 30,25.261 30,27.396 30,27.396 30,27.727 29.736,27.994 29.411,27.994 29.411,27.994 2.588,27.994 2.588,27.994 2.263,27.994 2,27.727 2,27.396 2,27.396 2,25.261 2,25.261 2,25.099 2.064,24.944 2.178,24.831 4.814,22.229 8.044,20.413 11.517,19.577 11.524,19.576 11.53,19.576 11.537,19.576z M22.541,14.652C23.437,14.617 24.896,15.302 26.279,16.482 28.125,18.057 28.25,19.324 27.401,19.67 26.606,19.995 26.021,19.988 24.12,19.094 21.926,18.064 21.263,15.658 21.858,14.937 22.007,14.757 22.243,14.664 22.541,14.652z M9.763,14.652C10.062,14.664 10.297,14.757 10.446,14.937 11.042,15.658 10.379,18.064 8.185,19.094 6.283,19.988 5.698,19.995 4.904,19.67 4.054,19.324 4.18,18.057 6.025,16.482 7.409,15.302 8.868,14.617 9.763,14.652z M16.056,2C19.739,2 22.725,5.033 22.725,8.776 22.725,9.65 22.556,10.481 22.261,11.248 22.531,11.46 22.708,11.8 22.708,12.188 22.708,12.831 22.223,13.353 21.626,13.353 21.62,13.353 21.614,13.353 21.607,13.353 21.482,15.064 20.686,16.775 19.504,17.956 19.504,17.956 19.504,18.844 19.504,18.844 19.504,18.906 19.49,18.967 19.463,19.022 19.309,19.336 17.902,22.104 16.12,22.104 16.119,22.104 16.119,22.104 16.119,22.104 16.117,22.104 16.087,22.104 16.085,22.104 14.299,22.066 12.879,19.336 12.723,19.024 12.694,18.969 12.68,18.907 12.68,18.844 12.68,18.844 12.68,17.956 12.68,17.956 11.498,16.775 10.702,15.064 10.578,13.353 10.572,13.353 10.566,13.353 10.559,13.353 9.961,13.353 9.477,12.831 9.477,12.188 9.477,11.828 9.629,11.506 9.868,11.292 9.561,10.514 9.388,9.666 9.388,8.776 9.388,5.033 12.373,2 16.056,2z";
        public static string StateQingS = "F1M10.093,11.848C10.343,11.637 10.713,11.652 10.944,11.885 10.944,11.885 19.136,20.106 19.136,20.106 19.368,20.338 19.383,20.709 19.172,20.96 19.172,20.96 16.377,24.281 16.377,24.281 14.157,27.282 13.892,28.471 13.89,28.482 13.842,28.709 13.674,28.898 13.453,28.966 13.23,29.032 12.989,28.978 12.825,28.813 12.825,28.813 11.615,27.599 11.615,27.599 11.425,27.409 11.376,27.119 11.494,26.876 11.494,26.876 12.871,24.035 12.871,24.035 12.871,24.035 10.679,25.851 10.679,25.851 10.429,26.058 10.063,26.041 9.832,25.81 9.832,25.81 9.382,25.358 9.382,25.358 9.18,25.156 9.139,24.841 9.283,24.593 9.283,24.593 10.378,22.708 10.378,22.708 10.378,22.708 8.664,23.903 8.664,23.903 8.414,24.077 8.076,24.047 7.861,23.831 7.861,23.831 7.374,23.343 7.374,23.343 7.184,23.152 7.136,22.861 7.255,22.618 7.255,22.618 8.001,21.093 8.001,21.093 8.001,21.093 6.473,21.837 6.473,21.837 6.232,21.954 5.943,21.906 5.753,21.716 5.753,21.716 4.809,20.768 4.809,20.768 4.582,20.541 4.562,20.179 4.764,19.927 4.764,19.927 6.005,18.372 6.005,18.372 6.005,18.372 4.061,19.392 4.061,19.392 3.818,19.519 3.519,19.473 3.324,19.279 3.324,19.279 2.192,18.142 2.192,18.142 2.025,17.974 1.965,17.727 2.038,17.501 2.11,17.276 2.303,17.11 2.537,17.072 2.54,17.07 4.375,16.65 9.332,12.494 9.332,12.494 10.093,11.848 10.093,11.848z M24.992,5.024C24.741,5.024 24.491,5.12 24.3,5.312 24.3,5.312 24.299,5.313 24.299,5.313 23.917,5.697 23.917,6.319 24.299,6.702 24.682,7.086 25.302,7.086 25.685,6.701 26.066,6.318 26.066,5.696 25.685,5.312 25.493,5.12 25.243,5.024 24.992,5.024z M24.989,2C26.015,1.997 27.039,2.388 27.818,3.17 29.377,4.734 29.377,7.28 27.819,8.844 27.819,8.844 21.298,12.957 21.298,12.957 21.123,13.092 20.175,13.866 20.325,14.519 20.325,14.519 21.252,15.449 21.252,15.449 22.41,16.611 21.985,17.728 21.6,18.156 21.6,18.156 20.901,18.859 20.901,18.859 20.655,19.105 20.256,19.105 20.011,18.859 20.011,18.859 12.112,10.932 12.112,10.932 11.865,10.685 11.865,10.285 12.112,10.038 12.112,10.038 12.789,9.358 12.789,9.358 13.239,8.95 14.351,8.524 15.51,9.686 15.51,9.686 16.506,10.687 16.506,10.687 17.222,10.854 18.085,9.682 18.085,9.682 18.085,9.682 18.085,9.683 18.085,9.683 18.085,9.683 22.145,3.191 22.145,3.191 22.934,2.398 23.963,2.002 24.989,2z";
        public static string StateTuanD = "F1M26.07,3.355C29.055,3.488 30.238,5.311 30.404,7.056 30.452,7.554 30.346,8.493 30.21,9.532 30.873,9.393 30.585,10.95 30.553,11.449 30.523,11.965 30.34,12.774 29.798,12.614 29.526,14.74 28.658,15.413 28.658,15.413 28.658,15.413 28.678,17.66 28.678,17.66 28.678,17.66 29.227,17.981 31.547,18.961 33.867,19.942 33.139,19.208 35.029,20.168 38.015,21.684 38.015,25.853 38.015,25.853 38.015,25.853 38.014,25.853 38.014,25.853 38.014,25.854 38.014,25.855 38.014,25.856 38.014,26.488 37.512,27 36.893,27 36.893,27 28.538,27 28.538,27 29.164,26.859 29.633,26.291 29.633,25.61 29.633,25.608 29.633,25.607 29.633,25.606 29.633,25.606 29.634,25.606 29.634,25.606 29.634,25.606 29.634,20.409 25.912,18.52 24.321,17.712 24.216,17.866 23.426,17.675 23.426,17.675 23.448,15.424 23.448,15.424 23.448,15.424 22.579,14.745 22.309,12.62 21.766,12.78 21.586,11.968 21.554,11.452 21.525,10.953 21.239,9.394 21.903,9.534 21.767,8.494 21.669,7.555 21.717,7.058 21.884,5.312 23.531,3.488 26.07,3.355z M15.168,1.01C18.449,1.157 19.75,3.16 19.932,5.079 19.985,5.625 19.868,6.658 19.719,7.8 20.448,7.647 20.131,9.358 20.096,9.907 20.063,10.475 19.861,11.364 19.265,11.187 18.968,13.524 18.013,14.264 18.013,14.264 18.013,14.264 18.035,16.734 18.035,16.734 18.035,16.734 18.639,17.086 21.188,18.164 23.738,19.243 22.938,18.436 25.016,19.49 28.297,21.156 28.297,25.739 28.297,25.739 28.297,25.74 28.297,25.741 28.297,25.742 28.297,26.437 27.745,27 27.064,27 27.064,27 3.233,27 3.233,27 2.552,27 2,26.437 2,25.742 2,25.741 2,25.74 2,25.739 2,25.739 1.999,25.739 1.999,25.739 1.999,25.739 1.999,21.156 5.282,19.49 7.358,18.435 6.559,19.291 9.109,18.212 11.658,17.135 12.262,16.759 12.262,16.759 12.262,16.759 12.286,14.275 12.286,14.275 12.286,14.275 11.331,13.53 11.035,11.193 10.437,11.37 10.24,10.478 10.204,9.91 10.172,9.361 9.859,7.648 10.588,7.802 10.438,6.658 10.331,5.627 10.384,5.08 10.567,3.161 12.378,1.157 15.168,1.01z";
        /// <summary>
        /// Each string can hold several figures, each closed by z and followed by a space before
        /// the next M.
        /// </summary>
        public static string StateWeiX = "F1M25.844,24.288C25.441,24.288 25.04,24.442 24.733,24.749 24.116,25.365 24.116,26.359 24.729,26.975 25.346,27.587 26.341,27.587 26.954,26.975 27.567,26.359 27.567,25.365 26.954,24.749 26.647,24.442 26.246,24.288 25.844,24.288z M22.784,17.659C22.784,17.659 28.49,23.372 28.49,23.372 28.635,23.48 28.776,23.599 28.903,23.73 30.337,25.165 30.337,27.491 28.907,28.924 27.475,30.357 25.149,30.357 23.716,28.924 23.585,28.79 23.461,28.651 23.354,28.506 23.354,28.506 16.332,21.478 16.332,21.478 16.332,21.478 18.366,19.443 18.366,19.443 19.394,19.936 20.721,19.724 21.547,18.895 21.547,18.895 22.784,17.659 22.784,17.659z M26.159,4.129C26.4,4.13 26.641,4.218 26.816,4.392 26.816,4.392 29.452,7.03 29.452,7.03 29.814,7.393 29.814,7.985 29.452,8.349 29.452,8.349 21.465,16.34 21.465,16.34 21.465,16.34 20.229,17.577 20.229,17.577 19.88,17.929 19.265,17.929 18.912,17.577 18.912,17.577 18.253,16.918 18.253,16.918 18.253,16.918 15.015,20.16 15.015,20.16 15.015,20.16 9.778,25.4 9.778,25.4 9.778,25.4 9.483,28.105 9.483,28.105 9.483,28.105 3.894,29.97 3.894,29.97 3.894,29.97 5.757,24.376 5.757,24.376 5.757,24.376 8.461,24.082 8.461,24.082 8.461,24.082 13.697,18.842 13.697,18.842 13.697,18.842 16.936,15.6 16.936,15.6 16.936,15.6 16.277,14.94 16.277,14.94 16.103,14.764 16.005,14.53 16.005,14.281 16.005,14.032 16.101,13.799 16.277,13.622 16.277,13.622 17.515,12.384 17.515,12.384 17.515,12.384 25.499,4.393 25.499,4.393 25.675,4.217 25.917,4.129 26.159,4.129z M10.575,2.033C12.344,2.192 14.07,2.948 15.424,4.3 16.882,5.76 17.629,7.647 17.704,9.557 17.704,9.557 14.96,12.303 14.96,12.303 14.432,12.831 14.141,13.534 14.141,14.281 14.141,14.706 14.236,15.115 14.414,15.488 14.414,15.488 12.38,17.522 12.38,17.522 12.38,17.522 12.231,17.374 12.231,17.374 9.523,18.226 6.447,17.577 4.305,15.432 2.493,13.624 1.752,11.147 2.071,8.789 2.071,8.789 6.521,13.237 6.521,13.237 6.521,13.237 11.821,11.816 11.821,11.816 11.821,11.816 13.243,6.514 13.243,6.514 13.243,6.514 8.803,2.072 8.803,2.072 9.39,1.993 9.985,1.979 10.575,2.033z";
        /// <summary>
        /// BLACK and WHITE are list labels; BMD's prompt above asks about restoring to the latter.
        /// </summary>
        public static string BLACK = "黑名单";
        public static string WHITE = "白名单";
        /// <summary>
        /// PRINTYJD holds a Chinese document name, while PRINTYJ in the print region holds the
        /// setting code "P-YJ".
        /// </summary>
        public static string PRINTYJD = "押金单";
        #region 团队
        /// <summary>
        /// 所有团队
        /// </summary>
        public static string TEAM = "所有团队";
        /// <summary>
        /// 在住团队
        /// </summary>
        public static string TEAM1 = "在住团队";
        /// <summary>
        /// 离店团队
        /// </summary>
        public static string TEAM2 = "离店团队";
        /// <summary>
        /// 离店未结团队
        /// </summary>
        public static string TEAM3 = "离店未结团队";
        #endregion
        /// <summary>
        /// The FWGL, CWGL, YXGL and KCGL module names share stems with the FWGL0001-style
        /// permission codes, but only the names tie them together.
        /// </summary>
        public static string FWGL = "房务管理";
        public static string JDGL = "酒店管理";
        public static string QTYY = "前台营业";
        public static string HTPZ = "后台配置";

        public static string MAINPAGE = "回到主页";
        public static string XFG = "小飞鸽";
        public static string CWGL = "财务管理";
        public static string YXGL = "营销管理";
        public static string KCGL = "库存管理";
        /// <summary>
        /// CURRENT_MODULE holds a PascalCase identifier rather than a Chinese label.
        /// </summary>
        public static string CURRENT_MODULE = "CurrentModule";
        /*会员卡样式*/
        public static string HYTPYENOTNULL = "未设置会员类型,请先到后台设置会员类型";
        #region 所有订单
        /// <summary>
        /// One BackgroundWorker is shared by the whole process and created during static
        /// initialization. RunWorkerAsync throws InvalidOperationException while IsBusy is true, so
        /// two callers cannot run work on it at once. Handlers added to DoWork or
        /// RunWorkerCompleted stay attached for later users unless removed.
        /// </summary>
        public static System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();
        /// <summary>
        /// BLZS and EDZS are the two gift-mode labels.
        /// </summary>
        public static string BLZS = "比例赠送";
        public static string EDZS = "储值额度赠送";
        #endregion
        #region 时间段判断
        public static string Bookdate1 = "今日预抵";
        public static string Bookdate2 = "过期入住";
        public static string Bookdate3 = "提前入住";
        public static string Bookdate4 = "全部";
        /// <summary>
        /// Each of these ints equals the digit in its name: HDLX3 is 3, HDLX2 is 2, DHLX0 is 0 and
        /// DHLX1 is 1.
        /// </summary>
        public static int HDLX3 = 3;
        public static int HDLX2 = 2;
        public static int DHLX0 = 0;
        public static int DHLX1 = 1;
        #endregion
        #region 报表统计
        public static string BussesReptType1 = "日报";
        public static string BussesReptType2 = "月报";
        public static string BussesReptType3 = "年报";
        public static string BussesReptType4 = "时间段";
        #endregion
        #region 读卡类型
        /// <summary>
        /// The IdReaderType, MemberReaderType and LockerReaderType groups are separate sets of
        /// display labels for reader kinds.
        /// </summary>
        public static string IdReaderTypePt = "普天阅读器";
        public static string IdReaderTypeHs = "华视阅读器";
        public static string IdReaderTypeGt = "国腾阅读器";
        public static string IdReaderTypeXzx = "新中新阅读器";
        public static string IdReaderTypeSd = "神盾阅读器";
        public static string IdReaderTypeJl = "精伦阅读器";
        public static string IdReaderTypeHx = "华旭阅读器";
        public static string IdReaderTypeSs = "神思阅读器";
        public static string IdReaderTypeSsFinger = "神思指纹阅读器";
        public static string IdReaderTypeZa = "中安扫描阅读器";

        public static string MemberReaderTypeMhR310 = "明华URD-R310";
        public static string MemberReaderTypeMhR330 = "明华URD-R330";
        public static string MemberReaderTypeKRF35 = "明华KRF-35";

        public static string LockerReaderTypeBdV1 = "必达V1";
        public static string LockerReaderTypeAdx = "安达信";

        /// <summary>
        /// SerialCom1 to SerialCom4 are COM port names, while SerialCom5 holds "USB".
        /// </summary>
        public static string SerialCom1 = "COM1";
        public static string SerialCom2 = "COM2";
        public static string SerialCom3 = "COM3";
        public static string SerialCom4 = "COM4";
        public static string SerialCom5 = "USB";
        /// <summary>
        /// These are card operation results: three successes, three failures and an initialisation
        /// failure.
        /// </summary>
        public static string MakeCardSuccess = "制卡成功";
        public static string ClearCardSuccess = "清卡成功";
        public static string ReadCardSuccess = "读卡成功";
        public static string MakeCardError = "制卡失败";
        public static string ClearCardError = "清卡失败";
        public static string ReadCardError = "读卡失败";
        public static string InitError = "初始化失败";
        /// <summary>
        /// There is one missing-file message each for the lock, ID card and member card interfaces.
        /// </summary>
        public static string LockerFileNotExists = "门锁接口文件不存在，请检查或重新下载";
        public static string IDFileNotExists = "身份证接口文件不存在，请检查或重新下载";
        public static string MemberFileNotExists = "会员卡接口文件不存在，请检查或重新下载";
        #endregion
        #region 积分规则
        /// <summary>
        /// PointTypeCode1 to PointTypeCode3 pair with PointTypeName1 to PointTypeName3 by matching
        /// digit: 1 by room charge, 2 by room nights and 3 by total spend.
        /// </summary>
        public static int PointTypeCode1 = 1;
        public static int PointTypeCode2 = 2;
        public static int PointTypeCode3 = 3;
        public static string PointTypeName1 = "按房费";
        public static string PointTypeName2 = "按间夜数";
        public static string PointTypeName3 = "按总消费";
        #endregion

        #region 代码编号
        /// <summary>
        /// Each trailing comment names the option. Most values carry a "C_", "M_", "P_", "T_" or
        /// "QJ-" prefix.
        /// </summary>
        public static string CYTX = "QJ-CY";//餐饮提醒
        public static string FZKZ = "C_HYDWFJ";//房租控制
        public static string ZDFZDTX = "C_ZDF_TX";//周定房租单提醒
        public static string ZFYXRZ = "C_ZFRZ"; //允许重复入住
        public static string ZFRZTS = "C_ZFRZ_TX"; //重复入住提示
        public static string TFQK = "C_QFK";//退房强控
        public static string JZLZTF = "C_JZTF"; //结账离店退房
        public static string YDQX = "C_YDQX";//预订取消
        public static string FKSY = "C_SY";//放开首页
        public static string TYZJ = "C_XZRZ";
        public static string KZSJSZ = "C_ZKZZ";
        public static string SoftOpening = "C_SYY"; //试用天数规则提示
        /// <summary>
        /// JSRZ is the numeric string "005" and compares as text, so "005" and "5" are not equal.
        /// </summary>
        public static string JSRZ = "005"; //记账单模板
        public static string YRJZ = "T_HTIME";//夜间查房时间
        public static string CZJJE = "C_YJ";//移动补录单个交易次数
        public static string FJZB = "C_QZMS";//房价正比模式
        public static string ZWDZR = "C_DZR";//自动挂账转到编号
        public static string JBMS = "C_MS";//结账模式
        public static string HYZS = "M_HYZS"; //积分达到赠送
        public static string FHYKJF = "M_HYJF";//退卡返会员卡剩余积分数量
        public static string HYKRZ = "M_HYRZ";//会员卡入住
        public static string HYEXACTCX = "M_HYCX";//会员查询模糊控制
        /// <summary>
        /// JZDCT holds the same text as PCTDY, so comparisons succeed with either name.
        /// </summary>
        public static string JZDCT = "P_CTDY";//离店单是否需要自定义
        public static string JZDDZMS = "P_JZDMS";//选择打印默认是离店单还是结账单
        public static string DYKFSP = "P_DYSP"; //是否打印顾客收货联
        public static string YJDXSXSDZ = "P_DISPLAYID";//打印押解单显示类型
        public static string YJDXSFJ = "P_DISPLAYFJ";//打印押解单显示房价
        #endregion
    }

}
