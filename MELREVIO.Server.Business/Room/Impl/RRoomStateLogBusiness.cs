/*
 * Forwards room-state-log operations to DataAccessFacade.RRoomStateLogDao and returns each DAO
 * result as is. There is one paged search, one plain search, a Hashtable query, and delete, update
 * and save methods that report the DAO's success flag.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Room;
using System.Collections;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.Business.Room.Impl
{
    public class RRoomStateLogBusiness : BusinessDataAccessFacade, IRRoomStateLogBusiness
    {
         /// <summary>
         /// The paged search returns IList, while the plain search below returns List. The PageUtil
         /// goes to the DAO unchanged.
         /// </summary>
         public IList<TRRoomStateLog> SearchRRoomStateLogPage(TRRoomStateLog rRoomStateLog, PageUtil pageUtil)
         {
             return DataAccessFacade.RRoomStateLogDao.SearchRRoomStateLogPage(rRoomStateLog, pageUtil);
         }
         public List<TRRoomStateLog> SearchRRoomStateLog(TRRoomStateLog rRoomStateLog)
         {
             return DataAccessFacade.RRoomStateLogDao.SearchRRoomStateLog(rRoomStateLog);
         }
         /// <summary>
         /// Returns untyped Hashtable rows instead of TRRoomStateLog objects.
         /// </summary>
         public IList<Hashtable> QueryRRoomStateLog(TRRoomStateLog rRoomStateLog)
         {
             return DataAccessFacade.RRoomStateLogDao.QueryRRoomStateLog(rRoomStateLog);
         }
         public bool DeleteRRoomStateLog(TRRoomStateLog rRoomStateLog)
         {
             return DataAccessFacade.RRoomStateLogDao.DeleteRRoomStateLog(rRoomStateLog);
         }
         public bool UpdateRRoomStateLog(TRRoomStateLog rRoomStateLog)
         {
             return DataAccessFacade.RRoomStateLogDao.UpdateRRoomStateLog(rRoomStateLog);
         }
         public bool SaveRRoomStateLog(TRRoomStateLog rRoomStateLog)
         {
             return DataAccessFacade.RRoomStateLogDao.SaveRRoomStateLog(rRoomStateLog);
         }
    }
}
