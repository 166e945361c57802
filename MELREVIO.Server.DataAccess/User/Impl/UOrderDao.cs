/*
 * Handles orders through statements in the TUOrderMap namespace via BaseDao. The typed searches
 * return TUOrder beans, and the relation, info and _qly queries return Hashtable rows.
 * SearchAllOrderRela chooses between two statements depending on whether the bean carries an order
 * number, while SearchOrderByOrderRela always runs the order-number statement. Write methods
 * reduce the int or long base result to a bool. QueryUOrder pages by start row and count only when
 * a PageUtil is given.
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
    /// 功能简述：订单表数据数据层实现类
    /// </summary>
    public class UOrderDao : BaseDao, IUOrderDao
    {
        /// <summary>
        /// 检索UOrder
        /// </summary>
        /// <param name="uOrder">待检索UOrder Bean</param>
        /// <returns>返回UOrder Bean列表</returns>
        public List<TUOrder> SearchUOrder(TUOrder uOrder)
        {
            return (List<TUOrder>)this.ExecuteQueryForList<TUOrder>("TUOrderMap.SelectTUOrder", uOrder);
        }

        public IList<Hashtable> QueryUOrder(TUOrder uOrder, PageUtil pageUtil)
        {
            if (pageUtil == null)
            {
                return this.ExecuteQueryForList<Hashtable>("TUOrderMap.QueryTUOrder", uOrder);
            }
            // Only a start row and a row count are passed, so no sort order is added and no total
            // is reported back through pageUtil.
            return this.ExecuteQueryForList<Hashtable>("TUOrderMap.QueryTUOrder", uOrder, pageUtil.getStartRow(pageUtil.PageIndex), pageUtil.Pagesize);
        }

        public List<TUOrder> SearchSingleUOrder(TUOrder uOrder)
        {
            // This uses SelectSingleTUOrder but still returns a list, and the cast needs the base
            // call to return a List<TUOrder>.
            return (List<TUOrder>)this.ExecuteQueryForList<TUOrder>("TUOrderMap.SelectSingleTUOrder", uOrder);
        }

        public bool DeleteUOrder(TUOrder uOrder)
        {
            int result = this.ExecuteDelete("TUOrderMap.DeleteTUOrder", uOrder);
            return Utils.inttobool(result);
        }

        public bool UpdateUOrder(TUOrder uOrder)
        {
            int result = this.ExecuteUpdate("TUOrderMap.UpdateTUOrder", uOrder);
            return Utils.inttobool(result);
        }

        public bool SaveUOrder(TUOrder uOrder)
        {
            long result = (long)this.ExecuteInsert("TUOrderMap.InsertTUOrder", uOrder);
            return Utils.longtobool(result);
        }

        public IList<Hashtable> SearchAllOrderRela(TUOrder uOrder)
        {
            // A null, empty or whitespace-only OrderNo, such as "  ", sends the call to
            // SearchNotOrderRela; any other value runs SearchAllOrderRela. A null uOrder throws
            // NullReferenceException here.
            if (!string.IsNullOrWhiteSpace(uOrder.OrderNo))
            {
                return this.ExecuteQueryForList<Hashtable>("TUOrderMap.SearchAllOrderRela", uOrder);
            }
            else
            {
                return this.ExecuteQueryForList<Hashtable>("TUOrderMap.SearchNotOrderRela", uOrder);
            }
        }

        public IList<Hashtable> SearchOrderInfo(TUOrder uOrder)
        {
            return this.ExecuteQueryForList<Hashtable>("TUOrderMap.SearchOrderInfo", uOrder);
        }

        public IList<Hashtable> SearchOrderByOrderRela(TUOrder uOrder)
        {
            // There is no OrderNo check here, so this runs SearchAllOrderRela even when OrderNo is
            // blank.
            return this.ExecuteQueryForList<Hashtable>("TUOrderMap.SearchAllOrderRela", uOrder);
        }

        public bool UpdateUOrderGuest(TUOrder uOrder)
        {
            int result = this.ExecuteUpdate("TUOrderMap.UpdateUOrderGuest", uOrder);
            return Utils.inttobool(result);
        }

        public IList<Hashtable> QueryTUOrder_qly(Hashtable hashtable)
        {
            return this.ExecuteQueryForList<Hashtable>("TUOrderMap.QueryTUOrder_qly", hashtable);
        }

        /// <summary>
        /// 去哪儿验证是否能预约
        /// </summary>
        public IList<Hashtable> QueryTUOrder_Qunar_qly(Hashtable hashtable)
        {
            return this.ExecuteQueryForList<Hashtable>("TUOrderMap.QueryTUOrder_Qunar_qly", hashtable);
        }

        public IList<Hashtable> SearchNormalOrderInfo(Hashtable hashtable)
        {
            return this.ExecuteQueryForList<Hashtable>("TUOrderMap.SearchNormalOrderInfo", hashtable);
        }
    }
}
