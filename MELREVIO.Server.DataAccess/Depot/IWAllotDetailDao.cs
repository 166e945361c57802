/*
 * Declares data access for TWAllotDetail records: a search that returns a typed list, and delete,
 * update and save calls that each return a bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Depot;
using MELREVIO.Server.Core;
namespace MELREVIO.Server.DataAccess.Depot
{
    public interface IWAllotDetailDao
    {
        List<TWAllotDetail> SearchWAllotDetail(TWAllotDetail wAllotDetail);
        bool DeleteWAllotDetail(TWAllotDetail wAllotDetail);
        bool  UpdateWAllotDetail(TWAllotDetail wAllotDetail);
		bool SaveWAllotDetail(TWAllotDetail wAllotDetail);
    }
}
