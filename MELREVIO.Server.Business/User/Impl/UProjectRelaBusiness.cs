/*
 * Passes every search, listing, delete, update and save request for TUProjectRela straight to
 * UProjectRelaDao and returns its result. It adds no checks and keeps no state between calls.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.User;

namespace MELREVIO.Server.Business.User.Impl
{
    public class UProjectRelaBusiness : BusinessDataAccessFacade, IUProjectRelaBusiness
    {
        /// <summary>
        /// 查询附加项目
        /// </summary>
        public List<TUProjectRela> SearchUProjectRela(TUProjectRela uProjectRela)
        {
            // Returns typed TUProjectRela objects, while QueryUProjectRela below returns Hashtable
            // rows.
            return DataAccessFacade.UProjectRelaDao.SearchUProjectRela(uProjectRela);
        }

        /// <summary>
        /// 分页查询附加项目
        /// </summary>
        public IList<Hashtable> QueryUProjectRela(TUProjectRela uProjectRela)
        {
            // Takes no PageUtil, so any limit on the rows returned comes only from the filter
            // fields set on uProjectRela.
            return DataAccessFacade.UProjectRelaDao.QueryUProjectRela(uProjectRela);
        }

        /// <summary>
        /// 删除附加项目
        /// </summary>
        public bool DeleteUProjectRela(TUProjectRela uProjectRela)
        {
            return DataAccessFacade.UProjectRelaDao.DeleteUProjectRela(uProjectRela);
        }

        /// <summary>
        /// 更新附加项目
        /// </summary>
        public bool UpdateUProjectRela(TUProjectRela uProjectRela)
        {
            return DataAccessFacade.UProjectRelaDao.UpdateUProjectRela(uProjectRela);
        }
        /// <summary>
        /// 保存附加项目
        /// </summary>
        public bool SaveUProjectRela(TUProjectRela uProjectRela)
        {
            return DataAccessFacade.UProjectRelaDao.SaveUProjectRela(uProjectRela);
        }
    }
}
