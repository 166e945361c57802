/*
 * Declares the WCF contract for goods store records. Searches take a TWGoodsStore filter:
 * SearchWGoodsStore returns typed records, and QueryWGoodsStore and QueryInventoryAlarm return
 * Hashtable rows. Save, update and delete report a bool, and update-or-add returns a string.
 */
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.Depot;
using System.Collections;

namespace MELREVIO.Server.Service.Depot
{
    [ServiceContract]
    public interface IWGoodsStoreService
    {
        /// <summary>
        ///查询所有商品账户信息
        /// </summary>
        /// <param name="wGoodsStore">查询条件</param>
        [OperationContract]
        List<TWGoodsStore> SearchWGoodsStore(TWGoodsStore wGoodsStore);
        /// <summary>
        /// Same filter type as SearchWGoodsStore, but the rows come back keyed by column.
        /// </summary>
        [OperationContract]
        IList<Hashtable> QueryWGoodsStore(TWGoodsStore wGoodsStore);
        /// <summary>
        /// 删除商品账户
        /// </summary>
        /// <param name="wGoodsStore">商品账户</param>
        [OperationContract]
        bool DeleteWGoodsStore(TWGoodsStore wGoodsStore);

        /// <summary>
        /// 更新商品账户
        /// </summary>
        /// <param name="wGoodsStore">商品账户</param>
        [OperationContract]
        bool UpdateWGoodsStore(TWGoodsStore wGoodsStore);

        /// <summary>
        /// 新增商品账户
        /// </summary>
        /// <param name="wGoodsStore">商品账户</param>
        [OperationContract]
        bool SaveWGoodsStore(TWGoodsStore wGoodsStore);

        [OperationContract]
        string UpdateorAddWGoodsStore(TWGoodsStore obj);

        /// <summary>
        /// 库存超期警告
        /// </summary>
        /// <param name="wGoodsStore">库存超期警告</param>
        [OperationContract]
        IList<Hashtable> QueryInventoryAlarm(TWGoodsStore wGoodsStore);

        /// <summary>
        /// GoodsSale has no [OperationContract], so WCF does not expose it and only in-process
        /// callers of the implementation can reach it; it returns the total amount and the sale id
        /// through its out parameters.
        /// </summary>
        void GoodsSale(string warehouse_code, TWSale tws,out float outTotalMoney, out long saleid);
    }
}
