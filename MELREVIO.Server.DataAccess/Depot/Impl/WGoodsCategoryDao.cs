/*
 * Applies the same four-method pattern to TWGoodsCategory records, binding search, delete, update
 * and insert to the matching TWGoodsCategoryMap statements with the TWGoodsCategory argument as
 * the parameter.
 */
using System.Collections.Generic;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.DataAccess.Depot.Impl;
using MELREVIO.Server.Models.Depot;
using MELREVIO.Server.Core.Common.Utils;

namespace MELREVIO.Server.DataAccess.Depot.Impl
{
    public class WGoodsCategoryDao : BaseDao,IWGoodsCategoryDao
    {
        #region IWGoodsCategoryDao 成员

        public List<TWGoodsCategory> SearchWGoodsCategory(TWGoodsCategory wGoodsCategory)
        {
            // Casting to List<TWGoodsCategory> requires that exact runtime type from
            // ExecuteQueryForList, or the call throws InvalidCastException.
            return (List<TWGoodsCategory>)ExecuteQueryForList<TWGoodsCategory>("TWGoodsCategoryMap.SelectTWGoodsCategory", wGoodsCategory);
        }


        public bool DeleteWGoodsCategory(TWGoodsCategory wGoodsCategory)
        {
            int affectDataCount = ExecuteDelete("TWGoodsCategoryMap.DeleteTWGoodsCategory", wGoodsCategory);
            return Utils.inttobool(affectDataCount);
        }

        public bool UpdateWGoodsCategory(TWGoodsCategory wGoodsCategory)
        {
            // Only the bool from Utils.inttobool reaches the caller; the int from ExecuteUpdate is
            // dropped here.
            int affectDataCount=ExecuteUpdate("TWGoodsCategoryMap.UpdateTWGoodsCategory", wGoodsCategory);
            return Utils.inttobool(affectDataCount);
        }

        public bool SaveWGoodsCategory(TWGoodsCategory wGoodsCategory)
        {
            long id = (long)ExecuteInsert("TWGoodsCategoryMap.InsertTWGoodsCategory", wGoodsCategory);
            return Utils.longtobool(id);
        }

        #endregion
    }
}
