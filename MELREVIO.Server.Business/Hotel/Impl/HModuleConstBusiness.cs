/*
 * Offers read-only access to module constant records, forwarding to the HModuleConstDao on the
 * inherited DataAccessFacade; it has no delete, update or save methods.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;

namespace MELREVIO.Server.Business.Hotel.Impl
{
    public class HModuleConstBusiness : BusinessDataAccessFacade, IHModuleConstBusiness
    {
        /// <summary> 模块常量信息表用户查询</summary> 
        public List<THModuleConst> SearchHModuleConst(THModuleConst hModuleConst)
        {
            return DataAccessFacade.HModuleConstDao.SearchHModuleConst(hModuleConst);
        }

        /// <summary> 模块常量信息表用户查询</summary>
        public IList<System.Collections.Hashtable> QueryHModuleConst(THModuleConst hModuleConst)
        {
            // Returns Hashtable rows instead of THModuleConst entities.
            return DataAccessFacade.HModuleConstDao.QueryHModuleConst(hModuleConst);
        }
    }
}
