using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;

namespace MELREVIO.Server.Business.User.Impl
{
    public class UserBusiness : BusinessDataAccessFacade, IUserBusiness
    {
         /// <summary>
        /// 根据条件查询
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        public THUser SelectUser(THUser user)
        {
               return DataAccessFacade.UserDao.SelectUser(user);
        }
        /// <summary>
        /// 根据用户名和密码查询用户
        /// </summary>
        /// <param name="user"></param>
        /// <returns>user集合</returns>
        public List<THUser> SearchUser(THUser user)
        {
            return DataAccessFacade.UserDao.SearchUser(user);
        }

        /// <summary>
        /// 删除一个用户
        /// </summary>
        /// <param name="user"></param>
        /// <returns>是否删除成功</returns>
        public int DeleteUser(THUser user)
        {
            return DataAccessFacade.UserDao.DeleteUser(user);
        }

        /// <summary>
        /// 修改用户
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        public int UpdateUser(THUser user)
        {
            return DataAccessFacade.UserDao.UpdateUser(user);
                
        }

        /// <summary>
        /// 增加用户
        /// </summary>
        /// <param name="user"></param>
        /// <returns>增加是否成功</returns>
        public THUser InsertUser(THUser user)
        {
            return DataAccessFacade.UserDao.InsertUser(user);
        }
    }
}
