/*
 * Provides basic create, read, update and delete access for TUProjectRela rows through statements
 * in the TUProjectRelaMap namespace via BaseDao. Typed beans come from SearchUProjectRela, and
 * Hashtable rows from QueryUProjectRela, with no paging. Delete, update and save return only a
 * bool derived from the base call's result.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Core.DataAccess.Impl;
using System.Collections;
using MELREVIO.Server.Core.Common.Utils;

namespace MELREVIO.Server.DataAccess.User.Impl
{
    /// <summary>
    /// 功能简述：工程关系数据层实现类
    /// </summary>
    public class UProjectRelaDao : BaseDao, IUProjectRelaDao
    {
        /// <summary>
        /// 检索UProjectRela
        /// </summary>
        /// <param name="uProjectRela">待检索UProjectRela Bean</param>
        /// <returns>返回UProjectRela Bean列表</returns>
        public List<TUProjectRela> SearchUProjectRela(TUProjectRela uProjectRela)
        {
            // Returns typed beans, and the explicit cast depends on the base call producing a
            // List<TUProjectRela> instance.
            return (List<TUProjectRela>)this.ExecuteQueryForList<TUProjectRela>("TUProjectRelaMap.SelectTUProjectRela", uProjectRela);
        }

        public IList<Hashtable> QueryUProjectRela(TUProjectRela uProjectRela)
        {
            return this.ExecuteQueryForList<Hashtable>("TUProjectRelaMap.QueryTUProjectRela", uProjectRela);
        }
        public bool DeleteUProjectRela(TUProjectRela uProjectRela)
        {
            // Only the bool from Utils.inttobool reaches the caller, not the int the delete call
            // returned.
            int result = this.ExecuteDelete("TUProjectRelaMap.DeleteTUProjectRela", uProjectRela);
            return Utils.inttobool(result);
        }

        public bool UpdateUProjectRela(TUProjectRela uProjectRela)
        {
            int result = this.ExecuteUpdate("TUProjectRelaMap.UpdateTUProjectRela", uProjectRela);
            return Utils.inttobool(result);
        }

        public bool SaveUProjectRela(TUProjectRela uProjectRela)
        {
            // The long result of the insert is reduced to a bool by Utils.longtobool, so no
            // inserted value is passed back.
            long result = (long)this.ExecuteInsert("TUProjectRelaMap.InsertTUProjectRela", uProjectRela);
            return Utils.longtobool(result);

        }
    }
}
