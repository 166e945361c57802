/*
 * Forwards search, delete, update and save requests for JkGuestOut records to JkGuestOutDao on the
 * inherited DataAccessFacade, returning the DAO's list or bool as is.
 */
using System.Collections.Generic;
using MELREVIO.Server.NewModel.ApiPolice;

namespace MELREVIO.Server.Business.ApiPolice.Impl
{
    public class JkGuestOutBusiness : BusinessDataAccessFacade, IJkGuestOutBusiness
    {
        /// <summary>
        /// 实现接口方法
        /// </summary>
        /// <param name="JkGuestOut"></param>
        /// <returns></returns>
        public List<JkGuestOut> SearchJkGuestOut(JkGuestOut JkGuestOut)
        {
            // DataAccessFacade is a settable property that this class never assigns, so it must be
            // set before any call; if it is null, this line throws NullReferenceException.
            return DataAccessFacade.JkGuestOutDao.SearchJkGuestOut(JkGuestOut);
        }


        public bool DeleteJkGuestOut(JkGuestOut JkGuestOut)
        {
            return DataAccessFacade.JkGuestOutDao.DeleteJkGuestOut(JkGuestOut);
        }


        public bool UpdateJkGuestOut(JkGuestOut JkGuestOut)
        {
            return DataAccessFacade.JkGuestOutDao.UpdateJkGuestOut(JkGuestOut);
        }


        public bool SaveJkGuestOut(JkGuestOut JkGuestOut)
        {
            return DataAccessFacade.JkGuestOutDao.SaveJkGuestOut(JkGuestOut);
        }
    }
}
