/*
 * Forwards SMS registration-info operations to DataAccessFacade.SRegisterInfoDao with no added
 * logic. Search returns TRegisterInfo objects as a List, query returns Hashtable rows, and delete,
 * update and save return the DAO's flag.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Sms;
using System.Collections;
namespace MELREVIO.Server.Business.Sms.Impl
{
    public class SRegisterInfoBusiness : BusinessDataAccessFacade, ISRegisterInfoBusiness
    {
        public List<TSRegisterInfo> SearchSRegisterInfo(TSRegisterInfo sRegisterInfo)
        {
            return DataAccessFacade.SRegisterInfoDao.SearchSRegisterInfo(sRegisterInfo);
        }
        /// <summary>
        /// Same argument as the search, with untyped Hashtable rows as the result.
        /// </summary>
        public IList<Hashtable> QuerySRegisterInfo(TSRegisterInfo sRegisterInfo)
        {
            return DataAccessFacade.SRegisterInfoDao.QuerySRegisterInfo(sRegisterInfo);
        }
        public bool DeleteSRegisterInfo(TSRegisterInfo sRegisterInfo)
        {
            return DataAccessFacade.SRegisterInfoDao.DeleteSRegisterInfo(sRegisterInfo);
        }
        public bool UpdateSRegisterInfo(TSRegisterInfo sRegisterInfo)
        {
            return DataAccessFacade.SRegisterInfoDao.UpdateSRegisterInfo(sRegisterInfo);
        }
        public bool SaveSRegisterInfo(TSRegisterInfo sRegisterInfo)
        {
            return DataAccessFacade.SRegisterInfoDao.SaveSRegisterInfo(sRegisterInfo);
        }
    }
}
