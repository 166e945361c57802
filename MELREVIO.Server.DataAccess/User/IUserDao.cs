using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;

namespace MELREVIO.Server.DataAccess.User
{
    /// <summary>
    /// Unlike the other DAOs here, Delete and Update return int and Insert returns a THUser, so
    /// none of them is a bool flag. SelectUser returns one THUser, where SearchUser returns a list.
    /// </summary>
    public interface IUserDao
    {
        /// <summary>
        /// 获取单个对象
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        THUser SelectUser(THUser user);

        /// <summary>
        /// 检索对象
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        List<THUser> SearchUser(THUser user);
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        int DeleteUser(THUser user);
        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        int UpdateUser(THUser user);
        /// <summary>
        /// 新增
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        THUser InsertUser(THUser user);
    }
}
