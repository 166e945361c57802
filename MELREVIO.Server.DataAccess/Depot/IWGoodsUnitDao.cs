/*
 * Declares data access for TWGoodsUnit records: a search that returns a typed list, plus delete,
 * update and save calls that each return a bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Depot;
using MELREVIO.Server.Core;
namespace MELREVIO.Server.DataAccess.Depot
{
    public interface IWGoodsUnitDao
    {
        List<TWGoodsUnit> SearchWGoodsUnit(TWGoodsUnit wGoodsUnit);
        bool DeleteWGoodsUnit(TWGoodsUnit wGoodsUnit);
        bool  UpdateWGoodsUnit(TWGoodsUnit wGoodsUnit);
		bool SaveWGoodsUnit(TWGoodsUnit wGoodsUnit);
    }
}
