/*
 * Queries the goods stock service and turns each dictionary row into a GoodsStoreClient. Fields
 * that the generic mapping does not fill are read from the row by column name.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Model.ServiceConnect;
using Model.WWarehouseService;

namespace Model
{
    /// <summary>
    /// 仓库服务中返回 Hashtable 行的操作：转为调用方使用的客户端模型
    /// </summary>
    public static partial class WareHouseConnect
    {
        /// <summary>
        /// 商品库存综合查询：库存各列加商品名称（goods_title）、库存数量（store_num）、仓库（warehouse_code）
        /// </summary>
        public static ObservableCollection<GoodsStoreClient> QueryWGoodsStore(TWGoodsStore wGoodsStore)
        {
            // A null service result becomes an empty array, so the method returns an empty
            // collection.
            var rows = Ware<IWGoodsStoreService, Dictionary<object, object>[]>(c => c.QueryWGoodsStore(wGoodsStore)) ?? new Dictionary<object, object>[0];
            return new ObservableCollection<GoodsStoreClient>(rows.Select(row =>
            {
                // Rows.To does the generic mapping first; the lines after it overwrite or fill the
                // three named columns.
                var item = Rows.To<GoodsStoreClient>(row);
                item.GoodsName = Rows.Text(row, "goods_title");
                item._warehouse_Code = Rows.Text(row, "warehouse_code");
                // store_num is read as a double through the Number helper of this class.
                item.GoodsStoreNum = Number<double>(row, "store_num");
                return item;
            }));
        }
    }
}
