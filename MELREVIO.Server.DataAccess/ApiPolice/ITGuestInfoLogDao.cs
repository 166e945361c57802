/*
 * Declares data access for TGuestInfoLog records. Each method takes one TGuestInfoLog: the search
 * returns a typed list, and the other three return a bool.
 */
using System.Collections.Generic;
using  MELREVIO.Server.NewModel.ApiPolice;
using MELREVIO.Server.Core;
namespace MELREVIO.Server.DataAccess.ApiPolice
{
    public interface ITGuestInfoLogDao
    {
        List<TGuestInfoLog> SearchTGuestInfoLog(TGuestInfoLog TGuestInfoLog);
        bool DeleteTGuestInfoLog(TGuestInfoLog TGuestInfoLog);
        bool  UpdateTGuestInfoLog(TGuestInfoLog TGuestInfoLog);
		bool SaveTGuestInfoLog(TGuestInfoLog TGuestInfoLog);
    }
}
