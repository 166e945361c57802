/*
 * Reads and writes warehouse records through the TWWarehouseMap statements. SearchWWarehouse
 * builds a Hashtable from chosen warehouse fields plus a separate noid string. QueryWWarehouse
 * passes the record directly and returns each row as a string-keyed Dictionary. Delete, update and
 * save reduce the database result to a bool via Utils.inttobool or Utils.longtobool.
 */
using System;
using System.Collections.Generic;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Models.Depot;
using System.Transactions;
using MELREVIO.Server.Core.Common.Utils;
using System.Collections;

namespace MELREVIO.Server.DataAccess.Depot.Impl
{
    public class WWarehouseDao : BaseDao, IWWarehouseDao
    {
        /// <summary>
        /// 查询商库
        /// </summary>
        /// <param name="wwarehouse">商品库存</param>
        /// <returns>商库</returns>
        public List<TWWarehouse> SearchWWarehouse(TWWarehouse wwarehouse, String noid)
        {
            // Six warehouse properties and noid are copied under fixed, distinct keys, so Add
            // never meets a duplicate. Fields that are not copied are absent from the map, and a
            // null noid is stored as a null entry. A null wwarehouse throws on the first property
            // read.
            Hashtable map = new Hashtable();
            map.Add("noid", noid);
            map.Add("HotelCode", wwarehouse.HotelCode);
            map.Add("WarehouseCode", wwarehouse.WarehouseCode);
            map.Add("Id", wwarehouse.Id);
            map.Add("WarehouseTitle", wwarehouse.WarehouseTitle);
            map.Add("Stop", wwarehouse.Stop);
            map.Add("Temp", wwarehouse.Temp);
            // The cast requires the base query to return a concrete List<TWWarehouse>; otherwise
            // it throws InvalidCastException.
            return (List<TWWarehouse>)ExecuteQueryForList<TWWarehouse>("TWWarehouseMap.SearchWWarehouse", map);
        }


        /// <summary>
        /// 查询仓库
        /// </summary>
        /// <param name="wwarehouse">商品库存</param>
        /// <returns>商库</returns>
        public List<Dictionary<String, Object>> QueryWWarehouse(TWWarehouse wwarehouse)
        {
            // Rows come back as Dictionary<String, Object> rather than Hashtable. The cast to List
            // requires the base to return that concrete list type.
            return (List<Dictionary<String, Object>>)ExecuteQueryForList<Dictionary<String, Object>>("TWWarehouseMap.QueryWWarehouse", wwarehouse);
        }
        /// <summary>
        /// 删除商库
        /// </summary>
        /// <param name="wwarehouse">商品库存</param>
        /// <returns>是否成功</returns>
        public bool DeleteWWarehouse(TWWarehouse wwarehouse)
        {
            int re = ExecuteDelete("TWWarehouseMap.DeleteTWWarehouse", wwarehouse);
            return Utils.inttobool(re);
        }

        /// <summary>
        /// 更新商库
        /// </summary>
        /// <param name="wwarehouse">商品库存</param>
        /// <returns>是否成功</returns>
        public bool UpdateWWarehouse(TWWarehouse wwarehouse)
        {
            int re = ExecuteUpdate("TWWarehouseMap.UpdateTWWarehouse", wwarehouse);
            return Utils.inttobool(re);
        }

        /// <summary>
        /// 添加商库
        /// </summary>
        /// <param name="wwarehouse">商品库存</param>
        /// <returns>是否成功</returns>
        public bool SaveWWarehouse(TWWarehouse wwarehouse)
        {
            // ExecuteInsert must yield a boxed long for this cast to succeed; Utils.longtobool
            // then produces the flag.
            long id = (long)ExecuteInsert("TWWarehouseMap.InsertTWWarehouse", wwarehouse);
            return Utils.longtobool(id);
        }
    }
}
