/*
 * Forwards member-type requests to DataAccessFacade.UMemberTypeDao and returns each result
 * unchanged, with no checks or upload records. The entity-based search, query, delete, update and
 * save sit beside three *_qly lookups that take a Hashtable of conditions and return
 * List<Hashtable>. UpdateMemberTypeByLink is a separate update path.
 */
using System.Web;
using System.Collections;
using System.Collections.Generic;

using MELREVIO.Server.Models.User;
using MELREVIO.Server.Business.User.Impl;
using MELREVIO.Server.Common;

namespace MELREVIO.Server.Business.User.Impl
{
	/// <summary>
	/// 会员类型业务实现
	/// </summary>
	public class UMemberTypeBusiness : BusinessDataAccessFacade, IUMemberTypeBusiness
	{
        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="uMemberType"></param>
        /// <param name="noid">为空查会员类型，有值查跳级会员类型</param>
        /// <returns>List</returns>
        public List<TUMemberType> SearchUMemberType(TUMemberType uMemberType, string noid = null)
        {
            // noid defaults to null and reaches the DAO unchanged, so calls that omit it and calls
            // that pass null query the same way.
            return DataAccessFacade.UMemberTypeDao.SearchUMemberType(uMemberType, noid);
        }
        
     
		///<summary>
		/// 查询不分页Table
		/// </summary>
		/// <param name="uMemberType"></param>
		/// <returns>IList<Hashtable></returns>
		public IList<Hashtable> QueryUMemberType(TUMemberType uMemberType)
		{
            return DataAccessFacade.UMemberTypeDao.QueryUMemberType(uMemberType);
		}


		///<summary>
		/// 删除
		/// </summary>
		/// <param name="uMemberType"></param>
		/// <returns>bool</returns>
		public bool DeleteUMemberType(TUMemberType uMemberType)
		{
            // Returns the DAO's bool directly; nothing is searched or uploaded around the delete.
            return DataAccessFacade.UMemberTypeDao.DeleteUMemberType(uMemberType);
		}

		///<summary>
		/// 更新
		/// </summary>
		/// <param name="uMemberType"></param>
		/// <returns>bool</returns>
		public bool UpdateUMemberType(TUMemberType uMemberType)
		{
		    return DataAccessFacade.UMemberTypeDao.UpdateUMemberType(uMemberType);
	    }

        ///<summary>
        /// 保存
        /// </summary>
        /// <param name="uMemberType"></param>
        /// <returns>bool</returns>
		public bool SaveUMemberType(TUMemberType uMemberType)
		{
            return DataAccessFacade.UMemberTypeDao.SaveUMemberType(uMemberType);

        }
        ///<summary>
        /// 查询会员类型明细
        /// </summary>
        /// <param name="hashtable"></param>
        /// <returns>List</returns>
        public List<Hashtable> SelectTUMemberType_qly(Hashtable hashtable)
        {
            // Returns List<Hashtable> rather than the IList<Hashtable> of QueryUMemberType; the
            // rows come straight from the DAO.
            return DataAccessFacade.UMemberTypeDao.SelectTUMemberType_qly(hashtable);
        }

          ///<summary>
        /// 查询钟点房类型
        /// </summary>
        /// <param name="hashtable"></param>
        /// <returns>List</returns>
        public List<Hashtable> SelectTRHourRoomPrice_qly(Hashtable hashtable)
        {
            // Same Hashtable-in, List<Hashtable>-out shape; these rows also come from
            // UMemberTypeDao.
            return DataAccessFacade.UMemberTypeDao.SelectTRHourRoomPrice_qly(hashtable);
        }

         ///<summary>
        /// 查询特殊房类型
        /// </summary>
        /// <param name="hashtable"></param>
        /// <returns>List</returns>
        public List<Hashtable> SelectTRSpecialRoomPrice_qly(Hashtable hashtable)
        {
            // Same shape again, also served by UMemberTypeDao.
            return DataAccessFacade.UMemberTypeDao.SelectTRSpecialRoomPrice_qly(hashtable);
        }

        public bool UpdateMemberTypeByLink(TUMemberType membertype)
        {
            // A second update path beside UpdateUMemberType. Which rows it changes is decided by
            // the DAO's UpdateMemberTypeByLink, and its bool is returned as is.
            return DataAccessFacade.UMemberTypeDao.UpdateMemberTypeByLink(membertype);
	    }

  



	}
}
