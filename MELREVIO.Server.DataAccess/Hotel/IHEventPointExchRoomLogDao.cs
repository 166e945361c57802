/*
 * Defines access to THEventPointExchRoomLog records. Only the search also takes a PageUtil, so the
 * paging object passed with the filter model governs how large the result is. Delete, update and
 * save take just the model and return a bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.NewModel.Hotel;
using MELREVIO.Server.Models.Utils;

/*******************************
 * description:积分兑换活动操作记录表Dao接口
 * 
 ******************************/
namespace MELREVIO.Server.DataAccess.Hotel
{
    public interface IHEventPointExchRoomLogDao
    {
        /**
         * 搜索积分兑换活动操作记录表
         */
        List<THEventPointExchRoomLog> SearchTHEventPointExchRoomLog(THEventPointExchRoomLog THEventPointExchRoomLog, PageUtil pageUtil);
        /**
       * 删除积分兑换活动操作记录表
       */
        bool DeleteTHEventPointExchRoomLog(THEventPointExchRoomLog THEventPointExchRoomLog);
        /**
       * 更新积分兑换活动操作记录表
       */
        bool UpdateTHEventPointExchRoomLog(THEventPointExchRoomLog THEventPointExchRoomLog);
        /**
       * 保存积分兑换活动操作记录表
       */
        bool SaveTHEventPointExchRoomLog(THEventPointExchRoomLog THEventPointExchRoomLog);
    }
}
