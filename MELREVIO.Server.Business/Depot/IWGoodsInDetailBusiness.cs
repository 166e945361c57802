using System.Collections.Generic;
using MELREVIO.Server.Models.Depot;

namespace MELREVIO.Server.Business.Depot
{
    /// <summary> 入库单明细信息出口业务类</summary> 
    public interface IWGoodsInDetailBusiness
    {
        /// <summary> 入库单明细信息用户查询</summary> 
        List<TWGoodsInDetail> SearchWGoodsInDetail(TWGoodsInDetail wGoodsInDetail);

        /// <summary> 入库单明细信息用户查询(根据物品编号查询)</summary> 
        List<TWGoodsInDetail> SearchWGoodsInDetailByGoodsCode(TWGoodsInDetail wGoodsInDetail);

        /// <summary> 入库单明细信息用户删除</summary> 
        bool DeleteWGoodsInDetail(TWGoodsInDetail wGoodsInDetail);

        /// <summary> 入库单明细信息编辑</summary>
        bool UpdateWGoodsInDetail(TWGoodsInDetail wGoodsInDetail);

        /// <summary> 入库单明细信息增加</summary> 
        bool SaveWGoodsInDetail(TWGoodsInDetail wGoodsInDetail);
    }
}
