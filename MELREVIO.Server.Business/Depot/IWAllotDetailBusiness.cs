using System.Collections.Generic;
using MELREVIO.Server.Models.Depot;

namespace MELREVIO.Server.Business.Depot
{
    /// <summary> 调拨单明细信息出口业务类</summary> 
    public interface IWAllotDetailBusiness
    {
        /// <summary> 调拨单明细信息表用户查询</summary> 
        List<TWAllotDetail> SearchWAllotDetail(TWAllotDetail wAllotDetail);
        
        /// <summary> 调拨单明细信息表用户删除</summary> 
        bool DeleteWAllotDetail(TWAllotDetail wAllotDetail);

        /// <summary> 调拨单明细信息表编辑</summary>
        bool UpdateWAllotDetail(TWAllotDetail wAllotDetail);

        /// <summary> 调拨单明细信息表增加</summary> 
        bool SaveWAllotDetail(TWAllotDetail wAllotDetail);
    }
}
