using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Sms;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.DataAccess.Sms
{
    /// <summary>
    /// Data access for TSQueue records. The only typed search requires a PageUtil, so there is no
    /// unpaged typed list. Writes return bool.
    /// </summary>
    public interface ISQueueDao
    {
       
        /// <summary>
        /// 短信队列List查询
        /// </summary>
        /// <param name="sFieldvalue"></param>
        /// <returns></returns>
        IList<TSQueue> SearchSQueue(TSQueue sQueue, PageUtil pageUtil);

        /// <summary>
        /// 短信队列Hashtable查询
        /// </summary>
        /// <param name="sField"></param>
        /// <returns></returns>
        IList<Hashtable> QuerySQueue(TSQueue sQueue);

        /// <summary>
        /// 删除
        /// </summary>
        bool DeleteSQueue(TSQueue sQueue);

        /// <summary>
        /// 修改
        /// </summary>
        bool UpdateSQueue(TSQueue sQueue);

        /// <summary>
        /// 保存
        /// </summary>
        bool SaveSQueue(TSQueue sQueue);
    }
}
