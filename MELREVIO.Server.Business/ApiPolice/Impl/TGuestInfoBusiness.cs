/*
 * Forwards TGuestInfo search, delete, update and save calls one-to-one to TGuestInfoDao through
 * the inherited DataAccessFacade.
 */
using System.Collections.Generic;
using MELREVIO.Server.NewModel.ApiPolice;

namespace MELREVIO.Server.Business.ApiPolice.Impl
{
    /// <summary>
    /// Implements ITGuestInfoBusinesscs, which is the type of BusinessFacade.TGuestInfoBusiness, so
    /// an instance of this class can fill that property.
    /// </summary>
    public class TGuestInfoBusiness : BusinessDataAccessFacade, ITGuestInfoBusinesscs
    {
        /// <summary>
        /// 实现接口方法
        /// </summary>
        /// <param name="TGuestInfo"></param>
        /// <returns></returns>
        public List<TGuestInfo> SearchTGuestInfo(TGuestInfo TGuestInfo)
        {
            // The DAO's list is returned directly, with no copying, sorting or null check here.
            return DataAccessFacade.TGuestInfoDao.SearchTGuestInfo(TGuestInfo);
        }


        public bool DeleteTGuestInfo(TGuestInfo TGuestInfo)
        {
            return DataAccessFacade.TGuestInfoDao.DeleteTGuestInfo(TGuestInfo);
        }


        public bool UpdateTGuestInfo(TGuestInfo TGuestInfo)
        {
            return DataAccessFacade.TGuestInfoDao.UpdateTGuestInfo(TGuestInfo);
        }


        public bool SaveTGuestInfo(TGuestInfo TGuestInfo)
        {
            return DataAccessFacade.TGuestInfoDao.SaveTGuestInfo(TGuestInfo);
        }
    }
}
