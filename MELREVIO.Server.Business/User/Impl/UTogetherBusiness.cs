/*
 * Forwards guest-flow detail operations to the UTogetherDao on the inherited DataAccessFacade. Two
 * entity shapes are in play: TUTogether for the older methods, and TUTogetherNew for
 * SearchUTogetherNew and UpdateUTogetherNew, though both searches return List<TUTogether>.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.User;

namespace MELREVIO.Server.Business.User.Impl
{
    public class UTogetherBusiness : BusinessDataAccessFacade, IUTogetherBusiness
    {
        /// <summary>
        /// 客流详细信息查询
        /// </summary>
        /// <param name="uTogether"></param>
        /// <returns></returns>
        public List<TUTogether> SearchUTogether(TUTogether uTogether)
        {
            return DataAccessFacade.UTogetherDao.SearchUTogether(uTogether);
        }

        /// <summary>
        /// 客流详细信息查询(new)
        /// </summary>
        /// <param name="uTogether"></param>
        /// <returns></returns>
        public List<TUTogether> SearchUTogetherNew(TUTogetherNew uTogether)
        {
            // Takes a TUTogetherNew filter yet returns TUTogether entities, so callers read the
            // results in the older shape.
            return DataAccessFacade.UTogetherDao.SearchUTogetherNew(uTogether);
        }

        /// <summary> 客流详细用户查询</summary>
        public IList<System.Collections.Hashtable> QueryUTogether(TUTogether uTogether)
        {
            return DataAccessFacade.UTogetherDao.QueryUTogether(uTogether);
        }

        /// <summary> 客流详细用户删除</summary> 
        public bool DeleteUTogether(TUTogether uTogether)
        {
            return DataAccessFacade.UTogetherDao.DeleteUTogether(uTogether);
        }

        /// <summary> 客流详细编辑</summary>
        public bool UpdateUTogether(TUTogether uTogether)
        {
            return DataAccessFacade.UTogetherDao.UpdateUTogether(uTogether);
        }

        /// <summary> 客流详细编辑</summary>
        public bool UpdateUTogetherNew(TUTogetherNew uTogether)
        {
            // Pairs with SearchUTogetherNew, whereas the plain UpdateUTogether takes the older
            // entity and reaches a different DAO update.
            return DataAccessFacade.UTogetherDao.UpdateUTogetherNew(uTogether);
        }

        /// <summary> 客流详细增加</summary> 
        public bool SaveUTogether(TUTogether uTogether)
        {
            // There is no SaveUTogetherNew, so inserts through this class use the TUTogether
            // entity.
            return DataAccessFacade.UTogetherDao.SaveUTogether(uTogether);
        }
    }
}
