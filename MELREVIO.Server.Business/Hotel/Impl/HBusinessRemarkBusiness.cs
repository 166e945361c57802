/*
 * Gives callers search, query, delete, update and save for THBusinessRemark records. Each call
 * goes unchanged to HBusinessRemarkDao through the inherited DataAccessFacade, and the DAO's
 * result is returned as is. No checks or defaults are applied in this class, so any validation of
 * a remark must happen in the caller or the data layer.
 */
using System.Collections.Generic;
using MELREVIO.Server.DataAccess;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.Business.Hotel.Impl
{
    /// <summary>
    ///	HBusinessRemarkBusiness(酒店参数及账务备注表业务层类)
    /// </summary>
    public class HBusinessRemarkBusiness : BusinessDataAccessFacade, IHBusinessRemarkBusiness
    {
        public List<THBusinessRemark> SearchHBusinessRemark(THBusinessRemark hBusinessRemark)
        {
            return DataAccessFacade.HBusinessRemarkDao.SearchHBusinessRemark(hBusinessRemark);
        }

        /// <summary>
        /// Returns untyped Hashtable rows, whereas SearchHBusinessRemark returns typed
        /// THBusinessRemark objects from the same filter.
        /// </summary>
        public IList<System.Collections.Hashtable> QueryHBusinessRemark(THBusinessRemark hBusinessRemark)
        {
            return DataAccessFacade.HBusinessRemarkDao.QueryHBusinessRemark(hBusinessRemark);
        }

        public bool DeleteHBusinessRemark(THBusinessRemark hBusinessRemark)
        {
            return DataAccessFacade.HBusinessRemarkDao.DeleteHBusinessRemark(hBusinessRemark);
        }

        public bool UpdateHBusinessRemark(THBusinessRemark hBusinessRemark)
        {
            return DataAccessFacade.HBusinessRemarkDao.UpdateHBusinessRemark(hBusinessRemark);
        }

        public bool SaveHBusinessRemark(THBusinessRemark hBusinessRemark)
        {
            return DataAccessFacade.HBusinessRemarkDao.SaveHBusinessRemark(hBusinessRemark);
        }
    }
}
