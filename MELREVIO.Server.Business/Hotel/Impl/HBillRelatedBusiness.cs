using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;

namespace MELREVIO.Server.Business.Hotel.Impl
{
    /// <summary>
    /// 用于验证数据操作的业务层。
    /// @class HBillRelatedBusiness
    /// @extends BusinessDataAccessFacade、IHBillRelatedBusiness
    /// @date 2012-07-17
    /// </summary>
    public  class HBillRelatedBusiness : BusinessDataAccessFacade, IHBillRelatedBusiness
    {
        /// <summary>
        /// 查询凭证号关联关系列表
        /// </summary>
        /// <param name="hBillRelated"></param>
        /// <returns></returns>
        public List<THBillRelated> SearchHBillRelated(THBillRelated hBillRelated)
        {
            // Returns typed THBillRelated objects. QueryHBillRelated below returns Hashtable rows
            // for the same filter type.
            return DataAccessFacade.HBillRelatedDao.SearchHBillRelated(hBillRelated);
        }

        /// <summary>
        /// 查询单独凭证号关联关系
        /// </summary>
        /// <param name="hBillRelated"></param>
        /// <returns></returns>
        public IList<Hashtable> QueryHBillRelated(THBillRelated hBillRelated)
        {
            // The Hashtable keys and value types come from the DAO query, not from THBillRelated.
            return DataAccessFacade.HBillRelatedDao.QueryHBillRelated(hBillRelated);
        }

        /// <summary>
        /// 删除凭证号关联关系
        /// </summary>
        /// <param name="hBillRelated"></param>
        /// <returns></returns>
        public bool DeleteHBillRelated(THBillRelated hBillRelated)
        {
            // The object is the only argument, so the fields that pick the row to delete must
            // already be filled in.
            return DataAccessFacade.HBillRelatedDao.DeleteHBillRelated(hBillRelated);
        }
        /// <summary>
        /// 修改凭证号关联关系
        /// </summary>
        /// <param name="hBillRelated"></param>
        /// <returns></returns>
        public bool UpdateHBillRelated(THBillRelated hBillRelated)
        {
            // Nothing is checked before the update. The bool is passed back from the DAO
            // unchanged.
            return DataAccessFacade.HBillRelatedDao.UpdateHBillRelated(hBillRelated);
        }

        /// <summary>
        /// 保存一个新的凭证号关联关系
        /// </summary>
        /// <param name="hBillRelated"></param>
        /// <returns></returns>
        public bool SaveHBillRelated(THBillRelated hBillRelated)
        {
            // This layer makes no duplicate check before saving. The DAO's bool is returned as is.
            return DataAccessFacade.HBillRelatedDao.SaveHBillRelated(hBillRelated);
        }

    }
}
