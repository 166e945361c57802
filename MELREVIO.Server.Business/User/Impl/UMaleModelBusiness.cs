using System.Web;
using System.Collections;
using System.Collections.Generic;
using log4net;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Business.User.Impl;
using MELREVIO.Server.Common;

namespace MELREVIO.Server.Business.User.Impl
{
	/// <summary>
	/// 会员模式业务实现
	/// </summary>
	public class UMaleModelBusiness : BusinessDataAccessFacade, IUMaleModelBusiness
	{

        ///<summary>
		/// 查询
		/// </summary>
		/// <param name="uMaleModel"></param>
		/// <returns>List</returns>
		public List<TUMaleModel> SearchUMaleModel(TUMaleModel uMaleModel)
		{
            // Passed straight through. No method in this class queues a sync record.
            return DataAccessFacade.UMaleModelDao.SearchUMaleModel(uMaleModel);
		}

        ///<summary>
        /// 查询不分页Table
        /// </summary>
        /// <param name="uMaleModel"></param>
        /// <returns>IList<Hashtable></returns>
        public IList<Hashtable> QueryUMaleModel(TUMaleModel uMaleModel)
        {
            // Returns Hashtable rows instead of TUMaleModel objects.
            return DataAccessFacade.UMaleModelDao.QueryUMaleModel(uMaleModel);
        }


         ///<summary>
		/// 删除
		/// </summary>
		/// <param name="uMaleModel"></param>
		/// <returns>bool</returns>
		public bool DeleteUMaleModel(TUMaleModel uMaleModel)
		{
            // The result comes straight from the DAO.
            return DataAccessFacade.UMaleModelDao.DeleteUMaleModel(uMaleModel);
		}

        ///<summary>
		/// 更新
		/// </summary>
		/// <param name="uMaleModel"></param>
		/// <returns>bool</returns>
		public bool UpdateUMaleModel(TUMaleModel uMaleModel)
		{
            // The result comes straight from the DAO.
            return DataAccessFacade.UMaleModelDao.UpdateUMaleModel(uMaleModel);
		}

        ///<summary>
        /// 保存
        /// </summary>
        /// <param name="uMaleModel"></param>
        /// <returns>bool</returns>
        public bool SaveUMaleModel(TUMaleModel uMaleModel)
        {
            // Saving queues nothing for upload, unlike the member saves.
            return DataAccessFacade.UMaleModelDao.SaveUMaleModel(uMaleModel);
        }

       

     
	}
}
