/*
 * Forwards wake-up call records to the UWakeServiceDao on the inherited DataAccessFacade without
 * adding scheduling or validation. SearchUWakeService returns TUWakeService entities and
 * QueryUWakeService returns Hashtable rows; the writes return the DAO's boolean unchanged.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.User;

namespace MELREVIO.Server.Business.User.Impl
{
    public class UWakeServiceBusiness : BusinessDataAccessFacade, IUWakeServiceBusiness
    {
        /// <summary> 叫醒服务用户查询</summary> 
        public List<TUWakeService> SearchUWakeService(TUWakeService uWakeService)
        {
            return DataAccessFacade.UWakeServiceDao.SearchUWakeService(uWakeService);
        }

        /// <summary> 叫醒服务用户查询</summary>
        public IList<System.Collections.Hashtable> QueryUWakeService(TUWakeService uWakeService)
        {
            return DataAccessFacade.UWakeServiceDao.QueryUWakeService(uWakeService);
        }

        /// <summary> 叫醒服务用户删除</summary> 
        public bool DeleteUWakeService(TUWakeService uWakeService)
        {
            return DataAccessFacade.UWakeServiceDao.DeleteUWakeService(uWakeService);
        }

        /// <summary> 叫醒服务编辑</summary>
        public bool UpdateUWakeService(TUWakeService uWakeService)
        {
            // Whatever fields the DAO update uses as its key must already be set on the entity,
            // because nothing here fills them in.
            return DataAccessFacade.UWakeServiceDao.UpdateUWakeService(uWakeService);
        }

        /// <summary> 叫醒服务增加</summary> 
        public bool SaveUWakeService(TUWakeService uWakeService)
        {
            return DataAccessFacade.UWakeServiceDao.SaveUWakeService(uWakeService);
        }
    }
}
