/*
 * Declares data access for TWGoodsOutDetail records. Each method takes one TWGoodsOutDetail: the
 * search returns a typed list, and the writes return a bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Depot;
using MELREVIO.Server.Core;
namespace MELREVIO.Server.DataAccess.Depot
{
    public interface IWGoodsOutDetailDao
    {
        List<TWGoodsOutDetail> SearchWGoodsOutDetail(TWGoodsOutDetail wGoodsOutDetail);
        bool DeleteWGoodsOutDetail(TWGoodsOutDetail wGoodsOutDetail);
        bool  UpdateWGoodsOutDetail(TWGoodsOutDetail wGoodsOutDetail);
		bool SaveWGoodsOutDetail(TWGoodsOutDetail wGoodsOutDetail);
    }
}
