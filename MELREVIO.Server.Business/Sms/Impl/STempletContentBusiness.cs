/*
 * Forwards template-content operations to DataAccessFacade.StempletContentDao and returns each
 * result unchanged. Searches give TSTempletcontent objects, queries give Hashtable rows, and
 * writes give the DAO's success flag. No check is made on the argument before it reaches the DAO.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Sms;
using System.Collections;
namespace MELREVIO.Server.Business.Sms.Impl
{
    public class STempletContentBusiness : BusinessDataAccessFacade, ISTempletContentBusiness
    {
        public List<TSTempletcontent> SearchSTempletContent(TSTempletcontent sTempletcontent)
        {
            return DataAccessFacade.StempletContentDao.SearchSTempletContent(sTempletcontent);
        }
        /// <summary>
        /// Same argument as the search, but untyped Hashtable rows are returned.
        /// </summary>
        public IList<Hashtable> QuerySTempletContent(TSTempletcontent sTempletcontent)
        {
            return DataAccessFacade.StempletContentDao.QuerySTempletContent(sTempletcontent);
        }
        public bool DeleteSTempletContent(TSTempletcontent sTempletcontent)
        {
            return DataAccessFacade.StempletContentDao.DeleteSTempletContent(sTempletcontent);
        }
        public bool UpdateSTempletContent(TSTempletcontent sTempletcontent)
        {
            return DataAccessFacade.StempletContentDao.UpdateSTempletContent(sTempletcontent);
        }
        public bool SaveSTempletContent(TSTempletcontent sTempletcontent)
        {
            return DataAccessFacade.StempletContentDao.SaveSTempletContent(sTempletcontent);
        }
    }
}
