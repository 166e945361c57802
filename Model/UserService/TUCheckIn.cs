using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Security.Permissions;
using Model.UserService;

namespace Model.UserService
{
    #region CheckIn 方法
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "CheckIntype", Namespace = "http://schemas.datacontract.org/2004/07/MELREVIO.Server.Common")]
    [System.Flags]
    public enum CheckIntype
    {
        [EnumMember]
        CheckInByDirect = 1,
        [EnumMember]
        CheckinByDestine = 2,
         [EnumMember]
        CheckinByTeamDirect = 3,
         [EnumMember]
        CheckinByTeamDestine = 4,
        // 入住界面（CheckInNewVM）用的名称：散客/预订散客/团队/预订团队入住，按服务端 SaveCheckInNew 认的成员名传送
        // （散客 Ind；预订 XFDJ；团队 GRXF；预订团队 DJDY）；取互不相交的位，免得按标志拆成几项
        [EnumMember(Value = "Ind")]
        NORMALCHECKIN = 16,
        [EnumMember(Value = "XFDJ")]
        RESERVESINGLECHECKIN = 32,
        [EnumMember(Value = "GRXF")]
        GROUPCHECKIN = 64,
        [EnumMember(Value = "DJDY")]
        RESERVEGROUPCHECKIN = 128
    }
    [ServiceContract(ConfigurationName = "UserService.ICheckInService")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface ICheckInService
    {
        [OperationContract]
        string SaveCheckIn(Model.UserService.TUGuest tuGuest, Model.UserService.TUOrder tuOrder, Model.RoomService.TRRoom[] roomList, string checkInType, Model.UserService.TUReserve tuReserve, Model.UserService.TUTeam tuTeam, Model.HotelService.THSysConstant[] thSysList, Model.UserService.TUReserveRoom[] reserveRoomList, Model.UserService.TUTogether[] togetherList, Model.UserService.TUCheckIn[] guest, Model.HotelService.THUser user, string businesstyp);

        [OperationContract]
        Model.UserService.CheckInResponse SaveCheckInNew(CheckIntype checkInType, Model.UserService.TUReserve tuReserve, Model.UserService.TUTeam tuTeam, Model.UserService.TUReserveRoom[] reserveRoomList,Model.UserService.TUCheckIn[] checkin);

        [OperationContract]
        string HandleCreditCheckIn(Model.UserService.TUOrder tuOrder, Model.UserService.TUReserve tuReserve, Model.UserService.TUGuest client);

        [OperationContract]
        string CheckQualification(Model.UserService.TUOrder tuOrder, Model.UserService.TUGuest client);

        [OperationContract]
        string CreditCheckInExtend(Model.UserService.TUOrder tuOrder, int days);

        [OperationContract]
        string CreditCheckInCancel(long tid);

        [OperationContract]
        string CheckAliOfflineRegistration(string qlyHotelCode);

        [OperationContract]
        string QunarCheckIn(Model.UserService.TUOrder[] tuOrderList, Model.UserService.TUReserve tuReserve, Model.UserService.TUGuest tuGuest);

        [OperationContract]
        string QuhuhuCheckIn(string hotelId, string roomId, string orderNo, string telNo);

        [OperationContract]
        string QuhuhuCheckOut(string hotelId, string roomId, string orderNo);

        [OperationContract]
        string QuhuhuChangeRoom(string hotelId, string newRoomId, string roomId, string orderNo, string orderContent);

        [OperationContract]
        string QuhuhuExtendCheckOutTime(string hotelId, string roomId, string checkOutTime, string orderNo, string orderContent);

        [OperationContract]
        string ZhongHuiOrderAuditing(Model.UserService.TUOrder[] tuoders, Model.UserService.TUReserve tureserve, Model.UserService.TUReserveRoom[] tureserverooms, string residType, Model.UserService.Orderstatus orderstatus);

        [OperationContract]
        string ZhongHuiOrderFlashCheckin(Model.UserService.TUOrder[] tuorders, Model.UserService.TUReserve reserve, Model.UserService.TUReserveRoom[] tureserverooms, string states);

        [OperationContract]
        Model.UserService.CheckInResponse SaveCheckInNew_Third(CheckIntype checkInType, Model.UserService.TUReserve tuReserve, Model.UserService.TUTeam tuTeam, Model.UserService.TUReserveRoom[] reserveRoomList, Model.UserService.TUCheckIn[] checkinlist, string hotelcode);
    }
    #endregion
}
