/*
 * Declares the WCF contract for TUProjectRela records: search as entities or Hashtable rows, and
 * delete, update and save, each of which reports its outcome only as a bool.
 */
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.User;
using System.Collections;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.Service.User
{
    [ServiceContract]
    public interface IUProjectRelaService
    {

        [OperationContract]
        List<TUProjectRela> SearchUProjectRela(TUProjectRela uProjectRela);

        [OperationContract]
        IList<Hashtable> QueryUProjectRela(TUProjectRela uProjectRela);

        [OperationContract]
        bool DeleteUProjectRela(TUProjectRela uProjectRela);

        [OperationContract]
        bool UpdateUProjectRela(TUProjectRela uProjectRela);

        [OperationContract]
        bool SaveUProjectRela(TUProjectRela uProjectRela);
    }
}
