using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.NewModel.Member
{
    [DataContract]
    public class MemberConsumptionRanking
    {
    }
}
