/*
 * Passes TUMedRakeBack beans or Hashtable filters to named statements in the TUMedRakeBackMap
 * namespace through BaseDao. Its only logic is optional paging and turning write results into a
 * bool. The Search methods share the SelectTUMedRakeBack statement and return typed beans. The
 * Query methods share QueryTUMedRakeBack and return one Hashtable per row. A null PageUtil always
 * means the full, unpaged list.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Core.DataAccess.Impl;
using System.Collections;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Core.Common.Utils;

namespace MELREVIO.Server.DataAccess.User.Impl
{
    public class UMedRakeBackDao : BaseDao, IUMedRakeBackDao
    {
        public List<TUMedRakeBack> SearchUMedRakeBack(TUMedRakeBack uMedRakeBack)
        {
            // The explicit cast works only when the base call returns an actual
            // List<TUMedRakeBack>; any other IList implementation would throw
            // InvalidCastException.
            return (List<TUMedRakeBack>)this.ExecuteQueryForList<TUMedRakeBack>("TUMedRakeBackMap.SelectTUMedRakeBack", uMedRakeBack);
        }

        public IList<Hashtable> QueryUMedRakeBack(Hashtable hasTable)
        {
            return this.ExecuteQueryForList<Hashtable>("TUMedRakeBackMap.QueryTUMedRakeBack", hasTable);
        }

        public bool DeleteUMedRakeBack(TUMedRakeBack uMedRakeBack)
        {
            int result = this.ExecuteDelete("TUMedRakeBackMap.DeleteTUMedRakeBack", uMedRakeBack);
            // Callers get only the bool from Utils.inttobool, not the int that ExecuteDelete
            // returned.
            return Utils.inttobool(result);
        }

        public bool UpdateUMedRakeBack(TUMedRakeBack uMedRakeBack)
        {
            int result = this.ExecuteUpdate("TUMedRakeBackMap.UpdateTUMedRakeBack", uMedRakeBack);
            return Utils.inttobool(result);
        }

        public bool SaveUMedRakeBack(TUMedRakeBack uMedRakeBack)
        {
            long result = (long)this.ExecuteInsert("TUMedRakeBackMap.InsertTUMedRakeBack", uMedRakeBack);
            return Utils.longtobool(result);

        }

        public List<TUMedRakeBack> SearchUMedRakeBackPage(TUMedRakeBack uMedRakeBack, PageUtil pageUtil)
        {
            if (pageUtil == null)
            {
                return (List<TUMedRakeBack>)this.ExecuteQueryForList<TUMedRakeBack>("TUMedRakeBackMap.SelectTUMedRakeBack", uMedRakeBack);
            }
            // This overload takes a start row and a row count, so this path passes no sort order
            // and no total-count reference.
            return (List<TUMedRakeBack>)this.ExecuteQueryForList<TUMedRakeBack>("TUMedRakeBackMap.SelectTUMedRakeBack", uMedRakeBack, pageUtil.getStartRow(pageUtil.PageIndex), pageUtil.Pagesize);

        }

        public IList<Hashtable> QueryUMedRakeBackPage(Hashtable hasTable, PageUtil pageUtil)
        {
            if (pageUtil == null)
            {
                return this.ExecuteQueryForList<Hashtable>("TUMedRakeBackMap.QueryTUMedRakeBack", hasTable);
            }
            // This form asks for 1-based inclusive row bounds ordered by id desc. If getStartRow
            // returns 20 and Pagesize is 10, rows 21 through 30 are requested. The ref argument
            // lets the base call write the overall count into pageUtil._totalCount.
            return QueryForListWithPage<Hashtable>("TUMedRakeBackMap.QueryTUMedRakeBack", hasTable, "id desc", (pageUtil.getStartRow(pageUtil.PageIndex) + 1), (pageUtil.getStartRow(pageUtil.PageIndex) + pageUtil.Pagesize), ref pageUtil._totalCount); 

        }
    }
}
