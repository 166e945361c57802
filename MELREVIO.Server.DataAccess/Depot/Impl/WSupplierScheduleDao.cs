/*
 * Handles TWSupplierSchedule records against statements under TWSupplierScheduleMap, passing the
 * TWSupplierSchedule argument as each statement's parameter. Both read methods return untyped
 * Hashtable rows instead of TWSupplierSchedule objects, and the three writes turn their numeric
 * result into a bool through the Utils helpers.
 */
using System.Collections.Generic;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.DataAccess.Depot.Impl;
using System.Collections;
using MELREVIO.Server.Models.Depot;
using MELREVIO.Server.Core.Common.Utils;

namespace MELREVIO.Server.DataAccess.Depot.Impl
{
    public class WSupplierScheduleDao : BaseDao,ITWSupplierScheduleDao
    {
        #region IWSupplierScheduleDao 成员

        public IList<Hashtable> SearchWSupplierSchedule(TWSupplierSchedule wSupplierSchedule)
        {
            return ExecuteQueryForList<Hashtable>("TWSupplierScheduleMap.SelectTWSupplierSchedule", wSupplierSchedule);
        }


        public bool DeleteWSupplierSchedule(TWSupplierSchedule wSupplierSchedule)
        {
            int affectDataCount = ExecuteDelete("TWSupplierScheduleMap.DeleteTWSupplierSchedule", wSupplierSchedule);
            return Utils.inttobool(affectDataCount);
        }

        public bool UpdateWSupplierSchedule(TWSupplierSchedule wSupplierSchedule)
        {
            int affectDataCount=ExecuteUpdate("TWSupplierScheduleMap.UpdateTWSupplierSchedule", wSupplierSchedule);
            return Utils.inttobool(affectDataCount);
        }

        public bool SaveWSupplierSchedule(TWSupplierSchedule wSupplierSchedule)
        {
            // The insert result is cast to long before Utils.longtobool, as in the other Depot
            // DAOs shown.
            long id = (long)ExecuteInsert("TWSupplierScheduleMap.InsertTWSupplierSchedule", wSupplierSchedule);
            return Utils.longtobool(id);
        }

        public IList<Hashtable> QueryWSupplierSchedule(TWSupplierSchedule wSupplierSchedule)
        {
            // Runs TWSupplierScheduleMap.QueryWSupplier with the same object the search uses; only
            // the statement differs from SearchWSupplierSchedule.
            return ExecuteQueryForList<Hashtable>("TWSupplierScheduleMap.QueryWSupplier", wSupplierSchedule);
        }
        #endregion
    }
}
