using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.DataAccess.Hotel;
using MELREVIO.Server.Core.DataAccess.Impl;

namespace MELREVIO.Server.DataAccess.User.Impl
{
    /// <summary>
    /// UserDaoImpl
    /// </summary>
    public class UserDao : BaseDao, IUserDao
    {
        /// <summary>
        /// select User
        /// </summary>
        /// <returns></returns>
        public THUser SelectUser(THUser user)
        {
            // Returns a single THUser mapped from SelectTHUser, not a list, with the filter values
            // read from the passed user.
            return ExecuteQueryForObject<THUser>("THUserMap.SelectTHUser", user);
        }

        /// <summary>
        /// Find the list of user by user
        /// </summary>
        /// <returns>list</returns>
        public List<THUser> SearchUser(THUser user)
        {
            // Runs SelectUsers, a different statement from SelectUser's. The as cast yields null
            // if the list is not a List<THUser>.
            return ExecuteQueryForList<THUser>("THUserMap.SelectUsers", user) as List<THUser>; ;
        }

        /// <summary>
        /// Delete user by user
        /// </summary> 
        public int DeleteUser(THUser user)
        {
            return 1;
        }

        /// <summary>
        /// Change user by user
        /// </summary> 
        public int UpdateUser(THUser user)
        {
            return 1;
        }

        /// <summary>
        /// Insert user
        /// </summary>
        public THUser InsertUser(THUser user)
        {
            return null;
        }
    }
}
