/*
 * Declares the WCF contract for TURoomPrice: delete one record, add or update a whole list in one
 * call, and query as Hashtable rows.
 */
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.User;
using System.Collections;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.Service.User
{
    [ServiceContract]
    public interface IURoomPriceService
    {

        [OperationContract]
        string DeleteURoomPrice(TURoomPrice uRoomPrice);

        [OperationContract]
        string UpdateorAddURoomPrice(List<TURoomPrice> uRoomPrice);

        [OperationContract]
        IList<Hashtable> QueryURoomPrice(TURoomPrice uRoomPrice);
    }
}
