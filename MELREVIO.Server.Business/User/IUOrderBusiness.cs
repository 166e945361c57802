using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.User;

namespace MELREVIO.Server.Business.User
{
    /// <summary>
    /// Order operations. The single-argument members take a TUOrder as the record or the search
    /// condition; the region below adds overloads with two extra strings.
    /// </summary>
    public interface IUOrderBusiness
    {
        /// <summary>
        /// 根据条件查询订单联系信息
        /// </summary>
        /// <param name="u_order"></param>
        /// <returns></returns>    
        IList<Hashtable> SearchAllOrderRela(TUOrder uOrder);

        /// <summary>
        /// 根据条件查询订单信息
        /// </summary>
        /// <param name="u_order"></param>
        /// <returns></returns>      
        List<TUOrder> SearchUOrder(TUOrder uOrder);

        /// <summary>
        /// 查询客房状态及出租率
        /// </summary>
        /// <param name="u_order"></param>
        /// <returns></returns>     
        IList<Hashtable> QueryUOrder(TUOrder uOrder, PageUtil pageUtil);

        /// <summary>
        /// 根据条件删除订单信息
        /// </summary>
        /// <param name="u_order"></param>
        /// <returns></returns>     
        bool DeleteUOrder(TUOrder uOrder);
        
        /// <summary>
        /// 根据订单号和预订姓名更新订单信息
        /// </summary>
        /// <param name="u_order"></param>
        /// <returns></returns>
        bool UpdateUOrder(TUOrder uOrder);

        /// <summary>
        /// 根据当前两间客人信息更新订单信息
        /// </summary>
        /// <param name="u_order"></param>
        /// <returns></returns>
        bool UpdateUOrderGuest(TUOrder uOrder);
        
        /// <summary>
        /// 添加订单信息
        /// </summary>
        /// <param name="u_order"></param>
        /// <returns></returns>    
        bool SaveUOrder(TUOrder uOrder);

        /// <summary>
        /// 根据预订人卡号查询订单信息
        /// </summary>
        /// <param name="u_order"></param>
        /// <returns></returns>
        IList<Hashtable> SearchOrderByOrderRela(TUOrder uOrder);

        /// <summary>
        /// 根据条件查询订单用户信息
        /// </summary>
        /// <param name="u_order"></param>
        /// <returns></returns>
        IList<Hashtable> SearchOrderInfo(TUOrder uOrder);

        #region 根据获取的数据库名进行操作

        /// <summary>
        /// Overload that also takes u_qlycode and hotelcode. Because it shares its name with the
        /// one-argument SaveUOrder, a call that passes only the order binds to the other method.
        /// </summary>
        bool SaveUOrder(TUOrder uOrder, string u_qlycode, string hotelcode);

        /// <summary>
        /// Unlike its neighbours, this method has no one-argument form.
        /// </summary>
        bool UpdateUOrder_offline(TUOrder uOrder, string u_qlycode, string hotelcode);

        bool UpdateUOrder(TUOrder uOrder, string u_qlycode, string hotelcode);

        /// <summary>
        /// Like the other overloads here, this adds the u_qlycode and hotelcode strings after the
        /// entity.
        /// </summary>
        bool DeleteUOrder(TUOrder uOrder, string u_qlycode, string hotelcode);

        /// <summary>
        /// 根据条件查询订单信息
        /// </summary>
        /// <param name="u_order"></param>
        /// <returns></returns>      
        List<TUOrder> SearchSingleUOrder(TUOrder uOrder);

        /// <summary>
        /// Three-argument counterpart of UpdateUOrderGuest. Overload resolution picks between the
        /// two by argument count alone.
        /// </summary>
        bool UpdateUOrderGuest(TUOrder uOrder, string u_qlycode, string hotelcode);

        //自助入住专用
        IList<Hashtable> SearchNormalOrderInfo(Hashtable hashTable);

        #endregion

    }
}
