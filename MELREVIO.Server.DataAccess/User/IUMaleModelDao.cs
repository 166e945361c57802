using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.User;

namespace MELREVIO.Server.DataAccess.User
{
    /// <summary>
    /// Data access for TUMaleModel records. Search returns typed entities and Query returns
    /// Hashtable rows. Writes return bool.
    /// </summary>
    public interface IUMaleModelDao
    {
        /// <summary>
        ///  男性统一模块List查询
        /// </summary>
        /// <param name="uMaleModel"></param>
        /// <returns></returns>
        List<TUMaleModel> SearchUMaleModel(TUMaleModel uMaleModel);

        /// <summary>
        /// 男性统一模块Hashtable查询
        /// </summary>
        /// <param name="uMaleModel"></param>
        /// <returns></returns>
        IList<Hashtable> QueryUMaleModel(TUMaleModel uMaleModel);

        /// <summary>
        /// 删除
        /// </summary>
        bool DeleteUMaleModel(TUMaleModel uMaleModel);

        /// <summary>
        /// 修改
        /// </summary>
        bool UpdateUMaleModel(TUMaleModel uMaleModel);

        /// <summary>
        /// 保存
        /// </summary>
        bool SaveUMaleModel(TUMaleModel uMaleModel);
    }
}
