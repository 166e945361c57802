/*
 * Declares the WCF contract for goods categories: a search that takes a TWGoodsCategory as its
 * filter and returns a typed list, plus save, update and delete operations on a single category;
 * save and update report a bool, while delete returns a string.
 */
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.Depot;

namespace MELREVIO.Server.Service.Depot
{
    [ServiceContract]
    public interface IWGoodsCategoryService
    {
	/// <summary>
        ///查询所有商品分类信息
        /// </summary>
        /// <param name="wGoodsCategory">查询条件</param>
        [OperationContract]
		List<TWGoodsCategory> SearchWGoodsCategory(TWGoodsCategory wGoodsCategory);

        /// <summary>
        /// 新增商品分类
         /// </summary>
         /// <param name="wGoodsCategory">商品分类</param>
        [OperationContract]
        bool SaveWGoodsCategory(TWGoodsCategory wGoodsCategory);

        /// <summary>
        /// 更新商品分类
         /// </summary>
         /// <param name="wGoodsCategory">商品分类</param>
        [OperationContract]
        bool UpdateWGoodsCategory(TWGoodsCategory wGoodsCategory);

        /// <summary>
        /// 删除商品分类
         /// </summary>
         /// <param name="wGoodsCategory">商品分类</param>
        [OperationContract]
        string DeleteWGoodsCategory(TWGoodsCategory wGoodsCategory);
/// <summary>
/// Like delete, the combined update-or-add operation returns a string rather than a bool.
/// </summary>
[OperationContract]
string UpdateorAddWGoodsCategory(TWGoodsCategory obj);

    }
}
