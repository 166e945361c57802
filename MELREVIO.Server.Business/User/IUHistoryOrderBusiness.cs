/*
 * Declares the business contract for TUHistoryOrder records. Reads return typed lists or Hashtable
 * rows, two of them taking a Hashtable of criteria. Delete and the _into save each have an
 * overload with extra strings; SaveUHistoryOrder and SaveUHistoryOrder_into are separate calls.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.User;

namespace MELREVIO.Server.Business.User
{
    public interface IUHistoryOrderBusiness
    {
        /// <param name="uHistoryOrder">参数类</param>
        /// <returns>结果集</returns>
        List<TUHistoryOrder> SearchUHistoryOrder(TUHistoryOrder uHistoryOrder);
        /// <summary>
        /// Criteria arrive as a Hashtable rather than a TUHistoryOrder.
        /// </summary>
        IList<Hashtable> QueryUHistoryOrder_qly(Hashtable uHistoryOrder);
        /// <param name="uHistoryOrder">参数类</param>
        /// <returns>结果集</returns>
        IList<Hashtable> QueryUHistoryOrder(TUHistoryOrder uHistoryOrder);
        /// <summary>
        /// 删除历史订单
        /// </summary>
        /// <param name="uHistoryOrder"></param>
        /// <returns></returns>
        bool DeleteUHistoryOrder(TUHistoryOrder uHistoryOrder);

        /// <summary>
        /// Takes u_qlycode and u_hotelcde besides the model; the second name differs from the
        /// hotelcode used elsewhere.
        /// </summary>
        bool DeleteUHistoryOrder(TUHistoryOrder uHistoryOrder, string u_qlycode, string u_hotelcde);

        /// <summary>
        /// 修改历史订单
        /// </summary>
        /// <param name="uHistoryOrder"></param>
        /// <returns></returns>
        bool UpdateUHistoryOrder(TUHistoryOrder uHistoryOrder);

        /// <summary>
        /// 插入订单        
        /// </summary>
        /// <param name="uHistoryOrder"></param>
        /// <returns></returns>
        bool SaveUHistoryOrder(TUHistoryOrder uHistoryOrder);
        /// <summary>
        /// A separate save from SaveUHistoryOrder, also returning a bool.
        /// </summary>
        bool SaveUHistoryOrder_into(TUHistoryOrder uHistoryOrder);

        /// <summary>
        /// Adds u_qlycode, hotelcode and an int u_orderstate to the one-argument _into save.
        /// </summary>
        bool SaveUHistoryOrder_into(TUHistoryOrder uHistoryOrder, string u_qlycode
            , string hotelcode, int u_orderstate);

        /// <summary>
        /// Takes a Hashtable of criteria and returns Hashtable rows.
        /// </summary>
        IList<Hashtable> SearchNormalHistoryOrderInfo(Hashtable hashtable);
    }
}
