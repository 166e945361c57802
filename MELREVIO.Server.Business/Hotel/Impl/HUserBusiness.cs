/*
 * Business layer for THUser records. Each method forwards to DataAccessFacade.HUserDao and returns
 * its result. There are two update paths: UpdateHUser and UpdateHUser_Server reach different DAO
 * methods.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Collections;
using log4net;
using MELREVIO.Server.Business;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Common;
using static MELREVIO.Server.Models.Hotel.Bussinesstype;

namespace MELREVIO.Server.Business.Hotel.Impl
{
    public class HUserBusiness : BusinessDataAccessFacade, IHUserBusiness
    {
        #region THUserBusiness 成员
        public List<THUser> SearchHUser(THUser hUser)
        {
            return DataAccessFacade.HUserDao.SearchHUser(hUser);
        }
        public IList<Hashtable> QueryHUser(THUser hUser)
        {
            return DataAccessFacade.HUserDao.QueryHUser(hUser);
        }
        public Boolean DeleteHUser(THUser hUser)
        {
            return DataAccessFacade.HUserDao.DeleteHUser(hUser);
        }
        public Boolean UpdateHUser(THUser hUser)
        {
            return DataAccessFacade.HUserDao.UpdateHUser(hUser);
        }
        //修改 除口令外的其他数据 提供给软件端用的
        public Boolean UpdateHUser_Server(THUser hUser)
        {
            // Calls the DAO's UpdateHUser_Server, a separate method from the UpdateHUser above;
            // the DAO decides which fields each one writes.
            return DataAccessFacade.HUserDao.UpdateHUser_Server(hUser);
        }
        public Boolean SaveHUser(THUser hUser)
        {
            return DataAccessFacade.HUserDao.SaveHUser(hUser);
        }
        #endregion
    }
}
