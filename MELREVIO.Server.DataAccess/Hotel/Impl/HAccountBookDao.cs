/*
 * Reads and writes account-book records through the THAccountBookMap statements. The two search
 * methods share one pattern. With no PageUtil they return every matching row. With one, they pass
 * a start row that PageUtil computes from its PageIndex, with Pagesize as the row count. The two
 * searches and the two updates each use separate statements. Insert and delete report success as a
 * Boolean through Utils.longtobool and Utils.inttobool.
 */
using System;
using System.Collections.Generic;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Models.Utils;
using IBatisNet.Common;
using MELREVIO.Server.Models.Hotel;

namespace MELREVIO.Server.DataAccess.Hotel.Impl
{
    public class HAccountBookDao : BaseDao, IHAccountBookDao
    {

        /// <summary>
        /// 账本查询支持分页
        /// </summary>
        /// <param name="hAccounts">账本</param>
        /// <param name="pageUtil">分页信息</param>
        /// <returns>账本列表</returns>
        public IList<THAccountBook> SearchHAccountBook(THAccountBook hAccounts, PageUtil pageUtil)
        {
            // A null pageUtil selects the unpaged query; any non-null instance switches to the
            // overload that takes a start row and a count.
            if (pageUtil == null)
            {
                return ExecuteQueryForList<THAccountBook>("THAccountBookMap.SelectTHAccountBook", hAccounts);
            }
            else
            {
                // getStartRow receives the page's own PageIndex, so the start row depends only on
                // the PageUtil passed in. Pagesize is passed as the number of rows to fetch.
                return ExecuteQueryForList<THAccountBook>("THAccountBookMap.SelectTHAccountBook", hAccounts, pageUtil.getStartRow(pageUtil.PageIndex), pageUtil.Pagesize);
            }
        }



        /// <summary>
        /// 账本查询支持分页
        /// </summary>
        /// <param name="hAccounts">账本</param>
        /// <param name="pageUtil">分页信息</param>
        /// <returns>账本列表</returns>
        public IList<THAccountBook> SearchHAccountBookNew(THAccountBook hAccounts, PageUtil pageUtil)
        {
            // Applies the same paging rule as SearchHAccountBook to the SelectTHAccountBookNew
            // statement.
            if (pageUtil == null)
            {
                return ExecuteQueryForList<THAccountBook>("THAccountBookMap.SelectTHAccountBookNew", hAccounts);
            }
            else
            {
                return ExecuteQueryForList<THAccountBook>("THAccountBookMap.SelectTHAccountBookNew", hAccounts, pageUtil.getStartRow(pageUtil.PageIndex), pageUtil.Pagesize);
            }
        }


        /// <summary>
        /// Passes the record to the delete statement and turns the affected-row count into the
        /// returned Boolean through Utils.inttobool.
        /// </summary>
        public Boolean DeleteHAccountBook(THAccountBook hAccounts)
        {
            int re = ExecuteDelete("THAccountBookMap.DeleteTHAcccountBook", hAccounts);
            return Utils.inttobool(re);
        }

        /// <summary>
        /// 更新账本
        /// </summary>
        /// <param name="hAccounts">账本</param>
        /// <returns>是否成功</returns>
        public Boolean UpdateHAccountBook(THAccountBook hAccounts)
        {
            int re = ExecuteUpdate("THAccountBookMap.UpdateTHAccountBook", hAccounts);
            return Utils.inttobool(re);
        }


        /// <summary>
        /// 更新账本
        /// </summary>
        /// <param name="hAccounts">账本</param>
        /// <returns>是否成功</returns>
        public Boolean UpdateTHAccountBookNew(THAccountBook hAccounts)
        {
            // Runs a separate update statement from UpdateHAccountBook, so which columns it writes
            // is set by that statement's mapping.
            int re = ExecuteUpdate("THAccountBookMap.UpdateTHAccountBookNew", hAccounts);
            return Utils.inttobool(re);
        }

        /// <summary>
        /// Inserts the record and unboxes the result to long, so the mapping must yield a boxed
        /// long key. Utils.longtobool then gives the Boolean result.
        /// </summary>
        public Boolean InsertHAccountBook(THAccountBook hAccounts)
        {
            long id = (long)ExecuteInsert("THAccountBookMap.InsertTHAccountBook", hAccounts);
            return Utils.longtobool(id);
        }
    }
}
