/*
 * Forwards TGuestInfoLog search, delete, update and save calls to TGuestInfoLogDao through the
 * inherited DataAccessFacade and returns the DAO's results unchanged.
 */
using System.Collections.Generic;
using MELREVIO.Server.NewModel.ApiPolice;

namespace MELREVIO.Server.Business.ApiPolice.Impl
{
    /// <summary>
    /// BusinessFacade.TGuestInfoLogBusiness is typed ITGuestInfoLogBusiness, which this class
    /// implements.
    /// </summary>
    public class TGuestInfoLogBusiness : BusinessDataAccessFacade, ITGuestInfoLogBusiness
    {
        /// <summary>
        /// 实现接口方法
        /// </summary>
        /// <param name="TGuestInfoLog"></param>
        /// <returns></returns>
        public List<TGuestInfoLog> SearchTGuestInfoLog(TGuestInfoLog TGuestInfoLog)
        {
            return DataAccessFacade.TGuestInfoLogDao.SearchTGuestInfoLog(TGuestInfoLog);
        }


        public bool DeleteTGuestInfoLog(TGuestInfoLog TGuestInfoLog)
        {
            return DataAccessFacade.TGuestInfoLogDao.DeleteTGuestInfoLog(TGuestInfoLog);
        }


        public bool UpdateTGuestInfoLog(TGuestInfoLog TGuestInfoLog)
        {
            return DataAccessFacade.TGuestInfoLogDao.UpdateTGuestInfoLog(TGuestInfoLog);
        }


        public bool SaveTGuestInfoLog(TGuestInfoLog TGuestInfoLog)
        {
            // The bool from each write method comes straight from the DAO; nothing here retries,
            // rolls back or logs when it is false.
            return DataAccessFacade.TGuestInfoLogDao.SaveTGuestInfoLog(TGuestInfoLog);
        }
    }
}
