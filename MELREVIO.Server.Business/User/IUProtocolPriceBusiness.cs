using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.User;

namespace MELREVIO.Server.Business.User
{
    /// <summary>
    /// Operations on negotiated unit price plans. Each member takes a TUProtocolPrice only. Search
    /// returns typed records, Query returns Hashtable rows, and the writes return bool.
    /// </summary>
    public interface IUProtocolPriceBusiness
    {
         /// <summary>
        /// 根据条件查询协议单位价格计划信息
        /// </summary>
        /// <param name="uAccount"></param>
        /// <returns></returns>
        List<TUProtocolPrice> SearchUProtocolPrice(TUProtocolPrice uProtocolPrice);


       /// <summary>
        /// 根据表名协议单位价格计划信息
       /// </summary>
       /// <param name="uAccount"></param>
       /// <returns></returns>
       IList<Hashtable> QueryUProtocolPrice(TUProtocolPrice uProtocolPrice);

       /// <summary>
       /// 删除协议单位价格计划信息
       /// </summary>
       /// <param name="uProtocolPrice"></param>
       /// <returns></returns>
       bool DeleteUProtocolPrice(TUProtocolPrice uProtocolPrice);

       /// <summary>
       /// 更新协议单位价格计划信息
       /// </summary>
       /// <param name="uProtocolPrice"></param>
       /// <returns></returns>
       bool UpdateUProtocolPrice(TUProtocolPrice uProtocolPrice);

       /// <summary>
       /// 添加协议单位价格计划信息
       /// </summary>
       /// <param name="uProtocolPrice"></param>
       /// <returns></returns> 
        bool SaveUProtocolPrice(TUProtocolPrice uProtocolPrice);
    }
}
