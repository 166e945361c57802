/*
 * Works on order-relation rows through statements in the TUOrderRelaMap namespace via BaseDao.
 * Lookups by relation code, account detail and history return Hashtable rows, and SearchUOrderRela
 * returns TUOrderRela beans. The check-in, relation and all-relation queries page by start row and
 * count when given a PageUtil and return everything otherwise. Four update methods run different
 * statements against the same bean type, and every write reduces the base result to a bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Core.DataAccess.Impl;
using System.Collections;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.DataAccess.User.Impl
{
    /// <summary>
    /// 功能简述：订单关系表数据数据层实现类
    /// </summary>
    public class UOrderRelaDao : BaseDao, IUOrderRelaDao
    {
        /// <summary>
        /// 根据RelaCode查订单关系信息
        /// </summary>
        public IList<Hashtable> SearchOrderByRelaCode(TUOrderRela uOrderRela)
        {
            return this.ExecuteQueryForList<Hashtable>("TUOrderRelaMap.SearchOrderByRelaCode", uOrderRela);
        }

        public IList<Hashtable> SearchUAccountOtherDeatil(TUOrderRela uOrderRela)
        {
            return this.ExecuteQueryForList<Hashtable>("TUOrderRelaMap.SearchAccountOtherDetail", uOrderRela);
        }

        public List<TUOrderRela> SearchUOrderRela(TUOrderRela uOrderRela)
        {
            // The cast needs the base call to return a List<TUOrderRela>; any other IList
            // implementation would throw InvalidCastException.
            return (List<TUOrderRela>)this.ExecuteQueryForList<TUOrderRela>("TUOrderRelaMap.SelectTUOrderRela", uOrderRela);
        }

        /// <summary>
        /// 根据RelaCode查订单关系信息(历史单)
        /// </summary>
        public IList<Hashtable> SearchUHistoryRelaCode(TUOrderRela uOrderRela)
        {
            return this.ExecuteQueryForList<Hashtable>("TUOrderRelaMap.SearchHistoryByRelaCode", uOrderRela);
        }

        /// <summary>
        ///  根据入住房间、入住日期、用户ID查询入住信息
        /// </summary>
        public IList<Hashtable> QueryCheckinFeat(TUOrderRela uOrderRela, PageUtil pageUtil)
        {
            if (pageUtil == null)
            {
                return this.ExecuteQueryForList<Hashtable>("TUOrderRelaMap.SearchCheckinFeat", uOrderRela);
            }
            // Paging passes only a start row and a page size, so no sort order is added and
            // pageUtil._totalCount is not handed to the base call.
            return this.ExecuteQueryForList<Hashtable>("TUOrderRelaMap.SearchCheckinFeat", uOrderRela, pageUtil.getStartRow(pageUtil.PageIndex), pageUtil.Pagesize);
        }

        public IList<Hashtable> QueryUOrderRela(TUOrderRela uOrderRela, PageUtil pageUtil)
        {
            if (pageUtil == null)
            {
                return this.ExecuteQueryForList<Hashtable>("TUOrderRelaMap.QueryTUOrderRela", uOrderRela);
            }
            // This pages the same way as QueryCheckinFeat, with a start row and a count, over
            // QueryTUOrderRela.
            return this.ExecuteQueryForList<Hashtable>("TUOrderRelaMap.QueryTUOrderRela", uOrderRela, pageUtil.getStartRow(pageUtil.PageIndex), pageUtil.Pagesize);
        }

        public bool DeleteUOrderRela(TUOrderRela uOrderRela)
        {
            int result = this.ExecuteDelete("TUOrderRelaMap.DeleteTUOrderRela", uOrderRela);
            return Utils.inttobool(result);
        }

        public bool UpdateUOrderRela(TUOrderRela uOrderRela)
        {
            int result = this.ExecuteUpdate("TUOrderRelaMap.UpdateTUOrderRela", uOrderRela);
            return Utils.inttobool(result);
        }

        public bool UpdateUOrderRela_code(TUOrderRela uOrderRela)
        {
            // UpdateUOrderRela, this method and UpdateUOrderRela_no take the same bean type but
            // run separate statements, so which columns change depends on which one is called.
            int result = this.ExecuteUpdate("TUOrderRelaMap.UpdateTUOrderRela_code", uOrderRela);
            return Utils.inttobool(result);
        }

        public bool SaveUOrderRela(TUOrderRela uOrderRela)
        {
            long result = (long)this.ExecuteInsert("TUOrderRelaMap.InsertTUOrderRela", uOrderRela);
            // Utils.longtobool reduces the long from ExecuteInsert to a bool, so the long value
            // itself never reaches the caller.
            return Utils.longtobool(result);

        }
        public bool UpdateUOrderRela_no(TUOrderRela uOrderRela)
        {
            int result = this.ExecuteUpdate("TUOrderRelaMap.UpdateTUOrderRela_no", uOrderRela);
            return Utils.inttobool(result);

        }
        /// <summary>
        /// 将pms_t_orderrela 团队主单的单号编辑到groupmark
        /// </summary>
        public bool UpdateTUOrderRelaToGroupMark(TUOrderRela uOrderRela)
        {
            int result = this.ExecuteUpdate("TUOrderRelaMap.UpdateTUOrderRelaToGroupMark", uOrderRela);
            return Utils.inttobool(result);
        }
        public IList<Hashtable> QueryAllTUOrderRela(TUOrderRela uOrderRela, PageUtil pageUtil)
        {
            if (pageUtil == null)
            {
                return this.ExecuteQueryForList<Hashtable>("TUOrderRelaMap.QueryAllTUOrderRela", uOrderRela);
            }
            // QueryAllTUOrderRela and QueryUOrderRela differ only in the statement id, and both
            // page by start row and count.
            return this.ExecuteQueryForList<Hashtable>("TUOrderRelaMap.QueryAllTUOrderRela", uOrderRela, pageUtil.getStartRow(pageUtil.PageIndex), pageUtil.Pagesize);
        }
    }
}
