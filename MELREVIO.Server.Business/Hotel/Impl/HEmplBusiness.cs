/*
 * Forwards employee record search, query, delete, update and save straight to HEmplDao. Search
 * yields typed THEmpl objects and Query yields Hashtable rows. No rules are applied here, so the
 * bool results are exactly what the DAO reports.
 */
using System.Collections.Generic;
using MELREVIO.Server.DataAccess;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.Business.Hotel.Impl
{
    /// <summary>
    ///	HEmplBusiness(员工表业务层类)
    /// </summary>
    public class HEmplBusiness : BusinessDataAccessFacade, IHEmplBusiness {
        public List<THEmpl> SearchHEmpl(THEmpl hEmpl) {
            return DataAccessFacade.HEmplDao.SearchHEmpl(hEmpl);
        }

        public IList<System.Collections.Hashtable> QueryHEmpl(THEmpl hEmpl) {
            return DataAccessFacade.HEmplDao.QueryHEmpl(hEmpl);
        }

        public bool DeleteHEmpl(THEmpl hEmpl) {
            return DataAccessFacade.HEmplDao.DeleteHEmpl(hEmpl);
        }

        public bool UpdateHEmpl(THEmpl hEmpl) {
            return DataAccessFacade.HEmplDao.UpdateHEmpl(hEmpl);
        }

        public bool SaveHEmpl(THEmpl hEmpl) {
            return DataAccessFacade.HEmplDao.SaveHEmpl(hEmpl);
        }
    }
}
