/*
 * Declares the WCF contract for TUGuestsGoodsManagement records, offering save, paged search,
 * delete and update, with each write reporting success as a Boolean.
 */
using System;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;
using System.ServiceModel;


namespace MELREVIO.Server.Service.User
{
    /// <summary>
    /// This contract has no Hashtable query and no unpaged search; reads go only through the paged
    /// SearchUGuestsGoodsManagement.
    /// </summary>
    [ServiceContract]
    public interface IUGuestsGoodsManagementService
    {
        /// <summary>
        /// 增加酒店商品物品明细
        /// </summary>
        /// <param name="UGuestsGoodsManagement"></param>
        /// <returns></returns>
        [OperationContract]
        Boolean SaveUGuestsGoodsManagement(TUGuestsGoodsManagement UGuestsGoodsManagement);
        /// <summary>
        ///明细
        /// </summary>
        /// <param name="tUGuestsGoodsManagement"></param>
        /// <param name="pageUtil"></param>
        /// <returns></returns>
        [OperationContract]
        Page<TUGuestsGoodsManagement> SearchUGuestsGoodsManagement(TUGuestsGoodsManagement tUGuestsGoodsManagement, PageUtil pageUtil);
        /// <summary>
        /// Delete takes the same single object as save and returns only a Boolean.
        /// </summary>
        [OperationContract]
        Boolean DeleteUGuestsGoodsManagement(TUGuestsGoodsManagement UGuestsGoodsManagement);
        /// <summary>
        /// Update follows the same shape: one TUGuestsGoodsManagement in, success or failure out.
        /// </summary>
        [OperationContract]
        Boolean UpdateUGuestsGoodsManagement(TUGuestsGoodsManagement UGuestsGoodsManagement);
    }
}
