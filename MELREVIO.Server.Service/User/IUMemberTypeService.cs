/*
 * Declares the WCF contract for member types and their price lookups. The TUMemberType operations
 * search, delete and add-or-update entities, while the _qly operations take and return loosely
 * typed Hashtable rows. Every method carries OperationContract, so all of them are exposed to
 * clients.
 */
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.User;
using System.Collections;

namespace MELREVIO.Server.Service.User
{
    [ServiceContract]
    public interface IUMemberTypeService
    {

        [OperationContract]
        List<TUMemberType> SearchUMemberType(TUMemberType uMemberType);

        [OperationContract]
        List<TUMemberType> LS_SearchUMemberType(TUMemberType uMemberType);

        [OperationContract]
        string DeleteUMemberType(TUMemberType uMemberType);

        [OperationContract]
        string UpdateorAddUMemberType(TUMemberType uMemberType);

        [OperationContract]
        IList<Hashtable> QueryUMemberType(TUMemberType uMemberType);




        /// <summary>
        /// The three _qly operations take a Hashtable of criteria instead of an entity, so this
        /// contract does not fix which keys they accept.
        /// </summary>
        [OperationContract]
        List<Hashtable> SelectTUMemberType_qly(Hashtable hashtable);
        /// <summary>
        /// 所有会员价格
        /// </summary>
        /// <param name="hashtable"></param>
        /// <returns></returns>
        [OperationContract]
        List<Hashtable> SelectTRHourRoomPrice_qly(Hashtable hashtable);

        [OperationContract]
        List<Hashtable> SelectTRSpecialRoomPrice_qly(Hashtable hashtable);
    }
}
