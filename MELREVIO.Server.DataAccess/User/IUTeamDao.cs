using System.Collections.Generic;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;
using System.Collections;

namespace MELREVIO.Server.DataAccess.User
{
    /// <summary>
    /// (user_t_team)接口类
    /// </summary>
    public interface IUTeamDao
    {
        /// <summary>
        /// 查找user_t_team
        /// </summary>
        /// <param name="team">搜索条件</param>
        /// <returns>实体列表</returns>
        List<TUTeam> SearchUTeam(TUTeam team);

        /// <summary>
        /// Paged counterpart of SearchUTeam. It takes a PageUtil alongside the same filter entity.
        /// </summary>
        List<TUTeam> SearchUTeamPage(TUTeam team, PageUtil pageUtil);

        /// <summary>
        /// 删除指定实体
        /// </summary>
        /// <param name="team">搜索条件</param>
        /// <returns></returns>
        bool DeleteUTeam(TUTeam team);

        /// <summary>
        /// 更新user_t_team
        /// </summary>
        /// <param name="team">搜索条件</param>
        /// <returns></returns>
        bool UpdateUTeam(TUTeam team);

        /// <summary>
        /// 保存user_t_team
        /// </summary>
        /// <param name="team">搜索条件</param>
        /// <returns></returns>
        bool SaveUTeam(TUTeam team);

        /// <summary>
        /// Takes a TUTeam but returns untyped Hashtable rows, so callers read the columns by key.
        /// </summary>
        IList<Hashtable> SelectTUOrderTeam(TUTeam team);
    }
}
