/*
 * Declares the WCF contract for TRRoomType records: typed search, Hashtable queries, delete,
 * update, save and a combined UpdateorAddRRoomType, each taking one TRRoomType.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Room;
using System.ServiceModel;
using MELREVIO.Server.Models.Utils;
using System.Collections;

namespace MELREVIO.Server.Service.Room
{
    [ServiceContract]
    public interface IRRoomTypeService
    {
        [OperationContract]
        List<TRRoomType> SearchRRoomType(TRRoomType rRoomType);
        [OperationContract]
        IList<Hashtable> QueryRRoomType(TRRoomType rRoomType);
        /// <summary>
        /// Takes a room type and returns Hashtable rows, so callers read result fields by key
        /// rather than through a typed model.
        /// </summary>
        [OperationContract]
        IList<Hashtable> SelectAllStandardByRoomType(TRRoomType rRoomType);
        [OperationContract]
        string DeleteRRoomType(TRRoomType rRoomType);
        [OperationContract]
        string UpdateRRoomType(TRRoomType rRoomType);
        [OperationContract]
        string SaveRRoomType(TRRoomType rRoomType);
        [OperationContract]
        string UpdateorAddRRoomType(TRRoomType obj);
    }
}
