/*
 * Generic passthrough to CommonMDao: the caller supplies a parameter object and a statement name,
 * IbaistStatement, and gets back a page of results or a count.
 */
using System;
using System.Collections.Generic;
using MELREVIO.Server.Models.Utils;


namespace MELREVIO.Server.Business.Common
{
    public class CommonMBusiness : BusinessDataAccessFacade, ICommonMBusiness
    {
        /// <summary>
        /// pageUtil is passed by ref, so whatever the DAO assigns to it reaches the caller.
        /// </summary>
        public IList<T> QueryObjectPage<T>(T t, String IbaistStatement, ref PageUtil pageUtil)
        {
            return DataAccessFacade.CommonMDao.QueryObjectPage(t, IbaistStatement, ref pageUtil);
        }

        public int QueryForCount<T>(T t, String IbaistStatement)
        {
            return DataAccessFacade.CommonMDao.QueryForCount(t, IbaistStatement);
        }
    }
}
