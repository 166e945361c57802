namespace MELREVIO.Server.Models.User
{
    /// <summary>
    /// 会员状态（t_u_member.member_state）：1 正常，2 注销，3 挂失（客户端会员管理的取值）
    /// </summary>
    public enum UMemberState
    {
        LogOut = 2,
        Lost = 3
    }
}
