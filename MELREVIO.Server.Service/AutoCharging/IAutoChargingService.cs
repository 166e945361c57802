using System;
using System.ServiceModel;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.User;

namespace MELREVIO.Server.Service.AutoCharging
{
    /// <summary>
    /// 自动挂账服务
    /// </summary>
    [ServiceContract]
    public interface IAutoChargingService
    {
        /// <summary>
        /// 自动挂账业务(前一个自动挂账时段自动挂账业务)
        /// </summary>
        /// <param name="orderNo"></param>
        /// <param name="hotelCode"></param>
        [OperationContract]
        void FullDayChargingAction(string orderNo,string hotelCode);
        /// <summary>
        /// 将入住方式转换为正常入住
        /// </summary>
        /// <param name="orderNo"></param>
        /// <param name="hotelCode"></param>
        [OperationContract]
        void ConvertToNoramlCheckInAction(string orderNo, string hotelCode);
        /// <summary>
        /// 新增自动挂账任务
        /// </summary>
        /// <param name="orderNo"></param>
        /// <param name="hotelCode"></param>
        [OperationContract]
        void CheckInAddJob(string orderNo, string hotelCode);
        /// <summary>
        /// 删除自动挂账任务
        /// </summary>
        /// <param name="orderNo"></param>
        [OperationContract]
        void DelJob(string orderNo);
        /// <summary>
        /// 获取自动挂账账号
        /// </summary>
        /// <param name="orderNo"></param>
        /// <param name="hotelCode"></param>
        /// <returns></returns>
        [OperationContract]
        THAccounts GetAutoChargingAccount(string orderNo, string hotelCode);
        /// <summary>
        /// 新增自动挂账任务
        /// </summary>
        /// <param name="order"></param>
        /// <param name="nextTime"></param>
        /// <param name="flag"></param>
        /// <returns></returns>
        [OperationContract]
        void AddJob(TUOrder order, DateTime nextTime, string flag);
        /// <summary>
        /// 修改客人自动记账的挂账美型
        /// </summary>
        /// <param name="standardCode"></param>
        /// <param name="hotelCode"></param>
        /// <param name="orderNo"></param>
        [OperationContract]
        void AlterToNormalStandard(string standardCode, string hotelCode, string orderNo);
        /// <summary>
        /// 获取VIP房价
        /// </summary>
        /// <param name="order"></param>
        /// <returns></returns>
        [OperationContract]
        TURoomPrice GetVipRoomPrice(TUOrder order);
        /// <summary>
        /// Each price lookup returns its own type: this one yields a TUProtocolPrice, not the
        /// TURoomPrice that GetVipRoomPrice returns.
        /// </summary>
        [OperationContract]
        TUProtocolPrice GetUnitRoomPrice(TUOrder order);
        /// <summary>
        /// Returns a TUMedRakeBack rather than a room price model, so callers handle a different
        /// result shape here than for the other lookups.
        /// </summary>
        [OperationContract]
        TUMedRakeBack GetMediRoomPrice(TUOrder order);
        /// <summary>
        /// Shares the TURoomPrice return type with GetVipRoomPrice.
        /// </summary>
        [OperationContract]
        TURoomPrice GetSKRoomPrice(TUOrder order);
        /// <summary>
        /// AlterJob and AddJobAfterRoolBack carry no OperationContract, so WCF does not expose them
        /// to remote clients; only in-process callers can reach them.
        /// </summary>
        void AlterJob(TUOrder _order);
        /// <summary>
        /// Takes the order only, without the nextTime and flag that AddJob needs.
        /// </summary>
        void AddJobAfterRoolBack(TUOrder _order);

    }
}
