/*
 * Generic wrapper around one member-account value; the constructor sets it, and after that only
 * the class itself can change it.
 */
namespace MELREVIO.Server.Service.Hotel.Impl
{
    /// <summary>
    /// 按会员账号分组后的一组（结账退房重算会员余额时用）
    /// </summary>
    internal class MemberAccountGroup<T>
    {
        public MemberAccountGroup(T memberAccount)
        {
            this.memberAccount = memberAccount;
        }

        /// <summary>会员账号</summary>
        public T memberAccount { get; private set; }
    }
}
