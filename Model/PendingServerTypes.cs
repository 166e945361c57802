// Data contracts the server's operations name but the server's entity assembly does not hold yet
// (IHotelService.GetMemCardByBigMember/ChangeMemberMoney/ChangeMemberPoint, IUReserveRoomService.GetForwardRoomStateData_ww).
// Written from the client's callers, with the names and namespaces the server's `using` lines give them;
// when the server gains these types, delete this file and re-run the data-contract generator.
using System.Runtime.Serialization;

namespace Model.HotelService
{
    [DataContract(Name = "Member", Namespace = "http://schemas.datacontract.org/2004/07/MELREVIO.Server.NewModel.ThirdMember")]
    public partial class Member
    {
        [DataMember] public string Money { get; set; }
        [DataMember] public string Point { get; set; }
    }

    [DataContract(Name = "MemberByBlance", Namespace = "http://schemas.datacontract.org/2004/07/MELREVIO.Server.NewModel.ThirdMember")]
    public partial class MemberByBlance
    {
    }

    /// <summary>
    /// The Name keeps its dot so the contract matches the server's nested enum type. The C# name
    /// drops the dot because an identifier can't hold one.
    /// </summary>
    [DataContract(Name = "BigMemberTypeByIntegal.Type", Namespace = "http://schemas.datacontract.org/2004/07/MELREVIO.Server.NewModel.ThirdMember")]
    public enum BigMemberTypeByIntegalType
    {
        /// <summary>
        /// Without a Value, EnumMember sends the member name as written, so these names must match
        /// the server enum's members exactly.
        /// </summary>
        [EnumMember] 退货,
        [EnumMember] 减协议单位积分,
    }
}

namespace Model.UserService
{
    [DataContract(Name = "forwardRoomState", Namespace = "http://schemas.datacontract.org/2004/07/MELREVIO.Server.NewModel.WeiWang.Response")]
    public partial class forwardRoomState
    {
    }
}
