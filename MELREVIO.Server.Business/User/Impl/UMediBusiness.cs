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
    /// 会员表业务实现
    /// </summary>
    public class UMediBusiness : BusinessDataAccessFacade, IUMediBusiness
    {

        ///<summary>
        /// 查询
        /// </summary>
        /// <param name="uMedi"></param>
        /// <returns>List</returns>
        public List<TUMedi> SearchUMedi(TUMedi uMedi)
        {
            // Passed straight through. No method in this class queues a sync record.
            return DataAccessFacade.UMediDao.SearchUMedi(uMedi);
        }

        ///<summary>
        /// 查询通过电话、姓名
        /// </summary>
        /// <param name="uMedi"></param>
        /// <returns>List</returns>
        public List<TUMedi> SelectTUMediNew(TUMedi uMedi)
        {
            // Runs a separate DAO query from SearchUMedi, so its matching rules can differ.
            return DataAccessFacade.UMediDao.SelectTUMediNew(uMedi);
        }

        ///<summary>
        /// 查询不分页（带分页）
        /// </summary>
        /// <param name="uMedi"></param>
        /// <param name="pageuntil"></param>
        /// <returns>List</returns>
        public List<TUMedi> SearchUMediPage(TUMedi uMedi, PageUtil pageUtil)
        {
            // Paging is done by the DAO through pageUtil; rows come back typed.
            return DataAccessFacade.UMediDao.SearchUMediPage(uMedi, pageUtil);
        }
        ///<summary>
        /// 查询不分页Table
        /// </summary>
        /// <param name="uMedi"></param>
        /// <returns>IList<Hashtable></returns>
        public IList<Hashtable> QueryUMediFeat(TUMedi uMedi)
        {
            // Returns untyped rows from its own DAO query, not the one behind QueryUMedi.
            return DataAccessFacade.UMediDao.QueryUMediFeat(uMedi);
        }

        ///<summary>
        /// 查询不分页Table
        /// </summary>
        /// <param name="uMedi"></param>
        /// <returns>IList<Hashtable></returns>
        public IList<Hashtable> QueryUMedi(TUMedi uMedi)
        {
            // Unpaged. QueryUMediPage is the paged form.
            return DataAccessFacade.UMediDao.QueryUMedi(uMedi);
        }
        ///<summary>
        /// 查询不分页Table
        /// </summary>
        /// <param name="uMedi"></param>
        /// <returns>IList<Hashtable></returns>
        public IList<Hashtable> QuerUMediAccount(TUMedi uMedi)
        {
            // Unpaged. QuerUMediAccountPage is the paged form of the same call.
            return DataAccessFacade.UMediDao.QuerUMediAccount(uMedi);
        }
        ///<summary>
        /// 查询不分页Table
        /// </summary>
        /// <param name="uMedi"></param>
        /// <returns>IList<Hashtable></returns>
        public IList<Hashtable> QuerUMediAccountPage(TUMedi uMedi, PageUtil pageUtil)
        {
            // Paging is done by the DAO through pageUtil.
            return DataAccessFacade.UMediDao.QuerUMediAccountPage(uMedi, pageUtil);
        }

        ///<summary>
        /// 查询不分页Table
        /// </summary>
        /// <param name="uMedi"></param>
        /// <returns>IList<Hashtable></returns>
        public IList<Hashtable> QueryUnitAttcoun(TUMedi uMedi)
        {
            // Unpaged. QueryUnitAttcounPage is the paged form.
            return DataAccessFacade.UMediDao.QueryUnitAttcoun(uMedi);
        }

        ///<summary>
        /// 查询不分查询（带分页）
        /// </summary>
        /// <param name="uMedi"></param>
        /// <param name="pageUtil"></param>
        /// <returns>IList<Hashtable></returns>
        public IList<Hashtable> QueryUnitAttcounPage(TUMedi uMedi, PageUtil pageUtil)
        {
            // Paging is done by the DAO through pageUtil.
            return DataAccessFacade.UMediDao.QueryUnitAttcounPage(uMedi, pageUtil);
        }
        ///<summary>
        /// 查询不分页Table（OTA）
        /// </summary>
        /// <param name="uMedi"></param>
        /// <returns>IList<Hashtable></returns>
        public IList<Hashtable> QueryOTAAttcoun(TUMedi uMedi)
        {
            // Uses its own DAO query, separate from QueryUnitAttcoun, with the same TUMedi
            // criteria type.
            return DataAccessFacade.UMediDao.QueryOTAAttcoun(uMedi);
        }

        ///<summary>
        /// 查询不分页Table（带分页）
        /// </summary>
        /// <param name="uMedi"></param>
        /// <returns>IList<Hashtable></returns>
        public IList<Hashtable> QueryUMediPage(TUMedi uMedi, PageUtil pageUtil)
        {
            // Paging is done by the DAO through pageUtil.
            return DataAccessFacade.UMediDao.QueryUMediPage(uMedi, pageUtil);
        }

        ///<summary>
        /// 删除
        /// </summary>
        /// <param name="uMedi"></param>
        /// <returns>bool</returns>
        public bool DeleteUMedi(TUMedi uMedi)
        {
            // The result comes straight from the DAO.
            return DataAccessFacade.UMediDao.DeleteUMedi(uMedi);
        }

        ///<summary>
        /// 更新
        /// </summary>
        /// <param name="uMedi"></param>
        /// <returns>bool</returns>
        public bool UpdateUMedi(TUMedi uMedi)
        {
            // The result comes straight from the DAO.
            return DataAccessFacade.UMediDao.UpdateUMedi(uMedi);
        }

        ///<summary>
        /// 保存
        /// </summary>
        /// <param name="uMedi"></param>
        /// <returns>bool</returns>
        public bool SaveUMedi(TUMedi uMedi)
        {
            // Saving queues nothing for upload, unlike the member saves.
            return DataAccessFacade.UMediDao.SaveUMedi(uMedi);
        }




    }
}
