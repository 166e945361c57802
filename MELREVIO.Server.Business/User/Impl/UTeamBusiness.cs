/*
 * Forwards team record operations to the UTeamDao on the inherited DataAccessFacade. Search comes
 * in a plain form and a paged form, the paged one passing its PageUtil on as received, and
 * SelectTUOrderTeam is the only read that returns Hashtable rows.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.Business.User.Impl
{
    public class UTeamBusiness : BusinessDataAccessFacade, IUTeamBusiness
    {
        /// <summary> 团队信息表用户查询</summary> 
        public List<TUTeam> SearchUTeam(TUTeam team)
        {
            return DataAccessFacade.UTeamDao.SearchUTeam(team);
        }

        /// <summary> 团队信息表用户查询(分页)</summary> 
        public List<TUTeam> SearchUTeamPage(TUTeam team, PageUtil pageUtil)
        {
            // No page bounds are checked here; the DAO gets pageUtil exactly as the caller built
            // it.
            return DataAccessFacade.UTeamDao.SearchUTeamPage(team, pageUtil);
        }

        /// <summary> 团队信息表用户删除</summary> 
        public bool DeleteUTeam(TUTeam team)
        {
            return DataAccessFacade.UTeamDao.DeleteUTeam(team);
        }

        /// <summary> 团队信息表编辑</summary>
        public bool UpdateUTeam(TUTeam team)
        {
            return DataAccessFacade.UTeamDao.UpdateUTeam(team);
        }

        /// <summary> 团队信息表增加</summary> 
        public bool SaveUTeam(TUTeam team)
        {
            // The save result is the DAO's boolean, with no retry.
            return DataAccessFacade.UTeamDao.SaveUTeam(team);
        }

        /// <summary>
        /// 查询下单人的团队全称和简称
        /// </summary>
        /// <param name="team"></param>
        /// <returns></returns>
        public IList<System.Collections.Hashtable> SelectTUOrderTeam(TUTeam team)
        {
            return DataAccessFacade.UTeamDao.SelectTUOrderTeam(team);
        }
    }
}
