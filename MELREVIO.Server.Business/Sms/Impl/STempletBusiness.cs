/*
 * Forwards SMS template operations to DataAccessFacade.STempletDao and returns results unchanged.
 * Typed rows come from the search, Hashtable rows from the query, and booleans from the writes.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Sms;
using System.Collections;
namespace MELREVIO.Server.Business.Sms.Impl
{
    public class STempletBusiness : BusinessDataAccessFacade, IStempletBusiness
    {
        public List<TSTemplet> SearchSTemplet(TSTemplet sTemplet)
        {
            return DataAccessFacade.STempletDao.SearchSTemplet(sTemplet);
        }
        /// <summary>
        /// Returns Hashtable rows rather than TSTemplet objects.
        /// </summary>
        public IList<Hashtable> QuerySTemplet(TSTemplet sTemplet)
        {
            return DataAccessFacade.STempletDao.QuerySTemplet(sTemplet);
        }
        public bool DeleteSTemplet(TSTemplet sTemplet)
        {
            return DataAccessFacade.STempletDao.DeleteSTemplet(sTemplet);
        }
        public bool UpdateSTemplet(TSTemplet sTemplet)
        {
            return DataAccessFacade.STempletDao.UpdateSTemplet(sTemplet);
        }
        public bool SaveSTemplet(TSTemplet sTemplet)
        {
            return DataAccessFacade.STempletDao.SaveSTemplet(sTemplet);
        }
    }
}
