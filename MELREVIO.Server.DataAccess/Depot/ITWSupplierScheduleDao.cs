/*
 * Declares data access for TWSupplierSchedule records. Both reads return rows as Hashtable lists
 * rather than typed entities, so callers read columns by key. Delete, update and save each return
 * a bool.
 */
using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Depot;
using MELREVIO.Server.Core;
namespace MELREVIO.Server.DataAccess.Depot
{
    public interface ITWSupplierScheduleDao
    { 
        IList<Hashtable> SearchWSupplierSchedule(TWSupplierSchedule wSupplierSchedule);
        bool DeleteWSupplierSchedule(TWSupplierSchedule wSupplierSchedule);
        bool  UpdateWSupplierSchedule(TWSupplierSchedule wSupplierSchedule);
		bool SaveWSupplierSchedule(TWSupplierSchedule wSupplierSchedule);
		IList<Hashtable> QueryWSupplierSchedule(TWSupplierSchedule wSupplierSchedule);
    }
}
