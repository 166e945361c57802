using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Sms;

namespace MELREVIO.Server.DataAccess.Sms
{
    /// <summary>
    /// Data access for TSTemplet records. Both queries take a TSTemplet filter. Delete, update and
    /// save each return a bool.
    /// </summary>
    public interface ISTempletDao
    {
       
        /// <summary>
        ///  短信模板List查询
        /// </summary>
        /// <param name="sTemplet"></param>
        /// <returns></returns>
        List<TSTemplet> SearchSTemplet(TSTemplet sTemplet);

        /// <summary>
        /// 短信模板Hashtable查询
        /// </summary>
        /// <param name="sTemplet"></param>
        /// <returns></returns>
        IList<Hashtable> QuerySTemplet(TSTemplet sTemplet);

        /// <summary>
        /// 删除
        /// </summary>
        bool DeleteSTemplet(TSTemplet sTemplet);

        /// <summary>
        /// 修改
        /// </summary>
        bool UpdateSTemplet(TSTemplet sTemplet);

        /// <summary>
        /// 保存
        /// </summary>
        bool SaveSTemplet(TSTemplet sTemplet);
    }
}
