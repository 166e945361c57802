using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.User;

namespace MELREVIO.Server.Business.User
{
    /// <summary>
    /// Negotiated unit media type operations. Each member takes only a TUUnitMediType. Search
    /// returns typed records, Query returns Hashtable rows, and the writes return bool.
    /// </summary>
    public interface IUUnitMediTypeBusiness
    {
       /// <summary>
        /// 根据条件查询协议单位媒体类型信息
       /// </summary>
       /// <param name="uUnitMediType"></param>
       /// <returns></returns>
      List<TUUnitMediType> SearchUUnitMediType(TUUnitMediType uUnitMediType);

    
       /// <summary>
        /// 根据表名查询协议单位媒体类型信息
       /// </summary>
       /// <param name="uUnitMediType"></param>
       /// <returns></returns>
       IList<Hashtable> QueryUUnitMediType(TUUnitMediType uUnitMediType);

       /// <summary>
        /// 删除协议单位媒体类型信息
       /// </summary>
       /// <param name="uUnitMediType"></param>
       /// <returns></returns>
       bool DeleteUUnitMediType(TUUnitMediType uUnitMediType);

       /// <summary>
        /// 更新协议单位媒体类型信息
       /// </summary>
       /// <param name="uUnitMediType"></param>
       /// <returns></returns>
       bool UpdateUUnitMediType(TUUnitMediType uUnitMediType);

       /// <summary>
        /// 添加协议单位媒体类型信息
       /// </summary>
       /// <param name="uUnitMediType"></param>
       /// <returns></returns> 
       bool SaveUUnitMediType(TUUnitMediType uUnitMediType);
    }
}
