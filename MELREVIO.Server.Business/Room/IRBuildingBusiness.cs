/*
 * Declares the business contract for TRBuilding records: SearchRBuilding yields typed models,
 * QueryRBuilding yields Hashtable rows, and delete, update and save each report a bool.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Room;

namespace MELREVIO.Server.Business.Room
{
    /// <summary>
    /// 业务访问层接口
    /// </summary>
    public interface IRBuildingBusiness
    {
        List<TRBuilding> SearchRBuilding(TRBuilding rBuilding);
        IList<Hashtable> QueryRBuilding(TRBuilding rBuilding);
        bool DeleteRBuilding(TRBuilding rBuilding);
        bool UpdateRBuilding(TRBuilding rBuilding);
        bool SaveRBuilding(TRBuilding rBuilding);
    }
}
