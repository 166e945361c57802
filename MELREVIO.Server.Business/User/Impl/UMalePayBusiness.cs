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
	/// 会员账户账单业务实现
	/// </summary>
	public class UMalePayBusiness : BusinessDataAccessFacade, IUMalePayBusiness
	{

        ///<summary>
		/// 查询
		/// </summary>
		/// <param name="uMalePay"></param>
		/// <returns>List</returns>
		public List<TUMalePay> SearchUMalePay(TUMalePay uMalePay)
		{
            // Passed straight through. No method in this class queues a sync record.
            return DataAccessFacade.UMalePayDao.SearchUMalePay(uMalePay);
		}

        ///<summary>
        /// 查询不分页Table
        /// </summary>
        /// <param name="uMalePay"></param>
        /// <returns>IList<Hashtable></returns>
        public IList<Hashtable> QueryUMalePay(TUMalePay uMalePay)
        {
            // Returns Hashtable rows instead of TUMalePay objects.
            return DataAccessFacade.UMalePayDao.QueryUMalePay(uMalePay);
        }


         ///<summary>
		/// 删除
		/// </summary>
		/// <param name="uMalePay"></param>
		/// <returns>bool</returns>
		public bool DeleteUMalePay(TUMalePay uMalePay)
		{
            // The result comes straight from the DAO.
            return DataAccessFacade.UMalePayDao.DeleteUMalePay(uMalePay);
		}

        ///<summary>
		/// 更新
		/// </summary>
		/// <param name="uMalePay"></param>
		/// <returns>bool</returns>
		public bool UpdateUMalePay(TUMalePay uMalePay)
		{
            // The result comes straight from the DAO.
            return DataAccessFacade.UMalePayDao.UpdateUMalePay(uMalePay);
		}

        ///<summary>
        /// 保存
        /// </summary>
        /// <param name="uMalePay"></param>
        /// <returns>bool</returns>
        public bool SaveUMalePay(TUMalePay uMalePay)
        {
            // Saving queues nothing for upload, unlike the member saves.
            return DataAccessFacade.UMalePayDao.SaveUMalePay(uMalePay);
        }

       

     
	}
}
