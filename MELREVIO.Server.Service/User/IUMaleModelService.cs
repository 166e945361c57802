/*
 * Declares the WCF contract for TUMaleModel records: search and Hashtable query by example object,
 * and Boolean-returning delete, update and save.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Collections;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.User;

namespace MELREVIO.Server.Service.User
{
    [ServiceContract]
    public interface IUMaleModelService
    {
        /// <summary>
        /// Returns typed TUMaleModel objects, while QueryUMaleModel takes the same kind of argument
        /// and returns Hashtable rows.
        /// </summary>
        [OperationContract]
        List<TUMaleModel> SearchUMaleModel(TUMaleModel uMaleModel);
        [OperationContract]
        IList<Hashtable> QueryUMaleModel(TUMaleModel uMaleModel);
        [OperationContract]
        Boolean DeleteUMaleModel(TUMaleModel uMaleModel);
        [OperationContract]
        Boolean UpdateUMaleModel(TUMaleModel uMaleModel);
        [OperationContract]
        Boolean SaveUMaleModel(TUMaleModel uMaleModel);
    }
}
