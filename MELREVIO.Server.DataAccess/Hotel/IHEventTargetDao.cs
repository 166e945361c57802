/*
 * Defines CRUD access for THEventTarget from the NewModel namespace. One filter model drives the
 * typed search, and delete, update and save each take a single model and return a bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.NewModel.Hotel;

/*******************************
 * description:目标对象表Dao接口
 * 
 ******************************/
namespace MELREVIO.Server.DataAccess.Hotel
{
    public interface IHEventTargetDao
    {
        /**
         * 搜索目标对象表
         */
        List<THEventTarget> SearchTHEventTarget(THEventTarget THEventTarget);
        /**
       * 删除目标对象表
       */
        bool DeleteTHEventTarget(THEventTarget THEventTarget);
        /**
       * 更新目标对象表
       */
        bool UpdateTHEventTarget(THEventTarget THEventTarget);
        /**
       * 保存目标对象表
       */
        bool SaveTHEventTarget(THEventTarget THEventTarget);
    }
}
