/*
 * Declares data access for JkGuestOut records: a search that returns a typed list, plus delete,
 * update and save calls that each return a bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.NewModel.ApiPolice;
using MELREVIO.Server.Core;
namespace MELREVIO.Server.DataAccess.ApiPolice
{
    public interface IJkGuestOutDao
    {
        List<JkGuestOut> SearchJkGuestOut(JkGuestOut JkGuestOut);
        bool DeleteJkGuestOut(JkGuestOut JkGuestOut);
        bool  UpdateJkGuestOut(JkGuestOut JkGuestOut);
		bool SaveJkGuestOut(JkGuestOut JkGuestOut);
    }
}
