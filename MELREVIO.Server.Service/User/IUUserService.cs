/*
 * Declares the WCF contract for hotel users and sessions. VerifySuccess takes a session id, login
 * name and password and returns a THUser, and other operations take that session id back.
 */
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.Hotel;
using System.Collections;
using MELREVIO.Server.Models.User;

namespace MELREVIO.Server.Service.User
{
    [ServiceContract]
    public interface IUUserService
    {
        [OperationContract]
        THUser VerifySuccess(string sessionId, string loginName, string password);
        [OperationContract]
        IList<Hashtable> QueryHUserLogin(THUser hUser);
        [OperationContract]
        List<THUser> SearchUser(string name);
        /// <summary>
        /// Void operations without IsOneWay are still request-reply, so the caller waits for them
        /// to finish and sees any fault.
        /// </summary>
        [OperationContract]
        void MoveSessionId(string sessionId);
        [OperationContract]
        string ServerVesion();
        [OperationContract]
        string UpdateDescrip();
        [OperationContract]
        void SessionDelay(string sessionId);
        [OperationContract]
        void OperationPrecess(TUOrder order);
    }
}
