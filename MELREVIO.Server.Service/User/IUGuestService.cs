/*
 * Declares the WCF contract for TUGuest records: unpaged and paged searches, a check-in guest
 * search, Hashtable queries and Boolean-returning writes.
 */
using System;
using System.Collections.Generic;
using MELREVIO.Server.Models.Utils;
using System.ServiceModel;
using System.Collections;
using MELREVIO.Server.Models.User;

namespace MELREVIO.Server.Service.User
{
    [ServiceContract]
    public interface IUGuestService
    {
        [OperationContract]
        List<TUGuest> SearchUGuest(TUGuest uGuest);
        [OperationContract]
        Page<TUGuest> SearchCheckInUGuest(TUGuest uGuest, PageUtil pageUtil);
        /// <summary>
        /// Takes its filter as a Hashtable instead of a TUGuest and returns a Page of Hashtable
        /// rows, so both criteria and results are keyed by name.
        /// </summary>
        [OperationContract]
        Page<Hashtable> SearchCheckInUGuestInfo(Hashtable uGuest, PageUtil pageUtil);
        [OperationContract]
        IList<Hashtable> QueryUGuest(TUGuest uGuest);
        [OperationContract]
        Boolean DeleteUGuest(TUGuest uGuest);
        /// <summary>
        /// Update also takes an order number and an isEdit flag, which the other writes do not.
        /// </summary>
        [OperationContract]
        Boolean UpdateUGuest(TUGuest uGuest,String orderNo,Boolean isEdit);
        [OperationContract]
        Boolean SaveUGuest(TUGuest uGuest);

        [OperationContract]
        Page<TUGuest> SearchUGuestPage(TUGuest uGuest, PageUtil pageUtil);
    }
}
