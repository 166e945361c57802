/*
 * Passes JkGuest records between callers and the JkGuestDao reached through the inherited
 * DataAccessFacade, adding no checks, conversions or transactions of its own.
 */
using System.Collections.Generic;
using MELREVIO.Server.NewModel.ApiPolice;

namespace MELREVIO.Server.Business.ApiPolice.Impl
{
    public class JkGuestBusiness : BusinessDataAccessFacade, IJkGuestBusiness
    {
        /// <summary>
        /// 实现接口方法
        /// </summary>
        /// <param name="JkGuest"></param>
        /// <returns></returns>
        public List<JkGuest> SearchJkGuest(JkGuest JkGuest)
        {
            // Each method hands its argument to the same-named DAO method and returns that result
            // unchanged, so which fields act as filters or keys is decided there.
            return DataAccessFacade.JkGuestDao.SearchJkGuest(JkGuest);
        }


        public bool DeleteJkGuest(JkGuest JkGuest)
        {
            return DataAccessFacade.JkGuestDao.DeleteJkGuest(JkGuest);
        }


        public bool UpdateJkGuest(JkGuest JkGuest)
        {
            return DataAccessFacade.JkGuestDao.UpdateJkGuest(JkGuest);
        }


        public bool SaveJkGuest(JkGuest JkGuest)
        {
            return DataAccessFacade.JkGuestDao.SaveJkGuest(JkGuest);
        }
    }
}
