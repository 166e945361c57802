/*
 * One-to-one pass-through from the business layer to HEventTargetDao for THEventTarget records.
 * Search returns a typed list, while delete, update and save return the DAO's success flag. Each
 * method forwards its argument untouched through the inherited DataAccessFacade, so behaviour on
 * null, missing fields or duplicates is whatever the DAO does.
 */
using System.Collections.Generic;
using log4net;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.NewModel.Hotel;
namespace MELREVIO.Server.Business.Hotel.Impl
{
    /// <summary>
    /// Holds no fields of its own; each call only uses the inherited DataAccessFacade to reach the
    /// DAO.
    /// </summary>
    public class HEventTargetBusiness : BusinessDataAccessFacade, IHEventTargetBusiness
    {
        #region IHEventTargetBusiness 成员
        /// <summary>
        /// 查询活动对象
        /// </summary>
        /// <param name="THEventTarget">活动对象</param>
        /// <returns>活动对象列表</returns>
        public List<THEventTarget> SearchTHEventTarget(THEventTarget THEventTarget)
        {
            return DataAccessFacade.HEventTargetDao.SearchTHEventTarget(THEventTarget);
        }

        /// <summary>
        /// 根据ID删除
        /// </summary>
        /// <param name="THEventTarget">活动对象</param>
        /// <returns>是否成功</returns>
        public bool DeleteTHEventTarget(THEventTarget THEventTarget)
        {
            return DataAccessFacade.HEventTargetDao.DeleteTHEventTarget(THEventTarget);
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="THEventTarget">活动对象</param>
        /// <returns>是否成功</returns>
        public bool UpdateTHEventTarget(THEventTarget THEventTarget)
        {
            return DataAccessFacade.HEventTargetDao.UpdateTHEventTarget(THEventTarget);
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="THEventTarget">活动对象</param>
        /// <returns>是否成功</returns>
        public bool SaveTHEventTarget(THEventTarget THEventTarget)
        {
            return DataAccessFacade.HEventTargetDao.SaveTHEventTarget(THEventTarget);
        }
        #endregion
    }
}
