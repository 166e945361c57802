/*
 * Declares data access for TWGoodsInDetail records. Two searches return typed lists, and delete,
 * update and save each return a bool; every method takes one TWGoodsInDetail.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Depot;
using MELREVIO.Server.Core;
namespace MELREVIO.Server.DataAccess.Depot
{
    public interface IWGoodsInDetailDao
    {
        List<TWGoodsInDetail> SearchWGoodsInDetail(TWGoodsInDetail wGoodsInDetail);
        List<TWGoodsInDetail> SearchWGoodsInDetailByGoodsCode(TWGoodsInDetail wGoodsInDetail);
        bool DeleteWGoodsInDetail(TWGoodsInDetail wGoodsInDetail);
        bool  UpdateWGoodsInDetail(TWGoodsInDetail wGoodsInDetail);
		bool SaveWGoodsInDetail(TWGoodsInDetail wGoodsInDetail);
    }
}
