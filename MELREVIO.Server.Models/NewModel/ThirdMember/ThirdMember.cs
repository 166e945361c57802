/*
 * Member keeps balance and points as strings, parsed nowhere here. MemberByBlance is an empty
 * contract. The two plain classes only host nested Type enums.
 */
using System.Runtime.Serialization;

namespace MELREVIO.Server.NewModel.ThirdMember
{
    /// <summary>第三方（大会员）平台的会员卡：余额与积分</summary>
    [DataContract]
    public class Member
    {
        [DataMember] public string Money { get; set; }
        [DataMember] public string Point { get; set; }
    }

    /// <summary>第三方会员余额/积分变动的应答</summary>
    [DataContract]
    public class MemberByBlance
    {
    }

    /// <summary>第三方会员积分变动</summary>
    public class BigMemberTypeByIntegal
    {
        /// <summary>积分变动类型</summary>
        [DataContract(Name = "BigMemberTypeByIntegal.Type")]
        public enum Type
        {
            /// <summary>
            /// With [EnumMember] and no Value, each member serializes by its own name, so renaming
            /// changes the wire text while reordering changes only the numbers 0, 1, 2.
            /// </summary>
            [EnumMember] 退货,
            [EnumMember] 减协议单位积分,
            [EnumMember] 记录
        }
    }

    /// <summary>第三方会员余额变动</summary>
    public class BigMemberTypeByBlance
    {
        /// <summary>余额变动类型：RZTC 入住刷卡</summary>
        public enum Type
        {
            /// <summary>
            /// RZTC is the only value, 0.
            /// </summary>
            RZTC
        }
    }
}
