/*
 * Declares data-access operations for orders. The search methods return typed TUOrder lists, the
 * query and info lookups return Hashtable rows, and delete, update and save return bool. Only
 * QueryUOrder is paged through PageUtil. The _qly, Qunar and normal-order lookups take a raw
 * Hashtable of criteria.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;
using System.Collections;

namespace MELREVIO.Server.DataAccess.User
{
    public interface IUOrderDao
    {
        IList<Hashtable> SearchAllOrderRela(TUOrder uOrder);

        List<TUOrder> SearchUOrder(TUOrder uOrder);

        /// <summary>
        /// The PageUtil carries the paging for this query; no other order lookup here takes one.
        /// </summary>
        IList<Hashtable> QueryUOrder(TUOrder uOrder, PageUtil pageUtil);

        bool DeleteUOrder(TUOrder uOrder);

        /// <summary>
        /// A separate update from UpdateUOrder; both take the whole TUOrder and return a bool.
        /// </summary>
        bool UpdateUOrderGuest(TUOrder uOrder);
        bool UpdateUOrder(TUOrder uOrder);

        bool SaveUOrder(TUOrder uOrder);

        IList<Hashtable> SearchOrderByOrderRela(TUOrder uOrder); 

        IList<Hashtable> SearchOrderInfo(TUOrder uOrder);

        IList<Hashtable> QueryTUOrder_qly(Hashtable hashtable);
        /// <summary>
        /// 获取订单主表中的数据
        /// </summary>
        /// <param name="uOrder"></param>
        /// <returns></returns>
        List<TUOrder> SearchSingleUOrder(TUOrder uOrder);
        /// <summary>
        /// 查询去哪儿的订单信息
        /// </summary>
        /// <param name="hashtable"></param>
        /// <returns></returns>
        IList<Hashtable> QueryTUOrder_Qunar_qly(Hashtable hashtable);

        IList<Hashtable> SearchNormalOrderInfo(Hashtable hashtable);
    }
}
