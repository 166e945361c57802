/*
 * Declares the TWGoodsStore contract, which mixes typed List results with untyped Hashtable rows,
 * so callers of the Query members must read columns by key.
 */
using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Depot;

namespace MELREVIO.Server.Business.Depot
{
   public interface IWGoodsStoreBusiness
    {
       List<TWGoodsStore> SearchWGoodsStore(TWGoodsStore wGoodsStore);

       IList<Hashtable> QueryWGoodsStore(TWGoodsStore wGoodsStore);

       bool DeleteWGoodsStore(TWGoodsStore wGoodsStore);
       bool UpdateWGoodsStore(TWGoodsStore wGoodsStore);
       bool SaveWGoodsStore(TWGoodsStore wGoodsStore);

       /// <summary>
       /// Takes the same TWGoodsStore argument as the other members but returns Hashtable rows
       /// rather than typed entities.
       /// </summary>
       IList<Hashtable> QueryInventoryAlarm(TWGoodsStore wGoodsStore);
    }
}
