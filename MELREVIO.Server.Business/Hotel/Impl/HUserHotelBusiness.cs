/*
 * Business layer for THUserHotel records, which its docs describe as the hotels an operator may
 * access. Each method passes its argument unchanged to HUserHotelDao through the inherited
 * DataAccessFacade and returns the result as is. The class adds no checks, state or required order
 * of calls.
 */
using System.Collections;
using System.Collections.Generic;
using log4net;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Hotel;
namespace MELREVIO.Server.Business.Hotel.Impl
{
    public class HUserHotelBusiness : BusinessDataAccessFacade, IHUserHotelBusiness
    {
        #region IHUserHotelBusiness 成员
        /// <summary>
        /// 查询操作员的酒店权限
        /// </summary>
        /// <param name="hUserHotel">操作员的酒店权限</param>
        /// <returns>操作员的酒店权限列表</returns>
        public List<THUserHotel> SearchHUserHotel(THUserHotel hUserHotel)
        {
            return DataAccessFacade.HUserHotelDao.SearchHUserHotel(hUserHotel);
        }

        /// <summary>
        /// 分页查询
        /// </summary>
        /// <param name="hUserHotel">条件</param>
        /// <returns>操作员的酒店权限结果集</returns>
        public IList<Hashtable> QueryHUserHotel(THUserHotel hUserHotel)
        {
            // Returns untyped Hashtable rows instead of THUserHotel objects. Although the summary
            // says paged query, no PageUtil is taken, so any paging has to come from the
            // hUserHotel argument or the DAO.
            return DataAccessFacade.HUserHotelDao.QueryHUserHotel(hUserHotel);
        }

        /// <summary>
        /// 根据ID删除
        /// </summary>
        /// <param name="hUserHotel">操作员的酒店权限</param>
        /// <returns>是否成功</returns>
        public bool DeleteHUserHotel(THUserHotel hUserHotel)
        {
            return DataAccessFacade.HUserHotelDao.DeleteHUserHotel(hUserHotel);
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="hUserHotel">操作员的酒店权限</param>
        /// <returns>是否成功</returns>
        public bool UpdateHUserHotel(THUserHotel hUserHotel)
        {
            return DataAccessFacade.HUserHotelDao.UpdateHUserHotel(hUserHotel);
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="hUserHotel">操作员的酒店权限</param>
        /// <returns>是否成功</returns>
        public bool SaveHUserHotel(THUserHotel hUserHotel)
        {
            return DataAccessFacade.HUserHotelDao.SaveHUserHotel(hUserHotel);
        }
        #endregion
    }
}
