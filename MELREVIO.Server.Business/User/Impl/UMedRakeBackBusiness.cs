/*
 * Passes rake-back requests through to DataAccessFacade.UMedRakeBackDao. The typed searches take a
 * TUMedRakeBack filter and return entities, while the two Query methods take a Hashtable of
 * conditions and return Hashtable rows. Each of the two kinds comes in a plain form and a PageUtil
 * form. Delete, update and save return the DAO's bool unchanged, with no extra steps.
 */
using System.Web;
using System.Collections;
using System.Collections.Generic;
using log4net;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Business.User.Impl;
using MELREVIO.Server.Common;
using MELREVIO.Server.Models.Utils;
namespace MELREVIO.Server.Business.User.Impl
{
	/// <summary>
	/// 会员返点表业务实现
	/// </summary>
	public class UMedRakeBackBusiness : BusinessDataAccessFacade, IUMedRakeBackBusiness
	{

        ///<summary>
		/// 查询
		/// </summary>
		/// <param name="uMedRakeBack"></param>
		/// <returns>List</returns>
		public List<TUMedRakeBack> SearchUMedRakeBack(TUMedRakeBack uMedRakeBack)
		{
            return DataAccessFacade.UMedRakeBackDao.SearchUMedRakeBack(uMedRakeBack);
		}

        ///<summary>
        /// 查询不分页Table
        /// </summary>
        /// <param name="uMedRakeBack"></param>
        /// <returns>IList<Hashtable></returns>
        public IList<Hashtable> QueryUMedRakeBack(Hashtable hasTable)
        {
            // Unlike the entity-based methods here, the filter is a Hashtable, so the keys it must
            // hold are set by the DAO's query, not by an entity type.
            return DataAccessFacade.UMedRakeBackDao.QueryUMedRakeBack(hasTable);
        }

         ///<summary>
		/// 删除
		/// </summary>
		/// <param name="uMedRakeBack"></param>
		/// <returns>bool</returns>
		public bool DeleteUMedRakeBack(TUMedRakeBack uMedRakeBack)
		{
            return DataAccessFacade.UMedRakeBackDao.DeleteUMedRakeBack(uMedRakeBack);
		}

        ///<summary>
		/// 更新
		/// </summary>
		/// <param name="uMedRakeBack"></param>
		/// <returns>bool</returns>
		public bool UpdateUMedRakeBack(TUMedRakeBack uMedRakeBack)
		{
            return DataAccessFacade.UMedRakeBackDao.UpdateUMedRakeBack(uMedRakeBack);
		}

        ///<summary>
        /// 保存
        /// </summary>
        /// <param name="uMedRakeBack"></param>
        /// <returns>bool</returns>
        public bool SaveUMedRakeBack(TUMedRakeBack uMedRakeBack)
        {
            return DataAccessFacade.UMedRakeBackDao.SaveUMedRakeBack(uMedRakeBack);
        }
        ///<summary>
        /// 查询不分页（带分页）
        /// </summary>
        /// <param name="uMedi"></param>
        /// <param name="pageuntil"></param>
        /// <returns>List</returns>
        public List<TUMedRakeBack> SearchUMedRakeBackPage(TUMedRakeBack uMedRakeBack, PageUtil pageUtil)
        {
            // Paged form of SearchUMedRakeBack; the PageUtil goes to the DAO as given, and this
            // method neither reads nor changes it.
            return DataAccessFacade.UMedRakeBackDao.SearchUMedRakeBackPage(uMedRakeBack, pageUtil);
        }

        ///<summary>
        /// 查询不分页Table
        /// </summary>
        /// <param name="uMedi"></param>
        /// <returns>IList<Hashtable></returns>
        public IList<Hashtable> QueryUMedRakeBackPage(Hashtable hasTable, PageUtil pageUtil)
        {
            // Paged form of QueryUMedRakeBack, using the same Hashtable filter and the same
            // pass-through of PageUtil.
            return DataAccessFacade.UMedRakeBackDao.QueryUMedRakeBackPage(hasTable, pageUtil);
        }
    
     
	}
}
