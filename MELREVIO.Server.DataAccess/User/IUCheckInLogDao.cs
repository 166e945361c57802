using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.DataAccess.User
{
    /// <summary>
    /// 入住记录数据库操作接口
    /// </summary>
    public interface IUCheckInLogDao
    {
        #region 实现方法信息
        /// <summary>
        /// 查询入住记录信息
        /// </summary>
        /// <param name="uCheckInLog">入住记录实体</param>
        /// <param name="pageUtil">分页实体</param>
        /// <returns>返回入住记录集合信息</returns>
        List<TUCheckInLog> SearchUCheckInLog(TUCheckInLog uCheckInLog, PageUtil pageUtil);

        /// <summary>
        /// 查询入住记录信息
        /// </summary>
        /// <param name="uCheckInLog">入住记录实体</param>
        /// <returns>返回入住记录集合信息</returns>
        IList<Hashtable> QueryUCheckInLog(TUCheckInLog uCheckInLog);

        /// <summary>
        /// 删除入住记录
        /// </summary>
        /// <param name="uCheckInLog">入住记录实体</param>
        /// <returns>返回布尔值，true：删除成功，false：删除失败</returns>
        bool DeleteUCheckInLog(TUCheckInLog uCheckInLog);

        /// <summary>
        /// 修改入住记录
        /// </summary>
        /// <param name="uCheckInLog">入住记录实体</param>
        /// <returns>返回布尔值，true：修改成功，false：修改失败</returns>
        bool UpdateUCheckInLog(TUCheckInLog uCheckInLog);

        /// <summary>
        /// 保存入住记录
        /// </summary>
        /// <param name="uCheckInLog">入住记录实体</param>
        /// <returns>返回布尔值，true：保存成功，false：保存失败</returns>
        bool SaveUCheckInLog(TUCheckInLog uCheckInLog);
        #endregion
    }
}
