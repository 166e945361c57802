/*
 * Writes a THLog entry by passing it to DataAccessFacade.LogDao.InsertCreateLog; the method is
 * void, so callers get no success flag back.
 */
using System.Data.Common;
using log4net;
using MELREVIO.Server.Business;
using MELREVIO.Server.Business.Hotel;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Common;

namespace MELREVIO.Server.Business.Impl
{
    public class LogBusiness : BusinessDataAccessFacade, ILogBusiness
    {
        #region BusinessFacadeService 成员
        public void InsertCreateLog(THLog thLog)
        {
            DataAccessFacade.LogDao.InsertCreateLog(thLog);
        }
        #endregion
    }
}
