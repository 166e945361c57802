/*
 * Declares the contract for goods-out detail records: one typed list search and three
 * bool-returning writes, each taking a single TWGoodsOutDetail.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Depot;

namespace MELREVIO.Server.Business.Depot
{
   public interface IWGoodsOutDetailBusiness
    {
       List<TWGoodsOutDetail> SearchWGoodsOutDetail(TWGoodsOutDetail wGoodsOutDetail);
       bool DeleteWGoodsOutDetail(TWGoodsOutDetail wGoodsOutDetail);
       bool UpdateWGoodsOutDetail(TWGoodsOutDetail wGoodsOutDetail);
       bool SaveWGoodsOutDetail(TWGoodsOutDetail wGoodsOutDetail);
    }
}
