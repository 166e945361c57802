using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Sms;

namespace MELREVIO.Server.DataAccess.Sms
{
    /// <summary>
    /// Data access for TSField records. The same entity is the query filter and the record for
    /// delete, update and save.
    /// </summary>
    public interface ISFieldDao
    {
        /// <summary>
        ///  短信字段List查询
        /// </summary>
        /// <param name="sField"></param>
        /// <returns></returns>
        List<TSField> SearchSField(TSField sField);

        /// <summary>
        /// 短信字段Hashtable查询
        /// </summary>
        /// <param name="sField"></param>
        /// <returns></returns>
        IList<Hashtable> QuerySField(TSField sField);

        /// <summary>
        /// 删除
        /// </summary>
        bool DeleteSField(TSField sField);

        /// <summary>
        /// 修改
        /// </summary>
        bool UpdateSField(TSField sField);

        /// <summary>
        /// 保存
        /// </summary>
        bool SaveSField(TSField sField);
    }
}
