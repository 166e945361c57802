using System;
using System.Collections.Generic;

namespace MELREVIO.Server.Service.Jms.Models
{
    /// <summary>
    /// 智和预约信息类
    /// </summary>
    public class ZhBookrq
    {
        /// <summary>
        /// 修订版本号
        /// </summary>
        public string serialVersion { get; set; }
        /// <summary>
        /// 预约信息主键
        /// </summary>
        public long id { get; set; }
        /// <summary>
        /// 酒店编码
        /// </summary>
        public string hotelCode { get; set; }
        /// <summary>
        /// 渠道来源
        /// </summary>
        public string channel { get; set; }
        /// <summary>
        /// 智和预约单Id
        /// </summary>
        public string zhOrderId { get; set; }
        /// <summary>
        /// 预约单号
        /// </summary>
        public string orderId { get; set; }
        /// <summary>
        /// 支付类型，状态（0到店付款1在线支付）
        /// </summary>
        public string payType { get; set; }
        /// <summary>
        /// 商户的房型代码
        /// </summary>
        public string roomTypeCode { get; set; }
        /// <summary>
        /// 商户的价格计划代码
        /// </summary>
        public string ratePlanCode { get; set; }
        /// <summary>
        /// 成人人数
        /// </summary>
        public int adultCount { get; set; }
        /// <summary>
        /// 儿童人数
        /// </summary>
        public int childrenCount { get; set; }
        /// <summary>
        /// 担保方式
        /// </summary>
        public string guaranteeType { get; set; }
        /// <summary>
        /// 订单总价
        /// </summary>
        public decimal amountAfterTax { get; set; }
        /// <summary>
        /// 货币类型
        /// </summary>
        public string currencyCode { get; set; }
        /// <summary>
        /// 最晚到店时间
        /// </summary>
        public DateTime latestArriveTime { get; set; }
        /// <summary>
        /// 入住时间
        /// </summary>
        public DateTime checkIn { get; set; }
        /// <summary>
        /// 离店时间
        /// </summary>
        public DateTime checkOut { get; set; }
        /// <summary>
        /// 预约房间数量
        /// </summary>
        public int roomNum { get; set; }
        /// <summary>
        /// 状态(0出单1成功2已入住3取消4修改)
        /// </summary>
        public string status { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string remark { get; set; }
        /// <summary>
        /// 是否已通过转换（N未通过Y已通过）
        /// </summary>
        public string passFlag { get; set; }
        /// <summary>
        /// 精分时间
        /// </summary>
        public DateTime passTime { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime createTime { get; set; }
        /// <summary>
        /// 客人信息
        /// </summary>
        public List<ZhBookrqPerson> zhBookrqPersons { get; set; }
        /// <summary>
        /// 订单明细
        /// </summary>
        public List<ZhOrderDetails> zhOrderDetailses { get; set; }
        /// <summary>
        /// 智和酒店编码
        /// </summary>
        public string zhHotelCode { get; set; }
        /// <summary>
        /// 智和酒店房型编码
        /// </summary>
        public string zhRoomTypeCode { get; set; }

        /// <summary>
        /// 客户联系电话
        /// </summary>
        public string telephone { get; set; }
    }

    /// <summary>
    /// 智和预约客户信息类
    /// </summary>
    public class ZhBookrqPerson
    {
        /// <summary>
        /// 修订版本号
        /// </summary>
        public string serialVersion { get; set; }
        /// <summary>
        /// 主键
        /// </summary>
        public long id { get; set; }
        /// <summary>
        /// 预约单号
        /// </summary>
        public string OrderId { get; set; }
        /// <summary>
        /// 称谓
        /// </summary>
        public string namePrefix { get; set; }
        /// <summary>
        /// 姓
        /// </summary>
        public string surname { get; set; }
        /// <summary>
        /// 姓名
        /// </summary>
        public string givenName { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        private DateTime createTime { get; set; }
    }
    /// <summary>
    /// 智和预约订单详细信息类
    /// </summary>
    public class ZhOrderDetails
    {
        /// <summary>
        /// This is the key of the detail row itself. The booking it belongs to is named by OrderId
        /// below.
        /// </summary>
        public long id { get; set; }
        /// <summary>
        /// 预约单号
        /// </summary>
        public string OrderId { get; set; }
        /// <summary>
        /// 开始日期
        /// </summary>
        public DateTime start { get; set; }
        /// <summary>
        /// 结束日期
        /// </summary>
        public DateTime end { get; set; }
        /// <summary>
        /// 金额
        /// </summary>
        public decimal amountAfterTax { get; set; }
        /// <summary>
        /// 货币类型
        /// </summary>
        public string currencyCode { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime createTime { get; set; }
    }
    /// <summary>
    /// 合作伙伴错误码
    /// </summary>
    public class Const
    {
        //查询服务器下开房的所有该酒店的酒店类型及价格计划  falg: 300001
        public const string T300001 = "300001";
        //通过酒店类型查询可用的空房 falg: 300002
        public const string T300002 = "300002";
        //创建新房态机中的预约单 falg: 300003
        public const string T300003 = "300003";
        //取消预订
        public const string T300004 = "300004";
        //计算价格
        public const string T300005 = "300005";
        //查询住几号楼属于什么楼层
        public const string T100001 = "100001";
        //查询某个小区下面有多少栋单元 
        public const string T100002 = "100002";
        //查询某楼栋单元有多少扇门
        public const string T100003 = "100003";
        //查询某楼栋下有多少户
        public const string T100004 = "100004";
        //查询第三方房间指定日期列表
        public const string T200002 = "200002";
        //增加智和会员
        public const string T600001 = "600001";
        //回传会员号
        public const string T600002 = "600002";
        //入住登记
        public const string T700001 = "700001";
        //入住信息回传
        public const string T700002 = "700002";
        //预支转账范回传
        public const string T700003 = "700003";
        //中惠退房回传
        public const string T400001 = "T400001";//land_flag为A
        //房态一致性校验 --临时设置在中惠退房回传上
        public const string T400002 = "T400002";
        //酒店签到回传
        public const string T400003 = "T400003";
        //押金转账回传
        public const string T400004 = "T400004";

        //综合退房需手机叫早回传
        public const string T800001 = "800001";

    }
    /// <summary>
    /// PMS会员基础服务类
    /// </summary>
    public class MemberModel
    {

        /// <summary>
        /// 累计积分
        /// </summary>
        public int totalScore { get; set; }
        /// <summary>
        /// 累计消费
        /// </summary>
        public float totalConsume { get; set; }
        /// <summary>
        /// 累计充值
        /// </summary>
        public float totalRecharge { get; set; }
        /// <summary>
        /// 身份证号
        /// </summary>
        public string idNumber { get; set; }
        /// <summary>
        /// 姓名
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 电话号
        /// </summary>
        public string memberTelPhone { get; set; }
        /// <summary>
        /// 酒店编号
        /// </summary>
        public string hotelCode { get; set; }
        /// <summary>
        /// 会员类型编码
        /// </summary>
        public string memberTypeCode { get; set; }
        /// <summary>
        /// 会员状态编码
        /// </summary>
        public string memberStateCode { get; set; }
        /// <summary>
        /// 来源
        /// </summary>
        public string memberSource { get; set; }
        /// <summary>
        /// 会员微信
        /// </summary>
        public string microLetterNo { get; set; }
        /// <summary>
        /// 余额
        /// </summary>
        public float overage { get; set; }
        /// <summary>
        /// 赠送金额
        /// </summary>
        public float present { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime createTime { get; set; }
        /// <summary>
        /// 失效时间
        /// </summary>
        public DateTime invalidDate { get; set; }
        /// <summary>
        /// 发卡时间
        /// </summary>
        public DateTime grantDate { get; set; }
        /// <summary>
        /// 发卡销售人
        /// </summary>
        public string salesman { get; set; }
        /// <summary>
        /// 最近一次 消费时间
        /// </summary>
        public DateTime lasttime { get; set; }
        /// <summary>
        /// 密码
        /// </summary>
        public string password { get; set; }
        /// <summary>
        /// 卡号
        /// </summary>
        public string cardNumber { get; set; }
        /// <summary>
        /// 剩余积分
        /// </summary>
        public int overpluspoint { get; set; }
        /// <summary>
        /// 累计消费
        /// </summary>
        public float consumeMoney { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string remark { get; set; }
        /// <summary>
        /// 被冻结的金额
        /// </summary>
        public float freezeUp { get; set; }
        /// <summary>
        /// 拼音
        /// </summary>
        public string namePinyin { get; set; }
        /// <summary>
        /// 智和会员编码
        /// </summary>
        public string memberCode { get; set; }
    }
    /// <summary>
    /// 临时房态订单类
    /// </summary>
    public class OrderRoom
    {
        /// <summary>
        /// 儿童数
        /// </summary>
        public string childNumber { get; set; }
        /// <summary>
        /// 订单号
        /// </summary>
        public string orderNumber { get; set; }
        /// <summary>
        /// 价格计划编码
        /// </summary>
        public string pricePlanCode { get; set; }
        /// <summary>
        /// 房号
        /// </summary>
        public string roomNo { get; set; }
        /// <summary>
        /// 房间数
        /// </summary>
        public string roomCount { get; set; }
        /// <summary>
        /// 房态
        /// </summary>
        public string roomState { get; set; }
        /// <summary>
        /// 入住时间
        /// </summary>
        public string indate { get; set; }
        /// <summary>
        /// 离店时间
        /// </summary>
        public string outdate { get; set; }
        /// <summary>
        /// 入住天数
        /// </summary>
        public string checkinDay { get; set; }
        /// <summary>
        /// 房型编码
        /// </summary>
        public string roomTypeCode { get; set; }
        /// <summary>
        /// 酒店编码
        /// </summary>
        public string hotelCode { get; set; }
        /// <summary>
        /// 是否成功
        /// </summary>
        public string flag { get; set; }
        /// <summary>
        /// 价格
        /// </summary>
        public string price { get; set; }
    }

    /// <summary>
    /// 请求消息体类
    /// </summary>
    public class Zhszbookrq
    {
        /// <summary>
        /// Every assignment here restates the default a new object already has: null strings and
        /// zero floats. A caller that skips a setter reads exactly these values.
        /// </summary>
        public Zhszbookrq()
        {
            _zhorderId = null;
            _orderId = null;
            _hotelCode = null;
            _payType = null;
            // Amounts are single-precision floats with about seven significant digits. 100000.01f
            // is stored as 100000.0078125, so sums of amounts can drift by small fractions.
            _roomAmount = 0.0f;          
            _depositAmount = 0.0f;
            _ticketAmount = 0.0f;
        }
        #region 预约信息

        /// <summary>
        /// 智和预约单Id
        /// </summary>
        private string _zhorderId;
        /// <summary>
        /// 智和预约单Id
        /// </summary>
        public string zhOrderId
        {
            // This is a plain pass-through with no trimming or null check, so an empty or null id
            // is stored as given.
            get { return _zhorderId; }
            set { _zhorderId = value; }
        }
        /// <summary>
        /// 预约单号
        /// </summary>
        private string _orderId;
        /// <summary>
        /// 预约单号
        /// </summary>
        public string orderId
        {
            // This is kept separate from zhOrderId, and nothing in this class ties the two
            // identifiers together.
            get { return _orderId; }
            set { _orderId = value; }
        }
        /// <summary>
        /// 酒店编码
        /// </summary>
        private string _hotelCode;
        /// <summary>
        /// 酒店编码
        /// </summary>
        public string hotelCode
        {
            // This stays null after construction until a caller sets it.
            get { return _hotelCode; }
            set { _hotelCode = value; }
        }
        /// <summary>
        /// 支付类型，状态（0到店付款 1在线支付）
        /// </summary>
        private string _payType;
        /// <summary>
        /// 支付类型，状态（0到店付款 1在线支付）
        /// </summary>
        public string payType
        {
            // Any string is accepted. The 0/1 codes in the summary are not enforced here, so other
            // values pass through unchanged.
            get { return _payType; }
            set { _payType = value;  }
        }
        /// <summary>
        /// 订单金额
        /// </summary>
        private float _roomAmount;
        /// <summary>
        /// 订单金额
        /// </summary>
        public float roomAmount
        {
            // There is no sign or rounding check, so negative values and NaN are stored as given.
            get { return _roomAmount; }
            set { _roomAmount = value; }
        }
        /// <summary>
        /// 定金额
        /// </summary>
        private float _depositAmount;
        /// <summary>
        /// 定金额
        /// </summary>
        public float depositAmount
        {
            // This is never compared with roomAmount, so a deposit larger than the order amount is
            // kept as given.
            get { return _depositAmount; }
            set { _depositAmount = value; }
        }
        /// <summary>
        /// 门票金额
        /// </summary>
        private float _ticketAmount;
        /// <summary>
        /// 门票金额
        /// </summary>
        public float ticketAmount
        {
            // This is held apart from roomAmount, and nothing here adds it into the order amount.
            get { return _ticketAmount; }
            set { _ticketAmount = value; }
        }
        #endregion
    }
    /// <summary>
    /// 第三方会员类
    /// </summary>
    public class _OrderGuest
    {
        /// <summary>
        /// 会员编码
        /// </summary>
        public string memberCode { get; set; }
        /// <summary>
        /// 酒店编码
        /// </summary>
        public string hotelCode { get; set; }
        /// <summary>
        /// 订单时间
        /// </summary>
        public string orderTime { get; set; }
        /// <summary>
        /// 预订渠道
        /// </summary>
        public string channel { get; set; }
        /// <summary>
        /// 预约类型
        /// </summary>
        public string orderType { get; set; }
        /// <summary>
        /// 预约人
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 证件号
        /// </summary>
        public string idNumber { get; set; }
        /// <summary>
        /// 电话
        /// </summary>
        public string telephone { get; set; }
        /// <summary>
        /// 预约金额
        /// </summary>
        public string prepayment { get; set; }
        /// <summary>
        /// 预约状态
        /// </summary>
        public string orderState { get; set; }
        /// <summary>
        /// 预约来源
        /// </summary>
        public string guestSource { get; set; }
        /// <summary>
        /// 订单号
        /// </summary>
        public string orderNumber { get; set; }
        /// <summary>
        /// 订单金额
        /// </summary>
        public string orderPrice { get; set; }
        /// <summary>
        /// 是否成功
        /// </summary>
        public string flag { get; set; }
        /// <summary>
        /// 状态
        /// </summary>
        public string status { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string remark { get; set; }
    }
}
