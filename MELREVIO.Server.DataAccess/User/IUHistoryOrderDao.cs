using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.User;

namespace MELREVIO.Server.DataAccess.User
{
    /// <summary>
    /// Data access for TUHistoryOrder records. QueryUHistoryOrder_qly and
    /// SearchNormalHistoryOrderInfo take untyped Hashtable filters with unchecked keys.
    /// SaveUHistoryOrder_into is a separate save from SaveUHistoryOrder, and both return bool.
    /// </summary>
    public interface IUHistoryOrderDao
    {
        /// <summary>
        ///  历史订单List查询
        /// </summary>
        /// <param name="uHistoryOrder"></param>
        /// <returns></returns>
        List<TUHistoryOrder> SearchUHistoryOrder(TUHistoryOrder uHistoryOrder);

        /// <summary>
        /// 历史订单Hashtable查询
        /// </summary>
        /// <param name="uHistoryOrder"></param>
        /// <returns></returns>
        IList<Hashtable> QueryUHistoryOrder(TUHistoryOrder uHistoryOrder);

        /// <summary>
        /// 历史订单Hashtable查询
        /// </summary>
        /// <param name="uHistoryOrder"></param>
        /// <returns></returns>
        IList<Hashtable> QueryUHistoryOrder_qly(Hashtable uHistoryOrder);

        /// <summary>
        /// 删除
        /// </summary>
        bool DeleteUHistoryOrder(TUHistoryOrder uHistoryOrder);

        /// <summary>
        /// 修改
        /// </summary>
        bool UpdateUHistoryOrder(TUHistoryOrder uHistoryOrder);

        /// <summary>
        /// 保存
        /// </summary>
        bool SaveUHistoryOrder(TUHistoryOrder uHistoryOrder);


        /// <summary>
        /// 保存  将订单客人记录插入到历史表
        /// </summary>
        bool SaveUHistoryOrder_into(TUHistoryOrder uHistoryOrder);

        /// <summary>
        /// 历史常规退房退款报表
        /// </summary>
        /// <param name="hashtable"></param>
        /// <returns></returns>
        IList<Hashtable> SearchNormalHistoryOrderInfo(Hashtable hashtable);
    }
}
