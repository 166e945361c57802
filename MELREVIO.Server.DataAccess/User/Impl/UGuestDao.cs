/*
 * Reads and writes guest records through the TUGuestMap statements, adding two check-in lookups
 * and a paged guest search to the usual delete, update and insert. The check-in info lookup takes
 * a Hashtable of criteria and returns Hashtable rows, while the other searches take a TUGuest.
 * Paging comes in two forms. One passes a start row and page size to ExecuteQueryForList. The
 * other passes a 1-based start and end row, an order clause and a total-count field to
 * QueryForListWithPage.
 */
using System.Collections.Generic;
using MELREVIO.Server.Core.DataAccess.Impl;
using System.Collections;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.DataAccess.User.Impl
{
    public class UGuestDao : BaseDao, IUGuestDao
    {
        public List<TUGuest> SearchUGuest(TUGuest uGuest)
        {
            return (List<TUGuest>)ExecuteQueryForList<TUGuest>("TUGuestMap.SelectTUGuest",
            uGuest);
        }
        public IList<Hashtable> SearchCheckInUGuestInfo(Hashtable hasTable, PageUtil pageUtil)
        {
            // A null PageUtil means no paging; the check keeps getStartRow from being called on
            // null.
            if (pageUtil == null)
            {
                return ExecuteQueryForList<Hashtable>("TUGuestMap.SelectCheckInTUGuestInfo",
                hasTable);
            }
            else
            {
                return ExecuteQueryForList<Hashtable>("TUGuestMap.SelectCheckInTUGuestInfo",
                hasTable, pageUtil.getStartRow(pageUtil.PageIndex), pageUtil.Pagesize);
            }
           
        }
        public IList<TUGuest> SearchChecInUGuest(TUGuest uGuest, PageUtil pageUtil)
        {
            if (pageUtil == null)
            {
                return ExecuteQueryForList<TUGuest>("TUGuestMap.SelectCheckInTUGuest",
                uGuest);
            }
            else
            {
                return ExecuteQueryForList<TUGuest>("TUGuestMap.SelectCheckInTUGuest",
                uGuest, pageUtil.getStartRow(pageUtil.PageIndex), pageUtil.Pagesize);
            }
        
        }

        public IList<Hashtable> QueryUGuest(TUGuest uGuest)
        {
            return ExecuteQueryForList<Hashtable>("TUGuestMap.QueryTUGuest", uGuest);
        }

        public bool DeleteUGuest(TUGuest uGuest)
        {
            int count = ExecuteDelete("TUGuestMap.DeleteTUGuest", uGuest);
            return Utils.inttobool(count);
        }

        public bool UpdateUGuest(TUGuest uGuest)
        {
            int count = ExecuteUpdate("TUGuestMap.UpdateTUGuest", uGuest);
            return Utils.inttobool(count);
        }

        public long SaveUGuest(TUGuest uGuest)
        {
            // Unlike the other saves in these DAOs, the insert result is returned as a long, not
            // turned into a bool, so callers get the value ExecuteInsert produced.
            return (long)ExecuteInsert("TUGuestMap.InsertTUGuest", uGuest);
        }
        public IList<TUGuest> SearchUGuestPage(TUGuest uGuest, PageUtil  pageUtil)
        {
            if (pageUtil == null)
            {
                return ExecuteQueryForList<TUGuest>("TUGuestMap.SelectTUGuest",
                uGuest);
            }
            else {
                // The bounds are 1-based and inclusive. If getStartRow returns 20 and Pagesize is
                // 10, rows 21 to 30 are requested, ordered by id desc. _totalCount is passed by
                // ref so the call can write back into pageUtil.
                return QueryForListWithPage<TUGuest>("TUGuestMap.SelectTUGuest",
                uGuest, "id desc", pageUtil.getStartRow(pageUtil.PageIndex) + 1, pageUtil.getStartRow(pageUtil.PageIndex) + pageUtil.Pagesize, ref pageUtil._totalCount);
            }
          
        }
       
        
    }
}
