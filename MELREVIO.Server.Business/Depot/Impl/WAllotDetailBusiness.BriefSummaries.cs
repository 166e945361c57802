/*
 * Exposes transfer-order detail records to the business layer by passing each call unchanged to
 * the WAllotDetailDao reached through the inherited DataAccessFacade. No method adds checks,
 * transactions or error handling, so results and exceptions come straight from the data layer.
 */
using System.Collections.Generic;
using MELREVIO.Server.Business.Interface;
using MELREVIO.Server.Models.Depot;

namespace MELREVIO.Server.Business.Depot.Impl
{
    /// <summary>
    /// Gets DataAccessFacade from its base class and holds no state of its own.
    /// </summary>
    public class WAllotDetailBusiness : BusinessDataAccessFacade, IWAllotDetailBusiness
    {
        /// <summary> 调拨单明细信息表用户查询</summary> 
        public List<TWAllotDetail> SearchWAllotDetail(TWAllotDetail wAllotDetail)
        {
            return DataAccessFacade.WAllotDetailDao.SearchWAllotDetail(wAllotDetail);
        }
        
        /// <summary> 调拨单明细信息表用户删除</summary> 
        public bool DeleteWAllotDetail(TWAllotDetail wAllotDetail)
        {
            return DataAccessFacade.WAllotDetailDao.DeleteWAllotDetail(wAllotDetail);
        }

        /// <summary> 调拨单明细信息表编辑</summary>
        public bool UpdateWAllotDetail(TWAllotDetail wAllotDetail)
        {
            return DataAccessFacade.WAllotDetailDao.UpdateWAllotDetail(wAllotDetail);
        }

        /// <summary> 调拨单明细信息表增加</summary> 
        public bool SaveWAllotDetail(TWAllotDetail wAllotDetail)
        {
            return DataAccessFacade.WAllotDetailDao.SaveWAllotDetail(wAllotDetail);
        }
    }
}
