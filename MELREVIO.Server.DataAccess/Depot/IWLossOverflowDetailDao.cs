/*
 * Declares data access for TWLossOverflowDetail records. Every method takes a single
 * TWLossOverflowDetail: the search returns a typed list, and delete, update and save return a
 * bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Depot;
using MELREVIO.Server.Core;
namespace MELREVIO.Server.DataAccess.Depot
{
    public interface IWLossOverflowDetailDao
    {
        List<TWLossOverflowDetail> SearchWLossOverflowDetail(TWLossOverflowDetail wLossOverflowDetail);
        bool DeleteWLossOverflowDetail(TWLossOverflowDetail wLossOverflowDetail);
        bool  UpdateWLossOverflowDetail(TWLossOverflowDetail wLossOverflowDetail);
		bool SaveWLossOverflowDetail(TWLossOverflowDetail wLossOverflowDetail);
    }
}
