/*
 * Business layer for bill-number rules that forwards every call with its THBillNoMaintenance
 * argument to DataAccessFacade.HBillNoMaintenanceDao. It adds no validation, so any uniqueness or
 * format rules for the numbers must be enforced in the DAO or the database. Reads come in two
 * shapes: SearchHBillNoMaintenance returns typed objects and QueryHBillNoMaintenance returns
 * Hashtable rows keyed by column.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;

namespace MELREVIO.Server.Business.Hotel.Impl
{
    /// <summary>
    /// 用于验证数据操作的业务层。
    /// @class HBillNoMaintenanceBusiness
    /// @extends BusinessDataAccessFacade、IHBillNoMaintenanceBusiness
    /// @date 2012-07-17
    /// </summary>
    public class HBillNoMaintenanceBusiness : BusinessDataAccessFacade, IHBillNoMaintenanceBusiness
    {
        /// <summary>
        /// 查询凭证号规则
        /// </summary>
        /// <param name="hBillNoMaintenance"></param>
        /// <returns></returns>
        public List<THBillNoMaintenance> SearchHBillNoMaintenance(THBillNoMaintenance hBillNoMaintenance)
        {
            // The argument acts as the filter, and the DAO decides which of its fields are used.
            return DataAccessFacade.HBillNoMaintenanceDao.SearchHBillNoMaintenance(hBillNoMaintenance);
        }
        /// <summary>
        /// 查询单凭证号生成类型
        /// </summary>
        /// <param name="hBillNoMaintenance"></param>
        /// <returns></returns>
        public IList<Hashtable> QueryHBillNoMaintenance(THBillNoMaintenance hBillNoMaintenance)
        {
            // The rows are untyped, so callers read values by the column keys that the DAO's query
            // produces.
            return DataAccessFacade.HBillNoMaintenanceDao.QueryHBillNoMaintenance(hBillNoMaintenance);
        }


        /// <summary>
        /// 删除凭证号规别
        /// </summary>
        /// <param name="hBillNoMaintenance"></param>
        /// <returns></returns>
        public bool DeleteHBillNoMaintenance(THBillNoMaintenance hBillNoMaintenance)
        {
            return DataAccessFacade.HBillNoMaintenanceDao.DeleteHBillNoMaintenance(hBillNoMaintenance);
        }
        /// <summary>
        /// 修改凭证号规则
        /// </summary>
        /// <param name="hBillNoMaintenance"></param>
        /// <returns></returns>
        public bool UpdateHBillNoMaintenance(THBillNoMaintenance hBillNoMaintenance)
        {
            return DataAccessFacade.HBillNoMaintenanceDao.UpdateHBillNoMaintenance(hBillNoMaintenance);
        }

        /// <summary>
        /// 保存一个新的凭证号规则
        /// </summary>
        /// <param name="hBillNoMaintenance"></param>
        /// <returns></returns>
        public bool SaveHBillNoMaintenance(THBillNoMaintenance hBillNoMaintenance)
        {
            // Returns the DAO's success flag, and a false result is passed on without a retry or
            // an exception.
            return DataAccessFacade.HBillNoMaintenanceDao.SaveHBillNoMaintenance(hBillNoMaintenance);
        }
    }
}
