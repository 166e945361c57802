/*
 * Lets client code read and write the logged-in operator's login time, role permissions, hotels,
 * links, link flag and session-expiry value under camel-case names that pass straight through to
 * the server's fields.
 */
namespace Model.HotelService
{
    /// <summary>
    /// 登录操作员：客户端以这些名称读取登录时间、权限、可用酒店与连锁、是否连锁用户及会话超时（服务端字段 _login_time、_role_perms、_h_hotels、_h_links、_is_link、_session_invalid_time）
    /// </summary>
    public partial class THUser
    {
        public string _loginTime { get { return _login_time; } set { _login_time = value; } }
        public THRolePerm[] _rolePerms { get { return _role_perms; } set { _role_perms = value; } }
        public THHotel[] _hHotels { get { return _h_hotels; } set { _h_hotels = value; } }
        public THLink[] _hLinks { get { return _h_links; } set { _h_links = value; } }
        public int? _isLink { get { return _is_link; } set { _is_link = value; } }
        public long? _sessionInvalidTime { get { return _session_invalid_time; } set { _session_invalid_time = value; } }
    }
}
