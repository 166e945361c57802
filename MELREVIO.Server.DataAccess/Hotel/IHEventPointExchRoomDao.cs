/*
 * Defines CRUD access for THEventPointExchRoom records from the NewModel namespace. The single
 * model argument is the search criteria for SearchTHEventPointExchRoom and the row to write for
 * delete, update and save, each of which returns a bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.NewModel.Hotel;

/*******************************
 * description:积分兑换房活动配置表Dao接口
 * 
 ******************************/
namespace MELREVIO.Server.DataAccess.Hotel
{
    public interface IHEventPointExchRoomDao
    {
        /**
         * 搜索积分兑换房活动配置表
         */
        List<THEventPointExchRoom> SearchTHEventPointExchRoom(THEventPointExchRoom THEventPointExchRoom);
        /**
       * 删除积分兑换房活动配置表
       */
        bool DeleteTHEventPointExchRoom(THEventPointExchRoom THEventPointExchRoom);
        /**
       * 更新积分兑换房活动配置表
       */
        bool UpdateTHEventPointExchRoom(THEventPointExchRoom THEventPointExchRoom);
        /**
       * 保存积分兑换房活动配置表
       */
        bool SaveTHEventPointExchRoom(THEventPointExchRoom THEventPointExchRoom);
    }
}
