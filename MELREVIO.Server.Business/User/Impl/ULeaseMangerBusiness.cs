/*
 * Forwards lease-manager requests to DataAccessFacade.ULeaseMangerDao without adding checks or
 * side effects. Search returns typed TULeaseManger entities, while QueryULeaseManger returns rows
 * as Hashtables from the same kind of entity filter. Delete, update and save each return the DAO's
 * bool as is. No upload records are written here, unlike the member and history-order classes.
 */
using System.Web;
using System.Collections;
using System.Collections.Generic;

using MELREVIO.Server.Models.User;
using MELREVIO.Server.Business.User.Impl;
using MELREVIO.Server.Common;

namespace MELREVIO.Server.Business.User.Impl
{
    /// <summary>
    /// 员工维护业务实现
    /// </summary>
    public class ULeaseMangerBusiness : BusinessDataAccessFacade, IULeaseMangerBusiness
    {

        ///<summary>
        /// 查询
        /// </summary>
        /// <param name="uLeaseManger"></param>
        /// <returns>List</returns>
        public List<TULeaseManger> SearchULeaseManger(TULeaseManger uLeaseManger)
        {
            return DataAccessFacade.ULeaseMangerDao.SearchULeaseManger(uLeaseManger);
        }

        ///<summary>
        /// 查询不分页Table
        /// </summary>
        /// <param name="uLeaseManger"></param>
        /// <returns>IList<Hashtable></returns>
        public IList<Hashtable> QueryULeaseManger(TULeaseManger uLeaseManger)
        {
            // Uses the same entity filter as SearchULeaseManger, but the DAO's rows come back as
            // Hashtables rather than typed objects.
            return DataAccessFacade.ULeaseMangerDao.QueryULeaseManger(uLeaseManger);
        }

        ///<summary>
        /// 删除
        /// </summary>
        /// <param name="uLeaseManger"></param>
        /// <returns>bool</returns>
        public bool DeleteULeaseManger(TULeaseManger uLeaseManger)
        {
            // Returns the DAO's result directly; no search runs first and nothing else is written.
            return DataAccessFacade.ULeaseMangerDao.DeleteULeaseManger(uLeaseManger);
        }

        ///<summary>
        /// 更新
        /// </summary>
        /// <param name="uLeaseManger"></param>
        /// <returns>bool</returns>
        public bool UpdateULeaseManger(TULeaseManger uLeaseManger)
        {
            return DataAccessFacade.ULeaseMangerDao.UpdateULeaseManger(uLeaseManger);
        }

        ///<summary>
        /// 保存
        /// </summary>
        /// <param name="uLeaseManger"></param>
        /// <returns>bool</returns>
        public bool SaveULeaseManger(TULeaseManger uLeaseManger)
        {
            return DataAccessFacade.ULeaseMangerDao.SaveULeaseManger(uLeaseManger);
        }


    }
}
