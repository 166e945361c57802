/*
 * Declares the TWGoodsUnit contract: a typed List search plus delete, update and save calls that
 * report their outcome as a bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Depot;

namespace MELREVIO.Server.Business.Depot
{
   public interface IWGoodsUnitBusiness
    {
       List<TWGoodsUnit> SearchWGoodsUnit(TWGoodsUnit wGoodsUnit);
       bool DeleteWGoodsUnit(TWGoodsUnit wGoodsUnit);
       bool UpdateWGoodsUnit(TWGoodsUnit wGoodsUnit);
       bool SaveWGoodsUnit(TWGoodsUnit wGoodsUnit);
    }
}
