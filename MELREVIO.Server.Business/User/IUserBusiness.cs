using System.Collections.Generic;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Hotel;

namespace MELREVIO.Server.Business.User
{
    /// <summary>
    /// User operations on THUser. Unlike the other interfaces, Delete and Update return int rather
    /// than bool, and Insert returns a THUser.
    /// </summary>
    public interface IUserBusiness
    {
        /// <summary>
        /// 根据条件查询用户信息
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        THUser SelectUser(THUser user);

        /// <summary>
        /// 根据条件查询用户信息
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        List<THUser> SearchUser(THUser user);

        /// <summary>
        /// 删除用户信息
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        int DeleteUser(THUser user);

        /// <summary>
        /// 更新用户信息
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        int UpdateUser(THUser user);

        /// <summary>
        /// 添加用户信息
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        THUser InsertUser(THUser user);
    }
}
