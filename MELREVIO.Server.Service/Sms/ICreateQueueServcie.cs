/*
 * Declares the WCF contract that builds SMS queue entries from member, guest, reservation,
 * check-in, protocol unit and anomaly data, plus operations that send queued messages and fetch
 * TSInfo. Every Create operation returns void, so nothing comes back to the caller but the end of
 * the call.
 */
using System.ServiceModel;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Sms;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Models.Hotel;

namespace MELREVIO.Server.Service.Sms
{
    [ServiceContract]
    public interface ICreateQueueServcie
    {
        [OperationContract]
        void CreateAddMemberQueue(TUMember uMember, TUGuest uGuest);
        [OperationContract]
        void CreateMemberRecQueue(TUMember uMember, TUGuest tuGuest, float recharge, float gift);
        [OperationContract]
        void CreateMemberConQueue(TUMember uMember, int point, float money);
        [OperationContract]
        void CreateMemberPayQueue(TUMember uMember, float money);
        [OperationContract]
        void CreateGuestDesQueue(TUReserve ureserve);
        [OperationContract]
        void CreateGuestCheckInQueue(TUOrder order, TUGuest uGuest);
        /// <summary>
        /// The only Create operation with no arguments, so any data it queues must come from the
        /// server side.
        /// </summary>
        [OperationContract]
        void CreateMemberBirQueue();
        [OperationContract]
        void CreateUnitAddQueue(TUProtocolUnit tuProtocolUnit);
        [OperationContract]
        void CreateUnitConQueue(TUProtocolUnit tuProtocolUnit,float _gz_money);
        [OperationContract]
        void CreateAnomalyQueue(TRAnomaly trAnomaly, int i);
        [OperationContract]
        TSInfo GetSmsId();
        /// <summary>
        /// Takes no arguments and returns nothing, so any messages it sends must come from state
        /// the server already holds.
        /// </summary>
        [OperationContract]
        void SendSms();
        [OperationContract]
        TSInfo GetSmsInfo();
        /// <summary>
        /// Same arguments as CreateMemberRecQueue with a THHotel added at the end.
        /// </summary>
        [OperationContract]
        void CreateMemberRecQueue_Third(TUMember uMember, TUGuest uGuest, float recharge, float gift, THHotel hotel);

    }
}
