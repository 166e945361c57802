/*
 * Forwards loss/overflow record operations to DataAccessFacade.WLossOverflowDao without adding
 * logic. The two read paths return untyped rows as IList<Hashtable>, so callers read columns by
 * key rather than through TWLossOverflow properties, while delete, update and save return the
 * DAO's bool.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Depot;

namespace MELREVIO.Server.Business.Depot.Impl
{
    /// <summary>
    /// 报损报溢子业务接口实现类。
    /// @class WLossOverflowBusiness
    /// @extends BusinessDataAccessFacade、IWLossOverflowBusiness
    /// @date 2012-07-17
    /// </summary>
    public class WLossOverflowBusiness : BusinessDataAccessFacade, IWLossOverflowBusiness
    {
        public IList<Hashtable> SearchWLossOverflow(TWLossOverflow wLossOverflow)
        {
            return DataAccessFacade.WLossOverflowDao.SearchWLossOverflow(wLossOverflow);
        }
        /// <summary>
        /// A second read over the same DAO; how its rows differ from those of SearchWLossOverflow
        /// is decided by the DAO query, not by this method.
        /// </summary>
        public IList<Hashtable> QueryWLossOverflow(TWLossOverflow wLossOverflow)
        {
            return DataAccessFacade.WLossOverflowDao.QueryWLossOverflow(wLossOverflow);
        }
         
        public bool DeleteWLossOverflow(TWLossOverflow wLossOverflow)
        {
            return DataAccessFacade.WLossOverflowDao.DeleteWLossOverflow(wLossOverflow);
        }

        public bool UpdateWLossOverflow(TWLossOverflow wLossOverflow)
        {
            return DataAccessFacade.WLossOverflowDao.UpdateWLossOverflow(wLossOverflow);
        }

        public bool SaveWLossOverflow(TWLossOverflow wLossOverflow)
        {
            return DataAccessFacade.WLossOverflowDao.SaveWLossOverflow(wLossOverflow);
        }
    }


}
