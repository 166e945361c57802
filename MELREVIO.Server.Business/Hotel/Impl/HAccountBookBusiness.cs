/*
 * Account book business layer that passes each THAccountBook to DataAccessFacade.HAccountBookDao
 * and returns the DAO's result unchanged. Searches take a PageUtil alongside the criteria, so
 * paging is handled in the DAO. There are parallel plain and New variants of search and update,
 * each mapped to the DAO method of the same name.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Utils;


namespace MELREVIO.Server.Business.Hotel.Impl
{
    /// <summary>
    /// 用于验证数据操作的业务层。
    /// @class HAccountBookBusiness
    /// @extends BusinessDataAccessFacade、IHAccountBookBusiness
    /// @date 2012-07-17
    /// </summary>
    public class HAccountBookBusiness : BusinessDataAccessFacade, IHAccountBookBusiness
    {
        public IList<THAccountBook> SearchHAccountBook(THAccountBook hAccounts,PageUtil pageUtil)
        {
            return DataAccessFacade.HAccountBookDao.SearchHAccountBook(hAccounts, pageUtil);
        }

        /// <summary>
        /// Has the same signature as SearchHAccountBook and differs only in the DAO method it
        /// calls, so its result shape is set there.
        /// </summary>
        public IList<THAccountBook> SearchHAccountBookNew(THAccountBook hAccounts, PageUtil pageUtil)
        {
            return DataAccessFacade.HAccountBookDao.SearchHAccountBookNew(hAccounts, pageUtil);
        }

        public bool DeleteHAccountBook(THAccountBook hAccounts)
        {
            return DataAccessFacade.HAccountBookDao.DeleteHAccountBook(hAccounts);
        }

        public bool UpdateHAccountBook(THAccountBook hAccounts)
        {
            return DataAccessFacade.HAccountBookDao.UpdateHAccountBook(hAccounts);
        }

        public bool UpdateTHAccountBookNew(THAccountBook hAccounts)
        {
            return DataAccessFacade.HAccountBookDao.UpdateTHAccountBookNew(hAccounts);
        }

        public bool InsertHAccountBook(THAccountBook hAccounts)
        {
            return DataAccessFacade.HAccountBookDao.InsertHAccountBook(hAccounts);
        }
    }
}
