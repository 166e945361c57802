/*
 * Two single-bit values: HasBeenSent is 2 and HasBeenHandled is 8.
 */
namespace MELREVIO.Server.Models.Utils
{
    /// <summary>
    /// 推送消息（t_h_message.msg_state）的状态；取值同推送契约 MsgPush.Contract.Enums.State
    /// </summary>
    public enum MsgStateType
    {
        HasBeenSent = 1 << 1,
        HasBeenHandled = 1 << 3
    }
}
