/*
 * Forwards SMS field operations to DataAccessFacade.SFieldDao, returning typed lists, Hashtable
 * rows or the DAO's success flag unchanged.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Sms;
using System.Collections;
namespace MELREVIO.Server.Business.Sms.Impl
{
    public class SFieldBusiness : BusinessDataAccessFacade, ISFieldBusiness
    {
        public List<TSField> SearchSField(TSField sField)
        {
            return DataAccessFacade.SFieldDao.SearchSField(sField);
        }
        /// <summary>
        /// Same argument as SearchSField, but rows come back as Hashtables.
        /// </summary>
        public IList<Hashtable> QuerySField(TSField sField)
        {
            return DataAccessFacade.SFieldDao.QuerySField(sField);
        }
        public bool DeleteSField(TSField sField)
        {
            return DataAccessFacade.SFieldDao.DeleteSField(sField);
        }
        public bool UpdateSField(TSField sField)
        {
            return DataAccessFacade.SFieldDao.UpdateSField(sField);
        }
        public bool SaveSField(TSField sField)
        {
            return DataAccessFacade.SFieldDao.SaveSField(sField);
        }
    }
}
