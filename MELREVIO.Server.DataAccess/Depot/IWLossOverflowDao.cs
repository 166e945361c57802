/*
 * Declares data access for TWLossOverflow records. Both the search and the query return rows as
 * Hashtable lists, and delete, update and save each return a bool.
 */
using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Depot;
using MELREVIO.Server.Core;
namespace MELREVIO.Server.DataAccess.Depot
{
    public interface IWLossOverflowDao
    {
        IList<Hashtable> SearchWLossOverflow(TWLossOverflow wLossOverflow);
		IList<Hashtable> QueryWLossOverflow(TWLossOverflow wLossOverflow);
        bool DeleteWLossOverflow(TWLossOverflow wLossOverflow);
        bool  UpdateWLossOverflow(TWLossOverflow wLossOverflow);
		bool SaveWLossOverflow(TWLossOverflow wLossOverflow);
    }
}
