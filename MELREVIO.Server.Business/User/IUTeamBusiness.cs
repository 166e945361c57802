using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.User;

namespace MELREVIO.Server.Business.User
{
    /// <summary>
    /// Team operations on TUTeam. Search comes in a plain and a PageUtil form.
    /// </summary>
    public interface IUTeamBusiness
    {
         /// <summary>
        /// 根据条件查询团队信息
        /// </summary>
        /// <param name="uAccount"></param>
        /// <returns></returns>
        List<TUTeam> SearchUTeam(TUTeam team);

        /// <summary>
        /// Paged form returning typed TUTeam records.
        /// </summary>
        List<TUTeam> SearchUTeamPage(TUTeam team, PageUtil pageUtil);

        /// <summary>
        /// 删除餐带登记/团队信息
        /// </summary>
        /// <param name="uAccount"></param>
        /// <returns></returns>
        bool DeleteUTeam(TUTeam team);

        /// <summary>
        /// 更新团队信息
        /// </summary>
        /// <param name="uAccount"></param>
        /// <returns></returns>
        bool UpdateUTeam(TUTeam team);

        /// <summary>
        /// 添加团队信息
        /// </summary>
        /// <param name="uAccount"></param>
        /// <returns></returns> 
        bool SaveUTeam(TUTeam team);

        /// <summary>
        /// Returns Hashtable rows, not TUTeam.
        /// </summary>
        IList<Hashtable> SelectTUOrderTeam(TUTeam team);
    }
}
