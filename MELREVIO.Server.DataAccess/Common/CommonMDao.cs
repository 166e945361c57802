/*
 * Runs any named statement with any parameter object, returning all rows, one page of rows, or a
 * count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.DataAccess.Common
{
    public class CommonMDao:BaseDao,ICommonMDao
    {
        public IList<T> QueryObjectPage<T>(T t, string IbaistStatement, ref PageUtil pageUtil)
        {
            if (pageUtil == null)
            return ExecuteQueryForList<T>(IbaistStatement, t);
            // Otherwise the statement runs twice: once in full to store the row count in pageUtil,
            // then again for the page starting at getStartRow(PageIndex) holding Pagesize rows.
            pageUtil.setTotalCount(ExecuteQueryForList<T>(IbaistStatement, t).Count());
            return ExecuteQueryForList<T>(IbaistStatement, t, pageUtil.getStartRow(pageUtil.PageIndex), pageUtil.Pagesize);
        }

        public int QueryForCount<T>(T t, string IbaistStatement)
        {
            return QueryForCount(IbaistStatement, t);
        }
    }
}
