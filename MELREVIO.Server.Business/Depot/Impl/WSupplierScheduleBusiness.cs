/*
 * Supplier schedule service over WSupplierScheduleDao, in which SearchWSupplierSchedule and
 * QueryWSupplierSchedule return Hashtable rows while delete, update and save return the DAO's
 * bool. Each method forwards its TWSupplierSchedule argument unchanged and returns the result as
 * is.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Depot;
using MELREVIO.Server.Models.Hotel;
using System.Collections;


namespace MELREVIO.Server.Business.Depot.Impl
{
    /// <summary>
    /// The region is labelled IWSupplierBusiness Members, but every method inside implements
    /// IWSupplierScheduleBusiness; the parameter is named wSupplier yet is always a
    /// TWSupplierSchedule.
    /// </summary>
    public class WSupplierScheduleBusiness : BusinessDataAccessFacade, IWSupplierScheduleBusiness
    {
        #region IWSupplierBusiness Members 

        /// <summary>
        /// 实现对客户供应商账条基本信息的获取
        /// </summary>
        /// <param name="wSupplier"></param>
        /// <returns></returns>
        public IList<Hashtable> SearchWSupplierSchedule(TWSupplierSchedule wSupplier)
        {
            // Because the results are Hashtable rows, callers read fields by column key; nothing
            // here maps them to TWSupplierSchedule.
            return DataAccessFacade.WSupplierScheduleDao.SearchWSupplierSchedule(wSupplier);
        }

        /// <summary>
        /// 实现给删除供应商基本信息
        /// </summary>
        /// <param name="wSupplier"></param>
        /// <returns></returns>
        public bool DeleteWSupplierSchedule(TWSupplierSchedule wSupplier)
        {
            return DataAccessFacade.WSupplierScheduleDao.DeleteWSupplierSchedule(wSupplier);
        }

        /// <summary>
        /// 实现给修改供应商信息
        /// </summary>
        /// <param name="wSupplier"></param>
        /// <returns></returns>
        public bool UpdateWSupplierSchedule(TWSupplierSchedule wSupplier)
        {
            return DataAccessFacade.WSupplierScheduleDao.UpdateWSupplierSchedule(wSupplier);
        }

        /// <summary>
        /// 实现给添加供应商信息
        /// </summary>
        /// <param name="wSupplier"></param>
        /// <returns></returns>
        public bool SaveWSupplierSchedule(TWSupplierSchedule wSupplier)
        {
            return DataAccessFacade.WSupplierScheduleDao.SaveWSupplierSchedule(wSupplier);
        }

        /// <summary>
        /// 实现给客户[供应商]往来账票单据查询
        /// </summary>
        /// <param name="wSupplier"></param>
        /// <returns></returns>
        public IList<Hashtable> QueryWSupplierSchedule(TWSupplierSchedule wSupplier)
        {
            // Same input and output types as SearchWSupplierSchedule; the rows and columns each
            // one returns are set by its own DAO method.
            return DataAccessFacade.WSupplierScheduleDao.QueryWSupplierSchedule(wSupplier);
        }


        #endregion
    }
}
