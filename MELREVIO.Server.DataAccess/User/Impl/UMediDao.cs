/*
 * Serves TUMedi records from the TUMediMap statements. It offers typed searches, several
 * Hashtable-row queries, count-style queries with and without paging, and delete, update and
 * insert. Paged methods accept a null PageUtil and then run the same statement unpaged. The
 * QuerUMediAccountPage and QueryUnitAttcounPage methods page through QueryForListWithPage with a
 * 1-based row range, an order clause and a total count written back into the PageUtil.
 * SearchUMediPage and QueryUMediPage instead pass a start row and page size. Writes return a bool
 * converted from their result.
 */
using System.Collections.Generic;
using MELREVIO.Server.Core.DataAccess.Impl;
using System.Collections;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.DataAccess.User.Impl
{
    public class UMediDao : BaseDao, IUMediDao
    {
        public List<TUMedi> SearchUMedi(TUMedi uMedi)
        {
            return (List<TUMedi>)ExecuteQueryForList<TUMedi>("TUMediMap.SelectTUMedi",
            uMedi);
        }

        /// <summary>
        /// Runs the separate SelectTUMediNew statement, returning every match without paging.
        /// </summary>
        public List<TUMedi> SelectTUMediNew(TUMedi uMedi)
        {
            return (List<TUMedi>)ExecuteQueryForList<TUMedi>("TUMediMap.SelectTUMediNew",
            uMedi);
        }

        public IList<Hashtable> QueryUMediFeat(TUMedi uMedi)
        {
            return ExecuteQueryForList<Hashtable>("TUMediMap.QueryTUMediFeat", uMedi);
        }
        

        public IList<Hashtable> QueryUMedi(TUMedi uMedi)
        {
            return ExecuteQueryForList<Hashtable>("TUMediMap.QueryTUMedi", uMedi);
        }

        /// <summary>
        /// Runs QueryTUMediAttcount, the same statement its paged counterpart uses, and returns
        /// every row.
        /// </summary>
        public IList<Hashtable> QuerUMediAccount(TUMedi uMedi)
        {
            return ExecuteQueryForList<Hashtable>("TUMediMap.QueryTUMediAttcount", uMedi);
        }
        public IList<Hashtable> QuerUMediAccountPage(TUMedi uMedi,PageUtil pageUtil)
        {
            // The null check both selects the unpaged path and keeps getStartRow from being called
            // on null.
            if (pageUtil == null)
            {
                return ExecuteQueryForList<Hashtable>("TUMediMap.QueryTUMediAttcount", uMedi);
            }
            else {
                // Rows are ordered by medi_code desc. The bounds run from start+1 to
                // start+Pagesize, so a start of 0 and size 15 gives rows 1 to 15.
                // pageUtil._totalCount is passed by ref for the call to fill.
                return QueryForListWithPage<Hashtable>("TUMediMap.QueryTUMediAttcount", uMedi, "medi_code desc", 
                    pageUtil.getStartRow(pageUtil.PageIndex) + 1, pageUtil.getStartRow(pageUtil.PageIndex) + pageUtil.Pagesize, ref pageUtil._totalCount);
            }
        }
        public IList<Hashtable> QueryUnitAttcoun(TUMedi uMedi)
        {
            return ExecuteQueryForList<Hashtable>("TUMediMap.QueryUnitAttcount", uMedi);
        }
        public IList<Hashtable> QueryUnitAttcounPage(TUMedi uMedi, PageUtil pageUtil)
        {
            if (pageUtil == null)
            {
                return ExecuteQueryForList<Hashtable>("TUMediMap.QueryUnitAttcount", uMedi);
            }
            else
            {
                // This uses the same 1-based range as the account query, but it sorts by
                // archives_no desc.
                return QueryForListWithPage<Hashtable>("TUMediMap.QueryUnitAttcount", uMedi, "archives_no desc", 
                    pageUtil.getStartRow(pageUtil.PageIndex) + 1, pageUtil.getStartRow(pageUtil.PageIndex) + pageUtil.Pagesize, ref pageUtil._totalCount);
            }
        }
        /// <summary>
        /// No paged form exists for QueryOTAAttcount; every row comes back.
        /// </summary>
        public IList<Hashtable> QueryOTAAttcoun(TUMedi uMedi)
        {
            return ExecuteQueryForList<Hashtable>("TUMediMap.QueryOTAAttcount", uMedi);
        }
        public bool DeleteUMedi(TUMedi uMedi)
        {
            int count = ExecuteDelete("TUMediMap.DeleteTUMedi", uMedi);
            return Utils.inttobool(count);
        }

        public bool UpdateUMedi(TUMedi uMedi)
        {
            int count = ExecuteUpdate("TUMediMap.UpdateTUMedi", uMedi);
            return Utils.inttobool(count);
        }

        public bool SaveUMedi(TUMedi uMedi)
        {
            // The insert result is cast to long before Utils.longtobool, while delete and update
            // convert an int.
            long count = (long)ExecuteInsert("TUMediMap.InsertTUMedi", uMedi);
            return Utils.longtobool(count);
        }

        /// <summary>
        /// Unlike the attcount queries, this passes a start row and page size to
        /// ExecuteQueryForList and fills no total count.
        /// </summary>
        public List<TUMedi> SearchUMediPage(TUMedi uMedi, PageUtil pageUtil)
        {
            if (pageUtil == null)
            {
                return (List<TUMedi>)ExecuteQueryForList<TUMedi>("TUMediMap.SelectTUMedi",
                uMedi);
            }
            else
            {
                return (List<TUMedi>)ExecuteQueryForList<TUMedi>("TUMediMap.SelectTUMedi",
                uMedi, pageUtil.getStartRow(pageUtil.PageIndex), pageUtil.Pagesize);
            }
        }

        public IList<Hashtable> QueryUMediPage(TUMedi uMedi, PageUtil pageUtil)
        {
            if (pageUtil == null)
            {
                return ExecuteQueryForList<Hashtable>("TUMediMap.QueryTUMedi", uMedi);
            }
            else
            {
                // This uses the start-row and page-size overload, not QueryForListWithPage, so
                // pageUtil's total count is left untouched here.
                return ExecuteQueryForList<Hashtable>("TUMediMap.QueryTUMedi", uMedi, pageUtil.getStartRow(pageUtil.PageIndex), pageUtil.Pagesize);
            }
        }
    }
}
