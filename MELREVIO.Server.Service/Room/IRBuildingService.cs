/*
 * WCF service contract for TRBuilding records. It has a typed search, a Hashtable query, and
 * delete, update, save and update-or-add operations that each return a string.
 */
using System.Collections;
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.Room;


namespace MELREVIO.Server.Service.Room
{
    [ServiceContract]
    public interface IRBuildingService
    {
        [OperationContract]
        List<TRBuilding> SearchRBuilding(TRBuilding rBuilding);

        /// <summary>
        /// Returns Hashtable rows rather than TRBuilding objects.
        /// </summary>
        [OperationContract]
        IList<Hashtable> QueryRBuilding(TRBuilding rBuilding);

        /// <summary>
        /// 删除楼栋 (验证客房数)
        /// </summary>
        [OperationContract]
        string DeleteRBuilding(TRBuilding rBuilding);

        [OperationContract]
        string UpdateRBuilding(TRBuilding rBuilding);

        /// <summary>
        /// 保存楼栋 (验证唯一性)
        /// </summary>
        [OperationContract]
        string SaveRBuilding(TRBuilding rBuilding);

        /// <summary>
        /// Takes a single building and returns a string, like the separate save and update.
        /// </summary>
        [OperationContract]
        string UpdateorAddRBuilding(TRBuilding obj);

        
    }

}
