/*
 * Exposes search, query, delete, update and save for THBlob records by forwarding each call
 * unchanged to HBlobDao through the inherited DataAccessFacade. No validation or transformation
 * happens here. Search returns typed objects and Query returns Hashtable rows. Save returns the
 * DAO's long result rather than a bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.DataAccess;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.Business.Hotel.Impl
{
    /// <summary>
    ///	HBlobBusiness(Blob存储表业务层类)
    /// </summary>
    public class HBlobBusiness : BusinessDataAccessFacade, IHBlobBusiness
    {
        public List<THBlob> SearchHBlob(THBlob hBlob)
        {
            return DataAccessFacade.HBlobDao.SearchHBlob(hBlob);
        }

        public IList<System.Collections.Hashtable> QueryHBlob(THBlob hBlob)
        {
            return DataAccessFacade.HBlobDao.QueryHBlob(hBlob);
        }

        public bool DeleteHBlob(THBlob hBlob)
        {
            return DataAccessFacade.HBlobDao.DeleteHBlob(hBlob);
        }

        public bool UpdateHBlob(THBlob hBlob)
        {
            return DataAccessFacade.HBlobDao.UpdateHBlob(hBlob);
        }

        public long SaveHBlob(THBlob hBlob)
        {
            return DataAccessFacade.HBlobDao.SaveHBlob(hBlob);
        }
    }
}
