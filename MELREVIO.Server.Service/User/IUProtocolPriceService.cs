/*
 * Declares the WCF contract for TUProtocolPrice records: searches returning entities or Hashtable
 * rows, update and save returning bool, and delete and add-or-update returning a string.
 */
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.User;
using System.Collections;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.Service.User
{
    [ServiceContract]
    public interface IUProtocolPriceService
    {

        [OperationContract]
        List<TUProtocolPrice> SearchUProtocolPrice(TUProtocolPrice uProtocolPrice);

        [OperationContract]
        IList<Hashtable> QueryUProtocolPrice(TUProtocolPrice uProtocolPrice);

        [OperationContract]
        string DeleteUProtocolPrice(TUProtocolPrice uProtocolPrice);

        [OperationContract]
        bool UpdateUProtocolPrice(TUProtocolPrice uProtocolPrice);

        [OperationContract]
        bool SaveUProtocolPrice(TUProtocolPrice uProtocolPrice);
        /// <summary>
        /// The argument is serialized into the request, so changes the service makes to it do not
        /// reach the caller's object.
        /// </summary>
        [OperationContract]
        string UpdateorAddUProtocolPrice(TUProtocolPrice obj);
    }
}
