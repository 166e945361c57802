/*
 * Defines persistence for THEventMain, which comes from the NewModel namespace rather than Models.
 * Besides create, update and delete by model, it has two model-driven searches and two queries
 * that take a loose Hashtable of parameters and return Hashtable rows. For those two queries, the
 * compiler does not check the keys; the caller and the implementation must agree on them.
 */
using System.Collections.Generic;
using MELREVIO.Server.NewModel.Hotel;
using System.Collections;

/*******************************
 * description:活动方案主表Dao接口
 * 
 ******************************/
namespace MELREVIO.Server.DataAccess.Hotel
{
    public interface IHEventMainDao
    {
        /**
         * 搜索活动方案主表
         */
        List<THEventMain> SearchTHEventMain(THEventMain THEventMain);
        /**
       * 删除活动方案主表
       */
        bool DeleteTHEventMaint(THEventMain THEventMain);
        /**
       * 更新活动方案主表
       */
        bool UpdateTHEventMain(THEventMain THEventMain);
        /**
       * 保存活动方案主表
       */
        bool SaveTHEventMain(THEventMain THEventMain);
        /**
         * 搜索解决方案根据活动方案
         */ 
        List<THEventMain> SearchTHEventMainByEventPoint(THEventMain THEventMain);
        /**
         * 搜索解决方案根据客房类型查询在时间段内的活动
         */
        List<THEventMain> SelectTHEventMainByEventRoom(THEventMain THEventMain);
        /**
         * 根据宾馆基础信息查询活动信息
         */
        IList<Hashtable> QueryTHEventExchInfo(Hashtable hashtable);

        /**
        * 根据宾馆基础信息查询活动信息
        */
        IList<Hashtable> QueryTHEventRoomInfo(Hashtable hashtable);
        
    }
}
