/*
 * Defines CRUD access for THEventRoomPrice from the NewModel namespace. The search takes a filter
 * model and returns a typed list, and delete, update and save each take one model and return a
 * bool, with no paging or Hashtable queries.
 */
using System.Collections.Generic;
using MELREVIO.Server.NewModel.Hotel;

/*******************************
 * description:特价房表Dao接口
 * 
 ******************************/
namespace MELREVIO.Server.DataAccess.Hotel
{
    public interface IHEventRoomPriceDao
    {
        /**
         * 搜索特价房表
         */
        List<THEventRoomPrice> SearchTHEventRoomPrice(THEventRoomPrice THEventRoomPrice);
        /**
       * 删除特价房表
       */
        bool DeleteTHEventRoomPrice(THEventRoomPrice THEventRoomPrice);
        /**
       * 更新特价房表
       */
        bool UpdateTHEventRoomPrice(THEventRoomPrice THEventRoomPrice);
        /**
       * 保存特价房表
       */
        bool SaveTHEventRoomPrice(THEventRoomPrice THEventRoomPrice);
    }
}
