/*
 * Forwards breakfast-voucher operations to DataAccessFacade.BreakfastVoucherDao and returns every
 * result as the DAO gives it. Besides plain search, query and write methods, there is a paged
 * search that also takes a PageUtil. Nothing is validated here.
 */
using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;


namespace MELREVIO.Server.Business.User.Impl
{
    public class UBreakfastVoucherBusiness : BusinessDataAccessFacade, IUBreakfastVoucherBusiness
    {
        public List<TUBreakfastVoucher> SearchBreakfastVoucher(TUBreakfastVoucher BreakfastVoucherModel)
        {
            return DataAccessFacade.BreakfastVoucherDao.SearchBreakfastVoucher(BreakfastVoucherModel);
        }
        /// <summary>
        /// Same argument as the search, returned as Hashtable rows.
        /// </summary>
        public IList<Hashtable> QueryBreakfastVoucher(TUBreakfastVoucher BreakfastVoucherModel)
        {
            return DataAccessFacade.BreakfastVoucherDao.QueryBreakfastVoucher(BreakfastVoucherModel);
        }
        public bool DeleteBreakfastVoucher(TUBreakfastVoucher BreakfastVoucherModel)
        {
            return DataAccessFacade.BreakfastVoucherDao.DeleteBreakfastVoucher(BreakfastVoucherModel);
        }
        public bool UpdateBreakfastVoucher(TUBreakfastVoucher BreakfastVoucherModel)
        {
            return DataAccessFacade.BreakfastVoucherDao.UpdateBreakfastVoucher(BreakfastVoucherModel);
        }
        public bool SaveBreakfastVoucher(TUBreakfastVoucher BreakfastVoucherModel)
        {
            return DataAccessFacade.BreakfastVoucherDao.SaveBreakfastVoucher(BreakfastVoucherModel);
        }

        /// <summary>
        /// Unlike the other paged searches in these classes, this returns a List rather than an
        /// IList. The PageUtil is forwarded unchanged.
        /// </summary>
        public List<TUBreakfastVoucher> SearchBreakfastVoucherPage(TUBreakfastVoucher BreakfastVoucherModel, PageUtil page)
        {
            return DataAccessFacade.BreakfastVoucherDao.SearchBreakfastVoucherPage(BreakfastVoucherModel,page);
        }
    }
}
