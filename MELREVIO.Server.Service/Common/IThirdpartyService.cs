using System.ServiceModel;
using System.ServiceModel.Web;
using MELREVIO.Server.Models.Hotel;
using System.Runtime.Serialization.Json;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Room;

namespace MELREVIO.Server.Service.Common
{
    /// <summary>
    /// Every operation takes and returns one string. The ThirdpartyService methods in this file
    /// read that string as XML, take their fields from the first SUVERL row, and reply with a
    /// Context document whose Msg ID is OK or ERR. Errors come back inside that reply, not as
    /// faults.
    /// </summary>
    [ServiceContract]
    public interface IThirdpartyService
    {
        #region 内部方法
        /// <summary>
        /// Needs order_no and hotel_code. Replies with one SUVERL per charge, holding hotel_code,
        /// order_no, room_no, consume_time, business_type, business_detail and money.
        /// </summary>
        [OperationContract]
        string QueryUOrderAcc(string message);
        /// <summary>
        /// 获取订单
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        [OperationContract]
        string GetOrder(string message);
        #endregion

        #region 远程接口
        /// <summary>
        /// 插入会员client
        /// </summary>
        /// <param name="cardNum">卡号</param>
        /// <param name="name">姓名</param>
        /// <param name="tel">电话</param>
        /// <param name="state">初始化状态</param>
        /// <param name="cardType">会员类型</param>
        /// <returns></returns>
        [OperationContract]
        string InsertMemberGuest(string message);
        /// <summary>
        /// 查询会员Guest
        /// </summary>
        /// <param name="guest_code">会员编码</param>
        /// <param name="card_number">卡号</param>
        /// <param name="guest_name">会员名称</param>
        /// <returns></returns>
        [OperationContract]
        string GetMember(string message);
        /// <summary>
        /// 查询会员类型member_type
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        string GetMemberType(string message);
        /// <summary>
        /// 会员充值
        /// </summary>
        /// <param name="guestCode">会员编码</param>
        /// <param name="setmoney">充值金额</param>
        /// <returns></returns>
        [OperationContract]
        string SetMemberMoney(string money);
        /// <summary>
        /// 会员兑换
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        [OperationContract]
        string SetExchange(string  message);
        /// <summary>
        /// 会员激活
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        [OperationContract]
        string SetActive(string message);
        /// <summary>
        /// 修改会员信息
        /// </summary>
        /// <param name="upmessage"></param>
        /// <returns></returns>
        [OperationContract]
        string SetMemberCoustomer(string message);

        /// <summary>
        /// 修改会员卡号
        /// </summary>
        /// <param name="upmessage"></param>
        /// <returns></returns>
        [OperationContract]
        string SetExchangeMemberCardNo(string message);

        /// <summary>
        /// 会员退款
        /// </summary>
        /// <param name="upmessage"></param>
        /// <returns></returns>
        [OperationContract]
        string SetExchangeMemberCancel(string message);

        /// <summary>
        /// 会员支付
        /// </summary>
        /// <param name="upmessage"></param>
        /// <returns></returns>
        [OperationContract]
        string SetExchangeMemberPassword(string message);
        /// <summary>
        /// 单位结算
        /// </summary>
        /// <param name="potocol"></param>
        /// <returns></returns>
        [OperationContract]
        string SetUnitPotoCol(string message);
        /// <summary>
        /// 团队结算
        /// </summary>
        /// <param name="UnitHotelStan"></param>
        /// <returns></returns>
        [OperationContract]
        string SetUnitCollection(string message);
       /// <summary>
       /// 保存盈收
       /// </summary>
       /// <param name="hotelCode"></param>
       /// <returns></returns>
        [OperationContract]
        string GetUnitAccount(string message);
        
        /// <summary>
        /// The only operation with two message parameters, so callers must send both strings.
        /// </summary>
        [OperationContract]
        string SetUnitAccount(string dcmessage,string jsmessage);
        /// <summary>
        /// 查询JTENAME
        /// </summary>
        /// <param name="hotelCode"></param>
        /// <returns></returns>
       [OperationContract]
        string GethHotelcode(string hotelname);
       /// <summary>
       /// 设置余额
       /// </summary>
       /// <param name="thAccounts"></param>
       /// <returns></returns>
       [OperationContract]
       string Setaccounts(string message);
       /// <summary>
       /// 设置军职结算
       /// </summary>
       /// <param name="UnitHotelStan"></param>
       /// <returns></returns>
       [OperationContract]
       string SetMediPotolCol(string message);
       /// <summary>
       /// 获取规格
       /// </summary>
       /// <param name="hotelcode"></param>
       /// <returns></returns>
       [OperationContract]
       string Getstandard(string hotelcode);
       /// <summary>
       /// 获取结算余额
       /// </summary>
       /// <param name="member"></param>
       /// <returns></returns>
       [OperationContract]
       string GetAccountsYue(string message);
       /// <summary>
       /// 获取单位结算
       /// </summary>
       /// <param name="UnitHotelStan"></param>
       /// <returns></returns>
       [OperationContract]
       string GetUnitPotoCol(string message);
       /// <summary>
       /// 获取军职结算
       /// </summary>
       /// <param name="UnitHotelStan"></param>
       /// <returns></returns>
       [OperationContract]
       string GetMediPotoCol(string message);
       /// <summary>
       /// 军职结算
       /// </summary>
       /// <param name="UnitHotelStan"></param>
       /// <returns></returns>
       [OperationContract]
       string SetUnitMdiAccounts(string message);
       /// <summary>
       /// 暂离房
       /// </summary>
       /// <param name="uOrder"></param>
       /// <param name="unit"></param>
       /// <param name="pli"></param>
       /// <param name="tmem"></param>
       [OperationContract]
       string SendDesindOutRoom(string message);
       /// <summary>
       /// 送工单
       /// </summary>
       /// <param name="r"></param>
       [OperationContract]
       string SendProocessByRoom(string message);
       /// <summary>
       /// 获取房态
       /// </summary>
       /// <param name="roomcode"></param>
       [OperationContract]
       string GetStateByRoom(string message);
       /// <summary>
       /// 查询预订
       /// </summary>
       /// <param name="thm"></param>
       /// <returns></returns>
       [OperationContract]
       string GetReserve(string message);
       /// <summary>
       /// 获取房型
       /// </summary>
       /// <param name="thm"></param>
       /// <returns></returns>
       [OperationContract]
       string GetRoomType(string message);
       /// <summary>
       /// 获取房型
       /// </summary>
       /// <param name="thm"></param>
       /// <returns></returns>
       [OperationContract]
       string GetRoomPrice(string message);
       /// <summary>
       /// 入住登记
       /// </summary>
       /// <param name="thm"></param>
       /// <returns></returns>
       [OperationContract]
       [WebGet(RequestFormat = WebMessageFormat.Json)]
       string CheckInRoom(string message);
       /// <summary>
       /// 二次入城登记
       /// </summary>
       /// <param name="thm"></param>
       /// <returns></returns>
       [OperationContract]
       string AgainCheckInroom(string message);
       /// <summary>
       /// 退房
       /// </summary>
       /// <param name="thm"></param>
       /// <returns></returns>
       [OperationContract]
       string SaveOutByroom(string message);
       /// <summary>
       /// 留言
       /// </summary>
       /// <param name="thm"></param>
       /// <returns></returns>
       [OperationContract]
       string GetLeavemessage(string message);
       /// <summary>
       /// 通过爬虫查找会员
       /// </summary>
       /// <param name="thm"></param>
       /// <returns></returns>
       [OperationContract]
       string SetMemberType(string message);
       [OperationContract]
       string ThirdSetMemberGuest(string message);
       /// <summary>
       /// 预订爬虫
       /// </summary>
       /// <param name="message"></param>
       /// <returns></returns>
       [OperationContract]
       string getRoomStatus(string message);
       /// <summary>
       /// WCF uses the method name as the operation name unless OperationContract sets Name.
       /// Renaming or changing the case of these lower-case methods changes what existing callers
       /// must send.
       /// </summary>
       [OperationContract]
       string payBookGold(string message);
       /// <summary>
       /// 添加会员
       /// </summary>
       /// <param name="message"></param>
       /// <returns></returns>
       [OperationContract]
       string checkMemberWx(string message);
       /// <summary>
       /// 检查会员
       /// </summary>
       /// <param name="message"></param>
       /// <returns></returns>
       [OperationContract]
       string checkMember(string message);
       /// <summary>
       /// 获取订单信息
       /// </summary>
       /// <param name="message"></param>
       /// <returns></returns>
       [OperationContract]
       string getOrderInfo(string message);
       [OperationContract]
       string getBottomPrice(string message);
       /// <summary>
       /// 生成订单
       /// </summary>
       /// <param name="message"></param>
       /// <returns></returns>
       [OperationContract]
       string createBookrq(string message);

       [OperationContract]
       string UpdateMemberGuest(string message);
       /// <summary>
       /// 取消订单
       /// </summary>
       /// <param name="message"></param>
       /// <returns></returns>
       [OperationContract]
       string CancelBookrq(string message);
       [OperationContract]
       string setReserveroom(string message);
       [OperationContract]
       string reserveCheckInRoom(string message);
       /// <summary>
       /// 获取当前酒店特殊计划代码
       /// </summary>
       /// <param name="hotelcode"></param>
       /// <returns></returns>
       [OperationContract]
       string GetSpacialPlanpriceCode(string hotelcode);
       /// <summary>
       /// 获取当前酒店非特殊计划代码
       /// </summary>
       /// <param name="hotelcode"></param>
       /// <returns></returns>
       [OperationContract]
       string GetZcodePlanPriceCode(string hotelcode);
        #endregion
    }
}
