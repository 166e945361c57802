/*
 * Reads and writes supplier records through the TWSupplierMap statements. SearchWSupplier does not
 * pass the record itself. Instead it builds a Hashtable from selected supplier fields plus a
 * separate id string. QueryWSupplier passes the record directly and returns Hashtable rows.
 * Delete, update and save reduce their database result to a bool through Utils.inttobool or
 * Utils.longtobool.
 */
using System;
using System.Collections.Generic;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Models.Depot;
using System.Collections;
using System.Transactions;
using MELREVIO.Server.Core.Common.Utils;

namespace MELREVIO.Server.DataAccess.Depot.Impl
{
    public class WSupplierDao : BaseDao, IWSupplierDao
    {
        /// <summary>
        /// 查询商库
        /// </summary>
        /// <param name="wSupplier">商品库存</param>
        /// <returns>商库</returns>
        public List<TWSupplier> SearchWSupplier(TWSupplier wSupplier, String id)
        {
            // Seven supplier properties and the extra id are copied under fixed keys, so any other
            // property on the record never reaches the statement. Hashtable keys are
            // case-sensitive, so "noid" and "Id" are separate entries. For example, with id "7"
            // and a supplier whose Id is 3, the map carries noid=7 and Id=3 side by side. Null
            // values are stored as they are, and a null wSupplier throws on the first property
            // read.
            Hashtable map = new Hashtable();
             map.Add("noid",id);
            map.Add("Id",wSupplier.Id);
            map.Add("HotelCode", wSupplier.HotelCode);
            map.Add("Stop", wSupplier.Stop);
            map.Add("Tel", wSupplier.Tel);
            map.Add("Linkman", wSupplier.Linkman);
           map.Add("SupplierTitle", wSupplier.SupplierTitle);
            map.Add("SupplierCode", wSupplier.SupplierCode);

            // The cast requires the base query to return a concrete List<TWSupplier>; otherwise
            // InvalidCastException is thrown.
            return (List<TWSupplier>)ExecuteQueryForList<TWSupplier>("TWSupplierMap.SelectTWSupplier", map);
        }

        /// <summary>
        /// 删除商库
        /// </summary>
        /// <param name="wSupplier">商品库存</param>
        /// <returns>是否成功</returns>
        public bool DeleteWSupplier(TWSupplier wSupplier)
        {
            int re = ExecuteDelete("TWSupplierMap.DeleteTWSupplier", wSupplier);
            return Utils.inttobool(re);
        }

        /// <summary>
        /// 更新商库
        /// </summary>
        /// <param name="wSupplier">商品库存</param>
        /// <returns>是否成功</returns>
        public bool UpdateWSupplier(TWSupplier wSupplier)
        {
            int re = ExecuteUpdate("TWSupplierMap.UpdateTWSupplier", wSupplier);
            return Utils.inttobool(re);
        }

        /// <summary>
        /// 添加商库
        /// </summary>
        /// <param name="wSupplier">商品库存</param>
        /// <returns>是否成功</returns>
        public bool SaveWSupplier(TWSupplier wSupplier)
        {
            // The key must come back as a boxed long for this unboxing to succeed.
            // Utils.longtobool then gives the returned flag.
            long id = (long)ExecuteInsert("TWSupplierMap.InsertTWSupplier", wSupplier);
            return Utils.longtobool(id);
        }

        /// <summary>
        /// 供应商综合查询
        /// </summary>
        /// <param name="wSupplier">供应商</param>
        /// <returns>商库</returns>
        public IList<System.Collections.Hashtable> QueryWSupplier(TWSupplier wSupplier)
        {
            return ExecuteQueryForList<System.Collections.Hashtable>("TWSupplierMap.QueryWSupplier", wSupplier);
        }

    }
}
