using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Sms;

namespace MELREVIO.Server.DataAccess.Sms
{
    /// <summary>
    /// Data access for TSTempletcontent records. Search gives typed entities and Query gives
    /// Hashtable rows, both filtered by one TSTempletcontent. Writes return bool.
    /// </summary>
    public interface IStempletContentDao
    {
      
        /// <summary>
        ///  模板内容List查询
        /// </summary>
        /// <param name="sTempletcontent"></param>
        /// <returns></returns>
        List<TSTempletcontent> SearchSTempletContent(TSTempletcontent sTempletcontent);

        /// <summary>
        /// 模板内容Hashtable查询
        /// </summary>
        /// <param name="sTempletcontent"></param>
        /// <returns></returns>
        IList<Hashtable> QuerySTempletContent(TSTempletcontent sTempletcontent);

        /// <summary>
        /// 删除
        /// </summary>
        bool DeleteSTempletContent(TSTempletcontent sTempletcontent);

        /// <summary>
        /// 修改
        /// </summary>
        bool UpdateSTempletContent(TSTempletcontent sTempletcontent);

        /// <summary>
        /// 保存
        /// </summary>
        bool SaveSTempletContent(TSTempletcontent sTempletcontent);
    }
}
