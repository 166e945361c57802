/*
 * Serves TWGoods data in two shapes: some queries return Hashtable rows and one returns typed
 * TWGoods objects, while delete, update and insert follow the usual bool-returning pattern.
 * SearchWGoods and SearchTwGoods pass the whole TWGoods object, whereas QueryWGoods and
 * SelectTWGoodsStore copy selected fields into a new Hashtable, so those statements see only the
 * keys added.
 */
using System.Collections.Generic;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.DataAccess.Depot.Impl;
using MELREVIO.Server.Models.Depot;
using MELREVIO.Server.Core.Common.Utils;
using System.Collections;

namespace MELREVIO.Server.DataAccess.Depot.Impl
{
    public class WGoodsDao : BaseDao,IWGoodsDao
    {
        #region IWGoodsDao 成员

        public IList<Hashtable> SearchWGoods(TWGoods wGoods)
        {
            // No cast is needed because the method returns the IList itself.
            return ExecuteQueryForList<Hashtable>("TWGoodsMap.SelectTWGoods", wGoods);
        }
        public List<TWGoods> SearchTwGoods(TWGoods wGoods)
        {
            return (List<TWGoods>)ExecuteQueryForList<TWGoods>("TWGoodsMap.SearchTwGoods", wGoods);
        }

        public bool DeleteWGoods(TWGoods wGoods)
        {
            int affectDataCount = ExecuteDelete("TWGoodsMap.DeleteTWGoods", wGoods);
            return Utils.inttobool(affectDataCount);
        }

        public bool UpdateWGoods(TWGoods wGoods)
        {
            int affectDataCount=ExecuteUpdate("TWGoodsMap.UpdateTWGoods", wGoods);
            return Utils.inttobool(affectDataCount);
        }

        public bool SaveWGoods(TWGoods wGoods)
        {
            long id = (long)ExecuteInsert("TWGoodsMap.InsertTWGoods", wGoods);
            return Utils.longtobool(id);
        }

        public IList<Hashtable> QueryWGoods(TWGoods wGoods, string noid)
        {
            // Hashtable.Add throws on a duplicate key, which cannot arise here since each key is
            // added once; a null wGoods throws NullReferenceException when HotelCode is read.
            Hashtable ht = new Hashtable();
            ht.Add("noid", noid);
            ht.Add("HotelCode", wGoods.HotelCode);
            ht.Add("GoodsTitle", wGoods.GoodsTitle);
            return ExecuteQueryForList<Hashtable>("TWGoodsMap.QueryTWGoods", ht);
        }


        public IList<Hashtable> SelectTWGoodsStore(TWGoods wGoods)
        {
            Hashtable ht = new Hashtable();
            ht.Add("Warehouse_Code", wGoods.Warehouse_Code);
            ht.Add("HotelCode", wGoods.HotelCode);
            ht.Add("Stop", wGoods.Stop);
            ht.Add("Spell", wGoods.Spell);
            ht.Add("SaleByZero", wGoods.SaleByZero);
            return ExecuteQueryForList<Hashtable>("TWGoodsMap.SelectTWGoodsStore", ht);
        }
        #endregion
    }
}
