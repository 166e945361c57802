/*
 * Declares data access for TGuestInfo records: a search that returns a typed list, plus delete,
 * update and save calls that each return a bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.NewModel.ApiPolice;
using MELREVIO.Server.Core;
namespace MELREVIO.Server.DataAccess.ApiPolice
{
    public interface ITGuestInfoDao
    {
        List<TGuestInfo> SearchTGuestInfo(TGuestInfo TGuestInfo);
        bool DeleteTGuestInfo(TGuestInfo TGuestInfo);
        bool  UpdateTGuestInfo(TGuestInfo TGuestInfo);
		bool SaveTGuestInfo(TGuestInfo TGuestInfo);
    }
}
