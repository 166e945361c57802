using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.User;

namespace MELREVIO.Server.DataAccess.User
{
    /// <summary>
    /// Data access for TULeaseManger records. The same entity is the query filter and the record
    /// for delete, update and save.
    /// </summary>
    public interface IULeaseMangerDao
    {
        /// <summary>
        ///  租赁管理表List查询
        /// </summary>
        /// <param name="uLeaseManger"></param>
        /// <returns></returns>
        List<TULeaseManger> SearchULeaseManger(TULeaseManger uLeaseManger);

        /// <summary>
        /// 租赁管理表Hashtable查询
        /// </summary>
        /// <param name="uLeaseManger"></param>
        /// <returns></returns>
        IList<Hashtable> QueryULeaseManger(TULeaseManger uLeaseManger);

        /// <summary>
        /// 删除
        /// </summary>
        bool DeleteULeaseManger(TULeaseManger uLeaseManger);

        /// <summary>
        /// 修改
        /// </summary>
        bool UpdateULeaseManger(TULeaseManger uLeaseManger);

        /// <summary>
        /// 保存
        /// </summary>
        bool SaveULeaseManger(TULeaseManger uLeaseManger);
    }
}
