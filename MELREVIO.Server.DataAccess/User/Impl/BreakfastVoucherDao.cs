/*
 * Maps create, read, update and delete for TUBreakfastVoucher records onto named statements of the
 * TUBreakfastVoucherMap mapping, with the work done by methods inherited from BaseDao. Every
 * method passes its model unchanged as the statement parameter. Reads return typed lists, or
 * Hashtable rows from QueryBreakfastVoucher. Writes turn the row count or insert result into a
 * bool through Utils. The class keeps no state of its own, so its calls need no set order.
 */
using System.Collections.Generic;
using MELREVIO.Server.Core.DataAccess.Impl;
using System.Collections;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.DataAccess.User;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.DataAccess.User.Impl
{
    public class BreakfastVoucherDao : BaseDao, IUBreakfastVoucherDao
    {
        public List<TUBreakfastVoucher> SearchBreakfastVoucher(TUBreakfastVoucher BreakfastVoucherModel)
        {
            // The result is cast to List<TUBreakfastVoucher>; if the inherited call returns any
            // other IList implementation, the cast throws InvalidCastException instead of
            // converting.
            return (List<TUBreakfastVoucher>)ExecuteQueryForList<TUBreakfastVoucher>("TUBreakfastVoucherMap.SelectTUBreakfastVoucher", BreakfastVoucherModel);
        }
        public List<TUBreakfastVoucher> SearchBreakfastVoucherPage(TUBreakfastVoucher BreakfastVoucherModel, PageUtil page)
        {
            // A null page falls back to the unpaged query, since reading PageIndex or Pagesize on
            // null would throw NullReferenceException.
            if (page == null)
            {
                return (List<TUBreakfastVoucher>)ExecuteQueryForList<TUBreakfastVoucher>("TUBreakfastVoucherMap.SelectTUBreakfastVoucher", BreakfastVoucherModel);
            }
            else
            {
                return (List<TUBreakfastVoucher>)ExecuteQueryForList<TUBreakfastVoucher>("TUBreakfastVoucherMap.SelectTUBreakfastVoucher", BreakfastVoucherModel, page.getStartRow(page.PageIndex), page.Pagesize);
            }
        }

        public IList<Hashtable> QueryBreakfastVoucher(TUBreakfastVoucher BreakfastVoucherModel)
        {
            return ExecuteQueryForList<Hashtable>("TUBreakfastVoucherMap.TUBreakfastVoucher", BreakfastVoucherModel);
        }

        public bool DeleteBreakfastVoucher(TUBreakfastVoucher BreakfastVoucherModel)
        {
            int count = ExecuteDelete("TUBreakfastVoucherMap.DeleteTUBreakfastVoucher", BreakfastVoucherModel);
            return Utils.inttobool(count);
        }

        public bool UpdateBreakfastVoucher(TUBreakfastVoucher BreakfastVoucherModel)
        {
            int count = ExecuteUpdate("TUBreakfastVoucherMap.UpdateTUBreakfastVoucher", BreakfastVoucherModel);
            return Utils.inttobool(count);
        }

        public bool SaveBreakfastVoucher(TUBreakfastVoucher BreakfastVoucherModel)
        {
            // The insert result is cast to long before conversion, while the delete and update
            // paths receive an int and use the int-based converter.
            long count = (long)ExecuteInsert("TUBreakfastVoucherMap.InsertTUBreakfastVoucher", BreakfastVoucherModel);
            return Utils.longtobool(count);
        }
    }
}
