/*
 * Check-in types exchanged as a WCF data contract. The contract Name and Namespace must match the
 * other side's contract for the enum to be read.
 */
using System.Runtime.Serialization;

namespace MELREVIO.Server.Common
{
    /// <summary>
    /// 入住类型（入住契约 ICheckInService 的参数）：散客、团队、联房首间、预订转入住等；
    /// 前四项同客户端契约 Model.UserService.CheckIntype 的取值
    /// </summary>
    [DataContract(Name = "CheckIntype", Namespace = "http://schemas.datacontract.org/2004/07/MELREVIO.Server.Common")]
    public enum CheckIntype
    {
        /// <summary>
        /// DataContractSerializer writes enum members by name, so renaming a member changes the
        /// wire format, while its number does not.
        /// </summary>
        [EnumMember] CheckInByDirect = 1,
        [EnumMember] CheckinByDestine = 2,
        [EnumMember] CheckinByTeamDirect = 3,
        [EnumMember] CheckinByTeamDestine = 4,
        /// <summary>
        /// Unnumbered members continue from 4: Ind is 5, Team 6 and so on, up to
        /// CHECKIN_CHECKIN_HASNAME at 16.
        /// </summary>
        [EnumMember] Ind,
        [EnumMember] Team,
        [EnumMember] Team_first,
        [EnumMember] IndUniteFirst,
        [EnumMember] CheckingThr,
        [EnumMember] FastCheckingIn,
        [EnumMember] ReserveToPoint,
        [EnumMember] DJDY,
        [EnumMember] XFDJ,
        [EnumMember] GRXF,
        [EnumMember] CHECKIN_CHECKINCREATETEAM,
        [EnumMember] CHECKIN_CHECKIN_HASNAME
    }
}
