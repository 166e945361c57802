using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.User;

namespace MELREVIO.Server.Business.User
{
   /// <summary>
   /// Wake-up service operations. Each member takes only a TUWakeService. Search returns typed
   /// records, Query returns Hashtable rows, and the writes return bool.
   /// </summary>
   public interface IUWakeServiceBusiness
    {
       /// <summary>
        /// 根据条件查询叫醒服务信息
       /// </summary>
       /// <param name="uWakeService"></param>
       /// <returns></returns>
       List<TUWakeService> SearchUWakeService(TUWakeService uWakeService);

  
       /// <summary>
        /// 根据表名查询叫醒服务信息
       /// </summary>
       /// <param name="uWakeService"></param>
       /// <returns></returns>
       IList<Hashtable> QueryUWakeService(TUWakeService uWakeService);

       /// <summary>
        /// 删除叫醒服务信息
       /// </summary>
       /// <param name="uWakeService"></param>
       /// <returns></returns>
       bool DeleteUWakeService(TUWakeService uWakeService);

       /// <summary>
        /// 更新叫醒服务信息
       /// </summary>
       /// <param name="uWakeService"></param>
       /// <returns></returns>
       bool UpdateUWakeService(TUWakeService uWakeService);

       /// <summary>
        /// 添加叫醒服务信息
       /// </summary>
       /// <param name="uWakeService"></param>
       /// <returns></returns> 
       bool SaveUWakeService(TUWakeService uWakeService);
    }
}
