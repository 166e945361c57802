/*
 * Declares generic queries that each take a parameter object of any type and a statement name. One
 * returns a page of rows and the other returns a count.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Utils;
using System.Collections;

namespace MELREVIO.Server.DataAccess.Common
{
    public interface ICommonMDao
    {
        /// <summary>
        /// Because pageUtil is passed by ref, an implementation can change or replace the caller's
        /// PageUtil variable.
        /// </summary>
        IList<T> QueryObjectPage<T>(T t, string IbaistStatement, ref PageUtil pageUtil);
        int QueryForCount<T>(T t, string IbaistStatement);
    }
}
