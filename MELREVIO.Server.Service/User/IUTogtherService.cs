/*
 * Declares the WCF contract for TUTogether records: search as entities or Hashtable rows, and
 * single-record delete, update and save, each returning bool.
 */
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.User;
using System.Collections;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.Service.User
{
    [ServiceContract]
    public interface IUTogtherService
    {

        [OperationContract]
        List<TUTogether> SearchUTogether(TUTogether uTogether);

        [OperationContract]
        IList<Hashtable> QueryUTogether(TUTogether uTogether);

        [OperationContract]
        bool DeleteUTogether(TUTogether uTogether);

        [OperationContract]
        bool UpdateUTogether(TUTogether uTogether);

        [OperationContract]
        bool SaveUTogether(TUTogether uTogether);
           /// <summary>
           /// The one batch operation here takes a list of TUTogether and reports a single bool for
           /// the whole list.
           /// </summary>
           [OperationContract]
        bool UpdateAndSaveUTogether(List<TUTogether> uTogethers);
    }
}
