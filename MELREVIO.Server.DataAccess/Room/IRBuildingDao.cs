using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Room;

namespace MELREVIO.Server.DataAccess.Room
{
    /// <summary>
    /// Data access for TRBuilding records. The same entity serves as the query filter and as the
    /// record for delete, update and save, which return bool.
    /// </summary>
    public interface IRBuildingDao
    {
        /// <summary>
        ///  楼宇List查询
        /// </summary>
        /// <param name="rBuilding"></param>
        /// <returns></returns>
        List<TRBuilding> SearchRBuilding(TRBuilding rBuilding);

        /// <summary>
        /// 楼宇Hashtable查询
        /// </summary>
        /// <param name="rBuilding"></param>
        /// <returns></returns>
        IList<Hashtable> QueryRBuilding(TRBuilding rBuilding);

        /// <summary>
        /// 删除
        /// </summary>
        bool DeleteRBuilding(TRBuilding rBuilding);

        /// <summary>
        /// 修改
        /// </summary>
        bool UpdateRBuilding(TRBuilding rBuilding);

        /// <summary>
        /// 保存
        /// </summary>
        bool SaveRBuilding(TRBuilding rBuilding);
    }
}
