/*
 * Provides basic create, read, update and delete access for TUPayMethod rows through statements in
 * the TUPayMethodMap namespace via BaseDao. SearchUPayMethod returns typed beans, and
 * QueryUPayMethod takes the same bean but returns Hashtable rows from a different statement.
 * Neither is paged. Delete, update and save each reduce the base result to a bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Core.DataAccess.Impl;
using System.Collections;
using MELREVIO.Server.Core.Common.Utils;

namespace MELREVIO.Server.DataAccess.User.Impl
{
    /// <summary>
    /// 功能简述：支付方式表数据数据层实现类
    /// </summary>
    public class UPayMethodDao : BaseDao, IUPayMethodDao
    {
        /// <summary>
        /// 检索UPayMethod
        /// </summary>
        /// <param name="uPayMethod">待检索UPayMethod Bean</param>
        /// <returns>返回UPayMethod Bean列表</returns>
        public List<TUPayMethod> SearchUPayMethod(TUPayMethod uPayMethod)
        {
            // The cast needs the base call to return a List<TUPayMethod>; any other IList type
            // would throw InvalidCastException.
            return (List<TUPayMethod>)this.ExecuteQueryForList<TUPayMethod>("TUPayMethodMap.SelectTUPayMethod", uPayMethod);
        }

        public IList<Hashtable> QueryUPayMethod(TUPayMethod uPayMethod)
        {
            return this.ExecuteQueryForList<Hashtable>("TUPayMethodMap.QueryTUPayMethod", uPayMethod);
        }

        public bool DeleteUPayMethod(TUPayMethod uPayMethod)
        {
            int result = this.ExecuteDelete("TUPayMethodMap.DeleteTUPayMethod", uPayMethod);
            return Utils.inttobool(result);
        }

        public bool UpdateUPayMethod(TUPayMethod uPayMethod)
        {
            int result = this.ExecuteUpdate("TUPayMethodMap.UpdateTUPayMethod", uPayMethod);
            return Utils.inttobool(result);
        }

        public bool SaveUPayMethod(TUPayMethod uPayMethod)
        {
            // Utils.longtobool reduces whatever ExecuteInsert returns, once cast to long, to a
            // bool, so callers never see the inserted value.
            long result = (long)this.ExecuteInsert("TUPayMethodMap.InsertTUPayMethod", uPayMethod);
            return Utils.longtobool(result);

        }
    }
}
