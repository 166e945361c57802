/*
 * Runs one paged goods query on UserService and converts its page contract through DataPage.From
 * into GuestsGoodsManagementModel items.
 */
using Model.HotelService;
using Model.UserModels;
using Model.UserService;

namespace Model.ServiceConnect
{
    /// <summary>
    /// 用户服务：客人物品寄存的分页查询
    /// </summary>
    public static partial class UserConnect
    {
        public static DataPage<GuestsGoodsManagementModel> SearchUGuestsGoodsManagement(TUGuestsGoodsManagement goods, PageUtil pageUtil)
        {
            return DataPage<GuestsGoodsManagementModel>.From(ServiceChannel.Call<IUGuestsGoodsManagementService, PageOfTUGuestsGoodsManagementn3ZdZiqW>("UserService", c => c.SearchUGuestsGoodsManagement(goods, pageUtil)));
        }
    }
}
